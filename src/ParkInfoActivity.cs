/*
 * Shows one parking spot's details in two chained requests. GetParkInfo is keyed by the "parkid"
 * extra and fills the spot fields; its car_id then drives GetCarInfo, which fills the vehicle
 * fields. A confirmed cancel calls CanelPark, and if the spot is already claimed the user is
 * offered that spot's order history.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Park.Droid.model;
using Newtonsoft.Json;

namespace Park.Droid
{
    [Activity]
    public class ParkInfoActivity : FrameActivity
    {
        TextView txtPlate, txtColor, txtBrand, txtMobile, txtDate, txtAddress, txtParking, txtAmount, txtTransferPrice,
                txtPrice;
        EditText txtContacts;

        Button btncanel;
        int parkid;
        /// <summary>
        /// pws is a field initializer, so it already exists when this runs. parkid is 0 if the
        /// intent carries no "parkid" extra.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SetContent(Resource.Layout.ParkInfo);
            Caption = "车位详情";
            parkid = Intent.GetIntExtra("parkid",0);
            btncanel = FindViewById<Button>(Resource.Id.btncanel); 
            txtPlate = FindViewById<TextView>(Resource.Id.txtpark_plate); 
            txtColor = FindViewById<TextView>(Resource.Id.txtpark_color);
            txtBrand = FindViewById<TextView>(Resource.Id.txtpark_brand);
            txtContacts = FindViewById<EditText>(Resource.Id.txtpark_contacts);
            txtMobile = FindViewById<TextView>(Resource.Id.txtpark_mobile);
            txtDate = FindViewById<TextView>(Resource.Id.txtinfo_date);
            txtAddress = FindViewById<TextView>(Resource.Id.txtpark_address);
            txtParking = FindViewById<TextView>(Resource.Id.txtpark_parking);
            txtAmount = FindViewById<TextView>(Resource.Id.txtamount);
            txtTransferPrice = FindViewById<TextView>(Resource.Id.txtpark_transfer_price);
            txtPrice = FindViewById<TextView>(Resource.Id.txtpark_price);

            btncanel.Click += (_, __) =>
            {
                Android.App.AlertDialog ad = new Android.App.AlertDialog.Builder(this).SetTitle("提示").SetMessage("您确定取消订单车位？")
                    .SetPositiveButton("确定", delegate
                    {
                        Loading.Show();
                        pws.CanelParkCompleted -= pws_CanelParkCompleted;
                        pws.CanelParkCompleted += new ParkWebService.CanelParkCompletedEventHandler(pws_CanelParkCompleted);
                        pws.CanelParkAsync(parkid);
                    }).SetNegativeButton("取消", delegate { }).Create();
                ad.Show();
            };
            Loading.Show();
            pws.GetParkInfoCompleted += new ParkWebService.GetParkInfoCompletedEventHandler(pws_GetParkInfoCompleted);
            pws.GetParkInfoAsync(parkid);
        }

        /// <summary>
        /// Shows the cancel result; a spot already claimed offers to show its orders instead.
        /// </summary>
        void pws_CanelParkCompleted(object sender, Park.Droid.ParkWebService.CanelParkCompletedEventArgs e)
        {
            // Hidden first, so the indicator closes on both outcomes; the server text is always
            // shown as a toast.
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            var result = e.Result;
            ShowToast(result);
            // Only this exact server string leads to the history offer, which is keyed by the same
            // parkid.
            if(result=="车位已经被认领，不能取消车位！")
            {
                Android.App.AlertDialog ad = new Android.App.AlertDialog.Builder(this).SetTitle("提示").SetMessage("车位已经被认领，是否查看订单信息？")
               .SetPositiveButton("确定", delegate
               {
                   Intent intent = new Intent(this, typeof(HistoryOrderActivity));
                   intent.PutExtra("parkid", parkid);
                   StartActivity(intent);
               }).SetNegativeButton("取消", delegate { }).Create();
                ad.Show();
            }
        }

        ParkWebService.ParkWebService pws = new ParkWebService.ParkWebService();
        

        /// <summary>
        /// Requires leavetime to be non-null, since .Value is read directly. The int cast on price
        /// drops any fraction, so 12.7 becomes "12分". The car request is chained here because
        /// car_id is only known after this parse.
        /// </summary>
        void pws_GetParkInfoCompleted(object sender, Park.Droid.ParkWebService.GetParkInfoCompletedEventArgs e)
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
                var model = JsonConvert.DeserializeObject<ParkModel>(result);
                txtDate.Text = model.leavetime.Value.ToString("yyyy-MM-dd HH:mm");
                txtAddress.Text = model.address;
                txtParking.Text = model.note;
                txtAmount.Text = "1";
                txtTransferPrice.Text = (int)model.price + "分";
                txtPrice.Text = model.parking_price;
                pws.GetCarInfoCompleted += new ParkWebService.GetCarInfoCompletedEventHandler(GetCarInfoCompleted);
                pws.GetCarInfoAsync(model.car_id);
            }
        }

        /// <summary>
        /// No Loading call is needed here; the indicator was already hidden when park info arrived.
        /// A null model leaves the vehicle fields unchanged.
        /// </summary>
        void GetCarInfoCompleted(object sender, Park.Droid.ParkWebService.GetCarInfoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            var result = e.Result;
            var model = JsonConvert.DeserializeObject<CarModel>(result);
            if (model != null)
            {
                txtBrand.Text = model.Brand;
                txtPlate.Text = model.Plate;
                txtContacts.Text = model.Link_Person;
                txtMobile.Text = model.Mobile;
                txtColor.Text = model.Color;
            }
        }
    }
}
