/*
 * Shows one parking spot's details and lets the user book it with a chosen car and arrival time.
 * Startup fetches the user's car list and, depending on the usertype extra, either the park record
 * ("车主") or the depot user record ("管理员"); each reply fills the same text views. The time picker,
 * the nested car picker (returning CarId through OnActivityResult) and the contact field feed
 * btnThis_Click, which adds an order the first time and updates it once orderid is set, then opens
 * PayInfoActivity. carId, json, linkphone and orderid carry state between these asynchronous
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Com.Baidu.Mapapi.Model;
using Com.Baidu.Mapapi.Map;
using Park.Droid.model;


namespace Park.Droid
{
    [Activity]
    public class ParkActivity : FrameActivity
    {
        /// <summary>
        /// 停车场负责人
        /// </summary>
        private TextView txtlinkperson;
        /// <summary>
        /// 联系电话
        /// </summary>
        private TextView txtlinkphone;
        /// <summary>
        /// 开场时段
        /// </summary>
        private TextView txtleavetime;
        /// <summary>
        /// 地址
        /// </summary>
        private TextView txtaddress;
        /// <summary>
        /// 详细信息
        /// </summary>
        private TextView txtaddDetail;
        /// <summary>
        /// 停车价格
        /// </summary>
        private TextView txtprice;
        /// <summary>
        /// 可用车位
        /// </summary>
        private TextView txtparkingprice;
        /// <summary>
        /// 车辆信息
        /// </summary>
        private TextView txtcarinfo;
        /// <summary>
        /// 车位详情
        /// </summary>
        private model.ParkModel parkmodel;
        /// <summary>
        /// 车位ID
        /// </summary>
        private int parkid;
        /// <summary>
        /// 用户类型
        /// </summary>
        private string usertype;
        /// <summary>
        /// 视图位置
        /// </summary>
        private LatLng ZB;
        private TextView txtarrivetime;
        private TextView txtcarno;
        /// <summary>
        /// Editable contact name, prefilled by bindCarInfo and required to be non-empty before
        /// booking.
        /// </summary>
        private EditText txtcarlinkperson;
        private TextView txtfinishcount;
        /// <summary>
        /// Cars parsed from json; null until MyCarsCompleted runs, and read by bindCarInfo.
        /// </summary>
        private List<CarModel> myCars;
        /// <summary>
        /// One service instance serves park info, depot info, car info and every order call; the
        /// car list request uses a separate instance.
        /// </summary>
        private Park.Droid.ParkWebService.ParkWebService parkwebservice = new ParkWebService.ParkWebService();
        /// <summary>
        /// Selected car id; 0 until the car list reply or the picker sets one.
        /// </summary>
        private int carId;
        /// <summary>
        /// Raw car list JSON, kept so the picker gets the same list through an extra without
        /// another request.
        /// </summary>
        private string json;
        /// <summary>
        /// Unmasked contact number used by the call button; the text view shows only a masked form.
        /// </summary>
        private string linkphone;
        /// <summary>
        /// 0 means no order yet; a numeric reply from either add-order call sets it, which switches
        /// later clicks to UpdateOrderAsync.
        /// </summary>
        private int orderid;
        private bool isFirstLocation = true;
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SetContent(Resource.Layout.parkitem);
            Caption = "车位详情";
            parkid = Intent.GetIntExtra("parkid", 0);
            txtaddDetail = this.FindViewById<TextView>(Resource.Id.txtAttentionDetail);
            txtaddress = this.FindViewById<TextView>(Resource.Id.txtaddress);
            txtcarinfo = this.FindViewById<TextView>(Resource.Id.txtcarInfo);
            txtleavetime = this.FindViewById<TextView>(Resource.Id.txtleavetime);
            txtlinkperson = this.FindViewById<TextView>(Resource.Id.txtlinkperson);
            txtlinkphone = this.FindViewById<TextView>(Resource.Id.txtlinkphone);
            txtparkingprice = this.FindViewById<TextView>(Resource.Id.txtparkingprice);
            txtprice = this.FindViewById<TextView>(Resource.Id.txtprice);
            txtarrivetime = this.FindViewById<TextView>(Resource.Id.txtarrivetime);
            txtcarno = this.FindViewById<TextView>(Resource.Id.txtcarno);
            txtcarlinkperson = this.FindViewById<EditText>(Resource.Id.txtcarlinkperson);
            txtfinishcount = this.FindViewById<TextView>(Resource.Id.txtfinishCount);
            txtfinishcount.Text = Shared.reputation + "";

            var btnSelectedCar = FindViewById(Resource.Id.btnSelectedCar);
            btnSelectedCar.Click += (sender, e) =>
                {
                    var intent = new Intent(this, typeof(MyCarListActivity));
                    intent.PutExtra("CarId", carId);
                    intent.PutExtra("Json", json);
                    StartActivityForResult(intent, 0);
                    OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.hold);
                };

            Loading.Show();
            Park.Droid.ParkWebService.ParkWebService carlistservice = new Park.Droid.ParkWebService.ParkWebService();
            carlistservice.GetCarListStrCompleted += MyCarsCompleted;
            carlistservice.GetCarListStrAsync(Shared.Id);
            //取得车位详情
            usertype = Intent.GetStringExtra("usertype");
            if (usertype == "车主")
            {

                Loading.Show();
                parkwebservice.GetParkInfoCompleted += GetParkInfoCompleted;
                parkwebservice.GetParkInfoAsync(parkid);
            }

            else if (usertype == "管理员")
            {
                Loading.Show();
                parkwebservice.GetDepoUserInfoCompleted += parkwebservice_GetDepoUserInfoCompleted;
                parkwebservice.GetDepoUserInfoAsync(parkid);

            }

            var btnLink = FindViewById(Resource.Id.btnThis);
            btnLink.Click += btnThis_Click;

            var btnPhoneCall = this.FindViewById(Resource.Id.btnCarCall);
            btnPhoneCall.Click += (sender, e) =>
                {
                    var uri = Android.Net.Uri.Parse("tel:" + linkphone);
                    var intent = new Intent(Intent.ActionCall, uri);
                    this.StartActivity(intent);
                };

            #region 新车位预约

            //打开时间选择器
            var lledittime = FindViewById(Resource.Id.lledittime);
            lledittime.Click += (sender, e) =>
                {
                    var dt = DateTime.Now;
                    var dialog = new TimePickerDialog(this, TimeChanged, dt.Hour, dt.Minute, true);
                    dialog.Show();
                };
            #endregion
        }

        #region GetDepoUserInfo

        /// <summary>
        /// Fills the views from a depot user record; Loading is hidden only after a non-empty reply
        /// parses into a model.
        /// </summary>
        private void parkwebservice_GetDepoUserInfoCompleted(object sender, Park.Droid.ParkWebService.GetDepoUserInfoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowToast(e.Error.Message, ToastLength.Short);
                return;
            }
            var result = e.Result;
            if (!string.IsNullOrEmpty(result))
            {
                var model = JsonConvert.DeserializeObject<DepotUserModel>(result);
                if (model != null)
                {
                    txtaddress.Text = model.address;
                    txtparkingprice.Text = model.parking_price;
                    // DepotUserModel has no leave time or note, so both views are blanked instead.
                    txtleavetime.Text = "";
                    //费用的单位.
                    txtprice.Text = model.Point + "分";
                    txtlinkperson.Text = model.UserName;
                    linkphone = model.UserPhone;
                    // The display gets the number masked by SiteCommon.GetPhoneYinCang, while
                    // linkphone above keeps it whole for dialing.
                    txtlinkphone.Text = SiteCommon.GetPhoneYinCang(model.UserPhone);
                    txtaddDetail.Text = "";
                    //显示可用车位信息.
                    txtparkingprice.Text = model.parking_price;
                    txtcarinfo.Text = model.park_name;
                    // Relabels the car caption so the car info line reads as the park name in this
                    // mode.
                    FindViewById<TextView>(Resource.Id.txtcartype).Text = "停  车  场：";
                    Loading.Hide();
                }
            }
        }
        #endregion

        /// <summary>
        /// Loading is hidden before the error check, so a failed car list request still clears the
        /// spinner.
        /// </summary>
        private void MyCarsCompleted(object sender, ParkWebService.GetCarListStrCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message, ToastLength.Short);
                return;
            }
            json = e.Result;
            myCars = JsonConvert.DeserializeObject<List<CarModel>>(json);
            // Picks the first car flagged Default, else the first car: for cars [Id 5, Id 9
            // Default] carId becomes 9. An empty list leaves carId unchanged (0 at first) and
            // bindCarInfo finds nothing.
            if (myCars.FirstOrDefault(m => m.Default) != null)
            {
                carId = myCars.FirstOrDefault(m => m.Default).Id;
            }
            else if (myCars.Count > 0)
            {
                carId = myCars[0].Id;
            }
            bindCarInfo();
        }

        private void bindCarInfo()
        {
            // Looks carId up in myCars; a 0 or unknown id matches nothing and leaves the plate and
            // contact views as they were.
            var car = myCars.FirstOrDefault(m => m.Id == carId);
            if (car != null)
            {
                carId = car.Id;
                txtcarno.Text = car.Plate;
                var linkPerson = car.Link_Person;
                if (!string.IsNullOrEmpty(Shared.Gender) && !string.IsNullOrEmpty(linkPerson))
                {
                    // Keeps only the first character of Link_Person and appends "先生" or "女士"
                    // according to Shared.Gender; any other non-empty gender leaves that single
                    // character.
                    linkPerson = linkPerson.Substring(0, 1);

                    if (Shared.Gender == "男")
                    {
                        linkPerson = linkPerson + "先生";
                    }
                    if (Shared.Gender == "女")
                    {
                        linkPerson = linkPerson + "女士";
                    }


                }
                // If Gender or Link_Person is empty, Link_Person is shown unchanged.
                txtcarlinkperson.Text = linkPerson;
            }
        }

        #region 新的车位预约
        private void TimeChanged(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            // Zero-pads both parts, so 9 and 5 become "09:05"; btnThis_Click later parses this
            // text together with today's date.
            txtarrivetime.Text = string.Format("{0}:{1}", e.HourOfDay.ToString().PadLeft(2, '0'), e.Minute.ToString().PadLeft(2, '0'));
        }

        private void btnThis_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtarrivetime.Text))
            {
                ShowToast("请输入预计到达时间！", ToastLength.Short);
                return;
            }

            var dt = DateTime.Now;
            // Joins today's date with the chosen HH:mm, so the arrival is always today. It must be
            // at least a minute from now: at 14:30:20 the limit is 14:31:20, so 14:31 is rejected
            // and 14:32 passes.
            var edt = DateTime.Parse(dt.ToString("yyyy-MM-dd") + " " + txtarrivetime.Text);
            if (edt < DateTime.Now.AddMinutes(1))
            {
                ShowToast("预计到达时间不能小于当前日期！", ToastLength.Short);
                return;
            }

            if (string.IsNullOrEmpty(txtcarlinkperson.Text))
            {
                ShowToast("请输入联系人信息！", ToastLength.Short);
                return;
            }

            // Re-reads parkid from the intent extra before each booking request.
            parkid = Intent.GetIntExtra("parkid", 0);

            // With no order yet, usertype picks the add call; a usertype matching neither value
            // sends nothing and shows no spinner.
            if (orderid == 0)
            {
                if (usertype == "车主")
                {
                    Loading.Show();
                    // Removing before adding keeps exactly one subscription however often the
                    // button is clicked, so one reply opens PayInfoActivity once.
                    parkwebservice.AddOrderByParkCompleted -= AddOrderByParkCompleted;
                    parkwebservice.AddOrderByParkCompleted += AddOrderByParkCompleted;
                    // AddOrderByParkAsync takes the arrival time before carId, while
                    // AddOrderByDepotAsync takes it last; keep each call's own argument order.
                    parkwebservice.AddOrderByParkAsync(parkid, Shared.Id, Shared.Mobile, txtarrivetime.Text,
                        carId,
                        txtcarno.Text, txtcarlinkperson.Text);
                    return;
                }

                if (usertype == "管理员")
                {
                    Loading.Show();
                    parkwebservice.AddOrderByDepotCompleted -= parkwebservice_AddOrderByDepotCompleted;
                    parkwebservice.AddOrderByDepotCompleted += parkwebservice_AddOrderByDepotCompleted;
                    parkwebservice.AddOrderByDepotAsync(parkid, Shared.Id, Shared.Mobile, carId, txtcarno.Text,
                                                        txtcarlinkperson.Text, txtarrivetime.Text);
                }
            }
            else
            {
                Loading.Show();
                parkwebservice.UpdateOrderCompleted -= parkwebservice_UpdateOrderCompleted;
                parkwebservice.UpdateOrderCompleted += parkwebservice_UpdateOrderCompleted;
                // Once an order exists, further clicks change its arrival time, car and contact
                // instead of adding another order.
                parkwebservice.UpdateOrderAsync(orderid, txtarrivetime.Text, carId, txtcarno.Text, txtcarlinkperson.Text);
            }
        }


        private void parkwebservice_AddOrderByDepotCompleted(object sender,
                                                             ParkWebService.AddOrderByDepotCompletedEventArgs e)
        {
            Loading.Hide();
            if(e.Error != null)
            {
                ShowToast(e.Error.Message, ToastLength.Short);
                return;
            }
            var result = e.Result;
            // A numeric reply is taken as the new order id; any other reply gets a fixed failure
            // message, unlike AddOrderByParkCompleted, which shows the reply text.
            if(SiteCommon.IsNumeric(result))
            {
                orderid = int.Parse(result);
                Intent intent = new Intent(this, typeof(PayInfoActivity));
                intent.PutExtra("orderid", orderid);

                this.StartActivity(intent);
                return;
            }
            ShowToast("下订单失败，请稍后重试！", ToastLength.Short);
        }

        void parkwebservice_UpdateOrderCompleted(object sender, ParkWebService.UpdateOrderCompletedEventArgs e)
        {
            Loading.Hide();
            if(e.Error != null)
            {
                ShowToast(e.Error.Message, ToastLength.Short);
                return;
            }
            var result = e.Result;
            // Success is recognised only by this exact reply string; any other text counts as
            // failure.
            if(result == "订单修改成功！")
            {
                ShowToast(result, ToastLength.Short);
                Intent intent = new Intent(this, typeof(PayInfoActivity));
                intent.PutExtra("orderid", orderid);

                this.StartActivity(intent);
                return;
            }
            ShowToast("订单修改失败！", ToastLength.Short);
        }

        private void AddOrderByParkCompleted(object sender,
                                             ParkWebService.AddOrderByParkCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message, ToastLength.Short);
                return;
            }
            var result = e.Result;
            if (SiteCommon.IsNumeric(result))
            {
                orderid = int.Parse(result);
                var intent = new Intent(this, typeof(PayInfoActivity));
                intent.PutExtra("orderid", orderid);
                this.StartActivity(intent);
                return;
            }
            // Non-numeric replies are shown as received, so the service's own message reaches the
            // user.
            ShowToast(result, ToastLength.Short);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Request code 0 is the car picker started from btnSelectedCar; backing out returns a
            // result other than Ok and keeps the current car.
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                // A missing extra gives 0, which bindCarInfo matches to no car.
                carId = data.GetIntExtra("CarId", 0);
                bindCarInfo();
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
        #endregion

        #region GetParkInfo

        private void GetParkInfoCompleted(object sender, Park.Droid.ParkWebService.GetParkInfoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowToast(e.Error.Message, ToastLength.Short);
                return;
            }
            var result = e.Result;
            // An empty reply leaves parkmodel as before (null on first load), and bindParkInfo
            // then skips every update.
            if (!string.IsNullOrEmpty(result))
            {
                parkmodel = JsonConvert.DeserializeObject<model.ParkModel>(result);
            }
            bindParkInfo();
        }
        #endregion

        #region 列表加载

        private void bindParkInfo()
        {

            if (parkmodel != null)
            {
                txtaddress.Text = parkmodel.address;
                txtparkingprice.Text = parkmodel.parking_price;
                if (parkmodel.leavetime != null)
                {

                    // leavetime is nullable; when it is null the view keeps its layout text.
                    txtleavetime.Text = parkmodel.leavetime.Value.ToString("yyyy-MM-dd HH:mm");
                    
                }
                //费用的单位.
                txtprice.Text = ((int) parkmodel.price) + "分";

                txtlinkperson.Text = parkmodel.link_person;
                linkphone = parkmodel.add_mobileno;
                txtlinkphone.Text = SiteCommon.GetPhoneYinCang(parkmodel.add_mobileno);
                txtaddDetail.Text = parkmodel.note;
                //显示可用车位信息.
                txtparkingprice.Text = parkmodel.parking_price;
                // ZB is built from point_X and point_Y through their string forms, so each must
                // format as text that double.Parse reads in the current culture.
                ZB = new LatLng(double.Parse(parkmodel.point_X.ToString()), double.Parse(parkmodel.point_Y.ToString()));
                // The park's car_id is looked up next; GetCarInfoCompleted fills txtcarinfo from
                // that reply.
                parkwebservice.GetCarInfoCompleted += GetCarInfoCompleted;
                parkwebservice.GetCarInfoAsync(parkmodel.car_id);
                Loading.Hide();
            }
        }

        private void GetCarInfoCompleted(object sender, ParkWebService.GetCarInfoCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowToast(e.Error.Message, ToastLength.Short);
                return;
            }
            var result = e.Result;

            // An empty reply yields no model and leaves txtcarinfo unchanged.
            var carmodel = string.IsNullOrEmpty(result) ? null : JsonConvert.DeserializeObject<CarModel>(result);
            if (carmodel != null)
            {
                txtcarinfo.Text = carmodel.Color + "     " + carmodel.Brand;


            }

        }
        #endregion

        #region
        /// <summary>
        /// Car picker opened by btnSelectedCar: it lists the cars from the Json extra, marks the
        /// one matching the CarId extra, and returns the tapped car's id as CarId with Result.Ok.
        /// </summary>
        [Activity]
        private class MyCarListActivity : FrameActivity
        {
            private ListView listview;
            private int carId;

            /// <summary>
            /// Plays hold then zoom_exit when closing, after the opener slid it in from the right.
            /// </summary>
            protected override void FinishAnimation()
            {
                OverridePendingTransition(Resource.Animation.hold, Resource.Animation.zoom_exit);
            }

            /// <summary>
            /// The list is built once from the extra, so it reflects the car list as it stood when
            /// the picker opened.
            /// </summary>
            protected override void InitializeComponent()
            {
                base.InitializeComponent();
                SetContent(listview = new ListView(this));
                Caption = "选择车辆";
                carId = Intent.GetIntExtra("CarId", 0);
                // No car list yet (still loading or its request failed) shows an empty picker.
                var json = Intent.GetStringExtra("Json") ?? "[]";
                var adapter = new ListAdapter<CarModel>(this, Resource.Layout.carlist,
                                                        JsonConvert.DeserializeObject<List<CarModel>>(json));
                adapter.ItemBound += ItemBound;
                listview.Adapter = adapter;
                listview.ItemClick += ItemClick;
            }

            private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                // The tapped position indexes the same adapter, so that car's Id goes back as the
                // CarId read by ParkActivity.OnActivityResult.
                var adapter = listview.Adapter as ListAdapter<CarModel>;
                var intent = new Intent();
                intent.PutExtra("CarId", adapter[e.Position].Id);
                SetResult(Result.Ok, intent);
                // Finish comes before FinishAnimation because OverridePendingTransition applies to
                // the transition just started.
                Finish();
                FinishAnimation();
            }

            private void ItemBound(int position, ViewGroup v, CarModel m)
            {
                // Color and Brand are joined with no separator.
                v.FindViewById<TextView>(Resource.Id.txtCarSeries).Text = m.Color + m.Brand;
                v.FindViewById<TextView>(Resource.Id.txtPlate).Text = m.Plate;
                // Only the row whose car matches the preselected carId shows RIcon.
                v.FindViewById(Resource.Id.RIcon).Visibility = m.Id == carId ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        #endregion
    }
}
