/*
 * Tests EncryptorAccess against LocalHttpsServer. The server answers /api/encryptor with a key
 * record holding an id, an expiry one hour ahead and the public half of a fresh 2048-bit RSA key,
 * and the test decrypts the token with the private half. The token is base64 of "keyId:cipher",
 * where cipher is base64 PKCS#1 v1.5 RSA output over UTF-16 JSON that carries the licence key.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using EncryptionProvider;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebServiceClients.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel with each other.
    /// </summary>
    [Collection("https")]
    public class EncryptorAccessTests
    {
        [Fact]
        public void TokenCarriesTheLicenceKeyEncryptedWithTheServicesKey()
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                var keyId = Guid.NewGuid();
                // ExportCspBlob(false) exports only the public key.
                var keyJson = new JObject { ["Id"] = keyId, ["DateExpire"] = DateTime.Now.AddHours(1), ["PublicKey"] = Convert.ToBase64String(rsa.ExportCspBlob(false)) }.ToString();
                using (var server = new LocalHttpsServer((path, headers) => path == "/api/encryptor" ? (200, keyJson) : (404, "")))
                {
                    // Result blocks until the asynchronous token request finishes.
                    var token = new EncryptorAccess(server.BaseUrl).GetErpWebServicesAccessToken("HASP-1234").Result;

                    // Base64 never contains ':', so the split gives exactly the key id and the
                    // cipher.
                    var parts = Encoding.UTF8.GetString(Convert.FromBase64String(token)).Split(':');
                    Assert.Equal(keyId.ToString(), parts[0]);
                    var credentials = JObject.Parse(Encoding.Unicode.GetString(rsa.Decrypt(Convert.FromBase64String(parts[1]), false)));
                    Assert.Equal("HASP-1234", (string)credentials["LicenceKey"]);
                }
            }
        }

        [Fact]
        public void RefusesAnAddressThatIsNotHttps()
        {
            // The constructor rejects a plain http address with ArgumentException.
            Assert.Throws<ArgumentException>(() => new EncryptorAccess("http://127.0.0.1/"));
        }
    }
}
