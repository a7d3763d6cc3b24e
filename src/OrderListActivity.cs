/*
 * Shows the current user's present orders in a list, loaded asynchronously from the park web
 * service and bound row by row through a generic list adapter. Setup builds the list and starts
 * the request. The completion handler deserializes the JSON into order models, installs the
 * adapter and wires item taps, which open order details by order id. A header text view opens the
 * history screen, and Back also launches JiShiCheWeiActivity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Newtonsoft.Json;
using Android.Graphics.Drawables;

using Android.Content.PM;
using Android.Net;

namespace Park.Droid
{
    [Activity()]
    public class OrderListActivity : FrameActivity
    {
        private ListView listview;
        /// <summary>
        /// The loading indicator is shown before the request starts and is hidden in the completion
        /// handler on both the success path and the error path.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            ColorDrawable dr = new ColorDrawable(Color.Transparent);
            this.listview = new ListView(this);
            this.listview.VerticalScrollBarEnabled = false;
            this.listview.Divider = dr;
            this.listview.Selector=dr;
            this.SetContent(listview);
            this.Caption = "订单管理";
            var txtOpenHistory = this.FindViewById<TextView>(Resource.Id.txtOpen);
            txtOpenHistory.Text = "历史订单";
            txtOpenHistory.Click += new EventHandler(OpenHistoryOrder);

            this.Loading.Show();
            Park.Droid.ParkWebService.ParkWebService s = new Park.Droid.ParkWebService.ParkWebService();
            s.GetOrderListNowCompleted += new Park.Droid.ParkWebService.GetOrderListNowCompletedEventHandler(GetOrderListNowCompleted);
            s.GetOrderListNowAsync(Shared.Id);
        }

        private void GetOrderListNowCompleted(object sender, Park.Droid.ParkWebService.GetOrderListNowCompletedEventArgs e)
        {
            this.Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            List<OrderModel> controlModelSource = JsonConvert.DeserializeObject<List<OrderModel>>(e.Result);
            ListAdapter<OrderModel> adapter = new ListAdapter<OrderModel>(this, Resource.Layout.OrderListItem, controlModelSource);
            // Item clicks are wired only after an adapter exists, because the click handler reads
            // rows back from it by position.
            adapter.ItemBound += new ListAdapter<OrderModel>.ItemBindHandler(ItemBound);
            this.listview.Adapter = adapter;
            listview.ItemClick += new EventHandler<Android.Widget.AdapterView.ItemClickEventArgs>(listview_ItemClick);
        }

        void listview_ItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            ListAdapter<OrderModel> adapter = this.listview.Adapter as ListAdapter<OrderModel>;
            Intent intent = new Intent(this, typeof(OrderDetailActivity));
            intent.PutExtra("orderid", adapter[e.Position].Id);
            this.StartActivity(intent);
        }
        

       

        private void ItemBound(int position, ViewGroup v, OrderModel m)
        {
            TextView txtphone = v.FindViewById<TextView>(Resource.Id.txtphone);
            // The stored add time is shifted forward by 8 hours before formatting, e.g. 02:30
            // becomes 10:30 on the same day.
            v.FindViewById<TextView>(Resource.Id.txtorderdate).Text = m.addtime.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss");
            v.FindViewById<TextView>(Resource.Id.txtPrice).Text = m.price + "分";
            v.FindViewById<TextView>(Resource.Id.txtPushMoney).Text = (int)m.Push_Money + "分";

            v.FindViewById<TextView>(Resource.Id.txtAddress).Text = m.Address;
            v.FindViewById<TextView>(Resource.Id.txtorderno).Text = m.orderno;
            v.FindViewById(Resource.Id.type).Selected = m.order_type == "即时";

            v.FindViewById<TextView>(Resource.Id.txtlinkperson).Text = m.park_linkperson;
            // The full phone number is shown only when pay_state is 1; any other state shows the
            // value returned by SiteCommon.GetPhoneYinCang instead.
            if (m.pay_state == 1)
            {
                txtphone.Text = m.park_userphone;
            }
            else
            {
                txtphone.Text = SiteCommon.GetPhoneYinCang(m.park_userphone);
            }
            View phone = v.FindViewById(Resource.Id.button1);
            // Both the button and the number text dial txtphone.Text, so the dialed number is
            // whatever the branch above displayed.
            phone.Click += (sender, e) =>
            {
                Intent call = new Intent("android.intent.action.CALL", Android.Net.Uri.Parse("tel:" + txtphone.Text));
                this.StartActivity(call);
            };
            txtphone.Click += (sender, e) =>
            {
                Intent call = new Intent("android.intent.action.CALL", Android.Net.Uri.Parse("tel:" + txtphone.Text));
                this.StartActivity(call);
            };
        }
        private void OpenHistoryOrder(object sender, EventArgs e)
        {
            this.StartActivity(typeof(HistoryOrderActivity));
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Back starts JiShiCheWeiActivity and still passes the key on to the base handler.
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
            {
                StartActivity(typeof(JiShiCheWeiActivity));
            }
            return base.OnKeyDown(keyCode, e);

        }
    }
}
