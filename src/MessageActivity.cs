/*
 * Shows the current user's notification list from the web service. Tapping an item opens its
 * detail screen, and a long press asks whether to delete it. The list load and the delete share
 * one service instance. Their completed handlers are removed before being added, so repeated loads
 * keep a single subscription. A delete the server reports as successful reloads the whole list.
 */
namespace Park.Droid
{
	using System.Collections.Generic;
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

	[Activity]
	public class MessageActivity : FrameActivity
	{
		private ListView listview;

		private Park.Droid.ParkWebService.ParkWebService pws = new Park.Droid.ParkWebService.ParkWebService();

		protected override void InitializeComponent()
		{

			base.InitializeComponent();
			SetContent(Resource.Layout.Messageview);
			Caption = "通知中心";
			listview = FindViewById<ListView>(Resource.Id.listview);
			bindMessageList();
		}

		private void bindMessageList()
		{
			Loading.Show();

			pws.GetMessageListByUIDCompleted -= GetMessageListByUIDCompleted;
			pws.GetMessageListByUIDCompleted += new ParkWebService.GetMessageListByUIDCompletedEventHandler(GetMessageListByUIDCompleted);
			pws.GetMessageListByUIDAsync(Shared.Id);
		}

		private void GetMessageListByUIDCompleted(object sender, ParkWebService.GetMessageListByUIDCompletedEventArgs e)
		{
			Loading.Hide();
			if (e.Error != null)
			{
				ShowToast(e.Error.Message);
				return;
			}

			// Each load builds a new adapter from the JSON array, so the positions used by the
			// click handlers index the data of the adapter currently shown.
			List<MessageModel> list = JsonConvert.DeserializeObject<List<MessageModel>>(e.Result);
			var adapter = new ListAdapter<MessageModel>(this, Resource.Layout.MessageList, list);
			adapter.ItemBound += ItemBound;
			listview.Adapter = adapter;
			listview.ItemClick -= listview_ItemClick;
			listview.ItemLongClick -= listview_ItemLongClick;
			listview.ItemClick += listview_ItemClick;
			listview.ItemLongClick += listview_ItemLongClick;
		}

		private void listview_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
		{
			AlertDialog dialog = new AlertDialog.Builder(this).SetTitle("提示").SetMessage("确认删除该消息记录？")
			.SetPositiveButton("确定", (object send, DialogClickEventArgs even) =>
			{
				var adapter = listview.Adapter as ListAdapter<MessageModel>;
				// e.Position comes from the long press, so the message deleted is the one that was
				// pressed when the dialog opened.
				MessageModel m = adapter.Data[e.Position];
				Loading.Show();

				pws.DeleteMessByIDCompleted -= pws_DeleteMessByIDCompleted;
				pws.DeleteMessByIDCompleted += new ParkWebService.DeleteMessByIDCompletedEventHandler(pws_DeleteMessByIDCompleted);
				pws.DeleteMessByIDAsync(m.Id);

			}).SetNegativeButton("取消", (object send, DialogClickEventArgs even) =>
			{
				return;
			}).Create();
			dialog.Show();//显示对话框
		}
		void pws_DeleteMessByIDCompleted(object sender, ParkWebService.DeleteMessByIDCompletedEventArgs e)
		{
			Loading.Hide();
			if (e.Error != null)
			{
				ShowToast(e.Error.Message);
				return;
			}

			ShowToast(e.Result);
			// Only this exact success text triggers a reload; any other reply is only shown as a
			// toast.
			if (e.Result == "信息删除成功！")
			{
				bindMessageList();
			}

		}
		private void listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			var adapter = listview.Adapter as ListAdapter<MessageModel>;
			var m = adapter.Data[e.Position];
			Intent intent = new Intent(this, typeof(MessageInfoActivity));
			intent.PutExtra("messid", m.Id);
			this.StartActivity(intent);
		}

		private void ItemBound(int position, ViewGroup v, MessageModel m)
		{
			v.FindViewById<TextView>(Resource.Id.txt_name).Text = m.Title;
			TextView txtspots = v.FindViewById<TextView>(Resource.Id.txtspots);
			// Any state other than the unread value hides the dot for that row.
			if (m.State != "未读")
			{
				txtspots.Visibility = ViewStates.Invisible;
			}
		}
	}


}
