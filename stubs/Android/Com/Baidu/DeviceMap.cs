// Stand-in for the phone's touch screen on a Baidu map: the device taps the top activity's map (markers, the
// shown info window, a point) the way a user does.
using System;
using System.Linq;
using Com.Baidu.Mapapi.Map;
using Com.Baidu.Mapapi.Model;

namespace Android.App
{
    public static partial class Device
    {
        /// <summary>The map of the top activity (null when it shows none).</summary>
        public static BaiduMap Map => MapView.Live.LastOrDefault(v => v.Owner == TopActivity)?.Map;

        static BaiduMap ShownMap => Map ?? throw new InvalidOperationException("the top activity shows no map");

        /// <summary>Taps marker n (in the order the app added them).</summary>
        public static void Marker(int n)
        {
            var map = ShownMap;
            map.TapMarker(map.Markers[n]);
            RunUntilIdle();
        }

        /// <summary>Taps the shown info window.</summary>
        public static void Window()
        {
            var window = ShownMap.ShownInfoWindow ?? throw new InvalidOperationException("no info window is shown");
            window.Listener?.OnInfoWindowClick();
            RunUntilIdle();
        }

        public static void MapClick(double latitude, double longitude)
        {
            ShownMap.TapMap(new LatLng(latitude, longitude));
            RunUntilIdle();
        }

        public static void MapDouble(double latitude, double longitude)
        {
            ShownMap.DoubleTapMap(new LatLng(latitude, longitude));
            RunUntilIdle();
        }
    }
}
