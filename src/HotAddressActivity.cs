/*
 * Lets the user pick a map position, either a hot area from a list fetched for their city or their
 * own located position. The choice goes back to the caller as Latitude and Longitude extras with
 * Result.Ok. If Shared.MyCity is already set, the list loads at start. Otherwise the loading
 * indicator stays up until the first location fix with a city fills myloc and Shared.MyCity and
 * starts the load. Later fixes stop the location client, and OnDestroy unregisters and stops it if
 * it is still running.
 */
namespace Park.Droid
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Widget;
    using Com.Baidu.Mapapi.Model;
    using Com.Baidu.Location;
    using Com.Baidu.Mapapi.Map;
    using Android.Content;
    using Android.Views;
    using Newtonsoft.Json;
    using Android.Graphics.Drawables;
    using Android.Views.Animations;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 搜索选择地址界面。
    /// </summary>
    [Activity]
    public class HotAddressActivity : FrameActivity, IBDLocationListener
    {
        private ListView listview;
        private LocationClient locationClient;
        /// <summary>
        /// Stays null until the first fix that carries a non-empty city, and the custom-location
        /// button refuses to return a result until then.
        /// </summary>
        private LatLng myloc;

        /// <summary>
        /// 初始化界面。
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            SetContent(Resource.Layout.HotAddressView);
            listview = FindViewById<ListView>(Resource.Id.listview);

            #region 自定义位置
            View txtCustom = FindViewById(Resource.Id.txtcustom);
            txtCustom.Click += (sender, e) =>
            {
                if (this.myloc == null)
                {
                    ShowToast("正在定位请稍候……");
                    return;
                }
                Intent i = new Intent();
                i.PutExtra("Latitude", this.myloc.Latitude);
                i.PutExtra("Longitude", this.myloc.Longitude);
                SetResult(Result.Ok, i);
                Finish();
            };
            #endregion

            Caption = "热门区域";
            if (string.IsNullOrEmpty(Shared.MyCity))
            {
                Loading.Show();
            }

            #region 定位
            this.locationClient = new LocationClient(this)
            {
                LocOption = new LocationClientOption
                {
                    //打开gps
                    OpenGps = true,
                    //设置坐标类型
                    CoorType = "bd09ll",
                    //定位时间间隔
                    ScanSpan = 5000,
                    //设置地址反编译
                    AddrType = "all"

                }
            };

            //注册定位
            this.locationClient.RegisterLocationListener(this);
            //定位事件
            this.locationClient.Start();
            this.locationClient.RequestLocation();
            #endregion

            if (!string.IsNullOrEmpty(Shared.MyCity))
            {
                bindHotAddList();//绑定热门区域列表 
            }
        }


        #region 绑定热门区域列表
        /// <summary>
        /// 绑定热门区域列表
        /// </summary>
        private void bindHotAddList()
        {
            Loading.Show();
            ParkWebService.ParkWebService ws = new ParkWebService.ParkWebService();
            ws.GetHotParkAddListCompleted += GetHotParkAddListCompleted;
            // Every 市 character is removed from the cached city name before it is sent as the
            // query.
            ws.GetHotParkAddListAsync(Shared.MyCity.Replace("市", ""));

        }
        private void GetHotParkAddListCompleted(object sender, ParkWebService.GetHotParkAddListCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }

            // The result is parsed as a JSON array of HotAddressModel, and ItemBound writes each
            // item's address into its row.
            var adapter = new ListAdapter<HotAddressModel>(this, Resource.Layout.HotAddressList, JsonConvert.DeserializeObject<List<HotAddressModel>>(e.Result));
            adapter.ItemBound += ItemBound;
            listview.Adapter = adapter;
            // Removing before adding keeps a single ItemClick subscription when the list is bound
            // twice, which happens when a city was cached at start and the first location fix also
            // calls bindHotAddList.
            listview.ItemClick -= ItemClick;
            listview.ItemClick += ItemClick;
        }

        /// <summary>
        /// 列表项点击事件。
        /// </summary>
        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var adapter = listview.Adapter as ListAdapter<HotAddressModel>;
            Intent i = new Intent();
            // point_x is passed back as latitude and point_y as longitude; double.Parse throws if
            // either text is not a number.
            i.PutExtra("Latitude", double.Parse(adapter[e.Position].point_x));
            i.PutExtra("Longitude", double.Parse(adapter[e.Position].point_y));
            SetResult(Result.Ok, i);
            Finish();
        }
        /// <summary>
        /// 绑定项数据。
        /// </summary>
        private void ItemBound(int position, ViewGroup v, HotAddressModel m)
        {
            v.FindViewById<TextView>(Resource.Id.txtaddress).Text = m.address;
        }
        #endregion

        /// <summary>
        /// 销毁方法。
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (this.locationClient.IsStarted == true)
            {
                this.locationClient.UnRegisterLocationListener(this);
                this.locationClient.Stop();
            }
        }


        /// <summary>
        /// 定位结果回调方法实现
        /// </summary>
        public void OnReceiveLocation(BDLocation location)
        {
            // Only the first fix with a city is used. A null fix or one without a city is ignored
            // and leaves the indicator up, and any fix after myloc is set stops the client
            // instead.
            if (this.myloc == null)
            {
                if (location == null || string.IsNullOrEmpty(location.City))
                    return;
                this.myloc = new LatLng(location.Latitude, location.Longitude);
                Shared.MyCity = location.City;
                Loading.Hide();
                bindHotAddList();//绑定热门区域列表
            }
            else {
                //已取得位置后停止定位
                this.locationClient.Stop();
            }
        }
        /// <summary>
        /// 位置信息更改事件。
        /// </summary>
        /// <param name="p0"></param>
        public void OnReceivePoi(BDLocation p0)
        {
        }
    }


}
