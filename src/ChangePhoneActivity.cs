/*
 * Lets the user change their phone number after confirming a four-digit code. An 11-character
 * number enables the send button. A click makes the code locally and sends it to that number
 * through the web service. A four-character entry enables the confirm button. The code field is
 * cleared on every edit of the number, so a code only matches the number it was sent to. A
 * server-confirmed update stores the new number and opens the basic info screen.
 */
namespace Park.Droid
{
	using Android.App;
	using Android.Content;
	using Android.Content.PM;
	using Android.OS;
	using Android.Runtime;
	using Android.Views;
	using Android.Widget;
	using Android.Graphics.Drawables;
	using Android.Graphics;
	using Android.Graphics.Drawables.Shapes;

	// ChangePhone声明为Activity属性
	[Activity]
	public class ChangePhoneActivity : FrameActivity
	{
		private string code = "";
		private Park.Droid.ParkWebService.ParkWebService parkweb = new Park.Droid.ParkWebService.ParkWebService();
		private TextView txtphone;
		private Button btnYZ;

		//显示界面内容
		protected override void InitializeComponent()
		{
			base.InitializeComponent();
			//加载ChangePhoneView布局
			SetContent(Resource.Layout.ChangePhoneView);
			//设置标题
			Caption = "更改手机号";

			txtphone = FindViewById<TextView>(Resource.Id.txtphone);
			TextView txtcode = FindViewById<TextView>(Resource.Id.txtcode);
			View btnKaishi = FindViewById(Resource.Id.btnKaishi);
			btnYZ = FindViewById<Button>(Resource.Id.btnYZ);

			//先将按钮设置为不可点击
			btnKaishi.Enabled = false;
			btnYZ.Enabled = false;

			//创建按钮可点击与不可点击状态，以改变背景颜色
			Drawable drorange = Resources.GetDrawable(Resource.Drawable.JiaYouChoose);
			Drawable drhuise = Resources.GetDrawable(Resource.Drawable.YonghuView_fanhui);

			//文本内容变化事件
			txtphone.TextChanged += (s, e) =>
			{
				code = "";
				if (txtphone.Text.Length == 11)
				{
					btnYZ.Enabled = true;
					btnYZ.SetBackgroundDrawable(drorange);
				}
				else
				{
					btnYZ.Enabled = false;
					btnYZ.SetBackgroundDrawable(drhuise);
				}
			};
			btnYZ.Click += (o, e) =>
			{
				//验证手机号
				if (SiteCommon.IsHandset(txtphone.Text))
				{
					code = SiteCommon.GetRandomNumber(4);
					btnYZ.Enabled = false;
					btnYZ.SetBackgroundDrawable(drhuise);
					Loading.Show();
					parkweb.SendMessageCompleted -= new Park.Droid.ParkWebService.SendMessageCompletedEventHandler(parkweb_SendMessageCompleted);
					parkweb.SendMessageCompleted += new Park.Droid.ParkWebService.SendMessageCompletedEventHandler(parkweb_SendMessageCompleted);
					parkweb.SendMessageAsync(txtphone.Text, code);
				}
				else ShowToast("请输入正确的手机号！");
			};
			//文本内容变化事件
			txtcode.TextChanged += (s, e) =>
			{
				if (txtcode.Text.Length == 4)
				{
					btnKaishi.Enabled = true;
					btnKaishi.SetBackgroundDrawable(drorange);
				}
				else
				{
					btnKaishi.Enabled = false;
					btnKaishi.SetBackgroundDrawable(drhuise);
				}
			};
			btnKaishi.Click += (o, e) =>
			{
				if (code == txtcode.Text)
				{
					Park.Droid.ParkWebService.ParkWebService w = new Park.Droid.ParkWebService.ParkWebService();
					Loading.Show();
					w.UdatePhoneCompleted += new Park.Droid.ParkWebService.UdatePhoneCompletedEventHandler(parkweb_UdatePhoneCompleted);
					w.UdatePhoneAsync(Shared.Id, txtphone.Text);

				}
				else
					SiteCommon.Alert(this, "提示", "验证码错误!", null);
			};
		}
		private void parkweb_SendMessageCompleted(object sender, Park.Droid.ParkWebService.SendMessageCompletedEventArgs e)
		{
			Loading.Hide();
			if (e.Error != null)
			{
				Toast.MakeText(this, e.Error.Message, ToastLength.Short).Show();
				return;
			}
			string suc = e.Result;
			if (suc == "true")
			{
				ShowToast("验证码已发送");
			}
			else
			{
				ShowToast("验证码发送失败,稍后重试！");
				// A failed send re-enables the button that the click handler disabled, so the user
				// can ask for a new code.
				btnYZ.Enabled = true;
				Drawable drorange = Resources.GetDrawable(Resource.Drawable.JiaYouChoose);
				btnYZ.SetBackgroundDrawable(drorange);
			}
		}
		void parkweb_UdatePhoneCompleted(object sender, Park.Droid.ParkWebService.UdatePhoneCompletedEventArgs e)
		{
			Loading.Hide();
			if (e.Error != null)
			{
				ShowToast(e.Error.Message);
				return;
			}
			string suc = e.Result;
			ShowToast(suc);

			if (suc == "用户手机号修改成功！")
			{
				Shared.Mobile = txtphone.Text;
				StartActivity(typeof(UserJiBenActivity));
				Finish();
			}
		}
	}

}
