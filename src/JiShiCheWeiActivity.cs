/*
 * Shows a Baidu map of nearby parking spots and lets the user open one. A location fix from the
 * LocationClient, a double tap on the map, or a place returned by another activity sets mypoint
 * and city. bindParkList then clears the map and sends two web service requests. Their completion
 * handlers add owner markers titled "车主" and administrator markers with an '@'-joined title, each
 * using the record ID as its z-index. Tapping a marker fills an info window, and tapping the
 * window opens ParkActivity. The radius spinner and the five time dots set fanwei, min and
 * beformin, which the next list load reads.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Baidu.Mapapi.Map;
using Com.Baidu.Mapapi.Model;
using Com.Baidu.Location;
using Park.Droid.ParkWebService;
using Newtonsoft.Json;
using Park.Droid.model;
using Park.Droid.Activitys;

namespace Park.Droid
{
    /// <summary>
    /// SingleTask keeps one instance of this activity in its task, so launching it again reuses
    /// that instance instead of creating a new one.
    /// </summary>
    [Activity(LaunchMode = Android.Content.PM.LaunchMode.SingleTask)]
    public class JiShiCheWeiActivity : FrameActivity, Com.Baidu.Mapapi.Map.InfoWindow.IOnInfoWindowClickListener, IBDLocationListener
    {
        private LocationClient locationClient;
        private bool showtog = false;
        private bool listReloaded = false;
        private bool isFirstLocation = true;
        private MapView mapView;
        private BaiduMap map;
        /// <summary>
        /// Zoom level applied in BaiduMapLoad and reset by spintype_ItemSelected to match the
        /// chosen radius.
        /// </summary>
        private int ZOOM = 18;
        private View btnOther;

        //当前地址
        private string myloc;
        //当前坐标
        private string mypoint;
        //城市
        private string city;
        //区域
        private string area;
        /// <summary>
        /// Time of the last Back press that showed the exit toast; OnKeyDown measures the
        /// two-second window from it.
        /// </summary>
        DateTime? lastBackKeyDownTime = null;

        string parkinfo;
        ParkModel parkmodel;
        /// <summary>
        /// Time window in minutes, sent to the spot list query as beformin then min. Both start at
        /// 0 until one of the five indicator dots sets them.
        /// </summary>
        int min = 0, beformin = 0;
        /// <summary>
        /// Record ID of the last tapped marker, read from its z-index and passed on by
        /// OnInfoWindowClick.
        /// </summary>
        int selectParkid = 0;
        /// <summary>
        /// Set to "车主" or "管理员" by the marker click handler, according to which kind of marker was
        /// tapped.
        /// </summary>
        string usertype;
        /// <summary>
        /// Inflated anew on every marker tap. For owner markers bindParkTipWindow fills it once
        /// GetParkInfo returns.
        /// </summary>
        View tipInfoWindow;
        /// <summary>
        /// Search radius in metres, kept in step with the spinner entries in ranges and with the zoom
        /// level chosen in spintype_ItemSelected.
        /// </summary>
        int fanwei = 500;
        ArrayAdapter<string> adapguimo;
        Spinner spintype;
        AlertDialog alertDialog;
        ParkWebService.ParkWebService parkwebservice = new ParkWebService.ParkWebService();
        /// <summary>
        /// Each entry must be a number followed by "米", because spintype_ItemSelected strips that
        /// suffix and parses the rest.
        /// </summary>
        static string[] ranges =
            new String[]{ "100米","200米","500米","1000米"};
        /// <summary>
        /// Sets up the layout, the transfer button, the radius spinner, the map and the message
        /// service, then wires the city button and the five time dots. While btnOther.Tag is null
        /// the city button opens OtherCityActivity. Once OnReceiveLocation has put the located city
        /// in the tag, it unregisters location updates and shows a dialog, built once and reused,
        /// offering that city's address picker or another city. All three pickers use request code
        /// 0. Each dot highlights itself and every dot before it, sets the time window in 15-minute
        /// steps and reloads the list.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SetContent(Resource.Layout.jishichewei);
            Caption = "小P停车";
            var txtfailurepark = FindViewById<TextView>(Resource.Id.alert_apply_btnfailurepark);
            txtfailurepark.Text = "转让车位";
            txtfailurepark.Click += OpenFailurePark;

            #region 搜索条件
            spintype = FindViewById<Spinner>(Resource.Id.alert_visitor_spintype);
            adapguimo = new ArrayAdapter<string>(this, Resource.Layout.spinner_item, ranges);
            adapguimo.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spintype.Adapter = adapguimo;
            spintype.ItemSelected += spintype_ItemSelected;
            #endregion
            BaiduMapLoad();
            StartService(new Intent(this, typeof(MessageService1)));
            #region 使用其他城市

            btnOther = FindViewById(Resource.Id.otherCity);
            btnOther.Click += delegate
            {
                isFirstLocation = true;
                if (btnOther.Tag == null)
                {
                    Intent intent = new Intent(this, typeof(Park.Droid.Activitys.OtherCityActivity));
                    StartActivityForResult(intent, 0);
                }
                else
                {
                    locationClient.UnRegisterLocationListener(this);
                    #region 弹出提示
                    if (alertDialog == null)
                    {
                        alertDialog = new AlertDialog.Builder(this)
                     .SetTitle("提示")
                     .SetMessage("选择城市")
                     .SetPositiveButton(btnOther.Tag.ToString(), delegate
                     {
                         Intent intent = new Intent(this, typeof(OtherAddressActivity));
                         intent.PutExtra("City", btnOther.Tag.ToString());
                         intent.PutExtra("location", mypoint);
                         StartActivityForResult(intent, 0);
                     })
                     .SetNegativeButton("其他城市", delegate
                     {
                         Intent intent = new Intent(this, typeof(Park.Droid.Activitys.OtherCityActivity));
                         StartActivityForResult(intent, 0);
                     })
                     .Create();
                    }
                    alertDialog.Show();
                    #endregion


                }

            };

            var dian1 = FindViewById(Resource.Id.jishi_point1);
            var dian2 = FindViewById(Resource.Id.jishi_point2);
            var dian3 = FindViewById(Resource.Id.jishi_point3);
            var dian4 = FindViewById(Resource.Id.jishi_point4);
            var dian5 = FindViewById(Resource.Id.jishi_point5);
            dian1.Click += delegate
            {
                dian1.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator_focused));
                dian2.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                dian3.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                dian4.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                dian5.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                min = 15;
                beformin = 0;
                bindParkList(true);
            };
            dian2.Click += delegate
            {
                dian1.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator_focused));
                dian2.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.pages_indicator_focused));
                dian3.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                dian4.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                dian5.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                min = 30;
                beformin = 15;
                bindParkList(true);
            };
            dian3.Click += delegate
            {
                dian1.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator_focused));
                dian2.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.pages_indicator_focused));
                dian3.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator3_focused));
                dian4.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                dian5.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                min = 45;
                beformin = 30;
                bindParkList(true);
            };
            dian4.Click += delegate
            {
                dian1.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator_focused));
                dian2.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.pages_indicator_focused));
                dian3.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator3_focused));
                dian4.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator4_focused));
                dian5.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator));
                min = 60;
                beformin = 45;
                bindParkList(true);
            };
            dian5.Click += delegate
            {
                dian1.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator_focused));
                dian2.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.pages_indicator_focused));
                dian3.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator3_focused));
                dian4.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator4_focused));
                dian5.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.page_indicator5_focused));
                min = 61;
                bindParkList(true);
            };

            #endregion
        }
        /// <summary>
        /// Prepares the map and starts location, asking for bd09ll coordinates with GPS on and a
        /// 3000 ms scan interval. The Loading indicator shown here stays up until OnReceiveLocation
        /// hides it.
        /// </summary>
        void BaiduMapLoad()
        {
            mapView = FindViewById<MapView>(Resource.Id.map);
            map = mapView.Map;
            map.SetMapStatus(MapStatusUpdateFactory.ZoomTo(ZOOM));
            map.BuildingsEnabled = false;
            map.MyLocationEnabled = true;

            map.SetMyLocationConfigeration(new MyLocationConfigeration(MyLocationConfigeration.LocationMode.Normal, true, Com.Baidu.Mapapi.Map.BitmapDescriptorFactory.FromResource(Resource.Drawable.point)));
            locationClient = new LocationClient(this);
            locationClient.LocOption = new LocationClientOption { OpenGps = true, CoorType = "bd09ll", ScanSpan = 3000, AddrType = "all" };
            Loading.Show();
            locationClient.RegisterLocationListener(this);
            locationClient.Start();
            locationClient.RequestLocation();



            #region 事件
            map.MapClick += map_MapClick;
            map.MapDoubleClick += map_MapDoubleClick;
            // Marker titles tell the two kinds apart. An owner marker is titled "车主" and needs a
            // GetParkInfo round trip. An administrator marker carries everything it shows in six
            // '@'-separated fields, as built in
            // parkwebservice_GetDepotUserByAreaAndLoctionCompleted.
            map.MarkerClick += (sender, e) =>
            {
                Loading.Show();
                tipInfoWindow = LayoutInflater.Inflate(Resource.Layout.render_station_info, null, false);
                // The z-index was set to the record ID when the marker was added, so it serves as
                // the key both for the lookup and for ParkActivity.
                int id = e.P0.ZIndex;
                string title = e.P0.Title;
                var arrs = title.Split('@');
                selectParkid = id;
                if (title == "车主")
                {
                    usertype = "车主";
                    // Removing before adding keeps a single subscription, so repeated taps do not
                    // run the handler more than once per reply.
                    parkwebservice.GetParkInfoCompleted -= GetParkInfoCompleted;
                    parkwebservice.GetParkInfoCompleted += GetParkInfoCompleted;
                    parkwebservice.GetParkInfoAsync(id);
                }
                else if (arrs.Length == 6)
                {
                    usertype = "管理员";
                    string addres = arrs[1];
                    // Keeps the window narrow: a 20-character address shows as its first 15
                    // characters plus "…".
                    if (addres.Length > 15)
                    {
                        addres = addres.Substring(0, 15) + "…";
                    }
                    tipInfoWindow.FindViewById<TextView>(Resource.Id.address).Text = addres;
                    tipInfoWindow.FindViewById<TextView>(Resource.Id.station_name).Text = arrs[5]; //车位费
                    tipInfoWindow.FindViewById<TextView>(Resource.Id.station_leave_time).Visibility = Android.Views.ViewStates.Gone;
                    tipInfoWindow.FindViewById<TextView>(Resource.Id.timelabel2).Visibility = Android.Views.ViewStates.Gone;
                    tipInfoWindow.FindViewById<TextView>(Resource.Id.station_price).Text = arrs[4] + "分"; //价格
                    // Fields 2 and 3 are latitude and longitude. Adding 0.0005 to the latitude
                    // places the window just above the marker.
                    InfoWindow mInfoWindow = new InfoWindow(tipInfoWindow, new LatLng(double.Parse(arrs[2]) + 0.0005, double.Parse(arrs[3])), this);
                    map.ShowInfoWindow(mInfoWindow);
                    Loading.Hide();
                }
                e.Handled = true;
            };
            #endregion
        }
        #region 地图事件
        /// <summary>
        /// Treats the tapped point as the user's position: it moves the location icon there,
        /// recentres the map and reloads spots around it. city keeps its last value.
        /// </summary>
        private void map_MapDoubleClick(object sender, BaiduMap.MapDoubleClickEventArgs e)
        {
            LatLng point = e.P0;
            var location = new MyLocationData.Builder()
     .Latitude(point.Latitude)
     .Longitude(point.Longitude).Build();
            map.SetMyLocationData(location);
            map.AnimateMapStatus(Com.Baidu.Mapapi.Map.MapStatusUpdateFactory.NewLatLng(point), ZOOM);
            // mypoint is the "latitude,longitude" string that both list queries take.
            mypoint = point.Latitude + "," + point.Longitude;
            bindParkList(true);
        }
        private void map_MapClick(object sender, BaiduMap.MapClickEventArgs e)
        {
            map.HideInfoWindow();
            ShowToast("双击地图获取附近车位");
        }
        #endregion

        #region 搜索条件
        /// <summary>
        /// Maps the chosen radius to a zoom level; for example "500米" gives fanwei 500 and ZOOM 15.
        /// It only rezooms the map, so the new radius takes effect on the next bindParkList.
        /// </summary>
        private void spintype_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            fanwei = Convert.ToInt32(Convert.ToString(adapguimo.GetItem(e.Position)).Replace("米", ""));
            if (fanwei == 100)
            {
                ZOOM = 18;
            }
            if (fanwei == 200)
            {
                ZOOM = 17;
            }
            if (fanwei == 500)
            {
                ZOOM = 15;
            }
            if (fanwei == 1000)
            {
                ZOOM = 14;
            }
            map.SetMapStatus(MapStatusUpdateFactory.ZoomTo(ZOOM));

        }
        #endregion

        /// <summary>
        /// Only VIP users go on to the car count check; everyone else gets an explanatory dialog
        /// instead.
        /// </summary>
        private void OpenFailurePark(object sender, EventArgs e)
        {

            if (Shared.Type == UserType.VIPUser)
            {
                Loading.Show();
                parkwebservice.GetCarCountCompleted -= parkwebservice_GetCarCountCompleted;
                parkwebservice.GetCarCountCompleted += parkwebservice_GetCarCountCompleted;
                parkwebservice.GetCarCountAsync(Shared.Id);
            }
            else
            {
                var dialog = new AlertDialog.Builder(this).SetTitle("提示").SetMessage("成功交易3单后，自动开放此功能。").SetNegativeButton("我知道了", delegate
                {
                }).Create();
                dialog.Show();
            }

        }

        /// <summary>
        /// An empty or "0" count sends the user to AddCarActivity with Shared.ToPage set to
        /// "AddPark". Any other count opens AddParkActivity.
        /// </summary>
        private void parkwebservice_GetCarCountCompleted(object sender, GetCarCountCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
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

        /// <summary>
        /// Stores the raw JSON and the parsed ParkModel, then fills the info window that the marker
        /// click handler inflated.
        /// </summary>
        void GetParkInfoCompleted(object sender, GetParkInfoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Loading.Hide();
                ShowToast(e.Error.Message);
                return;
            }
            parkinfo = e.Result;
            parkmodel = JsonConvert.DeserializeObject<ParkModel>(parkinfo);
            bindParkTipWindow();
            Loading.Hide();
        }
        /// <summary>
        /// Does nothing if the JSON deserialized to null. The leave time is written only when
        /// present, otherwise the label keeps its layout text. The price is cast to int before "分"
        /// is appended.
        /// </summary>
        void bindParkTipWindow()
        {
            if (parkmodel != null)
            {
                string addres = parkmodel.address;
                if (addres.Length > 15)
                {
                    addres = addres.Substring(0, 15) + "…";
                }
                tipInfoWindow.FindViewById<TextView>(Resource.Id.address).Text = addres;
                tipInfoWindow.FindViewById<TextView>(Resource.Id.station_name).Text = parkmodel.parking_price; //停车场
                if (parkmodel.leavetime.HasValue)
                {
                    tipInfoWindow.FindViewById<TextView>(Resource.Id.station_leave_time).Text = parkmodel.leavetime.Value.ToString("HH:mm");
                }
                tipInfoWindow.FindViewById<TextView>(Resource.Id.station_price).Text = (int)parkmodel.price + "分"; //价格
                // point_X is used as latitude and point_Y as longitude, with the same 0.0005
                // upward offset as the administrator window.
                InfoWindow mInfoWindow = new InfoWindow(tipInfoWindow, new LatLng(double.Parse(parkmodel.point_X + "") + 0.0005, double.Parse(parkmodel.point_Y + "")), this);
                map.ShowInfoWindow(mInfoWindow);
            }
        }


        /// <summary>
        /// Starts both queries at once. Their handlers add markers independently, so either set may
        /// appear first. Loading is hidden as soon as the requests are sent, not when they return.
        /// </summary>
        private void bindParkList(bool show)
        {
            showtog = show;
            Loading.Show();
            // Clearing first means a reload never leaves markers from an earlier position or time
            // window.
            map.Clear();
            parkwebservice.GetParkListByTimeAndAreaCompleted -= GetParkListByTimeAndAreaCompleted;
            parkwebservice.GetParkListByTimeAndAreaCompleted += GetParkListByTimeAndAreaCompleted;
            parkwebservice.GetParkListByTimeAndAreaAsync(beformin, min, mypoint, city, fanwei);

            parkwebservice.GetDepotUserByAreaAndLoctionCompleted -= parkwebservice_GetDepotUserByAreaAndLoctionCompleted;
            parkwebservice.GetDepotUserByAreaAndLoctionCompleted += parkwebservice_GetDepotUserByAreaAndLoctionCompleted;
            parkwebservice.GetDepotUserByAreaAndLoctionAsync(mypoint, city);
            Loading.Hide();
        }



        /// <summary>
        /// Each DepotUserModel.Location is "latitude,longitude". Address, coordinates, Point and
        /// parking_price are packed into the marker title so the click handler can show them
        /// without another request.
        /// </summary>
        private void parkwebservice_GetDepotUserByAreaAndLoctionCompleted(object sender, GetDepotUserByAreaAndLoctionCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            string jsonresult = e.Result;
            if (!string.IsNullOrEmpty(jsonresult))
            {
                List<DepotUserModel> list = JsonConvert.DeserializeObject<List<DepotUserModel>>(jsonresult);
                if (list != null && list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        var location = item.Location.Split(',');
                        double latitude = double.Parse(location[0]);
                        double longitude = double.Parse(location[1]);
                        // Split on '@', this gives the six fields whose count the marker click
                        // handler checks.
                        string title = "管理员@" + item.address + "@" + latitude + "@" + longitude + "@" + item.Point + "@" + item.parking_price;
                        map.AddOverlay(new MarkerOptions().InvokeZIndex(item.ID).InvokeTitle(title).InvokeIcon(Com.Baidu.Mapapi.Map.BitmapDescriptorFactory.FromResource(Resource.Drawable.parkingguan)).InvokePosition(new LatLng(latitude, longitude)));
                    }
                }
            }

        }

        /// <summary>
        /// The reply is a list of '@'-separated records, each "id,latitude,longitude,minutes". A
        /// non-empty reply stops location updates. Empty fields fall back to latitude 0, longitude
        /// 1 and the record's index as its ID.
        /// </summary>
        void GetParkListByTimeAndAreaCompleted(object sender, GetParkListByTimeAndAreaCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            string jsonresult = e.Result;
            if (!string.IsNullOrEmpty(jsonresult))
            {
                locationClient.Stop();
                string[] strvalue = jsonresult.Split('@');
                int submax = 1;
                for (int i = 0; i < strvalue.Length; i++)
                {
                    var sinstrvalue = strvalue[i];
                    double valueX = 0;
                    if (!string.IsNullOrEmpty(sinstrvalue.Split(',')[1]))
                    {
                        valueX = double.Parse(sinstrvalue.Split(',')[1]);
                    }
                    double valueY = 1;
                    if (!string.IsNullOrEmpty(sinstrvalue.Split(',')[2]))
                    {
                        valueY = double.Parse(sinstrvalue.Split(',')[2]);
                    }
                    int parkid = i;
                    if (!string.IsNullOrEmpty(sinstrvalue.Split(',')[0]))
                    {
                        parkid = int.Parse(sinstrvalue.Split(',')[0]);
                    }
                    int timevalue = 0, iconvalue = Resource.Drawable.parking1;
                    if (!string.IsNullOrEmpty(sinstrvalue.Split(',')[3]))
                    {
                        timevalue = int.Parse(sinstrvalue.Split(',')[3]);

                        // Icon buckets by minutes until the spot is freed: ≤15, 16–30, 31–45,
                        // 46–60, over 60. A record with an empty minutes field counts as 0 minutes.
                        if (timevalue <= 15)
                        {
                            iconvalue = Resource.Drawable.parking1;
                        }
                        if (timevalue > 15 && timevalue <= 30)
                        {
                            iconvalue = Resource.Drawable.parking2;
                        }
                        if (timevalue > 30 && timevalue <= 45)
                        {
                            iconvalue = Resource.Drawable.parking3;
                        }
                        if (timevalue > 45 && timevalue <= 60)
                        {
                            iconvalue = Resource.Drawable.parking4;
                        }
                        if (timevalue > 60)
                        {
                            iconvalue = Resource.Drawable.parking5;
                        }
                    }
                    // Nudges markers apart so spots at the same place stay tappable. submax cycles
                    // through eight directions, and the step grows by 0.0001 every eight records.
                    // For i = 9, level is 2 and submax is 2, so the longitude gains 0.0002.
                    int level = (i / 8) + 1;
                    double dValue = level * 0.0001;
                    switch (submax)//环绕
                    {
                        case 1: valueX = valueX + dValue; submax++; break;
                        case 2: valueY = valueY + dValue; submax++; break;
                        case 3: valueX = valueX - dValue; submax++; break;
                        case 4: valueY = valueY - dValue; submax++; break;
                        case 5: valueX = valueX + dValue; valueY = valueY + dValue; submax++; break;
                        case 6: valueX = valueX + dValue; valueY = valueY - dValue; submax++; break;
                        case 7: valueX = valueX - dValue; valueY = valueY + dValue; submax++; break;
                        case 8: valueX = valueX - dValue; valueY = valueY - dValue; submax = 1; break;
                    }

                    // The z-index carries the parking ID, and the title "车主" marks it as an owner
                    // spot for the click handler.
                    map.AddOverlay(new MarkerOptions().InvokeZIndex(parkid).InvokeTitle("车主").InvokeIcon(Com.Baidu.Mapapi.Map.BitmapDescriptorFactory.FromResource(iconvalue)).InvokePosition(new LatLng(valueX, valueY)));
                }
            }
        }

        /// <summary>
        /// Opens the details for the marker tapped last, passing the kind and ID that the click
        /// handler stored.
        /// </summary>
        public void OnInfoWindowClick()
        {
            Intent intent = new Intent(this, typeof(ParkActivity));
            intent.PutExtra("usertype", usertype);
            intent.PutExtra("parkid", selectParkid);
            StartActivity(intent);
        }

        #region 重写界面方法
        protected override void OnResume()
        {
            base.OnResume();

            // The MapView needs the activity's lifecycle calls forwarded to it.
            mapView.OnResume();
            // Every return to the screen reloads the list, except the return after choosing a city
            // or address, which OnActivityResult has reloaded already.
            if (!listReloaded)
                bindParkList(true);
            // Cleared so that later returns to the screen reload again.
            listReloaded = false;
        }

        protected override void OnPause()
        {
            base.OnPause();
            mapView.OnPause();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Location is stopped and the map's location layer turned off before the MapView is
            // destroyed. Any city dialog is dismissed along with the activity.
            locationClient.Stop();
            map.MyLocationEnabled = false;
            mapView.OnDestroy();
            mapView = null;
            if (alertDialog != null)
            {
                alertDialog.Dismiss();
            }
        }
        #endregion


        /// <summary>
        /// Request code 0 is shared by the city and address pickers. A result carries Latitude,
        /// Longitude, Address and city extras, and missing coordinates default to 0. Android
        /// delivers this before OnResume, so setting listReloaded here keeps OnResume from loading
        /// the list a second time.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == 0)
            {
                if (resultCode == Result.Ok)
                {
                    LatLng point = new LatLng(data.GetDoubleExtra("Latitude", 0), data.GetDoubleExtra("Longitude", 0));
                    var location = new MyLocationData.Builder()
             .Latitude(point.Latitude)
             .Longitude(point.Longitude).Build();
                    map.SetMyLocationData(location);
                    map.AnimateMapStatus(Com.Baidu.Mapapi.Map.MapStatusUpdateFactory.NewLatLng(point), ZOOM);
                    mypoint = point.Latitude + "," + point.Longitude;
                    myloc = data.GetStringExtra("Address");
                    city = data.GetStringExtra("city");

                    bindParkList(true);
                    listReloaded = true;

                    Console.WriteLine("Latitude:{0},Longitude:{1}", point.Latitude, point.Longitude);
                }
            }


            base.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Handles a location fix. It recentres the map, records city, district, address and point,
        /// and stores city and point in Shared. It also tags btnOther with the city so the city
        /// button shows its dialog. The client is stopped after this fix.
        /// </summary>
        public void OnReceiveLocation(Com.Baidu.Location.BDLocation location)
        {
            Loading.Hide();
            if (location == null)
            {
                return;
            }
            var myloca = new MyLocationData.Builder()
              .Latitude(location.Latitude)
              .Longitude(location.Longitude).Build();
            map.SetMyLocationData(myloca);
            map.AnimateMapStatus(Com.Baidu.Mapapi.Map.MapStatusUpdateFactory.NewLatLng(new LatLng(location.Latitude, location.Longitude)));
            btnOther.Tag = location.City;
            this.city = Shared.MyCity = location.City;
            area = location.District;
            myloc = location.AddrStr;
            mypoint = location.Latitude + "," + location.Longitude;
            Shared.MyLocation = mypoint;
            // The province is sent only while Shared.IsSetProvince is "否"; the completion handler
            // then sets it to "是".
            if (Shared.IsSetProvince == "否")
            {
                parkwebservice.UpdateUserProvinceCompleted -= parkwebservice_UpdateUserProvinceCompleted;
                parkwebservice.UpdateUserProvinceCompleted += parkwebservice_UpdateUserProvinceCompleted;
                parkwebservice.UpdateUserProvinceAsync(Shared.Id, location.Province, location.City, location.District);
            }
            Loading.Show();
            bindParkList(false);
            isFirstLocation = false;
            locationClient.Stop();
            Console.WriteLine("Latitude:{0},Longitude:{1}", location.Latitude, location.Longitude);
        }

        private void parkwebservice_UpdateUserProvinceCompleted(object sender, UpdateUserProvinceCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            Shared.IsSetProvince = "是";
        }

        /// <summary>
        /// Required by IBDLocationListener; no POI data is handled.
        /// </summary>
        public void OnReceivePoi(Com.Baidu.Location.BDLocation p0)
        {
        }

        /// <summary>
        /// Pressing Back twice within two seconds closes the activity and kills the process. A
        /// first press, or one after a longer gap, only shows the toast and restarts the window.
        /// Returning true consumes the key either way.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back
                && e.Action == KeyEventActions.Down)
            {
                if (!lastBackKeyDownTime.HasValue
                    || DateTime.Now - lastBackKeyDownTime.Value > new TimeSpan(0, 0, 2))
                {
                    Toast.MakeText(this.ApplicationContext, "再按一次退出程序", ToastLength.Short).Show();
                    lastBackKeyDownTime = DateTime.Now;
                }
                else
                {
                    Finish();
                    Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                }
                return true;
            }
            else
            {
                return base.OnKeyDown(keyCode, e);
            }

        }
    }
}
