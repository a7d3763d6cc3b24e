/*
 * Logs in or registers a user by phone number with an SMS code. A random code is generated on the
 * device, sent through the web service, and compared locally with what the user types. The send
 * and start buttons enable only when the phone field has 11 characters or the code field has 4. On
 * a match, RegisterUserAsync returns user JSON that fills Shared. Existing users go to
 * JiShiCheWeiActivity, while users whose gender field holds the marker "新增加" first see a points
 * notice and then RegisteTuiJianActivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Park.Droid.ParkWebService;
using Newtonsoft.Json;

namespace Park.Droid
{
	[Activity (Label = "小P停车", MainLauncher = false, Icon = "@drawable/icon")]
	public class DoLoginActivity : FrameActivity
	{
		/// <summary>
		/// Holds the code that was sent; it is cleared whenever the phone text changes, so a code
		/// cannot be reused with a different number.
		/// </summary>
		private string code="";
		private ParkWebService.ParkWebService parkweb=new ParkWebService.ParkWebService();
		private AlertDialog alertDialog;
		private TextView txtphone;
		private Button btnYZ;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			this.SetContentView (Resource.Layout.LoginActivity);
			txtphone = FindViewById<TextView> (Resource.Id.txtphone);
			var txtcode = FindViewById<TextView> (Resource.Id.txtcode);
			var btnKaishi = FindViewById (Resource.Id.btnkaishi);
			btnYZ = FindViewById<Button> (Resource.Id.btnYZ);

			btnKaishi.Enabled = false;
			btnYZ.Enabled = false;

			var drorange = this.Resources.GetDrawable (Resource.Drawable.btnlogin);
			var drhuise = this.Resources.GetDrawable (Resource.Drawable.btnloginhui);

			txtphone.TextChanged += (sender, e) => {
				code = "";
				// Only the length is checked here; the send button runs the full handset check.
				if (txtphone.Text.Length == 11) {					
					btnYZ.Enabled = true;
					btnYZ.SetBackgroundDrawable (drorange);
				} else {
					btnYZ.Enabled = false;
					btnYZ.SetBackgroundDrawable (drhuise);
				}
			};
			btnYZ.Click += (sender, e) => {
				if (SiteCommon.IsHandset (txtphone.Text)) {
					// The code is generated locally and kept in this field, which the start button
					// compares against.
					code = SiteCommon.GetRandomNumber (4);
					// The send button stays disabled until the reply arrives, and only a failed
					// send enables it again.
					btnYZ.Enabled = false;
					btnYZ.SetBackgroundDrawable (drhuise);
					Loading.Show ();
					// Remove-then-add keeps one handler on the reused service instance across
					// repeated taps.
					parkweb.SendMessageCompleted-=new ParkWebService.SendMessageCompletedEventHandler(parkweb_SendMessageCompleted);
					parkweb.SendMessageCompleted+=new ParkWebService.SendMessageCompletedEventHandler(parkweb_SendMessageCompleted);
					parkweb.SendMessageAsync(txtphone.Text,code);
				} else {
					ShowToast ("请输入正确的手机号！");
				}
			};
			txtcode.TextChanged += (sender, e) => {
				if (txtcode.Text.Length == 4) {
					btnKaishi.Enabled = true;
					btnKaishi.SetBackgroundDrawable (drorange);
				} else {
					btnKaishi.Enabled = false;
					btnKaishi.SetBackgroundDrawable (drhuise);
				}
			};	
			btnKaishi.Click += (sender, e) => {		
				// After a phone edit the stored code is empty, so any 4-character entry fails this
				// comparison.
				if (code==txtcode.Text) {
					Loading.Show ();
					parkweb.RegisterUserCompleted -= new ParkWebService.RegisterUserCompletedEventHandler(RegisterUserCompleted);
					parkweb.RegisterUserCompleted += new ParkWebService.RegisterUserCompletedEventHandler(RegisterUserCompleted);
					parkweb.RegisterUserAsync(txtphone.Text,0);
				} else {
					SiteCommon.Alert (this, "提示", "验证码错误!", null);
				}
			};
		}
		private void parkweb_SendMessageCompleted(object sender, SendMessageCompletedEventArgs e)
		{
			Loading.Hide ();
			if (e.Error != null) {
				Toast.MakeText (this, e.Error.Message, ToastLength.Short).Show ();
				return;
			} 
			var result = e.Result;
			// The service reports success as the string "true"; any other value lets the user send
			// again.
			if(result=="true")
			   ShowToast ("验证码已发送");
			else
			{
				ShowToast("验证码发送失败,稍后重试！");
				btnYZ.Enabled = true;
				var drorange = this.Resources.GetDrawable (Resource.Drawable.btnlogin);
				btnYZ.SetBackgroundDrawable (drorange);
			}
		}
		private void RegisterUserCompleted (object sender, RegisterUserCompletedEventArgs e)
		{
			Loading.Hide ();
			if (e.Error != null) {
				Toast.MakeText (this, e.Error.Message, ToastLength.Short).Show ();
				return;
			} 
			var result = e.Result;
			// "fail" means registration failed; an empty result that is not "fail" does nothing
			// beyond hiding the spinner.
			if (result != "fail") {				
				if (!string.IsNullOrEmpty (result)) {
					var userinfo = JsonConvert.DeserializeObject<UserInfo> (result);
					Shared.reputation = userinfo.reputation;
					Shared.Id = userinfo.ID;
					Shared.Mobile = userinfo.mobileNo;
					if (!string.IsNullOrEmpty (userinfo.province))
						Shared.IsSetProvince = "是";
					else
						Shared.IsSetProvince = "否";
					// usertype "0", "1" and "2" map to the three UserType values; any other value
					// leaves Shared.Type unchanged.
					if (userinfo.usertype == "0")
						Shared.Type=UserType.Normal;
					if (userinfo.usertype == "1")
						Shared.Type=UserType.ParkingAdministrator;
					if (userinfo.usertype == "2")
						Shared.Type=UserType.VIPUser;
					if (userinfo.gender != "新增加") {
						Shared.UName = userinfo.UName;
						Shared.Gender = userinfo.gender;
						Finish ();
						StartActivity (typeof(JiShiCheWeiActivity));
					} else { 
						// The dialog is kept in a field and offers only one button, which
						// continues to the next screen.
						alertDialog = new AlertDialog.Builder (this)
							.SetTitle ("提示")
							.SetMessage (string.Format ("系统赠送{0}车位积分，将在两周后清空。", userinfo.point))
							.SetNegativeButton ("我知道了", (s, clickArgs) => {
								Finish ();
								StartActivity (typeof(RegisteTuiJianActivity));
							})
							.Create ();
						alertDialog.Show ();
					}
				}
			} else {
				SiteCommon.Alert (this, "提示", "注册失败!", null);
			}
		}
		private void GotoActivity (Type type)
		{
			var intent = new Intent ();
			intent.SetClass (this, type);
			this.StartActivity (intent);
		}
		
	}
}
