using System.Text;

namespace Park.Droid
{
    /// <summary>
    /// Double-byte character set encodings (gb2312 and the like), as Mono provides them.
    /// </summary>
    public static class DBCSEncoding
    {
        public static Encoding GetDBCSEncoding(string name)
        {
            return Encoding.GetEncoding(name);
        }
    }
}
