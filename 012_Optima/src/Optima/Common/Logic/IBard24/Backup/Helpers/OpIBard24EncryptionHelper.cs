/*
 * Encrypts strings to bytes and decrypts them back through one AesHelper, built once in the static
 * constructor from a fixed UTF-8 key.
 */
namespace Optima.Common.Logic.IBard24.Backup.Helpers
{
    using Optima.Common.Helpers;
    using System.Text;

    public class OpIBard24EncryptionHelper
    {
        private readonly static AesHelper aesHelper;

        static OpIBard24EncryptionHelper()
        {
            byte[] aesHelperKey = Encoding.UTF8.GetBytes("AES_KEY_PLACEHOLDER");

            aesHelper = new AesHelper(aesHelperKey);
        }

        public static byte[] Encrypt(string value)
        {
            // A null input is encrypted as an empty string, so AesHelper never receives null.
            if (value == null)
                value = string.Empty;

            return aesHelper.Encrypt(value);
        }

        public static string Decrypt(byte[] value)
        {
            // Null or zero-length bytes return an empty string without calling AesHelper.
            if (value == null || value.Length == 0)
                return string.Empty;

            return aesHelper.Decrypt(value);
        }
    }
}
