/*
 * Static wrapper around one shared HttpClient that talks JSON to a declarations server on this
 * machine, at a port that is read from the current user's registry on each use. Every request
 * method first calls ConfigureHttpClient, which probes the server over TCP and rebuilds the shared
 * client when the probe fails or the published port has moved. It then sends a GET or POST built
 * from DocumentInfo.GetUrl and passes the reply to CheckResponse, which throws on any non-success
 * status. The shared static state is the client, the Configured flag, the fallback port and the
 * flag behind CompactJson, which every DTO serialization and the filled-declaration dump consult.
 */
using log4net;
using Optima.ERP;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using Optima.Common.Logic.Services.DeklaracjeWeb.Common;
using System.Net.Sockets;
using Optima.Common.Exceptions;
using Optima.Common;
using Microsoft.Win32;
using System.Threading;

namespace Optima.Common.Logic.Services.DeklaracjeWeb
{
    public class DeklaracjeHttpClient
    {
        /// <summary>
        /// Fallback port, used only when the registry yields no usable value; the Port setter
        /// changes it.
        /// </summary>
        private static int port = 5000;
        /// <summary>
        /// Host used both for the TCP probe in WaitForConnection and for the client's base address.
        /// </summary>
        private static string hostName = "localhost";

        /// <summary>
        /// Subkey under HKEY_CURRENT_USER where the server publishes the port it listens on;
        /// AccessPortKey names the value read inside it.
        /// </summary>
        private static string SectionKey = @"SOFTWARE\Dalnerix Tax Forms";
        private static string AccessPortKey = "CurrentPort";

        /// <summary>
        /// Single client shared by every request method; ResetHttpClient can set it to null, and
        /// ConfigureHttpClient creates a new one in that case.
        /// </summary>
        private static HttpClient client = new HttpClient();
        /// <summary>
        /// True once the shared client has its base address and headers; ResetHttpClient clears it
        /// so the next ConfigureHttpClient rebuilds.
        /// </summary>
        private static bool configured = false;
        /// <summary>
        /// Read as CompactJson; each DTO Serialize call receives its negation, and while it is
        /// false GeneratXmlEDeclarationAsync also writes the request body to disk.
        /// </summary>
        private static bool attachmentEnable = false;

        public static bool CompactJson
        {
            get => attachmentEnable;
            set => attachmentEnable = value;
        }

        /// <summary>
        /// The host's CIV access flag, copied from OptimaContext.IsCivAccessGranted by DeklaracjaWeb.Initialize.
        /// </summary>
        public static bool CIV { get; set; }


        private static log4net.ILog logger = null;
        /// <summary>
        /// Logger is created lazily on first access and is named after the DeklaracjaWeb type, so
        /// this client's messages share that logger.
        /// </summary>
        public static log4net.ILog Logger
        {
            get
            {
                if (logger == null)
                    logger = log4net.LogManager.GetLogger(typeof(DeklaracjaWeb));
                return logger;
            }
        }

        static DeklaracjeHttpClient()
        {
            //domyślny port serwera
            port = 5000;
            //domyślny adres ip serwera -> localhost
            hostName = "localhost";
        }


        #region Communication stuff

        /// <summary>
        /// Reads the error body synchronously by blocking on the async read, logs it at debug
        /// level, then always throws DeklaracjeWebException built from the response.
        /// </summary>
        private static void myParseErrors(HttpResponseMessage response)
        {
            var response_string = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            Logger.Debug("Error response content: " + response_string);
            throw new DeklaracjeWebException(response);
        }

        /// <summary>
        /// A non-success status never produces false for callers: myParseErrors throws first, so
        /// request methods only see true or an exception.
        /// </summary>
        public static bool CheckResponse(HttpResponseMessage _response)
        {
            if (!_response.IsSuccessStatusCode)
            {
                myParseErrors(_response);
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Polls the registry up to 100 times with 100 ms pauses, so a missing or zero value costs
        /// about 10 seconds of sleeping before 0 is returned. Example: if the value shows up on the
        /// third read, the method returns after two pauses (about 200 ms).
        /// </summary>
        protected static int GetPortFromRegistry()
        {
            int iPort = 0;
            for (int i = 0; i < 100; i++)
            {
                iPort = GetPortFromRegistryEx();
                if (iPort != 0)
                    break;
                else
                    Thread.Sleep(100);
            }
            return iPort;
        }

        /// <summary>
        /// Returns 0 when the key or value is absent, or when reading or converting throws (for
        /// example a non-numeric value); the exception is only logged at debug level. The key is
        /// closed in finally on every path.
        /// </summary>
        protected static int GetPortFromRegistryEx()
        {
            int iPort = 0;
            RegistryKey objKey = null;
            try
            {
                Logger.Debug("GetPortFromRegistry time(" + DateTime.Now.ToLongTimeString() + ")");
                objKey = Registry.CurrentUser.OpenSubKey(SectionKey);
                if (objKey != null)
                {
                    object oValue = objKey.GetValue(AccessPortKey);
                    if (oValue != null)
                        iPort = Convert.ToInt32(oValue);
                    else
                        Logger.Debug($"GetPortFromRegistry value({AccessPortKey}) is NULL");
                }
                else
                    Logger.Debug($"GetPortFromRegistry key({SectionKey}) is NULL");
            }
            catch (Exception ex)
            {
                Logger.Debug($"GetPortFromRegistry Exception: {ex.Message}", ex);
            }
            finally
            {
                if (objKey != null)
                    objKey.Close();
            }
            return iPort;
        }

        /// <summary>
        /// Every read goes through the registry poll, so code that reads Port repeatedly can wait
        /// repeatedly. Example: registry holds 5123, so Port returns 5123; registry value missing,
        /// so after the poll gives up Port returns the field value (5000 unless the setter changed
        /// it).
        /// </summary>
        public static int Port
        {
            get
            {
                int iPort = GetPortFromRegistry();
                iPort = iPort == 0 ? port : iPort;
                return iPort;
            }
            set
            {
                port = value;
            }
        }

        public static bool Configured
        {
            get => configured;
            set => configured = value;
        }

        /// <summary>
        /// Constructing an instance only triggers the shared static configuration; instances carry
        /// no state of their own.
        /// </summary>
        public DeklaracjeHttpClient()
        {
            ConfigureHttpClient();
        }

        /// <summary>
        /// Configured is cleared before disposal so the next ConfigureHttpClient rebuilds even if
        /// cancelling or disposing throws; the finally block always drops the reference.
        /// </summary>
        public static void ResetHttpClient()
        {
            Configured = false;
            try
            {
                client?.CancelPendingRequests();
                client?.Dispose();
            }
            catch (Exception e)
            {
                Logger.Debug("DeklaracjeHttpClient::ResetHttpClient exception", e);
            }
            finally
            {
                client = null;
            }
        }

        /// <summary>
        /// Returns true when the existing client's base address port differs from the current Port,
        /// which ConfigureHttpClient treats as a reason to reset; it returns false when there is no
        /// client or no base address yet.
        /// </summary>
        private static bool CompareHttpClientPort()
        {
            if (client == null || client.BaseAddress == null)
                return false;
            else
                return client.BaseAddress.Port == Port ? false : true;
        }

        /// <summary>
        /// Runs before each request. A failed probe or a moved port resets the client, but
        /// configuration still continues afterwards, so a fresh client is built even when the
        /// server did not answer. When nothing changed, Configured short-circuits and the existing
        /// client is reused.
        /// </summary>
        private static void ConfigureHttpClient()
        {
            if (!WaitForConnection() || CompareHttpClientPort())
                ResetHttpClient();

            if (Configured)
                return;
            
            if (client == null)
                client = new HttpClient();

            // Port is read again here, so the base address uses the latest registry value.
            // Relative request paths are resolved against this base address.
            client.BaseAddress = new Uri(string.Format("http://{0}:{1}/api/", hostName, Port));

            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/zip"));
            client.DefaultRequestHeaders.Clear();

            // Default headers were cleared just above, so this User-Agent is attached to every
            // later request from this client.
            client.DefaultRequestHeaders.Add("User-Agent", "Optima Delegacje User-Agent");

            Configured = true;
        }

        /// <summary>
        /// Makes up to five TCP connect attempts with no pause between them. A SocketException
        /// moves on to the next attempt, any other exception ends the loop. Each attempt reads
        /// Port, so every try may itself wait on the registry poll. The socket is closed in finally
        /// on every path, and the method returns true on the first successful connect.
        /// </summary>
        public static bool WaitForConnection()
        {
            bool result = false;
            for (int i = 0; i < 5; i++)
            {
                TcpClient tcpClient = null;
                try
                {
                    tcpClient = new TcpClient();
                    tcpClient.Connect(hostName ?? "", Port);
                    result = true;
                    Logger.Info("DeklaracjeHttpClient::WaitForConnection - OK");
                    break;
                }
                catch (SocketException se)
                {
                    Logger.Info("DeklaracjeHttpClient::WaitForConnection - SocketException: ", se);
                }
                catch (Exception ex)
                {
                    Logger.Info("DeklaracjeHttpClient::WaitForConnection - Exception: ", ex);
                    break;
                }
                finally
                {
                    if (tcpClient != null)
                        tcpClient.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// WaitForConnectionEx moze wyrzucic wyjatej
        /// </summary>
        public static bool WaitForConnectionEx()
        {
            // Gives callers that need a hard failure an OptimaMessageException carrying the
            // deklaracjeWebErrorOnSocket id instead of a false result.
            if (!WaitForConnection())
                throw new OptimaMessageException(OptimaMessageId.deklaracjeWebErrorOnSocket);

            return true;
        }

        #endregion

        #region Raw communication methodsee

        /// <summary>
        /// Like the other GET helpers below, this one returns the response body as a string boxed
        /// in object. The URL is built by DocumentInfo.GetUrl from an endpoint and a parameter
        /// type, which differ from helper to helper.
        /// </summary>
        private async static Task<object> GetSchema(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            object result = null;

            HttpResponseMessage _response = await client.GetAsync(_documentInfo.GetUrl(Urls.Schema, UrlParamType.docversys));
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }

        private async static Task<object> GetVersions(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            object result = null;

            HttpResponseMessage _response = await client.GetAsync(_documentInfo.GetUrl(Urls.Versions, UrlParamType.doc));
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }

        private async static Task<object> GetModel(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            object result = null;

            HttpResponseMessage _response = await client.GetAsync(_documentInfo.GetUrl(Urls.Model, UrlParamType.docversys));
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }
        
        private async static Task<object> GetValidation(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            object result = null;

            HttpResponseMessage _response = await client.GetAsync(_documentInfo.GetUrl(Urls.Validation, UrlParamType.docver));
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }

        private async static Task<object> GetAttachment(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            object result = null;

            HttpResponseMessage _response = await client.GetAsync(_documentInfo.GetUrl(Urls.Attachemnt, UrlParamType.docversys));
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }
        
        private async static Task<object> GetAttachmentVersions(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            object result = null;

            HttpResponseMessage _response = await client.GetAsync(_documentInfo.GetUrl(Urls.AttachemntVersions, UrlParamType.docversys));
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }

        public async static Task<object> GetInit()
        {
            ConfigureHttpClient();
            object result = null;
            // Uses the Init path directly with no DocumentInfo, so it resolves only against the
            // client's base address.
            HttpResponseMessage _response = await client.GetAsync(Urls.Init);
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }

        private async static Task<object> GetOffices()
        {
            ConfigureHttpClient();
            object result = null;
            HttpResponseMessage _response = await client.GetAsync(Urls.Offices);
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }

        private async static Task<object> GetOpp()
        {
            ConfigureHttpClient();
            object result = null;
            HttpResponseMessage _response = await client.GetAsync(Urls.Opp);
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }
        
        /// <summary>
        /// Configures the client and returns null; no request is sent.
        /// </summary>
        private async static Task<object> GetUpo(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            object result = null;

            return result;
        }
        
        /// <summary>
        /// Configures the client and returns null; no request is sent.
        /// </summary>
        private async static Task<object> GetState(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            object result = null;

            return result;
        }
        
        /// <summary>
        /// Posts a fixed string body, labelled as JSON, to the FilledForm endpoint and returns the
        /// reply body.
        /// </summary>
        private async static Task<object> GetClosedPeriods()
        {
            ConfigureHttpClient();
            object result = null;
            StringContent _content = new StringContent("documet=CIT-8", Encoding.UTF8, "application/json");

            HttpResponseMessage _response = await client.PostAsync(Urls.FilledForm, _content);
            if (CheckResponse(_response))
            {
                string _resultContent = await _response.Content.ReadAsStringAsync();
                result = _resultContent;
            }
            return result;
        }

        private async static Task<object> GetFormRegister(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            object result = null;
            HttpResponseMessage _response = await client.GetAsync(_documentInfo.GetUrl(Urls.FormRegister, UrlParamType.token));
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            return result;
        }
        
        /// <summary>
        /// Whatever is read, the result goes to SetDesktopReturnData before it is logged and
        /// returned, so the DocumentInfo holds the server's filled form when the method returns.
        /// </summary>
        public async static Task<object> GetFilledForm(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            Logger.Debug($"DeklaracjaWeb::GetFilledForm({UrlParamType.token})");
            object result = null;
            HttpResponseMessage _response = await client.GetAsync(_documentInfo.GetUrl(Urls.FilledForm, UrlParamType.token));
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }
            _documentInfo.SetDesktopReturnData(result);
            Logger.Debug(result);
            return result;
        }
        
        /// <summary>
        /// SetActionsDesktopReturnData receives the raw body; a non-empty string from it replaces
        /// the result, while null or empty keeps the raw body. Example: if it returns a status
        /// text, that text is returned in place of the response body.
        /// </summary>
        public async static Task<object> GetAction(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            Logger.Debug($"DeklaracjaWeb::GetAction({UrlParamType.token})");
            object result = null;
            HttpResponseMessage _response = await client.GetAsync(_documentInfo.GetUrl(Urls.Action, UrlParamType.token));
            if (CheckResponse(_response))
            {
                string _content = await _response.Content.ReadAsStringAsync();
                result = _content;
            }

            string checkString = _documentInfo.SetActionsDesktopReturnData(result);
            result = string.IsNullOrEmpty(checkString) ? result : checkString;

            Logger.Debug(result);
            return result;
        }

        /// <summary>
        /// Incoming
        /// </summary>
        public async static Task<string> RegisterNewFormToFill(DocumentInfo _documentInfo)
        {
            // Builds an IncomingDeclarationDto from the document and posts it to the new-form
            // registration endpoint with a document/version URL. Returns the response body, or an
            // empty string only if no body was assigned.
            ConfigureHttpClient();
            Logger.Debug("DeklaracjaWeb::RegisterNewFormToFill()");
            string result = "";

            IncomingDeclarationDto d = new IncomingDeclarationDto(_documentInfo);
            string s = d.Serialize(!attachmentEnable);
            StringContent _content = new StringContent(s, Encoding.UTF8, "application/json");
            Logger.Debug(s);
            HttpResponseMessage _response = await client.PostAsync(_documentInfo.GetUrl(Urls.FormRegisterNew, UrlParamType.docver), _content);
            if (CheckResponse(_response))
            {
                string _resultContent = await _response.Content.ReadAsStringAsync();
                result = _resultContent;
            }
            Logger.Debug(result);
            return result;
        }

        /// <summary>
        /// Incoming
        /// </summary>
        public async static Task<string> RegisterPreviouslyFilledFormForEdit(DocumentInfo _documentInfo)
        {
            // Same DTO and body as RegisterNewFormToFill, but the URL also carries the token
            // (docvertoken) so the server can tie the request to an earlier filled form.
            ConfigureHttpClient();
            Logger.Debug("DeklaracjaWeb::RegisterPreviouslyFilledFormForEdit()");
            string result = "";

            IncomingDeclarationDto d = new IncomingDeclarationDto(_documentInfo);
            string s = d.Serialize(!attachmentEnable);
            StringContent _content = new StringContent(s, Encoding.UTF8, "application/json");
            Logger.Debug(s);
            HttpResponseMessage _response = await client.PostAsync(_documentInfo.GetUrl(Urls.FormRegisterEdit, UrlParamType.docvertoken), _content);
            if (CheckResponse(_response))
            {
                string _resultContent = await _response.Content.ReadAsStringAsync();
                result = _resultContent;
            }
            Logger.Debug(result);
            return result;
        }

        /// <summary>
        /// Incoming
        /// </summary>
        public async static Task<string> Recalculate(DocumentInfo _documentInfo)
        {
            // Same request shape as RegisterNewFormToFill, posted to the recalculation endpoint
            // with a document/version URL.
            ConfigureHttpClient();
            Logger.Debug("DeklaracjaWeb::Recalculate()");
            string result = "";

            IncomingDeclarationDto d = new IncomingDeclarationDto(_documentInfo);
            string s = d.Serialize(!attachmentEnable);
            StringContent _content = new StringContent(s, Encoding.UTF8, "application/json");
            Logger.Debug(s);
            HttpResponseMessage _response = await client.PostAsync(_documentInfo.GetUrl(Urls.FormRegisterRecalulation, UrlParamType.docver), _content);
            if (CheckResponse(_response))
            {
                string _resultContent = await _response.Content.ReadAsStringAsync();
                result = _resultContent;
            }
            Logger.Debug(result);
            return result;
        }

        /// <summary>
        /// Incoming
        /// </summary>
        public async static Task<string> Correction(DocumentInfo _documentInfo)
        {
            // Same request shape as RegisterNewFormToFill, posted to the correction endpoint with
            // a document/version URL.
            ConfigureHttpClient();
            Logger.Debug("DeklaracjaWeb::Correction()");
            string result = "";

            IncomingDeclarationDto d = new IncomingDeclarationDto(_documentInfo);
            string s = d.Serialize(!attachmentEnable);
            StringContent _content = new StringContent(s, Encoding.UTF8, "application/json");
            Logger.Debug(s);
            HttpResponseMessage _response = await client.PostAsync(_documentInfo.GetUrl(Urls.FormRegisterCorrection, UrlParamType.docver), _content);
            if (CheckResponse(_response))
            {
                string _resultContent = await _response.Content.ReadAsStringAsync();
                result = _resultContent;
            }
            Logger.Debug(result);
            return result;
        }

        /// <summary>
        /// Incoming
        /// </summary>
        public async static Task<string> GeneratXmlEDeclarationAsync(DocumentInfo _documentInfo)
        {
            ConfigureHttpClient();
            Logger.Debug("DeklaracjaWeb::GeneratXmlEDeclarationAsync()");
            string result = "";

            // This body is FilledDeclaration serialized by Json.NET directly, not a DTO, so the
            // CompactJson flag does not change its format.
            string s = JsonConvert.SerializeObject(_documentInfo.FilledDeclaration);
            // While CompactJson is false, the body is also saved as FilledDeclaration.json in a
            // Logs folder under the user's application data folder, in a subfolder chosen by
            // ErpInfo.IsOptima. The file is overwritten on each call and is skipped when the
            // folder does not exist.
            if (!attachmentEnable)
            {
                string path = Optima.ERP.ErpInfo.IsOptima ? "Opt!ma" : "Dalnerix HR";
                path = $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\Dalnerix\\{path}\\Logs\\";
                string filePath = "FilledDeclaration.json";
                string fullPath = path + filePath;
                if (Directory.Exists(path))
                    File.WriteAllText(fullPath, s);
            }
            StringContent _content = new StringContent(s, Encoding.UTF8, "application/json");
            Logger.Debug(s);
            HttpResponseMessage _response = await client.PostAsync(_documentInfo.GetUrl(Urls.FilledFormGeneratXmlEDeclaration, UrlParamType.docver), _content);
            if (CheckResponse(_response))
            {
                string _resultContent = await _response.Content.ReadAsStringAsync();
                result = _resultContent;
            }
            Logger.Debug(result);
            return result;
        }

        /// <summary>
        /// Incoming
        /// </summary>
        public async static Task<int> Print(DocumentInfo _documentInfo)
        {
            // Returns 1 on a success status. A failing status surfaces as the exception thrown by
            // CheckResponse rather than as 0.
            ConfigureHttpClient();
            Logger.Debug("DeklaracjaWeb::Print()");
            int result = 0;

            PrintDataDto d = new PrintDataDto(_documentInfo);
            string s = d.Serialize(!attachmentEnable);
            StringContent _content = new StringContent(s, Encoding.UTF8, "application/json");
            Logger.Debug(s);
            HttpResponseMessage _response = await client.PostAsync(_documentInfo.GetUrl(Urls.ApiPrintoutPrint, UrlParamType.docver), _content);
            // Only the status is used; the response body is never read.
            result = CheckResponse(_response) ? 1 : 0;
            Logger.Debug(result);
            return result;
        }
        
        /// <summary>
        /// Incoming
        /// </summary>
        public async static Task<int> Export(DocumentInfo _documentInfo)
        {
            // Mirrors Print, but builds an ExportDataDto and posts it to the export endpoint,
            // returning 1 on success.
            ConfigureHttpClient();
            Logger.Debug("DeklaracjaWeb::Export()");
            int result = 0;

            ExportDataDto d = new ExportDataDto(_documentInfo);
            string s = d.Serialize(!attachmentEnable);
            StringContent _content = new StringContent(s, Encoding.UTF8, "application/json");
            Logger.Debug(s);
            HttpResponseMessage _response = await client.PostAsync(_documentInfo.GetUrl(Urls.ApiPrintoutExport, UrlParamType.docver), _content);
            result = CheckResponse(_response) ? 1 : 0;
            Logger.Debug(result);
            return result;
        }


        /// <summary>
        /// Incoming
        /// </summary>
        public async static Task<bool> SendFormDefinition(DocumentInfo _documentInfo)
        {
            // Streams the declaration definition returned by GetDeclarationDefinition as the raw
            // POST body, with no content type set. The using block disposes the stream only after
            // the response has arrived.
            ConfigureHttpClient();
            Logger.Debug("DeklaracjaWeb::SendFormDefinition()");
            bool result = false;
            using (var _stream = _documentInfo.GetDeclarationDefinition())
            {

                StreamContent _content = new StreamContent(_stream);
                HttpResponseMessage _response = await client.PostAsync(_documentInfo.GetUrl(Urls.FormDefinition, UrlParamType.docversys), _content);
                result = CheckResponse(_response);
                // Logs the response object itself, not its body.
                Logger.Debug(_response);
            }
            Logger.Debug(result);
            return result;
        }

        #endregion
    }
}
