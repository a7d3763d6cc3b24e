// Stand-in for the app's web service: the records it keeps in memory. Field names are the JSON
// names of the app's models (UserInfo, CarModel, ParkModel, OrderModel, DepotUserModel,
// HotAddressModel, MessageModel, TousuModel, User_PayLog). Times are UTC, except a spot's
// leavetime and an order's arrive_time, which are local.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ParkServer
{
    public class Seed
    {
        public Dictionary<string, string> config = new Dictionary<string, string>();
        public List<User> users = new List<User>();
        public List<HotArea> hotareas = new List<HotArea>();
    }

    public class User
    {
        public int ID;
        public string mobileNo, username, password, gender, mail;
        public decimal balance, point;
        public int reputation;
        public string usertype = "0", province, city, district;
        public string park_location, park_address, park_rate, park_name, park_intro;
        public DateTime? park_rz_date;
        public int state, mylevel;
        public string addtime;
        // A lot manager's price in points and its free spaces (as shown).
        public int park_point;
        public string park_free;
    }

    public class Car
    {
        public int Id, uid;
        public string mobileno, licenceno, car_color, car_type, link_person;
        public bool isdefault;
        [JsonIgnore] public byte[] photo;
    }

    public class Park
    {
        public int Id, add_uid;
        public string add_mobileno, add_username;
        public int car_id;
        public string car_licenceno;
        public decimal price;
        public string address;
        public decimal point_X, point_Y;
        public string park_type;
        public DateTime? leavetime;
        public string state, parking_price, link_person, note;
        public DateTime addtime;
        public string province, city, area;
    }

    public class Order
    {
        public int Id;
        public string order_no;
        public int add_uid;
        public string add_mobileno, add_uname;
        public DateTime add_time;
        public int park_id, park_uid;
        public string park_mobile, park_username;
        public int park_carid;
        public string park_licence;
        public int demand_carid;
        public string demand_licence;
        public decimal price;
        public string address, address_detail;
        public decimal point_X, point_Y, push_Money;
        public int pay_state, state;
        public string type, note;
        public DateTime? finishtime;
        public string tousustate = "无";
        public DateTime arrive_time;
        // What the buyer paid (price and commission), refunded on a cancel.
        [JsonIgnore] public decimal paid;
    }

    public class Message
    {
        public int Id, to_uid;
        public string to_mobile, title, body;
        public int? add_uid;
        public string add_username;
        public DateTime? add_time;
        public string state = "未读", type, target_page, page_param;
        public DateTime? seetime;
    }

    public class Tousu
    {
        public int Id;
        public int? order_id;
        public string order_no;
        public int park_id;
        public string park_add;
        public int to_uid;
        public string to_umobileno;
        public int from_uid;
        public string from_umobileno;
        public DateTime? addtime;
        public string note, state, result, audit_username;
        public DateTime? audit_time;
    }

    public class PayLog
    {
        public int Id, uid;
        public string mobileno;
        public int order_id;
        public string order_no;
        public decimal pushmoney, money, allmoney;
        public string type, pay_type, pay_orderno;
        public DateTime addtime;
        public string note;
    }

    public class HotArea
    {
        public int ID;
        public string city, address, point_x, point_y;
        public int? parkcount, parkusercount, defaultparkuserid;
        public string defaultparkname;
        public int? lock_kbn;
    }
}
