/*
 * End-to-end tests of the seller's screens in the Android app: publishing a spot, listing my
 * spots, a spot's details and orders, message notifications and history spots. Each test seeds
 * users, cars, spots and orders straight through the web service proxy Ws, signs in, drives the
 * screens through Device, and checks what is shown and what the server stored. The helpers Spot,
 * Order and Pay wrap the service calls, and MakeVip gives a user VIP status by completing three
 * deals. Row and Dialog read from the current list and the latest dialog.
 */
using System;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Park.Droid.Tests
{
    /// <summary>The seller's jobs: publishing a spot, my spots, a spot's details and orders, history spots.</summary>
    public class SellerTests : AppTest
    {
        /// <summary>
        /// The tests pass this id as the uid of service calls and sign in with the matching mobile,
        /// so both must name the same seeded user.
        /// </summary>
        const int Me = 100;                 // seed user 13900000000, 张三, 男

        /// <summary>
        /// Registers a mobile and reads the new user's ID from the JSON reply; it is used for
        /// buyers and other sellers.
        /// </summary>
        int User(string mobile) => (int)JObject.Parse(Ws.RegisterUser(mobile, 0))["ID"];

        // A spot of uid leaving tomorrow at 09:00; answers its id.
        int Spot(int uid, decimal price = 2, string type = "车主")
        {
            // The car id is 0 and the plate and contact mobile are built from uid. The address
            // carries the price, so a spot of price 7 ends in "7号" and rows can be told apart by
            // address. The 1 after the contact name is the day offset that puts the leave time
            // tomorrow.
            Assert.Equal("success", Ws.AddPark1(uid, "m" + uid, 0, "京A0000" + uid, price, "王府井大街" + price + "号", 39.915m, 116.404m,
                "09:00", "B2层", 5, 1, "王先生", 1, "北京市", "北京市", "东城区", type, 0));
            // Takes the first entry of the seller's list; tests that publish several spots treat
            // it as the one just added.
            return (int)JArray.Parse(Ws.GetParkingParkList(uid))[0]["Id"];
        }

        /// <summary>
        /// The service answers the new order id as text; a refusal message would make int.Parse
        /// throw, failing the test at this call.
        /// </summary>
        int Order(int parkid, int buyer, int carid = 0) =>
            int.Parse(Ws.AddOrderByPark(parkid, buyer, "13800000002", "23:59", carid, "京B1", "李先生"));

        void Pay(int orderid, int buyer)
        {
            var o = JObject.Parse(Ws.GetOrderByID(orderid));
            // Pays the order's price plus push_Money from the balance and requires the success
            // reply, so a shortfall fails here.
            Assert.Equal("支付成功！", Ws.Order_Pay(orderid, buyer, "", "余额支付", 0, (decimal)o["price"] + (decimal)o["push_Money"], ""));
        }

        // Three finished orders on others' spots make the server's usertype "2" (VIP).
        void MakeVip(int uid)
        {
            // One extra seller owns the three spots, because the service refuses a booking on
            // one's own spot. Each pass publishes a new spot because a claimed spot refuses
            // further buyers.
            int seller = User("13800000009");
            for (int i = 0; i < 3; i++)
            {
                int o = Order(Spot(seller), uid);
                Pay(o, uid);
                Ws.FinisOrder(o);
            }
            Assert.Equal("2", (string)JObject.Parse(Ws.GetUserInfoByID(uid))["usertype"]);
        }

        /// <summary>
        /// Reads a text view inside the given child of the list returned by Rows(); row 0 is the
        /// topmost row.
        /// </summary>
        static string Row(int row, int id) => Rows().GetChildAt(row).FindViewById<TextView>(id).Text;
        static Dialog Dialog() => Device.Dialogs.Last();

        [Fact]
        public void PublishSpot_AsVip_WithTheLocationTimeDayAndPickedCar()
        {
            // The VIP state and both cars are set on the server before sign-in, and the location
            // is set before the app reads it, so the publishing screen opens with them in place.
            MakeVip(Me);
            Assert.Equal("success", Ws.AddCar(Me, "13900000000", "大众", "白色", "京N12345", 0, "张三", null));
            Assert.Equal("success", Ws.AddCar(Me, "13900000000", "本田", "黑色", "京N99999", 1, "张三", null));
            Device.SetLocation(39.915, 116.404, "北京市", "北京市", "东城区", "北京市东城区王府井大街1号");
            SignIn("13900000000");
            Top<JiShiCheWeiActivity>();
            // This button opens the publishing screen only for a VIP who has a car, as the
            // transfer test shows.
            Device.Tap(Resource.Id.alert_apply_btnfailurepark);

            Top<AddParkActivity>();
            Assert.Equal("北京市东城区王府井大街1号", Text(Resource.Id.txtAddress));
            // For a VIP the spot count is preset to 1 and locked; in the non-VIP test the user has
            // to type it.
            Assert.Equal("1", Text(Resource.Id.txtAmount));
            Assert.False(Device.Find<EditText>(Resource.Id.txtAmount).Enabled);
            Device.Tap(Resource.Id.btnOther);           // the address picker, in the located city
            Device.Type(Resource.Id.txtKeyword, "北京饭店");
            Device.Item(Resource.Id.lvAddress, 0);
            Assert.Equal("北京市东城区东长安街33号北京饭店", Text(Resource.Id.txtAddress));
            // Index 1 of the day spinner is tomorrow, which with 08:30 gives the leavetime checked
            // at the end.
            Device.Pick(Resource.Id.spinDay, 1);
            Device.Tap(Resource.Id.txtTime);
            Device.Time(8, 30);
            Device.Type(Resource.Id.txtParking, "B2-018");
            Device.Type(Resource.Id.txtTransferPrice, "12");
            Device.Type(Resource.Id.txtPrice, "5");
            Device.Tap(Resource.Id.txtheadright);

            Top<AddParkConfirmActivity>();
            // The confirm screen starts on the first car added; picking row 1 from the car list
            // swaps in the second.
            Assert.Equal("京N12345", Text(Resource.Id.lay_car_plate));
            Assert.Equal("张先生", Text(Resource.Id.lay_car_contacts));
            Assert.Equal("08:30", Text(Resource.Id.lay_date));
            Assert.Equal("12分", Text(Resource.Id.txtTransferPrice));
            Device.Tap(Resource.Id.lay_mycars);
            Device.Item(View.NoId, 1);
            Assert.Equal("京N99999", Text(Resource.Id.lay_car_plate));
            Device.Tap(Resource.Id.frame_caption_right);

            Assert.Contains("车位发布成功！", Device.Toasts);
            Top<MyParkingActivity>();
            // The price may come back with decimal zeros, e.g. "12.00分", so the pattern accepts
            // both forms.
            Assert.Matches("^12(\\.0+)?分$", Row(0, Resource.Id.price));
            var spot = JArray.Parse(Ws.GetParkingParkList(Me)).Single();
            Assert.Equal("京N99999", (string)spot["car_licenceno"]);
            // Tomorrow plus 8.5 hours is 08:30 tomorrow, from spinner index 1 and the picked time.
            Assert.Equal(DateTime.Today.AddDays(1).AddHours(8.5), (DateTime)spot["leavetime"]);
            Assert.Equal("北京市东城区东长安街33号北京饭店", (string)spot["address"]);
            Assert.Equal("B2-018", (string)spot["note"]);
            Assert.Equal("5元/小时", (string)spot["parking_price"]);
            Assert.Equal("张先生", (string)spot["link_person"]);
            // The stored latitude belongs to the picked address, not the device location's 39.915,
            // which shows that the chosen address replaced the located one.
            Assert.Equal(39.9086m, (decimal)spot["point_X"]);
            Assert.Equal("东城区", (string)spot["area"]);
        }

        [Fact]
        public void PublishRules_EachIsRefusedWithItsToast()
        {
            SignIn("13900000000");
            Device.Start(typeof(AddParkActivity));      // not VIP: the amount is the user's to fill; no fix yet
            // Taps the next button, requires that the screen did not move on, and returns the
            // newest toast, so each call checks exactly one refusal.
            string Next()
            {
                Device.Tap(Resource.Id.txtheadright);
                Top<AddParkActivity>();
                return Device.Toasts.Last();
            }

            // The rules fire in a fixed order: leave time, time in the future, address, amount,
            // transfer points, price. Each step fills in only the field just refused, so that the
            // next rule surfaces.
            Assert.Equal("请选择离开时间", Next());
            Device.Tap(Resource.Id.txtTime);
            Device.Time(0, 0);                          // today 00:00 has always passed
            Assert.Equal("离开时间必须大于当前时间", Next());
            Device.Pick(Resource.Id.spinDay, 1);        // tomorrow: the same time is ahead
            Device.Type(Resource.Id.txtAddress, "");
            // An empty address and a typed address without a device location get the same toast.
            // The check passes only after SetLocation and the app processing it.
            Assert.Equal("请选择您所在的位置", Next());
            Device.Type(Resource.Id.txtAddress, "王府井");
            Assert.Equal("请选择您所在的位置", Next());  // no fix to place the typed address
            Device.SetLocation(39.915, 116.404, "北京市", "北京市", "东城区", "北京市东城区王府井大街1号");
            Device.RunUntilIdle();
            Assert.Equal("请输入车位数量", Next());
            Device.Type(Resource.Id.txtAmount, "1");
            Assert.Equal("请输入转让积分", Next());
            // Transfer points must be an integer from 0 to 200. 201 is refused, while 200 passes
            // and the next rule, the parking price, is reported.
            foreach (var (points, toast) in new[] { ("abc", "转让积分只能为整数！"), ("-1", "转让积分不能小于0"), ("201", "转让积分不能高于200积分"), ("200", "请输入停车价格") })
            {
                Device.Type(Resource.Id.txtTransferPrice, points);
                Assert.Equal(toast, Next());
            }
            Device.Type(Resource.Id.txtPrice, "5");
            // With every field valid this tap leaves for the confirm screen, where the contact is
            // typed before submitting.
            Device.Tap(Resource.Id.txtheadright);
            Device.Type(Resource.Id.lay_car_contacts, "张先生");
            Device.Tap(Resource.Id.frame_caption_right); // the user has no car
            Assert.Equal("还未添加车辆，请先添加您的车辆！", Device.Toasts.Last());
            // The refused submit leaves no spot on the server.
            Assert.Empty(JArray.Parse(Ws.GetParkingParkList(Me)));
        }

        [Fact]
        public void TransferSpot_OpensAfterThreeDeals_ThenAsksForACarFirst()
        {
            SignIn("13900000000");
            // Before three completed deals, both the main screen's button and the header button in
            // my spots show the same blocking dialog.
            Device.Tap(Resource.Id.alert_apply_btnfailurepark);
            Assert.Equal("成功交易3单后，自动开放此功能。", Device.DialogMessage(Dialog()));
            Device.Button("我知道了");
            MySpots();
            Device.Tap(Resource.Id.rightbtnText);
            Assert.Equal("成功交易3单后，自动开放此功能。", Device.DialogMessage(Dialog()));

            MakeVip(Me);
            Device.Reset();                             // the next start reads the user anew
            Device.SetLocation(39.915, 116.404, "北京市", "北京市", "东城区", "北京市东城区王府井大街1号");
            Launch();
            Device.Tap(Resource.Id.alert_apply_btnfailurepark);
            // A VIP without a car gets a toast and is sent to add a car first.
            Assert.Equal("还未添加车辆，请先添加您的车辆！", Device.Toasts.Last());
            Top<AddCarActivity>();

            // With a car, each tap in my spots opens one publishing screen.
            Assert.Equal("success", Ws.AddCar(Me, "13900000000", "大众", "白色", "京N12345", 0, "张三", null));
            // The car is added on the server and the add-car screen is left. The tap, back, tap
            // sequence must then end with one publishing screen whose back returns to my spots, so
            // no second screen was stacked.
            Device.Back();
            MySpots();
            Device.Tap(Resource.Id.rightbtnText);
            Device.Back();
            Device.Tap(Resource.Id.rightbtnText);
            Top<AddParkActivity>();
            Device.Back();
            Top<MyParkingActivity>();
        }

        // Through the user centre to my spots.
        static void MySpots()
        {
            // Taps the left header button and then the upark entry, ending on my spots.
            Device.Tap(Resource.Id.BtnLeftView);
            Device.Tap(Resource.Id.upark);
            Top<MyParkingActivity>();
        }

        [Fact]
        public void MySpots_ShowEachSpot_AndARowOffersOrdersOrDetails()
        {
            int buyer = User("13800000002");
            // open has type "车主" and claimed has type "即时" and gets an order, so the two rows
            // differ in both state and type.
            int open = Spot(Me, 12), claimed = Spot(Me, 7, "即时");
            Order(claimed, buyer);
            SignIn("13900000000");
            MySpots();
            var added = (DateTime)JObject.Parse(Ws.GetParkInfo(open))["addtime"];
            // Rows are listed newest first, so the later spot of price 7 is row 0.
            Assert.Equal(2, Rows().Count);
            Assert.Equal("王府井大街7号", Row(0, Resource.Id.address));
            Assert.Equal("被认领", Row(0, Resource.Id.state));
            Assert.Equal("新增加", Row(1, Resource.Id.state));
            Assert.Matches("^12(\\.0+)?分$", Row(1, Resource.Id.price));
            Assert.Equal("停车费:5元/小时", Row(1, Resource.Id.parking_price));
            // The shown add time is the server's addtime plus eight hours; for example, a stored
            // 01:00:00 shows as 09:00:00.
            Assert.Equal(added.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss"), Row(1, Resource.Id.add_time));
            // The type view is selected only on the claimed "即时" row.
            Assert.False(Rows().GetChildAt(1).FindViewById(Resource.Id.type).Selected);
            Assert.True(Rows().GetChildAt(0).FindViewById(Resource.Id.type).Selected);

            Device.Item(View.NoId, 1);
            Assert.Equal("选择查看类型", Device.DialogMessage(Dialog()));
            // Sorting ordinally makes the check independent of the order in which the dialog lists
            // its two buttons.
            Assert.Equal(new[] { "订单列表", "车位详情" }, Device.DialogButtons(Dialog()).OrderBy(b => b, StringComparer.Ordinal));
        }

        [Fact]
        public void SpotDetails_CancelAnOpenSpot_RefusedOnceClaimed()
        {
            int buyer = User("13800000002");
            Assert.Equal("success", Ws.AddCar(Me, "13900000000", "大众", "白色", "京N12345", 0, "张三", null));
            int car = (int)JArray.Parse(Ws.GetCarListStr(Me))[0]["Id"];
            // This spot uses a real car so the details screen can show its plate and brand; day
            // offset 1 puts it tomorrow at 09:00.
            Assert.Equal("success", Ws.AddPark1(Me, "13900000000", car, "京N12345", 12, "王府井大街1号", 39.915m, 116.404m,
                "09:00", "B2层", 5, 1, "张先生", 1, "北京市", "北京市", "东城区", "车主", 0));
            // open is read while it is the only spot. claimed is added afterwards, so claimed is
            // row 0 and open is row 1.
            int open = (int)JArray.Parse(Ws.GetParkingParkList(Me))[0]["Id"], claimed = Spot(Me, 7);
            Order(claimed, buyer);
            SignIn("13900000000");
            MySpots();

            Device.Item(View.NoId, 1);
            Device.Button("车位详情");
            Top<ParkInfoActivity>();
            Assert.Equal(DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + " 09:00", Text(Resource.Id.txtinfo_date));
            Assert.Equal("王府井大街1号", Text(Resource.Id.txtpark_address));
            Assert.Equal("B2层", Text(Resource.Id.txtpark_parking));
            Assert.Equal("12分", Text(Resource.Id.txtpark_transfer_price));
            Assert.Equal("5元/小时", Text(Resource.Id.txtpark_price));
            Assert.Equal("京N12345", Text(Resource.Id.txtpark_plate));
            Assert.Equal("大众", Text(Resource.Id.txtpark_brand));
            Device.Tap(Resource.Id.btncanel);
            Assert.Equal("您确定取消订单车位？", Device.DialogMessage(Dialog()));
            Device.Button("确定");
            Assert.Equal("车位取消成功！", Device.Toasts.Last());
            // Cancelling an open spot sets its state to "4".
            Assert.Equal("4", (string)JObject.Parse(Ws.GetParkInfo(open))["state"]);

            Device.Back();
            Device.Item(View.NoId, 0);
            Device.Button("车位详情");
            Device.Tap(Resource.Id.btncanel);
            Device.Button("确定");
            // Cancelling a claimed spot is refused, its state stays "1", and a follow-up dialog
            // offers its orders.
            Assert.Equal("车位已经被认领，不能取消车位！", Device.Toasts.Last());
            Assert.Equal("车位已经被认领，是否查看订单信息？", Device.DialogMessage(Dialog()));
            Assert.Equal("1", (string)JObject.Parse(Ws.GetParkInfo(claimed))["state"]);
            Device.Button("确定");                    // see the order: the spot's order list
            Top<HistoryOrderActivity>();
            Assert.Equal("王府井大街7号", Row(0, Resource.Id.tvAddress));
            Assert.Equal(1, Rows().Count);
        }

        [Fact]
        public void SpotOrders_TheSellerSeesTheBuyer_AndCancels()
        {
            int buyer = User("13800000002");
            // The buyer's car is attached to the order so the seller's detail shows its colour,
            // brand and plate.
            Assert.Equal("success", Ws.AddCar(buyer, "13800000002", "本田", "黑色", "京B1", 0, "李四", null));
            int car = (int)JArray.Parse(Ws.GetCarListStr(buyer))[0]["Id"];
            int spot = Spot(Me, 7), order = Order(spot, buyer, car);
            SignIn("13900000000");
            MySpots();
            Device.Item(View.NoId, 0);
            Device.Button("订单列表");
            Top<HistoryOrderActivity>();
            Assert.Equal("新增加", Row(0, Resource.Id.tvState));
            Assert.Equal("王府井大街7号", Row(0, Resource.Id.tvAddress));
            Device.Item(View.NoId, 0);

            Top<OrderDetail_ParkActivity>();
            Assert.Equal("李先生", Text(Resource.Id.txt_od_maiPerson));
            // Before payment the buyer's phone is masked, with its middle four digits as
            // asterisks. After paying on the server and reopening the detail, it shows in full.
            Assert.Equal("138****0002", Text(Resource.Id.txt_od_maiPhone));
            Assert.Equal("黑色     本田    京B1", Text(Resource.Id.txt_od_maicar));
            Pay(order, buyer);
            // Going back and reopening the row makes the screen load the paid order.
            Device.Back();
            Device.Item(View.NoId, 0);
            Assert.Equal("13800000002", Text(Resource.Id.txt_od_maiPhone));
            Assert.Equal("已支付", Text(Resource.Id.txt_od_paystate));
            Device.Tap(Resource.Id.btn_od_cancel);
            Assert.Equal("订单取消成功！", Device.Toasts.Last());
            Assert.Equal("已取消", Text(Resource.Id.txt_od_state));
            // The seller's cancel sets both the order and its spot to state 4.
            Assert.Equal(4, (int)JObject.Parse(Ws.GetOrderByID(order))["state"]);
            Assert.Equal("4", (string)JObject.Parse(Ws.GetParkInfo(spot))["state"]);
        }

        [Fact]
        public void SellerOrderDetail_OpenedFromAMessage_MarksItRead()
        {
            int buyer = User("13800000002");
            Order(Spot(Me, 7), buyer);
            // Placing the order leaves exactly one unread message for the seller.
            var message = JArray.Parse(Ws.GetMessageListByUID(Me)).Single();
            Assert.Equal("未读", (string)message["state"]);
            SignIn("13900000000");
            // Waits at most 50 × 100 ms, 5 seconds, for the first notification.
            for (int i = 0; i < 50 && Device.Notifications.Count == 0; i++) System.Threading.Thread.Sleep(100);   // the service's poll runs on its own thread
            Assert.Single(Device.Notifications);
            Device.Notify(0);
            Top<OrderDetail_ParkActivity>();
            Assert.Equal("李先生", Text(Resource.Id.txt_od_maiPerson));
            // Opening the detail from the notification marks that message read on the server.
            Assert.Equal("已读", (string)JArray.Parse(Ws.GetMessageListByUID(Me)).Single()["state"]);
        }

        [Fact]
        public void HistorySpots_ListTheFinishedAndCancelled()
        {
            int buyer = User("13800000002");
            // Of the four spots only the finished and the cancelled ones should appear. The list
            // is newest first, so the cancelled spot, published last, is row 0.
            Spot(Me, 1);                                // open: not history
            Order(Spot(Me, 2), buyer);                  // claimed: not history
            int finished = Order(Spot(Me, 3), buyer);
            Pay(finished, buyer);
            Ws.FinisOrder(finished);
            Ws.CanelPark(Spot(Me, 4));
            SignIn("13900000000");
            Device.Start("FailureParkActivity");
            Top<FailureParkActivity>();
            Assert.Equal(2, Rows().Count);
            Assert.Equal(new[] { "王府井大街4号", "用户取消" }, new[] { Row(0, Resource.Id.address), Row(0, Resource.Id.state) });
            Assert.Equal(new[] { "王府井大街3号", "交易完成" }, new[] { Row(1, Resource.Id.address), Row(1, Resource.Id.state) });
        }
    }
}
