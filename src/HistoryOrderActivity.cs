/*
 * Shows a list of past orders fetched from the park web service. Startup picks one of two async
 * queries from the parkid extra and shows the loading indicator. The matching completion handler
 * hides it, deserializes the JSON result into OrderModel items and binds them through ListAdapter.
 * It also attaches a click handler that opens the matching detail screen with the order's Id.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Util;
using Android.Graphics;
using Android.Widget;
using Android.Webkit;
using Newtonsoft.Json;
using Park.Droid.ParkWebService;
using AlertDialog = Android.App.AlertDialog;

namespace Park.Droid
{
    [Activity()]
    public class HistoryOrderActivity : FrameActivity
    {
        ListView listview;

        /// <summary>
        /// A positive parkid lists that park's orders and later opens OrderDetail_ParkActivity;
        /// zero or a missing extra lists the current user's history by Shared.Id and opens
        /// OrderDetailActivity.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            ColorDrawable transparent = new ColorDrawable(Color.Transparent);
            SetContent(listview = new ListView(this)
            {
                VerticalScrollBarEnabled = false,
                Divider = transparent,
                Selector = transparent,
            });
            Caption = "历史订单";
            parkid = Intent.GetIntExtra("parkid", 0);
            var pws = new ParkWebService.ParkWebService();
            if (parkid > 0)
            {
                Loading.Show();
                pws.GetOrderListByParkIDCompleted += new GetOrderListByParkIDCompletedEventHandler(pws_GetOrderListByParkIDCompleted);
                pws.GetOrderListByParkIDAsync(parkid);
            }
            else
            {
                Loading.Show();
                pws.GetOrderListHistoryCompleted += new GetOrderListHistoryCompletedEventHandler(pws_GetOrderListHistoryCompleted);
                pws.GetOrderListHistoryAsync(Shared.Id);
            }
        }
        private void pws_GetOrderListByParkIDCompleted(object sender, GetOrderListByParkIDCompletedEventArgs e)
        {
            Loading.Hide();
            // On a service error only a toast is shown, so the list stays empty and no click
            // handler is attached.
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            var adapter = new ListAdapter<OrderModel>(this, Resource.Layout.OrdersItem, JsonConvert.DeserializeObject<List<OrderModel>>(e.Result));
            adapter.ItemBound += ItemBound;
            listview.Adapter = adapter;
            listview.ItemClick += listview_ParkOrderClick;
        }
        private int parkid;
        private void pws_GetOrderListHistoryCompleted(object sender, GetOrderListHistoryCompletedEventArgs e)
        {
            Loading.Hide();
            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }
            var adapter = new ListAdapter<OrderModel>(this, Resource.Layout.OrdersItem, JsonConvert.DeserializeObject<List<OrderModel>>(e.Result));
            adapter.ItemBound += ItemBound;
            listview.Adapter = adapter;
            listview.ItemClick += listview_ItemClick;
        }

        void listview_ParkOrderClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The click position is used directly as the adapter's data index, since GetItemId and
            // the indexer both work by position.
            var adapter = listview.Adapter as ListAdapter<OrderModel>;
            var intent = new Intent(this, typeof(OrderDetail_ParkActivity));
            intent.PutExtra("orderid", adapter[e.Position].Id);
            StartActivity(intent);
        }
        void listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var adapter = listview.Adapter as ListAdapter<OrderModel>;
            var intent = new Intent(this, typeof(OrderDetailActivity));
            intent.PutExtra("orderid", adapter[e.Position].Id);
            StartActivity(intent);
        }

        private void ItemBound(int position, ViewGroup v, OrderModel m)
        {
            var order = v.FindViewById<TextView>(Resource.Id.tvID);
            var date = v.FindViewById<TextView>(Resource.Id.tvDate);
            // Shifts the stored time forward eight hours before formatting, so 02:30:00 is shown
            // as 10:30:00.
            date.Text = m.addtime.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss");
            var type = v.FindViewById<TextView>(Resource.Id.tvType);
            type.Text = m.order_type;
            var address = v.FindViewById<TextView>(Resource.Id.tvAddress);
            address.Text = m.Address;
            var state = v.FindViewById<TextView>(Resource.Id.tvState);
            var statestr = "";
            // States 0 to 5 each get a label; any other value leaves the state text empty.
            switch (m.order_state)
            {
                case 0:
                    statestr = "新增加";
                    break;
                case 1:
                    statestr = "交易创建";
                    break;
                case 2:
                    statestr = "交易完成";
                    break;
                case 3:
                    statestr = "交易异常";
                    break;
                case 4:
                    statestr = "交易取消";
                    break;
                case 5:
                    statestr = "已过期";
                    break;
            }
            state.Text = statestr;
        }
    }
}
