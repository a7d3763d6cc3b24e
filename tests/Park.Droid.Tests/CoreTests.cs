/*
 * Tests for the app's static helpers outside any screen: the local user store, phone and number
 * checks, value conversions, two extension methods, bitmap loading with downsampling, and payment
 * signing and result checking. The tests share no state except the user database file, which the
 * store test deletes before it runs. The two signing tests build their own RSA keys through
 * KeyPair, which hand-encodes the key parameters with Int and Der. The keys are then passed as
 * Base64 to MobileSecurePayer and checked through ResultChecker.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Park.Droid;
using Xunit;

public class CoreTests
{
    [Fact]
    public void LocalUserStoreKeepsTheLastPhone()
    {
        // Deleting ParkInfo.db3 in the personal folder first means the first read can only return
        // the number just added.
        File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ParkInfo.db3"));
        Assert.True(SiteCommon.AddSQLLite("13800000001"));
        Assert.Equal("13800000001", SiteCommon.GetUserFromSQLite());
        // A second add changes what the read answers: the store returns the most recent phone, not
        // the first.
        Assert.True(SiteCommon.AddSQLLite("13900000002"));
        Assert.Equal("13900000002", SiteCommon.GetUserFromSQLite());
    }

    [Fact]
    public void PhoneAndNumberRules()
    {
        // The cases pin the rule: 13812345678 passes, a 12 prefix fails, and ten digits fail.
        Assert.True(SiteCommon.IsHandset("13812345678"));
        Assert.False(SiteCommon.IsHandset("12812345678"));
        Assert.False(SiteCommon.IsHandset("1381234567"));
        // The middle four digits are replaced by asterisks; input too short to mask gives an empty
        // string.
        Assert.Equal("138****5678", SiteCommon.GetPhoneYinCang("13812345678"));
        Assert.Equal("", SiteCommon.GetPhoneYinCang("12345"));
        Assert.True(SiteCommon.IsNumeric("123") && SiteCommon.IsNumeric("-1.5") && SiteCommon.IsNumeric("1234567890"));
        // 1234567890 passes and 2234567890 fails although both are ten digits; they differ only in
        // lying below or above Int32.MaxValue, 2147483647.
        Assert.False(SiteCommon.IsNumeric("abc") || SiteCommon.IsNumeric("2234567890") || SiteCommon.IsNumeric((object)null));
        var code = SiteCommon.GetRandomNumber(6);
        Assert.Matches("^[0-9]{6}$", code);
        // 1420070400000 ms after the Unix epoch is 2015-01-01 00:00 UTC, and a bare value comes
        // back with Kind Utc.
        Assert.Equal(new DateTime(2015, 1, 1, 0, 0, 0, DateTimeKind.Utc), SiteCommon.JsonToDateTime("/Date(1420070400000)/"));
        Assert.Equal(DateTimeKind.Utc, SiteCommon.JsonToDateTime("/Date(0)/").Kind);
        // With an offset suffix the result is the epoch instant in local time, so the offset does
        // not shift the instant.
        Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(), SiteCommon.JsonToDateTime("/Date(0+0800)/"));
    }

    [Fact]
    public void Conversions()
    {
        // Parsing ignores case; an unparsable string such as "x" yields the given default.
        Assert.True(SiteCommon.StrToBool("TRUE", false));
        Assert.False(SiteCommon.StrToBool((object)"false", true));
        Assert.True(SiteCommon.StrToBool("x", true));
        Assert.Equal(42, SiteCommon.StrToInt("42", 0));
        // "4.6" gives 5, so fractional input is rounded rather than truncated.
        Assert.Equal(5, SiteCommon.StrToInt("4.6", 0));
        Assert.Equal(-1, SiteCommon.StrToInt("abc", -1));
        Assert.Equal(12, SiteCommon.ObjToInt(12, 0));
        Assert.Equal(7, SiteCommon.ObjToInt(null, 7));
        Assert.Equal(3.25m, SiteCommon.StrToDecimal("3.25", 0));
        // The 11-digit string falls back to the default 1 instead of parsing.
        Assert.Equal(1m, SiteCommon.StrToDecimal("12345678901", 1));
        Assert.Equal(7m, SiteCommon.ObjToDecimal(null, 7));
        Assert.Equal(1.5f, SiteCommon.StrToFloat("1.5", 0));
        Assert.Equal(2f, SiteCommon.ObjToFloat("x", 2));
        var def = new DateTime(2000, 1, 1);
        Assert.Equal(new DateTime(2015, 1, 2, 3, 4, 0), SiteCommon.StrToDateTime("2015-01-02 03:04", def));
        Assert.Equal(def, SiteCommon.ObjectToDateTime("bad", def));
        Assert.Equal("", SiteCommon.ObjectToStr(null));
        // ObjectToStr trims surrounding spaces and turns null into an empty string.
        Assert.Equal("a", SiteCommon.ObjectToStr(" a "));
    }

    [Fact]
    public void SpellAndBetween()
    {
        Assert.Equal('B', "北京".SpellOfChar());
        Assert.Equal('S', "上海".SpellOfChar());
        Assert.Equal('Z', "重庆".SpellOfChar());
        // A first character that is not Chinese, such as '1', comes back unchanged.
        Assert.Equal('1', "1号".SpellOfChar());
        Assert.True(5.Between(1, 10));
        // By default both ends are excluded; the two flags include the lower and upper end.
        Assert.False(1.Between(1, 10));
        Assert.True(1.Between(1, 10, true) && 10.Between(1, 10, false, true));
        Assert.Throws<ArgumentNullException>(() => ((string)null).Between("a", "b"));
    }

    [Fact]
    public void LoadAndResizeBitmapSamplesDown()
    {
        // A real 400x300 PNG is written to the temp folder so the decoder has a file to read.
        var file = Path.Combine(Path.GetTempPath(), "core-tests-400x300.png");
        using (var image = new Bitmap(400, 300)) image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
        // 300/100 gives a sample size of 3, which the decoder rounds down to a power of two.
        var bitmap = file.LoadAndResizeBitmap(100, 100);
        // With the sample size rounded down to 2, 400/2 gives 200 and 300/2 gives 150.
        Assert.Equal(200, bitmap.Width);
        Assert.Equal(150, bitmap.Height);
        // A missing file yields null rather than an exception.
        Assert.Null(Path.Combine(Path.GetTempPath(), "core-tests-missing.png").LoadAndResizeBitmap(100, 100));
    }

    [Fact]
    public void SignAndCheck()
    {
        var (privateKey, publicKey) = KeyPair();
        var sign = MobileSecurePayer.Sign("partner=\"2088\"&total_fee=\"0.01\"", privateKey);
        Assert.True(MobileSecurePayer.DoCheck("partner=\"2088\"&total_fee=\"0.01\"", sign, publicKey));
        // The signature covers the whole string, so changing total_fee from 0.01 to 9.99 fails the
        // check.
        Assert.False(MobileSecurePayer.DoCheck("partner=\"2088\"&total_fee=\"9.99\"", sign, publicKey));
    }

    [Fact]
    public void CheckSignOfPayResults()
    {
        var (privateKey, _) = KeyPair();
        const string content = "partner=\"2088\"&out_trade_no=\"1\"&success=\"true\"";
        var sign = MobileSecurePayer.Sign(content, privateKey);
        // Builds a pay result in the form the checker parses, with the signed content and a tail
        // inside result={...}.
        string Result(string tail) => "resultStatus={9000};memo={};result={" + content + tail + "}";
        // Only the app's Alipay public key is trusted: a result signed by any other key fails.
        Assert.Equal(ResultChecker.RESULT_CHECK_SIGN_FAILED, new ResultChecker(Result("&sign_type=\"RSA\"&sign=\"" + sign + "\"")).CheckSign());
        Assert.Equal(ResultChecker.RESULT_CHECK_SIGN_FAILED, new ResultChecker(Result("&sign_type=\"DSA\"&sign=\"" + sign + "\"")).CheckSign());
        // With no sign_type at all the checker throws an ArgumentException or a subclass instead
        // of answering a code.
        Assert.ThrowsAny<ArgumentException>(() => new ResultChecker(Result("&sign=\"" + sign + "\"")).CheckSign());
    }

    // A fresh RSA pair as Base64 PKCS#8 (private) and X.509 SubjectPublicKeyInfo (public), DER-encoded here.
    static (string, string) KeyPair()
    {
        using (var rsa = new RSACryptoServiceProvider(1024))
        {
            // Exporting with true includes the private parts D, P, Q, DP, DQ and InverseQ that the
            // private structure needs.
            var p = rsa.ExportParameters(true);
            // The same algorithm sequence goes into both the private and the public structure.
            var algorithm = Der(0x30, new byte[] { 6, 9, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 1, 1, 1 }, new byte[] { 5, 0 });
            // Version 0 followed by modulus, exponent, D, P, Q, DP, DQ and InverseQ, the PKCS#1
            // RSAPrivateKey order.
            var rsaPrivate = Der(0x30, Int(new byte[] { 0 }), Int(p.Modulus), Int(p.Exponent), Int(p.D), Int(p.P), Int(p.Q), Int(p.DP), Int(p.DQ), Int(p.InverseQ));
            // The private key sequence is wrapped in an octet string (tag 4) after version 0 and
            // the algorithm.
            var pkcs8 = Der(0x30, Int(new byte[] { 0 }), algorithm, Der(4, rsaPrivate));
            // In the bit string (tag 3) the leading 0 byte is the count of unused bits.
            var spki = Der(0x30, algorithm, Der(3, new byte[] { 0 }, Der(0x30, Int(p.Modulus), Int(p.Exponent))));
            return (Convert.ToBase64String(pkcs8), Convert.ToBase64String(spki));
        }
    }

    /// <summary>
    /// DER integers are signed, so a magnitude whose first byte is 0x80 or more gets a leading 0; a
    /// modulus starting 0xC3 is encoded as 00 C3 ….
    /// </summary>
    static byte[] Int(byte[] value) => Der(2, value[0] >= 0x80 ? new byte[] { 0 } : new byte[0], value);

    /// <summary>
    /// Concatenates the encoded parts into one body and prefixes it with the tag and the DER
    /// length.
    /// </summary>
    static byte[] Der(byte tag, params byte[][] parts)
    {
        var body = parts.SelectMany(b => b).ToArray();
        // A body of 100 bytes gives the short form 64, 200 gives 81 C8, and 300 gives 82 01 2C;
        // the two-byte form covers up to 65535 bytes, enough for 1024-bit keys.
        var length = body.Length < 0x80 ? new[] { (byte)body.Length }
            : body.Length < 0x100 ? new byte[] { 0x81, (byte)body.Length } : new byte[] { 0x82, (byte)(body.Length >> 8), (byte)body.Length };
        return new[] { tag }.Concat(length).Concat(body).ToArray();
    }
}
