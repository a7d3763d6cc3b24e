/*
 * Collects a vehicle photo from a camera app or the gallery and submits a new car to the park web
 * service, using car details passed in through the launching intent. The picker dialog starts one
 * of two activities for result. OnActivityResult shows the chosen image and records its path in
 * image_src. The confirm button requires that path before it reads the bytes and uploads them. A
 * skip action sends the same request with no photo. Both submissions share AddCarCompleted, which
 * on "success" opens AddParkActivity when Shared.ToPage asks for it and JiShiCheWeiActivity
 * otherwise.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Net = Android.Net;
using IO = System.IO;
using Park.Droid.ParkWebService;
using Newtonsoft.Json;
using Park.Droid.model;

namespace Park.Droid
{
	[Activity]
	public class AddCarConfirmActivity : FrameActivity
	{
		/// <summary>
		/// Reports whether any installed activity can handle an image-capture intent;
		/// MatchDefaultOnly limits the query to activities that accept implicit intents.
		/// </summary>
		public bool IsThereAnAppToTakePictures {
			get {
				var intent = new Intent (MediaStore.ActionImageCapture);
				IList<Android.Content.PM.ResolveInfo> availableActivities = this.PackageManager.QueryIntentActivities (intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
				return availableActivities != null && availableActivities.Count > 0;
			}
		}

		private AlertDialog alertDialog;
		/// <summary>
		/// Target file chosen when the camera option is picked; OnActivityResult tries it before
		/// the URI in the returned data.
		/// </summary>
		private Net.Uri outputUri;

		private Button btnAddcar;
		private ImageView txtPicture;
		/// <summary>
		/// Local path of the selected picture; while it is empty or names a missing file, the
		/// confirm button refuses to submit.
		/// </summary>
		private string image_src;

		protected override void InitializeComponent ()
		{
			base.InitializeComponent ();
			SetContent (Resource.Layout.AddCarSecondView);
			Caption = "车辆认证";

			var btnTakePic = FindViewById (Resource.Id.btnTransfer);
			btnAddcar = FindViewById<Button> (Resource.Id.btnAddcar);
			txtPicture = FindViewById<ImageView> (Resource.Id.txtPicture);
			btnTakePic.Click += TakePicClick;
			btnAddcar.Click += btnAddcar_Click;

			var btnSkip = FindViewById<TextView> (Resource.Id.frame_caption_right);
			btnSkip.Text = "跳过此步";
			btnSkip.Click += (sender, e) => {
				// Car details come from the previous screen as intent extras; defaultcar falls
				// back to 0 when the extra is absent.
				var linkperson = Intent.GetStringExtra ("linkperson");
				var LinceNo = Intent.GetStringExtra ("LinceNo");
				var CarType = Intent.GetStringExtra ("CarType");
				var CarColor = Intent.GetStringExtra ("CarColor");
				int defaultcar = Intent.GetIntExtra ("defaultcar", 0);
				var ws = new ParkWebService.ParkWebService ();
				var mobile = Shared.Mobile;
				// A blank Shared.Mobile is replaced by a fixed number, so the check that follows
				// always passes.
				if (string.IsNullOrEmpty (mobile))
					mobile = "13800000000";
				if (!string.IsNullOrEmpty (mobile)) { 
					Loading.Show ();
					ws.AddCarCompleted += AddCarCompleted;
					// The last argument carries the photo bytes; null sends the car without a
					// picture.
					ws.AddCarAsync (Shared.Id, mobile, CarType, CarColor, LinceNo, defaultcar, linkperson, null);
				}
			};
		}

		private void btnAddcar_Click (object sender, EventArgs e)
		{
			// Both a path and an existing file are required because ReadAllBytes below needs a
			// readable file.
			if (string.IsNullOrEmpty (image_src) || !System.IO.File.Exists (image_src)) {
				ShowToast ("请先拍摄车辆照片！");
				return;
			}
			var linkperson = Intent.GetStringExtra ("linkperson");
			var LinceNo = Intent.GetStringExtra ("LinceNo");
			var CarType = Intent.GetStringExtra ("CarType");
			var CarColor = Intent.GetStringExtra ("CarColor");
			int defaultcar = Intent.GetIntExtra ("defaultcar", 0);
			var ws = new ParkWebService.ParkWebService ();
			var mobile = Shared.Mobile;
			if (string.IsNullOrEmpty (mobile))
				mobile = "13800000000";
			if (!string.IsNullOrEmpty (mobile)) { 
				Loading.Show ();
				ws.AddCarCompleted += AddCarCompleted;
				// The whole image is read into memory synchronously, before the async request
				// starts.
				ws.AddCarAsync (Shared.Id, mobile, CarType, CarColor, LinceNo, defaultcar, linkperson, IO.File.ReadAllBytes (image_src));
			}
		}

		public void AddCarCompleted (object sender, AddCarCompletedEventArgs e)
		{
			// The spinner is hidden before the outcome is checked, so it also disappears on error.
			Loading.Hide ();
			if (e.Error != null) {
				ShowToast (e.Error.Message);
				return;
			}
			// A result other than "success" shows nothing and leaves this screen open.
			if (e.Result == "success") {
				ShowToast ("车辆添加成功！");
				// Keeps a stored user name and fills it from the contact person only when none is
				// stored yet.
				if (string.IsNullOrEmpty (Shared.UName))
					Shared.UName = Intent.GetStringExtra ("linkperson");
				var toPage = Shared.ToPage;
				if (toPage == "AddPark") {
					// ToPage is cleared so the redirect to AddParkActivity happens only once.
					Shared.ToPage = "";
					StartActivity (typeof(AddParkActivity));
					Finish ();
				} else {
					StartActivity (typeof(JiShiCheWeiActivity));
					Finish ();
				}
			}
		}

		private void TakePicClick (object sender, EventArgs e)
		{
			// The dialog is built on the first click and reused on later clicks; OnDestroy
			// dismisses it.
			if (alertDialog == null) {
				alertDialog = new AlertDialog.Builder (this)
					.SetTitle ("上传图片")
					.SetMessage ("请选择上传方式")
					.SetNegativeButton ("拍照", (s, clickArgs) => {
						string timestamp = DateTime.Now.ToString ("yyyyMMddHHmmss");
						outputUri = Net.Uri.FromFile (new Java.IO.File (Android.OS.Environment.GetExternalStoragePublicDirectory (Android.OS.Environment.DirectoryPictures), string.Format ("{0}.jpg", timestamp)));
						var intent = new Intent (MediaStore.ActionImageCapture);
						intent.PutExtra (MediaStore.ExtraOutput, outputUri);
						// Request code 1 marks a camera capture and 2 a gallery pick;
						// OnActivityResult switches on these values.
						StartActivityForResult (intent, 1);
					})
					.SetPositiveButton ("相册", (s, clickArgs) => {
						Intent intent = new Intent ();
						intent.SetType ("image/*");
						intent.SetAction (Intent.ActionGetContent);
						StartActivityForResult (intent, 2);
					})
					.Create ();
			}
			alertDialog.Show ();
		}

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);
			// A cancelled or failed pick leaves the previous image and path untouched.
			if (resultCode != Result.Ok)
				return;
			// The old bitmap is recycled before the view receives a new image, which frees its
			// pixel memory.
			if (txtPicture.Drawable is Android.Graphics.Drawables.BitmapDrawable) {
				var bitmapDrawable = (Android.Graphics.Drawables.BitmapDrawable)txtPicture.Drawable;
				if (!bitmapDrawable.Bitmap.IsRecycled) {
					bitmapDrawable.Bitmap.Recycle ();
				}
			}

			// A camera app writing to ExtraOutput may return no data, so the stored outputUri is
			// tried first.
			Net.Uri uri = outputUri ?? data.Data;
			switch (requestCode) { 
			case 1: 
				txtPicture.SetImageURI (uri);
				// Strips the file scheme prefix from the URI string to get the path stored in
				// image_src.
				image_src = uri.ToString ().Replace ("file:///", "");
				break;
			case 2: 
				// For a gallery pick, the returned URI replaces outputUri when one is present.
				if (data != null && data.Data != null)
					uri = data.Data;
				txtPicture.SetImageURI (uri);
				image_src = uri.ToPath ();
				break;
			}
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			// Dismissing the dialog here keeps its window from outliving the activity.
			if (alertDialog != null) {
				alertDialog.Dismiss ();
				alertDialog = null;
			}
		}
	}
}
