// Stand-in for java.security and java.security.spec (Mono.Android's Java.Security, Java.Security.Spec):
// RSA keys decoded with Mono.Security (PKCS#8, X.509 SubjectPublicKeyInfo) into System.Security.Cryptography,
// SHA1withRSA (PKCS#1 v1.5) signing and verifying for real.
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Mono.Security;
using Mono.Security.Cryptography;

namespace Java.Security.Spec
{
    public interface IKeySpec { }

    /// <summary>A PKCS#8 PrivateKeyInfo, DER.</summary>
    public class PKCS8EncodedKeySpec : Java.Lang.Object, IKeySpec
    {
        internal readonly byte[] Encoded;
        public PKCS8EncodedKeySpec(byte[] encodedKey) { Encoded = (byte[])encodedKey.Clone(); }
    }

    /// <summary>An X.509 SubjectPublicKeyInfo, DER.</summary>
    public class X509EncodedKeySpec : Java.Lang.Object, IKeySpec
    {
        internal readonly byte[] Encoded;
        public X509EncodedKeySpec(byte[] encodedKey) { Encoded = (byte[])encodedKey.Clone(); }
    }
}

namespace Java.Security
{
    using Java.Security.Spec;

    public interface IKey { }
    public interface IPrivateKey : IKey { }
    public interface IPublicKey : IKey { }

    sealed class RsaKey : Java.Lang.Object, IPrivateKey, IPublicKey
    {
        public readonly RSA Rsa;
        public RsaKey(RSA rsa) { Rsa = rsa; }
    }

    /// <summary>
    /// Java throws a distinct checked exception class for each of these failures. This stub always
    /// throws a plain Java.Lang.Exception and puts the Java class name only in the message, so a
    /// catch written for one of the specific Java types will not match it.
    /// </summary>
    static class Fail
    {
        // Java's checked exceptions (InvalidKeySpecException, NoSuchAlgorithmException, SignatureException) by name.
        public static Java.Lang.Exception With(string javaException, string message) => new Java.Lang.Exception("java.security." + javaException + ": " + message);
    }

    /// <summary>KeyFactory for "RSA".</summary>
    public class KeyFactory : Java.Lang.Object
    {
        KeyFactory() { }

        public static KeyFactory GetInstance(string algorithm) =>
            algorithm.ToUpperInvariant() == "RSA" ? new KeyFactory() : throw Fail.With("NoSuchAlgorithmException", algorithm);

        public IPrivateKey GeneratePrivate(IKeySpec keySpec)
        {
            try { return new RsaKey(PKCS8.PrivateKeyInfo.DecodeRSA(new PKCS8.PrivateKeyInfo(((PKCS8EncodedKeySpec)keySpec).Encoded).PrivateKey)); }
            catch (System.Exception e) { throw Fail.With("spec.InvalidKeySpecException", e.Message); }
        }

        public IPublicKey GeneratePublic(IKeySpec keySpec)
        {
            try
            {
                // SubjectPublicKeyInfo ::= SEQUENCE { SEQUENCE { rsaEncryption OID, NULL }, BIT STRING { SEQUENCE { n, e } } }
                var info = new ASN1(((X509EncodedKeySpec)keySpec).Encoded);
                if (ASN1Convert.ToOid(info[0][0]) != "1.2.840.113549.1.1.1" || info[1].Tag != 0x03) throw new CryptographicException("not an RSA key");
                var key = new ASN1(info[1].Value.Skip(1).ToArray());
                var rsa = RSA.Create();
                rsa.ImportParameters(new RSAParameters { Modulus = Unsigned(key[0].Value), Exponent = Unsigned(key[1].Value) });
                return new RsaKey(rsa);
            }
            catch (System.Exception e) { throw Fail.With("spec.InvalidKeySpecException", e.Message); }
        }

        static byte[] Unsigned(byte[] integer) => integer.SkipWhile((b, i) => b == 0 && i < integer.Length - 1).ToArray();
    }

    /// <summary>Signature for "SHA1withRSA".</summary>
    public class Signature : Java.Lang.Object
    {
        RSA key;
        bool signing;
        readonly MemoryStream data = new MemoryStream();

        Signature() { }

        public static Signature GetInstance(string algorithm) =>
            algorithm.ToUpperInvariant() == "SHA1WITHRSA" ? new Signature() : throw Fail.With("NoSuchAlgorithmException", algorithm);

        /// <summary>
        /// A key that did not come from this KeyFactory fails the cast with InvalidCastException.
        /// Java throws InvalidKeyException for a key of the wrong kind.
        /// </summary>
        public void InitSign(IPrivateKey privateKey) { key = ((RsaKey)privateKey).Rsa; signing = true; data.SetLength(0); }
        public void InitVerify(IPublicKey publicKey) { key = ((RsaKey)publicKey).Rsa; signing = false; data.SetLength(0); }

        public void Update(byte[] input)
        {
            if (key == null) throw Fail.With("SignatureException", "object not initialized for signature or verification");
            data.Write(input, 0, input.Length);
        }

        public byte[] Sign()
        {
            if (key == null || !signing) throw Fail.With("SignatureException", "object not initialized for signing");
            var f = new RSAPKCS1SignatureFormatter(key);
            f.SetHashAlgorithm("SHA1");
            return f.CreateSignature(Digest());
        }

        public bool Verify(byte[] signature)
        {
            if (key == null || signing) throw Fail.With("SignatureException", "object not initialized for verification");
            var d = new RSAPKCS1SignatureDeformatter(key);
            d.SetHashAlgorithm("SHA1");
            try { return d.VerifySignature(Digest(), signature); }
            catch (CryptographicException) { return false; }
        }

        // Signing or verifying resets the object to its initialized state, as in Java.
        byte[] Digest()
        {
            using (var sha1 = SHA1.Create())
            {
                var hash = sha1.ComputeHash(data.ToArray());
                data.SetLength(0);
                return hash;
            }
        }
    }
}
