/*
 * Shows one parking order, loaded by the orderid extra, and lets the current user cancel it. All
 * calls share one web service client. The order lookup fills most fields, works out whether the
 * user is the buyer or the seller, and then starts the park-info and car-info lookups, plus a
 * message-state update when a messageid extra is present. The cancel button calls the buyer or
 * seller cancel operation according to that role, and tapping the phone number starts a call.
 */
using System;

using Android.App;
using Android.Widget;
using Android.Text;
using Android.Content;

namespace Park.Droid
{
    [Activity]
	public class OrderDetail_ParkActivity:FrameActivity
	{
        ParkWebService.ParkWebService pws = new ParkWebService.ParkWebService();
        private AlertDialog alertDialog;

        int orderid=0;
        int parkid=0;
        int parkuid=0;

        /// <summary>
        /// Set to "buyer" or "sell" only after the order loads and the user matches one of its ids;
        /// while it is empty, the cancel button does nothing.
        /// </summary>
        string usertype = "";

        TextView txtordertype;
        TextView txtorderstate;
        TextView txtorderno;
        TextView txtorderaddtime;
        TextView txtpaystate;
        TextView txtmaiperson;
        TextView txtmaiphone;
        TextView txtaddress;
        TextView txtprice;
        TextView txtparkingprice;
        TextView txtleavetime;
        TextView txtadddetail;
        Button btncancel;
        TextView txt_od_maicar;


        TextView btnRight;

        /// <summary>
        /// The cancel handler removes its completion handler before adding it again, so repeated
        /// taps leave one subscription and one toast per reply. The phone click dials the text the
        /// field holds, which is the masked form until the order is paid.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            SetContent(Resource.Layout.OrderDetailView_Park);

            Caption = "订单详情";



            btnRight = FindViewById<TextView>(Resource.Id.btnRight);



            orderid = Intent.GetIntExtra("orderid", 0);

            txt_od_maicar = FindViewById<TextView>(Resource.Id.txt_od_maicar);

            txtadddetail = FindViewById<TextView>(Resource.Id.txt_od_adddetail);
            txtaddress = FindViewById<TextView>(Resource.Id.txt_od_add);
            txtleavetime = FindViewById<TextView>(Resource.Id.txt_od_leavetime);
            txtmaiperson = FindViewById<TextView>(Resource.Id.txt_od_maiPerson);
            txtmaiphone = FindViewById<TextView>(Resource.Id.txt_od_maiPhone);
            txtorderaddtime = FindViewById<TextView>(Resource.Id.txt_od_addtime);
            txtorderno = FindViewById<TextView>(Resource.Id.txtOrderno);
            txtorderstate = FindViewById<TextView>(Resource.Id.txt_od_state);
            txtordertype = FindViewById<TextView>(Resource.Id.txt_od_type);
            txtparkingprice = FindViewById<TextView>(Resource.Id.txt_od_parkprice);
            txtpaystate = FindViewById<TextView>(Resource.Id.txt_od_paystate);
            txtprice = FindViewById<TextView>(Resource.Id.txt_od_price);
            btncancel = FindViewById<Button>(Resource.Id.btn_od_cancel);


            Loading.Show();
            pws.GetOrderByIDCompleted += pws_GetOrderByIDCompleted;
            pws.GetOrderByIDAsync(orderid);





            btncancel.Click += delegate
            {
                if (usertype == "buyer")//买方取消订单
                {
                    Loading.Show();
                    pws.BuyerCancelOrderCompleted -= pws_BuyerCancelOrderCompleted;
                    pws.BuyerCancelOrderCompleted += pws_BuyerCancelOrderCompleted;
                    pws.BuyerCancelOrderAsync(orderid);
                }
                if (usertype == "sell")//卖方取消订单
                {
                    Loading.Show();
                    pws.SellerCancelOrderCompleted -= pws_SellerCancelOrderCompleted;
                    pws.SellerCancelOrderCompleted += pws_SellerCancelOrderCompleted;
                    pws.SellerCancelOrderAsync(orderid);
                }
            };

            txtmaiphone.Click += delegate
            {
                Intent intent=new Intent(Intent.ActionCall,Android.Net.Uri.Parse("tel:" + txtmaiphone.Text));
                StartActivity(intent);
            };
        }

        void pws_SellerCancelOrderCompleted(object sender, ParkWebService.SellerCancelOrderCompletedEventArgs e)
        {
            Loading.Hide();

            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }

            var result = e.Result;
            ShowToast(result);


            // Success is recognized only by this exact reply text; any other reply is just shown
            // as a toast and the state label stays as it was.
            if (result == "订单取消成功！")
            {
                txtorderstate.Text = "已取消";
            }

        }

        void pws_BuyerCancelOrderCompleted(object sender, ParkWebService.BuyerCancelOrderCompletedEventArgs e)
        {
            Loading.Hide();

            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }

            var result = e.Result;

            ShowToast(result);


            if (result == "订单取消成功！")
            {
                txtorderstate.Text = "已取消";
            }

        }


        void pws_GetOrderByIDCompleted(object sender, ParkWebService.GetOrderByIDCompletedEventArgs e)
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
                var model = Newtonsoft.Json.JsonConvert.DeserializeObject<OrderModel>(result);

                txtadddetail.Text = model.Address_detail;
                txtaddress.Text = model.Address;
                parkuid = model.park_uid;
                parkid = model.parkid;
                txtmaiperson.Text = model.add_uname;
                // The full number is shown only when pay_state is 1; otherwise the field shows
                // what SiteCommon.GetPhoneYinCang returns.
                if (model.pay_state == 1)
                {
                    txtmaiphone.Text = model.add_mobileno;
                }
                else
                {
                    txtmaiphone.Text = SiteCommon.GetPhoneYinCang(model.add_mobileno);
                }
                // The stored time is shifted by eight hours before formatting, so 02:30 becomes
                // 10:30 on the same day.
                txtorderaddtime.Text = model.addtime.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss");
                txtorderno.Text = model.orderno;
                txt_od_maicar.Text = model.demand_licence;

                string state = "";
                // Codes 0 to 5 map to fixed labels, and any other code leaves the label empty.
                switch (model.order_state)
                {
                    case 0:
                        state = "新增加";
                        break;
                    case 1:
                        state = "交易创建";
                        break;
                    case 2:
                        state = "交易完成";
                        break;
                    case 3:
                        state = "交易异常";
                        break;
                    case 4:
                        state = "交易取消";
                        break;
                    case 5:
                        state = "已过期";
                        break;
                    default:
                        break;
                }
                txtorderstate.Text = state;
                txtordertype.Text = model.order_type;

                if (Shared.Id == model.add_uid)
                {
                    usertype = "buyer";
                }

                // This check runs after the buyer test, so a user matching both ids is treated as
                // the seller.
                if (Shared.Id == model.park_uid)
                {
                    usertype = "sell";
                }



                pws.GetParkInfoCompleted += pws_GetParkInfoCompleted;
                pws.GetParkInfoAsync(model.parkid);


                if (model.pay_state == 0)
                {
                    txtpaystate.Text = "未支付";
                }
                if (model.pay_state == 1)
                {
                    txtpaystate.Text = "已支付";
                }

                txtprice.Text = model.price + "";



                // This request starts only after the order is known, because the car id comes from
                // it. When it returns, the color, brand and plate replace the demand_licence text
                // set above.
                pws.GetCarInfoCompleted += GetCarInfoCompleted;
                pws.GetCarInfoAsync(model.demand_carid);


                var messageid = Intent.GetIntExtra("messageid", 0);
                // The value defaults to 0 when the extra is absent, and then no update is sent.
                if (messageid > 0)
                {
                    pws.UpdateMessageStateCompleted += pws_UpdateMessageStateCompleted;
                    pws.UpdateMessageStateAsync(messageid);
                }





            }

        }

        void pws_UpdateMessageStateCompleted(object sender, ParkWebService.UpdateMessageStateCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
        }

        void GetCarInfoCompleted(object sender, ParkWebService.GetCarInfoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }

            var result = e.Result;

            // An empty reply gives no model, so the text taken from the order stays.
            var model = string.IsNullOrEmpty(result) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<model.CarModel>(result);

            if (model != null)
            {
                txt_od_maicar.Text = model.Color + "     " + model.Brand + "    " + model.Plate;
            }

        }

        void pws_GetParkInfoCompleted(object sender, ParkWebService.GetParkInfoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            var result = e.Result;
            if (!string.IsNullOrEmpty(result))
            {
                var model = Newtonsoft.Json.JsonConvert.DeserializeObject<model.ParkModel>(result);

                // leavetime is nullable; when it is missing, the field keeps its layout text.
                if (model.leavetime != null)
                {
                    txtleavetime.Text = model.leavetime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                txtparkingprice.Text = model.parking_price;
            }

        }
    }
}
