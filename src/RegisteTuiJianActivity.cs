/*
 * Optional step where a new user enters a referrer's phone number. Skip opens AddCarActivity. OK
 * checks the number is present and passes SiteCommon.IsHandset, then asks the web service to log
 * 10 points for that number, passing the current user's mobile. On "success" a dialog confirms it,
 * then this screen finishes and AddCarActivity opens. Any other reply is shown as a toast.
 */
using System;
using System.Linq;


#region Using Directives

using Java.Lang;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Park.Droid;
using System.IO;
using Android.Views.InputMethods;
using Android.Text;
using Newtonsoft.Json;
using Android.Net;
using Android.Graphics;
using Java.IO;
using Java.Net;
using Java.Util;
using Java.Text;
#endregion

namespace Park.Droid
{
    [Activity]
    public class RegisteTuiJianActivity : FrameActivity
    {
        EditText txtphone;
        Button btnOK;
        ImageView img;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Set our view from the "main" layout resource
            SetContent(Resource.Layout.RegisterTuijian);

            this.Caption = "推荐用户";

            txtphone = FindViewById<EditText>(Resource.Id.txtphone);
            img = FindViewById<ImageView>(Resource.Id.img);
            btnOK = FindViewById<Button>(Resource.Id.btnOK);

            img.Click += img_Click;


            TextView txtSkip = FindViewById<TextView>(Resource.Id.txtheadright);
            txtSkip.Text = "跳过此步";

            // Unlike the success path, skipping leaves this screen on the back stack.
            txtSkip.Click += (sender, e) =>
            {
                //跳转到添加车辆

                this.StartActivity(typeof(AddCarActivity));
            };

            btnOK.Click += (sender, e) =>
                {
                    //检验是否已经推荐
                    var phone = txtphone.Text;

                    if (string.IsNullOrEmpty(phone))
                    {
                        this.ShowToast("请输入推荐人手机号，如果没有推荐人请跳过此步！");
                        return;
                    }
                    if (!SiteCommon.IsHandset(phone))
                    {
                        this.ShowToast("请输入正确的手机号！");
                        return;
                    }


                    // A new service instance per tap keeps completion handlers from piling up on
                    // one object.
                    ParkWebService.ParkWebService pws = new Park.Droid.ParkWebService.ParkWebService();

                    Loading.Show();

                    pws.AddUserPayLogCompleted += pws_AddUserPayLogCompleted;

                    // The 10 here matches the amount named in the success dialog.
                    pws.AddUserPayLogAsync(phone, 10, 0, Park.Droid.Shared.Mobile, "推荐赠送", 0, 0, "系统赠送");
                };
        }

        private void img_Click(object sender, EventArgs e)
        {
            this.StartActivity(typeof(TuiJinInfoActivity));
        }

        /// <summary>
        /// Hides the loading indicator first, so it closes on the error, success and failure paths
        /// alike.
        /// </summary>
        void pws_AddUserPayLogCompleted(object sender, ParkWebService.AddUserPayLogCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                Toast.MakeText(this, e.Error.Message, ToastLength.Short).Show();
                return;
            }
            string result = e.Result;
            // Only the exact reply "success" counts. Any other text is shown as a toast and the
            // user stays here to retry or skip.
            if (result == "success")
            {
                new AlertDialog.Builder(this)
                    .SetTitle("提示")
                    .SetMessage("系统已赠送10停车积分给" + this.txtphone.Text + "用户！")
                    .SetNegativeButton("我知道了", delegate
                    {
                        this.Finish();
                        this.StartActivity(typeof(AddCarActivity));
                    })
                    .Create().Show();
                return;
            }
            else
            {
                this.ShowToast(result);
            }
        }



    }
}
