/*
 * Shows or files a complaint about an order. It first asks the web service for an existing
 * complaint on the orderid extra. If one comes back, its details fill the form and the submit
 * button stays disabled; if the reply is empty, the order fields come from the intent extras, the
 * status section is hidden and submitting is enabled. A successful submission closes this screen
 * and opens OrderDetailActivity for the same order.
 */
using Android.Widget;
using Android.Content;
using Android.App;
using Android.Views;

namespace Park.Droid
{
    [Activity]
	public class OrderTousuActivity:FrameActivity
	{
        ParkWebService.ParkWebService pws = new ParkWebService.ParkWebService();
        int orderid, tousuid,parkid,to_uid;
        TextView txtorderno;
        TextView txtadd;
        TextView txtparkmobile;
        EditText txtNote;
        TextView txtstate;
        TextView txtaudittime;
        TextView txtauditresult;
        Button btntousu;

        View viewTousuState;

        /// <summary>
        /// The button starts disabled, so nothing can be submitted before the lookup decides
        /// whether a complaint already exists. An empty note is rejected before any request is
        /// sent.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SetContent(Resource.Layout.OrderTousuView);

            Caption = "订单投诉";


            txtadd = FindViewById<TextView>(Resource.Id.txt_tousu_add);
            txtauditresult = FindViewById<TextView>(Resource.Id.txt_tousu_auditresult);
            txtaudittime = FindViewById<TextView>(Resource.Id.txt_tousu_audittime);
            txtNote = FindViewById<EditText>(Resource.Id.txt_tousu_note);
            txtorderno = FindViewById<TextView>(Resource.Id.txt_tousu_orderno);
            txtparkmobile = FindViewById<TextView>(Resource.Id.txt_tousu_parkmobile);
            txtstate = FindViewById<TextView>(Resource.Id.txt_tousu_state);
            btntousu = FindViewById<Button>(Resource.Id.btn_tousu);
            viewTousuState = FindViewById(Resource.Id.view_tousudetailinfo);



            orderid = Intent.GetIntExtra("orderid", 0);
            tousuid = Intent.GetIntExtra("tousuid", 0);
            parkid = Intent.GetIntExtra("parkid", 0);
            to_uid = Intent.GetIntExtra("touid", 0);

            Loading.Show();
            pws.GetTousuInfoByOrderIDCompleted += pws_GetTousuInfoByOrderIDCompleted;
            pws.GetTousuInfoByOrderIDAsync(orderid);
            viewTousuState.Visibility = Android.Views.ViewStates.Visible;

            btntousu.Enabled = false;
            btntousu.Click += delegate
            {
                if (string.IsNullOrEmpty(txtNote.Text))
                {
                    ShowToast("请输入要投诉的信息！");
                    return;
                }

                Loading.Show();
                pws.AddTouSuCompleted -= pws_AddTouSuCompleted;
                pws.AddTouSuCompleted += pws_AddTouSuCompleted;
                pws.AddTouSuAsync(orderid, txtorderno.Text, parkid, txtadd.Text, to_uid, txtparkmobile.Text, Shared.Id, Shared.Mobile, txtNote.Text);

            };

        }

        void pws_AddTouSuCompleted(object sender, ParkWebService.AddTouSuCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            var result = e.Result;
            ShowToast(result);
            // Only this exact reply text counts as success; other replies just show as a toast and
            // the screen stays open.
            if (result == "投诉成功，请等待工作人员处理！")
            {
                Finish();
                var orderintent = new Intent(this, typeof(OrderDetailActivity));
                orderintent.PutExtra("orderid", orderid);
                StartActivity(orderintent);
            }
        }


        void pws_GetTousuInfoByOrderIDCompleted(object sender, ParkWebService.GetTousuInfoByOrderIDCompletedEventArgs e)
        {
            Loading.Hide();

            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }

            var result = e.Result;

            if (!string.IsNullOrEmpty(result))
            {
                var model = Newtonsoft.Json.JsonConvert.DeserializeObject<TousuModel>(result);
                txtadd.Text = model.park_add;
                txtauditresult.Text = model.result;
                if (model.audit_time != null)
                {
                    txtaudittime.Text = model.audit_time.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                txtNote.Text = model.note;
                txtorderno.Text = model.order_no;
                txtparkmobile.Text = model.to_umobileno;

                txtstate.Text = model.state;
                // The ids from the stored complaint replace the ones read from the intent.
                orderid = model.order_id.Value;
                parkid = model.park_id;
                tousuid = model.to_uid;
            }
            else
            {
                txtadd.Text = Intent.GetStringExtra("park_add");
                txtorderno.Text = Intent.GetStringExtra("orderno");
                txtparkmobile.Text = Intent.GetStringExtra("toumobile");
                viewTousuState.Visibility = Android.Views.ViewStates.Gone;
                btntousu.Enabled = true;
            }
        }
    }
}
