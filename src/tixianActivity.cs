/*
 * Submits a withdrawal request. The withdrawable amount is fetched first and filled into the
 * amount field, and the account type comes from the spinner. Before the service is called, a
 * submission must have the account and payee fields filled, a positive numeric amount no larger
 * than the fetched balance, and a confirmation from the user.
 */
namespace Park.Droid
{
    using System;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Android.Content.PM;
    using Android.Content.Res;
    using System.IO;
    using System.Net.Sockets;

    [Activity]
    public class tixianActivity : FrameActivity
    {
        private Park.Droid.ParkWebService.ParkWebService pws = new Park.Droid.ParkWebService.ParkWebService();
        TextView txtcard_no;
        TextView txt_uname;
        TextView txt_money;
        Spinner spinType;
        private static string[] types = new[] { "支付宝", "建设银行", "农业银行", "工商银行", "招商银行", "光大银行", "中国银行", "交通银行" };
        private ArrayAdapter<string> adaptype;

        /// <summary>
        /// Set by the spinner's ItemSelected and sent as the account type, e.g. position 2 yields
        /// the third entry of types.
        /// </summary>
        string type = "";
        private decimal money;
        /// <summary>
        /// Stays 0 until the fetch succeeds, so before then any positive amount fails the balance
        /// check.
        /// </summary>
        private double mybalance;

        /// <summary>
        /// 初始化界面。
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            SetContent(Resource.Layout.tixianView);
            Caption = "余额提现";

            spinType = FindViewById<Spinner>(Resource.Id.spinType);
            adaptype = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, types);
            adaptype.SetDropDownViewResource(Android.Resource.Layout.SimpleDropDownItem1Line);
            spinType.Adapter = adaptype;
            spinType.ItemSelected += spinType_ItemSelected;


            txtcard_no = FindViewById<TextView>(Resource.Id.txtcard_no);
            txt_uname = FindViewById<TextView>(Resource.Id.txt_uname);
            txt_money = FindViewById<TextView>(Resource.Id.txt_money);

            Loading.Show();
            pws.GetTiXianMoneyCompleted += new Park.Droid.ParkWebService.GetTiXianMoneyCompletedEventHandler(pws_GetTiXianMoneyCompleted);
            pws.GetTiXianMoneyAsync(Shared.Id);

            //确定提交按钮
            View btnchange = FindViewById(Resource.Id.btnchange);
            btnchange.Click += delegate
            {
                if (string.IsNullOrEmpty(txtcard_no.Text))
                {
                    ShowToast("请输入收款账户！");
                    return;
                }
                if (string.IsNullOrEmpty(txt_uname.Text))
                {
                    ShowToast("请输入收款人姓名！");
                    return;
                }
                if (!SiteCommon.IsNumeric(txt_money.Text) || double.Parse(txt_money.Text) <= 0)
                {
                    ShowToast("提现金额必须为大于0的数字");
                    return;
                }
                if (double.Parse(txt_money.Text) > mybalance)
                {
                    ShowToast("提现金额不能大于账户余额！");
                    return;
                }

                AlertDialog dialog = new AlertDialog.Builder(this).SetTitle("提示").SetMessage("确定信息正确，申请提现？")
                .SetPositiveButton("确定", (object send, DialogClickEventArgs even) =>
                {
                    Loading.Show();
                    pws.AddTiXianCompleted -= new Park.Droid.ParkWebService.AddTiXianCompletedEventHandler(pws_AddTiXianCompleted);
                    pws.AddTiXianCompleted += new Park.Droid.ParkWebService.AddTiXianCompletedEventHandler(pws_AddTiXianCompleted);
                    pws.AddTiXianAsync(Shared.Id, Shared.Mobile, type, txtcard_no.Text, txt_uname.Text, decimal.Parse(txt_money.Text));


                }).SetNegativeButton("取消", (object send, DialogClickEventArgs even) =>
                {
                    return;
                }).Create();
                dialog.Show();//显示对话框

            };
        }

        private void spinType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            type = Convert.ToString(adaptype.GetItem(e.Position));
        }

        private void pws_AddTiXianCompleted(object sender, ParkWebService.AddTiXianCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }

            string suc = e.Result;
            ShowToast(suc);
            if (suc == "余额提现成功！")
            {
                Finish();
            }
        }
        /// <summary>
        /// 获取用户可提现金额数据
        /// </summary>
        void pws_GetTiXianMoneyCompleted(object sender, ParkWebService.GetTiXianMoneyCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            string result = e.Result;
            if (SiteCommon.IsNumeric(result))
            {
                mybalance = double.Parse(result);
                // A zero or negative balance closes the screen. A non-numeric result is ignored
                // and leaves mybalance at 0.
                if (mybalance <= 0)
                {
                    ShowToast("系统余额不足，不能提现！");
                    Finish();
                    return;
                }

                txt_money.Text = mybalance + "";
            }
        }
    }

}
