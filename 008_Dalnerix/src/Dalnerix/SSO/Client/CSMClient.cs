/*
 * Exposes, as a COM-visible object, calls that fetch a rid, read a profile, and get, upload or
 * delete avatars over REST. Each constructor builds a request factory and two REST clients, one on
 * the CSM base address that serves only the rid request and one on the profile base address that
 * serves every other call. Every public operation runs through the shared ExceptionRunner.
 * GetLastErrorCode and GetLastErrorMessage read back from that same runner instead of returning
 * error details from the calls themselves.
 */
using AutoLogonTokens;
using App.Strings;
using Dalnerix.SSO.Client.Communication.Responses.CSM;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using Common.Logging;
using RestSharp;
using System;
using System.Linq;
using System.Reflection;
using System.Net;
using Dalnerix.SSO.Client.Exceptions.CSM;

namespace Dalnerix.SSO.Client
{
    [System.Runtime.InteropServices.Guid("E2F6EB72-0739-45A6-AC17-A50DA4AC0E22")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CSMClient : ICSMClient
    {
        /// <summary>
        /// Logged where the ticket would go, so these calls write no Tgt value to the log.
        /// </summary>
        private const String MaskedTicket = "***";

        private static readonly ILog Logger = LogManager.GetLogger(typeof(CSMClient));

        /// <summary>
        /// The CSMUnexpectedErrorException type argument is also the exception PerformGetRid throws
        /// for an empty rid.
        /// </summary>
        private ExceptionRunner<CSMClientException, CSMUnexpectedErrorException> _caller;
        private RequestFactory _ridRequestPerformer;
        private ServerUrls _urlConfiguration;
        /// <summary>
        /// _ridGetPerformer targets the profile base and serves profile and avatar calls;
        /// _ridSetPerformer targets the CSM base and serves only PerformGetRid.
        /// </summary>
        private AutoLogonTokens.IRestClient _ridGetPerformer;
        private AutoLogonTokens.IRestClient _ridSetPerformer;
        
        /// <summary>
        /// Targets production, because SetupInstance's parameter defaults to true.
        /// </summary>
        public CSMClient()
        {
            SetupInstance();
        }

        public CSMClient(Boolean isProductionEnvironment)
        {
            SetupInstance(isProductionEnvironment);
        }

        /// <summary>
        /// Bypasses ServerUrls, so _urlConfiguration stays null here; nothing reads it after setup.
        /// </summary>
        public CSMClient(Uri csmBaseUrl, Uri profileBaseUrl)
        {
            InitUnfiguredInstance();
            SetupUrls(csmBaseUrl, profileBaseUrl);
        }

        public String GetRid()
        {
            return _caller.Run<String>(PerformGetRid);
        }
        public IProfile GetProfile(ISSOSessionParameters sessionParameters, String rid)
        {
            return _caller.Run(() =>
            {
                Logger.InfoFormat(StringDecoder.GetString123(), MaskedTicket, rid);
                // The request carries the session's Tgt and is sent to the profile base.
                var request = _ridRequestPerformer.CreateQueryRequest(sessionParameters.Tgt, rid);
                return _ridGetPerformer.Execute<Profile>(request);
            });
        }

        public IAvatar GetAvatar(String ssoUserHash, int avatarSize)
        {
            return _caller.Run(() =>
            {
                Logger.InfoFormat(StringDecoder.GetString124(), ssoUserHash, avatarSize);
                // Only 38, 48, 96 or 256 pass; for example, 100 throws InvalidAvatarSizeException
                // inside the runner before any request is sent.
                if (!AvatarSizes.AllowedAvatarSizes.Contains(avatarSize))
                    throw new InvalidAvatarSizeException();

                var request = _ridRequestPerformer.CreateSegmentRequest(ssoUserHash, avatarSize);
                return MapToClientAvatar(_ridGetPerformer.Execute(request));
            });
        }

        public IAvatar GetAvatar(ISSOSessionParameters sessionParameters, int avatarSize)
        {
            return GetAvatar(sessionParameters.UserHash, avatarSize);
        }

        public IAvatar GetAvatar(String ssoUserHash, int avatarSize, DateTime lastModified)
        {
            return _caller.Run(() =>
            {
                Logger.InfoFormat(StringDecoder.GetString125(), ssoUserHash, avatarSize, lastModified);
                // Unlike the two-argument overload, this one does not check the size against
                // AvatarSizes.
                var request = _ridRequestPerformer.CreateSegmentWithDateRequest(ssoUserHash, avatarSize, lastModified);
                var response = _ridGetPerformer.Execute(request);
                // On 304 NotModified, the body is not mapped; an Avatar with null data and the
                // caller's own lastModified is returned instead.
                if (response.StatusCode != HttpStatusCode.NotModified)
                    return MapToClientAvatar(response);

                IAvatar avatarNotModifiedResponse = new Avatar(null, lastModified);
                return avatarNotModifiedResponse;
            });
        }

        public IAvatar GetAvatar(ISSOSessionParameters sessionParameters, int avatarSize, DateTime lastModified)
        {
            return GetAvatar(sessionParameters.UserHash, avatarSize, lastModified);
        }

        public void SetAvatar(ISSOSessionParameters sessionParameters, String rid, byte[] avatar)
        {
            _caller.Run(() =>
            {
                Logger.InfoFormat(StringDecoder.GetString126(), MaskedTicket, rid, avatar != null ? avatar.Length.ToString() : null);
                // Null or zero-length data is rejected before the upload request is built; the log
                // line above already handles a null array.
                if (avatar == null || avatar.Length == 0)
                    throw new ArgumentException(Messages.GetTextF(), StringDecoder.GetString127());

                var request = _ridRequestPerformer.CreateUploadRequest(sessionParameters.Tgt, rid, avatar);
                // The response is not inspected here; only the client's error handler and the
                // runner can report a failure.
                _ridGetPerformer.Execute(request);
            });
        }
        public void DeleteAvatar(ISSOSessionParameters sessionParameters, String rid)
        {
            _caller.Run(() =>
            {
                Logger.InfoFormat(StringDecoder.GetString128(), MaskedTicket, rid);
                var request = _ridRequestPerformer.CreateDeleteRequest(sessionParameters.Tgt, rid);
                _ridGetPerformer.Execute(request);
            });
        }

        public int GetLastErrorCode()
        {
            return _caller.GetCount();
        }

        public String GetLastErrorMessage()
        {
            return _caller.GetLabel();
        }

        private static IAvatar MapToClientAvatar(IRestResponse response)
        {
            // When the header is absent or has a null value, the creation time stays at
            // DateTime.MinValue.
            var creationTimeHttpHeaderValue = response.Headers.FirstOrDefault(header => header.Name == StringDecoder.GetString129());
            var avatarCreationTime = new DateTime();

            if (creationTimeHttpHeaderValue != null && creationTimeHttpHeaderValue.Value != null)
                DateTime.TryParse(creationTimeHttpHeaderValue.Value.ToString(), out avatarCreationTime);

            return new Avatar(response.RawBytes, avatarCreationTime);
        }

        #region SetupMethods
        /// <summary>
        /// The true default is why the parameterless constructor uses the production addresses.
        /// </summary>
        private void SetupInstance(Boolean isProductionEnvironment = true)
        {
            _urlConfiguration = new ServerUrls(isProductionEnvironment);
            InitUnfiguredInstance();
            SetupUrls(_urlConfiguration.CsmBaseUrlValue, _urlConfiguration.ProfileBaseUrlValue);
        }

        private void InitUnfiguredInstance()
        {
            _caller = new ExceptionRunner<CSMClientException, CSMUnexpectedErrorException>(Logger);
            Logger.InfoFormat(StringDecoder.GetString67(), Assembly.GetExecutingAssembly().GetName().Version);
            _ridRequestPerformer = new RequestFactory();
        }

        private void SetupUrls(Uri csmUrl, Uri profileUrl)
        {
            Logger.InfoFormat(StringDecoder.GetString68(), csmUrl, profileUrl);
            // Both clients share the CsmErrorHandler type and differ only in their base address.
            _ridSetPerformer = new RestApiClient<ErrorHandlers.CsmErrorHandler>(csmUrl);
            _ridGetPerformer = new RestApiClient<ErrorHandlers.CsmErrorHandler>(profileUrl);
        }
        #endregion

        private String PerformGetRid() 
        {
            Logger.InfoFormat(StringDecoder.GetString69());
            var request = _ridRequestPerformer.CreateGetRequest();
            var ridResoponse = _ridSetPerformer.Execute<CSMRid>(request);
            // A null or empty Rid in the parsed response becomes CSMUnexpectedErrorException
            // instead of being returned.
            if (String.IsNullOrEmpty(ridResoponse.Rid))
                throw new CSMUnexpectedErrorException(StringDecoder.GetString70());
            return ridResoponse.Rid;
        }
    }
}
