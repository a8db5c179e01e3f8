// Stands in for the client of the maker's AI description service (OpenAiProvider.OpenAiAccess). Written from the one
// caller (012 OpenAiHandler): the service is not reachable from here, so each request is refused with
// 503 Service Unavailable and no text.
using System.Net;
using System.Threading.Tasks;
using OpenAiProvider.Data;

namespace OpenAiProvider
{
    public class OpenAiAccess
    {
        private readonly string _serviceUrl;
        private readonly string _token;

        public OpenAiAccess(string serviceUrl, string token)
        {
            _serviceUrl = serviceUrl;
            _token = token;
        }

        public Task<ItemDescriptionResponse> GenerateItemDescription(string itemName)
        {
            return Task.FromResult(Refused());
        }

        public Task<ItemDescriptionResponse> TranslateItemDescription(string description)
        {
            return Task.FromResult(Refused());
        }

        private static ItemDescriptionResponse Refused()
        {
            return new ItemDescriptionResponse { Status = HttpStatusCode.ServiceUnavailable };
        }
    }
}

namespace OpenAiProvider.Data
{
    /// <summary>The service's answer: its HTTP status (the caller retries once on 401).</summary>
    public class ItemDescriptionResponse
    {
        public HttpStatusCode Status { get; set; }
    }
}
