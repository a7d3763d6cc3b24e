/*
 * Holds one payment log entry for a user and an order, read from JSON: three nullable decimal
 * amounts, two type fields, a payment order number, a time and a note.
 */
using System;
using Newtonsoft.Json;

namespace Park.Droid
{
    public class User_PayLog
    {
        public int Id { get; set; }
        [JsonProperty("uid")]
        public int UID { get; set; }
        [JsonProperty("mobileno")]
        public string MobileNO { get; set; }
        [JsonProperty("order_id")]
        public int order_id { get; set; }
        [JsonProperty("order_no")]
        public string order_no { get; set; }
        /// <summary>
        /// Amounts are decimal?, so absent or null values stay null rather than zero; order_id is a
        /// plain int and becomes 0 if its key is missing.
        /// </summary>
        [JsonProperty("pushmoney")]
        public decimal? pushmoney { get; set; }
        [JsonProperty("money")]
        public decimal? money { get; set; }
        [JsonProperty("allmoney")]
        public decimal? allmoney { get; set; }
        [JsonProperty("type")]
        public string type { get; set; }
        [JsonProperty("pay_type")]
        public string pay_type { get; set; }
        [JsonProperty("pay_orderno")]
        public string pay_orderno { get; set; }
        [JsonProperty("addtime")]
        public DateTime? addtime { get; set; }
        [JsonProperty("note")]
        public string note { get; set; }

    }
}
