/*
 * Splash screen that waits about three seconds, then asks the park web service for a configured
 * version value and compares it with the installed version name. On a match, or when the user
 * declines an update, it routes to the main screen if a mobile number is stored, re-registering
 * that user in the background, or to login otherwise, then finishes. A mismatch shows an update
 * dialog instead. download() is a separate DownloadManager path whose completion receiver installs
 * the file.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Park.Droid.ParkWebService;
using System.IO;
using Newtonsoft.Json;
using Android.Net;
using Android.Content.PM;

namespace Park.Droid
{
    [Android.App.ActivityAttribute(MainLauncher = true, NoHistory = false, Label = "小P停车", Icon = "@drawable/iPhone")]
    public class LoadingActivity : Activity
    {
        private DownloadCompleteReceiver downloadCompleteReceiver;
        private MyCount myCount;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Loading);
            // Runs 3000 ms in total with 1000 ms ticks; OnTick is empty, so only OnFinish matters.
            myCount = new MyCount(this, 3000, 1000);
            myCount.Start();
        }

        /// <summary>
        /// Cancelling stops a pending OnFinish from starting the version check after the screen is
        /// gone; the receiver is unregistered only if download() registered it.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            myCount.Cancel();
            if (downloadCompleteReceiver != null)
                this.UnregisterReceiver(downloadCompleteReceiver);
        }

        /// <summary>
        /// Queues the APK download over Wi-Fi or mobile data and keeps the receiver in a field so
        /// OnDestroy can unregister it.
        /// </summary>
        public void download()
        {
            DownloadManager downloadManager = (DownloadManager)this.GetSystemService(Context.DownloadService);
            DownloadManager.Request request = new DownloadManager.Request((Android.Net.Uri.Parse("http://download.example/com.park.droid-Signed.apk")));
            request.SetAllowedNetworkTypes(Android.App.DownloadNetwork.Wifi | Android.App.DownloadNetwork.Mobile);
            downloadManager.Enqueue(request);
            //注册广播接收者，监听下载状态
            this.RegisterReceiver(downloadCompleteReceiver = new DownloadCompleteReceiver(), new IntentFilter(DownloadManager.ActionDownloadComplete));
        }

        public class MyCount : CountDownTimer
        {
            public Activity Context { get; private set; }

            AlertDialog alertDialog;
            public string nowvercode = "";
            public MyCount(Activity activity, long millisInFuture, long countDownInterval)
                : base(millisInFuture, countDownInterval)
            {
                Context = activity;
            }


            public override void OnTick(long millisUntilFinished) { }
            /// <summary>
            /// On error only a toast appears and the loading screen stays. Versions are compared as
            /// exact strings, so "1.2" against "1.2.0" counts as a mismatch and prompts, whether
            /// the server value is older or newer.
            /// </summary>
            private void pws_GetConfigValueByTypeCompleted(object sender, GetConfigValueByTypeCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    Toast.MakeText(Context, e.Error.Message, ToastLength.Short).Show();
                    return;
                }
                Shared.MyLocation = "";
                string newVerCode = e.Result;
                string nowVerCode = SiteCommon.getAppVersionName(Context);
                if (newVerCode == nowVerCode)
                {
                    if (!string.IsNullOrEmpty(Shared.Mobile))
                    {
                        var pws = new ParkWebService.ParkWebService();
                        pws.RegisterUserCompleted += new RegisterUserCompletedEventHandler(RegisterUserCompleted);
                        // The registration call is not awaited: the main screen opens at once, and
                        // RegisterUserCompleted updates Shared state when the reply arrives.
                        pws.RegisterUserAsync(Shared.Mobile, 0);
                        Context.StartActivity(typeof(JiShiCheWeiActivity));
                    }
                    else
                    {
                        Context.StartActivity(typeof(DoLoginActivity));
                    }
                    Context.Finish();
                }
                else
                {
                    // The dialog is built once and reused, so later mismatches show the same
                    // instance.
                    if (alertDialog == null)
                        alertDialog = new AlertDialog.Builder(Context)
                            .SetTitle("提示").SetMessage("您的APP不是最新版本，是否下载最新版本？")
                            .SetPositiveButton("下载", (s, clickArgs) =>
                            {
                                // The download button opens the link with ACTION_VIEW instead of
                                // calling download(), and leaves this activity open.
                                var uri = Android.Net.Uri.Parse("http://download.example/com.park.droid-Signed.apk");
                                var intent = new Intent(Intent.ActionView, uri);
                                intent.SetData(uri);
                                Context.StartActivity(intent);
                            })
                            .SetNegativeButton("取消", (s, clickArgs) =>
                            {
                                if (!string.IsNullOrEmpty(Shared.Mobile))
                                {
                                    var pws = new ParkWebService.ParkWebService();
                                    pws.RegisterUserCompleted += new RegisterUserCompletedEventHandler(RegisterUserCompleted);
                                    pws.RegisterUserAsync(Shared.Mobile, 0);
                                    Context.StartActivity(typeof(JiShiCheWeiActivity));
                                }
                                else
                                {
                                    Context.StartActivity(typeof(DoLoginActivity));
                                }
                                Context.Finish();
                            }).Create();
                    alertDialog.Show();
                }
            }
            /// <summary>
            /// Runs once when the countdown ends and starts the async version lookup.
            /// </summary>
            public override void OnFinish()
            {
                var pws = new ParkWebService.ParkWebService();
                pws.GetConfigValueByTypeCompleted += new GetConfigValueByTypeCompletedEventHandler(pws_GetConfigValueByTypeCompleted);
                pws.GetConfigValueByTypeAsync("版本号");
            }
            /// <summary>
            /// Handles the server reply: "fail" clears the stored id and mobile number and opens
            /// login; a numeric reply changes nothing; anything else is parsed as UserInfo and
            /// copied into Shared.
            /// </summary>
            private void RegisterUserCompleted(object sender, RegisterUserCompletedEventArgs e)
            {
                if (e.Error != null)
                {
                    Toast.MakeText(Context, e.Error.Message, ToastLength.Short).Show();
                    return;
                }
                var result = e.Result;
                if (result == "fail")
                {
                    Shared.Id = 0;
                    Shared.Mobile = "";
                    Context.StartActivity(typeof(DoLoginActivity));
                    return;
                }
                if (SiteCommon.IsNumeric(result))
                {
                    return;
                }
                UserInfo user = JsonConvert.DeserializeObject<UserInfo>(result);
                Shared.Id = user.ID;
                Shared.reputation = user.reputation;
                Shared.MyLocation = "";
                Shared.Mobile = user.mobileNo;
                // A usertype of "0", "1" or "2" maps to one of the three user types; any other
                // value keeps the previous Shared.Type.
                if (user.usertype == "0")
                    Shared.Type = UserType.Normal;
                if (user.usertype == "1")
                    Shared.Type = UserType.ParkingAdministrator;
                if (user.usertype == "2")
                    Shared.Type = UserType.VIPUser;
                // A gender equal to "新增加" opens AddCarActivity without storing name and gender;
                // otherwise both are stored and the main screen opens.
                if (user.gender == "新增加")
                {
                    Context.StartActivity(typeof(AddCarActivity));
                }
                else
                {
                    Shared.UName = user.UName;
                    Shared.Gender = user.gender;
                    Context.StartActivity(typeof(JiShiCheWeiActivity));
                }
            }
        }
    }
}
