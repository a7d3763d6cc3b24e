/*
 * Holds one user's account data in the JSON form used with Newtonsoft.Json. Each JsonProperty
 * attribute gives the JSON key, and UName is the one property whose name differs from its key
 * ("username"). ID has no attribute, so it binds by its property name. The nullable numbers and
 * date can hold null, while state and mylevel cannot, and addtime stays a plain string.
 */
using System;
using Newtonsoft.Json;

namespace Park.Droid
{
    public class UserInfo
    {
        public int ID { get; set; }
        [JsonProperty("mobileNo")]
        public string mobileNo { get; set; }
        [JsonProperty("username")]
        public string UName { get; set; }
        [JsonProperty("password")]
        public string password { get; set; }
        [JsonProperty("gender")]
        public string gender { get; set; }//性别
        [JsonProperty("mail")]
        public string mail { get; set; }
        [JsonProperty("balance")]
        public decimal? balance { get; set; }
        [JsonProperty("point")]
        public decimal? point { get; set; }//积分
        [JsonProperty("reputation")]
        public int? reputation { get; set; }
        [JsonProperty("usertype")]
        public string usertype { get; set; }
        [JsonProperty("province")]
        public string province { get; set; }
        [JsonProperty("park_location")]
        public string park_location { get; set; }
        [JsonProperty("park_address")]
        public string park_address { get; set; }
        [JsonProperty("park_rate")]
        public string park_rate { get; set; }
        [JsonProperty("park_name")]
        public string park_name { get; set; }
        [JsonProperty("park_intro")]
        public string park_intro { get; set; }//业务范围
        [JsonProperty("park_rz_date")]
        public DateTime? park_rz_date { get; set; }//认证时间
        [JsonProperty("state")]
        public int state { get; set; }//状态
        [JsonProperty("mylevel")]
        public int mylevel { get; set; }//等级
        [JsonProperty("addtime")]
        public string addtime { get; set; }
    }
}
