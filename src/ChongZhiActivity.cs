/*
 * Runs a top-up screen. The amount box starts at 0.01, and two tappable rows act as one toggle
 * whose choice is kept in paytype. The pay button checks both inputs and then shows an information
 * dialog for whichever method is chosen. A separate web-service completion handler turns a
 * returned order number into a launch of zhifubaoActivity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Com.Alipay.Android.App;
using System.Security.Cryptography;
using Org.Json;
using Java.Security.Spec;
using Java.Security;
namespace Park.Droid
{
    [Activity]
    public class ChongZhiActivity : FrameActivity
    { 
        /// <summary>
        /// The clickable rows for the two payment methods; each click handler changes the
        /// background of the matching image views.
        /// </summary>
        Android.Views.View view_pay_zhifubao, view_pay_weixin;
        /// <summary>
        /// Holds the selected method's label, or null before any tap and "" after a deselect;
        /// string.IsNullOrEmpty treats both as "nothing chosen".
        /// </summary>
        string paytype;  
        Button btnpay;
        EditText txtpaymoney;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContent(Resource.Layout.Paylogin);
            Caption = "小P充值";
            btnpay = FindViewById<Button>(Resource.Id.btnpay);
            txtpaymoney = FindViewById<EditText>(Resource.Id.txtpaymoney);
            txtpaymoney.Text = "0.01";
            view_pay_zhifubao = FindViewById<View>(Resource.Id.layout_pay_zhifubao);
            view_pay_weixin = FindViewById<View>(Resource.Id.layout_pay_weixin);
            Android.Views.View zhifubao = FindViewById(Resource.Id.img_pay_zhifubao);
            Android.Views.View weixin = FindViewById(Resource.Id.img_pay_weixin);
            // noselect and select are the unselected and selected backgrounds; both images are
            // always set together, so at most one shows as selected.
            Android.Graphics.Drawables.Drawable noselect = Resources.GetDrawable(Resource.Drawable.sl_nihao);
            Android.Graphics.Drawables.Drawable select = Resources.GetDrawable(Resource.Drawable.sl_hao);

            view_pay_weixin.Click += delegate
            {
                // This acts as a toggle. From null or the other method, a tap selects this row; a
                // second tap on the same row clears both images and sets paytype to "". For
                // example: tap, then tap again, leaves nothing chosen.
                if (paytype != "微信支付")
                {
                    weixin.SetBackgroundDrawable(select);
                    zhifubao.SetBackgroundDrawable(noselect);
                    paytype = "微信支付";
                }
                else
                {
                    weixin.SetBackgroundDrawable(noselect);
                    zhifubao.SetBackgroundDrawable(noselect);
                    paytype = "";
                }
            };
            view_pay_zhifubao.Click += delegate
            {
                if (paytype != "支付宝")
                {
                    weixin.SetBackgroundDrawable(noselect);
                    zhifubao.SetBackgroundDrawable(select);
                    paytype = "支付宝";
                }
                else
                {
                    weixin.SetBackgroundDrawable(noselect);
                    zhifubao.SetBackgroundDrawable(noselect);
                    paytype = "";
                }
            };

            btnpay.Click += delegate
            {
                // Only emptiness is checked; the text is not parsed, so any non-empty input
                // passes.
                var pprice = txtpaymoney.Text;
                if (string.IsNullOrEmpty(pprice))
                {
                    ShowToast("请输入充值金额！");
                    return;
                }

                // The amount is checked before the method, so with both missing only the amount
                // toast appears.
                if (string.IsNullOrEmpty(paytype))
                {
                    ShowToast("请选择支付方式！");
                    return;
                }
                // Neither branch calls a service; each only shows a one-button dialog whose button
                // closes it.
                if (paytype == "支付宝")
                {
                    Android.App.AlertDialog dialog = new Android.App.AlertDialog.Builder(this).SetTitle("提示").SetMessage("暂不支持支付宝支付！")
                           .SetNegativeButton("我知道了", delegate { }).Create();
                    dialog.Show();
                }
                if (paytype == "微信支付")
                {
                    Android.App.AlertDialog dialog = new Android.App.AlertDialog.Builder(this).SetTitle("提示").SetMessage("暂不支持微信支付！")
                            .SetNegativeButton("我知道了", delegate { }).Create();
                    dialog.Show();
                }
            };
        }

        /// <summary>
        /// A non-empty result is taken as the order number. The next screen gets that number, the
        /// constant price 0.01 and an order id of -1.
        /// </summary>
        void pws_AddChongZhiLogCompleted(object sender, Park.Droid.ParkWebService.AddChongZhiLogCompletedEventArgs e)
        {
            // The loading indicator is hidden first, so it closes on both the error and the
            // success path.
            Loading.Hide();
            if (e.Error!=null)
            {
                Toast.MakeText(this, e.Error.Message, ToastLength.Short).Show();
                return;
            }
            var result = e.Result;
            if (!string.IsNullOrEmpty(result))
            {
                var intent = new Intent(this, typeof(zhifubaoActivity));
                intent.PutExtra("orderno", result);
                intent.PutExtra("price", 0.01);
                intent.PutExtra("orderid", -1);
                StartActivity(intent);
            }
        }

    }
}
