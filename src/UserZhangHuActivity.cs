/*
 * Shows account figures fetched by the user's ID: reputation, balance with a yuan suffix, and
 * points. txtredparck is always set to a fixed zero amount rather than a value from the result.
 * The remaining buttons open the money log, withdrawal, recharge and TuiJinInfoActivity screens.
 */
namespace Park.Droid
{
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
	using Newtonsoft.Json;

	[Activity]
	public class UserZhangHuActivity : FrameActivity
	{
		private Park.Droid.ParkWebService.ParkWebService pws = new Park.Droid.ParkWebService.ParkWebService();
		TextView txtxinyu, txtbalance, txtredparck, txtpoint;
		protected override void InitializeComponent()
		{
			base.InitializeComponent();

			SetContent(Resource.Layout.UserZhangHuView);
			Caption = "账户信息";

			txtbalance = FindViewById<TextView>(Resource.Id.txtbalance);
			txtredparck = FindViewById<TextView>(Resource.Id.txtredparck);
			txtxinyu = FindViewById<TextView>(Resource.Id.txtxinyu);
			txtpoint = FindViewById<TextView>(Resource.Id.txtpoint);

			View btnpaylog = FindViewById(Resource.Id.btnpaylog);
			btnpaylog.Click += delegate { StartActivity(typeof(MoneyLogActivity)); };

			View btntixian = FindViewById(Resource.Id.btntixian);
			btntixian.Click += delegate { StartActivity(typeof(tixianActivity)); };

			Loading.Show();
			pws.GetUserInfoByIDCompleted += new Park.Droid.ParkWebService.GetUserInfoByIDCompletedEventHandler(pws_GetUserInfoByIDCompleted);
			pws.GetUserInfoByIDAsync(Shared.Id);


			View btnchongzhi = FindViewById(Resource.Id.btnchongzhi);
			btnchongzhi.Click += delegate
			{
				StartActivity(typeof(ChongZhiActivity));
			};
			View btnredpark = FindViewById(Resource.Id.btnredpark);
			btnredpark.Click += delegate
			{
				StartActivity(typeof(TuiJinInfoActivity));
			};

		}

		private void pws_GetUserInfoByIDCompleted(object sender, ParkWebService.GetUserInfoByIDCompletedEventArgs e)
		{
			Loading.Hide();
			if (e.Error != null)
			{
				ShowToast(e.Error.Message);
				return;
			}
			string result = e.Result;
			if (!string.IsNullOrEmpty(result))
			{
				UserInfo user = JsonConvert.DeserializeObject<UserInfo>(result);
				txtxinyu.Text = user.reputation + "";
				txtredparck.Text = "0.00"+ "元";
				txtbalance.Text = user.balance + "元";
				txtpoint.Text = user.point + "分";
			}
		}

	}

}
