/*
 * Shows the current user's points log in a list view built in code with a transparent divider and
 * selector. The service result is parsed as a JSON array of User_PayLog. Each row shows the type,
 * the time, and the amount with a points suffix.
 */
namespace Park.Droid
{
	using Android.App;
	using Android.Content;
	using Android.Graphics.Drawables;
	using Android.Runtime;
	using Android.Views;
	using Android.Widget;
	using Android.Content.PM;
	using Com.Baidu.Mapapi.Model;
	using Android.Graphics;
	using Newtonsoft.Json;
	using System.Collections.Generic;

	[Activity]
	public class MoneyLogActivity : FrameActivity
	{
		private ListView listview;
		private Park.Droid.ParkWebService.ParkWebService pws = new Park.Droid.ParkWebService.ParkWebService();
		protected override void InitializeComponent()
		{
			base.InitializeComponent();

			ColorDrawable transparent = new ColorDrawable(Color.Transparent);
			listview = new ListView(this);
			listview.VerticalScrollBarEnabled = false;
			listview.Divider = transparent;
			listview.Selector = transparent;

			SetContent(listview);
			Caption = "积分流水";
			Loading.Show();

			pws.GetMoneyLogListCompleted += new Park.Droid.ParkWebService.GetMoneyLogListCompletedEventHandler(GetMoneyLogListCompleted);
			pws.GetMoneyLogListAsync(Shared.Id);
		}

		private void GetMoneyLogListCompleted(object sender, ParkWebService.GetMoneyLogListCompletedEventArgs e)
		{
			Loading.Hide();
			if (e.Error != null)
			{
				ShowToast(e.Error.Message);
				return;
			}

			List<User_PayLog> list = JsonConvert.DeserializeObject<List<User_PayLog>>(e.Result);
			var adapter = new ListAdapter<User_PayLog>(this, Resource.Layout.PayLogList, list);
			adapter.ItemBound += ItemBound;
			listview.Adapter = adapter;
		}

		private void ItemBound(int position, ViewGroup v, User_PayLog m)
		{
			v.FindViewById<TextView>(Resource.Id.txt_name).Text = m.type;
			// The time is shifted by eight hours, e.g. an addtime of 00:30 shows as 08:30.
			v.FindViewById<TextView>(Resource.Id.txttime).Text = m.addtime.Value.AddHours(8).ToString("yyyy-MM-dd HH:mm");
			v.FindViewById<TextView>(Resource.Id.txtborad).Text = m.allmoney + "分";
			// Only entries with an order number get the detail link, which opens
			// OrderDetailActivity with the entry's order_id as the orderid extra.
			if (!string.IsNullOrEmpty(m.order_no))
			{
				TextView txtDetail = v.FindViewById<TextView>(Resource.Id.txtDetail);
				txtDetail.Text = "订单号：" + m.order_no;
				txtDetail.Tag = m.Id + "";
				txtDetail.Click += (sender, e) =>
				{
					Intent intent = new Intent(this, typeof(OrderDetailActivity));
					intent.PutExtra("orderid", m.order_id);
					this.StartActivity(intent);
				};
			}
		}
	}

}
