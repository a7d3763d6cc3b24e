/*
 * Holds the data types for an app-update check. A request wraps Data (platform, partner, version)
 * under action "update", and the reply reports the latest version, an update URL, a status and a
 * needUpdate flag. Newtonsoft.Json serializes them using the property names as written.
 */
using Android.OS;
using Android.Content;
using Android.App;
using Android.Webkit;
using Android.Widget;
using System.Net.NetworkInformation;
using Org.Json;
using Newtonsoft.Json;

namespace Park.Droid
{
    public class UpdateApkJson
    {
        public UpdateApkJson()
        {
            action = "update";
        }
        public Data data { get; set; }
        public string action { get; set; }
    }

    public class Data
    {
        /// <summary>
        /// Defaults platform to "android" and partner to empty; version stays null until set.
        /// </summary>
        public Data()
        {
            platform = "android";
            partner = string.Empty;
        }
        public string platform { get; set; }
        public string partner { get; set; }
        public string version { get; set; }
    }
    public class UpdateApkJsonResult
    {
        public string latestVersion { get; set; }
        public string type { get; set; }
        public string updateUrl { get; set; }
        public string status { get; set; }
        public bool needUpdate { get; set; }
    }
}
