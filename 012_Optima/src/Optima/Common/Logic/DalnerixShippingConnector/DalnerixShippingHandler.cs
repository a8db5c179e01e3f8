/*
 * Wraps a remote shipping REST service: it signs in, lists carriers and their configuration
 * templates, creates and updates shipment orders, and downloads labels and acceptance reports.
 * Every public operation goes through SendRequest, which first makes sure a login has succeeded,
 * then sends the call through RequestAsync, and signs in once more and retries a single time if
 * the server answers 401. RequestAsync never throws for HTTP error statuses; it returns the raw
 * body together with a ResponseData whose status and error list each caller checks or passes on.
 * Login state, the service hash, the credentials and the HttpClient are static, so every instance
 * shares one session. A RefreshLogin handler must be attached before any request, because the
 * login path throws without one.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Optima.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Optima.Common.Logic.DalnerixShippingConnector
{
    /// <summary>
    /// Sign-in state lives in static fields, so creating a second instance with different
    /// credentials resets the session of every existing instance.
    /// </summary>
    public class DalnerixShippingHandler
    {
        #region Zmienne Statyczne
        private static ILog mLogger;
        private static string mDalnerixShippingUrl = null;
        private static string mSerwerDalnerixShipping = null;

        /// <summary>
        /// Set only by a login that returns an accepted status; cleared by RestartService.
        /// SendRequest checks it before each call, so a request triggers a fresh login after a
        /// reset.
        /// </summary>
        private static bool mIsLogin = false;
        /// <summary>
        /// The last credentials passed to the constructor; compared on each construction to decide
        /// whether the shared session must be dropped.
        /// </summary>
        private static string mNIP = "";
        private static string mServiceHash = "";
        private static string SSOToken = "";

        /// <summary>
        /// Created lazily by the HttpClient property and disposed by RestartService, so it must be
        /// read through the property and never through this field.
        /// </summary>
        private static HttpClient mHttpClient;
        #endregion

        #region Zmienne Publiczne
        /// <summary>
        /// The value is read from app settings once and cached; an empty or whitespace setting
        /// falls back to the built-in default. ShipmentOrderURL appends a path straight onto it, so
        /// a configured value needs a trailing separator.
        /// </summary>
        public static string DalnerixShippingUrl
        {
            get
            {
                if (mDalnerixShippingUrl == null)
                {
                    string server = ConfigurationManager.AppSettings.Get("DalnerixShippingURL");
                    if (!String.IsNullOrWhiteSpace(server))
                    {
                        mDalnerixShippingUrl = server;
                    }
                    else
                    {
                        mDalnerixShippingUrl = "https://shipping.dalnerix.com/dalnerix-shipping/";
                    }
                }

                return mDalnerixShippingUrl;
            }
        }

        /// <summary>
        /// Cached like the URL above and used as the HttpClient base address, so all request paths
        /// are resolved against it.
        /// </summary>
        public static string SerwerDalnerixShipping
        {
            get
            {
                if (mSerwerDalnerixShipping == null)
                {
                    string server = ConfigurationManager.AppSettings.Get("SerwerDalnerixShipping");
                    if (!String.IsNullOrWhiteSpace(server))
                    {
                        mSerwerDalnerixShipping = server;
                    }
                    else
                    {
                        mSerwerDalnerixShipping = "https://shipping.dalnerix.com";
                    }
                }

                return mSerwerDalnerixShipping;
            }
        }

        /// <summary>
        /// Filled in by the RefreshLogin handler. rid and tgt are always sent on login; tin is sent
        /// only when non-empty.
        /// </summary>
        public class LoginEventArg : EventArgs
        {
            public string rid { get; set; }
            public string tgt { get; set; }
            public string tin { get; set; }
            public string ssoToken { get; set; }
        }
        #endregion

        #region Publiczne Zmienne Statyczne
        public static ILog Logger
        {
            get
            {
                if (mLogger == null)
                {
                    mLogger = LogManager.GetLogger(typeof(DalnerixShippingHandler));
                }
                return mLogger;
            }
        }

        /// <summary>
        /// The base address is fixed when the client is created, so a changed server setting takes
        /// effect only after RestartService drops the client and the cached server value is reused.
        /// </summary>
        public static HttpClient HttpClient
        {
            get
            {
                if (mHttpClient == null)
                {
                    mHttpClient = new HttpClient()
                    {
                        BaseAddress = new Uri(SerwerDalnerixShipping)
                    };
                }

                return mHttpClient;
            }
        }

        public static bool IsLogin
        { get { return mIsLogin; } }

        public static string ServiceHash
        { get { return mServiceHash; } }
        #endregion

        /// <summary>
        /// LabelsDownload sends these names to the server exactly as they are spelled here.
        /// </summary>
        public enum PrintingFormat
        {
            PDF,
            PDF_A4,
            ZPL,
            PDF_A6,
            WZ,
            EPL
        }

        /// <summary>
        /// Passing the same NIP and token as the current static values keeps the existing login and
        /// HttpClient; any change resets them before the new values are stored.
        /// </summary>
        public DalnerixShippingHandler(string NIP, string SSOToken)
        {
            if (mNIP != NIP || DalnerixShippingHandler.SSOToken != SSOToken)
            {
                RestartService();
            }

            mNIP = NIP;
            DalnerixShippingHandler.SSOToken = SSOToken;
        }

        /// <summary>
        /// Drops the shared client and login so that the next SendRequest signs in again and builds
        /// a new HttpClient. Any request still running on the old client is affected, since the
        /// client is disposed here.
        /// </summary>
        private void RestartService()
        {
            mHttpClient?.Dispose();
            mHttpClient = null;
            mIsLogin = false;
            mServiceHash = "";
        }

        /// <summary>
        /// Forces the login flow (including the RefreshLogin callback) without sending any other
        /// request; failures surface as the same exceptions Login throws.
        /// </summary>
        public void LoginTest()
        {
            Login();
        }

        #region LoginID

        /// <summary>
        /// Synchronous sign-in shared by every request. It does nothing if already signed in;
        /// otherwise it asks the RefreshLogin handler for fresh credentials, calls the login
        /// endpoint and maps its numeric status to success or one of two message exceptions.
        /// </summary>
        private void Login()
        {
            var arg = new LoginEventArg();
            // Checked before the login flag, so even an already signed-in instance throws when no
            // handler is attached.
            if (RefreshLogin == null)
            {
                throw new ArgumentException("Event RefreshLogin is not set.");
            }

            if (!mIsLogin)
            {
                arg = new LoginEventArg();
                // The handler fills the argument in place; the values it sets are what the async
                // Login sends.
                RefreshLogin(this, arg);
                // Blocks on the async call via Task.Run so it can run from synchronous code; an
                // exception inside the call therefore arrives wrapped in an AggregateException.
                LoginResponse response = Task.Run<LoginResponse>(async () =>
                {
                    return await Login(arg).ConfigureAwait(false);
                }).Result;
                // Deserialize returns null whenever the response was not OK or the body was empty,
                // so a 401, a network failure or a bad body all end here.
                if (response == null)
                {
                    throw new OptimaMessageException(OptimaMessageId.CSCP35225);
                }
                int status = response.status;
                // Status 8 gets exactly one more attempt with credentials fetched again from the
                // handler; whatever status that second call returns is used below.
                if (status == 8)
                {
                    arg = new LoginEventArg();
                    RefreshLogin(this, arg);
                    response = Task.Run<LoginResponse>(async () =>
                    {
                        return await Login(arg).ConfigureAwait(false);
                    }).Result;
                    if (response == null)
                    {
                        throw new OptimaMessageException(OptimaMessageId.CSCP35225);
                    }
                    status = response.status;
                }

                // Only these four statuses count as a successful login; any other value, including
                // a second 8, is logged and thrown.
                if (status == 0 || status == 1 || status == 6 || status == 9)
                {
                    mIsLogin = true;

                    // The first claim whose type matches case-insensitively sets the service hash;
                    // if no claim matches, the hash keeps its previous value (empty after a
                    // reset).
                    foreach (var claim in response.userClaims)
                    {
                        if (claim.type?.ToLower() == "dalnerix.shipping.servicehash")
                        {
                            mServiceHash = claim.value;
                            break;
                        }
                    }
                }
                else
                {
                    Logger.Error(string.Format("Błąd logowania do Dalnerix Shipping status: {0}", status));

                    // Statuses 4, 5 and 10 raise a different message than every other failure
                    // status.
                    if (status == 4 || status == 5 || status == 10)
                    {
                        throw new OptimaMessageException(OptimaMessageId.CSCP35242);
                    }
                    else
                    {
                        throw new OptimaMessageException(OptimaMessageId.CSCP35225);
                    }

                }
            }
        }

        /// <summary>
        /// Must be subscribed before any request; handlers set the fields of the argument they
        /// receive, and the login reads them after the handler returns.
        /// </summary>
        public event EventHandler<LoginEventArg> RefreshLogin;

        /// <summary>
        /// Calls RequestAsync directly rather than SendRequest, so it does not trigger another
        /// login and does not retry on 401.
        /// </summary>
        private async Task<LoginResponse> Login(LoginEventArg loginRequest, CancellationToken cancellationToken = default)
        {
            var postData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("rid", loginRequest.rid),
                new KeyValuePair<string, string>("tgt", loginRequest.tgt)
            };
            // Example: rid "a", tgt "b", empty tin gives the query "rid=a&tgt=b"; a non-empty tin
            // adds "&tin=..." at the end.
            if (!string.IsNullOrEmpty(loginRequest.tin))
            {
                postData.Add(new KeyValuePair<string, string>("tin", loginRequest.tin));
            }
            var requestData = new SendRequestData
            {
                RelPath = "/api/v1/login",
                JsonPayload = "",
                Method = HttpMethod.Get,
                GetQueryParameters = postData
            };

            var (jsonResult, response) = await RequestAsync(requestData, cancellationToken);
            return Deserialize<LoginResponse>(jsonResult, response);
        }

        #endregion

        #region Shipper

        /// <summary>
        /// Metoda używa do pobrania listy usługodawców związanych z usługodawcą SPIC
        /// </summary>
        /// <returns>Lista usługodawców</returns>
        public async Task<List<ShipperConfiguration>> GetShippers(CancellationToken cancellationToken = default)
        {
            // Restricts the list to active carriers.
            var queryParameters = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("active", "true") };

            var requestData = new SendRequestData
            {
                RelPath = "/api/v1/shippers",
                JsonPayload = "",
                Method = HttpMethod.Get,
                GetQueryParameters = queryParameters
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);
            // An empty JSON array or an error response makes Deserialize return null, not an empty
            // list, so callers must handle null.
            return Deserialize<List<ShipperConfiguration>>(jsonResult, response);
        }

        /// <summary>
        /// Metoda używa do pobrania listy dostępnych albumów dla usługodawców
        /// </summary>
        /// <returns>Lista albumów</returns>
        public async Task<List<ShipperMultipack>> GetShippersMultipacks(CancellationToken cancellationToken = default)
        {
            var requestData = new SendRequestData
            {
                RelPath = "/api/v1/shippers/multipacks",
                JsonPayload = "",
                Method = HttpMethod.Get,
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);
            return Deserialize<List<ShipperMultipack>>(jsonResult, response);
        }

        /// <summary>
        /// Metoda używa do pobrania szablonu konfiguracyjnego usługodawcy
        /// </summary>
        /// <param name="shipper">Usługodawca</param>
        /// <returns>Szablon</returns>
        public async Task<List<ShipperTemplateInfo>> GetShippersTemplates(ShipperConfiguration shipper, CancellationToken cancellationToken = default)
        {
            // Lists only active templates for one carrier, picked by that carrier's internal name;
            // a null shipper throws before any request.
            var queryParameters = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("IsActive", "true"),
                new KeyValuePair<string, string>("ShipperInternalNames", shipper.internalName)
            };

            var requestData = new SendRequestData
            {
                RelPath = "/api/v1/shippers/templates",
                JsonPayload = "",
                Method = HttpMethod.Get,
                GetQueryParameters = queryParameters
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);
            return Deserialize<List<ShipperTemplateInfo>>(jsonResult, response);
        }

        /// <summary>
        /// Fetches one template and turns its raw JSON value string into the typed TemplateValue,
        /// then normalizes it for carrier-specific differences.
        /// </summary>
        public async Task<ShipperTemplate> GetShipperTemplate(int id, CancellationToken cancellationToken = default)
        {
            var requestData = new SendRequestData
            {
                RelPath = $"/api/v1/shippers/templates/{id}",
                JsonPayload = "",
                Method = HttpMethod.Get
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);

            // Deserialize returns null on an empty body, "[]" or an error response; errors are
            // rethrown and an empty result gives null.
            var shipperTemplate = Deserialize<ShipperTemplate>(jsonResult, response);
            if (response.ReponseErrors != null && response.ReponseErrors.Count > 0)
            {
                throw response.ReponseErrors[0];
            }
            if (shipperTemplate == null)
            {
                return null;
            }
            // The template body arrives as a JSON string inside the JSON response, so it is parsed
            // a second time; a malformed value throws from DeserializeJson.
            shipperTemplate.TemplateValue = DeserializeJson<ShipperTemplateValue>(shipperTemplate.value);

            FixShipperTemplate(shipperTemplate);

            return shipperTemplate;
        }

        /// <summary>
        /// Fills in fields that some carriers' templates lay out differently, so callers can read
        /// one shape. It changes the template in place.
        /// </summary>
        private void FixShipperTemplate(ShipperTemplate template)
        {
            // When the standard dimension list is missing, the raw value is parsed again with the
            // alternate schema and each of its package types becomes one PackageTypeDimension; if
            // that schema has no package types either, the list stays null.
            if (template.TemplateValue.packageTypeDimensions == null)
            {
                var apaczka = DeserializeJson<ShipperTemplateValue_APaczka>(template.value);
                if (apaczka.packageTypes != null)
                {
                    var packageTypeCount = apaczka.packageTypes.Length;

                    template.TemplateValue.packageTypeDimensions = new PackageTypeDimension[packageTypeCount];
                    for (int i = 0; i < packageTypeCount; i++)
                    {
                        template.TemplateValue.packageTypeDimensions[i] = new PackageTypeDimension();
                        template.TemplateValue.packageTypeDimensions[i].type = apaczka.packageTypes[i].packageTypeId;
                        template.TemplateValue.packageTypeDimensions[i].defaultDimensions = apaczka.packageTypes[i].defaultDimensions;
                        template.TemplateValue.packageTypeDimensions[i].dimensions = apaczka.packageTypes[i].dimensions;
                    }
                }
            }

            // A template that only sets serviceType gets the same value in service; an existing
            // service value is never overwritten.
            if (template.TemplateValue.serviceType.HasValue && !template.TemplateValue.service.HasValue)
            {
                template.TemplateValue.service = template.TemplateValue.serviceType;
            }

            // For this carrier only the dimensions whose service is 0 are kept. For example three
            // entries with service 0, 1 and 0 leave two.
            if (String.Equals(template.internalName, "Dalnerix.DbSchenker", StringComparison.InvariantCultureIgnoreCase))
            {
                var list = new List<PackageTypeDimension>();
                foreach (var dimension in template.TemplateValue.packageTypeDimensions)
                {
                    if (dimension.service == 0)
                    {
                        list.Add(dimension);
                    }
                }
                template.TemplateValue.packageTypeDimensions = list.ToArray();
            }

            //dodatkowe pole insurance value - odwołanie do pola zadeklarowanej wartości przesyłki
            if (String.Equals(template.internalName, "Dalnerix.PocztaPolska", StringComparison.InvariantCultureIgnoreCase))
            {
                // When the security type is 1, the insurance value copies the declared shipment
                // value, and the constant flag copies the declared-value flag only when that flag
                // is set.
                if (template.TemplateValue.shipmentOrderSecurityType == 1)
                {
                    template.TemplateValue.valueOfShipmentInsurance = template.TemplateValue.shipmentDeclaredValue;
                    if (template.TemplateValue.constantShipmentDeclaredValue != null)
                    {
                        template.TemplateValue.constantValueOfShipmentInsurance = (bool)template.TemplateValue.constantShipmentDeclaredValue;                        
                    }                   
                }
            }
        }


        #endregion


        #region Shipping

        /// <summary>
        /// Metoda, za pomocą której można stworzyć i dodać zlecenie wysyłki
        /// </summary>
        /// <param name="shipmentOrder">Utworzona przesyłka</param>
        /// <returns>Utworzona przesyłka</returns>
        public async Task<CreateShipmentOrdersResponse> AddShipmentOrder(CreateShipmentOrdersRequest shipmentOrder, int templateId, CancellationToken cancellationToken = default)
        {
            // The template id travels in the query string while the order itself is the JSON body.
            var queryParameters = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("shipperTemplateId", templateId.ToString()) };

            var requestData = new SendRequestData
            {
                RelPath = "/api/v2/ShipmentOrders/autogenerated",
                JsonPayload = Serialize(shipmentOrder),
                Method = HttpMethod.Post,
                GetQueryParameters = queryParameters,
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);

            // Errors are turned into a message exception that carries the first error and its
            // text; no other error in the list is reported.
            if (response.ReponseErrors?.Count > 0)
            {
                throw new OptimaMessageException(OptimaMessageId.CSCP35246, response.ReponseErrors[0], new[] { new MessageParameter(MessageParameters.Body, response.ReponseErrors[0].Message) });
            }

            return Deserialize<CreateShipmentOrdersResponse>(jsonResult, response);
        }

        /// <summary>
        /// Metoda, za pomocą której można zarejestrować i aktualizować datę wysyłki na dane zlecenia
        /// </summary>
        /// <param name="id">Identyfikator zlecenia</param>
        /// <param name="shippingDate">Data wysyłki</param>
        /// <returns>ResponseData</returns>
        public async Task<ResponseData> UpdateShippingDate(int id, DateTime shippingDate, CancellationToken cancellationToken = default)
        {
            // A read-modify-write: the order is fetched first so its eTag can be sent back as
            // If-Match, which lets the server reject the update if the order changed in between.
            var requestData = new SendRequestData
            {
                RelPath = $"/api/v1/ShipmentOrders/{id}",
                JsonPayload = "",
                Method = HttpMethod.Get
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);
            if (response.ReponseErrors != null && response.ReponseErrors.Count > 0)
            {
                throw response.ReponseErrors[0];
            }

            // Only shippingDate is changed; every other field of the fetched JSON goes back to the
            // server unchanged.
            var json = JObject.Parse(jsonResult);
            var eTag = (string)json["eTag"];
            // Produces the pattern yyyy-MM-ddTHH:mm:00.000Z from the given value, so seconds and
            // milliseconds are always written as zero and the value is not converted between time
            // zones.
            json["shippingDate"] = string.Concat($"{shippingDate:yyyy-MM-dd}", "T", $"{shippingDate:HH:mm}", ":00.000Z");

            var jsonBody = json.ToString();
            // The same path is used for GET and PUT; the PUT has no query parameters, so RelPath
            // is not extended.
            requestData = new SendRequestData
            {
                RelPath = $"/api/v1/ShipmentOrders/{id}",
                JsonPayload = jsonBody,
                Method = HttpMethod.Put,
                IfMatchHeader = eTag
            };

            (jsonResult, response) = await SendRequest(requestData, cancellationToken);

            // The response of the PUT is returned without any check, so the caller must look at
            // its status and errors.
            return response;
        }

        /// <summary>
        /// Metoda, za pomocą której oznaczamy zlecenie wysyłki, jako zarejestrowane u usługodawcy
        /// </summary>
        /// <param name="Ids">lista identyfikatorów zleceń wysyłki</param>
        /// <returns></returns>
        public async Task<ResponseData> ShipmentOrdersRegister(List<int> Ids, CancellationToken cancellationToken = default)
        {
            // The ids are written as a JSON array by hand: ids 3 and 7 give "[3, 7]", and an empty
            // list gives "[]".
            var requestData = new SendRequestData
            {
                RelPath = $"/api/v1/ShipmentOrders/registered",
                JsonPayload = string.Concat("[", string.Join(", ", Ids), "]"),
                Method = HttpMethod.Put
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);
            return response;
        }

        /// <summary>
        /// Metoda, za pomocą której oznaczamy zlecenie wysyłki ze smart nadaniem, jako posortowane
        /// </summary>
        /// <param name="courierBooked">Mapa opisująca paczki w zleceniu</param>
        /// <returns></returns>
        public async Task<ResponseData> ShipmentOrdersCourierBooked(CourierBookedRequest courierBooked, CancellationToken cancellationToken = default)
        {
            // Sends the serialized request as a PUT body; the ResponseData is returned as is for
            // the caller to check.
            var requestData = new SendRequestData
            {
                RelPath = $"/api/v1/ShipmentOrders/courierBooked",
                JsonPayload = Serialize(courierBooked),
                Method = HttpMethod.Put
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);
            return response;
        }

        /// <summary>
        /// Metoda używana do pobierania informacji na temat pojedynczego zlecenia wysyłki
        /// </summary>
        /// <param name="id">Identyfikator zlecenia wysyłki</param>
        /// <returns>Obiekt zlecenia</returns>
        public async Task<ShipmentOrderDto> GetShipmentOrder(int id, CancellationToken cancellationToken = default)
        {
            // Reads one order; errors are rethrown, and the nested details string is parsed into
            // Details before carrier-specific fixes run.
            var requestData = new SendRequestData
            {
                RelPath = $"/api/v1/ShipmentOrders/{id}",
                JsonPayload = "",
                Method = HttpMethod.Get
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);
            // A not-found error is rethrown first; any other error is rethrown after it.
            foreach (var testError in response.ReponseErrors)
            {
                if (testError is DalnerixShippingNotFoundException)
                {
                    throw testError;
                }
            }
            if (response.ReponseErrors.Count > 0)
            {
                throw response.ReponseErrors[0];
            }
            var order = Deserialize<ShipmentOrderDto>(jsonResult, response);

            // Details stays null when the order carries no details JSON; FixShipmentOrder must run
            // after this step because it reads Details.
            if (!string.IsNullOrEmpty(order.detailsJson))
            {
                order.Details = DeserializeJson<ShipmentOrderDtoDetails>(order.detailsJson);
            }

            FixShipmentOrder(order);

            return order;
        }

        /// <summary>
        /// Normalizes carrier-specific fields of a fetched order in place so callers see the
        /// insurance value and the service in their usual fields.
        /// </summary>
        private void FixShipmentOrder(ShipmentOrderDto order)
        {
            //wartość ubezpiecznia - odwołanie do zadeklarowanej wartości przesyłki
            if (String.Equals(order.shipperInternalName, "Dalnerix.PocztaPolska", StringComparison.InvariantCultureIgnoreCase))
            {
                // A missing or zero insurance value is replaced by the declared shipment value,
                // but only when details with a declared value exist.
                if (order.valueOfShipmentInsurance == null || order.valueOfShipmentInsurance == 0)
                {
                    if (order.Details != null && order.Details.shipmentDeclaredValue != null)
                    {
                        order.valueOfShipmentInsurance = order.Details.shipmentDeclaredValue;
                    }
                }
            }

            // For this carrier serviceType overwrites service whenever it is present; this branch
            // reads Details without checking it for null.
            if (String.Equals(order.shipperInternalName, "Dalnerix.Raben", StringComparison.InvariantCultureIgnoreCase))
            {
                if (order.Details.serviceType != null)
                {
                    order.Details.service = order.Details.serviceType.Value;
                }
            }
        }

        /// <summary>
        /// Metoda używana do pobrania etykiet do wydruku
        /// </summary>
        /// <param name="ids">Lista Id wysyłek do wydrukowania</param>
        /// <param name="format">Format wydruku: PDF, EPL, PDF_A4</param>
        /// <returns>Lista obiektów wynikowych</returns>
        public async Task<List<PrintLabelsResult>> LabelsDownload(int[] ids, PrintingFormat format, 
            CancellationToken cancellationToken = default)
        {
            // Defaults to "PDF", so an enum value not listed in the switch is still sent as PDF.
            string formatName = "PDF";

            switch (format)
            {
                case PrintingFormat.PDF:
                    formatName = "PDF";
                    break;
                case PrintingFormat.EPL:
                    formatName = "EPL";
                    break;
                case PrintingFormat.PDF_A4:
                    formatName = "PDF_A4";
                    break;
                case PrintingFormat.PDF_A6:
                    formatName = "PDF_A6";
                    break;
                case PrintingFormat.WZ:
                    formatName = "WZ";
                    break;
                case PrintingFormat.ZPL:
                    formatName = "ZPL";
                    break;
            }

            var queryParameters = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("PrintingFormat", formatName) };

            // Each id becomes its own Ids parameter: ids 3 and 7 with ZPL give
            // "PrintingFormat=ZPL&Ids=3&Ids=7".
            foreach (int id in ids)
            {
                queryParameters.Add(new KeyValuePair<string, string>("Ids", $"{id}"));
            }

            var requestData = new SendRequestData
            {
                RelPath = $"/api/v1/ShipmentOrders/labels/download",
                JsonPayload = "",
                Method = HttpMethod.Get,
                GetQueryParameters = queryParameters
            };

            // SendRequest may retry once after a 401; the query string is built only on the first
            // attempt.
            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);

            if (response.ReponseErrors != null && response.ReponseErrors.Count > 0)
            {
                throw response.ReponseErrors.First();
            }

            return Deserialize<List<PrintLabelsResult>>(jsonResult, response);
        }

        /// <summary>
        /// Metoda używana do pobrania dokumentu akceptacji wysyłek na dany dzień
        /// </summary>
        /// <param name="shipperInternalName">Nazwa wewnętrzna usługodawcy</param>
        /// <param name="shippingDate">Dzień wysyłki</param>
        /// <param name="international">Czy zlecenia wysyłki uwzględnionie w dokumencie są krajowe czy zagraniczne</param>
        /// <returns>Obiekt wynikowy</returns>
        public async Task<AcceptanceReportResult> AcceptanceReportDownload(string shipperInternalName, DateTime shippingDate, bool international, CancellationToken cancellationToken = default)
        {
            // bool.ToString yields "True" or "False", and the date is sent without time, so all
            // orders of that calendar day are covered.
            var queryParameters = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("ShipperInternalName", shipperInternalName),
                new KeyValuePair<string, string>("ShippingDate", shippingDate.ToString("yyyy-MM-dd")),
                new KeyValuePair<string, string>("international", international.ToString())
            };

            var requestData = new SendRequestData
            {
                RelPath = $"/api/v1/ShipmentOrders/acceptanceReport",
                JsonPayload = "",
                Method = HttpMethod.Get,
                GetQueryParameters = queryParameters
            };

            var (jsonResult, response) = await SendRequest(requestData, cancellationToken);
            if (response.ReponseErrors != null && response.ReponseErrors.Count > 0)
            {
                // A 404 means no report exists for that day, and null is returned instead of
                // throwing; any other first error is thrown.
                if (response.ReponseErrors.First() is DalnerixShippingNotFoundException)
                {
                    return default(AcceptanceReportResult);
                }

                throw response.ReponseErrors.First();
            }

            return Deserialize<AcceptanceReportResult>(jsonResult, response);
        }

        /// <summary>
        /// Metoda używana do usunięcia zlecenia wysyłki
        /// </summary>
        /// <param name="Ids">lista identyfikatorów zleceń wysyłki</param>
        /// <returns></returns>
        public async Task<ResponseData> DeleteShipmentOrder(List<int> Ids, CancellationToken cancellationToken = default)
        {
            // A DELETE with the ids as a JSON array body; RequestAsync reports a 404 on DELETE
            // with status OK while still adding a not-found error to the list.
            var requestData = new SendRequestData
            {
                RelPath = $"/api/v1/ShipmentOrders/deleted",
                JsonPayload = string.Concat("[", string.Join(", ", Ids), "]"),
                Method = HttpMethod.Delete
            };

            var (jsonStr, responseData) = await SendRequest(requestData, cancellationToken);
            return responseData;
        }

        #endregion

        /// <summary>
        /// The only path that requests use apart from the login call. It signs in first, and on a
        /// 401 it drops the session, signs in again and repeats the request exactly once; a second
        /// 401 is returned to the caller unchanged.
        /// </summary>
        private async Task<(string json, ResponseData response)> SendRequest(SendRequestData requestData, CancellationToken cancellationToken = default, [CallerMemberName] string memberName = "")
        {
            // Throws if no RefreshLogin handler is set or the login fails, so no request is sent
            // in those cases.
            Login();

            var (jsonResult, response) = await RequestAsync(requestData, cancellationToken, memberName);

            // RestartService replaces the HttpClient, so the retry goes through a new client with
            // a fresh login.
            if (response.Status == ResponseStatus.Unauthorized)
            {
                RestartService();
                Login();
                // RequestAsync has already appended the query string to RelPath; this flag stops
                // it from being appended a second time on the retry.
                requestData.IsReRequest = true;
                (jsonResult, response) = await RequestAsync(requestData, cancellationToken, memberName);
            }
            return (jsonResult, response);
        }


        #region Helpers


        /// <summary>
        /// Sends one HTTP request and maps the outcome into ResponseData without throwing for HTTP
        /// errors. The body is returned only for success codes; for failures an exception object is
        /// added to ReponseErrors instead. Network errors surfacing as HttpRequestException are
        /// also turned into an entry there, while cancellation and other exceptions propagate.
        /// </summary>
        private async Task<(string json, ResponseData response)> RequestAsync(SendRequestData sendRequestData, CancellationToken cancellationToken = default, [CallerMemberName] string memberName = "")
        {
            var retObj = new ResponseData();
            string result = string.Empty;

            // Starts as Error so that a request cut short by an HttpRequestException is reported
            // as a failure.
            retObj.Status = ResponseStatus.Error;
            try
            {
                // RelPath is changed in place, so the SendRequestData object carries the full
                // query after the first call.
                if (!sendRequestData.IsReRequest && sendRequestData.GetQueryParameters != null)
                {
                    string getData = "";
                    using (var getParameters = new FormUrlEncodedContent(sendRequestData.GetQueryParameters))
                    {
                        getData = await getParameters.ReadAsStringAsync();
                    }

                    // An empty parameter list produces an empty string, and in that case no "?" is
                    // added.
                    if (!getData.Equals(""))
                    {
                        sendRequestData.RelPath += "?" + getData;
                    }
                }

                using (var request = new HttpRequestMessage(sendRequestData.Method, sendRequestData.RelPath))
                {
                    StringContent content = null;
                    {
                        Logger.Info($"{memberName} - Begin request.");
                        if (!string.IsNullOrEmpty(sendRequestData.JsonPayload))
                        {
                            content = new StringContent(sendRequestData.JsonPayload, Encoding.UTF8, "application/json");
                        }
                    }

                    // The payload is attached only to non-GET requests; a GET always goes without
                    // a body even if JsonPayload is set.
                    if (sendRequestData.Method != HttpMethod.Get)
                        request.Content = content;

                    // TryAddWithoutValidation keeps the eTag text exactly as received, including
                    // its quotes.
                    if (sendRequestData.IfMatchHeader != null)
                    {
                        request.Headers.TryAddWithoutValidation("If-Match", sendRequestData.IfMatchHeader);
                    }

                    using (var response = await HttpClient.SendAsync(request, cancellationToken))
                    {
                        {
                            // Raises OperationCanceledException if cancellation was requested by
                            // the time the response arrives, even when the response itself
                            // completed.
                            if (cancellationToken.IsCancellationRequested)
                            {
                                cancellationToken.ThrowIfCancellationRequested();
                            }

                            Logger.Info($"{memberName} - Response status code: {response.StatusCode}");

                            // Only 200, 201, 202 and 204 count as OK here, while the body is read
                            // below using IsSuccessStatusCode, which covers the whole 2xx range.
                            switch (response.StatusCode)
                            {
                                case System.Net.HttpStatusCode.OK:
                                case System.Net.HttpStatusCode.Created:
                                case System.Net.HttpStatusCode.Accepted:
                                case System.Net.HttpStatusCode.NoContent:
                                    retObj.Status = ResponseStatus.OK;
                                    break;

                                // A 404 on DELETE is reported as OK, since the item is already
                                // gone; the error branch below still records a not-found exception
                                // for it.
                                case System.Net.HttpStatusCode.NotFound:
                                    if (request.Method == HttpMethod.Delete)
                                    {
                                        retObj.Status = ResponseStatus.OK;
                                    }
                                    else
                                    {
                                        retObj.Status = ResponseStatus.Error;
                                    }
                                    break;

                                case System.Net.HttpStatusCode.Unauthorized:
                                    retObj.Status = ResponseStatus.Unauthorized;
                                    break;

                                default:
                                    retObj.Status = ResponseStatus.Error;
                                    break;
                            }

                            // Other 2xx codes such as 206 keep status Error but still return their
                            // body and add no error.
                            if (response.IsSuccessStatusCode)
                            {
                                result = await response.Content.ReadAsStringAsync();
                            }
                            else
                            {
                                var body = await response.Content.ReadAsStringAsync();
                                Exception exceptionToAdd;
                                // When the body parses as an error response with a main message,
                                // that message replaces the raw body; a body that does not parse
                                // is kept as it is.
                                if (!string.IsNullOrEmpty(body))
                                {
                                    try
                                    {
                                        var errorResponse = DeserializeJson<ErrorResponse>(body);
                                        var mainErrorMessage = errorResponse.mainErrorMessage;
                                        if (!string.IsNullOrEmpty(mainErrorMessage))
                                        {
                                            body = mainErrorMessage;
                                        }
                                    }
                                    catch
                                    {
                                        // ignore
                                    }
                                }

                                // The body, possibly replaced by the main error message, becomes
                                // the exception text; an empty body instead gives a generic
                                // message whose inner exception names the calling member and
                                // status code.
                                exceptionToAdd = new HttpRequestException(body);
                                if (string.IsNullOrEmpty(body))
                                {
                                    body = string.Format($"{memberName} - Błąd {response.StatusCode}");
                                    exceptionToAdd = new HttpRequestException("Wystąpił błąd w usłudze Dalnerix Shipping", new HttpRequestException(body));
                                }
                                // A 404 always records a not-found exception that carries the
                                // request data, replacing the message built above; callers test
                                // for this type to tell "not found" apart from other failures.
                                if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                                {
                                    exceptionToAdd = new DalnerixShippingNotFoundException()
                                    {
                                        RequestData = sendRequestData
                                    };
                                }
                                Logger.Warn(body);
                                // One request adds at most one error here, so callers that read
                                // ReponseErrors[0] see this entry.
                                retObj.ReponseErrors.Add(exceptionToAdd);
                            }
                        }
                    }

                    Logger.Info($"{memberName} - End request.");

                    if (content != null)
                    {
                        content.Dispose();
                    }
                }
            }
            catch (HttpRequestException e)
            {
                // Only HttpRequestException is caught; the original is kept as the inner exception
                // of the new one, and the result is returned with an empty body and status Error.
                Logger.Warn($"{memberName} - Request failed: {e}");
                var toAdd = new HttpRequestException("Nie udało się połączyć z Dalnerix Shipping", e);
                retObj.ReponseErrors.Add(toAdd);
            }
            return (result, retObj);
        }
        #endregion

        #region Serizalization / Deserialization

        /// <summary>
        /// Gives null instead of throwing when the call failed or returned nothing. An empty body
        /// and "[]" both give null, so an empty list result also comes back as null.
        /// </summary>
        private T Deserialize<T>(string json, ResponseData response) where T : class
        {
            T ret = null;

            // The check uses ResponseStatus.OK, so a 2xx code outside the four listed in
            // RequestAsync also returns null here.
            if (response.Status == ResponseStatus.OK && json != string.Empty && json != "[]")
            {
                try
                {
                    ret = DeserializeJson<T>(json);
                }
                catch (JsonException ex)
                {
                    // A malformed body is recorded on the same ResponseData, so callers that check
                    // ReponseErrors after this call see the parse error.
                    response.Status = ResponseStatus.Error;
                    response.ReponseErrors.Add(ex);
                }
            }

            return ret;
        }
        /// <summary>
        /// Logs the target type name and rethrows the original exception, so callers still receive
        /// the Json.NET error.
        /// </summary>
        private T DeserializeJson<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch
            {
                Logger.Warn("Failed to deserialize " + typeof(T).Name);
                throw;
            }
        }
        /// <summary>
        /// Logs the type name on failure and rethrows, so a serialization error stops the request
        /// before anything is sent.
        /// </summary>
        private string Serialize<T>(T obj)
        {
            try
            {
                return JsonConvert.SerializeObject(obj);
            }
            catch
            {
                Logger.Warn("Failed to serialize " + typeof(T).Name);
                throw;
            }
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Builds the link by plain concatenation onto the configured base URL; the service hash is
        /// appended only after a login has set it, so before login the link ends at the id.
        /// </summary>
        public static string ShipmentOrderURL(string id)
        {
            var retUrl = DalnerixShippingUrl + "shipmentOrder/" + id;
            if (!String.IsNullOrEmpty(mServiceHash))
            {
                retUrl += "/" + mServiceHash;
            }

            return retUrl;
        }

        #endregion
        #region Helpers

        /// <summary>
        /// Unauthorized is separate from Error so that SendRequest can tell when to sign in again
        /// and retry.
        /// </summary>
        public enum ResponseStatus
        {
            OK,
            Error,
            Unauthorized,
        }

        /// <summary>
        /// Added by RequestAsync for every 404, carrying the request data of the failed call,
        /// including the RelPath with its query string.
        /// </summary>
        public class DalnerixShippingNotFoundException : Exception
        {
            public SendRequestData RequestData { get; set; }
        }
        /// <summary>
        /// Status is the mapped HTTP outcome and ReponseErrors collects exceptions from the
        /// transport, the server and JSON parsing; a failed parse in Deserialize also sets Status
        /// back to Error.
        /// </summary>
        public class ResponseData
        {
            public ResponseStatus Status;
            public List<Exception> ReponseErrors;

            public ResponseData()
            {
                // Created here so that callers can read Count on every instance made through this
                // constructor.
                ReponseErrors = new List<Exception>();
            }
        }

        /// <summary>
        /// Describes one request; RequestAsync changes RelPath by appending the encoded query, so
        /// one instance should not be reused for a different call.
        /// </summary>
        public class SendRequestData
        {
            /// <summary>
            /// A path resolved against the HttpClient base address; a leading slash replaces any
            /// path in the base address.
            /// </summary>
            public string RelPath { get; set; }
            public string JsonPayload { get; set; }
            public HttpMethod Method { get; set; }
            public List<KeyValuePair<string, string>> GetQueryParameters { get; set; }
            public string IfMatchHeader { get; set; }
            /// <summary>
            /// Set by SendRequest before the 401 retry so the query string already appended to
            /// RelPath is not added again.
            /// </summary>
            public bool IsReRequest { get; set; }
        }
        #endregion
    }
}
