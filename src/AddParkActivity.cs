/*
 * Form for offering a parking space for transfer. The user picks a departure day from a
 * three-entry spinner (today and the next two days) and a time from TimePickerDialog. The location
 * client fills the address, then stops after its first fix; OtherAddressActivity can replace the
 * address. txtAddress.Tag carries the chosen LatLng and btnOther.Tag carries the detected city,
 * and Verify and Next read these. Next sends every value, including the day offset, to
 * AddParkConfirmActivity.
 */
using System;


#region Using Directives

using Java.Lang;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Park.Droid;
using Android.Views.InputMethods;
using Android.Text;
using Newtonsoft.Json;
using Android.Net;
using Android.Graphics;
using Java.IO;
using Java.Net;
using Java.Util;
using Java.Text;
using Com.Baidu.Location;
using Com.Baidu.Mapapi.Map;
using Com.Baidu.Mapapi.Model;
#endregion

namespace Park.Droid
{
    [Activity]
    public class AddParkActivity : FrameActivity, IBDLocationListener
    {
        LocationClient locationClient;
        View btnOther;
        EditText txtTime;
        EditText txtAddress;
        EditText txtParking;
        EditText txtAmount;
        EditText txtTransferPrice;
        EditText txtPrice;
        TextView txthoure;
        TextView txtmin;
        TextView txtMonth;

        TextView txtyear;

        /// <summary>
        /// Filled only by OnReceiveLocation; picking another address keeps the values from the last
        /// fix.
        /// </summary>
        string province, area, city;

        Spinner spinDay;
        ArrayAdapter<string> adapday;

        /// <summary>
        /// Static, so the labels are built once when the type is first used, not each time the
        /// screen opens. Each label is the day of the month plus "日". For example, on the 31st the
        /// entries are "31日", "01日", "02日".
        /// </summary>
        static string[] days = new string[] {
            System.DateTime.Now.ToString("dd") +"日",
            System.DateTime.Now.AddDays(1).ToString("dd") +"日",
            System.DateTime.Now.AddDays(2).ToString("dd") +"日",
        };
        /// <summary>
        /// Offset in days (0 to 2) of the selected spinner entry, sent as "AddDay".
        /// </summary>
        int daycount = 0;
        /// <summary>
        /// Requests a fix every 5000 ms with GPS on and baidu lat/lng coordinates. Proxy and VIP
        /// users get an amount fixed at 1 that they cannot edit. Both hour buttons open the same
        /// picker, which is routed to HourChanged. The time frame and txtTime open a picker routed
        /// to TimeChanged.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SetContent(Resource.Layout.AddPark);
            Caption = "转让车位";

            var txtNext = FindViewById<TextView>(Resource.Id.txtheadright);
            txtNext.Text = "下一步";
            txtNext.Click += Next;
            spinDay = FindViewById<Spinner>(Resource.Id.spinDay);
            adapday = new ArrayAdapter<string>(this, Resource.Layout.DayTextView, days);
            adapday.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            this.spinDay.Adapter = adapday;
            spinDay.ItemSelected += spinDay_ItemSelected;

            locationClient = new LocationClient(this)
            {
                LocOption = new LocationClientOption()
                {
                    OpenGps = true,
                    CoorType = "bd09ll",//返回百度经纬度坐标系
                    ScanSpan = 5000,
                    AddrType = "all",
                }
            };
            locationClient.RegisterLocationListener(this);
            locationClient.Start();
            locationClient.RequestLocation();

            var timeframe = FindViewById(Resource.Id.aa);

            timeframe.Click += (sender, e) =>
            {

                DateTime dt = DateTime.Now;
                var dialog = new TimePickerDialog(this, TimeChanged, dt.Hour, dt.Minute, true);

                dialog.Show();



            };
            txtyear = FindViewById<TextView>(Resource.Id.txtyear);
            txtyear.Text = System.DateTime.Now.ToString("yyyy") + "年";

            txtMonth = FindViewById<TextView>(Resource.Id.txtMonth);
            txtMonth.Text = System.DateTime.Now.ToString("MM") + "月    ";
            txthoure = FindViewById<TextView>(Resource.Id.txthoure);
            txtmin = FindViewById<TextView>(Resource.Id.txtmin);
            txtTime = FindViewById<EditText>(Resource.Id.txtTime);
            txtAddress = FindViewById<EditText>(Resource.Id.txtAddress);
            txtParking = FindViewById<EditText>(Resource.Id.txtParking);
            btnOther = FindViewById(Resource.Id.btnOther);


            btnOther.Click += (sender, e) =>
            {
                if (btnOther.Tag == null)
                {
                    this.ShowToast("正在定位，请稍等。");
                    return;
                }
                locationClient.UnRegisterLocationListener(this);
                locationClient.Stop();
                var intent = new Intent(this, typeof(OtherAddressActivity));
                intent.PutExtra("City", btnOther.Tag.ToString());
                StartActivityForResult(intent, 0);
            };
            txtTime.Click += (sender, e) =>
                {
                    DateTime dt = DateTime.Now;
                    var dialog = new TimePickerDialog(this, TimeChanged, dt.Hour, dt.Minute, true);

                    dialog.Show();
                };
            txtAmount = FindViewById<EditText>(Resource.Id.txtAmount);
            txtTransferPrice = FindViewById<EditText>(Resource.Id.txtTransferPrice);
            txtPrice = FindViewById<EditText>(Resource.Id.txtPrice);
            if (Shared.Type == UserType.ProxyUser|| Shared.Type == UserType.VIPUser)
            {
                txtAmount.Text = "1";
                txtAmount.Enabled = false;
            }

            var aaddAmount = FindViewById(Resource.Id.aaddAmount);


            var btnAddHour = FindViewById(Resource.Id.btnAddHour);
            var btnReduceHour = FindViewById(Resource.Id.btnReduceHour);

            btnAddHour.Click += (sender, e) =>
            {

                DateTime dt = DateTime.Now;

                var dialog = new TimePickerDialog(this, HourChanged, dt.Hour, dt.Minute, true);
                dialog.Show();


            };
            btnReduceHour.Click += (sender, e) =>
            {

                DateTime dt = DateTime.Now;

                var dialog = new TimePickerDialog(this, HourChanged, dt.Hour, dt.Minute, true);
                dialog.Show();

            };


        }

        /// <summary>
        /// Compares the selected label with the static days array to set daycount. It also decides
        /// whether the shown month and year move to the next month.
        /// </summary>
        void spinDay_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (adapday.GetItem(e.Position) == days[0])
            {
                daycount = 0;
                txtMonth.Text = System.DateTime.Now.ToString("MM") + "月    ";
                txtyear.Text = System.DateTime.Now.ToString("yyyy") + "年";
                return;
            }
            // If tomorrow is the 1st, both later entries fall in the next month; otherwise only a
            // selected "01日" entry does. For example, on the 30th of a 31-day month, choosing
            // "01日" shows next month while "31日" keeps this month. On Dec 31 the shown year
            // advances as well.
            if (days[1] == "01日" || adapday.GetItem(e.Position) == "01日")
            {
                txtMonth.Text = System.DateTime.Now.AddMonths(1).ToString("MM") + "月    ";
                txtyear.Text = System.DateTime.Now.AddMonths(1).ToString("yyyy") + "年";
            }
            else
            {
                txtMonth.Text = System.DateTime.Now.ToString("MM") + "月    ";
                txtyear.Text = System.DateTime.Now.ToString("yyyy") + "年";
            }
            if (adapday.GetItem(e.Position) == days[1])
            {
                daycount = 1;
            }
            if (adapday.GetItem(e.Position) == days[2])
            {
                daycount = 2;
            }

        }

        /// <summary>
        /// Zero-pads each part, so 9 h 5 min gives "09", "05" and "09:05".
        /// </summary>
        void HourChanged(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            txthoure.Text = string.Format("{0}", e.HourOfDay.ToString().PadLeft(2, '0'));
            txtmin.Text = string.Format("{0}", e.Minute.ToString().PadLeft(2, '0'));
            txtTime.Text = string.Format("{0}:{1}", e.HourOfDay.ToString().PadLeft(2, '0'), e.Minute.ToString().PadLeft(2, '0'));

        }

        /// <summary>
        /// Needed only when the client is still running; a received fix or the btnOther tap has
        /// already stopped it.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (locationClient.IsStarted)
            {
                locationClient.UnRegisterLocationListener(this);
                locationClient.Stop();
            }
        }

        /// <summary>
        /// Request code 0 matches the btnOther launch. The picked address replaces both the text
        /// and the LatLng tag, and a missing coordinate extra becomes 0.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == 0 && resultCode == Result.Ok)
            {
                txtAddress.Text = data.GetStringExtra("Address");
                //地址转坐标
                LatLng latLng = new LatLng(data.GetDoubleExtra("Latitude", 0), data.GetDoubleExtra("Longitude", 0));
                txtAddress.Tag = latLng;
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        //时间
        private void TimeChanged(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            // Unlike HourChanged, updates only txtTime.
            txtTime.Text = string.Format("{0}:{1}", e.HourOfDay.ToString().PadLeft(2, '0'), e.Minute.ToString().PadLeft(2, '0'));
        }

        /// <summary>
        /// Runs only after Verify passes, which guarantees txtAddress.Tag is set. Coordinates come
        /// from that tag, and "Hour" is always sent as 1.
        /// </summary>
        private void Next(object sender, EventArgs e)
        {
            if (!Verify())
                return;
            var intent = new Intent(this, typeof(AddParkConfirmActivity));
            intent.PutExtra("AddDay", this.daycount);
            intent.PutExtra("Date", txtTime.Text);
            intent.PutExtra("Address", txtAddress.Text);
            intent.PutExtra("Parking", txtParking.Text);
            intent.PutExtra("Amount", txtAmount.Text);
            intent.PutExtra("TransferPrice", txtTransferPrice.Text);
            intent.PutExtra("Price", txtPrice.Text);
            intent.PutExtra("Hour", 1);
            intent.PutExtra("province", this.province);
            intent.PutExtra("city", this.city);
            intent.PutExtra("area", this.area);
            LatLng address = txtAddress.Tag as LatLng;
            intent.PutExtra("Latitude", address.Latitude);
            intent.PutExtra("Longitude", address.Longitude);
            this.StartActivity(intent);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. A departure time is compared with now
        /// only when today is selected.
        /// </summary>
        private bool Verify()
        {
            if (string.IsNullOrEmpty(txtTime.Text))
            {
                this.ShowToast("请选择离开时间");
                return false;
            }
            if (daycount==0)
            {
                // Joins today's date with the HH:mm text; at 14:30, choosing "14:30" fails because
                // the time must be strictly later.
                if (DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + txtTime.Text)
                    <= DateTime.Now)
                {
                    this.ShowToast("离开时间必须大于当前时间");
                    return false;
                }
            }

            if (string.IsNullOrEmpty(txtAddress.Text))
            {
                this.ShowToast("请选择您所在的位置");
                return false;
            }
            if (txtAddress.Tag == null)
            {
                this.ShowToast("请选择您所在的位置");
                return false;
            }
            if (string.IsNullOrEmpty(txtAmount.Text))
            {
                this.ShowToast("请输入车位数量");
                return false;
            }
            if (string.IsNullOrEmpty(txtTransferPrice.Text))
            {
                this.ShowToast("请输入转让积分");
                return false;
            }
            // Transfer points must pass SiteCommon.IsNumeric and then lie between 0 and 200
            // inclusive.
            if (!SiteCommon.IsNumeric(this.txtTransferPrice.Text))
            {
                this.ShowToast("转让积分只能为整数！");
                return false;
            }

            if (decimal.Parse(this.txtTransferPrice.Text) < 0)
            {
                this.ShowToast("转让积分不能小于0");
                return false;
            }
            if (decimal.Parse(this.txtTransferPrice.Text) > 200)
            {
                this.ShowToast("转让积分不能高于200积分");
                return false;
            }
            // Price is checked only for being non-empty.
            if (string.IsNullOrEmpty(txtPrice.Text))
            {
                this.ShowToast("请输入停车价格");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Ignores null results. A fix stores the city in btnOther.Tag, which lets the
        /// other-address button proceed. It fills the region fields and address, then stops the
        /// client so later periodic fixes cannot overwrite the fields.
        /// </summary>
        public void OnReceiveLocation(BDLocation location)
        {
            if (location == null)
                return;
            LatLng latLng = new LatLng(location.Latitude, location.Longitude);
            btnOther.Tag = location.City;
            area = location.District;
            province = location.Province;
            city = location.City;
            txtAddress.Tag = latLng;
            txtAddress.Text = location.AddrStr;
            locationClient.Stop();
        }

        public void OnReceivePoi(BDLocation p0)
        {

        }
    }
}
