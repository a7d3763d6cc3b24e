using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Widget;
using Com.Baidu.Mapapi.Map;
using Newtonsoft.Json;
using Park.Droid.model;
using Xunit;

namespace Park.Droid.Tests
{
    /// <summary>The map screen, its markers and info windows, and the city, address and hot-area pickers.</summary>
    public class MapTests : AppTest
    {
        // The seed's hot area 王府井 and its lot managers 101 (王府井), 102 (东单), 103 (前门).
        const double Lat = 39.9150, Lng = 116.4100;

        /// <summary>A spot published by lot manager 101 at a point, leaving in so many minutes; returns its id.</summary>
        int Spot(double lat, double lng, int minutes, string address = "北京市东城区王府井大街1号")
        {
            var leave = DateTime.Now.AddMinutes(minutes);
            Assert.Equal("success", Ws.AddPark1(101, "13911110001", 0, "京A00001", 5, address, (decimal)lat, (decimal)lng,
                leave.ToString("HH:mm"), "", 6, 1, "王", (leave.Date - DateTime.Today).Days, "北京市", "北京市", "东城区", "车主", 0));
            return JsonConvert.DeserializeObject<List<ParkModel>>(Ws.GetParkingParkList(101)).Max(p => p.Id);
        }

        static BaiduMap OpenMap(double lat = Lat, double lng = Lng)
        {
            Device.SetLocation(lat, lng, "北京市", "北京市", "东城区", "北京市东城区王府井大街");
            SignIn("13900000000");
            Top<JiShiCheWeiActivity>();
            return Device.Map;
        }

        static Marker[] Spots(BaiduMap map) => map.Markers.Where(m => m.Title == "车主").ToArray();
        static int[] SpotIds(BaiduMap map) => Spots(map).Select(m => m.ZIndex).Distinct().OrderBy(i => i).ToArray();

        static void AssertAt(double lat, double lng, Com.Baidu.Mapapi.Model.LatLng at)
        {
            Assert.Equal(lat, at.Latitude, 6);
            Assert.Equal(lng, at.Longitude, 6);
        }

        static string Text(Android.Views.View v, int id) => v.FindViewById<TextView>(id).Text;

        /// <summary>The row of a shown list whose text view txt reads text.</summary>
        static int Row(int list, int txt, string text)
        {
            var lv = Device.Find<ListView>(list);
            var row = Enumerable.Range(0, lv.ChildCount).FirstOrDefault(i => Text(lv.GetChildAt(i), txt) == text);
            Assert.Equal(text, Text(lv.GetChildAt(row), txt));
            return row;
        }

        [Fact]
        public void MapShowsSpotsAndLotsAroundTheLocation()
        {
            // Five spots on one point, one in each time bucket, and one 300 m away (outside the first radius, 100 m).
            var ids = new[] { 8, 23, 38, 53, 90 }.Select(m => Spot(Lat, Lng, m)).ToArray();
            Spot(Lat + 0.0027, Lng, 23);
            var map = OpenMap();

            AssertAt(Lat, Lng, map.MapStatus.Target);
            AssertAt(Lat, Lng, new Com.Baidu.Mapapi.Model.LatLng(map.LocationData.Latitude, map.LocationData.Longitude));
            var spots = Spots(map);
            Assert.Equal(ids, spots.Select(m => m.ZIndex));
            Assert.Equal(new[] { Resource.Drawable.parking1, Resource.Drawable.parking2, Resource.Drawable.parking3, Resource.Drawable.parking4, Resource.Drawable.parking5 },
                spots.Select(m => m.Icon.ResourceId));
            // Coincident spots are spread round their point: north, east, south, west, north-east.
            double d = 0.0001;
            AssertAt(Lat + d, Lng, spots[0].Position);
            AssertAt(Lat, Lng + d, spots[1].Position);
            AssertAt(Lat - d, Lng, spots[2].Position);
            AssertAt(Lat, Lng - d, spots[3].Position);
            AssertAt(Lat + d, Lng + d, spots[4].Position);

            var lots = map.Markers.Where(m => m.Title.StartsWith("管理员@")).ToArray();
            Assert.Equal(new[] { 101, 102, 103 }, lots.Select(m => m.ZIndex));
            Assert.All(lots, m => Assert.Equal(Resource.Drawable.parkingguan, m.Icon.ResourceId));
            Assert.Equal("管理员@北京市东城区东单北大街1号@39.912@116.418@8@空位12个", lots[1].Title);
            AssertAt(39.9120, 116.4180, lots[1].Position);
            Assert.Equal(8, map.Markers.Count);
        }

        [Fact]
        public void TappingAMarkerShowsItsWindowAndTheWindowOpensItsPage()
        {
            int id = Spot(Lat, Lng, 23, "北京市东城区王府井大街1号院内东侧车位");
            var map = OpenMap();

            Device.Marker(map.Markers.ToList().FindIndex(m => m.ZIndex == id));
            var window = map.ShownInfoWindow;
            Assert.Equal("北京市东城区王府井大街1号院内…", Text(window.View, Resource.Id.address));
            Assert.Equal("6元/小时", Text(window.View, Resource.Id.station_name));
            Assert.Equal("5分", Text(window.View, Resource.Id.station_price));
            Assert.Matches("^\\d\\d:\\d\\d$", Text(window.View, Resource.Id.station_leave_time));
            AssertAt(Lat + 0.0005, Lng, window.Position);
            Device.Window();
            var park = Top<ParkActivity>();
            Assert.Equal(id, park.Intent.GetIntExtra("parkid", 0));
            Assert.Equal("北京市东城区王府井大街1号院内东侧车位", Device.Find<TextView>(Resource.Id.txtaddress).Text);

            // A lot's marker carries its window's texts in its title.
            Device.Back();
            map = Device.Map;
            Device.Marker(map.Markers.ToList().FindIndex(m => m.ZIndex == 102 && m.Title.StartsWith("管理员@")));
            window = map.ShownInfoWindow;
            Assert.Equal("北京市东城区东单北大街1号", Text(window.View, Resource.Id.address));
            Assert.Equal("空位12个", Text(window.View, Resource.Id.station_name));
            Assert.Equal("8分", Text(window.View, Resource.Id.station_price));
            Device.Window();
            park = Top<ParkActivity>();
            Assert.Equal("管理员", park.Intent.GetStringExtra("usertype"));
            Assert.Equal("东单公共停车场", Device.Find<TextView>(Resource.Id.txtcarInfo).Text);

            // A tap on the map closes the window.
            Device.Back();
            Device.Marker(0);
            Device.MapClick(Lat, Lng);
            Assert.Null(Device.Map.ShownInfoWindow);

            // The service down: the spot's details fail, and the loading closes with the error.
            Server.Dispose();
            Device.Marker(Device.Map.Markers.ToList().FindIndex(m => m.ZIndex == id));
            Assert.DoesNotContain(Device.Dialogs, d => d is FrameActivity.LoadingDialog);
        }

        [Fact]
        public void TimeIndicatorsAndRadiusChangeTheQuery()
        {
            int soon = Spot(Lat, Lng, 8), half = Spot(Lat, Lng, 23), late = Spot(Lat, Lng, 90);
            int far = Spot(Lat + 0.0027, Lng, 23); // 300 m north
            var map = OpenMap();
            Assert.Equal(new[] { soon, half, late }, SpotIds(map));

            Device.Tap(Resource.Id.jishi_point1);
            Assert.Equal(new[] { soon }, SpotIds(map));
            Device.Tap(Resource.Id.jishi_point2);
            Assert.Equal(new[] { half }, SpotIds(map));
            // The last indicator: the spots free in over 60 minutes, whichever was tapped before.
            Device.Tap(Resource.Id.jishi_point5);
            Assert.Equal(new[] { late }, SpotIds(map));

            Device.Pick(Resource.Id.alert_visitor_spintype, 2); // 500米
            Assert.Equal(15, map.MapStatus.Zoom);
            Device.Tap(Resource.Id.jishi_point2);
            Assert.Equal(new[] { half, far }, SpotIds(map));
        }

        [Fact]
        public void CityPickerGoesFromProvinceToCitiesToTheAddressScreen()
        {
            const double DongDanLat = 39.9125, DongDanLng = 116.4175; // the hot area 东单
            int spot = Spot(DongDanLat, DongDanLng, 23);
            var map = OpenMap();
            Assert.Empty(SpotIds(map));

            Device.Tap(Resource.Id.otherCity);
            Assert.Equal(new[] { "其他城市", "北京市" }, Device.DialogButtons(Device.Dialogs.Last()).OrderBy(b => b));
            Device.Button("其他城市");
            Top<Activitys.OtherCityActivity>();

            // A province's page lists its cities; a city is passed as City, with no district.
            Device.Item(Resource.Id.lvProvinces, Row(Resource.Id.lvProvinces, Resource.Id.txtName, "河北省"));
            var cities = Device.Find<ListView>(Resource.Id.lvCitys);
            var names = Enumerable.Range(0, cities.ChildCount).Select(i => Text(cities.GetChildAt(i), Resource.Id.txtName)).ToList();
            Assert.Contains("石家庄市", names);
            Assert.DoesNotContain("东城区", names);
            Device.Item(Resource.Id.lvCitys, names.IndexOf("石家庄市"));
            var address = Top<OtherAddressActivity>();
            Assert.Equal("石家庄市", address.Intent.GetStringExtra("City"));
            Assert.Null(address.Intent.GetStringExtra("quyu"));

            // Back to the provinces; a municipality's district passes the municipality as City and itself as quyu.
            Device.Back();
            Device.Tap(Resource.Id.BtnLeftView);
            Device.Item(Resource.Id.lvProvinces, Row(Resource.Id.lvProvinces, Resource.Id.txtName, "北京市"));
            Device.Item(Resource.Id.lvCitys, Row(Resource.Id.lvCitys, Resource.Id.txtName, "东城区"));
            address = Top<OtherAddressActivity>();
            Assert.Equal("北京市", address.Intent.GetStringExtra("City"));
            Assert.Equal("东城区", address.Intent.GetStringExtra("quyu"));

            // The hot area picked comes back through the city picker and moves the map's query there.
            Device.Item(Resource.Id.hotAddress, Row(Resource.Id.hotAddress, Resource.Id.txtPackName, "东单"));
            Top<JiShiCheWeiActivity>();
            AssertAt(DongDanLat, DongDanLng, new Com.Baidu.Mapapi.Model.LatLng(map.LocationData.Latitude, map.LocationData.Longitude));
            Assert.Equal(new[] { spot }, SpotIds(map));
        }

        [Fact]
        public void PlaceSearchChoosesAnAddressForTheMap()
        {
            int spot = Spot(39.9132, 116.4183, 23); // at 东单体育中心
            var map = OpenMap();
            Device.Tap(Resource.Id.otherCity);
            Device.Button("北京市");
            Top<OtherAddressActivity>();

            Device.Type(Resource.Id.txtKeyword, "东单");
            Assert.Equal("东单公园", Text(Device.Find<ListView>(Resource.Id.lvAddress).GetChildAt(0), Resource.Id.txtPackName));
            Assert.Equal(2, Device.Find<ListView>(Resource.Id.lvAddress).ChildCount);
            Device.Type(Resource.Id.txtKeyword, "东单体育");
            Device.Tap(Resource.Id.SearchButton);
            Assert.Equal(1, Device.Find<ListView>(Resource.Id.lvAddress).ChildCount);
            // Nothing found: a toast, and the last results stay.
            Device.Type(Resource.Id.txtKeyword, "故宫");
            Assert.Contains("没有找到相关信息！", Device.Toasts);
            Assert.Equal(1, Device.Find<ListView>(Resource.Id.lvAddress).ChildCount);

            Device.Item(Resource.Id.lvAddress, 0);
            Top<JiShiCheWeiActivity>();
            map = Device.Map;
            AssertAt(39.9132, 116.4183, new Com.Baidu.Mapapi.Model.LatLng(map.LocationData.Latitude, map.LocationData.Longitude));
            Assert.Equal(new[] { spot }, SpotIds(map));

            // 我的位置: back at the map's fix, in its city, with its lots.
            Device.Tap(Resource.Id.otherCity);
            Device.Button("北京市");
            Device.Tap(Resource.Id.frmMyLocation);
            Top<JiShiCheWeiActivity>();
            AssertAt(Lat, Lng, new Com.Baidu.Mapapi.Model.LatLng(map.LocationData.Latitude, map.LocationData.Longitude));
            Assert.Equal(new[] { 101, 102, 103 }, map.Markers.Where(m => m.Title.StartsWith("管理员@")).Select(m => m.ZIndex).Distinct());
        }

        [Fact]
        public void HotAreasListShowsTheCityAreas()
        {
            // Opened before any city is known: the list waits for a fix that names one.
            Launch();
            Device.Start(typeof(HotAddressActivity));
            Device.SetLocation(Lat, Lng, null, null, null, null);
            Device.RunUntilIdle();
            Device.SetLocation(Lat, Lng, "北京市", "北京市", "东城区", "北京市东城区王府井大街");
            Device.RunUntilIdle();
            Assert.Equal(3, Device.Find<ListView>(Resource.Id.listview).ChildCount);

            OpenMap();
            Device.Start(typeof(HotAddressActivity));
            Top<HotAddressActivity>();
            Row(Resource.Id.listview, Resource.Id.txtaddress, "前门");
            Assert.Equal(3, Device.Find<ListView>(Resource.Id.listview).ChildCount);
            Device.Tap(Resource.Id.txtcustom); // the fix is in: the screen closes
            Top<JiShiCheWeiActivity>();
        }
    }
}
