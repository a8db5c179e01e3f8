/*
 * Packs a list of strings into one Base64 text and reads it back. PackStrings writes a count, then
 * each string as UTF-16 closed by two zero bytes, then a 10-byte random tail. EncryptAes seals
 * these bytes with AES-CBC under a SHA-256 hash of the key, and UnpackStrings reverses the steps
 * through DecryptAes. The overloads that take a hex key first build the key bytes with DeriveKey,
 * so both sides need the same hex key and seed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace App.PayloadCodec
{
    internal static class PayloadPacker
    {
        internal static string DecodeFirst(string payload, string hexKey, byte[] keySeed)
        {
            List<string> list = UnpackStrings(payload, DeriveKey(hexKey, keySeed));
            // An empty decoded list gives "".
            return (list.Count <= 0) ? "" : list[0];
        }

        internal static List<string> DecodeAll(string payload, string hexKey, byte[] keySeed)
        {
            return UnpackStrings(payload, DeriveKey(hexKey, keySeed));
        }

        /// <summary>
        /// After decryption the layout is four count bytes in the machine's byte order, then the
        /// items; bytes after the last counted item, such as the random tail, are never read.
        /// </summary>
        internal static List<string> UnpackStrings(string payload, byte[] key)
        {
            List<string> list = new List<string>();
            byte[] data = DecryptAes(Convert.FromBase64String(payload), key);
            uint length = (uint)data.Length;
            // Four bytes or fewer give an empty list, even a bare count.
            if (length > 4u)
            {
                int position = 0;
                uint count = BitConverter.ToUInt32(data, 0);
                position += 4;
                for (int i = 0; i < count; i++)
                {
                    string text = "";
                    int j = position;
                    // The scan moves in two-byte steps from the item's start, so only a whole
                    // UTF-16 zero character ends an item. Example: 01 00 00 00 41 00 00 00 gives
                    // count 1; the pair at offset 4 is 41 00, and the pair at offset 6 is zero, so
                    // the item is "A" and position moves to 8.
                    while (j + 1 < length)
                    {
                        if (data[j] == 0 && data[j + 1] == 0)
                        {
                            int byteCount = j - position;
                            text = Encoding.Unicode.GetString(data, position, byteCount);
                            position = j + 2;
                            break;
                        }
                        j += 2;
                    }
                    // When no terminator is found, the item is "" and position stays put, so every
                    // later item is "" too; a count above the stored items fills the list with "".
                    list.Add(text);
                }
            }
            return list;
        }

        internal static byte[] DecryptAes(byte[] data, byte[] key)
        {
            // Hashing turns a key of any length into 32 bytes, which selects AES-256; the IV is a
            // new 16-byte array, the same as in EncryptAes, so the two round-trip.
            byte[] hashedKey = HashKey(key);
            byte[] iv = new byte[16];
            using System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
            aes.Key = hashedKey;
            aes.IV = iv;
            aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            aes.Mode = System.Security.Cryptography.CipherMode.CBC;
            System.Security.Cryptography.ICryptoTransform transform = aes.CreateDecryptor(aes.Key, aes.IV);
            using MemoryStream memoryStream = new MemoryStream(data);
            using System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, transform, System.Security.Cryptography.CryptoStreamMode.Read);
            using MemoryStream memoryStream2 = new MemoryStream();
            cryptoStream.CopyTo(memoryStream2);
            return memoryStream2.ToArray();
        }

        private static byte[] HashKey(byte[] key)
        {
            byte[] result;
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            {
                result = sha.ComputeHash(key);
            }
            return result;
        }
        /// <summary>
        /// The output has the seed's length, and each seed byte is XORed with the 16 key bytes in
        /// turn; a 20-byte seed uses key bytes 0–15, then 0–3 again.
        /// </summary>
        internal static byte[] DeriveKey(string hexKey, byte[] lhs)
        {
            // Usuwanie ewentualnych myślników ze stringa
            hexKey = hexKey.Replace("-", "");

            // Sprawdzenie czy string ma odpowiednią długość (32 znaki heksadecymalne dla 16 bajtów)
            if (hexKey.Length != 32)
            {
                // A key that is not 32 digits once dashes are removed gives an empty array, not an
                // exception; a non-hex digit still throws in Convert.ToByte.
                return new byte[0];
            }

            // Konwersja heksa do bajtów
            byte[] keyBytes = HexToBytes(hexKey);

            // XOR lhs z kluczem
            int keyIndex = 0;
            byte[] result = new byte[lhs.Length];
            for (int i = 0; i < lhs.Length; i++)
            {
                if (keyIndex >= keyBytes.Length)
                {
                    keyIndex = 0; // Resetowanie kluczy po wykorzystaniu całego klucza
                }
                result[i] = (byte)(lhs[i] ^ keyBytes[keyIndex]);
                keyIndex++;
            }

            return result;
        }
        private static byte[] HexToBytes(string hex)
        {
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < hex.Length; i += 2)
            {
                string pair = hex.Substring(i, 2);
                result[i / 2] = Convert.ToByte(pair, 16);
            }
            return result;
        }

        internal static string PackStrings(List<string> values, byte[] key)
        {
            List<byte> bytes = new List<byte>();
            byte[] padding = new byte[10];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(padding);
            }
            uint count = (uint)values.Count;
            // UnpackStrings uses the leading count to know how many terminators to find, so items
            // must not contain U+0000, which would read as an item's end.
            bytes.AddRange(BitConverter.GetBytes(count));
            foreach (string item in values)
            {
                byte[] itemBytes = Encoding.Unicode.GetBytes(item);
                bytes.AddRange(itemBytes);
                bytes.Add(0);
                bytes.Add(0);
            }
            // The tail comes after the last terminator, where decoding ignores it, and it keeps
            // even an empty list above the four-byte minimum.
            bytes.AddRange(padding);
            return Convert.ToBase64String(EncryptAes(bytes.ToArray(), key));
        }

        internal static string EncodeStrings(List<string> values, string hexKey, byte[] keySeed)
        {
            return PackStrings(values, DeriveKey(hexKey, keySeed));
        }

        internal static byte[] EncryptAes(byte[] data, byte[] key)
        {
            byte[] hashedKey = HashKey(key);
            byte[] iv = new byte[16];
            using System.Security.Cryptography.Aes aes = System.Security.Cryptography.Aes.Create();
            aes.Key = hashedKey;
            aes.IV = iv;
            aes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            aes.Mode = System.Security.Cryptography.CipherMode.CBC;
            System.Security.Cryptography.ICryptoTransform transform = aes.CreateEncryptor(aes.Key, aes.IV);
            using MemoryStream memoryStream = new MemoryStream();
            // The stream must be disposed before ToArray, because disposing writes the final
            // PKCS7-padded block.
            using (System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, transform, System.Security.Cryptography.CryptoStreamMode.Write))
            {
                cryptoStream.Write(data, 0, data.Length);
            }
            return memoryStream.ToArray();
        }
    }
}
