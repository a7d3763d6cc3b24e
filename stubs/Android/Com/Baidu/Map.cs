// Stand-in for the Baidu map SDK (Com.Baidu.Mapapi, .Model, .Map): SDK start-up, the map view and its state
// (status, my-location data, marker overlays, the shown info window) and the taps the device raises on it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Com.Baidu.Mapapi.Model;

namespace Com.Baidu.Mapapi
{
    public static class SDKInitializer
    {
        /// <summary>The context the app initialized the map SDK with (null before).</summary>
        public static Context Context { get; private set; }
        public static void Initialize(Context context) { Context = context; }
    }
}

namespace Com.Baidu.Mapapi.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
        public override string ToString() => "latitude: " + Latitude + ", longitude: " + Longitude;
    }
}

namespace Com.Baidu.Mapapi.Map
{
    public class MapView : View
    {
        // Live map views and the context (activity) each was inflated in; Device finds the top activity's map here.
        internal static readonly List<MapView> Live = new List<MapView>();
        internal readonly Context Owner;

        public MapView(Context context) : base(context) { Owner = context; Map = new BaiduMap(); Live.Add(this); }
        public BaiduMap Map { get; }
        /// <summary>
        /// Empty here, unlike the SDK's MapView, which ties map drawing to the activity lifecycle
        /// through OnResume and OnPause.
        /// </summary>
        public void OnResume() { }
        public void OnPause() { }
        public void OnDestroy() { Live.Remove(this); }
    }

    public class BaiduMap : Java.Lang.Object
    {
        internal BaiduMap() { }

        public MapStatus MapStatus { get; private set; } = new MapStatus(12, null);
        public bool BuildingsEnabled { get; set; } = true;
        public bool MyLocationEnabled { get; set; }
        public MyLocationData LocationData { get; private set; }
        public MyLocationConfigeration LocationConfigeration { get; private set; }
        /// <summary>The markers on the map, in the order they were added.</summary>
        public IReadOnlyList<Marker> Markers => markers;
        /// <summary>The info window shown (null when none).</summary>
        public InfoWindow ShownInfoWindow { get; private set; }
        readonly List<Marker> markers = new List<Marker>();

        public void SetMapStatus(MapStatusUpdate update) { MapStatus = update.Apply(MapStatus); }
        /// <summary>The stand-in draws nothing, so an animated change lands at once.</summary>
        public void AnimateMapStatus(MapStatusUpdate update) => SetMapStatus(update);
        /// <summary>
        /// The duration is ignored as well.
        /// </summary>
        public void AnimateMapStatus(MapStatusUpdate update, int durationMs) => SetMapStatus(update);
        public void SetMyLocationData(MyLocationData data) { LocationData = data; }
        public void SetMyLocationConfigeration(MyLocationConfigeration configeration) { LocationConfigeration = configeration; }

        public Overlay AddOverlay(OverlayOptions options)
        {
            // Only marker options are handled: any other OverlayOptions fails this cast, while the
            // SDK also draws other overlays such as polylines and text.
            var marker = ((MarkerOptions)options).Create();
            markers.Add(marker);
            return marker;
        }

        /// <summary>Removes every overlay and the info window.</summary>
        public void Clear() { markers.Clear(); ShownInfoWindow = null; }
        public void ShowInfoWindow(InfoWindow window) { ShownInfoWindow = window; }
        public void HideInfoWindow() { ShownInfoWindow = null; }

        public event EventHandler<MapClickEventArgs> MapClick;
        public event EventHandler<MapDoubleClickEventArgs> MapDoubleClick;
        public event EventHandler<MarkerClickEventArgs> MarkerClick;

        internal void TapMap(LatLng point) => MapClick?.Invoke(this, new MapClickEventArgs(point));
        internal bool TapMarker(Marker marker)
        {
            var e = new MarkerClickEventArgs(marker);
            MarkerClick?.Invoke(this, e);
            return e.Handled;
        }
        /// <summary>A double tap zooms in one level (the map's own gesture), then tells the listener.</summary>
        internal void DoubleTapMap(LatLng point)
        {
            SetMapStatus(MapStatusUpdateFactory.ZoomIn());
            MapDoubleClick?.Invoke(this, new MapDoubleClickEventArgs(point));
        }

        public class MapClickEventArgs : EventArgs
        {
            public MapClickEventArgs(LatLng p0) { P0 = p0; }
            public LatLng P0 { get; }
        }

        public class MapDoubleClickEventArgs : EventArgs
        {
            public MapDoubleClickEventArgs(LatLng p0) { P0 = p0; }
            public LatLng P0 { get; }
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(Marker p0) { P0 = p0; }
            public Marker P0 { get; }
            public bool Handled { get; set; }
        }
    }

    public class MapStatus : Java.Lang.Object
    {
        internal MapStatus(float zoom, LatLng target) { Zoom = zoom; Target = target; }
        public float Zoom { get; }
        public LatLng Target { get; }
    }

    public class MapStatusUpdate : Java.Lang.Object
    {
        readonly Func<MapStatus, MapStatus> apply;
        internal MapStatusUpdate(Func<MapStatus, MapStatus> apply) { this.apply = apply; }
        internal MapStatus Apply(MapStatus status) => apply(status);
    }

    public static class MapStatusUpdateFactory
    {
        // The map's zoom levels run from 3 to 19.
        static float Level(float zoom) => Math.Max(3, Math.Min(19, zoom));
        public static MapStatusUpdate ZoomTo(float zoom) => new MapStatusUpdate(s => new MapStatus(Level(zoom), s.Target));
        public static MapStatusUpdate NewLatLng(LatLng latLng) => new MapStatusUpdate(s => new MapStatus(s.Zoom, latLng));
        internal static MapStatusUpdate ZoomIn() => new MapStatusUpdate(s => new MapStatus(Level(s.Zoom + 1), s.Target));
    }

    public class MyLocationData : Java.Lang.Object
    {
        MyLocationData(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }

        public class Builder : Java.Lang.Object
        {
            double latitude, longitude;
            public Builder Latitude(double lat) { latitude = lat; return this; }
            public Builder Longitude(double lng) { longitude = lng; return this; }
            public MyLocationData Build() => new MyLocationData(latitude, longitude);
        }
    }

    public class MyLocationConfigeration : Java.Lang.Object
    {
        public enum LocationMode { Normal, Following, Compass }

        public MyLocationConfigeration(LocationMode mode, bool enableDirection, BitmapDescriptor customMarker)
        {
            Mode = mode; EnableDirection = enableDirection; CustomMarker = customMarker;
        }
        public LocationMode Mode { get; }
        public bool EnableDirection { get; }
        public BitmapDescriptor CustomMarker { get; }
    }

    public class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int resourceId) { ResourceId = resourceId; }
        /// <summary>The drawable resource the icon was made from.</summary>
        public int ResourceId { get; }
    }

    public static class BitmapDescriptorFactory
    {
        /// <summary>An icon from a drawable; a drawable with no file throws Resources.NotFoundException.</summary>
        public static BitmapDescriptor FromResource(int resourceId)
        {
            global::Android.App.Application.Context.Resources.GetDrawable(resourceId);
            return new BitmapDescriptor(resourceId);
        }
    }

    public abstract class OverlayOptions : Java.Lang.Object { }

    public abstract class Overlay : Java.Lang.Object
    {
        public int ZIndex { get; internal set; }
    }

    public sealed class MarkerOptions : OverlayOptions
    {
        int zIndex; string title; BitmapDescriptor icon; LatLng position;
        public MarkerOptions InvokeZIndex(int zIndex) { this.zIndex = zIndex; return this; }
        public MarkerOptions InvokeTitle(string title) { this.title = title; return this; }
        public MarkerOptions InvokeIcon(BitmapDescriptor icon) { this.icon = icon; return this; }
        public MarkerOptions InvokePosition(LatLng position) { this.position = position; return this; }

        /// <summary>A marker needs its position and icon, as in the SDK.</summary>
        internal Marker Create()
        {
            if (position == null) throw new InvalidOperationException("when you add marker, you must set the position");
            if (icon == null) throw new InvalidOperationException("when you add marker, you must set the icon");
            return new Marker { ZIndex = zIndex, Title = title, Icon = icon, Position = position };
        }
    }

    public sealed class Marker : Overlay
    {
        internal Marker() { }
        public string Title { get; internal set; }
        public BitmapDescriptor Icon { get; internal set; }
        public LatLng Position { get; internal set; }
    }

    public class InfoWindow : Java.Lang.Object
    {
        public interface IOnInfoWindowClickListener { void OnInfoWindowClick(); }

        public InfoWindow(View view, LatLng position, IOnInfoWindowClickListener listener)
        {
            View = view; Position = position; Listener = listener;
        }
        public View View { get; }
        public LatLng Position { get; }
        internal IOnInfoWindowClickListener Listener { get; }
    }
}
