/*
 * Member-centre screen: InitializeComponent binds most menu views to starting another activity,
 * while the service and publish entries call the web service asynchronously. Both calls share the
 * pws client, and removing the handler before adding it keeps repeated taps from attaching it
 * twice. Publishing is open only to VIP users and leads to adding a car first when the returned
 * count is empty or zero. Logging out clears the shared session fields before the login screen
 * opens.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Park.Droid.ParkWebService;

namespace Park.Droid
{
    [Activity(LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class UserCenterActivity : FrameActivity
    {
        Park.Droid.ParkWebService.ParkWebService pws = new ParkWebService.ParkWebService();
        View upark;
        /// <summary>
        /// Keeps the last number returned, so a later failed lookup still dials it.
        /// </summary>
        string uphone="";
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SetContent (Resource.Layout.UserCenterLayout);
            this.Caption = "会员中心";
            View VIP1Re = this.FindViewById(Resource.Id.VIP1Re);
            VIP1Re.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.VIP));
            VIP1Re.Click+=(sender,e)=>
            {
                this.StartActivity(typeof(JiShiCheWeiActivity));
            };
          upark = this.FindViewById(Resource.Id.upark);
          upark.Click += (sender, e) =>
              {
                  this.StartActivity(typeof(MyParkingActivity));
              };
            
            View UOrder = FindViewById(Resource.Id.UOrder);
            UOrder.Click+=(sender,e)=>
            {
                this.StartActivity(typeof(OrderListActivity));

            };
            View UMessage = FindViewById(Resource.Id.msg);
            UMessage.Click += (sender, e) =>
            {
                this.StartActivity(typeof(MessageActivity));
                
            };
            View UJiBen = FindViewById(Resource.Id.VIP2Re);
            UJiBen.Click += (sender, e) =>
            {
                this.StartActivity(typeof(UserJiBenActivity));

            };
            View Zhang = FindViewById(Resource.Id.VIP3Re);
            Zhang.Click += (sender, e) =>
            {
                this.StartActivity(typeof(UserZhangHuActivity));

            };
            View tuichu = FindViewById(Resource.Id.upotheract);
            tuichu.Click += (sender, e) =>
                {
                   AlertDialog alt=new AlertDialog.Builder(this)
                        .SetTitle("提示")
                        .SetMessage("确认退出小P停车？")
                        .SetPositiveButton("确定", (b, ev) =>
                            {
                                Shared.Id = 0;
                                Shared.Mobile = "";
                                Shared.MyCity = "";
                                Shared.ToPage = "";
                                Shared.UName = "";
                                Finish();
                                this.StartActivity(typeof(DoLoginActivity));
                            })
                            .SetNegativeButton("取消", (b, ev) =>
                            {

                            }).Create();
                            alt.Show();
                };
            View act_js = FindViewById(Resource.Id.act_js);
            act_js.Click+=(sender,e)=>
                {
                    this.StartActivity(typeof(JiShiCheWeiActivity));
                };

            View ukefu = this.FindViewById(Resource.Id.UKeFu);
            ukefu.Click += ukefu_Click;

         View  fabu = this.FindViewById(Resource.Id.ufabu);
         fabu.Click += (sender, e) =>
             {
                 if (Shared.Type == UserType.VIPUser)
                 {
                     Loading.Show();
                     pws.GetCarCountCompleted -= new ParkWebService.GetCarCountCompletedEventHandler(parkwebservice_GetCarCountCompleted);
                     pws.GetCarCountCompleted += new ParkWebService.GetCarCountCompletedEventHandler(parkwebservice_GetCarCountCompleted);
                     pws.GetCarCountAsync(Shared.Id);
                 }
                 else {
                     AlertDialog alt = new AlertDialog.Builder(this)
                         .SetTitle("提示")
                         .SetMessage("成功交易3单后，自动开放此功能。")
                         .SetNegativeButton("我知道了", (b, ev) =>
                         {
                         }).Create();
                         alt.Show();
                 }
             };
        }

        void parkwebservice_GetCarCountCompleted(object sender, ParkWebService.GetCarCountCompletedEventArgs e)
        {
            Loading.Hide();
          
            if (e.Error != null)
            {
                 ShowToast(e.Error.Message, ToastLength.Short);
                 return;;
            }
            // int.Parse throws on a non-numeric result. Before the add-car screen opens,
            // Shared.ToPage is set to "AddPark".
            if (string.IsNullOrEmpty(e.Result) || int.Parse(e.Result) == 0)
            {
                ShowToast("还未添加车辆，请先添加您的车辆！", ToastLength.Short);
                Intent intent = new Intent(this, typeof(AddCarActivity));
                Shared.ToPage = "AddPark";
                this.StartActivity(intent);
                return;
            }
            this.StartActivity(typeof(AddParkActivity));
        }

        void ukefu_Click(object sender, EventArgs e)
        {
            
            Loading.Show();
            pws.GetConfigValueByTypeCompleted -= pws_GetConfigValueByTypeCompleted;
            pws.GetConfigValueByTypeCompleted += pws_GetConfigValueByTypeCompleted;
            pws.GetConfigValueByTypeAsync("客服电话");
        }

        void pws_GetConfigValueByTypeCompleted(object sender, ParkWebService.GetConfigValueByTypeCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                 ShowToast(e.Error.Message, ToastLength.Short);
            }
            else if (!string.IsNullOrEmpty(e.Result))
            {
                uphone = e.Result;
            }
            if (!string.IsNullOrEmpty(uphone))
            {
                Intent intent = new Intent(Intent.ActionCall, Android.Net.Uri.Parse("tel:" + uphone));
                StartActivity(intent);
            }
            else
            {
                // When no number has ever been returned, a fixed number is dialled instead.
                Intent intent = new Intent(Intent.ActionCall, Android.Net.Uri.Parse("tel:13000000000"));
                StartActivity(intent);
            }
        }
     void pws_GetFabuOpenSateCompleted(object sender, ParkWebService.GetFabuOpenSateCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                 ShowToast(e.Error.Message, ToastLength.Short);
                return;
            }
            // Any result other than "open" or "off" leaves the view's visibility unchanged.
            if(e.Result=="open")
            {
                upark.Visibility = ViewStates.Visible;
            }
            else if(e.Result=="off")
            {
                upark.Visibility = ViewStates.Gone;
            }
        }
    }
}
