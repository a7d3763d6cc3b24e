/*
 * Lists the signed-in user's parking spaces and lets them open a space's order list or details, or
 * start transferring a space. InitializeComponent builds a bare ListView and requests the spaces
 * for Shared.Id. MyParkCompleted turns the JSON reply into an adapter whose rows ItemBound fills,
 * and only then hooks item clicks. The transfer button first checks Shared.Type, then asks the
 * service for the car count, and that count decides whether the user adds a car first or goes
 * straight to adding a space. Loading is shown before each request and hidden in its completion
 * handler.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Park.Droid.model;
using Park.Droid.ParkWebService;

namespace Park.Droid
{
    [Activity]
    public class MyParkingActivity : FrameActivity
    {
        /// <summary>
        /// Null until InitializeComponent runs; its Adapter stays unset until the list reply
        /// arrives, which is why item clicks are wired in MyParkCompleted.
        /// </summary>
        private ListView listview=null;
        /// <summary>
        /// Shared instance used only for the car-count request, so its handler can be detached and
        /// reattached across taps; the list request in InitializeComponent uses a separate local
        /// instance.
        /// </summary>
        private ParkWebService.ParkWebService parkwebservice=new ParkWebService.ParkWebService();
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            ColorDrawable dw = new ColorDrawable(Color.Transparent);
            listview = new ListView(this);
            listview.VerticalScrollBarEnabled = false;
            listview.Divider = dw;
            listview.Selector = dw;
            base.SetContent(listview);
            base.Caption = "车位管理";
            var right = base.FindViewById<TextView>(Resource.Id.rightbtnText);
            right.Text = "转让车位";
            right.Click += new EventHandler(OpenFailurePark);
            Loading.Show();
            ParkWebService.ParkWebService pws = new ParkWebService.ParkWebService();
            pws.GetParkingParkListCompleted += new GetParkingParkListCompletedEventHandler(MyParkCompleted);
            pws.GetParkingParkListAsync(Shared.Id);//返回我的全部车位
        }
        /// <summary>
        /// 我的车位开放转让
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenFailurePark(object sender, EventArgs e)
        {
            // Only VIP users reach the car-count check; every other user type gets an
            // informational dialog and no request is sent.
            if (Shared.Type == UserType.VIPUser)
            {
                Loading.Show();
                // Detaching first keeps exactly one handler on the shared instance, so repeated
                // taps open one page per reply instead of one more page per earlier tap.
                parkwebservice.GetCarCountCompleted -= parkwebservice_GetCarCountCompleted;
                parkwebservice.GetCarCountCompleted +=new GetCarCountCompletedEventHandler(parkwebservice_GetCarCountCompleted);
                parkwebservice.GetCarCountAsync(Shared.Id);//获取我的车位数
            }
            else
            {
                AlertDialog dlg= new AlertDialog.Builder(this).SetTitle("提示").SetMessage("成功交易3单后，自动开放此功能。").SetNegativeButton("我知道了", delegate { }
                ).Create();
                dlg.Show();
            }
        }

        /// <summary>
        /// 获取我的车辆个数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void parkwebservice_GetCarCountCompleted(object sender, GetCarCountCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            // An empty reply counts as zero cars, and a non-numeric reply makes int.Parse throw.
            // With no car, ToPage is set to "AddPark" before AddCarActivity opens.
            if (string.IsNullOrEmpty(e.Result) || int.Parse(e.Result) == 0)
            {
                ShowToast("还未添加车辆，请先添加您的车辆！");
                Intent intent = new Intent(this, typeof(AddCarActivity));
                Shared.ToPage = "AddPark";
                StartActivity(intent);
            }
            else
            {
                StartActivity(typeof(AddParkActivity));
            }
        }

        void MyParkCompleted(object sender, GetParkingParkListCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            // The reply is a JSON array of ParkModel; each row is inflated from myparkitem and
            // filled by ItemBound.
            var adapter = new ListAdapter<model.ParkModel>(this, Resource.Layout.myparkitem, JsonConvert.DeserializeObject<List<model.ParkModel>>(e.Result));
            adapter.ItemBound += new ListAdapter<model.ParkModel>.ItemBindHandler(ItemBound);
            listview.Adapter = adapter;
            listview.ItemClick += listview_ItemClick;
        }

        void listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            ListAdapter<model.ParkModel> adapter = listview.Adapter as ListAdapter<model.ParkModel>;
            // The id is read before the dialog opens; the details button reads
            // adapter[e.Position].Id again, which gives the same value as long as the adapter is
            // unchanged.
            int parkid=adapter[e.Position].Id;
            var dlg = new AlertDialog.Builder(this).SetTitle("提示").SetMessage("选择查看类型").SetPositiveButton("订单列表", delegate {
                Intent intent = new Intent(this,typeof(HistoryOrderActivity));
                intent.PutExtra("parkid", parkid);
                StartActivity(intent);
            }).SetNegativeButton("车位详情", delegate { 
                Intent intent = new Intent(this, typeof(ParkInfoActivity));
                intent.PutExtra("parkid", adapter[e.Position].Id);
                StartActivity(intent);
            }).Create();
            dlg.Show();
        }

        /// <summary>
        /// Static row binder handed to the adapter. It fills the time, price, fee, address, state
        /// label and type flag of one row from one model.
        /// </summary>
        internal static void ItemBound(int position, ViewGroup v, model.ParkModel m)
        {
            // addtime is moved eight hours forward before formatting, so a stored 02:00 shows as
            // 10:00 on the same day.
            v.FindViewById<TextView>(Resource.Id.add_time).Text = m.addtime.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss");
            v.FindViewById<TextView>(Resource.Id.price).Text = m.price + "分";
            v.FindViewById<TextView>(Resource.Id.parking_price).Text = "停车费:"+m.parking_price;
            v.FindViewById<TextView>(Resource.Id.address).Text = m.address;//车位地址
            string statestr = "";
            // The state is a string code; a value outside "0" to "5" matches no case and leaves
            // the label empty.
            switch (m.state)//0新增加、1交易创建、2交易完成、3交易异常、4交易取消、5已过期
            {
                case "0":
                    statestr = "新增加";
                    break;
                case "1":
                    statestr = "被认领";
                    break;
                case "2":
                    statestr = "交易完成";
                    break;
                case "3":
                    statestr = "交易异常";
                    break;
                case "4":
                    statestr = "用户取消";
                    break;
                case "5":
                    statestr = "已过期";
                    break;
            }
            v.FindViewById<TextView>(Resource.Id.state).Text = statestr;//订单状态
            // The type view is selected only when park_type is exactly "即时"; any other value,
            // including null, clears it.
            v.FindViewById(Resource.Id.type).Selected = (m.park_type == "即时") ? true : false;//车位是否即时
        }
    }
}
