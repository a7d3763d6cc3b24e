/*
 * Lets the user choose a location and returns it to the calling activity as a result with city,
 * Latitude and Longitude extras, plus Address for search hits. Three sources feed it: a
 * hot-address list fetched from the park web service for the passed city, Baidu POI search results
 * within that city, and the device's position from a Baidu location client. Both lists share the
 * screen and only one is visible at a time: the hot list shows first, and any POI result swaps in
 * the search list. The myloc position is shared by the saved Shared.MyLocation, the location
 * callback and the my-location button.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Text;
using Com.Baidu.Mapapi.Search;
using Com.Baidu.Mapapi.Search.Core;
using Newtonsoft.Json;
using Com.Baidu.Mapapi.Search.Poi;
using Com.Baidu.Location;
using Com.Baidu.Mapapi.Model;
using Com.Baidu.Mapapi.Map;
using System.Text.RegularExpressions;
using Android.Util;


namespace Park.Droid
{
    [Activity]
    public class OtherAddressActivity : FrameActivity,Com.Baidu.Location.IBDLocationListener
    {
        PoiSearch poiSearch;
        EditText txtKeyword;
        ListView lvAddress;
        ListView hotAddress;
        /// <summary>
        /// City name from the City extra, used for the hot-address request and for every POI
        /// search.
        /// </summary>
        string city;
        LocationClient locationClient;
        /// <summary>
        /// Current position; null until it is parsed from Shared.MyLocation or set by a location
        /// callback, and the my-location button returns a result only once it is non-null.
        /// </summary>
        LatLng myloc;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.OtherAddressView);

            city = this.Intent.GetStringExtra("City");
            // When the quyu extra is non-empty it is prefixed to every search keyword, e.g. quyu
            // "A" and typed "B" search for "AB".
            var qu = this.Intent.GetStringExtra("quyu");
            if (!string.IsNullOrEmpty(Shared.MyLocation))
            {
                // Shared.MyLocation is expected as "latitude,longitude", e.g. "30.5,114.3" gives
                // LatLng(30.5, 114.3).
                var points = Shared.MyLocation.Split(',');
                myloc = new Com.Baidu.Mapapi.Model.LatLng(double.Parse(points[0]), double.Parse(points[1]));
            }
            poiSearch = PoiSearch.NewInstance();
            poiSearch.GetPoiResult += new EventHandler<GetPoiResultEventArgs>(PoiResult);
            try
            {
                this.lvAddress = this.FindViewById<ListView>(Resource.Id.lvAddress);
                this.lvAddress.ItemClick += new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(ItemClick);
                // The search list starts with an empty adapter so that PoiResult can later replace
                // its Data in place; any exception while wiring it is discarded.
                ListAdapter<PoiInfo> adapter = new ListAdapter<PoiInfo>(this, Resource.Layout.AddressItem, new List<PoiInfo>());
                adapter.ItemBound += new ListAdapter<PoiInfo>.ItemBindHandler(ItemBound);
                this.lvAddress.Adapter = adapter;
            }
            catch (Exception) { }

            
            hotAddress = this.FindViewById<ListView>(Resource.Id.hotAddress);
            bindHotAddList(city);


            var frmBack = FindViewById(Resource.Id.frmBack);
            frmBack.Click += (o, e) =>
            {
                Finish();

            };
            txtKeyword = this.FindViewById<EditText>(Resource.Id.txtKeyword);
            txtKeyword.TextChanged += (o, e) =>
            {
                // Typing searches automatically only when the text has at least two characters and
                // IsHasCHZN matches, e.g. "ab" triggers nothing while "a1" searches page 0.
                if (txtKeyword.Text.Length >= 2 && IsHasCHZN(txtKeyword.Text))
                {
                    string keyword = txtKeyword.Text;
                    if (!string.IsNullOrEmpty(qu))
                    {
                        keyword = qu + keyword;
                    }
                    poiSearch.SearchInCity((new PoiCitySearchOption()).City(city).Keyword(keyword).PageNum(0));
                }
            };
            var search = FindViewById(Resource.Id.SearchButton);
            search.Click += (o, e) =>
            {
                string keyword = txtKeyword.Text;
                if (!string.IsNullOrEmpty(qu))
                {
                    keyword = qu + keyword;
                }
                // The search button skips the length and character checks, searches whatever is
                // typed, and sets no page number.
                poiSearch.SearchInCity((new PoiCitySearchOption()).City(city).Keyword(keyword));
            };
            var frmMyLocation = FindViewById(Resource.Id.frmMyLocation);
            frmMyLocation.Click += (o, e) =>
              {
                  // Every tap creates and starts a new client that polls every 5000 ms in bd09ll
                  // coordinates. The client of an earlier tap is stopped before it is replaced.
                  if (locationClient != null)
                      locationClient.Stop();
                  locationClient = new Com.Baidu.Location.LocationClient(this)
                  {
                      LocOption = new Com.Baidu.Location.LocationClientOption()
                      {
                          OpenGps = true,
                          CoorType = "bd09ll",
                          ScanSpan = 5000,
                          AddrType = "all",
                      }
                  };
                  locationClient.RegisterLocationListener(this);
                  locationClient.Start();
                  locationClient.RequestLocation();

                  // A fix is needed before returning; without one the tap only starts locating,
                  // and the user must tap again after OnReceiveLocation has set myloc.
                  if (myloc == null)
                  {
                      ShowToast("正在定位请稍候……");
                      return;
                  }
                  Intent i = new Intent();
                  i.PutExtra("Latitude", myloc.Latitude);
                  i.PutExtra("Longitude", myloc.Longitude);
                  i.PutExtra("city", Shared.MyCity);
                  this.SetResult(Result.Ok, i);
                  Finish();

              };
        }


        /// <summary>
        /// Shows the hot list in place of the search list and requests hot addresses for the city
        /// with every "市" character removed; city must be non-null because Replace is called on it.
        /// </summary>
        private void bindHotAddList(string city)
        {
            this.lvAddress.Visibility = ViewStates.Gone;
            this.hotAddress.Visibility = ViewStates.Visible;
            this.Loading.Show();
            Park.Droid.ParkWebService.ParkWebService s = new Park.Droid.ParkWebService.ParkWebService();
            s.GetHotParkAddListCompleted += new Park.Droid.ParkWebService.GetHotParkAddListCompletedEventHandler(GetHotParkAddListCompleted);
            s.GetHotParkAddListAsync(city.Replace("市", ""));
        }

        private void GetHotParkAddListCompleted(object sender, Park.Droid.ParkWebService.GetHotParkAddListCompletedEventArgs e)
        {
            this.Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }

            List<HotAddressModel> hotaddress = JsonConvert.DeserializeObject<List<HotAddressModel>>(e.Result);
            ListAdapter<HotAddressModel> adapter = new ListAdapter<HotAddressModel>(this, Resource.Layout.HotAddressItem, hotaddress);
            adapter.ItemBound += new ListAdapter<HotAddressModel>.ItemBindHandler(ItemBoundHot);
            this.hotAddress.Adapter = adapter;
            hotAddress.ItemClick += new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(ItemClickHot);

        }

        void ItemClickHot(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            ListAdapter<HotAddressModel> adapter = this.hotAddress.Adapter as ListAdapter<HotAddressModel>;
            Intent i = new Intent();
            i.PutExtra("city", city);
            
            // point_x is read as latitude and point_y as longitude; both strings go through
            // Double.Parse, which throws on non-numeric text.
            i.PutExtra("Latitude", Double.Parse(adapter[e.Position].point_x));
            i.PutExtra("Longitude", Double.Parse(adapter[e.Position].point_y));
            this.SetResult(Result.Ok, i);
            Finish();

        }
        void ItemBoundHot(int position, ViewGroup v, HotAddressModel m)
        {

            v.FindViewById<TextView>(Resource.Id.txtPackName).Text = m.address;
        }




        public static bool IsHasCHZN(string inputData)
        {
            // The character class covers U+2E80 to U+9FFF plus the digits 0 to 9, and a single
            // matching character anywhere in the input is enough.
            Regex RegCHZN = new Regex("[\u2E80-\u9FFF0-9]");

            return RegCHZN.Match(inputData).Success;
        }


        protected override void OnDestroy()
        {
            // The POI search instance and the location client are released here.
            poiSearch.Destroy();
            // locationClient exists only after the my-location button has been tapped at least
            // once.
            if (locationClient != null)
                locationClient.Stop();
            base.OnDestroy();
        }

        private void ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            ListAdapter<PoiInfo> adapter = this.lvAddress.Adapter as ListAdapter<PoiInfo>;
            // The row is read from adapter.Data, which PoiResult replaced with the latest hits;
            // the Address extra joins Address and Name with no separator.
            PoiInfo selectedItem = adapter.Data[e.Position];
            Intent i = new Intent();
            i.PutExtra("city", selectedItem.City);
            i.PutExtra("Address", selectedItem.Address + selectedItem.Name);
            i.PutExtra("Latitude", selectedItem.Location.Latitude);
            i.PutExtra("Longitude", selectedItem.Location.Longitude);
            this.SetResult(Result.Ok, i);
            Finish();

        }
        void ItemBound(int position, ViewGroup v, PoiInfo m)
        {

            v.FindViewById<TextView>(Resource.Id.txtPackName).Text = m.Name;
            v.FindViewById<TextView>(Resource.Id.txtaddress).Text = m.Address;
        }
        void PoiResult(object sender, GetPoiResultEventArgs e)
        {
            // Any POI result, even one with no hits, switches the screen from the hot list to the
            // search list.
            this.lvAddress.Visibility = ViewStates.Visible;
            this.hotAddress.Visibility = ViewStates.Gone;
            try
            {
                // A null AllPoi keeps the previous rows and only shows a toast; otherwise the
                // adapter's Data is replaced and the list is refreshed. Exceptions here are
                // discarded.
                if (e.P0.AllPoi == null)
                {
                    Toast.MakeText(this, "没有找到相关信息！", ToastLength.Short).Show();
                }
                else
                {
                    ListAdapter<PoiInfo> adapter = this.lvAddress.Adapter as ListAdapter<PoiInfo>;

                    adapter.Data = e.P0.AllPoi;
                    adapter.NotifyDataSetChanged();
                }
            }
            catch (Exception)
            {
            }
        }

        public void OnReceiveLocation(BDLocation location)
        {
            // While myloc is null, the first non-null callback records the position and city and
            // hides the loading indicator. Any callback arriving while myloc is already set stops
            // the client, so polling ends on the callback after the first fix, or on the first
            // callback if myloc came from Shared.MyLocation.
            if (myloc == null)
            {
                if (location == null)
                    return;
                myloc = new LatLng(location.Latitude, location.Longitude);
                Shared.MyCity = location.City;
                Loading.Hide();
            }

            else
            {
                locationClient.Stop();
            }

        }

        public void OnReceivePoi(BDLocation p0)
        {

        }
    }
}
