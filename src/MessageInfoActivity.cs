/*
 * Loads one message by the messid intent extra, which defaults to 0 when absent, and fills the
 * title, sender, time and body from the JSON result. An empty result leaves the fields unchanged.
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
	using Newtonsoft.Json;

	[Activity]
	public class MessageInfoActivity : FrameActivity
	{
		private int messid;
		private TextView txtTitle, txtFrom, txtTime, txtBody;
		protected override void InitializeComponent()
		{
			base.InitializeComponent();
			SetContent(Resource.Layout.MessageInfoView);
			Caption = "通知详情";
			messid = Intent.GetIntExtra("messid", 0);
			txtBody = FindViewById<TextView>(Resource.Id.txtMessageBody);
			txtFrom = FindViewById<TextView>(Resource.Id.txtMessageFrom);
			txtTime = FindViewById<TextView>(Resource.Id.txtMessageTime);
			txtTitle = FindViewById<TextView>(Resource.Id.txtMessageTitle);

			Park.Droid.ParkWebService.ParkWebService pws = new Park.Droid.ParkWebService.ParkWebService();
			Loading.Show();
			pws.GetMessageInfoByIDCompleted += new Park.Droid.ParkWebService.GetMessageInfoByIDCompletedEventHandler(pws_GetMessageInfoByIDCompleted);
			pws.GetMessageInfoByIDAsync(messid);
		}

		private void pws_GetMessageInfoByIDCompleted(object sender, ParkWebService.GetMessageInfoByIDCompletedEventArgs e)
		{
			Loading.Hide();
			if (e.Error != null)
			{
				ShowToast(e.Error.Message);
				return;
			}
			string suc = e.Result;
			if (!string.IsNullOrEmpty(suc))
			{
				MessageModel mess = JsonConvert.DeserializeObject<MessageModel>(suc);
				txtBody.Text = mess.Body;
				txtFrom.Text = "来自: " + mess.Add_User;
				// Add_Time is shifted by eight hours before formatting, e.g. a stored 02:05:00
				// shows as 10:05:00.
				txtTime.Text = "时间: " + mess.Add_Time.Value.AddHours(8).ToString("yyyy-MM-dd HH:mm:ss");
				txtTitle.Text = mess.Title;
			}
		}

	}

}
