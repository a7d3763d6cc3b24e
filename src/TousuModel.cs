/*
 * Maps one record linking an order and a park to two users (from_uid and to_uid with their mobile
 * numbers), with a note, state, result and audit name and time, all read from JSON.
 */
using System;
using Newtonsoft.Json;

namespace Park.Droid
{
    public class TousuModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so a record with no order keeps null instead of zero; park_id and both user
        /// ids are plain ints and become 0 when their keys are absent.
        /// </summary>
        [JsonProperty("order_id")]
        public int? order_id { get; set; }
        [JsonProperty("order_no")]
        public string order_no { get; set; }
        [JsonProperty("park_id")]
        public int park_id { get; set; }
        [JsonProperty("park_add")]
        public string park_add { get; set; }
        [JsonProperty("to_uid")]
        public int to_uid { get; set; }
        [JsonProperty("to_umobileno")]
        public string to_umobileno { get; set; }
        [JsonProperty("from_uid")]
        public int from_uid { get; set; }
        [JsonProperty("from_umobileno")]
        public string from_umobileno { get; set; }
        [JsonProperty("addtime")]
        public DateTime? addtime { get; set; }
        [JsonProperty("note")]
        public string note { get; set; }
        [JsonProperty("state")]
        public string state { get; set; }
        [JsonProperty("result")]
        public string result { get; set; }
        [JsonProperty("audit_username")]
        public string audit_username { get; set; }
        [JsonProperty("audit_time")]
        public DateTime? audit_time { get; set; }
        [JsonProperty("isdefault")]
        public bool Default { get; set; }
    }
}
