/*
 * Encrypt returns the 16-byte random IV followed by the CBC ciphertext, and Decrypt reads that
 * layout back, taking the first block as the IV and decrypting the rest with the same derived key.
 * A null string is encrypted as an empty one, so it decrypts to an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Szyfrowanie symetryczne AES 128 CBC dla zapisywanych hasel i tokenow (TextCipher2, iBard24, KSeF, Apfino, e-ZUS).
    /// Klucz dowolnej dlugosci jest skracany do 128 bitow przez SHA-256; losowy IV stoi przed szyfrogramem,
    /// wiec ten sam tekst nie daje dwa razy tego samego wyniku.
    /// </summary>
    public class AesHelper
    {
        private const int BlockSize = 16;
        private readonly byte[] key;

        public AesHelper(byte[] key)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));

            using (SHA256 sha = SHA256.Create())
            {
                // Only the first 16 of the 32 SHA-256 bytes are kept, which gives the 128-bit key
                // that CreateAes sets.
                this.key = new byte[BlockSize];
                Array.Copy(sha.ComputeHash(key), this.key, BlockSize);
            }
        }

        public byte[] Encrypt(string value)
        {
            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    // The CryptoStream must be disposed before ToArray, because its disposal
                    // writes the last padded block. PKCS7 always adds padding, so 5 UTF-8 bytes
                    // give 16+16=32 bytes of output, and 16 bytes give 16+32=48.
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(value ?? string.Empty);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    return output.ToArray();
                }
            }
        }

        public string Decrypt(byte[] value)
        {
            // Any valid output holds at least one IV block and one cipher block and is a whole
            // number of blocks, so shorter or misaligned input is rejected before decryption.
            if (value == null || value.Length < 2 * BlockSize || value.Length % BlockSize != 0)
                throw new CryptographicException("Niepoprawne dane zaszyfrowane.");

            using (Aes aes = CreateAes())
            {
                byte[] iv = new byte[BlockSize];
                Array.Copy(value, iv, BlockSize);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(value, BlockSize, value.Length - BlockSize);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.KeySize = 128;
            aes.Key = key;
            return aes;
        }
    }
}
