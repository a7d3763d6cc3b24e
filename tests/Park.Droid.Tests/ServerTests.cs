/*
 * Exercises the web service's rules on spots, orders, points and referrals through the app's Ws
 * proxy, with no screens involved. Each test registers its own users, whose balance starts at 20
 * points, and drives spots and orders through their states with the helpers. It then checks
 * replies, balances and states. The spot states seen are "0" reopened, "1" claimed, "2" finished
 * and "4" cancelled; orders show state 1 after payment and 4 after cancelling. The helpers take
 * times from the clock, so leave times are relative to when a test runs.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Park.Droid.Tests
{
    /// <summary>
    /// The web service stand-in's rules, called through the app's own proxy on a fresh server.
    /// </summary>
    public class ServerTests : AppTest
    {
        private int User(string mobile) => (int)JObject.Parse(Ws.RegisterUser(mobile, 0))["ID"];

        // A spot of uid leaving in `minutes`, `north` metres north of 39.915,116.404; answers its id.
        private int Spot(int uid, int minutes, decimal price = 10, double north = 0)
        {
            var leave = DateTime.Now.AddMinutes(minutes);
            // north / 111195 turns metres into degrees of latitude, about 111,195 m per degree, so
            // 300 m adds about 0.0027. The day offset is the leave time's date difference: 25
            // minutes after 23:50 is 00:15 with offset 1.
            Assert.Equal("success", Ws.AddPark1(uid, "m" + uid, 0, "京A0000" + uid, price, "王府井", 39.915m + (decimal)(north / 111195), 116.404m,
                leave.ToString("HH:mm"), "", 5, 1, "王先生", (leave.Date - DateTime.Today).Days, "北京市", "北京市", "东城区", "车主", 0));
            return (int)JArray.Parse(Ws.GetParkingParkList(uid))[0]["Id"];
        }

        /// <summary>
        /// The order's time is five minutes from now, kept to the minute.
        /// </summary>
        private int Order(int parkid, int buyer) => int.Parse(Ws.AddOrderByPark(parkid, buyer, "13800000000", DateTime.Now.AddMinutes(5).ToString("HH:mm"), 0, "京B1", "李先生"));

        private string Pay(int orderid, int buyer)
        {
            var o = JObject.Parse(Ws.GetOrderByID(orderid));
            // Returns the reply instead of asserting, so tests can check refusals.
            return Ws.Order_Pay(orderid, buyer, "13800000000", "余额支付", 0, (decimal)o["price"] + (decimal)o["push_Money"], "");
        }

        private string State(int parkid) => (string)JObject.Parse(Ws.GetParkInfo(parkid))["state"];

        [Fact]
        public void ParkList_KeepsOpenSpotsInTheTimeWindowAndRadius()
        {
            int u = User("13800000001");
            int soon = Spot(u, 10), inWindow = Spot(u, 25), near = Spot(u, 25, north: 300), far = Spot(u, 25, north: 1000), late = Spot(u, 40), later = Spot(u, 90);
            // Splits the '@'-separated records, takes each record's first comma field as the id,
            // and sorts the ids for comparison.
            int[] Ids(int beformin, int min, int fanwei) =>
                Ws.GetParkListByTimeAndArea(beformin, min, "39.915,116.404", "北京市", fanwei).Split('@').Select(r => int.Parse(r.Split(',')[0])).OrderBy(i => i).ToArray();

            // Spots leave in 10, 25, 25, 25, 40 and 90 minutes. The window 15–30 keeps the three
            // at 25; the 500 m radius drops the one 1000 m north, while 2000 m keeps it.
            Assert.Equal(new[] { inWindow, near }, Ids(15, 30, 500));
            Assert.Equal(new[] { inWindow, near, far }, Ids(15, 30, 2000));
            // With both times 0 no time filter applies, and every spot but the far one comes back;
            // with 0 and 61 only the spot leaving in 90 minutes remains.
            Assert.Equal(new[] { soon, inWindow, near, late, later }, Ids(0, 0, 500));
            Assert.Equal(new[] { later }, Ids(0, 61, 500));
            // A single match gives id, latitude, longitude and minutes left; the 25 may have
            // dropped to 23 or 24 by the time of this call.
            var rec = Ws.GetParkListByTimeAndArea(15, 30, "39.915,116.404", "北京市", 100).Split(',');
            Assert.Equal(new[] { inWindow.ToString(), "39.915", "116.404" }, rec.Take(3));
            Assert.InRange(int.Parse(rec[3]), 23, 25);   // the leave time is kept to the minute
            Assert.Equal("", Ws.GetParkListByTimeAndArea(0, 0, "", "北京市", 500));
            // Once a spot is claimed by an order, it leaves the list.
            Order(inWindow, User("13800000002"));
            Assert.DoesNotContain(inWindow, Ids(15, 30, 500));
        }

        [Fact]
        public void Paying_TakesThePointsOnce_AndRefusesTooFew()
        {
            int seller = User("13800000001"), buyer = User("13800000002");
            Assert.Equal(20, Ws.GetUserBalance(buyer));
            int o = Order(Spot(seller, 30, price: 10), buyer);
            Assert.Equal("ok", Ws.GetOrderPayState(o, 12));
            // The price 10 plus push money 2 is taken, so 20 − 12 = 8. A second pay is refused and
            // takes nothing.
            Assert.Equal("支付成功！", Pay(o, buyer));
            Assert.Equal(8, Ws.GetUserBalance(buyer));
            var order = JObject.Parse(Ws.GetOrderByID(o));
            Assert.Equal(1, (int)order["pay_state"]);
            Assert.Equal(1, (int)order["state"]);
            Assert.Equal("订单已支付！", Pay(o, buyer));
            Assert.Equal("订单已支付！", Ws.GetOrderPayState(o, 12));
            Assert.Equal(8, Ws.GetUserBalance(buyer));

            int o2 = Order(Spot(seller, 30, price: 7), buyer);
            // The 7-point spot costs more than the 8 left, so payment is refused and the order
            // stays unpaid.
            Assert.Equal("您的余额不足", Pay(o2, buyer));
            Assert.Equal(8, Ws.GetUserBalance(buyer));
            Assert.Equal(0, (int)JObject.Parse(Ws.GetOrderByID(o2))["pay_state"]);
        }

        [Fact]
        public void Cancel_RefundsLessThePenaltyForTheBuyer_AndInFullForTheSeller()
        {
            int seller = User("13800000001"), buyer = User("13800000002");
            int spot = Spot(seller, 30, price: 12), o = Order(spot, buyer);
            Pay(o, buyer);                                  // 12 + 2 paid: 6 left
            Assert.Equal("订单取消成功！", Ws.BuyerCancelOrder(o));
            // The penalty is 20% of 12, 2.4, rounded up to 3. The buyer gets 14 back less 3, and
            // the seller receives the 3, reaching 23; the spot reopens as "0".
            Assert.Equal(6 + 14 - 3, Ws.GetUserBalance(buyer)); // penalty: 20% of 12 rounded up
            Assert.Equal(20 + 3, Ws.GetUserBalance(seller));
            Assert.Equal(4, (int)JObject.Parse(Ws.GetOrderByID(o))["state"]);
            Assert.Equal("0", State(spot));

            // The reopened spot can be ordered again. A seller cancel refunds all 14 (3 + 14 =
            // 17), leaves the seller at 23, cancels the spot and messages the buyer with the order
            // id as page_param.
            int o2 = Order(spot, buyer);
            Pay(o2, buyer);
            Assert.Equal("订单取消成功！", Ws.SellerCancelOrder(o2));
            Assert.Equal(17, Ws.GetUserBalance(buyer));
            Assert.Equal(23, Ws.GetUserBalance(seller));
            Assert.Equal("4", State(spot));
            Assert.Contains(JArray.Parse(Ws.GetMessageListByUID(buyer)), m => (string)m["page_param"] == o2.ToString());

            int o3 = Order(Spot(seller, 30, price: 5), buyer);  // unpaid: nothing moves
            Assert.Equal("订单取消成功！", Ws.BuyerCancelOrder(o3));
            Assert.Equal(17, Ws.GetUserBalance(buyer));

            // Once finished, an order cannot be cancelled by either side.
            int o4 = Order(Spot(seller, 30, price: 1), buyer);
            Pay(o4, buyer);
            Ws.FinisOrder(o4);
            Assert.Equal("交易已完成，不能取消订单！", Ws.BuyerCancelOrder(o4));
            Assert.Equal("交易已完成，不能取消订单！", Ws.SellerCancelOrder(o4));
        }

        [Fact]
        public void Finishing_PaysTheSeller_AndTheThirdMakesTheBuyerVip()
        {
            int seller = User("13800000001"), buyer = User("13800000002");
            for (int i = 1; i <= 3; i++)
            {
                int spot = Spot(seller, 30, price: 2), o = Order(spot, buyer);
                // FinisOrder refuses an unpaid order, and also a second finish of the same order.
                Assert.DoesNotContain("已完成", Ws.FinisOrder(o));      // unpaid
                Pay(o, buyer);
                Assert.Equal("订单已完成，积分已发放至卖家账户。", Ws.FinisOrder(o));
                Assert.DoesNotContain("已完成", Ws.FinisOrder(o));      // twice
                Assert.Equal("2", State(spot));
                // Each finish credits the seller the price of 2, not the push money, giving 20 +
                // 2i after pass i. The buyer's reputation grows by one, and usertype becomes "2"
                // at the third pass.
                Assert.Equal(20 + 2 * i, Ws.GetUserBalance(seller));
                var user = JObject.Parse(Ws.GetUserInfoByID(buyer));
                Assert.Equal(i, (int)user["reputation"]);
                Assert.Equal(i < 3 ? "0" : "2", (string)user["usertype"]);
            }
            Assert.Equal(3, (int)JObject.Parse(Ws.GetUserInfoByID(seller))["reputation"]);
            Assert.Equal(3, JArray.Parse(Ws.GetOrderListHistory(buyer)).Count);
        }

        [Fact]
        public void Spots_ClaimedOnesCannotBeCancelledOrBookedAgain()
        {
            int seller = User("13800000001"), buyer = User("13800000002");
            int claimed = Spot(seller, 30), open = Spot(seller, 30);
            // The seller cannot book their own spot. The first buyer's order claims it, and a
            // third user is then refused.
            Assert.Equal("不能预订自己的车位！", Ws.AddOrderByPark(claimed, seller, "13800000001", "23:59", 0, "京A1", "王先生"));
            Order(claimed, buyer);
            Assert.Equal("1", State(claimed));
            Assert.Equal("车位已被认领！", Ws.AddOrderByPark(claimed, User("13800000003"), "13800000003", "23:59", 0, "京C1", "赵先生"));
            // A claimed spot cannot be cancelled and stays "1"; an open one moves to "4".
            Assert.Equal("车位已经被认领，不能取消车位！", Ws.CanelPark(claimed));
            Assert.Equal("1", State(claimed));
            Assert.Equal("车位取消成功！", Ws.CanelPark(open));
            Assert.Equal("4", State(open));
        }

        [Fact]
        public void Referral_RefusesUnknownSelfAndSecond()
        {
            int referrer = User("13800000001");
            User("13800000002");
            // Credits 10 points to the referrer named by phone on behalf of the user with the
            // given mobile.
            string Refer(string phone, string mobile) => Ws.AddUserPayLog(phone, 10, 0, mobile, "推荐赠送", 0, 0, "系统赠送");
            Assert.Equal("推荐人不存在！", Refer("13899999999", "13800000002"));
            Assert.Equal("不能推荐自己！", Refer("13800000002", "13800000002"));
            // Only a known referrer other than the user succeeds, and the referrer gains 10 (20 →
            // 30). A second referral for the same user is refused without paying again.
            Assert.Equal("success", Refer("13800000001", "13800000002"));
            Assert.Equal(30, Ws.GetUserBalance(referrer));
            Assert.Equal("您已经填写过推荐人！", Refer("13800000001", "13800000002"));
            Assert.Equal(30, Ws.GetUserBalance(referrer));
        }
    }
}
