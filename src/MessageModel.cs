/*
 * Describes one message as serialized in JSON: recipient (to_uid, to_mobile), sender (add_uid,
 * add_username, add_time), title and body, plus state, type, a seen time and an optional target
 * page with its parameter.
 */
using System;
using Newtonsoft.Json;

namespace Park.Droid
{
    public class MessageModel
    {
        /// <summary>
        /// Id has no JsonProperty, so Newtonsoft binds it by name; its matching ignores case, so an
        /// "id" key also fills it.
        /// </summary>
        public int Id { get; set; }
        [JsonProperty("to_uid")]
        public int Uid { get; set; }
        [JsonProperty("to_mobile")]
        public string User_Phone { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("body")]
        public string Body { get; set; }
        [JsonProperty("add_uid")]
        public int? add_uid { get; set; }
        [JsonProperty("add_username")]
        public string Add_User { get; set; }
        [JsonProperty("add_time")]
        public DateTime? Add_Time { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("target_page")]
        public string target_page { get; set; }
        [JsonProperty("page_param")]
        public string page_param { get; set; }
        [JsonProperty("seetime")]
        public DateTime? SeeTime { get; set; }
    }
}
