/*
 * Extension helpers for the Android client: a range test whose bounds are exclusive by default, a
 * manifest metadata lookup, URI-to-path resolution and a first-character lookup. SpellOfChar
 * depends on Between: it encodes a character to a two-byte code and tests it against consecutive
 * pairs of a fixed table.
 */
using System;
using System.Linq;
using System.Text;
using Android.Database;
using Android.App;

namespace Park.Droid
{
    public static class Expansions
    {
        /// <summary>
        /// Bounds are exclusive unless the flags are set: for 5, the range 1..5 gives false, but
        /// true with includeUpperBound.
        /// </summary>
        public static bool Between<T>(this T t, T lowerBound, T upperBound, bool includeLowerBound = false, bool includeUpperBound = false) where T : IComparable<T>
        {
            if (t == null)
            {
                throw new ArgumentNullException("t");
            }

            var lowerCompare = t.CompareTo(lowerBound);
            var upperCompare = t.CompareTo(upperBound);
            return ((includeLowerBound && lowerCompare == 0)
                    || (includeUpperBound && upperCompare == 0))
                    || ((lowerCompare > 0) && (upperCompare < 0));
        }

        /// <summary>
        /// 获取MetaData
        /// </summary>
        public static string GetMetaValue(this Android.Content.Context context, string metaKey)
        {
            string metaValue = string.Empty;
            // Any failure, such as a missing package entry or an absent metadata bundle, is
            // swallowed and the empty string is returned.
            try
            {
                var ai = context.PackageManager.GetApplicationInfo(context.PackageName, Android.Content.PM.PackageInfoFlags.MetaData);
                metaValue = ai.MetaData.GetString(metaKey);
            }
            catch { }
            return metaValue;
        }

        public static string ToPath(this Android.Net.Uri uri)
        {
            ICursor cursor = null;
            try
            {
                // Any failure while querying or reading the data column falls back to uri.Path;
                // the cursor is closed either way.
                cursor = Application.Context.ContentResolver.Query(uri, new string[] { Android.Provider.MediaStore.Images.ImageColumns.Data }, null, null, null);
                var columnIndex = cursor.GetColumnIndexOrThrow(Android.Provider.MediaStore.Images.ImageColumns.Data);
                cursor.MoveToNext();
                return cursor.GetString(columnIndex);
            }
            catch
            {
                return uri.Path;
            }
            finally
            {
                if (cursor != null) cursor.Close();
            }
        }

        public static Char SpellOfChar(this string str)
        {
            var ch = str.FirstOrDefault();
            byte[] bytes = DBCSEncoding.GetDBCSEncoding("gb2312").GetBytes(ch.ToString());
            if (bytes.Length < 2)
                return ch;
            // Joins the two bytes big-endian: bytes 0xB0 and 0xA1 give 45217, which lies above
            // table[0]-1 and below table[1], so 'A' is returned.
            ushort code = (ushort)(bytes[0] << 8);
            code += bytes[1];
            ushort[] table = new ushort[] {
				45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119,
				49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218,
				52698, 52698, 52698, 52980, 53689, 54481, 55290
			};
            for (var i = 0; i < 26; i++)
            {
                if (code.Between((ushort)(table[i] - 1), table[i + 1]))
                {
                    return (Char)(65 + i);
                }
            }
            return ch;
        }
    }
}
