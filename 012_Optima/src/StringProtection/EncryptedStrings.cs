/*
 * Packs a list of strings into one buffer, encrypts it with AES, and Base64-encodes the result;
 * the decrypt methods reverse those steps. The key comes from XORing a salt with the 16 bytes
 * parsed from a 32-hex-digit GUID string, and SHA-256 of that key becomes the AES key, so
 * encrypting and decrypting need the same GUID and salt. The buffer is a 4-byte count, then each
 * string as UTF-16 followed by two zero bytes, then ten random bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace StringProtection
{
    static class EncryptedStrings
    {
        internal static string DecryptFirst(string data, string guidKey, byte[] salt)
        {
            // Returns an empty string when the decrypted buffer yields no entries.
            List<string> values = DecryptList(data, DeriveKey(guidKey, salt));

            if (values.Count > 0)
            {
                return values[0];
            }

            return "";
        }

        internal static List<string> DecryptAll(string data, string guidKey, byte[] salt)
        {
            return DecryptList(data, DeriveKey(guidKey, salt));
        }

        internal static List<string> DecryptList(string data, byte[] key)
        {
            List<string> result = new List<string>();

            byte[] plain = DecryptBytes(Convert.FromBase64String(data), key);

            uint length = (uint)plain.Length;

            // The buffer must be longer than the 4-byte count, so a buffer of four bytes or fewer
            // gives an empty list.
            if (length > 4)
            {
                int offset = 0;

                uint count = BitConverter.ToUInt32(plain, 0);
                offset += 4;

                // The loop reads exactly count entries, so the trailing random bytes are never
                // read as a string.
                for (int index = 0; index < count; index++)
                {
                    string value = "";

                    // The scan steps two bytes at a time from offset, so it only tests whole
                    // UTF-16 code units. For example, 'A' is stored as 41 00 and is not mistaken
                    // for the 00 00 terminator.
                    for (int position = offset; position + 1 < length; position += 2)
                    {
                        if (plain[position] == 0 && plain[position + 1] == 0)
                        {
                            int byteCount = position - offset;
                            value = Encoding.Unicode.GetString(plain, offset, byteCount);

                            offset = position + 2;
                            break;
                        }
                    }

                    // If no terminator was found, the value stays empty and offset does not move.
                    result.Add(value);
                }
            }

            return result;
        }

        internal static byte[] DecryptBytes(byte[] cipher, byte[] key)
        {
            // Hashing makes the AES key 32 bytes long, whatever the salt length is.
            byte[] hashedKey = HashKey(key);

            // The IV is 16 zero bytes, and EncryptBytes uses the same IV, so the two methods must
            // stay matched.
            byte[] iv = new byte[16];

            using (Aes aes = Aes.Create())
            {
                aes.Key = hashedKey;
                aes.IV = iv;

                aes.Padding = PaddingMode.PKCS7;
                aes.Mode = CipherMode.CBC;

                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (MemoryStream input = new MemoryStream(cipher))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
                    {
                        using (MemoryStream output = new MemoryStream())
                        {
                            // Reading to the end removes the PKCS7 padding. A wrong key or
                            // corrupted input can throw CryptographicException here.
                            cryptoStream.CopyTo(output);
                            return output.ToArray();
                        }
                    }
                }
            }
        }

        private static byte[] HashKey(byte[] key)
        {
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
            {
                hash = sha.ComputeHash(key);
            }

            return hash;
        }

        internal static byte[] DeriveKey(string guidKey, byte[] salt)
        {
            // Dashed and plain GUID forms are both accepted. Any other length after removing
            // dashes gives an empty key.
            guidKey = guidKey.Replace("-", "");

            if (guidKey.Length != 32)
            {
                return new byte[0];
            }

            byte[] guidBytes = HexToBytes(guidKey);

            int guidIndex = 0;
            byte[] result = new byte[salt.Length];

            // The result has the salt's length, and the GUID bytes repeat in a cycle. For example,
            // with a 20-byte salt, salt bytes 16 to 19 are XORed with GUID bytes 0 to 3.
            for (int index = 0; index < salt.Length; index++)
            {
                if (guidIndex >= guidBytes.Length)
                {
                    guidIndex = 0;
                }

                result[index] = (byte)(salt[index] ^ guidBytes[guidIndex]);

                guidIndex++;
            }

            return result;
        }

        private static byte[] HexToBytes(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];

            for (int index = 0; index < hex.Length; index += 2)
            {
                string pair = hex.Substring(index, 2);

                // A pair that is not hex makes Convert.ToByte throw FormatException.
                bytes[index / 2] = Convert.ToByte(pair, 16);
            }

            return bytes;
        }

        internal static string EncryptList(List<string> values, byte[] key)
        {
            List<byte> buffer = new List<byte>();

            byte[] padding = new byte[10];
            // The random tail changes the ciphertext on each call, even for the same values and
            // key.
            new Random().NextBytes(padding);

            uint count = (uint)values.Count;

            buffer.AddRange(BitConverter.GetBytes(count));

            foreach (string value in values)
            {
                byte[] valueBytes = Encoding.Unicode.GetBytes(value);

                buffer.AddRange(valueBytes);

                // These two zero bytes are the terminator that DecryptList looks for, so a value
                // holding the null character would be cut short there.
                buffer.Add(0);
                buffer.Add(0);
            }

            buffer.AddRange(padding);

            return Convert.ToBase64String(EncryptBytes(buffer.ToArray(), key));
        }

        internal static string EncryptAll(List<string> values, string guidKey, byte[] salt)
        {
            return EncryptList(values, DeriveKey(guidKey, salt));
        }

        internal static byte[] EncryptBytes(byte[] plain, byte[] key)
        {
            byte[] hashedKey = HashKey(key);

            byte[] iv = new byte[16];

            using (Aes aes = Aes.Create())
            {
                aes.Key = hashedKey;
                aes.IV = iv;

                aes.Padding = PaddingMode.PKCS7;
                aes.Mode = CipherMode.CBC;

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (MemoryStream output = new MemoryStream())
                {
                    // Disposing the CryptoStream before ToArray flushes the final padded block
                    // into output.
                    using (CryptoStream cryptoStream = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(plain, 0, plain.Length);
                    }

                    return output.ToArray();
                }
            }
        }
    }
}
