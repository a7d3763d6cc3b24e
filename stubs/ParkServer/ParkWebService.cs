// Stand-in for the app's web service (ParkWebService.asmx): every operation the app's proxy calls,
// SOAP document/literal in namespace http://tempuri.org/, parameter names as the proxy's. It
// keeps its data in memory, loaded from seed.json, and answers JSON with the app's field names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using Newtonsoft.Json;

namespace ParkServer
{
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "ParkWebServiceSoap"), XmlSerializerFormat]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, Namespace = "http://tempuri.org/")]
    public class ParkWebService
    {
        private static readonly JsonSerializerSettings Json = new JsonSerializerSettings { DateFormatString = "yyyy-MM-dd'T'HH:mm:ss" };
        private readonly object gate = new object();
        private readonly Dictionary<string, string> config;
        private readonly List<User> users;
        private readonly List<HotArea> hotareas;
        private readonly List<Car> cars = new List<Car>();
        private readonly List<Park> parks = new List<Park>();
        private readonly List<Order> orders = new List<Order>();
        private readonly List<Message> messages = new List<Message>();
        private readonly List<Tousu> tousus = new List<Tousu>();
        private readonly List<PayLog> logs = new List<PayLog>();
        private readonly HashSet<string> referred = new HashSet<string>();
        private int nextId;

        public ParkWebService(Seed seed)
        {
            config = seed.config;
            users = seed.users;
            hotareas = seed.hotareas;
            nextId = users.Select(u => u.ID).Concat(hotareas.Select(h => h.ID)).DefaultIfEmpty(0).Max() + 1;
        }

        private T Do<T>(Func<T> f) { lock (gate) return f(); }
        private static string ToJson(object o) { return o == null ? "" : JsonConvert.SerializeObject(o, Json); }
        private User UserById(int uid) { return users.FirstOrDefault(u => u.ID == uid); }
        private decimal Config(string type) { return decimal.Parse(config[type], CultureInfo.InvariantCulture); }
        private static string City(string city) { return (city ?? "").Replace("市", ""); }
        private static DateTime Today(string hhmm) { return DateTime.Today.Add(TimeSpan.Parse(hhmm, CultureInfo.InvariantCulture)); }

        private void Log(User u, decimal money, string type, Order o = null, string paytype = null, string note = null)
        {
            logs.Add(new PayLog { Id = nextId++, uid = u.ID, mobileno = u.mobileNo, order_id = o?.Id ?? 0, order_no = o?.order_no, pushmoney = o?.push_Money ?? 0, money = money, allmoney = money, type = type, pay_type = paytype, addtime = DateTime.UtcNow, note = note });
        }

        private void Tell(int to, User from, string title, string body, Order o, string page)
        {
            var u = UserById(to);
            messages.Add(new Message { Id = nextId++, to_uid = to, to_mobile = u?.mobileNo, title = title, body = body, add_uid = from?.ID, add_username = from?.username, add_time = DateTime.UtcNow, type = "订单", target_page = page, page_param = o.Id.ToString() });
        }

        private static object Depot(User u)
        {
            return new { u.ID, name = u.username, phone = u.mobileNo, address = u.park_address, location = u.park_location, point = u.park_point, park_level = 0, parking_price = u.park_free, avatar = "", u.park_name };
        }

        // Users and sign-in

        [OperationContract(Action = "http://tempuri.org/SendMessage")]
        public string SendMessage(string phone, string code)
        {
            if (string.IsNullOrEmpty(phone)) return "false";
            Console.WriteLine("{0}: 验证码 {1}", phone, code);
            return "true";
        }

        [OperationContract(Action = "http://tempuri.org/RegisterUser")]
        public string RegisterUser(string mobile, int type) => Do(() =>
        {
            if (string.IsNullOrEmpty(mobile)) return "fail";
            var u = users.FirstOrDefault(x => x.mobileNo == mobile);
            if (u != null) return ToJson(u);
            u = new User { ID = nextId++, mobileNo = mobile, usertype = "0", point = Config("注册赠送"), addtime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") };
            users.Add(u);
            Log(u, u.point, "注册赠送");
            var reply = JsonConvert.DeserializeObject<User>(ToJson(u), Json);
            reply.gender = "新增加";
            return ToJson(reply);
        });

        [OperationContract(Action = "http://tempuri.org/GetUserInfo")]
        public string GetUserInfo(string phone) => Do(() => ToJson(users.FirstOrDefault(u => u.mobileNo == phone)));

        [OperationContract(Action = "http://tempuri.org/GetUserInfoByID")]
        public string GetUserInfoByID(int uid) => Do(() => ToJson(UserById(uid)));

        [OperationContract(Action = "http://tempuri.org/GetUserBalance")]
        public decimal GetUserBalance(int uid) => Do(() => UserById(uid)?.point ?? 0);

        [OperationContract(Action = "http://tempuri.org/UpdateUserProvince")]
        public string UpdateUserProvince(int uid, string province, string city, string district) => Do(() =>
        {
            var u = UserById(uid);
            if (u == null) return "fail";
            u.province = province; u.city = city; u.district = district;
            return "success";
        });

        [OperationContract(Action = "http://tempuri.org/UpdateUserNameAndGender")]
        public string UpdateUserNameAndGender(int uid, string uname, string gender) => Do(() =>
        {
            var u = UserById(uid);
            if (u == null) return "用户不存在！";
            u.username = uname; u.gender = gender;
            return "基本信息修改成功！";
        });

        [OperationContract(Action = "http://tempuri.org/UdatePhone")]
        public string UdatePhone(int uid, string phone) => Do(() =>
        {
            var u = UserById(uid);
            if (u == null) return "用户不存在！";
            if (users.Any(x => x.mobileNo == phone && x.ID != uid)) return "该手机号已被注册！";
            u.mobileNo = phone;
            return "用户手机号修改成功！";
        });

        [OperationContract(Action = "http://tempuri.org/AddUserPayLog")]
        public string AddUserPayLog(string phone, decimal money, int orderid, string mobile, string type, decimal pushmoney, decimal allmoney, string paytype) => Do(() =>
        {
            if (phone == mobile) return "不能推荐自己！";
            var u = users.FirstOrDefault(x => x.mobileNo == phone);
            if (string.IsNullOrEmpty(phone) || u == null) return "推荐人不存在！";
            if (!referred.Add(mobile)) return "您已经填写过推荐人！";
            u.point += money;
            logs.Add(new PayLog { Id = nextId++, uid = u.ID, mobileno = u.mobileNo, order_id = orderid, pushmoney = pushmoney, money = money, allmoney = allmoney, type = type, pay_type = paytype, addtime = DateTime.UtcNow, note = mobile });
            return "success";
        });

        [OperationContract(Action = "http://tempuri.org/GetConfigValueByType")]
        public string GetConfigValueByType(string type) => Do(() => type != null && config.TryGetValue(type, out var v) ? v : "");

        // Cars

        [OperationContract(Action = "http://tempuri.org/AddCar")]
        public string AddCar(int uid, string mobile, string cartype, string color, string licence, int isdefault, string linkperson, byte[] photo) => Do(() =>
        {
            if (isdefault == 0) foreach (var c in cars.Where(c => c.uid == uid)) c.isdefault = false;
            cars.Add(new Car { Id = nextId++, uid = uid, mobileno = mobile, car_type = cartype, car_color = color, licenceno = licence, isdefault = isdefault == 0, link_person = linkperson, photo = photo });
            return "success";
        });

        [OperationContract(Action = "http://tempuri.org/GetCarListStr")]
        public string GetCarListStr(int uid) => Do(() => ToJson(cars.Where(c => c.uid == uid).ToList()));

        [OperationContract(Action = "http://tempuri.org/GetCarCount")]
        public string GetCarCount(int uid) => Do(() => cars.Count(c => c.uid == uid).ToString());

        [OperationContract(Action = "http://tempuri.org/GetCarInfo")]
        public string GetCarInfo(int carid) => Do(() => ToJson(cars.FirstOrDefault(c => c.Id == carid)));

        [OperationContract(Action = "http://tempuri.org/DeleteCarByID")]
        public string DeleteCarByID(int carid) => Do(() => cars.RemoveAll(c => c.Id == carid) > 0 ? "success" : "fail");

        // Spots and lot managers

        [OperationContract(Action = "http://tempuri.org/AddPark1")]
        public string AddPark1(int uid, string mobile, int carid, string plate, decimal transferPrice, string address, decimal lat, decimal lng, string leavetime, string note, decimal price, decimal hour, string linkperson, int addday, string province, string city, string area, string type, int flag) => Do(() =>
        {
            if (!TimeSpan.TryParse(leavetime, CultureInfo.InvariantCulture, out _)) return "离开时间不正确！";
            parks.Add(new Park
            {
                Id = nextId++, add_uid = uid, add_mobileno = mobile, add_username = UserById(uid)?.username, car_id = carid, car_licenceno = plate,
                price = transferPrice, address = address, point_X = lat, point_Y = lng, park_type = type, leavetime = Today(leavetime).AddDays(addday),
                state = "0", parking_price = price.ToString(CultureInfo.InvariantCulture) + "元/小时", link_person = linkperson, note = note,
                addtime = DateTime.UtcNow, province = province, city = city, area = area
            });
            return "success";
        });

        [OperationContract(Action = "http://tempuri.org/GetParkInfo")]
        public string GetParkInfo(int parkid) => Do(() => ToJson(parks.FirstOrDefault(p => p.Id == parkid)));

        [OperationContract(Action = "http://tempuri.org/GetParkingParkList")]
        public string GetParkingParkList(int uid) => Do(() => ToJson(parks.Where(p => p.add_uid == uid).OrderByDescending(p => p.Id).ToList()));

        [OperationContract(Action = "http://tempuri.org/GetHistoryParkList")]
        public string GetHistoryParkList(int uid) => Do(() => ToJson(parks.Where(p => p.add_uid == uid && string.CompareOrdinal(p.state, "2") >= 0 && string.CompareOrdinal(p.state, "5") <= 0).OrderByDescending(p => p.Id).ToList()));

        [OperationContract(Action = "http://tempuri.org/CanelPark")]
        public string CanelPark(int parkid) => Do(() =>
        {
            var p = parks.FirstOrDefault(x => x.Id == parkid);
            if (p?.state == "1") return "车位已经被认领，不能取消车位！";
            if (p?.state != "0") return "车位取消失败！";
            p.state = "4";
            return "车位取消成功！";
        });

        [OperationContract(Action = "http://tempuri.org/GetParkListByTimeAndArea")]
        public string GetParkListByTimeAndArea(int beformin, int min, string mypoint, string city, int fanwei) => Do(() =>
        {
            if (string.IsNullOrEmpty(mypoint)) return "";
            var at = mypoint.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            var now = DateTime.Now;
            var found = from p in parks
                        where p.state == "0" && p.leavetime > now && Distance(at[0], at[1], (double)p.point_X, (double)p.point_Y) <= fanwei
                        let m = (int)(p.leavetime.Value - now).TotalMinutes
                        where min > 60 ? m > 60 : m > beformin && (min == 0 || m <= min)
                        select string.Join(",", p.Id, p.point_X.ToString(CultureInfo.InvariantCulture), p.point_Y.ToString(CultureInfo.InvariantCulture), m);
            return string.Join("@", found);
        });

        // Great-circle distance in metres.
        public static double Distance(double lat1, double lng1, double lat2, double lng2)
        {
            double r = Math.PI / 180, a = Math.Pow(Math.Sin((lat2 - lat1) * r / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin((lng2 - lng1) * r / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }

        [OperationContract(Action = "http://tempuri.org/GetDepotUserByAreaAndLoction")]
        public string GetDepotUserByAreaAndLoction(string mypoint, string city) => Do(() => ToJson(users.Where(u => u.usertype == "1" && City(u.city) == City(city)).Select(Depot).ToList()));

        [OperationContract(Action = "http://tempuri.org/GetDepoUserInfo")]
        public string GetDepoUserInfo(int id) => Do(() => ToJson(users.Where(u => u.ID == id && u.usertype == "1").Select(Depot).FirstOrDefault()));

        [OperationContract(Action = "http://tempuri.org/GetHotParkAddList")]
        public string GetHotParkAddList(string city) => Do(() => ToJson(hotareas.Where(h => City(h.city) == City(city)).ToList()));

        // Orders

        [OperationContract(Action = "http://tempuri.org/AddOrderByPark")]
        public string AddOrderByPark(int parkid, int uid, string mobile, string arrivetime, int carid, string carno, string linkperson) => Do(() =>
        {
            var p = parks.FirstOrDefault(x => x.Id == parkid);
            if (p?.state != "0") return "车位已被认领！";
            if (p.add_uid == uid) return "不能预订自己的车位！";
            var o = NewOrder(uid, mobile, arrivetime, carid, carno, linkperson, UserById(p.add_uid));
            o.park_id = p.Id; o.park_mobile = p.add_mobileno; o.park_username = p.link_person; o.park_carid = p.car_id; o.park_licence = p.car_licenceno;
            o.price = p.price; o.address = p.address; o.address_detail = p.note; o.point_X = p.point_X; o.point_Y = p.point_Y; o.type = p.park_type;
            p.state = "1";
            Tell(o.park_uid, UserById(uid), "车位被预订", "您的车位（" + p.address + "）已被预订，订单号" + o.order_no, o, "parkorder");
            return o.Id.ToString();
        });

        private Order NewOrder(int uid, string mobile, string arrivetime, int carid, string carno, string linkperson, User seller)
        {
            var o = new Order { Id = nextId++, add_uid = uid, add_mobileno = mobile, add_uname = linkperson, add_time = DateTime.UtcNow, park_uid = seller?.ID ?? 0, demand_carid = carid, demand_licence = carno, push_Money = Config("推送佣金"), arrive_time = Today(arrivetime) };
            o.order_no = o.add_time.ToString("yyyyMMddHHmmss") + o.Id;
            orders.Add(o);
            return o;
        }

        [OperationContract(Action = "http://tempuri.org/AddOrderByDepot")]
        public string AddOrderByDepot(int depotid, int uid, string mobile, int carid, string carno, string linkperson, string arrivetime) => Do(() =>
        {
            var d = users.FirstOrDefault(u => u.ID == depotid && u.usertype == "1");
            if (d == null) return "停车场不存在！";
            var o = NewOrder(uid, mobile, arrivetime, carid, carno, linkperson, d);
            var at = d.park_location.Split(',');
            o.park_mobile = d.mobileNo; o.park_username = d.username; o.price = d.park_point; o.address = d.park_address; o.address_detail = d.park_name;
            o.point_X = decimal.Parse(at[0], CultureInfo.InvariantCulture); o.point_Y = decimal.Parse(at[1], CultureInfo.InvariantCulture); o.type = "停车场";
            return o.Id.ToString();
        });

        [OperationContract(Action = "http://tempuri.org/UpdateOrder")]
        public string UpdateOrder(int orderid, string arrivetime, int carid, string carno, string linkperson) => Do(() =>
        {
            var o = orders.FirstOrDefault(x => x.Id == orderid);
            if (o == null || o.state > 1 || !TimeSpan.TryParse(arrivetime, CultureInfo.InvariantCulture, out _)) return "订单修改失败！";
            o.arrive_time = Today(arrivetime); o.demand_carid = carid; o.demand_licence = carno; o.add_uname = linkperson;
            return "订单修改成功！";
        });

        [OperationContract(Action = "http://tempuri.org/GetOrderByID")]
        public string GetOrderByID(int orderid) => Do(() => ToJson(orders.FirstOrDefault(o => o.Id == orderid)));

        [OperationContract(Action = "http://tempuri.org/GetOrderListNow")]
        public string GetOrderListNow(int uid) => Do(() => ToJson(orders.Where(o => o.state <= 1 && (o.add_uid == uid || o.park_uid == uid)).OrderByDescending(o => o.Id).ToList()));

        [OperationContract(Action = "http://tempuri.org/GetOrderListHistory")]
        public string GetOrderListHistory(int uid) => Do(() => ToJson(orders.Where(o => o.state >= 2 && (o.add_uid == uid || o.park_uid == uid)).OrderByDescending(o => o.Id).ToList()));

        [OperationContract(Action = "http://tempuri.org/GetOrderListByParkID")]
        public string GetOrderListByParkID(int parkid) => Do(() => ToJson(orders.Where(o => o.park_id == parkid && parkid != 0).OrderByDescending(o => o.Id).ToList()));

        [OperationContract(Action = "http://tempuri.org/GetOrderPayState")]
        public string GetOrderPayState(int orderid, decimal price) => Do(() =>
        {
            var o = orders.FirstOrDefault(x => x.Id == orderid);
            return o == null ? "订单不存在！" : o.pay_state == 0 ? "ok" : "订单已支付！";
        });

        [OperationContract(Action = "http://tempuri.org/Order_Pay")]
        public string Order_Pay(int orderid, int uid, string mobile, string paytype, int flag, decimal money, string note) => Do(() =>
        {
            var o = orders.FirstOrDefault(x => x.Id == orderid);
            var buyer = UserById(uid);
            if (o == null || buyer == null) return "订单不存在！";
            if (o.pay_state == 1) return "订单已支付！";
            if (buyer.point < money) return "您的余额不足";
            buyer.point -= money;
            o.paid = money; o.pay_state = 1; o.state = 1;
            Log(buyer, -money, "订单支付", o, paytype, note);
            Tell(o.park_uid, buyer, "订单已支付", "订单" + o.order_no + "已支付，买家将按时到达。", o, "parkorder");
            return "支付成功！";
        });

        [OperationContract(Action = "http://tempuri.org/FinisOrder")]
        public string FinisOrder(int orderid) => Do(() =>
        {
            var o = orders.FirstOrDefault(x => x.Id == orderid);
            if (o == null || o.pay_state != 1 || o.state != 1) return "订单未支付或不在交易中，不能完成！";
            User buyer = UserById(o.add_uid), seller = UserById(o.park_uid);
            o.state = 2; o.finishtime = DateTime.UtcNow;
            seller.point += o.price;
            Log(seller, o.price, "订单收入", o);
            seller.reputation++;
            if (++buyer.reputation >= 3 && buyer.usertype == "0") buyer.usertype = "2";
            var p = parks.FirstOrDefault(x => x.Id == o.park_id);
            if (p != null) p.state = "2";
            return "订单已完成，积分已发放至卖家账户。";
        });

        [OperationContract(Action = "http://tempuri.org/BuyerCancelOrder")]
        public string BuyerCancelOrder(int orderid) => Do(() => Cancel(orderid, true));

        [OperationContract(Action = "http://tempuri.org/SellerCancelOrder")]
        public string SellerCancelOrder(int orderid) => Do(() => Cancel(orderid, false));

        private string Cancel(int orderid, bool byBuyer)
        {
            var o = orders.FirstOrDefault(x => x.Id == orderid);
            if (o == null) return "订单不存在！";
            if (o.state == 2) return "交易已完成，不能取消订单！";
            if (o.state > 2) return "订单已取消或已过期！";
            User buyer = UserById(o.add_uid), seller = UserById(o.park_uid);
            if (o.pay_state == 1)
            {
                // The penalty the app shows: 20% of the price, rounded up to whole points.
                decimal penalty = byBuyer ? Math.Ceiling(o.price * 0.2m) : 0;
                buyer.point += o.paid - penalty;
                Log(buyer, o.paid - penalty, "取消订单退款", o);
                if (penalty > 0) { seller.point += penalty; Log(seller, penalty, "违约金", o); }
            }
            o.state = 4;
            var p = parks.FirstOrDefault(x => x.Id == o.park_id);
            if (p != null) p.state = byBuyer ? "0" : "4";
            if (byBuyer) Tell(o.park_uid, buyer, "订单已取消", "买家取消了订单" + o.order_no, o, "parkorder");
            else Tell(o.add_uid, seller, "订单已取消", "卖家取消了订单" + o.order_no, o, "");
            return "订单取消成功！";
        }

        // Complaints, messages, money

        [OperationContract(Action = "http://tempuri.org/AddTouSu")]
        public string AddTouSu(int orderid, string orderno, int parkid, string address, int to_uid, string to_mobile, int from_uid, string from_mobile, string note) => Do(() =>
        {
            tousus.Add(new Tousu { Id = nextId++, order_id = orderid, order_no = orderno, park_id = parkid, park_add = address, to_uid = to_uid, to_umobileno = to_mobile, from_uid = from_uid, from_umobileno = from_mobile, addtime = DateTime.UtcNow, note = note, state = "处理中" });
            var o = orders.FirstOrDefault(x => x.Id == orderid);
            if (o != null) o.tousustate = "处理中";
            return "投诉成功，请等待工作人员处理！";
        });

        [OperationContract(Action = "http://tempuri.org/GetTousuInfoByOrderID")]
        public string GetTousuInfoByOrderID(int orderid) => Do(() => ToJson(tousus.LastOrDefault(t => t.order_id == orderid)));

        [OperationContract(Action = "http://tempuri.org/GetMessageListByUID")]
        public string GetMessageListByUID(int uid) => Do(() => ToJson(messages.Where(m => m.to_uid == uid).OrderByDescending(m => m.Id).ToList()));

        [OperationContract(Action = "http://tempuri.org/GetMessageInfoByID")]
        public string GetMessageInfoByID(int id) => Do(() => ToJson(Read(id)));

        private Message Read(int id)
        {
            var m = messages.FirstOrDefault(x => x.Id == id);
            if (m != null && m.state == "未读") { m.state = "已读"; m.seetime = DateTime.UtcNow; }
            return m;
        }

        [OperationContract(Action = "http://tempuri.org/GetMessageWeiDuByUID")]
        public string GetMessageWeiDuByUID(int uid) => Do(() => ToJson(messages.Where(m => m.to_uid == uid && m.state == "未读").OrderByDescending(m => m.Id).ToList()));

        [OperationContract(Action = "http://tempuri.org/UpdateMessageState")]
        public string UpdateMessageState(int id) => Do(() => Read(id) != null ? "success" : "fail");

        [OperationContract(Action = "http://tempuri.org/DeleteMessByID")]
        public string DeleteMessByID(int id) => Do(() => messages.RemoveAll(m => m.Id == id) > 0 ? "信息删除成功！" : "信息删除失败！");

        [OperationContract(Action = "http://tempuri.org/GetMoneyLogList")]
        public string GetMoneyLogList(int uid) => Do(() => ToJson(logs.Where(l => l.uid == uid).OrderByDescending(l => l.Id).ToList()));

        [OperationContract(Action = "http://tempuri.org/GetTiXianMoney")]
        public string GetTiXianMoney(int uid) => Do(() => (UserById(uid)?.balance ?? 0).ToString(CultureInfo.InvariantCulture));

        [OperationContract(Action = "http://tempuri.org/AddTiXian")]
        public string AddTiXian(int uid, string mobile, string type, string cardno, string uname, decimal money) => Do(() =>
        {
            var u = UserById(uid);
            if (u == null || money <= 0 || money > u.balance) return "余额不足！";
            u.balance -= money;
            Log(u, -money, "余额提现", null, type, uname + " " + cardno);
            return "余额提现成功！";
        });
    }
}
