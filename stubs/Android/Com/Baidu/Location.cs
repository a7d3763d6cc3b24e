// Stand-in for the Baidu location SDK (Com.Baidu.Location): the device's location (Android.App.Device.Location)
// delivered to the listeners on the main thread after Start/RequestLocation, and every ScanSpan ms while started.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Com.Baidu.Location
{
    public interface IBDLocationListener
    {
        void OnReceiveLocation(BDLocation location);
        void OnReceivePoi(BDLocation location);
    }

    public class BDLocation : Java.Lang.Object
    {
        public double Latitude { get; internal set; }
        public double Longitude { get; internal set; }
        public string Province { get; internal set; }
        public string City { get; internal set; }
        public string District { get; internal set; }
        public string AddrStr { get; internal set; }
    }

    public class LocationClientOption : Java.Lang.Object
    {
        public bool OpenGps { get; set; }
        public string CoorType { get; set; } = "gcj02";
        /// <summary>Below 1000 ms a started client locates once; from 1000 on it locates every ScanSpan ms.</summary>
        public int ScanSpan { get; set; }
        /// <summary>"all" adds province, city, district and address to each fix.</summary>
        public string AddrType { get; set; }
    }

    public class LocationClient : Java.Lang.Object
    {
        readonly List<IBDLocationListener> listeners = new List<IBDLocationListener>();
        int run; // counts starts, so a stopped run's pending fixes are dropped

        public LocationClient(Context context) { }
        public LocationClientOption LocOption { get; set; } = new LocationClientOption();
        public bool IsStarted { get; private set; }

        public void RegisterLocationListener(IBDLocationListener listener) { if (!listeners.Contains(listener)) listeners.Add(listener); }
        public void UnRegisterLocationListener(IBDLocationListener listener) { listeners.Remove(listener); }

        public void Start()
        {
            if (IsStarted) return;
            IsStarted = true;
            Locate(++run, 0);
        }

        public void Stop() { IsStarted = false; }

        /// <summary>Asks for a fix now: 0 when requested, 1 when the client is not started.</summary>
        public int RequestLocation()
        {
            if (!IsStarted) return 1;
            int r = run;
            Device.Post(() => { if (IsStarted && r == run) Deliver(); });
            return 0;
        }

        void Locate(int r, long delay) => Device.Post(() =>
        {
            if (!IsStarted || r != run) return;
            Deliver();
            // A listener that stops the client ends the scan: no further fix is scheduled.
            if (LocOption.ScanSpan >= 1000 && IsStarted && r == run) Locate(r, LocOption.ScanSpan);
        }, delay);

        // No fix while the device has no location.
        void Deliver()
        {
            var at = Device.Location;
            if (at == null) return;
            bool address = LocOption.AddrType == "all";
            var location = new BDLocation
            {
                Latitude = at.Latitude, Longitude = at.Longitude,
                Province = address ? at.Province : null, City = address ? at.City : null,
                District = address ? at.District : null, AddrStr = address ? at.Address : null,
            };
            foreach (var listener in listeners.ToArray()) listener.OnReceiveLocation(location);
        }
    }
}
