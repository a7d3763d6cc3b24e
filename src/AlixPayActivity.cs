/*
 * Runs a payment through the payment SDK. It first ensures the helper package is installed: a
 * bundled APK is copied to external storage, an update is checked on a background thread, and the
 * installer is launched. It then builds a quoted key="value" order string from static settings and
 * the "orderno" and "price" extras, signs it with RSA, and calls dopay. dopay pays at once unless
 * an order id above 0 requires the server to confirm the pay state first. MyHandler receives the
 * SDK result and opens the next screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using System.IO;
using Android.Content.PM;
using System.Security;

using Com.Alipay.Android.App;

namespace Park.Droid
{
	[Activity(Label = "zhifubaoActivity")]
	public class zhifubaoActivity : FrameActivity
	{
		/// <summary>
		/// Read from the "orderid" extra in dopay; above 0 means paying an existing order.
		/// </summary>
		private int orderid;
		/// <summary>
		/// Full signed order string, built in CheckAndInstallPackage before dopay and reused by the
		/// web-service callback.
		/// </summary>
		public string sinfo;
		/**
		 * 需要认真检查。用户必须使用自己的partner和seller
		 */
		public static string PARTNER = "YOUR_PARTNER_ID";
		public static string SELLER = "seller@mail.example";
		public static string RSA_PRIVATE = "YOUR_RSA_PRIVATE_KEY";
		public static string RSA_ALIPAY_PUBLIC = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCnxj/9qwVfgoUh/y2W89L6BkRAFljhNhgPdyPuBV64bfQNN1PjbCzkIM6qRdKBoLPXmKKMiFYnkd6rAoprih3/PrQEB/VsW8OoM8fxn67UDYuyBTqA23MML9q1+ilIZwBC2AQ2UBVOrFXfFl75p6/B5KsiNG9zpgmLCUYuLkxpLQIDAQAB";
		/*****以下配置可以不必设置***********/
		//插件文件的名称
		public static string ALIPAY_PLUGIN_NAME = "alipay_plugin223_0309.apk";
		/// <summary>
		/// Message code passed to the payer and matched in MyHandler.HandleMessage.
		/// </summary>
		public enum AlixId
		{
			RQF_PAY = 0,
		}
		private string SignType = "sign_type=\"RSA\"";

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			//支付前先检查依赖包是否安装。未安装，则自动安装
			CheckAndInstallPackage("com.alipay.android.app");
		}

		/// <summary>
		/// GetApplicationInfo throws NameNotFoundException when the package is absent, and that
		/// leads to the install path. The signing and payment steps run right after in either case,
		/// without waiting for the background thread or the installer.
		/// </summary>
		private void CheckAndInstallPackage(string packageName)
		{
			ApplicationInfo info = null;
			try
			{
				info = PackageManager.GetApplicationInfo(packageName, PackageInfoFlags.UninstalledPackages);
			}
			catch (PackageManager.NameNotFoundException)
			{
				info = null;
			}
			//未安装
			if (info == null)
			{
				// Temporary APK path in the root of external storage; the update step below may
				// overwrite it.
				String filename = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory + "", "alipay_temp.apk");
				//复制到根目录
				using (Stream FileIn = Assets.Open("alipay_plugin223_0309.apk"))
				using (var tofile = File.Create(filename))
				{
					FileIn.CopyTo(tofile);
					FileIn.Close();
					tofile.Close();
				}

				// Its version name is the value sent in the update-check request.
				var packageInfo = PackageManager.GetPackageArchiveInfo(filename, PackageInfoFlags.MetaData);
				//检查更新
				// The update check and download run on a worker thread, off the UI thread; the installer
				// is opened back on the UI thread.
				new System.Threading.Thread(() =>
				{
					var wc = new WebClient();
					string downloadUrl = null;

					UpdateApkJson updateApkJson = new UpdateApkJson();
					Data updateData = new Data();
					updateData.version = packageInfo.VersionName;
					updateApkJson.data = updateData;

					// Request body is JSON with data.version, posted as the form field
					// "requestData".
					string postData = Newtonsoft.Json.JsonConvert.SerializeObject(updateApkJson);
					var dic = new System.Collections.Specialized.NameValueCollection();
					dic.Add("requestData", postData);

					var resultValues = wc.UploadValues(new Uri("https://msp.alipay.com/x.htm"), dic);
					var resultString = Encoding.UTF8.GetString(resultValues);
					var result = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateApkJsonResult>(resultString);

					// Only when the server reports needUpdate is the newer APK downloaded over the
					// temporary file before the installer opens.
					downloadUrl = result.needUpdate ? result.updateUrl : null;
					if (downloadUrl != null)
					{
						byte[] data = wc.DownloadData(new Uri(downloadUrl));
						File.WriteAllBytes(filename, data);
					}

					var intent = new Intent(Intent.ActionView);
					intent.SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(filename)), "application/vnd.android.package-archive");

					RunOnUiThread(() => StartActivity(intent));
				}).Start();
			}
			//安装完成，则支付
			string orderInfo = getOrderInfo();

			// 对订单做RSA 签名
			string signInfo = MobileSecurePayer.Sign(orderInfo, RSA_PRIVATE);
			// The signature is URL-encoded and quoted. The final string is orderInfo, then
			// &sign="...", then &sign_type="RSA".
			string info_sign = System.Net.WebUtility.UrlEncode(signInfo);

			//  signType
			//  完整的符合支付宝参数规范的订单信息
			sinfo = orderInfo + "&sign=" + "\"" + info_sign + "\"" + "&" + getSignType();

			dopay();
		}

		/**
		 * create the order info. 创建订单信息
		 * 
		 */
		public string getOrderInfo()
		{
			// 合作者身份ID
			string orderInfo = "partner=" + "\"" + PARTNER + "\"";
			// Each pair is joined with "&" and its value is wrapped in double quotes. For example,
			// orderno "A1" and price 12.5 give out_trade_no="A1" and total_fee="12.5".
			orderInfo += "&";
			// 卖家支付宝账号
			orderInfo += "seller=" + "\"" + SELLER + "\"";

			orderInfo += "&";
			// 商户网站唯一订单号
			orderInfo += "out_trade_no=" + "\"" + getOutTradeNo() + "\"";

			orderInfo += "&";
			// 商品名称
			orderInfo += "subject=" + "\"" + getProductSubject() + "\"";

			orderInfo += "&";
			// 商品详情
			orderInfo += "body=" + "\"" + getProductBody() + "\"";

			orderInfo += "&";
			// 商品金额
			orderInfo += "total_fee=" + "\"" + getProductPrice() + "\"";

			orderInfo += "&";
			// 服务器异步通知页面路径
			orderInfo += "notify_url=" + "\"" + "http://pay.parking.example/aspx/notify_url.aspx" + "\"";

			return orderInfo;
		}

		private string getSignType()
		{
			return "sign_type=" + "\"" + "RSA" + "\"";
		}

		private string getOutTradeNo()
		{
			// A missing "orderno" extra concatenates as an empty value between the quotes.
			return Intent.GetStringExtra("orderno");
		}

		private string getProductSubject()
		{
			return "小P停车预约费";
		}

		private string getProductBody()
		{
			return "小P停车预约费与佣金";
		}

		private string getProductPrice()
		{
			// A missing "price" extra yields "0".
			return Intent.GetDoubleExtra("price", 0).ToString();
		}

		public void dopay()
		{
			//判断是否要审核。
			double price = Intent.GetDoubleExtra("price", 0);

			// The completion handler is attached before the async call so the result is not
			// missed.
			var pws = new Park.Droid.ParkWebService.ParkWebService();

			orderid = Intent.GetIntExtra("orderid", 0);

			if (orderid > 0)
			{//如果是小于0表示修改车位金额
				pws.GetOrderPayStateCompleted += pws_GetOrderPayStateCompleted;
				pws.GetOrderPayStateAsync(orderid, decimal.Parse(price.ToString()));
				return;
			}
			Pay(sinfo, -1);
		}


		#region 支付相关
		/// <summary>
		/// 支付宝
		/// </summary>
		/// <param name="orderInfo"></param>
		public bool Pay(string orderInfo, int orderid)
		{
			MobileSecurePayer msp = new MobileSecurePayer();
			// The result comes back as a message to MyHandler, which carries the order id; -1
			// routes to the money log afterwards.
			return msp.pay(orderInfo, new MyHandler(this, orderid), (int)AlixId.RQF_PAY, this);
		}

		/// <summary>
		/// On "ok" the saved signed string is paid against the intent's order id. Any other reply
		/// is shown as a toast and closes the screen without paying.
		/// </summary>
		void pws_GetOrderPayStateCompleted(object sender, ParkWebService.GetOrderPayStateCompletedEventArgs e)
		{
			Loading.Hide();
			if (e.Error != null)
			{
				ShowToast(e.Error.Message);
				return;
			}
			string result = e.Result;
			if (result == "ok")
			{
				Pay(sinfo, Intent.GetIntExtra("orderid", 0));
				return;
			}
			else
			{
				ShowToast(result);
				//返回
				Finish();
				return;
			}
		}
		#endregion

		private void HandleOnAlixPayCreated(global::Com.Alipay.Android.App.IAlixPay MAlixPay)
		{
			Log.Debug("ddplay", "dddet" + MAlixPay.ToString());
		}
	}

	/// <summary>
	/// Keeps the launching context and order id so the payment result can be routed to the right
	/// screen.
	/// </summary>
	internal class MyHandler : Android.OS.Handler
	{
		Context mycon; int orderid;
		public MyHandler(Context context, int oid)
		{
			mycon = context;
			orderid = oid;
			Android.Util.Log.Debug("ddddddd", "oid" + orderid);
		}

		public override void HandleMessage(Android.OS.Message msg)
		{
			string strRet = (string)msg.Obj;
			Log.Debug("ddddddd", "callback from:" + strRet);

			switch (msg.What)
			{
				case (int)zhifubaoActivity.AlixId.RQF_PAY:
					string str = "memo=";
					// Takes the text between "memo=" and ";result="; for "a;memo=abc;result=x"
					// this gives "abc".
					int imemoStart = strRet.IndexOf("memo=");
					imemoStart += str.Length;
					var imemoEnd = strRet.IndexOf(";result=");
					str = strRet.Substring(imemoStart, imemoEnd - imemoStart);

					// The full result string is checked. Only RESULT_CHECK_SIGN_FAILED counts as
					// failure; any other value navigates on.
					ResultChecker resultChecker = new ResultChecker(strRet);
					int retVal = resultChecker.CheckSign();
					Android.Util.Log.Debug("ddddddd", "callback from:" + retVal);
					if (retVal == ResultChecker.RESULT_CHECK_SIGN_FAILED)
					{
						Toast.MakeText(mycon, "支付宝支付失败", ToastLength.Short).Show();
					}
					else
					{
						//如果是大于0表示支付订单
						if (orderid > 0)
						{
							var intent = new Intent(mycon, typeof(OrderDetailActivity));
							intent.PutExtra("orderid", orderid);
							mycon.StartActivity(intent);
						}
						else
						{
							mycon.StartActivity(typeof(MoneyLogActivity));
						}
					}
					break;
				default:
					break;
			}
			string tag = "小P_alipay";
			Log.Debug(tag, "callback from:" + strRet);

		}
	}
}
