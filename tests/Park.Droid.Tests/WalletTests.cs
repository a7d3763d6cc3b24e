/*
 * Exercises the account screens and message features against the running web service. Each test
 * first sets up data directly with Ws calls (orders, payments, withdrawals, messages). It then
 * reaches the screen by taps and checks texts, toasts, dialogs and the server's resulting state.
 * OpenAccount, OrderAtLot, MySpotBooked and Message build the fixtures these checks share. The
 * message service's notifications arrive from another thread, so they are polled and read under a
 * lock. The last tests check push and map SDK registration on each start, and an Alipay payment
 * that fails first at signing and then at the result check.
 */
using System;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Com.Alipay.Android.App;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Park.Droid.Tests
{
    /// <summary>The account, points log, withdrawal, top-up, messages, the message service, the app's start and Alipay.</summary>
    public class WalletTests : AppTest
    {
        /// <summary>
        /// The seed user's id and mobile, passed to every Ws call that needs the user.
        /// </summary>
        const int Me = 100;
        const string MyPhone = "13900000000";

        /// <summary>Each test's phone has a fix where the seed user signs in (the map screen stops locating after the first).</summary>
        public WalletTests() => Device.SetLocation(39.915, 116.41, "北京市", "北京市", "东城区", "王府井大街88号");

        /// <summary>Signs the seed user in and opens the account screen from the user center.</summary>
        static void OpenAccount()
        {
            OpenUserCenter();
            // VIP3Re is the user-center entry that leads to the account screen.
            Device.Tap(Resource.Id.VIP3Re);
            Top<UserZhangHuActivity>();
        }

        /// <summary>An order of the seed user at lot 101 (王府井停车场), its id.</summary>
        int OrderAtLot() => int.Parse(Ws.AddOrderByDepot(101, Me, MyPhone, 0, "京A12345", "张三", "12:00"));

        /// <summary>A spot of the seed user booked by another user: the seed user gets "车位被预订" (parkorder).</summary>
        int MySpotBooked()
        {
            // Publishes a spot owned by the seed user; the "success" check stops the test here
            // rather than at the list index below.
            Assert.Equal("success", Ws.AddPark1(Me, MyPhone, 0, "京A12345", 5, "东城区东单", 39.9m, 116.4m, "23:59", "地下二层", 5, 1, "张三", 1, "北京市", "北京市", "东城区", "车位", 0));
            // Index 0 takes the spot just added as the seed user's first listed spot.
            int park = (int)JArray.Parse(Ws.GetParkingParkList(Me))[0]["Id"];
            // A second user, whose ID is read from the JSON reply, is needed so that someone other
            // than the owner books the spot.
            int buyer = (int)JObject.Parse(Ws.RegisterUser("13800000009", 0))["ID"];
            // The booking returns the new order's id, and it makes the service send the owner its
            // booking message.
            return int.Parse(Ws.AddOrderByPark(park, buyer, "13800000009", "12:00", 0, "京B54321", "李四"));
        }

        /// <summary>
        /// Single throws when no message, or more than one, has the title, which keeps the match
        /// exact.
        /// </summary>
        static JObject Message(string list, string title) => JArray.Parse(list).Cast<JObject>().Single(m => (string)m["title"] == title);

        [Fact]
        public void AccountShowsTheServersFiguresAndOpensItsScreens()
        {
            OpenAccount();
            // The screen formats the figures as shown: balance with one decimal and "元", points
            // with one decimal and "分", the last field with two decimals.
            Assert.Equal("0", Text(Resource.Id.txtxinyu));
            Assert.Equal("100.0元", Text(Resource.Id.txtbalance));
            Assert.Equal("50.0分", Text(Resource.Id.txtpoint));
            Assert.Equal("0.00元", Text(Resource.Id.txtredparck));
            // Each button must open its own screen, and Back must return to the account screen
            // before the next tap.
            foreach (var (id, screen) in new[] { (Resource.Id.btnpaylog, typeof(MoneyLogActivity)), (Resource.Id.btntixian, typeof(tixianActivity)),
                (Resource.Id.btnchongzhi, typeof(ChongZhiActivity)), (Resource.Id.btnredpark, typeof(TuiJinInfoActivity)) })
            {
                Device.Tap(id);
                Assert.IsType(screen, Device.TopActivity);
                Device.Back();
                Top<UserZhangHuActivity>();
            }
        }

        [Fact]
        public void PointsLogListsPaymentsAndOpensTheOrder()
        {
            int order = OrderAtLot();
            // Pays the order with 10 points, so the newest money-log entry is this payment.
            Assert.Equal("支付成功！", Ws.Order_Pay(order, Me, MyPhone, "积分", 0, 10, ""));
            var log = (JObject)JArray.Parse(Ws.GetMoneyLogList(Me))[0];
            OpenAccount();
            Device.Tap(Resource.Id.btnpaylog);
            Top<MoneyLogActivity>();
            Assert.Equal("订单支付", Text(Resource.Id.txt_name));
            // The screen shows addtime 8 hours later than the value the service returns, so the
            // expected text adds the same 8 hours.
            Assert.Equal(((DateTime)log["addtime"]).AddHours(8).ToString("yyyy-MM-dd HH:mm"), Text(Resource.Id.txttime));
            // The 10 points paid appear as a negative "分" amount.
            Assert.Equal("-10.0分", Text(Resource.Id.txtborad));
            Assert.Equal("订单号：" + log["order_no"], Text(Resource.Id.txtDetail));
            Device.Tap(Resource.Id.txtDetail);
            Assert.Equal(order, Top<OrderDetailActivity>().Intent.GetIntExtra("orderid", 0));
        }

        [Fact]
        public void WithdrawTakesTheAmount()
        {
            OpenAccount();
            Device.Tap(Resource.Id.btntixian);
            Top<tixianActivity>();
            // The amount field starts with the whole withdrawable balance of 100.
            Assert.Equal("100", Text(Resource.Id.txt_money));
            // Spinner index 1 is the bank that the log later records as pay_type "建设银行".
            Device.Pick(Resource.Id.spinType, 1);
            Device.Type(Resource.Id.txtcard_no, "6217000012345678");
            Device.Type(Resource.Id.txt_uname, "张三");
            Device.Type(Resource.Id.txt_money, "30");
            Device.Tap(Resource.Id.btnchange);
            Assert.Equal("确定信息正确，申请提现？", Device.DialogMessage(Device.Dialogs.Last()));
            Device.Button("确定");
            Assert.Equal("余额提现成功！", LastToast());
            Top<UserZhangHuActivity>();
            // 100 minus the 30 withdrawn leaves 70.
            Assert.Equal("70", Ws.GetTiXianMoney(Me));
            var log = (JObject)JArray.Parse(Ws.GetMoneyLogList(Me))[0];
            Assert.Equal(("余额提现", "建设银行", -30m), ((string)log["type"], (string)log["pay_type"], (decimal)log["allmoney"]));
        }

        [Fact]
        public void WithdrawRefusesEachRuleAndAnEmptyBalance()
        {
            OpenAccount();
            Device.Tap(Resource.Id.btntixian);
            Top<tixianActivity>();
            // Each step types text into a field (0 types nothing), taps submit, and expects the
            // toast; a null toast only fills the field and moves on.
            var steps = new (int, string, string)[]
            {
                (0, "", "请输入收款账户！"),
                (Resource.Id.txtcard_no, "6217000012345678", "请输入收款人姓名！"),
                (Resource.Id.txt_uname, "张三", null),
                (Resource.Id.txt_money, "abc", "提现金额必须为大于0的数字"),
                (Resource.Id.txt_money, "0", "提现金额必须为大于0的数字"),
                (Resource.Id.txt_money, "100.01", "提现金额不能大于账户余额！"),
            };
            // Every failed rule must give its toast and open no confirmation dialog. For example,
            // "100.01" passes the number check but exceeds the balance of 100.
            foreach (var (field, text, toast) in steps)
            {
                if (field != 0) Device.Type(field, text);
                if (toast == null) continue;
                Device.Tap(Resource.Id.btnchange);
                Assert.Equal(toast, LastToast());
                Assert.Empty(Device.Dialogs.OfType<AlertDialog>());
            }
            // Exactly the full balance passes every rule; "取消" then closes only the dialog, and
            // the balance stays 100.
            Device.Type(Resource.Id.txt_money, "100");
            Device.Tap(Resource.Id.btnchange);
            Device.Button("取消");
            Top<tixianActivity>();
            Assert.Equal("100", Ws.GetTiXianMoney(Me));

            // With nothing to withdraw the screen says so and closes.
            Device.Back();
            // Withdrawing all 100 through the service leaves nothing to withdraw.
            Assert.Equal("余额提现成功！", Ws.AddTiXian(Me, MyPhone, "支付宝", "a@b.c", "张三", 100));
            Top<UserZhangHuActivity>();
            Device.Tap(Resource.Id.btntixian);
            // The withdraw screen shows this toast and closes, so the account screen stays on top.
            Assert.Equal("系统余额不足，不能提现！", LastToast());
            Top<UserZhangHuActivity>();
        }

        [Fact]
        public void TopUpSwapsTheMethodAndShowsItsNotice()
        {
            OpenAccount();
            Device.Tap(Resource.Id.btnchongzhi);
            Top<ChongZhiActivity>();
            Device.Tap(Resource.Id.btnpay);
            // With no method chosen, submitting only toasts.
            Assert.Equal("请选择支付方式！", LastToast());
            // Each tap on a method chooses it in place of the other; a tap on the chosen one un-chooses it.
            foreach (var (method, notice) in new[] { (Resource.Id.layout_pay_weixin, "暂不支持微信支付！"), (Resource.Id.layout_pay_zhifubao, "暂不支持支付宝支付！") })
            {
                Device.Tap(method);
                Device.Tap(Resource.Id.btnpay);
                Assert.Equal(notice, Device.DialogMessage(Device.Dialogs.Single()));
                Device.Button("我知道了");
            }
            // Tapping the method already chosen clears it, so the "no method" toast returns and no
            // dialog opens.
            Device.Tap(Resource.Id.layout_pay_zhifubao);
            Device.Tap(Resource.Id.btnpay);
            Assert.Equal("请选择支付方式！", LastToast());
            Assert.Empty(Device.Dialogs);

            // With a method chosen and the amount empty, the amount toast appears instead of the
            // method notice, so the amount is checked first.
            Device.Tap(Resource.Id.layout_pay_weixin);
            Device.Type(Resource.Id.txtpaymoney, "");
            Device.Tap(Resource.Id.btnpay);
            Assert.Equal("请输入充值金额！", LastToast());
            Assert.Empty(Device.Dialogs);
        }

        [Fact]
        public void MessagesOpenMarkReadAndDelete()
        {
            // Leaves two messages for the seed user: the booking message and the cancellation.
            MySpotBooked();
            Assert.Equal("订单取消成功！", Ws.SellerCancelOrder(OrderAtLot()));
            var cancelled = Message(Ws.GetMessageListByUID(Me), "订单已取消");
            OpenUserCenter();
            Device.Tap(Resource.Id.msg);
            var list = Device.Find<ListView>(Resource.Id.listview);
            Assert.Equal(2, list.ChildCount);
            Assert.Equal("订单已取消", list.GetChildAt(0).FindViewById<TextView>(Resource.Id.txt_name).Text);
            // Both messages are unread, so both rows show the mark.
            Assert.All(Enumerable.Range(0, 2), i => Assert.Equal(ViewStates.Visible, list.GetChildAt(i).FindViewById(Resource.Id.txtspots).Visibility));

            Device.Item(Resource.Id.listview, 0);
            Top<MessageInfoActivity>();
            Assert.Equal("订单已取消", Text(Resource.Id.txtMessageTitle));
            Assert.Equal("来自: 王府井停车场", Text(Resource.Id.txtMessageFrom));
            // Like the money log, the message time is shown 8 hours after the service's value,
            // here with seconds.
            Assert.Equal("时间: " + ((DateTime)cancelled["add_time"]).AddHours(8).ToString("yyyy-MM-dd HH:mm:ss"), Text(Resource.Id.txtMessageTime));
            Assert.Equal((string)cancelled["body"], Text(Resource.Id.txtMessageBody));
            // Opening the message marks it read on the server.
            Assert.Equal("已读", (string)Message(Ws.GetMessageListByUID(Me), "订单已取消")["state"]);
            Device.Back();

            // Deleting the unread one leaves the read one, shown without the mark.
            Top<MessageActivity>();
            // Row 1 is the unread booking message; a long press asks to delete it.
            Device.Hold(Resource.Id.listview, 1);
            Assert.Equal("确认删除该消息记录？", Device.DialogMessage(Device.Dialogs.Last()));
            Device.Button("确定");
            Assert.Equal("信息删除成功！", LastToast());
            list = Device.Find<ListView>(Resource.Id.listview);
            Assert.Equal(1, list.ChildCount);
            // The remaining message is read, so its mark is Invisible rather than Visible.
            Assert.Equal(ViewStates.Invisible, list.GetChildAt(0).FindViewById(Resource.Id.txtspots).Visibility);
            // Only the cancellation is left on the server.
            Assert.Equal((int)cancelled["Id"], (int)JArray.Parse(Ws.GetMessageListByUID(Me)).Single()["Id"]);
        }

        [Fact]
        public void MessageServiceNotifiesUnreadMessagesAndOpensThem()
        {
            int booked = MySpotBooked();
            Assert.Equal("订单取消成功！", Ws.SellerCancelOrder(OrderAtLot()));
            // The unread list is fetched before sign-in, so the test knows which notifications to
            // expect and in what order.
            var unread = JArray.Parse(Ws.GetMessageWeiDuByUID(Me));
            SignIn(MyPhone);
            Top<JiShiCheWeiActivity>();
            // Sign-in starts exactly one MessageService1.
            Assert.Single(Device.Services.OfType<MessageService1>());
            // The service polls from its own thread: its results arrive off the main thread.
            for (var until = DateTime.UtcNow.AddSeconds(20); DateTime.UtcNow < until && Device.Notifications.Count < 2;) Thread.Sleep(50);
            string[] shown;
            // The lock guards against the service thread adding to the list while it is read.
            lock (Device.Notifications) shown = Device.Notifications.Select(n => n.Extras.GetString("android.title") + ": " + n.Extras.GetString("android.text")).ToArray();
            // The notifications must match the server's unread messages in the same order.
            Assert.Equal(unread.Select(m => m["title"] + ": " + m["body"]), shown);

            // The first notification opens the message's own screen; the second opens the booked
            // order's detail with both the order and message ids.
            Device.Notify(0);
            var info = Top<MessageInfoActivity>();
            Assert.Equal((string)unread[0]["body"], Text(Resource.Id.txtMessageBody));
            Device.Notify(1);
            var detail = Top<OrderDetail_ParkActivity>();
            Assert.Equal((booked, (int)unread[1]["Id"]), (detail.Intent.GetIntExtra("orderid", 0), detail.Intent.GetIntExtra("messageid", 0)));
            // After both notifications are opened, the server reports no unread messages.
            Assert.Equal("[]", Ws.GetMessageWeiDuByUID(Me));
        }

        [Fact]
        public void EveryStartRegistersPushAndTheMapWithTheManifestKey()
        {
            XNamespace a = "http://schemas.android.com/apk/res/android";
            string key;
            // The API key is read from the embedded manifest so that it is compared with the value
            // the app really ships.
            using (var s = typeof(ParkApplication).Assembly.GetManifestResourceStream("Properties/AndroidManifest.xml"))
                key = (string)XElement.Load(s).Descendants("meta-data").Single(m => (string)m.Attribute(a + "name") == "com.baidu.lbsapi.API_KEY").Attribute(a + "value");
            // Two starts with Reset between them show that the registration happens on every
            // start, not once.
            for (int start = 0; start < 2; start++)
            {
                Device.Reset();
                Launch();
                // Both SDKs must hold the application context, and push must log in by API key
                // with the manifest's key.
                Assert.Same(Application.Context, Com.Baidu.Frontia.FrontiaApplication.Context);
                Assert.Same(Application.Context, Com.Baidu.Mapapi.SDKInitializer.Context);
                Assert.Equal((Com.Baidu.Android.Pushservice.PushConstants.LOGIN_TYPE_API_KEY, key),
                    (Com.Baidu.Android.Pushservice.PushManager.LoginType, Com.Baidu.Android.Pushservice.PushManager.ApiKey));
            }
        }

        [Fact]
        public void AlipayStopsAtSigningWithThePlaceholderKey()
        {
            Launch();
            // Device.Start opens the screen by reflection, so its exception arrives wrapped in
            // TargetInvocationException and is unwrapped below.
            var e = Record.Exception(() => Device.Start("zhifubaoActivity", "orderno=P201501010001", "price=0.01", "orderid=-1"));
            while (e is System.Reflection.TargetInvocationException) e = e.InnerException;
            // The key text in RSA_PRIVATE makes signing throw FormatException, and a frame named
            // Sign in the trace shows where it failed.
            Assert.IsType<FormatException>(e);
            Assert.Equal("YOUR_RSA_PRIVATE_KEY", zhifubaoActivity.RSA_PRIVATE);
            Assert.Contains(new System.Diagnostics.StackTrace(e).GetFrames(), f => f.GetMethod().Name == "Sign");

            // Past that point the pay service's answer reaches the screen's handler: a result not signed by Alipay fails.
            AlixPayService.Result = "resultStatus={9000};memo={};result={out_trade_no=\"P201501010001\"&sign_type=\"DSA\"&sign=\"x\"}";
            try
            {
                // Pay is called directly, past signing; true means the payment was started.
                Assert.True(Top<zhifubaoActivity>().Pay("out_trade_no=\"P201501010001\"", -1));
                // Polls for up to 10 s, running the main loop each time so the handler can post
                // its toast.
                for (var until = DateTime.UtcNow.AddSeconds(10); DateTime.UtcNow < until && LastToast() == null;) { Thread.Sleep(20); Device.RunUntilIdle(); }
                Assert.Equal("支付宝支付失败", LastToast());
            }
            finally { AlixPayService.Result = AlixPayService.Cancelled; }
        }
    }
}
