// Stand-in for the Baidu search SDK (Com.Baidu.Mapapi.Search.*): a city place search over the stand-in's own
// small list of places (pois.tsv, embedded), answered on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Com.Baidu.Mapapi.Model;
using Com.Baidu.Mapapi.Search.Core;

namespace Com.Baidu.Mapapi.Search { /* the app names the namespace, no type of it */ internal static class Namespace { } }

namespace Com.Baidu.Mapapi.Search.Core
{
    public class PoiInfo : Java.Lang.Object
    {
        public string Name { get; internal set; }
        public string Address { get; internal set; }
        public string City { get; internal set; }
        public LatLng Location { get; internal set; }
    }
}

namespace Com.Baidu.Mapapi.Search.Poi
{
    public class PoiCitySearchOption : Java.Lang.Object
    {
        internal string city, keyword;
        internal int pageNum;
        public PoiCitySearchOption City(string city) { this.city = city; return this; }
        public PoiCitySearchOption Keyword(string key) { keyword = key; return this; }
        public PoiCitySearchOption PageNum(int pageNum) { this.pageNum = pageNum; return this; }
    }

    public class PoiResult : Java.Lang.Object
    {
        /// <summary>The places found, null when nothing matched.</summary>
        public IList<PoiInfo> AllPoi { get; internal set; }
    }

    public class GetPoiResultEventArgs : EventArgs
    {
        public GetPoiResultEventArgs(PoiResult p0) { P0 = p0; }
        public PoiResult P0 { get; }
    }

    public class PoiSearch : Java.Lang.Object
    {
        const int PageCapacity = 10;
        static List<PoiInfo> places;

        PoiSearch() { }
        public static PoiSearch NewInstance() => new PoiSearch();
        public event EventHandler<GetPoiResultEventArgs> GetPoiResult;
        bool destroyed;

        /// <summary>
        /// Places whose city is the option's city (a trailing 市 optional) and whose name or address contains the
        /// keyword, one page of ten (an empty keyword finds nothing); the result arrives later on the main thread.
        /// </summary>
        public bool SearchInCity(PoiCitySearchOption option)
        {
            if (option?.city == null || option.keyword == null) throw new ArgumentException("option or city or keyword can not be null");
            if (destroyed) return false;
            string city = option.city.TrimEnd('市');
            var found = Places()
                .Where(p => option.keyword.Length > 0 && p.City.TrimEnd('市') == city && (p.Name.Contains(option.keyword) || p.Address.Contains(option.keyword)))
                .Skip(option.pageNum * PageCapacity).Take(PageCapacity).ToList();
            var result = new PoiResult { AllPoi = found.Count == 0 ? null : found };
            Device.Post(() => { if (!destroyed) GetPoiResult?.Invoke(this, new GetPoiResultEventArgs(result)); });
            return true;
        }

        public void Destroy() { destroyed = true; }

        // One place a line: name, address, city, latitude, longitude (tab-separated).
        static List<PoiInfo> Places()
        {
            if (places != null) return places;
            using (var reader = new StreamReader(typeof(PoiSearch).Assembly.GetManifestResourceStream("Com/Baidu/pois.tsv")))
                places = reader.ReadToEnd().Split('\n').Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.TrimEnd('\r').Split('\t'))
                    .Select(f => new PoiInfo { Name = f[0], Address = f[1], City = f[2], Location = new LatLng(double.Parse(f[3], System.Globalization.CultureInfo.InvariantCulture), double.Parse(f[4], System.Globalization.CultureInfo.InvariantCulture)) })
                    .ToList();
            return places;
        }
    }
}
