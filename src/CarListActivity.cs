/*
 * Lists the user's cars from the web service, lets each be deleted after a confirmation dialog,
 * and opens AddCarActivity from the title-bar action. A single service instance, pws, serves both
 * requests. The list reply builds rows through ItemBound, and a successful delete runs the list
 * request again so the adapter is rebuilt.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Park.Droid.ParkWebService;
using Newtonsoft.Json;
using Park.Droid.model;

namespace Park.Droid
{
	[Activity]
	public class CarListActivity : FrameActivity
	{
		private ListView listview;
		/// <summary>
		/// Id of the car most recently picked for deletion, set when its delete button is tapped.
		/// </summary>
		private int delid;
		private ParkWebService.ParkWebService pws = new ParkWebService.ParkWebService ();

		protected override void InitializeComponent ()
		{
			base.InitializeComponent ();
			// One transparent drawable hides both the divider lines and the pressed-row highlight.
			ColorDrawable colorDrawable = new ColorDrawable (Android.Graphics.Color.Transparent);
			listview = new ListView (this);
			listview.VerticalScrollBarEnabled = false;
			listview.Divider = colorDrawable;
			listview.Selector = colorDrawable;
			SetContent (listview);
			Caption = "车辆管理";

			var btnAddcar = FindViewById<TextView> (Resource.Id.frame_caption_right);
			btnAddcar.Text = "添加车辆";
			btnAddcar.Click += OpenAddCar;

			Loading.Show ();			
			pws.GetCarListStrCompleted += GetCarListStrCompleted;
			pws.GetCarListStrAsync (Shared.Id);
		}

		private void GetCarListStrCompleted (object sender, GetCarListStrCompletedEventArgs e)
		{
			Loading.Hide ();
			if (e.Error != null) {
				ShowToast (e.Error.Message);
				return;
			}
			// Each reply replaces the adapter wholesale, so refreshing after a delete rebuilds
			// every row.
			var adapter = new ListAdapter<CarModel> (this, Resource.Layout.MyCar, JsonConvert.DeserializeObject<List<CarModel>> (e.Result));
			adapter.ItemBound += ItemBound;
			listview.Adapter = adapter;
		}

		public void handllerNotingButton (object sender, DialogClickEventArgs e)
		{
			var di = sender as AlertDialog;
			var bt = di.GetButton (e.Which);
		}

		private void ItemBound (int position, ViewGroup v, CarModel m)
		{
			v.FindViewById<TextView> (Resource.Id.txtinfo).Text = m.Plate + "   " + m.Color + "    " + m.Brand;
			Button btndel = v.FindViewById<Button> (Resource.Id.btndel);		
			btndel.Click += (sender, e) => {
				// The row's car id is copied into a field that the confirm button reads when it
				// sends the delete.
				delid = m.Id;
				var alertDialog = new AlertDialog.Builder (this)
					.SetTitle ("提示")
					.SetMessage ("确定删除车辆？")
					.SetPositiveButton ("确定", (b, clickArgs) => {
						Loading.Show ();
						// Removing before adding keeps exactly one handler on the shared service,
						// so repeated deletes fire the completion once each.
						pws.DeleteCarByIDCompleted -= DeleteCarByIDCompleted;
						pws.DeleteCarByIDCompleted += DeleteCarByIDCompleted;
					pws.DeleteCarByIDAsync (delid);
					})
					.SetNegativeButton ("取消", (r, s) => {
						Loading.Hide ();
					})
					.Create ();
				alertDialog.Show ();
			};
		}

		private void btndel_Click (object sender, EventArgs e)
		{
			ShowToast (e.ToString ());
		}

		private void DeleteCarByIDCompleted (object sender, DeleteCarByIDCompletedEventArgs e)
		{
			Loading.Hide ();
			if (e.Error != null) {
				ShowToast (e.Error.Message);
				return;
			}
			var result = e.Result;		
			if (result == "success") {
				ShowToast ("车辆信息已删除！");
				// The same remove-then-add pattern keeps a single list handler on pws before the
				// refresh.
				pws.GetCarListStrCompleted -= GetCarListStrCompleted;
				pws.GetCarListStrCompleted += GetCarListStrCompleted;
				pws.GetCarListStrAsync (Shared.Id);
			} else {
				ShowToast ("删除失败！");
			}

		}

		private void OpenAddCar (object sender, EventArgs e)
		{
			StartActivity (typeof(AddCarActivity));
		}
	}
}
