// Stands in for ApfinoService.Wrapper.ApfinoServiceWrapperBaseBase / ApfinoServiceWrapperBase (Apfino client
// library): the HTTP side every service wrapper shares. A call is a JSON POST of the request to
// <ApfinoServiceUrl>/<area>/<operation>, answered with the JSON of the response; the access token is asked for
// once (auth/token, with the client id and secret) and then sent as a bearer token. The HTTP client and the token
// are handed back to the caller (flurlClientObject, AccessToken) so that the next wrapper reuses them.
using System;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ApfinoService.Errors;
using Flurl.Http;
using Newtonsoft.Json;

namespace ApfinoService.Wrapper
{
    public class ApfinoServiceWrapperBaseBase
    {
        /// <summary>
        /// The service address: environment variable APFINO_SERVICE_URL, else appSettings key ApfinoServiceUrl.
        /// </summary>
        public static string ServiceUrl
        {
            get
            {
                string url = Environment.GetEnvironmentVariable("APFINO_SERVICE_URL");
                if (string.IsNullOrEmpty(url))
                    url = ConfigurationManager.AppSettings["ApfinoServiceUrl"];
                return url;
            }
        }

        /// <summary>The HTTP client (a Flurl client), kept by the caller between wrappers.</summary>
        public object flurlClientObject { get; protected set; }

        protected readonly bool useFastClient;

        public ApfinoServiceWrapperBaseBase(object _flurlClient, bool useFastClient = true)
        {
            flurlClientObject = _flurlClient;
            this.useFastClient = useFastClient;
        }

        private FlurlClient Client
        {
            get
            {
                string url = ServiceUrl;
                if (string.IsNullOrEmpty(url))
                    throw new ApfinoTimeoutException("Apfino service address is not set (ApfinoServiceUrl).");
                var client = flurlClientObject as FlurlClient;
                if (client == null || client.BaseUrl != url)
                {
                    client = new FlurlClient(url);
                    flurlClientObject = client;
                }
                return client;
            }
        }

        protected virtual string BearerToken() => null;

        /// <summary>Sends the request to area/operation and returns the answer read as T.</summary>
        protected internal T Post<T>(string _area, string _operation, object _request)
        {
            var request = Client.Request(_area, _operation).WithTimeout(useFastClient ? 30 : 120);
            string token = BearerToken();
            if (!string.IsNullOrEmpty(token))
                request = request.WithOAuthBearerToken(token);
            try
            {
                var response = Task.Run(() => request.PostJsonAsync(_request ?? new object())).GetAwaiter().GetResult();
                string body = Task.Run(() => response.Content.ReadAsStringAsync()).GetAwaiter().GetResult();
                if (string.IsNullOrWhiteSpace(body))
                    return default(T);
                return JsonConvert.DeserializeObject<T>(body);
            }
            catch (FlurlHttpTimeoutException ex)
            {
                throw new ApfinoTimeoutException(ex.Message, ex);
            }
            catch (FlurlHttpException ex)
            {
                var status = ex.Call?.HttpStatus;
                if (status == null)
                    throw new ApfinoTimeoutException(ex.Message, ex);
                if (status == System.Net.HttpStatusCode.Unauthorized || status == System.Net.HttpStatusCode.Forbidden)
                    throw new AuthClientAccessDeniedException(ex.Message, ex);
                string answer = null;
                try { answer = Task.Run(() => ex.GetResponseStringAsync()).GetAwaiter().GetResult(); } catch { }
                throw new CfcException(string.IsNullOrEmpty(answer) ? ex.Message : answer, ((int)status).ToString(), ex);
            }
        }

        /// <summary>Only the digits of an account number (spaces, dashes and a country prefix dropped).</summary>
        public static string NormalizeAccountNumber(string _accountNo)
        {
            if (_accountNo == null)
                return null;
            return new string(_accountNo.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
        }

        /// <summary>The NIP as its digits only.</summary>
        public static string NormalizeTaxID(string _taxId)
        {
            if (_taxId == null)
                return null;
            return new string(_taxId.Where(char.IsDigit).ToArray());
        }

        /// <summary>The phone number without the international prefix (+48 / 0048), spaces and signs.</summary>
        public static string NormalizePhone(string _phone)
        {
            if (_phone == null)
                return null;
            string digits = Regex.Replace(_phone, @"[^\d+]", "");
            if (digits.StartsWith("+48")) digits = digits.Substring(3);
            else if (digits.StartsWith("0048")) digits = digits.Substring(4);
            return digits.Replace("+", "");
        }
    }

    /// <summary>
    /// A wrapper that calls on behalf of a client: it signs in with the client id and secret (and the accounting
    /// office's NIP when given) unless it already holds an access token.
    /// </summary>
    public class ApfinoServiceWrapperBase : ApfinoServiceWrapperBaseBase
    {
        protected readonly string secret;
        protected readonly string clientID;
        protected readonly string taxID;

        public string AccessToken { get; protected set; }

        public ApfinoServiceWrapperBase(string _secret, string _clientID, string _taxID, object _flurlClient, string _accessToken, bool useCFCRestApiIdsIfSet = true, bool tryRefreshExpiredTokens = false)
            : base(_flurlClient, true)
        {
            secret = _secret;
            clientID = _clientID;
            taxID = _taxID;
            AccessToken = _accessToken;
        }

        private class TokenRequest { public string ClientId; public string Secret; public string TaxId; }
        private class TokenResponse { public string AccessToken; }

        protected override string BearerToken()
        {
            if (signingIn)
                return null;
            if (string.IsNullOrEmpty(AccessToken))
            {
                if (string.IsNullOrEmpty(clientID) || string.IsNullOrEmpty(secret))
                    throw new BadExchangeKeyNoSecretOrClientIDException("No client id or secret for the Apfino service.");
                AccessToken = null;
                var answer = PostUnsigned<TokenResponse>("auth", "token", new TokenRequest { ClientId = clientID, Secret = secret, TaxId = taxID });
                if (string.IsNullOrEmpty(answer?.AccessToken))
                    throw new AuthClientAccessDeniedException("The Apfino service gave no access token.");
                AccessToken = answer.AccessToken;
            }
            return AccessToken;
        }

        private bool signingIn;

        private T PostUnsigned<T>(string _area, string _operation, object _request)
        {
            signingIn = true;
            try { return Post<T>(_area, _operation, _request); }
            finally { signingIn = false; }
        }

        private class ExchangeKeyRequest { public string ExchangeKey; public string TaxId; }
        private class ExchangeKeyResponse { public bool Valid; public string Secret; public string ClientId; }

        /// <summary>
        /// Has the service check the exchange key the user pasted (for the company's NIP) and give the client id
        /// and secret it stands for.
        /// </summary>
        public static bool VerifyExchangeKey(string _exchangeKey, string _taxID, out string _secret, out string _clientID, bool useCFCRestApiIdsIfSet = true)
        {
            _secret = _clientID = "";
            if (string.IsNullOrEmpty(_exchangeKey))
                return false;
            var wrapper = new ApfinoServiceWrapperBaseBase(null, true);
            var answer = wrapper.Post<ExchangeKeyResponse>("auth", "exchangeKey", new ExchangeKeyRequest { ExchangeKey = _exchangeKey, TaxId = NormalizeTaxID(_taxID) });
            if (answer == null || !answer.Valid)
                return false;
            if (string.IsNullOrEmpty(answer.Secret) || string.IsNullOrEmpty(answer.ClientId))
                throw new BadExchangeKeyNoSecretOrClientIDException("The exchange key holds no client id or secret.");
            _secret = answer.Secret;
            _clientID = answer.ClientId;
            return true;
        }
    }
}
