/*
 * Shows the current user's historical parking spots. It asks the web service for the list by
 * Shared.Id while the loading dialog is up, deserializes the JSON reply into ParkModel items and
 * binds them to a plain ListView, reusing MyParkingActivity's static row binder.
 */
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Newtonsoft.Json;
using Android.Views;
using Android.Text.Method;
using Android.Util;
using Park.Droid.model;

namespace Park.Droid
{
    [Activity]
	public class FailureParkActivity:FrameActivity
	{
        ListView listview;
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            this.SetContent(listview = new ListView(this) { VerticalScrollBarEnabled = false });
            Caption = "历史车位";

            Loading.Show();
            var api = new ParkWebService.ParkWebService();
            api.GetHistoryParkListCompleted += FailureParkCompleted;
            api.GetHistoryParkListAsync(Shared.Id);


          
        }

        void FailureParkCompleted(object sender, ParkWebService.GetHistoryParkListCompletedEventArgs e)
        {
            // The dialog is hidden before the error check so it closes on failure too.
            Loading.Hide();

            if (e.Error != null)
            {
                ShowToast(e.Error.Message);
                return;
            }

            var list = JsonConvert.DeserializeObject<List<ParkModel>>(e.Result);

            var adapter = new ListAdapter<ParkModel>(this, Resource.Layout.myparkitem, list);
            adapter.ItemBound += ItemBound;
            listview.Adapter = adapter;
        }

        void ItemBound(int position, ViewGroup v, ParkModel m)
        {
            MyParkingActivity.ItemBound(position, v, m);
        }
    }
}
