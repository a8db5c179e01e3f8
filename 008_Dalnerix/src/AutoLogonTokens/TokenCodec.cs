/*
 * Turns an auto-logon token into a packed string and back. Pack serializes alt, credentials and
 * salt to JSON, encrypts it with certificates from a CertificateStore built from the stored
 * payloads, puts a two-byte version in front and Base64-encodes the result. Unpack reverses these
 * steps, and Create builds the credentials from a random salt before calling Pack.
 */
namespace AutoLogonTokens
{
    using Dalnerix.SSO.Client.Communication.Responses.SSO;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    internal class TokenCodec
    {
        private const ushort TokenVersion = 1;

        private readonly IEnumerable<SecurePayload> payloads;

        public TokenCodec(IEnumerable<SecurePayload> payloads)
        {
            this.payloads = payloads;
        }

        public AutoLogonToken Unpack(string packedValue)
        {
            // A new store is built from the same payloads on each call and disposed when the call
            // ends.
            using (var store = new CertificateStore(this.payloads))
            {
                // Invalid Base64 makes Convert throw FormatException, and fewer than two bytes
                // makes the version read throw.
                byte[] raw = Convert.FromBase64String(packedValue);
                ushort version = BitConverter.ToUInt16(raw, 0);
                byte[] decrypted = CryptoHelper.DecryptWithCertificates(raw.Skip(2).ToArray(), store.GetCertificates());
                var token = JsonConvert.DeserializeObject<AutoLogonToken>(Encoding.UTF8.GetString(decrypted));
                // Version is JSON-ignored, so it comes from the two-byte prefix, and the input
                // string is kept as PackedValue.
                return new AutoLogonToken(version, token.Alt, token.Credentials, token.Salt, packedValue);
            }
        }

        public AutoLogonToken Pack(string alt, string credentials, string salt)
        {
            using (var store = new CertificateStore(this.payloads))
            {
                string json = JsonConvert.SerializeObject(new AutoLogonToken(TokenVersion, alt, credentials, salt));
                byte[] encrypted = CryptoHelper.EncryptWithCertificates(Encoding.UTF8.GetBytes(json), store.GetCertificates());
                // The prefix is the version's two bytes, 01 00 on a little-endian machine, and
                // Unpack reads it back the same way.
                encrypted = BitConverter.GetBytes(TokenVersion).Concat(encrypted).ToArray();
                return new AutoLogonToken(TokenVersion, alt, credentials, salt, Convert.ToBase64String(encrypted));
            }
        }

        public AutoLogonToken Create(char[] password, string username, string alt)
        {
            byte[] saltBytes = CryptoHelper.GenerateRandomBytes(20);
            // The 20 random bytes encode to a 28-character Base64 salt, which Verify decodes back
            // to the same bytes.
            string salt = Convert.ToBase64String(saltBytes);
            string credentials = Convert.ToBase64String(CryptoHelper.ComputeSha512Hash(username.ToCharArray(), password, saltBytes));
            return this.Pack(alt, credentials, salt);
        }
    }
}
