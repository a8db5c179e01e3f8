// Stands in for the bank drivers of the bank web-service client library (BnkService.PKOBP, .Citi, .Santander,
// .mBank, .MilleNet, .Offline): each sends an operation as a JSON POST to <EndpointAddress>/<operation> and reads
// the JSON answer. A request that does not reach the bank comes back with RequestSentOK false and the error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
using Optima.Common.Enums;

namespace BnkService
{
    public abstract class BnkServiceDriver : IBnkService
    {
        private Session session;

        /// <summary>
        /// Posts the request to the operation of the service at request.EndpointAddress and reads the answer;
        /// when the service cannot be reached or answers with an error, the answer says so (RequestSentOK false).
        /// </summary>
        protected TResponse Send<TResponse>(string _operation, RequestBase _request) where TResponse : ResponseBase, new()
        {
            try
            {
                if (string.IsNullOrEmpty(_request?.EndpointAddress))
                    throw new InvalidOperationException("The bank format gives no service address.");
                var http = (HttpWebRequest)WebRequest.Create(_request.EndpointAddress.TrimEnd('/') + "/" + _operation);
                http.Method = "POST";
                http.ContentType = "application/json; charset=utf-8";
                if (_request.ConnectionSettings?.Timeout != null)
                    http.Timeout = (int)_request.ConnectionSettings.Timeout.Value.TotalMilliseconds;
                string token = _request.LoginData?.Session?.Token ?? session?.Token;
                if (!string.IsNullOrEmpty(token))
                    http.Headers["Authorization"] = "Bearer " + token;
                byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(_request));
                using (var stream = http.GetRequestStream())
                    stream.Write(body, 0, body.Length);
                using (var answer = (HttpWebResponse)http.GetResponse())
                using (var reader = new StreamReader(answer.GetResponseStream(), Encoding.UTF8))
                {
                    var response = JsonConvert.DeserializeObject<TResponse>(reader.ReadToEnd()) ?? new TResponse();
                    response.RequestSentOK = true;
                    if (response.Session?.Token != null)
                        session = response.Session;
                    return response;
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse failed)
            {
                string text;
                using (var reader = new StreamReader(failed.GetResponseStream(), Encoding.UTF8))
                    text = reader.ReadToEnd();
                return new TResponse { RequestSentOK = false, ErrorCode = ((int)failed.StatusCode).ToString(), ErrorMessageDescription = string.IsNullOrEmpty(text) ? ex.Message : text };
            }
            catch (Exception ex)
            {
                return new TResponse { RequestSentOK = false, ErrorMessageDescription = ex.Message };
            }
        }

        public virtual LogInResponse LogIn(LogInRequest _request, bool _runOnRDPClient) => Send<LogInResponse>("LogIn", _request);

        public virtual LogOutResponse LogOut(LogOutRequest _request, bool _runOnRDPClient)
        {
            var response = Send<LogOutResponse>("LogOut", _request);
            if (response.RequestSentOK)
                session = null;
            return response;
        }

        public bool IsLoggedIn() => !string.IsNullOrEmpty(session?.Token);

        public SignatureStatementDeclarationResponse GetSignatureStatementDeclaration(SignatureStatementDeclarationRequest _request, bool _runOnRDPClient)
            => Send<SignatureStatementDeclarationResponse>("GetSignatureStatementDeclaration", _request);

        /// <summary>The certificates of the user's store that have a private key (those a smart card provides).</summary>
        public List<X509Certificate2> GetCertificatesFromSmartCards(ILoggingConfiguration _loggingConfiguration, bool _onlyValid, bool _runOnRDPClient)
        {
            var result = new List<X509Certificate2>();
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                foreach (var certificate in store.Certificates)
                    if (certificate.HasPrivateKey && (!_onlyValid || (certificate.NotBefore <= DateTime.Now && DateTime.Now <= certificate.NotAfter)))
                        result.Add(certificate);
            }
            finally
            {
                store.Close();
            }
            return result;
        }

        // Payment statuses as ISO 20022 transaction status codes (pain.002): RJCT rejected, CANC cancelled,
        // ACSC/ACCC settled, ACCP/ACSP/ACTC/ACWC/PDNG/RCVD accepted and still being processed.
        public virtual string GetStatusDescription(string _statusCode, string _additionalInfo)
            => string.IsNullOrEmpty(_additionalInfo) ? _statusCode : _statusCode + ": " + _additionalInfo;

        public virtual StanZdarzenia GetStanZdarzeniaOptima(string _statusCode, string _additionalInfo)
        {
            switch ((_statusCode ?? string.Empty).ToUpperInvariant())
            {
                case "ACSC":
                case "ACCC":
                    return StanZdarzenia.PotwierdzonePrzezBank;
                case "RJCT":
                case "CANC":
                    return StanZdarzenia.DoRealizacji;
                default:
                    return StanZdarzenia.WyslaneDoBanku;
            }
        }

        public virtual bool PaymentIsActive(string _statusCode)
        {
            string code = (_statusCode ?? string.Empty).ToUpperInvariant();
            return code != "RJCT" && code != "CANC";
        }

        public virtual bool PaymentOrBatchIsDeleted(string _statusCode) => string.Equals(_statusCode, "CANC", StringComparison.OrdinalIgnoreCase);

        public void Dispose()
        {
            session = null;
        }
    }
}

namespace BnkService.PKOBP
{
    public class BnkServicePKOBP : BnkServiceDriver { }

    /// <summary>
    /// The PKO BP session kept open between calls. The drivers keep no session beyond their own instance, so no
    /// session is open here and a log-out has nothing to send.
    /// </summary>
    public static class PKOBPSession
    {
        public static LogOutResponse LogOut(RunningOn runningOn)
        {
            return new LogOutResponse { RequestSentOK = false };
        }
    }
}

namespace BnkService.Citi
{
    public class BnkServiceCiti : BnkServiceDriver { }
}

namespace BnkService.Santander
{
    public class BnkServiceSantander : BnkServiceDriver { }
}

namespace BnkService.mBank
{
    public class BnkServicemBank : BnkServiceDriver { }
}

namespace BnkService.MilleNet
{
    public class BnkServiceMilleNet : BnkServiceDriver { }
}

namespace BnkService.Offline
{
    /// <summary>Offline exchange: payments and statements go through files, so there is no service to call.</summary>
    public class BnkServiceOffline : BnkServiceDriver { }
}
