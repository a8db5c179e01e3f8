/*
 * Requests item descriptions and translations through an OpenAiAccess client. The first call on a
 * handler gets its access token from ErpTokenProvider and keeps it for that handler. Each request
 * builds a client with the stored token. On HTTP 401 the handler fetches a new token and retries
 * exactly once, then returns the second result whatever its status. The service URL is read once
 * and cached in a static field shared by all handlers.
 */
using AccessTokens;
using OpenAiProvider;
using OpenAiProvider.Data;
using System;
using System.Configuration;
using System.Net;
using System.Threading.Tasks;

namespace Optima.Common.Logic.OpenAiConnector
{
    public class OpenAiHandler
    {
		/// <summary>
		/// Empty until the first request. Both methods share it, so a token refreshed by one is
		/// reused by the other.
		/// </summary>
		string token;

		private static string _openAiUrl;

		public static string OpenAiUrl
        {
			get
            {
				// The URL is resolved on first access only, so a later change to the OpenAiUrl
				// setting is not picked up until the process restarts.
				if (_openAiUrl == null)
                {
					var configValue = ConfigurationManager.AppSettings.Get("OpenAiUrl");
					// A missing, empty or whitespace-only setting falls back to the built-in
					// default.
					if (!string.IsNullOrWhiteSpace(configValue))
                    {
						_openAiUrl = configValue;
                    }
                    else
					{
						_openAiUrl = "https://ws.services.example/services/";
					}
				}
				return _openAiUrl;
			}
		}

        public OpenAiHandler()
        {
			token = String.Empty;
        }

        public async Task<ItemDescriptionResponse> GenerateDescription(OptimaContext context, string itemName)
        {
            // Only an empty string triggers a fetch here. If the provider itself returns an empty
            // token, it is fetched again on every call.
            if (token == String.Empty)
            {
				token = ErpTokenProvider.GetAccessToken(context);
			}
            // The client holds the token it was built with, so the retry below builds a new one
            // with the fresh token.
            OpenAiAccess access = new OpenAiAccess(OpenAiUrl, token);
			var result = await access.GenerateItemDescription(itemName);
			// Only a single retry is made. A second 401 is returned to the caller as it is.
			if (result.Status == HttpStatusCode.Unauthorized)
			{
				token = ErpTokenProvider.GetAccessToken(context);
				access = new OpenAiAccess(OpenAiUrl, token);
				result = await access.GenerateItemDescription(itemName);
			}
			return result;
		}

		/// <summary>
		/// Follows the same token and retry steps as GenerateDescription, but calls the translation
		/// endpoint.
		/// </summary>
		public async Task<ItemDescriptionResponse> TranslateDescription(OptimaContext context, string description)
        {
            if (token == String.Empty)
            {
                token = ErpTokenProvider.GetAccessToken(context);
            }
            OpenAiAccess access = new OpenAiAccess(OpenAiUrl, token);
            var result = await access.TranslateItemDescription(description);
			if (result.Status == HttpStatusCode.Unauthorized)
			{
				token = ErpTokenProvider.GetAccessToken(context);
				access = new OpenAiAccess(OpenAiUrl, token);
				result = await access.TranslateItemDescription(description);
			}
			return result;
		}
    }

}
