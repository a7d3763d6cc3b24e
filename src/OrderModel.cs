using System;
using Newtonsoft.Json;

namespace Park.Droid
{
    /// <summary>
    /// JSON order record. An absent add_time or arrive_time stays DateTime.MinValue; only
    /// FinishTime accepts null. order_state 0–5 maps to the labels in HistoryOrderActivity, and
    /// other values show blank.
    /// </summary>
    public class OrderModel
    {
        /// <summary>
        /// Binds by name with no attribute. It is passed as the "orderid" extra to the detail
        /// screens.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty("order_no")]
        public string orderno { get; set; }

        /// <summary>
        /// 需求发起人ID
        /// </summary>
        [JsonProperty("add_uid")]
        public int add_uid { get; set; }

        /// <summary>
        /// 需求发起人电话
        /// </summary>
        [JsonProperty("add_mobileno")]
        public string add_mobileno { get; set; }

        /// <summary>
        /// 需求发起人姓名
        /// </summary>
        [JsonProperty("add_uname")]
        public string add_uname { get; set; }

        /// <summary>
        /// 订单创建时间
        /// </summary>
        [JsonProperty("add_time")]
        public DateTime addtime { get; set; }

        /// <summary>
        /// 停车场ID
        /// </summary>
        [JsonProperty("park_id")]
        public int parkid { get; set; }

        /// <summary>
        /// 停车场管理员ID
        /// </summary>
        [JsonProperty("park_uid")]
        public int park_uid { get; set; }

        /// <summary>
        /// 停车场管理员电话
        /// </summary>
        [JsonProperty("park_mobile")]
        public string park_userphone { get; set; }

        /// <summary>
        /// 停车场管理员姓名
        /// </summary>
        [JsonProperty("park_username")]
        public string park_linkperson { get; set; }

        /// <summary>
        /// 停车场管理员车辆ID
        /// </summary>
        [JsonProperty("park_carid")]
        public int park_carid { get; set; }

        /// <summary>
        /// 停车场管理员车牌号
        /// </summary>
        [JsonProperty("park_licence")]
        public string park_carno { get; set; }

        /// <summary>
        /// 订单发起人车辆ID
        /// </summary>
        [JsonProperty("demand_carid")]
        public int demand_carid { get; set; }

        /// <summary>
        /// 订单发起人车牌号
        /// </summary>
        [JsonProperty("demand_licence")]
        public string demand_licence { get; set; }

        /// <summary>
        /// 停车金额
        /// </summary>
        [JsonProperty("price")]
        public decimal price { get; set; }

        /// <summary>
        /// 停车地址
        /// </summary>
        [JsonProperty("address")]
        public string Address { get; set; }

        /// <summary>
        /// 停车地址
        /// </summary>
        [JsonProperty("address_detail")]
        public string Address_detail { get; set; }

        /// <summary>
        /// 停车地址经度
        /// </summary>
        [JsonProperty("point_X")]
        public decimal X { get; set; }

        /// <summary>
        /// 停车地址纬度
        /// </summary>
        [JsonProperty("point_Y")]
        public decimal Y { get; set; }

        /// <summary>
        /// 抢单推送资金
        /// </summary>
        [JsonProperty("push_Money")]
        public decimal Push_Money { get; set; }

        /// <summary>
        /// 支付状态
        /// </summary>
        [JsonProperty("pay_state")]
        public int pay_state { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [JsonProperty("state")]
        public int order_state { get; set; }

        /// <summary>
        /// 停车类型
        /// </summary>
        [JsonProperty("type")]
        public string order_type { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [JsonProperty("note")]
        public string Note { get; set; }

        /// <summary>
        /// Nullable, so orders without a finish time still deserialize.
        /// </summary>
        [JsonProperty("finishtime")]
        public DateTime? FinishTime { get; set; }

        /// <summary>
        /// Kept as raw text, with no parsing here.
        /// </summary>
        [JsonProperty("tousustate")]
        public string tousustate { get; set; }

        /// <summary>
        /// 到达时间
        /// </summary>
        [JsonProperty("arrive_time")]
        public DateTime arrive_time { get; set; }
    }
}
