/*
 * Three text helpers: one rebuilds ASCII text from groups of three decimal digits, and the other
 * two encrypt and decrypt text with AesHelper under a fixed ASCII key and carry the result as
 * Base64.
 */
using System;
using System.Text;
using Optima.Common.Helpers;


namespace App.TextCipher
{
    internal class TextCipher2
    {
        internal static string DecodeAsciiTriples(string value)
        {
            // Input shorter than three characters gives ""; each group must parse as a byte from 0
            // to 255, or byte.Parse throws.
            if (value.Length < 3) return string.Empty;

            Encoding ascii = Encoding.ASCII;
            string text = string.Empty;
            int i = 1;
            while (i <= value.Length)
            {
                byte code = byte.Parse(value.Sub(i - 1, 3));
                text = text.Sub(0, i / 3) + ascii.GetChars(new byte[1] { code })[0].ToString();
                i += 3;
            }
            return text.Trim();
        }

        internal static string EncryptText(string value)
        {
            value = value.Trim();
            byte[] cryptKey = Encoding.ASCII.GetBytes("<TEXT_CIPHER_KEY>");
            return Convert.ToBase64String(new AesHelper(cryptKey).Encrypt(value));
        }

        internal static string DecryptText(string value)
        {
            // Null or whitespace input gives "" without decrypting.
            if (string.IsNullOrWhiteSpace(value))
            {
                return "";
            }
            byte[] cryptKey = Encoding.ASCII.GetBytes("<TEXT_CIPHER_KEY>");
            return new AesHelper(cryptKey).Decrypt(Convert.FromBase64String(value));
        }

    }
}
