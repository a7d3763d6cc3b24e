/*
 * Carries a depot user's profile as read from JSON, mapping lowercase keys such as name, phone and
 * park_name onto properties; ParkActivity shows it when usertype is "管理员".
 */
using Newtonsoft.Json;

namespace Park.Droid
{
    public class DepotUserModel
    {
        public int ID { get; set; }
        [JsonProperty("name")]
        public string UserName { get; set; }

        [JsonProperty("phone")]
        public string UserPhone { get; set; }

        [JsonProperty("address")]
        public string address { get; set; }
        [JsonProperty("location")]
        public string Location { get; set; }
        //积分
        [JsonProperty("point")]
        public int? Point { get; set; }
        //车位类型
        [JsonProperty("park_level")]
        public int? park_level { get; set; }
        [JsonProperty("parking_price")]
        public string parking_price { get; set; }
        [JsonProperty("avatar")]
        public string avatar { get; set; }
        [JsonProperty("park_name")]
        public string park_name { get; set; }
    }
}
