/*
 * Static helpers shared by the app's activities: lenient conversions that return a caller's
 * default instead of throwing on bad text, checks for phone numbers and numerals, a random digit
 * code, an SMS sender that calls an HTTP gateway, and storage of one username in a local SQLite
 * file. AddSQLLite and GetUserFromSQLite use the same database file in the personal folder, and
 * AddSQLLite calls GetUserFromSQLite to choose between update and insert. Alert and its button
 * handler talk through the static MainActivity and DialogSZ fields, so the handler acts on
 * whichever tag the last Alert set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.IO;
using Mono.Data.Sqlite;
using System.Data;
using System.Web;
using System.Net;
using Park.Droid.ParkWebService;
using System.Globalization;

namespace Park.Droid
{
    public class SiteCommon
    {

        /// <summary>
        /// Tag of the most recent Alert, read by handllerNotingButton; only "GPS" gives the
        /// positive button an extra action. Being static, a second Alert replaces the tag of a
        /// dialog that is still open.
        /// </summary>
        public static string DialogSZ;
        /// <summary>
        /// Activity that opened the last Alert; the button handler uses it to start the settings
        /// screen and does nothing while it is null.
        /// </summary>
        public static Activity MainActivity;

        /// <summary>
        /// 获取应用的版本名
        /// </summary>
        /// <param name="context"></param>
        /// <returns>String  VersionName</returns>
        public static string getAppVersionName(Context context)
        {
            String versionName = "";
            // The package name is fixed in code, so the result is that package's version whatever
            // context is passed; a failed lookup is swallowed and an empty string comes back.
            try
            {
                //manager:管理类,获得当前应用的包相关信息.
                PackageManager manager = context.PackageManager;
                //得到应用程序的包的信息类(清单文件中的所有信息)
                PackageInfo info = manager.GetPackageInfo("com.park.droid", 0);
                //获取版本名
                versionName = info.VersionName;
                // A null or empty version name also returns an empty string.
                if (TextUtils.IsEmpty(versionName))
                {
                    return "";
                }

            }
            catch (Exception)
            {

            }
            return versionName;
        }

        //通过接口发送短信
        public static bool sendMessage(string phone, string code)
        {
            bool result = false;
            // The query string carries the login fields and the target number; only the message
            // text is URL-encoded, and it is encoded as GB2312.
            string str = "http://api.cosms.cn/sms/putMt/?msgFormat=0&corpid=YOUR_CORP_ID&loginName=YOUR_LOGIN_NAME";
            str += "&password=YOUR_PASSWORD&Mobs=" + phone + "&msg=" + HttpUtility.UrlEncode("欢迎您使用小P停车，您的验证码为:" + code + "【小P停车】", System.Text.Encoding.GetEncoding("gb2312")) + "&mtLevel=1&subNumber=&linkID=&MD5str=";
            WebClient wc = new WebClient();
            string b = "";
            try
            {
                // A synchronous GET whose reply is read as text in the platform default encoding;
                // any network or HTTP error lands in the empty catch, so the method returns false.
                byte[] a = wc.DownloadData(str);//从url中下载指定的资源
                b = System.Text.Encoding.Default.GetString(a);
                // Success means the reply starts with "100"; the length test keeps Substring(0, 3)
                // from throwing on a shorter reply, so "10" simply gives false.
                if (b.Length > 2 && b.Substring(0, 3) == "100")
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {

            }

            return result;
        }


        /// <summary>
        /// Masks the middle of a number: "13812345678" gives "138****5678". Input of ten characters
        /// or fewer returns an empty string, and longer input keeps everything from index 7 on.
        /// </summary>
        public static string GetPhoneYinCang(string phone)
        {
            string result = "";
            if (phone.Length > 10)
            {
                result = phone.Substring(0, 3) + "****" + phone.Substring(7);
            }
            return result;
        }
        /// <summary>
        /// Parses the "/Date(...)/" JSON form: dropping the first 6 and last 2 characters leaves
        /// milliseconds since the Unix epoch, optionally followed by a +hhmm or -hhmm offset. Input
        /// shorter than 8 characters makes Substring throw.
        /// </summary>
        public static DateTime JsonToDateTime(string jsonDate)
        {

            string value = jsonDate.Substring(6, jsonDate.Length - 8);
            DateTimeKind kind = DateTimeKind.Utc;
            // The search starts at index 1 so the leading minus of a pre-epoch value is not read
            // as an offset: "-5000" stays UTC, while "1000+0800" is cut to "1000" and marked
            // Local. The offset digits are discarded, not applied.
            int index = value.IndexOf('+', 1);
            if (index == -1)
                index = value.IndexOf('-', 1);
            if (index != -1)
            {
                kind = DateTimeKind.Local;
                value = value.Substring(0, index);
            }
            long javaScriptTicks = long.Parse(value, NumberStyles.Integer,
                CultureInfo.InvariantCulture);

            // One millisecond is 10,000 ticks, so "1000" lands exactly one second after the epoch,
            // in UTC.
            long utcTicks = ((new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks) + javaScriptTicks * 10000);

            DateTime utcDt = new DateTime(utcTicks, DateTimeKind.Utc);
            // A value that carried an offset is converted to the device's local zone; one without
            // stays UTC.
            switch (kind)
            {
                case DateTimeKind.Unspecified:
                    {
                        return DateTime.SpecifyKind(utcDt.ToLocalTime(), DateTimeKind.Unspecified);
                    }
                case DateTimeKind.Local:
                    {
                        return utcDt.ToLocalTime();
                    }
                default:
                    {
                        return utcDt;
                    }
            }
        }

        //判断是否为手机号 手机正则
        public static bool IsHandset(string str_handset)
        {
            // Matches exactly 11 digits whose first is 1 and second is 3, 4, 5, 7 or 8:
            // "13812345678" passes, while "12812345678" and any 10-digit string fail. A null
            // argument makes Regex.IsMatch throw ArgumentNullException.
            return System.Text.RegularExpressions.Regex.IsMatch(
            str_handset, @"^[1][34578]\d{9}$");
        }

        //随机生成length个随机数
        public static string GetRandomNumber(int length)
        {
            string sRan = string.Empty;
            using (System.Security.Cryptography.RandomNumberGenerator ron = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[1];
                // A length of zero or less returns an empty string.
                for (int i = 0; i < length; i++)
                {
                    // Bytes 250 to 255 are drawn again, leaving 0 to 249, which is 25 values for
                    // each digit, so the modulo does not favour 0 to 5; for example byte 137 gives
                    // "7".
                    do
                    {
                        ron.GetBytes(buffer);
                    } while (buffer[0] >= 250);
                    sRan += (buffer[0] % 10).ToString();
                }
            }
            return sRan;
        }
        //添加到SQLite
        public static bool AddSQLLite(string phone)
        {
            // The file is ParkInfo.db3 in the personal folder, the same path GetUserFromSQLite
            // builds. There is no try block here, so SQLite errors reach the caller.
            bool result = false;
            string str = "ParkInfo.db3";
            //通过Environment.SpecialFolder这个枚举类型来取得绝对路径，
            string path = "";
            path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string dbPath = Path.Combine(path, str);
            bool exists = File.Exists(dbPath);
            // A new file gets a fresh userinfo table and a plain insert; an existing file gets
            // create-if-missing, then an update or an insert.
            if (!exists)
            {
                SqliteConnection.CreateFile(dbPath);
                //创建一个数据库连接
                SqliteConnection conn = new SqliteConnection("Data Source=" + dbPath);
                        //创建表SQL语句
                string[] nsql =
                {
                    //创建一个表的Sql
                    "DROP TABLE IF EXISTS userinfo",
                    "create table  userinfo(username varchar(50))",
                  
                };
                // Each statement opens and closes the connection around its own command.
                foreach (string nq in nsql)
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = nq;
                        cmd.CommandType = CommandType.Text;
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }
                // The row count from ExecuteNonQuery decides the result, so true means the row was
                // written.
                SqliteCommand cmdinsert = conn.CreateCommand();
                conn.Open();
                string sql = "insert into userinfo(username) values(@Name)";
                cmdinsert.CommandText = sql;
                cmdinsert.Parameters.Add(new SqliteParameter("@Name", phone));
                int ret = cmdinsert.ExecuteNonQuery();
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Dispose();
                if (ret > 0)
                {
                    result = true;
                }
            }
            else
            {
                //创建一个数据库连接
                SqliteConnection conn = new SqliteConnection("Data Source=" + dbPath);
                //创建表SQL语句
                string[] nsql =
                {
                 
                    "create table if not exists userinfo(username varchar(50))",
                  
                };
                // "if not exists" leaves an existing table and its rows as they are.
                foreach (string nq in nsql)
                {
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = nq;
                        cmd.CommandType = CommandType.Text;
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                    }
                }

                string sql = "";
                SqliteCommand cmdinsert = new SqliteCommand();
                conn.Open();
                cmdinsert.Connection = conn;
                cmdinsert.CommandType = CommandType.Text;

                // GetUserFromSQLite opens its own connection to the same file while this one is
                // open, and returns "" when there is no row or the read throws.
                string name = GetUserFromSQLite();
                if (!string.IsNullOrEmpty(name))
                {
                    // The update has no WHERE clause, so every row takes the new phone and the
                    // table keeps a single remembered user.
                    sql = "update userinfo set username=@Name";
                    cmdinsert.CommandText = sql;
                    cmdinsert.Parameters.Add(new SqliteParameter("@Name", phone));
                }
                else
                {
                    sql = "insert into userinfo(username) values(@Name)";
                    cmdinsert.CommandText = sql;
                    cmdinsert.Parameters.Add(new SqliteParameter("@Name", phone));
                   
                }

                // True when at least one row was inserted or updated.
                int ret = cmdinsert.ExecuteNonQuery();
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Dispose();
                if (ret > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        //从SQLite中获取联系人
        public static string GetUserFromSQLite()
        {
            string result = "";
            SqliteConnection conn = null;
            try
            {
                string str = "ParkInfo.db3";
                //通过Environment.SpecialFolder这个枚举类型来取得绝对路径，
                string path = "";
                path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                string dbPath = Path.Combine(path, str);
                conn = new SqliteConnection("Data Source=" + dbPath);
                string sql = "select * from userinfo";
                SqliteCommand cmdinsert = new SqliteCommand();
                conn.Open();
                cmdinsert.Connection = conn;
                cmdinsert.CommandText = sql;
                cmdinsert.CommandType = CommandType.Text;
                // ExecuteScalar gives the first column of the first row, so only one name comes
                // back even with several rows; no row gives null and the result stays "". Any
                // exception, such as a missing userinfo table, is swallowed and also yields "".
                object o = cmdinsert.ExecuteScalar();
                if (o != null)
                {
                    result = o.ToString();
                }
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Dispose();
            }
            catch (Exception)
            {
                
            }
            finally
            {
                // The finally disposes the connection whether or not the read threw.
                if (conn != null)
                    conn.Dispose();
            }
            return result;
        }

        public static UserInfo GetUserInfoByPhone(string phone)
        {
            ParkWebService.ParkWebService ps = new ParkWebService.ParkWebService();
            UserInfo model = new UserInfo();
            string jsonstr = ps.GetUserInfo(phone);
            if (!string.IsNullOrEmpty(jsonstr))
            {
               
            }
            return model;

        }

        /// <summary>
        /// Both buttons use handllerNotingButton, and a button press closes the dialog as usual.
        /// The activity and tag go into static fields for that handler, so each call to Alert
        /// replaces the previous ones.
        /// </summary>
        public static void Alert(Activity activity, string title, string mess,string SZ=null)
        {
            MainActivity = activity;
            AlertDialog dialog = new AlertDialog.Builder(activity).Create();
            dialog.SetMessage(mess);
            dialog.SetTitle(title);
            dialog.SetButton("OK", handllerNotingButton);
            DialogSZ = SZ;
            dialog.SetButton2("Cancel", handllerNotingButton);
            dialog.Show();
        }

        public static void handllerNotingButton(object sender, DialogClickEventArgs e)
        {
            AlertDialog altdialog = sender as AlertDialog;

            altdialog.GetButton(e.Which);
            if (!string.IsNullOrEmpty(DialogSZ))
            {
                if (MainActivity != null)
                {
                    // Only the positive button of a "GPS" dialog opens the system location
                    // settings; Cancel, or any other tag, does nothing further.
                    if (DialogSZ == "GPS" && e.Which == (int)DialogButtonType.Positive)
                    {

                        MainActivity.StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
                    }
                   
                }
            }
        }
        /// <summary>
        /// 验证字符串是否是数值（整数或小数）
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static bool IsNumeric(object expression)
        {
            // Goes through ToString, so the int 42 is checked as "42"; a null object returns
            // false.
            if (expression != null)
                return SiteCommon.IsNumeric(expression.ToString());

            return false;
        }

        /// <summary>
        /// 验证字符串是否是数值（整数或小数）
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static bool IsNumeric(string expression)
        {
            if (expression != null)
            {
                string str = expression;
                // Length 1 to 11, an optional minus, then digits with an optional point, or a
                // point followed by digits: "12", "12.", ".5" and "-3.0" match, while "1e5" and
                // "--1" do not.
                if (str.Length > 0 && str.Length <= 11 && Regex.IsMatch(str, @"^[-]?([0-9]+[.]?[0-9]*|[.][0-9]+)$"))
                {
                    // Keeps values near int range by counting characters: under 10 anything
                    // passes, 10 only when the first is "1" ("1999999999" passes, "2000000000"
                    // fails), 11 only when it starts with "-1". A 10-character decimal such as
                    // "9.12345678" is rejected as well.
                    if ((str.Length < 10) || (str.Length == 10 && str[0] == '1') || (str.Length == 11 && str[0] == '-' && str[1] == '1'))// 数值类型正确
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否是浮点数
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static bool IsDouble(object expression)
        {
            if (expression != null)
            {
                string str = expression.ToString();
                if (str.Length > 0)
                {
                    // Needs a leading digit and no sign: "3", "3." and "3.25" pass, while "-1",
                    // ".5" and "" fail. Unlike IsNumeric there is no length limit.
                    if (Regex.IsMatch(str, @"^([0-9])[0-9]*(\.[0-9]*)?$"))
                        return true;
                }
            }
            return false;
		}

        /// <summary>
        /// 分割字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string[] GetStrArray(string str)
        {
            // An empty string gives one empty element, and "a,,b" gives three elements with an
            // empty middle one.
            return str.Split(new char[] { ',' });
        }

        /// <summary>
        /// 将list集合使用指定的间隔符组合为字符串
        /// </summary>
        /// <param name="list"></param>
        /// <param name="speater"></param>
        /// <returns></returns>
        public static string GetArrayStr(List<string> list, string speater)
        {
            // The separator goes only between items: ["a","b","c"] with "," gives "a,b,c", and an
            // empty list gives "".
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                if (i == list.Count - 1)
                {
                    sb.Append(list[i]);
                }
                else
                {
                    sb.Append(list[i]);
                    sb.Append(speater);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static bool StrToBool(object expression, bool defValue)
        {
            if (expression != null)
                return StrToBool(expression.ToString(), defValue);

            return defValue;
        }


        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static bool StrToBool(string expression, bool defValue)
        {
            if (expression != null)
            {
                // Whole-text, case-insensitive match: "TRUE" gives true, while "yes", "1" or "
                // true" with a leading space return defValue.
                if (string.Compare(expression, "true", true) == 0)
                    return true;
                else if (string.Compare(expression, "false", true) == 0)
                    return false;
            }
            return defValue;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static int ObjToInt(object expression, int defValue)
        {
            if (expression != null)
                return StrToInt(expression.ToString(), defValue);

            return defValue;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static int StrToInt(string expression, int defValue)
        {
            // Rejects null or empty text, 11 or more characters after trimming, and anything not
            // shaped as an optional minus, digits, then an optional point followed by letters or
            // digits. "-" alone does fit this shape.
            if (string.IsNullOrEmpty(expression) || expression.Trim().Length >= 11 || !Regex.IsMatch(expression.Trim(), @"^([-]|[0-9])[0-9]*(\.\w*)?$"))
                return defValue;

            int rv;
            // The untrimmed text is parsed; Int32.TryParse's default style allows surrounding
            // white space, so " 42" gives 42.
            if (Int32.TryParse(expression, out rv))
                return rv;

            // Decimal text goes through StrToFloat, and Convert.ToInt32 rounds to the nearest
            // value with ties to even: "12.7" gives 13 and "2.5" gives 2.
            return Convert.ToInt32(StrToFloat(expression, defValue));
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static decimal ObjToDecimal(object expression, decimal defValue)
        {
            if (expression != null)
                return StrToDecimal(expression.ToString(), defValue);

            return defValue;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static decimal StrToDecimal(string expression, decimal defValue)
        {
            // More than 10 characters returns defValue without parsing, so "12345678901" does.
            if ((expression == null) || (expression.Length > 10))
                return defValue;

            decimal intValue = defValue;
            if (expression != null)
            {
                bool IsDecimal = Regex.IsMatch(expression, @"^([-]|[0-9])[0-9]*(\.\w*)?$");
                // Text failing the pattern keeps defValue. Text that passes but that TryParse
                // rejects, such as "1.ab" or "-", is reset to defValue because TryParse writes
                // zero on failure.
                if (IsDecimal && !decimal.TryParse(expression, out intValue))
                    intValue = defValue;
            }
            return intValue;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static float ObjToFloat(object expression, float defValue)
        {
            if (expression != null)
                return StrToFloat(expression.ToString(), defValue);

            return defValue;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static float StrToFloat(string expression, float defValue)
        {
            if ((expression == null) || (expression.Length > 10))
                return defValue;

            float intValue = defValue;
            if (expression != null)
            {
                bool IsFloat = Regex.IsMatch(expression, @"^([-]|[0-9])[0-9]*(\.\w*)?$");
                // Same checks and reset as StrToDecimal; parsing follows the current culture's
                // number format.
                if (IsFloat && !float.TryParse(expression, out intValue))
                    intValue = defValue;
            }
            return intValue;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="str"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static DateTime StrToDateTime(string str, DateTime defValue)
        {
            DateTime dateTime;
            if (!string.IsNullOrEmpty(str))
            {
                // DateTime.TryParse uses the current culture's formats; null, empty or unparsable
                // text returns defValue.
                if (DateTime.TryParse(str, out dateTime))
                    return dateTime;
            }
            return defValue;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static DateTime StrToDateTime(string str)
        {
            // Falls back to the local time at the moment of the call.
            return StrToDateTime(str, DateTime.Now);
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static DateTime ObjectToDateTime(object obj)
        {
            // obj.ToString() is called directly, so a null obj throws here instead of returning a
            // default.
            return StrToDateTime(obj.ToString());
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="defValue"></param>
        /// <returns></returns>
        public static DateTime ObjectToDateTime(object obj, DateTime defValue)
        {
            return StrToDateTime(obj.ToString(), defValue);
        }

        /// <summary>
        /// object型转换为string型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ObjectToStr(object obj)
        {
            // Null becomes "" and other values are trimmed, so "  a " gives "a".
            if (obj == null)
            {
                return "";
            }
            else
            {
                return obj.ToString().Trim();
            }
        }

    }
}
