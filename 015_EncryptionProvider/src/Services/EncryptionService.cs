/*
 * Fetches a public key from the base URL plus api/encryptor on every call, RSA-encrypts the
 * credential string with it, and returns base64 of the UTF-8 text made of the key id, a colon and
 * the base64 ciphertext.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using EncryptionProvider.Data;
using Flurl;
using Flurl.Http;

namespace EncryptionProvider.Services
{
    internal class EncryptionService
    {
        private readonly string _baseUrl;

        public EncryptionService(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        private async Task<Key> GetNewPublicKey()
        {
	        return await _baseUrl
		        .AppendPathSegment("api/encryptor")
		        .GetJsonAsync<Key>();
        }

        public async Task<string> EncryptCredentials(string credentials)
        {
	        var key = await GetNewPublicKey();

			var bytesToEncrypt = key.PublicKey;
            // UTF-16 uses two bytes per character, so with a 2048-bit key and PKCS#1 v1.5 padding
            // at most 245 bytes (122 characters) fit.
            var bytes = Encoding.Unicode .GetBytes(credentials);

            byte[] encryptedBytes;
            
            using (var provider = new RSACryptoServiceProvider(2048))
            {
                // The imported blob replaces the generated key, so the blob's key size decides
                // that limit.
                provider.ImportCspBlob(bytesToEncrypt);
                // Passing false selects PKCS#1 v1.5 padding rather than OAEP.
                encryptedBytes = provider.Encrypt(bytes, false);
            }

            return Convert
                .ToBase64String(Encoding
                    .UTF8
                    .GetBytes($"{key.Id.ToString()}:{Convert.ToBase64String(encryptedBytes)}")
                );
        }
    }
}
