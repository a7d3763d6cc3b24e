/*
 * JSON-bound record for an address entry: each attribute names the key that fills the property,
 * coordinates stay strings, and the nullable counts and ids accept JSON null without failing
 * deserialization.
 */
using Android.Graphics;
using Newtonsoft.Json;

namespace Park.Droid
{
    public class HotAddressModel
    {
        /// <summary>
        /// ID has no attribute, so it binds by its own name.
        /// </summary>
        public int ID { get; set; }
        [JsonProperty("city")]
        public string city { get; set; }
        [JsonProperty("address")]
        public string address { get; set; }
        [JsonProperty("point_x")]
        public string point_x { get; set; }
        [JsonProperty("point_y")]
        public string point_y { get; set; }
        [JsonProperty("parkcount")]
        public int? parkcount { get; set; }
        [JsonProperty("parkusercount")]
        public int? parkusercount { get; set; }
        [JsonProperty("defaultparkuserid")]
        public int? defaultparkuserid { get; set; }
        [JsonProperty("defaultparkname")]
        public string defaultparkname { get; set; }
        [JsonProperty("lock_kbn")]
        public int? lock_kbn { get; set; }
    }
}
