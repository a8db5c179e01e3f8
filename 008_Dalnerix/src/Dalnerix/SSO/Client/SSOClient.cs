/*
 * Exposes a COM-visible single sign-on client that works through REST clients and service
 * requests. Each constructor calls Init once, which builds the endpoints, two REST clients, a
 * request factory and a TokenCodec given the same _certificates list, then sets _initialized. Many
 * public calls run their work inside the shared _execute runner, and many call
 * _initializationGuard first; GetLastErrorCode and GetLastErrorMessage read that same runner.
 * Certificates added through the AddApp methods go into _certificates, which each later
 * CertificateStore reads. Authentication paths get an init value from InitAuthentication, send it
 * with credentials or autologon tokens, and pack or unpack tokens through _cryptoHelper.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using Common.Logging;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Text;
using App.Strings;
using ErrorHandlers;
using AutoLogonTokens;
using Dalnerix.SSO.Client.Communication;
using Dalnerix.SSO.Client.Communication.Converters;
using Dalnerix.SSO.Client.Communication.Requests;
using Dalnerix.SSO.Client.Communication.Requests.SSO;
using Dalnerix.SSO.Client.Communication.Responses;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using Dalnerix.SSO.Client.Exceptions;
using Dalnerix.SSO.Client.Exceptions.SSO;
using Newtonsoft.Json;
using RestSharp;

namespace Dalnerix.SSO.Client
{
    [Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E14")]
    [ComVisible(true)]
    public class SSOClient : ISSOClient
    {
        #region Private Properties

        /// <summary>
        /// _log is static, so every instance shares it; InitTrace replaces it, which changes
        /// logging for every client in the process, not only the one that called it.
        /// </summary>
        private static ILog _log = LogManager.GetLogger(typeof(SSOClient));

        /// <summary>
        /// Starts at the default language and is sent by InitAuthenticationInternal; SetLanguage
        /// changes it only for later calls on this instance.
        /// </summary>
        private string _lang = CommunicationConsts.DefaultLang;
        /// <summary>
        /// Set only at the very end of Init's lambda, so it stays false if any earlier step there
        /// throws, and _initializationGuard then rejects the guarded calls.
        /// </summary>
        private bool _initialized;
        private EnvironmentEndpoints _environment;
        private ExceptionRunner<SSOClientException, SSOUnexpectedErrorException> _execute;
        private TokenCodec _cryptoHelper;
        private AutoLogonTokens.IRestClient _ssoServiceClient;
        private AutoLogonTokens.IRestClient _ssoLockServiceClient;
        private AltAuthRequestFactory _requestFactory;
        /// <summary>
        /// The field is readonly but the list itself changes; the TokenCodec and every
        /// CertificateStore are given this same instance, so they see certificates added after
        /// construction.
        /// </summary>
        private readonly List<SecurePayload> _certificates = new List<SecurePayload>();

        /// <summary>
        /// Used to initialize Client with a proper Load Balancer endpoints
        /// </summary>
        /// <param name="isProductionEnvironment">Flag deciding about environment mode</param>
        private void Init(string ssoAddres, string ssoAppsaddres, bool isProductionEnvironment = true)
        {
            // The runner is created outside Run because the rest of Init, and every later wrapped
            // call, goes through it.
            _execute = new ExceptionRunner<SSOClientException, SSOUnexpectedErrorException>(_log);

            _execute.Run(() =>
            {
                // The parameterless, protocols and bool constructors pass empty strings here, so
                // only the explicit address constructor hands real addresses to
                // EnvironmentEndpoints.
                _environment = new EnvironmentEndpoints(isProductionEnvironment, ssoAddres, ssoAppsaddres);
                _log.InfoFormat(Texts.SSO_ClientInitialization, Assembly.GetExecutingAssembly().GetName().Version);
                _log.InfoFormat(Texts.SSO_UsedSSOLoadBalancer, _environment.CsmBaseUrl);

                // Two separate REST clients: the one on ProfileEndpointUrl serves the autologon
                // single-use and session requests, and the one on CsmBaseUrl serves
                // GetAddressingService.
                _ssoServiceClient = new RestApiClient<SsoErrorHandler>(_environment.ProfileEndpointUrl);
                _ssoLockServiceClient = new RestApiClient<SsoErrorHandler>(_environment.CsmBaseUrl);
                _requestFactory = new AltAuthRequestFactory();

                if (_initialized)
                    throw new InvalidOperationException(Messages.GetTextE());
                // The codec is built while _certificates is still empty; later additions go into
                // the same list it received.
                _cryptoHelper = new TokenCodec(_certificates);
                _initialized = true;
            }
            );
        }

        #endregion

        public SSOClient()
        {
            Init(string.Empty, string.Empty);
        }

        /// <summary>
        /// protocols is cast straight to SecurityProtocolType and written to ServicePointManager, a
        /// process-wide setting that affects every HTTP connection in the process; for example 3072
        /// selects Tls12.
        /// </summary>
        public SSOClient(int protocols)
        {
            ServicePointManager.SecurityProtocol = (SecurityProtocolType)protocols;
            Init(string.Empty, string.Empty);
        }

        public SSOClient(string ssoAddres, string ssoAppsaddres)
        {
            Init(ssoAddres, ssoAppsaddres);
        }

        /// <summary>
        /// Differs from the parameterless constructor only in the environment flag; the addresses
        /// stay empty.
        /// </summary>
        public SSOClient(bool isProductionEnvironment)
        {
            Init(string.Empty, string.Empty, isProductionEnvironment);
        }
        
        /// <summary>
        /// lang is not checked; the new value is sent on the next InitAuthentication call.
        /// </summary>
        public void SetLanguage(string lang)
        {
            _execute.Run(() =>
            {
                _log.InfoFormat(Texts.SSO_LanguageSelection, lang);
                _lang = lang; 
            }
                );
        }

        #region Public ISSOClient methods

        /// <summary>
        /// Accepts a certificate only if a CertificateStore can be opened over the whole list with
        /// the new payload included, so one bad entry would also break later stores.
        /// </summary>
        public void AddRawAppCertificate(byte[] certFile, char[] password)
        {
            _execute.Run(() => {
                // The log line reads certFile.Length before the guard, so a null certFile fails
                // before the initialization check.
                _log.InfoFormat(Texts.SSO_AddCertificate,certFile.Length);
                _initializationGuard();
                SecurePayload payload = null;
                try
                {
                    // The payload is added before validation, so if the store below rejects it,
                    // the entry is taken out of the list again.
                    payload = new SecurePayload(certFile, ByteConverter.ToSecureString(password));
                    _certificates.Add(payload);
                    // The using body is empty on purpose of the check: only constructing and
                    // disposing the store matters, since construction is where a bad file or
                    // password surfaces.
                    using (new CertificateStore(_certificates))
                    {
                    }
                }
                catch (CryptographicException ex)
                {
                    _log.Error(ex);
                    // payload is still null only if building the SecurePayload threw before the
                    // Add, so there is then nothing to remove.
                    if (payload != null)
                        _certificates.Remove(payload);
                    // A CryptographicException is logged and replaced, so callers see
                    // CertificateConfigurationException for rejected certificates.
                    throw new CertificateConfigurationException(Messages.GetTextDTwo());
                }
                catch (CertificateConfigurationException)
                {
                    // The store reports a wrong password or a corrupt file this way.
                    _certificates.Remove(payload);
                    throw;
                }
            }
                );
        }

        /// <summary>
        /// Copies certLength bytes from unmanaged memory at certFilePtr and reads the password from
        /// passwordPtr, then hands both to AddRawAppCertificate; the int addresses are widened to
        /// IntPtr.
        /// </summary>
        public void AddRawAppCertificateMem(int certFilePtr, int certLength, int passwordPtr )
        {
            _log.InfoFormat(Texts.SSO_AddCertificateMem, certFilePtr, certLength, passwordPtr);

            var certFile = _execute.Run(() =>
                                    {
                                        var dataBytes = new byte[certLength];
                                        var pointer = new IntPtr(certFilePtr);
                                        // Bytes are read one at a time by offset, e.g. certLength
                                        // 3 reads offsets 0, 1 and 2; certLength 0 yields an empty
                                        // array, which is still passed on.
                                        for (var i = 0; i < certLength; ++i)
                                            dataBytes[i] = Marshal.ReadByte(pointer, i);
                                        return dataBytes;
                                    }
                                   );

            // Only the pointer is passed, no length, so how many characters are read is decided
            // inside ByteConverter.
            var password = _execute.Run(() => ByteConverter.ReadUnicodeChars(passwordPtr));

            AddRawAppCertificate(certFile, password);
        }

        public void AddAppCertificate(string filePath, char[] password)
        {
            _log.InfoFormat(Texts.SSO_AddAppCertificate, filePath);

            var certFile = _execute.Run(() =>
            {
                // The guard runs before the file is read, so an uninitialized client fails without
                // touching the disk; AddRawAppCertificate checks again.
                _initializationGuard();
                return File.ReadAllBytes(filePath);
            }
                );

            AddRawAppCertificate(certFile,password);
        }

        public string InitAuthentication()
        {
            // Callers that do not supply an init value get one from here, which costs one extra
            // server round trip per call.
            return _execute.Run(() => InitAuthenticationInternal());
        }

        public string AuthenticateJSON(string username, char[] password )
        {
            // Serialization runs after Authenticate returns and outside any _execute.Run.
            return JsonConvert.SerializeObject(Authenticate(username, password));
        }

        public string AuthenticateJSONMem(string username, int passwordPtr)
        {
            _log.InfoFormat(Texts.SSO_AuthenticateUserSP_Mem, username, passwordPtr);

            var password = _execute.Run(() => ByteConverter.ReadUnicodeChars(passwordPtr));

            return AuthenticateJSON(username, password);
        }

        /// <summary>
        /// Sends init value, username, machine SID, the password as UTF-8 bytes and one fixed
        /// segment to the Authenticate resource under CsmBaseUrl with no client certificates, and
        /// wraps three response values in an AuthTicket; callers run it inside _execute.Run.
        /// </summary>
        private AuthTicket InitializeAuthentication(string initValue, string username, char[] password)
        {
            _log.InfoFormat(Texts.SSO_InitializeAuthentication, initValue);

            _initializationGuard();

            var res = ServiceInvoker.SendAndValidate(new ServiceRequest(ToggleState.Disabled,
                new Uri(_environment.CsmBaseUrl, ResourcesPath.Authenticate),
                new[]
                {
                    new RequestSegment(StringDecoder.GetString77(), initValue, false, null),
                    new RequestSegment(StringDecoder.GetString78(), username, true, null),
                    new RequestSegment(StringDecoder.GetString79(), MachineSid.GetSid(), false, null),
                    new RequestSegment(StringDecoder.GetString80(), Encoding.UTF8.GetBytes(password), true, null),
                    new RequestSegment(StringDecoder.GetString81(), StringDecoder.GetString82(), false, null)
                }), null);

            // The three values go into AuthTicket's Tgt, ServiceTicket and UserHash in that order,
            // so ServiceTicket holds the Password value and UserHash the ServerIV value.
            var credentials = res[StringDecoder.GetString83()];
            // Presence is tested on Content and the value is read through the indexer, so the
            // password becomes empty only when the content lacks that key.
            var passwordString = res.Content.ContainsKey(ParameterNames.Password)
                                     ? res[ParameterNames.Password] : string.Empty;
            var serverInitialValue = res[ParameterNames.ServerIV];

            return new AuthTicket(credentials, passwordString, serverInitialValue);
        }

        public IAuthResult AuthenticateEx(string initValue, string username, char[] password)
        {
            return _execute.Run(() =>
            {
                var response = InitializeAuthentication(initValue, username, password);
                // The packed value from Create, built from the caller's password, username and
                // ServiceTicket, becomes the token, while Tgt, UserHash and initValue form the
                // session parameters.
                return new AuthResult(_cryptoHelper.Create(password, username,
                    response.ServiceTicket).PackedValue,
                    new SSOSessionParameters(response.Tgt, response.UserHash, initValue));
            });
        }

        public IAuthResult AuthenticateNoEncryption(string initValue, string username, char[] password)
        {
            return _execute.Run(() =>
            {
                var response = InitializeAuthentication(initValue, username, password);
                // Same exchange as AuthenticateEx, but ServiceTicket is returned as the token
                // without passing through the codec.
                return new AuthResult(response.ServiceTicket,
                    new SSOSessionParameters(response.Tgt, response.UserHash, initValue));
            });
        }

        public string AuthenticateExJSON(string initValue, string username, char[] password)
        {
            return JsonConvert.SerializeObject(AuthenticateEx(initValue, username, password));
        }

        public IAuthResult Authenticate(string username, char[] password)
        {
            // Two server round trips: one for the init value and one for the authentication
            // itself; the Ex variant lets a caller reuse an init value obtained elsewhere.
            var initValue = InitAuthentication();
            return AuthenticateEx(initValue, username, password);
        }

        /// <returns> New ALT - autoLogonToken </returns>
        public string PreAuthenticateFromTokenEx(string initValue, string username, string autoLogonToken)
        {
            return _execute.Run(() =>
            {
                // The token is logged as "***" so its value never reaches the log.
                _log.InfoFormat(Texts.SSO_PreAuthenticateFromToken, initValue, "***");
                _initializationGuard();

                // Only the unpacked Alt goes to the server; the returned single-use Alt is
                // repacked with the original Credentials and Salt, so the caller gets a token of
                // the same shape back.
                var sanitizedRequest = _cryptoHelper.Unpack(autoLogonToken);

                var singleUseToken = AcquireAutoLogonSingleUse(initValue, sanitizedRequest.Alt);

                return _cryptoHelper.Pack(singleUseToken.Alt, sanitizedRequest.Credentials,
                            sanitizedRequest.Salt).PackedValue;
            });
       }

        /// <returns> New ALT - autoLogonToken </returns>
        public string PreAuthenticateFromTokenNoEncryption(string initValue, string autoLogonToken)
        {
            return _execute.Run(() =>
            {
                _log.InfoFormat(Texts.SSO_PreAuthenticateFromToken, initValue, "***");
                _initializationGuard();

                return AcquireAutoLogonSingleUse(initValue, autoLogonToken).Alt;
            });
        }

        private AutoLogonToken AcquireAutoLogonSingleUse(string initValue, string alt)
        {
            // A blank Alt is rejected before any request is built, as InvalidCredentialsException
            // rather than a server error.
            if (string.IsNullOrWhiteSpace(alt))
            {
                throw new InvalidCredentialsException();
            }

            // The request carries initValue, the Alt and this machine's SID; a blank Alt in the
            // reply becomes SSOUnexpectedErrorException, so callers always get a non-blank Alt.
            var request = _requestFactory.CreatePreLoginAltRequest(initValue, alt, MachineSid.GetSid());

            var response = _ssoServiceClient.Execute<AutoLogonToken>(request);

            if (string.IsNullOrWhiteSpace(response.Alt))
            {
                throw new SSOUnexpectedErrorException(ExceptionMessages.SSO_AcquiredAuthTokenSingleUseIsIncorrect);
            }

            return response;
        }
        
        public IList<AddresingService> GetAddressingService(string serviceName)
        {
            // Neither the guard nor _execute.Run is used here, so errors reach the caller
            // directly; serviceName is also handed to the converter that reads the reply.
            var request = _requestFactory.CreateResourceRequest(serviceName);
            var response = _ssoLockServiceClient.Execute(request);

            return JsonConvert.DeserializeObject<IList<AddresingService>>(response.Content,
                new AddresingServiceConverter(serviceName));
        }

        public AddresingServiceses GetAddresses(VersionInfo versionInfo, Uri addressingService)
        {
            // A new client is built for the given address on every call, and versionInfo is posted
            // as a JSON request body; like GetAddressingService it uses no guard and no runner.
            var co = new RestApiClient<SsoErrorHandler>(addressingService);
            var json = JsonConvert.SerializeObject(versionInfo);
            var request = new RestRequest(Method.POST);
            request.AddParameter("Body", json, ParameterType.RequestBody);
            var result = co.Execute(request);
            return JsonConvert.DeserializeObject<AddresingServiceses>(result.Content);
        }

        /// <summary>
        /// Prepares the process of authentication (Dedicated to Web-Role applications e.g. Statistic Reports, Portal, etc)
        /// </summary>
        /// <param name="username">User login</param>
        /// <param name="autoLogonToken">Autologon token being the encrypted serialized data required for authentication (e.g. server's ALT, server's credentials and salt)</param>
        /// <returns>Encrypted client's ALT</returns>
        public string PreAuthenticateFromToken(string username, string autoLogonToken)
        {
            var initValue = InitAuthentication();
            return PreAuthenticateFromTokenEx(initValue, username, autoLogonToken);
        }

        /// <summary>
        /// Authenticate (Dedicated to Windows-Role applications e.g. Outlook Plugin, SSAdmin, etc)
        /// </summary>
        /// <param name="oldAutoLogonToken">Client's ALT as aquired from SSO Server</param>
        /// <param name="autoLoginToken">Server's ALT as aquired from SSO Server</param>
        /// <returns>Returns an encrypted token which is a packed serialized data including well-known server's ALT, temporary credentials and randomized salt</returns>
        public IAuthResult AuthenticateFromToken(string oldAutoLogonToken, string autoLoginToken)
        {
            var initValue = InitAuthentication();
            return AuthenticateFromTokenEx(initValue, oldAutoLogonToken, autoLoginToken);
        }

        public string AuthenticateFromTokenJSON(string oldAutologonToken, string autoLoginToken)
        {
            var initValue = InitAuthentication();
            return AuthenticateFromTokenExJSON(initValue, oldAutologonToken, autoLoginToken);
        }

        public string AuthenticateFromTokenExJSON(string initValue, string oldAutologonToken, string autologonToken)
        {
            // The authentication runs outside this method's Run; only the ToString call on its
            // result is wrapped.
            var result = AuthenticateFromTokenEx(initValue, oldAutologonToken, autologonToken);
            return _execute.Run(
                () =>
                {
                    return result.ToString();
                }
                );
        }

        public IAuthResult AuthenticateFromTokenEx(string initValue, string oldAutologonToken,
                                                         string autologonToken)
        {
            return _execute.Run(() =>
            {
                // The old client token supplies only its Alt; the server token supplies Alt,
                // Credentials and Salt, which are repacked as the returned token, while the
                // session comes from both Alts.
                var sanitizedRequest = _cryptoHelper.Unpack(oldAutologonToken);

                var serverResponse = _cryptoHelper.Unpack(autologonToken);
                var session = AcquireSessionLink(initValue, sanitizedRequest.Alt, serverResponse.Alt);
                return new AuthResult(_cryptoHelper.Pack(serverResponse.Alt,
                    serverResponse.Credentials,
                    serverResponse.Salt).PackedValue,
                    new SSOSessionParameters(session.Tgt, session.UserHash, initValue));
            });
        }

        public IAuthResult AuthenticateFromTokenNoEncryption(string initValue, string oldAutologonToken,
                                                         string autologonToken)
        {
            return _execute.Run(() =>
            {
                // Both raw tokens go straight into the session request, and the server token is
                // returned unchanged.
                var session = AcquireSessionLink(initValue, oldAutologonToken, autologonToken);
                return new AuthResult(autologonToken,
                    new SSOSessionParameters(session.Tgt, session.UserHash, initValue));
            });
        }

        /// <summary>
        /// Builds a login request from both Alts, the init value and the machine SID for the user
        /// TGT resource; Tgt and UserHash are checked separately so the exception message shows
        /// which one was blank.
        /// </summary>
        private SSOSession AcquireSessionLink(string initValue, string alt, string alt2)
        {
            var request = _requestFactory.CreateLoginAltRequest(alt, alt2, initValue, MachineSid.GetSid(),
                ResourcesPath.UserTGTResource);

            var response = _ssoServiceClient.Execute<SSOSession>(request);

            if (string.IsNullOrWhiteSpace(response.Tgt))
            {
                throw new SSOUnexpectedErrorException(ExceptionMessages.SSO_AcquiredSSOSessionIsIncorrect);
            }

            if (string.IsNullOrWhiteSpace(response.UserHash))
            {
                throw new SSOUnexpectedErrorException(ExceptionMessages.SSO_AcquiredSSOSessionUserInfoIsIncorrect);
            }

            return response;

        }

        public bool AuthenticateLocally(string username, char[] password, string autoLogonToken)
        {
            return _execute.Run(() =>
            {
                _log.InfoFormat(Texts.SSO_AuthenticateLocally, username);
                _initializationGuard();
                // No request is sent: the token is unpacked and its Verify result for username and
                // password is returned.
                return _cryptoHelper.Unpack(autoLogonToken).Verify(username, password);
            });
        }

        public void KillSession(ISSOSessionParameters sessionParameters)
        {
            _execute.Run(
                () =>
                {
                    // The session is logged as "***", and only Tgt is sent; UserHash and the init
                    // value are not used.
                    _log.InfoFormat(Texts.SSO_KillSession, "***");
                    _initializationGuard();
                    ServiceInvoker.SendAndValidate(new ServiceRequest(ToggleState.Disabled,
                        new Uri(_environment.CsmBaseUrl, ResourcesPath.KillSessionResouce),
                        new[]
                        {
                            new RequestSegment(StringDecoder.GetString83(), sessionParameters.Tgt, false, null)
                        }), null);

                }
                );
        }

        public void KillSessionJSON(string jsonSessionParameters)
        {
            // The guard runs before deserialization into the concrete SSOSessionParameters, and
            // KillSession guards again.
            var sessionParameters = _execute.Run(() =>
            {
                _initializationGuard();
                return JsonConvert.DeserializeObject<SSOSessionParameters>(jsonSessionParameters);
            }
                );
            KillSession(sessionParameters);
        }
        #endregion

        #region " Library Version "
        public string GetVersion()
        {
            // Not wrapped in the runner, so it needs no initialization.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        #endregion

        #region " IJam ActiveX methods "
        public string GetRedirectionUrl(ISSOSessionParameters sessionParameters, string redirectUrl)
        {
            // Fetches a fresh init value on every call before building the redirection URL.
            var initValue = InitAuthentication();
            return GetRedirectionUrlEx(initValue, sessionParameters, redirectUrl);
        }

        public string GetRedirectionUrlJSON(string packedSessionParameters, string redirectUrl)
        {
            var sessionParameters = _execute.Run(
                () =>
                {
                    _initializationGuard();
                    return JsonConvert.DeserializeObject<SSOSessionParameters>(packedSessionParameters);
                }
                );
            return GetRedirectionUrl(sessionParameters, redirectUrl);
        }

        public string GetRedirectionUrlEx(string initValue, ISSOSessionParameters sessionParameters,
                                                string redirectUrl)
        {
            return _execute.Run(
                () =>
                {
                    // Unlike InitializeAuthentication, which passes null, this request sends the
                    // store's certificates, and the result is read inside the using before the
                    // store is disposed.
                    using (var store = new CertificateStore(_certificates))
                    {
                        var response = ServiceInvoker.SendAndValidate(new ServiceRequest(ToggleState.Disabled,
                            new Uri(_environment.ProfileBaseUrl, StringDecoder.GetString136()),
                            new[]
                            {
                                new RequestSegment(StringDecoder.GetString77(), initValue, false, null),
                                new RequestSegment(StringDecoder.GetString83(), sessionParameters.Tgt, false, null),
                                new RequestSegment(ResponseParameterNames.RetrieveTokenResource, redirectUrl, true, null)
                            }), store.GetCertificates());

                        return response[ResponseParameterNames.RetrieveTokenResource];
                    }
                }
                );
        }

        public string CreateForkToken(ISSOSessionParameters sessionParameters, string applicationTag)
        {
            return _execute.Run(
                () =>
                {
                    var response = ServiceInvoker.SendAndValidate(new ServiceRequest(ToggleState.Disabled,
                        new Uri(_environment.ProfileEndpointUrl, StringDecoder.GetString138()),
                        new[]
                        {
                            new RequestSegment(StringDecoder.GetString83(), sessionParameters.Tgt, false, null),
                            new RequestSegment(StringDecoder.GetString139(), applicationTag, false, null)
                        }), null);
                    // The Password value of the reply is packed with empty credentials and salt,
                    // so the fork token carries only that value.
                    var authResponse = response[ParameterNames.Password];

                    var res = _cryptoHelper.Pack(authResponse, string.Empty, string.Empty);
                    return res.PackedValue;
                }
                );
        }

        public ISSOSessionParameters AttachRidToSession(ISSOSessionParameters sessionParameters, string rid)
        {
            return _execute.Run(
                () =>
                {
                    using (var store = new CertificateStore(_certificates))
                    {
                        // Send is used instead of SendAndValidate and its reply is ignored; the
                        // returned parameters keep Tgt and UserHash and put rid where the init
                        // value sits.
                        ServiceInvoker.Send(new ServiceRequest(ToggleState.Disabled,
                            new Uri(_environment.CsmEndpointUrl, ResourcesPath.AttachRID),
                            "Body",
                            new[]
                            {
                                new RequestSegment(StringDecoder.GetString77(), rid, false, null),
                                new RequestSegment(StringDecoder.GetString83(), sessionParameters.Tgt, false, null)
                            }), store.GetCertificates());

                        return new SSOSessionParameters(sessionParameters.Tgt, sessionParameters.UserHash, rid);
                    }
                }
                );
        }


        public int GetLastErrorCode()
        {
            // Both error getters read the single runner that the wrapped calls go through, so they
            // relate to earlier calls on this instance.
            return _execute.GetCount();
        }

        public string GetLastErrorMessage()
        {
            return _execute.GetLabel();
        }

        public string EncryptToken(string autoLogonToken)
        {
            // The salt is 20 random bytes in Base64, which is always 28 characters (7 groups of
            // 4), and the credentials slot gets a fixed placeholder; no guard or runner is used.
            var clientInitialFieldEncodedString =
                Convert.ToBase64String(CryptoHelper.GenerateRandomBytes(20));
            var result = _cryptoHelper.Pack(autoLogonToken,
                                                    CommunicationConsts.UserPasswordPlaceholder,
                                                    clientInitialFieldEncodedString);
            return result.PackedValue;
        }

        public void InitTrace(string configFile)
        {
            _execute.Run(() =>
                         {
                             // Reading the file first makes a missing or unreadable file throw
                             // before LogManager is reset, leaving the old logging in place.
                             File.ReadAllText(configFile);

                             LogManager.Reset(new XmlConfigReader(configFile));
                             // Replaces the static logger, so every instance logs through the new
                             // configuration from here on.
                             _log = LogManager.GetLogger<SSOClient>();
                         });
        }

        #endregion



        private void _initializationGuard()
        {
            // Called at the start of guarded work so that a client whose Init lambda did not
            // finish fails with InvalidOperationException.
            if (!_initialized)
            {
                throw new InvalidOperationException(Messages.GetTextETwo());
            }
        }

        private string InitAuthenticationInternal()
        {
            _log.InfoFormat(StringDecoder.GetString91());
            _initializationGuard();

            // Sends _lang to the profile service with the current certificates; the init value
            // comes back in the reply content.
            using (var store = new CertificateStore(_certificates))
            {
                var response = ServiceInvoker.SendAndValidate(new ServiceRequest(ToggleState.Disabled,
                    new Uri(_environment.ProfileBaseUrl, StringDecoder.GetString92()),
                    new[]
                    {
                        new RequestSegment(StringDecoder.GetString93(), _lang, false, null)
                    }), store.GetCertificates());

                // The key is tested before reading, so a missing init value becomes
                // SSOUnexpectedErrorException instead of whatever the content's indexer would
                // throw.
                if (response.Content.ContainsKey(StringDecoder.GetString77()))
                {
                    _log.InfoFormat(StringDecoder.GetString94());
                    _log.DebugFormat(StringDecoder.GetString95(), response.Content[StringDecoder.GetString77()]);
                    return response.Content[StringDecoder.GetString77()];
                }

                throw new SSOUnexpectedErrorException(StringDecoder.GetString96());
            }
        }

        /// <summary>
        /// Immutable holder whose three values are set only by the constructor, as filled by
        /// InitializeAuthentication.
        /// </summary>
        private class AuthTicket
        {
            public string Tgt { get; private set; }
            public string ServiceTicket { get; private set; }
            public string UserHash { get; private set; }

            public AuthTicket(string tgt, string serviceTicket, string userHash)
            {
                Tgt = tgt;
                ServiceTicket = serviceTicket;
                UserHash = userHash;
            }
        }

    }
}
