/*
 * Shows the final confirmation for publishing a parking spot. Listing details arrive as intent
 * extras and are displayed, while the user's cars are fetched as JSON from the web service.
 * MyCarsCompleted stores that JSON and picks the default car, or else the first one, and ApplyCar
 * fills the car fields by looking up carId in myCars. Tapping the car row opens the nested
 * MyCarActivity with the same JSON, and its result updates carId and reapplies the car. Confirm
 * checks for a contact name and a selected car, then posts everything through AddPark1Async, and
 * AddParkCompleted reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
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
	public class AddParkConfirmActivity : FrameActivity
	{
		private TextView txtPlate, txtColor, txtBrand, txtMobile, txtDate, txtAddress, txtParking, txtAmount, txtTransferPrice, txtPrice;
		private EditText txtContacts;
		/// <summary>
		/// Filled only when the car list request returns; Confirm guards against it still being
		/// null.
		/// </summary>
		private List<CarModel> myCars;
		/// <summary>
		/// Id of the car shown and submitted; it stays 0 until a car is picked.
		/// </summary>
		private int carId;
		/// <summary>
		/// Raw car list JSON, kept so the picker can build the same list without another request.
		/// </summary>
		private string json;

		/// <summary>
		/// Day count from the previous screen, forwarded unchanged to AddPark1Async.
		/// </summary>
		int AddDay = 0;
		protected override void InitializeComponent ()
		{
			base.InitializeComponent ();

			SetContent (Resource.Layout.AddParkConfirmView);
			Caption = "确认发布";
			var btnConfirm = FindViewById<TextView>(Resource.Id.frame_caption_right);
			btnConfirm.Text = "完成";
			btnConfirm.Click += Confirm;

			var btnMyCar = FindViewById (Resource.Id.lay_mycars);
			btnMyCar.Click += (sender, e) => {
				var intent = new Intent (this, typeof(MyCarActivity));
				intent.PutExtra ("CarId", carId);
				intent.PutExtra ("Json", json);
				// Request code 0 is the one OnActivityResult matches for the picker's answer.
				this.StartActivityForResult (intent, 0);
				OverridePendingTransition (Resource.Animation.zoomin, Resource.Animation.alpha);
			};

			AddDay = Intent.GetIntExtra ("AddDay", 0);
			txtPlate = FindViewById<TextView> (Resource.Id.lay_car_plate);
			txtColor = FindViewById<TextView> (Resource.Id.lay_car_color);
			txtBrand = FindViewById<TextView> (Resource.Id.lay_car_brand);
			txtContacts = FindViewById<EditText> (Resource.Id.lay_car_contacts);
			txtMobile = FindViewById<TextView> (Resource.Id.lay_car_mobile);
			txtDate = FindViewById<TextView> (Resource.Id.lay_date);
			txtAddress = FindViewById<TextView> (Resource.Id.txtaddress);
			txtParking = FindViewById<TextView> (Resource.Id.txtparking);
			txtAmount = FindViewById<TextView> (Resource.Id.lay_amount);
			txtTransferPrice = FindViewById<TextView> (Resource.Id.txtTransferPrice);
			txtPrice = FindViewById<TextView> (Resource.Id.lay_price);
			txtDate.Text = Intent.GetStringExtra ("Date");
			txtAddress.Text = Intent.GetStringExtra ("Address");
			txtParking.Text = Intent.GetStringExtra ("Parking");
			txtAmount.Text = Intent.GetStringExtra ("Amount");
			// Displays the raw TransferPrice extra with a unit suffix; Confirm parses the same
			// string as a decimal.
			txtTransferPrice.Text = Intent.GetStringExtra ("TransferPrice") + "分";
			// Shows the price with a per-hour unit; for example, a Price extra of "5" appears as 5
			// followed by the unit text.
			txtPrice.Text = string.Format ("{0}元/小时", Intent.GetStringExtra ("Price"));

			// The spinner stays up until MyCarsCompleted hides it, on both success and error.
			Loading.Show ();
			var ws = new ParkWebService.ParkWebService ();
			ws.GetCarListStrCompleted += MyCarsCompleted;
			ws.GetCarListStrAsync (Shared.Id);
		}

		protected override void OnActivityResult (int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			if (requestCode == 0 && resultCode == Result.Ok) {
				// A missing extra yields carId 0, which ApplyCar only shows if some car has that
				// id; otherwise the fields keep their values.
				carId = data.GetIntExtra ("CarId", 0);
				ApplyCar ();
			}

			base.OnActivityResult (requestCode, resultCode, data);
		}

		private void MyCarsCompleted (object sender, GetCarListStrCompletedEventArgs e)
		{
			Loading.Hide ();
			if (e.Error != null) {
				ShowToast (e.Error.Message);
				return;
			}
			json = e.Result;

			myCars = JsonConvert.DeserializeObject<List<CarModel>> (json);

			// A car flagged Default wins, then the first in the list; with ids [4, 7] and 7
			// flagged, carId becomes 7, and an empty list leaves carId unchanged.
			if (myCars.FirstOrDefault (m => m.Default) != null) {
				carId = myCars.FirstOrDefault (m => m.Default).Id;
			} else if (myCars.Count > 0) {
				carId = myCars [0].Id;
			}
			ApplyCar ();
		}

		private void ApplyCar ()
		{
			// Looks up by id rather than position, so a picker result works whatever the list
			// order.
			var car = myCars.FirstOrDefault (m => m.Id == carId);
			if (car != null) {
				txtPlate.Text = car.Plate;
				txtColor.Text = car.Color;
				txtBrand.Text = car.Brand;
				txtMobile.Text = car.Mobile;
				string tName = car.Link_Person;
				// With a gender set, the name shrinks to its first character plus a title for 男 or
				// 女; any other gender value leaves only that first character.
				if (!string.IsNullOrEmpty (Shared.Gender)) {
					tName = tName.Substring (0, 1);
					if (Shared.Gender == "男")
						tName += "先生";
					if (Shared.Gender == "女")
						tName += "女士";
				}
				txtContacts.Text = tName;
			}
		}

		private void Confirm (object sender, EventArgs e)
		{
			// Checks the editable field, because the user can change the name after ApplyCar fills
			// it.
			if (string.IsNullOrEmpty (txtContacts.Text)) {
				ShowToast ("请输入联系人");
				return;
			}
			// A null myCars means the car list has not arrived or its request failed.
			var car = myCars == null ? null : myCars.FirstOrDefault (m => m.Id == carId);
			if (car == null) {
				ShowToast ("还未添加车辆，请先添加您的车辆！");
				return;
			}
			Loading.Show ();
			var ws = new ParkWebService.ParkWebService ();
			ws.AddPark1Completed += AddParkCompleted;
			// Prices and hours become decimals; Convert.ToDecimal returns 0 for a null string and
			// throws FormatException for non-numeric text, and missing coordinates default to 0.
			ws.AddPark1Async (Shared.Id, Shared.Mobile, carId, 
				car.Plate,
				Convert.ToDecimal (Intent.GetStringExtra ("TransferPrice")),
			                  Intent.GetStringExtra ("Address"), (decimal)Intent.GetDoubleExtra ("Latitude", 0),
			                  (decimal)Intent.GetDoubleExtra ("Longitude", 0),
			                  Intent.GetStringExtra ("Date"), Intent.GetStringExtra ("Parking"),
			                  Convert.ToDecimal (Intent.GetStringExtra ("Price")),
			                  Convert.ToDecimal (Intent.GetIntExtra ("Hour", 0)),
			                  txtContacts.Text, AddDay,
			                  Intent.GetStringExtra ("province"),
			                  Intent.GetStringExtra("city"),Intent.GetStringExtra("area"),"车主",0);
		}

		private void AddParkCompleted (object sender, AddPark1CompletedEventArgs e)
		{
			Loading.Hide ();
			if (e.Error != null) {
				ShowToast (e.Error.Message);
				return;
			}
			// On success the spot list opens but this activity is not finished, so Back returns
			// here.
			if (e.Result == "success") {
				ShowToast ("车位发布成功！");
				StartActivity (typeof(MyParkingActivity));
			} else { 
				// Any other result is a message from the server, shown as is.
				ShowToast (e.Result);
			}
		}

		[Activity]
		private class MyCarActivity : FrameActivity
		{
			private ListView listview;
			private int carId;

			protected override void InitializeComponent ()
			{
				base.InitializeComponent ();

				SetContent (listview = new ListView (this));
				Caption = "选择车辆";

				carId = Intent.GetIntExtra ("CarId", 0);
				// A missing JSON extra falls back to an empty array, so the list is simply empty.
				string json = Intent.GetStringExtra ("Json") ?? "[]";
				var adapter = new ListAdapter<CarModel> (this, Resource.Layout.MyCarItemView, JsonConvert.DeserializeObject<List<CarModel>> (json));
				adapter.ItemBound += ItemBound;
				listview.Adapter = adapter;
				listview.ItemClick += ItemClick;
			}

			private void ItemClick (object sender, AdapterView.ItemClickEventArgs e)
			{
				var adapter = listview.Adapter as ListAdapter<CarModel>;
				var intent = new Intent ();
				// Returns the id under the same CarId key that the caller's OnActivityResult
				// reads.
				intent.PutExtra ("CarId", adapter[e.Position].Id);
				SetResult (Result.Ok, intent);
				Finish ();
				// The overridden FinishAnimation plays the exit transition that mirrors the
				// zoom-in used when the picker opened.
				FinishAnimation ();
			}

			private void ItemBound (int position, ViewGroup v, CarModel m)
			{
				v.FindViewById<TextView> (Resource.Id.item_car_brand).Text = m.Color + m.Brand;
				v.FindViewById<TextView> (Resource.Id.item_car_plate).Text = m.Plate;
				// The check mark is visible only on the row whose id matches the car passed in.
				v.FindViewById (Resource.Id.item_checked).Visibility = m.Id == carId ? ViewStates.Visible : ViewStates.Gone;
			}

			protected override void FinishAnimation ()
			{
				OverridePendingTransition (Resource.Animation.alpha, Resource.Animation.zoomout);
			}
		}
	}
}
