/*
 * Shows an order's payment screen and pays the order from the account balance through the park web
 * service. On start it reads orderid from the intent and requests the order; GetOrderByIDCompleted
 * fills the labels, asks for the balance and stores the amount to pay. Confirming the pay dialog
 * sends that amount, and Order_PayCompleted reads the reply text to open the order detail screen
 * or explain a low balance.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Newtonsoft.Json;

namespace Park.Droid
{
    [Activity()]
    public class PayInfoActivity : FrameTabActivity
    {
        private Park.Droid.ParkWebService.ParkWebService parkwebservice = new ParkWebService.ParkWebService();

        protected override int TabIndex { get { return -1; } }

        private TextView txt_pay_Location;
        private TextView txt_pay_ordermoney;
        private TextView txt_pay_balance;
        private TextView txt_pay_money;
        private TextView txt_pay_pushmoney;
        private string paytype;
        private Button btnpayinfo;
        private decimal paymoney;
        private decimal paybalance;
        private string orderno;
        private int orderid;
        /// <summary>
        /// Starts as "balance" and is not reassigned in this class, so confirming the dialog takes
        /// the balance-payment branch.
        /// </summary>
        private string paymethod = "balance";

        /// <summary>
        /// The views are looked up before the order request is sent, so they exist when its handler
        /// writes to them. In the confirm handler the payment callback is removed before it is
        /// added, so repeated taps keep a single subscription and one toast per reply.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            SetContent(Resource.Layout.pay);
            this.Caption = "支付订单";
            TextView btnRight = FindViewById<TextView>(Resource.Id.btnRight);
            btnRight.Text = "取消";
            btnRight.Click += delegate
            {
                this.Finish();
            };

            orderid = Intent.GetIntExtra("orderid", 0);
            txt_pay_balance = FindViewById<TextView>(Resource.Id.txt_pay_balance);
            txt_pay_Location = FindViewById<TextView>(Resource.Id.txt_pay_Location);
            txt_pay_money = FindViewById<TextView>(Resource.Id.txt_pay_money);
            txt_pay_ordermoney = FindViewById<TextView>(Resource.Id.txt_pay_ordermoney);
            txt_pay_pushmoney = FindViewById<TextView>(Resource.Id.txt_pay_pushMoney);
            btnpayinfo = FindViewById<Button>(Resource.Id.btnpayinfo);
            Loading.Show();
            parkwebservice.GetOrderByIDCompleted += new ParkWebService.GetOrderByIDCompletedEventHandler(GetOrderByIDCompleted);
            parkwebservice.GetOrderByIDAsync(orderid);

            btnpayinfo.Click += delegate 
            {
                new AlertDialog.Builder(this)
                        .SetTitle("提示")
                        .SetMessage("预订积分将由小P停车暂时代收。在您停好车之后，费用将打至卖家账户。")
                        .SetPositiveButton("确定", delegate 
                        {
                            if (paymethod == "balance")
                            {
                                Loading.Show();
                                parkwebservice.Order_PayCompleted -= new ParkWebService.Order_PayCompletedEventHandler(Order_PayCompleted);
                                parkwebservice.Order_PayCompleted += new ParkWebService.Order_PayCompletedEventHandler(Order_PayCompleted);
                                parkwebservice.Order_PayAsync(orderid, Shared.Id, Shared.Mobile, "余额支付", 0, paybalance, "");
                            }
                            else if (string.IsNullOrEmpty(paytype))
                            {
                                this.ShowToast("请选择支付方式！");
                                string strMessage = "您的账户积分不足，请通过如下方式继续使用\n1)充值\n2)通过“转让车位”赚取佣金\n3)推荐新用户注册";

                                    Android.App.AlertDialog dialog = new Android.App.AlertDialog.Builder(this)
                                    .SetTitle("提示").SetMessage(strMessage)
                                        .SetNegativeButton("我知道了",delegate{})
                                        .Create();
                                    dialog.Show();
                            }
                        })
                        .SetNegativeButton("取消", delegate
                        {
                          
                        })
                        .Create()
                        .Show();
            };
        }

        /// <summary>
        /// The outcome is told apart only by exact comparison of the reply text; any other text is
        /// just shown as a toast.
        /// </summary>
        private void Order_PayCompleted(object sender, ParkWebService.Order_PayCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
            }
            else
            {
                string message = e.Result;
                ShowToast(message);
                if (message == "支付成功！")
                {
                    // Finish runs before OrderDetailActivity starts, so going back from the detail
                    // screen skips this payment page.
                    this.Finish();
                    Intent intent = new Intent(this, typeof(OrderDetailActivity));
                    intent.PutExtra("orderid", orderid);
                    StartActivity(intent);
                }

                if (message == "您的余额不足")
                {
                    string strMessage = "您的账户积分不足，请通过如下方式继续使用\n1)充值\n2)通过“转让车位”赚取积分\n3)推荐新用户注册";

                    Android.App.AlertDialog dialog = new Android.App.AlertDialog.Builder(this)
                    .SetTitle("提示").SetMessage(strMessage)
                        .SetNegativeButton("我知道了", delegate { })
                        .Create();
                    dialog.Show();
                }
            }
        }

        /// <summary>
        /// If deserialization yields null, the labels stay empty and both amounts stay 0.
        /// </summary>
        private void GetOrderByIDCompleted(object sender, Park.Droid.ParkWebService.GetOrderByIDCompletedEventArgs e)
        {
            Loading.Hide();

            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                
            }
            else
            {
                string result = e.Result;
                var item = JsonConvert.DeserializeObject<OrderModel>(result);

                if (item != null)
                {
                    orderno = item.orderno;
                    txt_pay_Location.Text = item.Address;
                    txt_pay_ordermoney.Text = item.price+"分";
                    // The int cast drops any fraction, so a Push_Money of 2.5 shows as "2分".
                    txt_pay_pushmoney.Text = (int)item.Push_Money + "分";

                    // The balance is fetched without blocking the UI and shown when it arrives.
                    parkwebservice.GetUserBalanceCompleted += (s, be) =>
                    {
                        if (be.Error != null)
                        {
                            ShowToast(be.Error.Message);
                            return;
                        }
                        txt_pay_balance.Text = be.Result.ToString();
                    };
                    parkwebservice.GetUserBalanceAsync(Shared.Id);
                    // This unclamped sum is the amount sent with the payment, e.g. a price of 10
                    // and a Push_Money of 2 give 12.
                    paybalance = item.price + item.Push_Money;

                    paymoney =  item.price + item.Push_Money;
                    // paymoney only feeds the label: a negative sum such as -3 shows as 0, and
                    // 12.5 is truncated to 12.
                    if (paymoney < 0)
                    {
                        paymoney = 0;
                    }
                    txt_pay_money.Text = ((int)paymoney).ToString();
                }
            }
        }
    }
}
