/*
 * Edits the user's name and gender, filled in from Shared, and links to the car list, phone-change
 * and verification screens. The name is rejected when it is empty or still equals the input's hint
 * text. When the server returns its exact success text, the submitted name and gender are copied
 * back into Shared.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Park.Droid
{
	/// <summary>
	/// 基本信息
	/// </summary>
	[Activity]
	public class UserJiBenActivity : FrameActivity
	{
		private Park.Droid.ParkWebService.ParkWebService pws = new Park.Droid.ParkWebService.ParkWebService();
		TextView txtuname, txtphone;
		string uname, gender;

		///<summary>
		///初始化界面。
		///</summary>
		protected override void InitializeComponent()
		{
			base.InitializeComponent();
			//加载View布局

			SetContent(Resource.Layout.UserJiBenView);
			Caption = "基本信息";

			txtuname = FindViewById<TextView>(Resource.Id.txtuname);
			txtphone = FindViewById<TextView>(Resource.Id.txtphone);
			RadioButton gendernan = FindViewById<RadioButton>(Resource.Id.gender_nan);
			RadioButton gendernv = FindViewById<RadioButton>(Resource.Id.gender_nv);

			txtphone.Text = Shared.Mobile;
			txtuname.Text = Shared.UName;
			if (Shared.Gender == "女")
			{
				gendernv.Checked=true;
			}

			//车牌设置
			View btncar = FindViewById(Resource.Id.btncar);
			btncar.Click += delegate
			{
				this.StartActivity(typeof(CarListActivity));
			};
			//停车场验证
			View btnparkyz = FindViewById(Resource.Id.btnparkyz);
			btnparkyz.Click += delegate
			{
				ShowToast("请下载停车场端APP进行停车场验证！");
			};

			//确定提交按钮
			View btnchange = FindViewById(Resource.Id.btnchange);
			btnchange.Click += delegate
			{
				uname = txtuname.Text;
				gender = "男";
				if (gendernv.Checked == true)
					gender = "女";
				if (string.IsNullOrEmpty(uname) || uname == "如：李大嘴")
				{
					ShowToast("请输入姓名！");
					return;
				}
				Loading.Show();
				pws.UpdateUserNameAndGenderCompleted -= new Park.Droid.ParkWebService.UpdateUserNameAndGenderCompletedEventHandler(pws_UpdateUserNameAndGenderCompleted);
				pws.UpdateUserNameAndGenderCompleted += new Park.Droid.ParkWebService.UpdateUserNameAndGenderCompletedEventHandler(pws_UpdateUserNameAndGenderCompleted);
				pws.UpdateUserNameAndGenderAsync(Shared.Id, uname, gender);

			};

			//更改手机号
			View btnphone = FindViewById(Resource.Id.btnphone);
			btnphone.Click += delegate
			{
				this.StartActivity(typeof(ChangePhoneActivity));
			};
		}
		void pws_UpdateUserNameAndGenderCompleted(object sender, ParkWebService.UpdateUserNameAndGenderCompletedEventArgs e)
		{
			Loading.Hide();
			if (e.Error != null)
			{
				ShowToast(e.Error.Message);
				return;
			}
			ShowToast(e.Result);
			if (e.Result == "基本信息修改成功！")
			{
				if (!string.IsNullOrEmpty(uname) && uname != "如：李大嘴")
				{
					Shared.UName = uname;
				}
				Shared.Gender = gender;
			}
		}
	}

}
