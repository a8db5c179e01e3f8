/*
 * Turns either a licence key or an id and pin into a JSON string and hands it to
 * EncryptionService, which fetches a fresh server key on every call. The result is the encrypted
 * token string.
 */
using System;
using System.Threading.Tasks;
using EncryptionProvider.Services;
using Newtonsoft.Json;
using EncryptionProvider.Data;

namespace EncryptionProvider
{
    public class EncryptorAccess
    {
        private readonly EncryptionService _encryptionService;
        
        public EncryptorAccess(string baseUrl)
        {
	        // Only absolute https URLs pass; relative paths and other schemes throw before any
	        // service is created.
	        if (!(Uri.TryCreate(baseUrl, UriKind.Absolute, out var uriResult) && uriResult.Scheme == Uri.UriSchemeHttps))
		        throw new ArgumentException("Invalid base url", nameof(baseUrl));
            
            _encryptionService = new EncryptionService(baseUrl);
        }

        public async Task<string> GetErpWebServicesAccessToken(string licenseKey)
        {
	        var packageString = JsonConvert.SerializeObject(new Credentials
			{
				LicenceKey = licenseKey
			});
			
	        return await _encryptionService.EncryptCredentials(packageString);
        }

		public async Task<string> GetErpWebServicesAccessToken(string id, string pin)
		{
			// The unused LicenceKey still serialises as an empty string here, and Id as null in
			// the other overload.
			var packageString = JsonConvert.SerializeObject(new Credentials
			{
				Id = id,
				Pin = pin
			});

			return await _encryptionService.EncryptCredentials(packageString);
		}
    }
}
