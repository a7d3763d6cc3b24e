/*
 * Parses a payment result of the form key=value;key=value and verifies its RSA signature. The
 * "result" value is stripped of its outer characters, split on & into fields, and the text before
 * "&sign_type=" is checked against "sign" with the public key from zhifubaoActivity.
 */
using System;
using System.Text;
using Org.Json;
using System.Text.RegularExpressions;
using Java.Lang;
using Java.Util;

namespace Park.Droid
{
    public class ResultChecker
    {
        public const int RESULT_INVALID_PARAM = 0;
        public const int RESULT_CHECK_SIGN_FAILED = 1;
        public const int RESULT_CHECK_SIGN_SUCCEED = 2;

        private string mContent;

        public ResultChecker(string content)
        {
            mContent = content;
        }

        /// <summary>
        /// Returns RESULT_CHECK_SIGN_SUCCEED only when sign_type is exactly "RSA" and DoCheck
        /// passes; otherwise it returns RESULT_CHECK_SIGN_FAILED.
        /// </summary>
        public int CheckSign()
        {
            var SIMPLIFIED_KEY_ALGORITHM = "RSA";
            var result = RESULT_CHECK_SIGN_FAILED;
            JSONObject objResult = String2JSON(mContent, ";");
            var strResult = objResult.GetString("result");
            // Drops the first and last character of the value, so "{a=1&sign=x}" becomes
            // "a=1&sign=x".
            strResult = strResult.Substring(1, strResult.Length - 2);

            // The signed text is everything before "&sign_type="; if that tag is absent, IndexOf
            // gives -1 and Substring throws.
            int ixtagS = strResult.IndexOf("&sign_type=");
            string signContent = strResult.Substring(0, ixtagS);

            var objValue = String2JSON(strResult, "&");
            var signType = objValue.GetString("sign_type");
            signType = signType.Replace("\"", "");
            var sign = objValue.GetString("sign");
            sign = sign.Replace("\"", "");
            if (signType.Equals(SIMPLIFIED_KEY_ALGORITHM))
                if (MobileSecurePayer.DoCheck(signContent, sign, zhifubaoActivity.RSA_ALIPAY_PUBLIC))
                    result = RESULT_CHECK_SIGN_SUCCEED;

            return result;
        }

        /// <summary>
        /// Splits on split as a regex pattern, then keys each piece by the text before its first
        /// "=". The value keeps the rest, so "sign=ab==" gives key "sign" and value "ab==". A piece
        /// with no "=" throws, and a repeated key keeps its last value.
        /// </summary>
        public JSONObject String2JSON(string str, string split)
        {
            var objResult = new JSONObject();
            string[] arrResult = System.Text.RegularExpressions.Regex.Split(str, split, RegexOptions.IgnoreCase);
            for (var i = 0; i < arrResult.Length; i++)
            {
                string[] arrKey = System.Text.RegularExpressions.Regex.Split(arrResult[i], "=", RegexOptions.IgnoreCase);

                objResult.Put(arrKey[0], arrResult[i].Substring(arrKey[0].Length+1));
            }
            return objResult;
        }
    }
}
