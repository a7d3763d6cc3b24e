/*
 * Tests the buyer's side of orders end to end against the in-process server. Each test first seeds
 * data through the web service client: a seller with a default car, spots at the coordinates
 * SignInOnMap gives the device, orders for the seed buyer, and payments. It then drives the
 * screens through Device and checks both the texts shown and the server's state read back through
 * Ws. Spot needs the seller and car from the constructor. Order needs a spot id, and Pay reads the
 * order's price. Arrival times are picked as hour and minute only, which is why the constructor
 * keeps clear of midnight.
 */
using System;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Park.Droid.Tests
{
    /// <summary>Booking a spot or a lot, paying, and following the buyer's order to its end.</summary>
    public class OrderTests : AppTest
    {
        /// <summary>
        /// The buyer's starting 50 points drive the payment numbers: paying a 10-point order with
        /// its 2-point fee leaves 38.
        /// </summary>
        const int Buyer = 100; // the seed user 13900000000, 50 points
        /// <summary>
        /// Set by the constructor, which xUnit runs again for every test, so each test gets its own
        /// seller and car.
        /// </summary>
        int seller, sellerCar;

        public OrderTests()
        {
            // Arrival times are picked today, a few minutes ahead: wait for midnight to pass rather than cross it.
            while (DateTime.Now.AddMinutes(8).Date != DateTime.Today) Thread.Sleep(1000);
            // RegisterUser answers JSON whose ID field is the new user's id.
            seller = (int)JObject.Parse(Ws.RegisterUser("13800000001", 0))["ID"];
            // Registered as the default car, and passed to every spot so that the spot shows the
            // seller's car.
            sellerCar = Car(seller, "13800000001", "京A12345", true, "王五");
        }

        int Car(int uid, string mobile, string plate, bool isdefault, string link)
        {
            // The service takes 0 for the default car and 1 otherwise, so the flag is inverted
            // here.
            Assert.Equal("success", Ws.AddCar(uid, mobile, "大众", "白色", plate, isdefault ? 0 : 1, link, null));
            // The car just added is taken as the last one in the list.
            return (int)JArray.Parse(Ws.GetCarListStr(uid)).Last["Id"];
        }

        // An open spot of the seller near the device's location, leaving at `leave`; answers its id.
        int Spot(DateTime leave, decimal price = 10)
        {
            // The spot sits at 39.915, 116.404, the point SignInOnMap sets, so it falls in the
            // map's first query. The day offset (leave.Date − Today) is 0 for today and 1 past
            // midnight.
            Assert.Equal("success", Ws.AddPark1(seller, "13800000001", sellerCar, "京A12345", price, "王府井大街1号", 39.915m, 116.404m,
                leave.ToString("HH:mm"), "地下二层", 5, 1, "王先生", (leave.Date - DateTime.Today).Days, "北京市", "北京市", "东城区", "车主", 0));
            // Index 0 is taken as the spot just added, so the service must list the newest spot
            // first.
            return (int)JArray.Parse(Ws.GetParkingParkList(seller))[0]["Id"];
        }

        /// <summary>
        /// The service answers the new order id as text; any other answer makes int.Parse throw and
        /// fails the setup.
        /// </summary>
        int Order(int parkid, DateTime arrive) =>
            int.Parse(Ws.AddOrderByPark(parkid, Buyer, "13900000000", arrive.ToString("HH:mm"), 0, "京B1", "张先生"));

        /// <summary>
        /// The amount is the order price plus 2, the fee the pay screen shows as txt_pay_pushMoney;
        /// a 10-point spot pays 12.
        /// </summary>
        void Pay(int orderid) =>
            Assert.Equal("支付成功！", Ws.Order_Pay(orderid, Buyer, "13900000000", "余额支付", 0, (decimal)Get(orderid)["price"] + 2, ""));

        JObject Get(int orderid) => JObject.Parse(Ws.GetOrderByID(orderid));
        static string Toast() => Device.Toasts.Last();
        static string Dialog() => Device.DialogMessage(Device.Dialogs.Last());
        /// <summary>
        /// Only hour and minute are set, so the arrival date is today.
        /// </summary>
        static void PickTime(DateTime t) { Device.Tap(Resource.Id.lledittime); Device.Time(t.Hour, t.Minute); }

        /// <summary>
        /// Opens the screen directly with the orderid extra, skipping the lists that would normally
        /// lead there.
        /// </summary>
        static void Open<T>(int orderid) where T : Activity => Device.Start(typeof(T), new Intent().PutExtra("orderid", orderid));

        static void SignInOnMap()
        {
            // The location is set before signing in so the map opens centred on the spots'
            // coordinates.
            Device.SetLocation(39.915, 116.404, "北京市", "北京市", "东城区", "北京市东城区王府井大街");
            SignIn("13900000000");
            Top<JiShiCheWeiActivity>();
        }

        static void TapMarker(Func<string, bool> title)
        {
            // Taps the first marker whose title matches, then its info window, which opens that
            // spot's or lot's page.
            Device.Marker(Device.Map.Markers.ToList().FindIndex(m => title(m.Title)));
            Device.Window();
        }

        static ListView List()
        {
            // Depth-first search for the first ListView under the content view, since these lists
            // are found by type rather than by id.
            View Walk(View v) => v is ListView ? v : (v as ViewGroup) is ViewGroup g
                ? Enumerable.Range(0, g.ChildCount).Select(i => Walk(g.GetChildAt(i))).FirstOrDefault(x => x != null) : null;
            return (ListView)Walk(Device.TopActivity.FindViewById(Android.Resource.Id.Content));
        }

        /// <summary>
        /// Reads text view id in the n-th shown row of that list.
        /// </summary>
        static string Row(int n, int id) => List().GetChildAt(n).FindViewById<TextView>(id).Text;

        [Fact]
        public void BookAnOwnersSpotFromTheMap()
        {
            var leave = DateTime.Now.AddHours(2);
            int park = Spot(leave);
            // Two buyer cars with the second as default, so the page first shows 京B22222 with its
            // contact 赵六 shown as 赵先生.
            Car(Buyer, "13900000000", "京B11111", false, "李四");
            Car(Buyer, "13900000000", "京B22222", true, "赵六");
            SignInOnMap();
            TapMarker(t => t == "车主");
            Top<ParkActivity>();
            Assert.Equal("王府井大街1号", Text(Resource.Id.txtaddress));
            Assert.Equal(leave.ToString("yyyy-MM-dd HH:mm"), Text(Resource.Id.txtleavetime));
            Assert.Equal("10分", Text(Resource.Id.txtprice));
            // The seller's number is masked on the page, while the call button dials the full
            // 13800000001.
            Assert.Equal("138****0001", Text(Resource.Id.txtlinkphone));
            Device.Tap(Resource.Id.btnCarCall);
            Assert.Equal("tel:13800000001", Device.SentIntents.Last().Data.ToString());
            // The car line is colour then brand, separated by five spaces.
            Assert.Equal("白色     大众", Text(Resource.Id.txtcarInfo));
            Assert.Equal("京B22222", Text(Resource.Id.txtcarno));
            Assert.Equal("赵先生", Text(Resource.Id.txtcarlinkperson));

            Device.Tap(Resource.Id.btnSelectedCar);
            // The car picker's list has no id; row 0 is the non-default car 京B11111, shown with
            // 李先生.
            Device.Item(View.NoId, 0);
            Top<ParkActivity>();
            Assert.Equal("京B11111", Text(Resource.Id.txtcarno));
            Assert.Equal("李先生", Text(Resource.Id.txtcarlinkperson));

            // Checks come in order: missing arrival time, arrival not after now, then empty
            // contact, each stopping with its own toast.
            Device.Tap(Resource.Id.btnThis);
            Assert.Equal("请输入预计到达时间！", Toast());
            PickTime(DateTime.Now);
            Device.Tap(Resource.Id.btnThis);
            Assert.Equal("预计到达时间不能小于当前日期！", Toast());
            // Three minutes ahead passes the time check where the current minute did not.
            var at = DateTime.Now.AddMinutes(3);
            PickTime(at);
            Device.Type(Resource.Id.txtcarlinkperson, "");
            Device.Tap(Resource.Id.btnThis);
            Assert.Equal("请输入联系人信息！", Toast());
            Device.Type(Resource.Id.txtcarlinkperson, "李先生");
            Device.Tap(Resource.Id.btnThis);
            Top<PayInfoActivity>();
            // Single also proves that exactly one current order exists for the buyer.
            var order = (JObject)JArray.Parse(Ws.GetOrderListNow(Buyer)).Single();
            Assert.Equal(park, (int)order["park_id"]);
            Assert.Equal("京B11111", (string)order["demand_licence"]);
            Assert.Equal(at.ToString("HH:mm"), ((DateTime)order["arrive_time"]).ToString("HH:mm"));

            // Back from the pay screen returns to the spot page; booking again there changes the
            // existing order, so Single still holds with the new arrival time.
            Device.Back();
            var later = DateTime.Now.AddMinutes(5);
            PickTime(later);
            Device.Tap(Resource.Id.btnThis);
            Assert.Equal("订单修改成功！", Toast());
            Top<PayInfoActivity>();
            order = (JObject)JArray.Parse(Ws.GetOrderListNow(Buyer)).Single();
            Assert.Equal(later.ToString("HH:mm"), ((DateTime)order["arrive_time"]).ToString("HH:mm"));
        }

        [Fact]
        public void BookingASpotTakenMeanwhileShowsTheServersReply()
        {
            int park = Spot(DateTime.Now.AddHours(1));
            SignInOnMap();
            // The page is opened directly with usertype 车主 and the spot id, without the map.
            Device.Start(typeof(ParkActivity), new Intent().PutExtra("usertype", "车主").PutExtra("parkid", park));
            int other = (int)JObject.Parse(Ws.RegisterUser("13800000002", 0))["ID"];
            // Another user books the spot after the page has loaded, so the server refuses this
            // booking.
            Ws.AddOrderByPark(park, other, "13800000002", DateTime.Now.AddMinutes(5).ToString("HH:mm"), 0, "京C1", "钱先生");
            Device.Type(Resource.Id.txtcarlinkperson, "张先生");
            PickTime(DateTime.Now.AddMinutes(3));
            Device.Tap(Resource.Id.btnThis);
            Assert.Equal("车位已被认领！", Toast());
            // After the refusal the app stays on the spot page.
            Top<ParkActivity>();
        }

        [Fact]
        public void BookAtALot()
        {
            SignInOnMap();
            // A lot's marker title starts with 管理员@ and its address; the 王府井 lot belongs to
            // manager 101.
            TapMarker(t => t.StartsWith("管理员@北京市东城区王府井"));
            Top<ParkActivity>();
            Assert.Equal("139****0001", Text(Resource.Id.txtlinkphone));
            Device.Tap(Resource.Id.btnCarCall);
            Assert.Equal("tel:13911110001", Device.SentIntents.Last().Data.ToString());
            Assert.Equal("王府井地下停车场", Text(Resource.Id.txtcarInfo));
            Assert.Equal("10分", Text(Resource.Id.txtprice));
            Device.Type(Resource.Id.txtcarlinkperson, "张先生");
            PickTime(DateTime.Now.AddMinutes(3));
            Device.Tap(Resource.Id.btnThis);
            Top<PayInfoActivity>();
            var order = (JObject)JArray.Parse(Ws.GetOrderListNow(Buyer)).Single();
            // A lot booking records the manager 101 as park_uid and 停车场 as type.
            Assert.Equal(101, (int)order["park_uid"]);
            Assert.Equal("停车场", (string)order["type"]);

            // No server: the car list fails, and the car picker opens empty.
            Environment.SetEnvironmentVariable("PARK_SERVICE_URL", "http://127.0.0.1:" + FreePort() + "/ParkWebService.asmx");
            // For a lot, the parkid extra carries the manager's id, 101.
            Device.Start(typeof(ParkActivity), new Intent().PutExtra("usertype", "管理员").PutExtra("parkid", 101));
            Device.Tap(Resource.Id.btnSelectedCar);
            Assert.Equal("选择车辆", Text(Resource.Id.TxtCaptionView));
            // The picker opens with its caption but no rows after the list request fails.
            Assert.Equal(0, List().ChildCount);
        }

        [Fact]
        public void PayFromPoints()
        {
            int order = Order(Spot(DateTime.Now.AddHours(1)), DateTime.Now.AddMinutes(5));
            // The second spot costs 40, so its order needs 42 points while only 38 remain after
            // the first payment.
            int dear = Order(Spot(DateTime.Now.AddHours(1), 40), DateTime.Now.AddMinutes(5));
            SignInOnMap();
            Open<PayInfoActivity>(order);
            Assert.Equal("王府井大街1号", Text(Resource.Id.txt_pay_Location));
            // The unit 分 is stripped and the amount compared as a number.
            Assert.Equal(10m, decimal.Parse(Text(Resource.Id.txt_pay_ordermoney).TrimEnd('分')));
            Assert.Equal("2分", Text(Resource.Id.txt_pay_pushMoney));
            Assert.Equal("50", Text(Resource.Id.txt_pay_balance));
            // The total 12 is the order's 10 plus the 2-point fee.
            Assert.Equal("12", Text(Resource.Id.txt_pay_money));
            Device.Tap(Resource.Id.btnpayinfo);
            Device.Button("确定");
            Assert.Equal("支付成功！", Toast());
            Assert.Equal(order, Top<OrderDetailActivity>().Intent.GetIntExtra("orderid", 0));
            // After paying, the pay screen leaves the stack and the order's detail opens.
            Assert.DoesNotContain(Device.Activities, a => a is PayInfoActivity);
            // 50 − 12 = 38.
            Assert.Equal(38m, Ws.GetUserBalance(Buyer));

            Open<PayInfoActivity>(dear);
            Device.Tap(Resource.Id.btnpayinfo);
            Device.Button("确定");
            // 42 points needed against 38 held gives the shortfall dialog.
            Assert.Contains("您的账户积分不足", Dialog());
            Device.Button("我知道了");
            // The refused payment leaves pay_state at 0.
            Assert.Equal(0, (int)Get(dear)["pay_state"]);
            // The pay screen's right button leads to the order's detail.
            Device.Tap(Resource.Id.btnRight);
            Top<OrderDetailActivity>();
        }

        [Fact]
        public void BuyersOrderDetailFromUnpaidToDone()
        {
            var leave = DateTime.Now.AddHours(1);
            int order = Order(Spot(leave), DateTime.Now.AddMinutes(5));
            SignInOnMap();
            Open<OrderDetailActivity>(order);
            // An unpaid order shows 新增加 and 未支付, with the seller's number masked.
            Assert.Equal("新增加", Text(Resource.Id.txtorderstate));
            Assert.Equal("未支付", Text(Resource.Id.txtpaystate));
            Assert.Equal("138****0001", Text(Resource.Id.txtmaiphone));
            // The leave time is shown with seconds, which are 00 because the spot stored only hour
            // and minute.
            Assert.Equal(leave.ToString("yyyy-MM-dd HH:mm:00"), Text(Resource.Id.txtleavetime));
            Assert.Equal("白色     大众    京A12345", Text(Resource.Id.txtcarinfo));
            Device.Tap(Resource.Id.tm);
            Assert.Equal("tel:138****0001", Device.SentIntents.Last().Data.ToString());

            Device.Tap(Resource.Id.btnpay);
            Top<PayInfoActivity>();
            Device.Tap(Resource.Id.btnpayinfo);
            Device.Button("确定");
            Top<OrderDetailActivity>();
            // Once paid the order reads 交易创建 and 已支付, and the seller's number is shown in full and
            // dials it.
            Assert.Equal("交易创建", Text(Resource.Id.txtorderstate));
            Assert.Equal("已支付", Text(Resource.Id.txtpaystate));
            Assert.Equal("13800000001", Text(Resource.Id.txtmaiphone));
            Device.Tap(Resource.Id.txtmaiphone);
            Assert.Equal("tel:13800000001", Device.SentIntents.Last().Data.ToString());
            // Paying again is refused with a toast instead of opening the pay screen.
            Device.Tap(Resource.Id.btnpay);
            Assert.Equal("订单已支付，无需重复支付！", Toast());

            Device.Tap(Resource.Id.btnFinish);
            Device.Button("确定");
            // Finishing needs a confirmation, then a dialog reports completion.
            Assert.Contains("已完成", Dialog());
            Device.Button("我知道了");
            Assert.Equal("交易完成", Text(Resource.Id.txtorderstate));
            // State 2 is the finished state.
            Assert.Equal(2, (int)Get(order)["state"]);
            // The seller's balance is expected at 20 + 10, the second term being this spot's
            // price.
            Assert.Equal(20m + 10m, Ws.GetUserBalance(seller));
            Device.Tap(Resource.Id.btncancel);
            // A finished order can no longer be cancelled.
            Assert.Equal("交易已完成不能取消订单！", Toast());
            Device.Back();
            // Back from the detail leads to the order list.
            Top<OrderListActivity>();
        }

        [Fact]
        public void BuyerCancelsAPaidOrderWithPenaltyAndIsWarnedOfALateArrival()
        {
            // The 12-point order is paid before opening, so cancelling it costs a penalty.
            int order = Order(Spot(DateTime.Now.AddHours(1), 12), DateTime.Now.AddMinutes(5));
            Pay(order);
            // This spot leaves in 2 minutes but the arrival is 6 minutes away, which triggers the
            // warning when the detail opens.
            int late = Order(Spot(DateTime.Now.AddMinutes(2)), DateTime.Now.AddMinutes(6));
            SignInOnMap();
            Open<OrderDetailActivity>(order);
            Device.Tap(Resource.Id.btncancel);
            Assert.Equal("您确定取消订单，取消订单将扣除您3积分的违约金？", Dialog());
            Device.Button("确定");
            Assert.Equal("订单取消成功！", Toast());
            Top<JiShiCheWeiActivity>();
            // State 4 marks an order the buyer cancelled.
            Assert.Equal(4, (int)Get(order)["state"]);
            // Paying took 14 points, leaving 36; after cancelling the balance is 47, so the 14
            // came back less the 3-point penalty.
            Assert.Equal(50m - 3m, Ws.GetUserBalance(Buyer));

            Open<OrderDetailActivity>(late);
            Assert.Equal("您的预计到达时间大于车位失效时间，是否联系车位主？", Dialog());
            Device.Button("联系他");
            Assert.Equal("tel:138****0001", Device.SentIntents.Last().Data.ToString());
            Device.Tap(Resource.Id.btncancel);
            // Cancelling an unpaid order asks a plain confirmation with no penalty.
            Assert.Equal("确定取消订单？", Dialog());
        }

        [Fact]
        public void ComplaintOnlyForAPaidOrderThenReadOnly()
        {
            int unpaid = Order(Spot(DateTime.Now.AddHours(1)), DateTime.Now.AddMinutes(5));
            int paid = Order(Spot(DateTime.Now.AddHours(1)), DateTime.Now.AddMinutes(5));
            Pay(paid);
            SignInOnMap();
            Open<OrderDetailActivity>(unpaid);
            Device.Tap(Resource.Id.btnRight);
            Device.Button("违约调解");
            // A complaint on an unpaid order is refused with a toast.
            Assert.Equal("该笔订单未付款，不符合违约调解情况！", Toast());

            Open<OrderDetailActivity>(paid);
            // A paid order's right button offers the complaint.
            Assert.Equal("违约调解", Text(Resource.Id.btnRight));
            Device.Tap(Resource.Id.btnRight);
            Device.Button("违约调解");
            Top<OrderTousuActivity>();
            Assert.Equal((string)Get(paid)["order_no"], Text(Resource.Id.txt_tousu_orderno));
            Assert.Equal("13800000001", Text(Resource.Id.txt_tousu_parkmobile));
            Device.Tap(Resource.Id.btn_tousu);
            Assert.Equal("请输入要投诉的信息！", Toast());
            Device.Type(Resource.Id.txt_tousu_note, "车位被占");
            Device.Tap(Resource.Id.btn_tousu);
            Assert.Equal("投诉成功，请等待工作人员处理！", Toast());
            Top<OrderDetailActivity>();
            // After filing, the button reads 调解中, and tapping it reopens the complaint read-only
            // with state 处理中 and the send button disabled.
            Assert.Equal("调解中", Text(Resource.Id.btnRight));
            // The complaint is addressed to the seller of the spot.
            Assert.Equal(seller, (int)JObject.Parse(Ws.GetTousuInfoByOrderID(paid))["to_uid"]);

            Device.Tap(Resource.Id.btnRight);
            Top<OrderTousuActivity>();
            Assert.Equal("车位被占", Text(Resource.Id.txt_tousu_note));
            Assert.Equal("处理中", Text(Resource.Id.txt_tousu_state));
            Assert.False(Device.Find<Button>(Resource.Id.btn_tousu).Enabled);

            // A complaint that failed on the network and is sent again is answered once.
            Open<OrderTousuActivity>(unpaid);
            Device.Type(Resource.Id.txt_tousu_note, "车位被占");
            // The port is kept so the server can be restarted at the same address the app already
            // uses.
            int port = new Uri(Server.Url).Port;
            Server.Dispose();
            // With the server stopped, the first send fails and the complaint screen stays open.
            Device.Tap(Resource.Id.btn_tousu);
            Top<OrderTousuActivity>();
            // A new server from the seed starts on the same port before the second send.
            using (ParkServer.Host.Start(port, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json")))
            {
                // Counts taken before the retry: exactly one more toast and one more detail screen
                // show that the earlier failed send adds no second answer.
                int toasts = Device.Toasts.Count, details = Device.Activities.Count(a => a is OrderDetailActivity);
                Device.Tap(Resource.Id.btn_tousu);
                Assert.Equal(toasts + 1, Device.Toasts.Count);
                Assert.Equal(details + 1, Device.Activities.Count(a => a is OrderDetailActivity));
            }
        }

        [Fact]
        public void CurrentAndHistoryOrders()
        {
            int open = Order(Spot(DateTime.Now.AddHours(1)), DateTime.Now.AddMinutes(5));
            int done = Order(Spot(DateTime.Now.AddHours(1)), DateTime.Now.AddMinutes(5));
            // One order stays open, one is paid and finished, and one is cancelled by the buyer
            // before the lists are opened.
            Pay(done);
            Ws.FinisOrder(done);
            int cancelled = Order(Spot(DateTime.Now.AddHours(1)), DateTime.Now.AddMinutes(5));
            Ws.BuyerCancelOrder(cancelled);
            SignInOnMap();
            Device.Start(typeof(OrderListActivity));
            // Only the open order is current, shown with its order number and the masked seller
            // phone.
            Assert.Equal(1, List().ChildCount);
            Assert.Equal((string)Get(open)["order_no"], Row(0, Resource.Id.txtorderno));
            Assert.Equal("138****0001", Row(0, Resource.Id.txtphone));
            // Tapping the row opens the detail of that order.
            Device.Item(View.NoId, 0);
            Assert.Equal(open, Top<OrderDetailActivity>().Intent.GetIntExtra("orderid", 0));
            Device.Back();

            Device.Tap(Resource.Id.txtOpen);
            Top<HistoryOrderActivity>();
            // The two closed orders are in the history, the cancelled one, created last, first.
            Assert.Equal(2, List().ChildCount);
            Assert.Equal("交易取消", Row(0, Resource.Id.tvState));
            Assert.Equal("交易完成", Row(1, Resource.Id.tvState));
            Device.Item(View.NoId, 1);
            // Tapping the second history row opens the finished order's detail.
            Assert.Equal(done, Top<OrderDetailActivity>().Intent.GetIntExtra("orderid", 0));
            Assert.Equal("交易完成", Text(Resource.Id.txtorderstate));
        }
    }
}
