/*
 * Shows one order, identified by the "orderid" intent extra, and offers paying, cancelling,
 * confirming the space was found, calling the seller and mediation. InitializeComponent finds the
 * views and requests the order. The order's completion handler fills the fields, records parkid,
 * parkuid, arrivetime, ostate and usertype, and then starts the park and car requests whose
 * handlers fill the rest. Later actions read these fields and the displayed texts (pay state,
 * order state, mediation button text), so they depend on the order reply having arrived. A single
 * web service instance carries every request.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Newtonsoft.Json;
using Park.Droid.ParkWebService;
using Uri = Android.Net.Uri;

namespace Park.Droid
{
    [Activity]
    public class OrderDetailActivity : FrameActivity
    {
        /// <summary>
        /// Mediation dialog, built on the first tap of the mediation button and reused afterwards;
        /// locals with the same name in other methods are separate dialogs.
        /// </summary>
        private AlertDialog alertDialog;
        private ParkWebService.ParkWebService pws = new ParkWebService.ParkWebService();
        /// <summary>
        /// orderid comes from the intent; parkid and parkuid are filled from the order reply and
        /// stay 0 until it arrives.
        /// </summary>
        private int orderid = 0, parkid = 0,parkuid=0;
        private TextView txtordertype,txtorderstate, txtorderno,txtorderaddtime,
            txtpaystate,txtmaiperson,txtmaiphone,txtaddress,txtprice,txtparkingprice,
            txtcarinfo,txtleavetime,txtadddetail;
        Button btncancel,btnpay,btndaohang,btnFinish,btnWeiYue;
        /// <summary>
        /// arrivetime and ostate are kept from the order reply for the leave-time check in
        /// pws_GetParkInfoCompleted.
        /// </summary>
        DateTime arrivetime = new DateTime();
        int ostate = 0;
        /// <summary>
        /// Set to "buyer" or "sell" by the order reply; while it is empty, confirming a cancel
        /// sends no request.
        /// </summary>
        string usertype="";
        private void btncancel_Click(object s,EventArgs e){
            // Checks the displayed state text, which pws_FinisOrderCompleted can also change.
            if (txtorderstate.Text == "交易完成") { ShowToast("交易已完成不能取消订单！"); return; }
            decimal price = 0;
            string newstr = "确定取消订单？";
            if (!string.IsNullOrEmpty(txtprice.Text))
            {
                // The penalty is 20% of the price as a whole number. For example, a price of 13
                // gives 2.6; truncation gives 2, and the fraction 0.6 adds 1, so the penalty is 3.
                // A "￥" sign is stripped if present, and text that is still not a number makes
                // double.Parse throw.
                double tempdec = double.Parse(txtprice.Text.Replace("￥", "")) * 0.2;
                int returnvalue = (int)tempdec / 1;//这里一定要注意啊 无理数无需四舍五入只 需整数位上加一 其他位上全部变为0
                double xiaoshu = tempdec % 1;
                if (xiaoshu > 0)
                    returnvalue = returnvalue + 1;
                price = returnvalue;

            }
            // The penalty appears in the prompt only for paid orders; otherwise the plain
            // confirmation is shown.
            if (txtpaystate.Text == "已支付") { newstr = "您确定取消订单，取消订单将扣除您" + price + "积分的违约金？"; }
            AlertDialog alertDialog = new AlertDialog.Builder(this).SetTitle("提示").SetMessage(newstr)
                          .SetPositiveButton("确定", (ss,evt) =>
                          {
                              // Both checks run, but usertype holds one value, so at most one
                              // cancel request goes out.
                              if (usertype == "buyer")
                              {
                                  Loading.Show();
                                  // The handler is removed before it is attached, so a repeated
                                  // cancel raises this completion once per reply.
                                  pws.BuyerCancelOrderCompleted -= new BuyerCancelOrderCompletedEventHandler(pws_BuyerCancelOrderCompleted);
                                  pws.BuyerCancelOrderCompleted += new BuyerCancelOrderCompletedEventHandler(pws_BuyerCancelOrderCompleted);
                                  pws.BuyerCancelOrderAsync(orderid);
                              }
                              if (usertype == "sell")
                              {
                                  Loading.Show();
                                  pws.SellerCancelOrderCompleted -= new SellerCancelOrderCompletedEventHandler(pws_SellerCancelOrderCompleted);
                                  pws.SellerCancelOrderCompleted += new SellerCancelOrderCompletedEventHandler(pws_SellerCancelOrderCompleted);
                                  pws.SellerCancelOrderAsync(orderid);
                              }
                          })
                          .SetNegativeButton("取消", delegate { })
                          .Create();
            alertDialog.Show();
        }
        /// <summary>
        /// Reads the order id (0 when the extra is absent), binds the views and starts the order
        /// request. The pay, cancel, finish and call handlers wired after it all read fields and
        /// texts that only the reply fills.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            base.SetContent(Resource.Layout.orderdetail);
            base.Caption = "订单详情";
            btnWeiYue = FindViewById<Button>(Resource.Id.btnRight);
            btnWeiYue.Click += new EventHandler(btnRight_Click);
            orderid = Intent.GetIntExtra("orderid",0);

            txtadddetail = FindViewById<TextView>(Resource.Id.txtadddetail);
            txtaddress = FindViewById<TextView>(Resource.Id.txtaddress);
            txtcarinfo = FindViewById<TextView>(Resource.Id.txtcarinfo);
            txtleavetime = FindViewById<TextView>(Resource.Id.txtleavetime);
            txtmaiperson = FindViewById<TextView>(Resource.Id.txtmaiperson);
            txtmaiphone = FindViewById<TextView>(Resource.Id.txtmaiphone);
            txtorderaddtime = FindViewById<TextView>(Resource.Id.txtorderaddtime);
            txtorderno = FindViewById<TextView>(Resource.Id.txtorderno);
            txtorderstate = FindViewById<TextView>(Resource.Id.txtorderstate);
            txtordertype = FindViewById<TextView>(Resource.Id.txtordertype);
            txtparkingprice = FindViewById<TextView>(Resource.Id.txtparkingprice);
            txtpaystate = FindViewById<TextView>(Resource.Id.txtpaystate);
            txtprice = FindViewById<TextView>(Resource.Id.txtprice);
            btncancel = FindViewById<Button>(Resource.Id.btncancel);
            btndaohang = FindViewById<Button>(Resource.Id.btndaohang);
            btnpay = FindViewById<Button>(Resource.Id.btnpay);
            btnFinish = FindViewById<Button>(Resource.Id.btnFinish);
            Loading.Show();
            pws.GetOrderByIDCompleted += new GetOrderByIDCompletedEventHandler(pws_GetOrderByIDCompleted);
            pws.GetOrderByIDAsync(orderid);
            btnpay.Click+=delegate {
                if (txtpaystate.Text == "未支付") { 
                    Finish();
                    Intent intent = new Intent(this, typeof(PayInfoActivity));
                    intent.PutExtra("orderid", orderid);
                    StartActivity(intent);
                }else{
                    ShowToast("订单已支付，无需重复支付！");
                }
            };
            btndaohang.Visibility = ViewStates.Gone;
            btndaohang.Click+=delegate {

            };
            btncancel.Click +=new EventHandler(btncancel_Click);
            btnFinish.Click +=delegate {
                AlertDialog alertDialog = new AlertDialog.Builder(this).SetTitle("提示").SetMessage("您是否确定已找到车位？确定平台将自动把预定积分发放至卖家账户。")
                        .SetPositiveButton("确定", delegate {
                            Loading.Show();
                            pws.FinisOrderCompleted -= new FinisOrderCompletedEventHandler(pws_FinisOrderCompleted);
                            pws.FinisOrderCompleted += new FinisOrderCompletedEventHandler(pws_FinisOrderCompleted);
                            pws.FinisOrderAsync(orderid);
                        })
                        .SetNegativeButton("取消", delegate { })
                        .Create();
                alertDialog.Show();
            };
            txtmaiphone.Click+=delegate {
                Intent intent = new Intent(Intent.ActionCall, Uri.Parse("tel:" + txtmaiphone.Text));
                StartActivity(intent);
            };
            View tm = FindViewById(Resource.Id.tm);
            tm.Click += delegate {
                Intent intent = new Intent(Intent.ActionCall, Uri.Parse("tel:" + txtmaiphone.Text));
                StartActivity(intent);
            };
        }
        /// <summary>
        /// The button text, set from tousustate in the order reply, picks the branch. "违约调解" offers
        /// calling the seller or filing a case, "调解中" and "调解结果" open the existing case, and any
        /// other text does nothing.
        /// </summary>
        void btnRight_Click(object sender, EventArgs e)
        {
            if (btnWeiYue.Text == "违约调解")
            {
                if (alertDialog == null)
                {
                    alertDialog = new AlertDialog.Builder(this).SetTitle("违约调解").SetMessage("是否先联系一下卖方？")
                        .SetNegativeButton("联系卖方", delegate
                        {
                            Intent intent = new Intent(Intent.ActionCall, Uri.Parse("tel:" + txtmaiphone.Text));
                            StartActivity(intent);
                        })
                        .SetPositiveButton("违约调解", delegate
                        {
                            // Filing is refused unless the displayed pay state is "已支付".
                            if (txtpaystate.Text != "已支付") { ShowToast("该笔订单未付款，不符合违约调解情况！"); return; }
                            Intent intent = new Intent(this, typeof(OrderTousuActivity));
                            intent.PutExtra("orderid", orderid);
                            intent.PutExtra("orderno", txtorderno.Text);
                            intent.PutExtra("parkid", parkid);
                            intent.PutExtra("park_add", txtadddetail.Text);
                            intent.PutExtra("touid", parkuid);
                            intent.PutExtra("toumobile", txtmaiphone.Text);
                            StartActivity(intent);
                        })
                         .Create();
                }
                alertDialog.Show();
            }
            else if (btnWeiYue.Text == "调解中" || btnWeiYue.Text == "调解结果")
            {
                Intent intent = new Intent(this, typeof(OrderTousuActivity));
                // The tousuid extra of 1 is the only difference from the filing intent above; the
                // other extras are the same.
                intent.PutExtra("tousuid", 1);
                intent.PutExtra("orderid", orderid);
                intent.PutExtra("orderno", txtorderno.Text);
                intent.PutExtra("parkid", parkid);
                intent.PutExtra("park_add", txtadddetail.Text);
                intent.PutExtra("touid", parkuid);
                intent.PutExtra("toumobile", txtmaiphone.Text);
                StartActivity(intent);
            }
        }
        
        void pws_FinisOrderCompleted(object sender, FinisOrderCompletedEventArgs e)
        { 
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);return;
            }
            // The server message is shown as is. The state text changes to "交易完成" only if the
            // message contains "已完成" and the user presses the button, and after that cancelling is
            // blocked.
            string str = e.Result;
            AlertDialog alertDialog = new AlertDialog.Builder(this).SetTitle("提示").SetMessage(str)
            .SetNegativeButton("我知道了", delegate {
                if (str.IndexOf("已完成") >= 0)
                {
                    txtorderstate.Text = "交易完成";
                } 
            })
            .Create();
            alertDialog.Show();
        }

        void pws_SellerCancelOrderCompleted(object sender, SellerCancelOrderCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message); return;
            }
            string result = e.Result;
            ShowToast(result);
            // Success is recognised only by an exact match of the message; with any other text the
            // page stays open after the toast.
            if (result == "订单取消成功！") { Finish(); StartActivity(typeof(JiShiCheWeiActivity)); }
        }

        void pws_BuyerCancelOrderCompleted(object sender, BuyerCancelOrderCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message); return;
            }
            string result = e.Result;
            ShowToast(result);
            if (result == "订单取消成功！") { Finish(); StartActivity(typeof(JiShiCheWeiActivity)); }
        }
        void pws_GetOrderByIDCompleted(object sender, GetOrderByIDCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);return;
            }
            string result = e.Result;
            // An empty reply leaves every field unset and starts no follow-up requests.
            if (!string.IsNullOrEmpty(result))
            {
                OrderModel model = JsonConvert.DeserializeObject<OrderModel>(result);
                txtadddetail.Text = model.Address_detail;
                txtaddress.Text = model.Address;
                arrivetime = model.arrive_time;
                ostate = model.order_state;
                parkuid = model.park_uid;
                parkid = model.parkid;
                txtmaiperson.Text = model.park_linkperson;
                // The full phone number shows only when pay_state is 1; otherwise it passes
                // through SiteCommon.GetPhoneYinCang. The call actions dial whatever text is
                // shown.
                if (model.pay_state == 1) { txtmaiphone.Text = model.park_userphone; }
                else { txtmaiphone.Text = SiteCommon.GetPhoneYinCang(model.park_userphone); }
                // The creation time is displayed eight hours later than the stored value.
                txtorderaddtime.Text = model.addtime.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss");
                txtorderno.Text = model.orderno;
                string str = "";
                // States outside 0 to 5 leave the label empty.
                switch (model.order_state)//0新增加、1交易创建、2交易完成、3交易异常、4交易取消、5已过期
                {
                    case 0: str = "新增加"; break;
                    case 1: str = "交易创建"; break;
                    case 2: str = "交易完成"; break;
                    case 3: str = "交易异常"; break;
                    case 4: str = "交易取消"; break;
                    case 5: str = "已过期"; break;
                }
                txtorderstate.Text=str;
                txtordertype.Text = model.order_type;
                txtcarinfo.Text = "";
                // A user matching neither id leaves usertype empty; a user matching both ends as
                // "sell" because that check runs last.
                if (Shared.Id == model.add_uid) { usertype = "buyer"; }
                if (Shared.Id == model.park_uid) { usertype = "sell"; }
                pws.GetParkInfoCompleted += new GetParkInfoCompletedEventHandler(pws_GetParkInfoCompleted);
                pws.GetParkInfoAsync(model.parkid);
                // A pay_state other than 0 or 1 leaves the pay text as it was.
                if (model.pay_state == 0) { txtpaystate.Text = "未支付"; }
                if (model.pay_state == 1) { txtpaystate.Text = "已支付"; }
                txtprice.Text = model.price+"";
                // Any tousustate other than "处理中" or "处理完成" gives the filing text.
                if (model.tousustate == "处理中") { btnWeiYue.Text = "调解中"; }
                else if (model.tousustate == "处理完成") { btnWeiYue.Text = "调解结果"; }
                else { btnWeiYue.Text = "违约调解"; }//无 处理中 处理完成
                pws.GetCarInfoCompleted += new GetCarInfoCompletedEventHandler(GetCarInfoCompleted);
                pws.GetCarInfoAsync(model.park_carid);
            }
        }
        /// <summary>
        /// Does not touch Loading; an empty or null result leaves the car text blank, as the order
        /// handler set it.
        /// </summary>
        void GetCarInfoCompleted(object sender, GetCarInfoCompletedEventArgs e)
        {   
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);return;
            }
            string result = e.Result;
            model.CarModel carmodel = string.IsNullOrEmpty(result) ? null : JsonConvert.DeserializeObject<model.CarModel>(result);
            if (carmodel != null)
            {
                txtcarinfo.Text = carmodel.Color+"     "+carmodel.Brand+"    "+carmodel.Plate;
            }
        }
        void pws_GetParkInfoCompleted(object sender, GetParkInfoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);return;
            }
            string result = e.Result;
            if (!string.IsNullOrEmpty(result))
            {
                model.ParkModel parkmodel = JsonConvert.DeserializeObject<model.ParkModel>(result);
                // A space without a leave time leaves the field blank and gets no late-arrival
                // warning.
                if (parkmodel.leavetime != null) { txtleavetime.Text=parkmodel.leavetime.Value.ToString("yyyy-MM-dd HH:mm:ss"); }
                txtparkingprice.Text = parkmodel.parking_price;
                // The warning applies only to new or created orders (state 0 or 1) whose space has
                // a leave time.
                if ((ostate == 0 || ostate == 1) && parkmodel.leavetime != null)//0新增加 1交易创建
                {
                    // The leave time is parsed back from its displayed text, which drops fractions
                    // of a second, and is then compared with arrivetime from the order.
                    DateTime leavetime=DateTime.Parse(txtleavetime.Text);
                    if (arrivetime > leavetime)
                    {
                        AlertDialog alertDialog = new AlertDialog.Builder(this).SetTitle("提示").SetMessage("您的预计到达时间大于车位失效时间，是否联系车位主？")
                        .SetPositiveButton("联系他", delegate
                        {
                            Intent intent = new Intent(Intent.ActionCall, Uri.Parse("tel:" + txtmaiphone.Text));
                            StartActivity(intent);
                        }).SetNegativeButton("取消", delegate { }
                        )
                        .Create();
                        alertDialog.Show();
                    }
                }
            }
        }
        
        /// <summary>
        /// Back closes this page and opens the order list; the key is still passed on to the base
        /// handler.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
            {
                Finish();
                StartActivity(typeof(OrderListActivity));
            }
            return base.OnKeyDown(keyCode, e);
        }
    }
}
