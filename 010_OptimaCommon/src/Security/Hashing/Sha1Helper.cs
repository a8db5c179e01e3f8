/*
 * Computes SHA-1 digests of strings or byte arrays and can return them as Base64 text. Strings are
 * UTF-8 encoded first, and every method reaches ComputeSha1, which builds a new provider on each
 * call.
 */
using System.Security.Cryptography;
using System.Text;

namespace Security.Hashing
{
    internal class Sha1Helper
    {
        private Sha1Helper() { }

        public static string HashStringToBase64(string text)
        {
            // A null text throws here, before any hashing.
            byte[] data = Encoding.UTF8.GetBytes(text.ToCharArray());
            return HashBytesToBase64(data);
        }
        
        public static string HashBytesToBase64(byte[] data)
        {
            byte[] hash = ComputeSha1(data);
            return System.Convert.ToBase64String(hash);
        }
        
        public static byte[] ComputeSha1(byte[] data)
        {
            SHA1 sha1 = new SHA1CryptoServiceProvider();
            return sha1.ComputeHash(data);
        }
        
        public static byte[] ComputeSha1FromString(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text.ToCharArray());
            return ComputeSha1(data);
        }
    }
}
