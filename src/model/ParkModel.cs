/*
 * Holds one parking space as carried in the service's JSON: who added it, the car, price,
 * location, type, leave time and state. MyParkingActivity binds lists of it to rows, and
 * OrderDetailActivity reads single ones for the leave time and parking fee. state is a text code
 * "0" to "5" compared as a string, and leavetime is nullable and checked for null before use.
 */
using System;
using Newtonsoft.Json;

namespace Park.Droid.model
{
    public class ParkModel
    {
        /// <summary>
        /// Has no JsonProperty attribute, so it binds to the JSON key by property name; the
        /// activities pass it on as the "parkid" extra.
        /// </summary>
        public int Id { get; set; }
        [JsonProperty("add_uid")]
        public int add_uid { get; set; }
        [JsonProperty("add_mobileno")]
        public string add_mobileno { get; set; }
        [JsonProperty("add_username")]
        public string add_username { get; set; }
        [JsonProperty("car_id")]
        public int car_id { get; set; }
        [JsonProperty("car_licenceno")]
        public string car_licenceno { get; set; }
        [JsonProperty("price")]
        public decimal price { get; set; }
        [JsonProperty("address")]
        public string address { get; set; }
        [JsonProperty("point_X")]
        public decimal point_X { get; set; }
        [JsonProperty("point_Y")]
        public decimal point_Y { get; set; }
        [JsonProperty("park_type")]
        public string park_type { get; set; }
        [JsonProperty("leavetime")]
        public DateTime? leavetime { get; set; }
        [JsonProperty("state")]
        public string state { get; set; }
        [JsonProperty("parking_price")]
        public string parking_price { get; set; }
        [JsonProperty("link_person")]
        public string link_person { get; set; }
        [JsonProperty("note")]
        public string note { get; set; }
        /// <summary>
        /// Not nullable; the list rows show it eight hours later than stored.
        /// </summary>
        [JsonProperty("addtime")]
        public DateTime addtime { get; set; }
    }
}
