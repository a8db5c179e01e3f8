/*
 * Wraps a cloud storage backend behind ICloudStorageService and talks to it over four channels: a
 * REST executor, an rsync-style package executor (uploads, folder creation and deletion), a
 * downloader and a public JSON API. The constructor resolves server addresses through SSO
 * discovery and builds every executor without an authenticator. One of the Connect, Authenticate
 * or AuthenticateFromToken methods must run next, because they create the session authenticator
 * and rebuild the executors around it. Path helpers translate between display paths and server
 * file ids, issuing one public API call per lookup; display paths use a root prefix, an "AppData"
 * prefix or a "?udir" marker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Dalnerix.SSO.Client;
using IBARDConnector.Authentication;
using IBARDConnector.Exceptions;
using IBARDConnector.GardenGate;
using IBARDConnector.RSync;
using IBARDConnector.Structures;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using Dalnerix.SSO.Client.Communication.Responses.SSO;


namespace IBARDConnector
{
    /// <summary>
    /// Pairs a ticket-granting ticket with a request id so the two can be passed on as
    /// ISSOSessionParameters.
    /// </summary>
    internal class RidSessionParameters : ISSOSessionParameters
    {
        public RidSessionParameters(string tgt, string rid)
        {
            Tgt = tgt;
            Rid = rid;
        }


        public string Tgt { get; }

        public string UserHash { get; }

        public string Rid { get; }
    }
    internal class CloudStorageService : ICloudStorageService
    {
        /// <summary>
        /// Error code in an rsync error package that AddFile treats as a name clash in the target
        /// folder.
        /// </summary>
        private const int FileAlreadyExistsErrorCode = 1004;

        private readonly RequestFactory _requestFactory;
        private RestExecutor _restExecutor;
        private DownloaderExecutor _downloaderExecutor;
        private PublicApiExecutor _publicApiExecutor;
        private IAuthenticator<string> _authenticator;
        private RSyncExecutor _rSyncExecutor;
        
        /// <summary>
        /// Server addresses from discovery; every URL built in this class uses the first entry of
        /// the relevant list.
        /// </summary>
        private readonly Dalnerix.SSO.Client.Communication.Responses.SSO.AddresingServiceses _ga;
        private readonly ISSOFactory _ssoFactory;
        private readonly IBARDService.IBARDEnvironment _ibardEnvironment;

        /// <summary>
        /// Makes two network calls: discovery of the named service, then an address lookup with
        /// fixed client version details. If either fails, no service object is created.
        /// </summary>
        public CloudStorageService(ISSOFactory ssoFactory, string serviceName, IBARDService.IBARDEnvironment IBARDEnvironment)
        {
            _ibardEnvironment = IBARDEnvironment;
            _ssoFactory = ssoFactory;
            var ssoClient = _ssoFactory.Create();

            var discovery = ssoClient.GetAddressingService(serviceName);
            var url = string.Format("{0}://{1}:{2}{3}", discovery[0].Proto, discovery[0].Host,
                discovery[0].Port, discovery[0].Uri);



            var ga = ssoClient.GetAddresses(new VersionInfo
            {
                AppVersion = "1.0.0.0",
                Lang = "pl",
                Platform = "Windows",
                PlatformArch = "x64",
                PlatformVersion = "6.0.0.0",
                Service = serviceName
            }, new Uri(url));

            _ga = ga;

            _requestFactory = new RequestFactory();
            // Executors start with a null authenticator, so only calls that need no session can
            // work until a Connect or Authenticate method rebuilds them.
            _restExecutor = new RestExecutor(ga.Ws,null, _ibardEnvironment );
            _rSyncExecutor = new RSyncExecutor(ga.Rsync, true,null, _ibardEnvironment);
            _downloaderExecutor = new DownloaderExecutor(ga.Downloader,null, _ibardEnvironment);
            _publicApiExecutor = new PublicApiExecutor(ga.PublicApi, null, _ibardEnvironment);
        }

        /// <summary>
        /// Obtains a fresh request id without a session; each login path asks for one before it
        /// talks to SSO.
        /// </summary>
        private string InitAuthenticationInternal(IRestRequest ridRequest)
        {
            return _restExecutor.ExecuteNoSession<RidResponse>(ridRequest).Rid;
        }

        public string InitAuthentication()
        {
            return InitAuthenticationInternal(_requestFactory.CreateRidRequest());
        }

        public string InitAuthenticationAlt()
        {
            return InitAuthenticationInternal(_requestFactory.CreateRidForDesktopRequest());
        }

        public void Connect(string login, char[] password)
        {
            // Sequence: a new request id, an SSO login with it, a session authenticator, and then
            // executors rebuilt on that authenticator.
            string rid = InitAuthentication();
            var authResult = _ssoFactory.Create().AuthenticateEx(rid, login, password);
            SetAuthenticatorAndRenewSession(authResult.SessionParameters);
            SetupServices();
            _downloaderExecutor = new DownloaderExecutor(_ga.Downloader, _authenticator, _ibardEnvironment);
            _publicApiExecutor = new PublicApiExecutor(_ga.PublicApi, _authenticator, _ibardEnvironment);
        }

        public void Connect(ISSOSessionParameters ssoParams)
        {
            var ssoClient = _ssoFactory.Create();
            var rid = InitAuthentication();
            // Binds the new request id to the caller's existing SSO session. The caller's ticket
            // and the new id then form the session parameters that feed the authenticator.
            ssoClient.AttachRidToSession(ssoParams,rid);

            var ssoSessionParams = new SSOSessionParameters(ssoParams.Tgt, rid);

            SetAuthenticatorAndRenewSession(ssoSessionParams);
            SetupServices();
            _downloaderExecutor = new DownloaderExecutor(_ga.Downloader, _authenticator, _ibardEnvironment);
            _publicApiExecutor = new PublicApiExecutor(_ga.PublicApi, _authenticator, _ibardEnvironment);
        }

        public void Connect(IAuthenticator<string> authenticator)
        {
            // Uses the caller's authenticator as is. RenewSession runs before SetupServices so the
            // executors are built around a renewed session.
            _authenticator = authenticator;
            _authenticator.RenewSession();
            SetupServices();
        }

        public string Authenticate(string login, char[] password)
        {
            var client = _ssoFactory.Create();
            // Uses the desktop request id variant and the unencrypted SSO call; the returned
            // autologon token can later be passed to AuthenticateFromToken.
            var rid = InitAuthenticationAlt();
            var authResult = client.AuthenticateNoEncryption(rid, login, password);
            SetAuthenticatorAndRenewSession(authResult.SessionParameters);
            SetupServices();
            return authResult.AutologonToken;
        }

        public string PreAuthenticateFromToken(string login, string autoLogonToken)
        {
            var client = _ssoFactory.Create();
            var rid = InitAuthenticationAlt();
            // Only returns the SSO reply; no session or executor is changed.
            return client.PreAuthenticateFromTokenNoEncryption(rid, autoLogonToken);
        }

        public string AuthenticateFromToken(string oldAutoLogonToken, string autoLoginToken)
        {
            var client = _ssoFactory.Create();
            var rid = InitAuthenticationAlt();
            // Exchanges the old and new autologon tokens for a session, sets it up the same way as
            // Authenticate, and returns the token from this reply.
            var authResult = client.AuthenticateFromTokenNoEncryption(rid, oldAutoLogonToken, autoLoginToken);
            SetAuthenticatorAndRenewSession(authResult.SessionParameters);
            SetupServices();
            return authResult.AutologonToken;
        }

        private void SetAuthenticatorAndRenewSession(ISSOSessionParameters sessionParameters)
        {
            // The session is renewed against the REST addresses. This must precede SetupServices,
            // which passes _authenticator into every new executor.
            _authenticator = new TgtSourcedSession(sessionParameters, _ga.Ws, _ibardEnvironment);
            _authenticator.RenewSession();
        }

        private void SetupServices()
        {
            // Replaces all four executors, so the unauthenticated ones from the constructor are no
            // longer used.
            _restExecutor = new RestExecutor(_ga.Ws, _authenticator, _ibardEnvironment);
            _rSyncExecutor = new RSyncExecutor(_ga.Rsync, true, _authenticator, _ibardEnvironment);
            _downloaderExecutor = new DownloaderExecutor(_ga.Downloader, _authenticator, _ibardEnvironment);
            _publicApiExecutor = new PublicApiExecutor(_ga.PublicApi, _authenticator, _ibardEnvironment);
        }

        public long GetRootFileId()
        {
            // Lists id 0 with offset 0 and limit 0; only the parent id reported in the reply is
            // used, and it is returned as the root id.
            var request = _requestFactory.CreateFileRequest(0, 0, 0);
            var response = _restExecutor.Execute<RemoteFileListResponse>(request);
            return response.ParentId;
        }

        public RemoteFileListResponse GetFiles(
            long parentId,
            long? offset = null, long? limit = null)
        {
            var request = _requestFactory.CreateFileRequest(parentId, offset, limit);
            return _restExecutor.Execute<RemoteFileListResponse>(request);
        }

        public RemoteFoldersListResponse GetFolders(
            long parentId,
            long? offset = null, long? limit = null)
        {
            var request = _requestFactory.CreateFoldersRequest(parentId, offset,limit);
            return _restExecutor.Execute<RemoteFoldersListResponse>(request);
        }

        ///<Returns> FileId </Returns>
        public long AddFile(long parentId, string fileName, bool overwriteAllowed, IFileSource fileSource)
        {
            try
            {
                // Each upload opens its own rsync connection, connects and authenticates with the
                // current session before sending data, and disposes the connection on exit.
                using (var client = _rSyncExecutor.Create())
                {
                    client.Connect();
                    client.Authenticate(_authenticator.Session);

                    var uploader = new FileUploader(client.ClientStream, fileName, parentId, fileSource);
                    uploader.UploadFile();

                    return uploader.FileId;
                }
            }
            catch (RSyncLib.Exceptions.ErrorPackageRecievedException e)
            {
                // On a name clash with overwriting allowed, the existing file is found by a
                // case-insensitive name match and its content is replaced, e.g. "Report.PDF"
                // matches "report.pdf". The search covers the listing GetFiles returns without
                // offset or limit.
                if ((int)e.RecievedPackage.ErrorCode == FileAlreadyExistsErrorCode)
                {
                    if (!overwriteAllowed) 
                        throw;
                    
                    var remoteFile = GetFiles(parentId).Files.FirstOrDefault(f => f.Name.ToLower() == fileName.ToLower());
                    // If no name matches, the original rsync error is rethrown unchanged.
                    if (remoteFile == null) 
                        throw;
                    return OverwriteFile(remoteFile.Id, fileSource);
                }

                // Other error codes go through IdentifyRsyncException, and the original exception
                // is rethrown if that call returns.
                _rSyncExecutor.IdentifyRsyncException(e);

                throw;
            }
        }

        /// <summary>
        /// Uses the same connection steps as AddFile, but the upload targets an existing file id;
        /// the id reported by the overwriter is returned.
        /// </summary>
        public long OverwriteFile(long fileId, IFileSource fileSource)
        {
            using (var client = _rSyncExecutor.Create())
            {
                client.Connect();
                client.Authenticate(_authenticator.Session);

                var uploader = new FileOverwriter(client.ClientStream, fileId, fileSource);
                uploader.UploadFile();

                return uploader.FileId;
            }
        }

        public string ShareFileOutside(long fileId, string fileName,
            DateTime? expirationTime, string password)
        {
            var request = _requestFactory.CreateShareFileOutsideRequest(fileId, fileName, expirationTime,  password);
            var response = _restExecutor.Execute<ShareByLinkResponse>(request);
            return $"{_ga.Ws[0].Proto}://{_ga.Ws[0].Host}/d/{response.UrlHash}";
        }

        public void UnshareFileOutside(long fileId)
        {
            var sRequest = _requestFactory.CreateGetShareByMeFileRequest(fileId);
            var sResponse = _restExecutor.Execute<ShareByMeResponse>(sRequest);

            // A file without a link share returns quietly, so a repeated call sends only the
            // lookup request.
            if (sResponse.FileShare.ShareByLink == null)
                return;
            var request = _requestFactory.CreateDeleteShareByLinkRequest(sResponse.FileShare.ShareByLink.ShareId);
            _restExecutor.Execute(request);
        }

        public long GetCurrentFileVersion(string remotePath)
        {
            var remoteFileId = GetFileIdByPath(remotePath);
            var request = _requestFactory.CreateFileVersionsRequest(remoteFileId);
            var response = _restExecutor.Execute<VersionsResponse>(request);

            // The current version is the highest version id, e.g. ids 3, 7 and 5 give 7; a file
            // with no versions gives 0.
            if (response.Versions.Count > 0)
            {
                return response.Versions.Max(x => x.Id);
            }

            return 0;

        }

        public string GetSpecialFolder(SpecialFileType type, string parameter)
        {
            // Compared with parameter in the AppDataDir case: only this exact, case-sensitive name
            // gets its own subfolder.
            var applicationName = "Dalnerix ERP Optima";
            var request = _requestFactory.CreateGetSpecialFolders();
            var response = _publicApiExecutor.Execute(request, HttpMethod.Get);
            var folders = JsonConvert.DeserializeObject<SpecialFoldersResponse>(
                response.Content.ReadAsStringAsync().Result);

            long id;
            switch (type)
            {
                case SpecialFileType.RootDir:
                    id = folders.SpecialFolders.RootDirectoryId;
                    break;
                case SpecialFileType.HomeDir:
                    id = folders.SpecialFolders.HomeDirectoryId;
                    break;
                case SpecialFileType.SyncDir:
                    id = folders.SpecialFolders.SyncDirectoryId;
                    break;
                case SpecialFileType.MobileDir:
                    id = folders.SpecialFolders.MobileDirectoryId;
                    break;
                case SpecialFileType.AppDataDir:
                    id = folders.SpecialFolders.AppDataDirectoryId;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            // For AppDataDir the returned path comes from a separate app data id request rather
            // than from the special folder list.
            if (type == SpecialFileType.AppDataDir)
            {
                var request2 = _requestFactory.CreateGetAppDataId();
                var response2 = _publicApiExecutor.Execute(request2, HttpMethod.Get);
                var res = JObject.Parse(response2.Content.ReadAsStringAsync().Result);
                var appDataId = res["id"].ToString();
                // With the fixed application name, the subfolder "AppData/<name>" is looked up,
                // created under the app data folder if the lookup throws ItemNotFoundException,
                // and its path is returned. Any other parameter returns the app data folder's own
                // path.
                if (parameter == applicationName)
                {
                    long? appDataSubFolderId = null;
                    try
                    {
                        appDataSubFolderId = GetFileIdByPath("AppData/" + applicationName);
                    }
                    catch (ItemNotFoundException) { }

                    if (appDataSubFolderId == null)
                    { 
                        appDataSubFolderId = AddFolder(long.Parse(appDataId), applicationName);
                    }
                    return GetFilePathById(appDataSubFolderId.Value);
                }
                return GetFilePath(long.Parse(appDataId));
            }
            else
            {
                return GetFilePath(id);
            }

           
        }

        public long AddFolder(long parentId, string newFolderName)
        {
            // Runs inside one rsync exchange: send the add-directory package stamped with the
            // local time, read a numeric package whose DataSize holds the new folder id, then read
            // the OK reply before returning.
            return _rSyncExecutor.Execute(pos =>
            {
                DataPackage package;
                package = new AddDirectoryPackageV4(parentId, newFolderName, DateTime.Now, 0, 0);

                pos.SendPackage(package);

                var add = new NumberValuePackage(pos.ReadPackage());

                pos.ReadOk();
                return add.DataSize;
            });
        }
        

        public void DeleteFile(long fileId)
        {
            // Wraps the id in a one-element array so single and batch deletes send the same
            // package.
            DeleteFiles(new[] {fileId});
        }

        public void DeleteFiles(long[] fileIds)
        {
            _rSyncExecutor.Execute(pos =>
            {
                DataPackage package;
                package = new DeleteFilesPackage(fileIds);

                // All ids go into one delete package, followed by a wait for a single OK reply.
                pos.SendPackage(package);
                pos.ReadOk();
            });
        }

        public void ShareFileInside(long fileId, string otherUserEmail, bool readPrivilege, bool writePrivilege)
        {
            var request = _requestFactory.CreateShareFileInsideRequest(fileId);

            var body = new
            {
                canWrite = writePrivilege,
                inheritedFrom = "",
                inheritedShare = true,
                user = new[] { otherUserEmail }
            };

            try
            {
                _publicApiExecutor.Execute(request, HttpMethod.Post, body);
            }
            catch (ShareAlreadyExistsException)
            {
                EditSharInside(fileId, otherUserEmail, writePrivilege);
            }
        }

        public string ShareFileInside(long fileId, string email, bool writePrivilege)
        {
            ShareFileInside(fileId, email, true, writePrivilege);
            // Always passes true for read access. Returns a link on the first public API address,
            // e.g. host "h" and id 42 give "<proto>://h/df/42".
            return $"{_ga.PublicApi[0].Proto}://{_ga.PublicApi[0].Host}/df/{fileId}";
        }

        private void EditSharInside(long fileId, string userEmail, bool writePrivilege)
        {
            var request = _requestFactory.CreateEditShareFileInsideRequest(fileId, userEmail);
            var body = new { canWrite = writePrivilege };
            _publicApiExecutor.Execute(request, new HttpMethod("PATCH"), body);
        }

        public void UnshareFileInside(long fileId, string otherUserEmail)
        {
            // Removes the share of one user; the overload below builds its request from the file
            // id alone.
            string request = _requestFactory.CreateUnShareFileInside(fileId, otherUserEmail);

            _publicApiExecutor.Execute(request, HttpMethod.Delete);
        }

        public void UnshareFileInside(long fileId)
        {
            string request = _requestFactory.CreateUnShareFileInside(fileId);

            _publicApiExecutor.Execute(request, HttpMethod.Delete);
        }

       

        public string GetDownloadLinkToFile(long fileId)
        {
            return $"{_ga.Ws[0].Proto}://{_ga.Ws[0].Host}/dl/v3/files?fileId={fileId}";
        }

        public DownloadStream DownloadElement(long elementId)
        {
            var response = _downloaderExecutor.Execute(_requestFactory.CreateDownloadRequest(elementId));
            // The name for the returned stream comes only from the Content-Disposition header, so
            // a reply without that header is rejected before its body is read.
            if (response.Content.Headers.ContentDisposition == null)
            {
                throw new UnexpectedErrorException("Filename is missing");
            }

            return new DownloadStream(
                response.Content.ReadAsStreamAsync().Result,
                response.Content.Headers.ContentDisposition.FileName);
        }

        public DownloadStream DownloadElements(List<long> elementsIds)
        {
            // Null or empty lists are rejected before any request is sent.
            if (elementsIds == null || elementsIds.Count == 0)
            { throw new OperationNotPermittedException("List of ids is empty"); }

            // One request covers all ids; the result is a single stream named by the reply's
            // Content-Disposition header.
            var response = _downloaderExecutor.Execute(_requestFactory.CreateDownloadRequest(elementsIds));
            if (response.Content.Headers.ContentDisposition == null)
            {
                throw new UnexpectedErrorException("Filename is missing");
            }

            return new DownloadStream(
                response.Content.ReadAsStreamAsync().Result,
                response.Content.Headers.ContentDisposition.FileName);
        }


        public System.IO.Stream GetImageThumbnail(long fileId)
        {
            // Sent as an explicit GET, while GetImagePreview relies on the executor's default
            // method.
            var response = _publicApiExecutor.Execute(_requestFactory.CreateImageThumbnailRequest(fileId), HttpMethod.Get);
            return response.Content.ReadAsStreamAsync().Result;
        }

        public System.IO.Stream GetImagePreview(long fileId)
        {
            var response = _publicApiExecutor.Execute(_requestFactory.CreateImagePreviewRequest(fileId));
            return response.Content.ReadAsStreamAsync().Result;
        }

        public string[] FindFilesIncluding(string[] parentFiles, string query)
        {
            return new string[0];
        }


        public void DownloadFileVersion(string remotePath, long version, string localLocation) => throw new NotSupportedException();
        

        public string GetFilePathById(long id)
        {
            const string appDataName = "AppData";
            // Each GetFileDetails call is a public API request; this method makes up to three of
            // them plus one path request.
            var fileProperties = GetFileDetails(id);

            // A top-level item maps to "AppData/" if it is the folder of that name, and to the
            // bare root prefix otherwise.
            if (fileProperties.ParentId == null)
            {
                if (fileProperties.Name == appDataName)
                    return appDataName + "/";
                return "IBARD://";
            }

            // For a folder its own path is fetched, for a file its parent's path; a file's name is
            // appended at the end.
            var response = fileProperties.Folder ? GetFolderPath(id) : GetFolderPath((long)fileProperties.ParentId);
            string systemPath;
            if (response.Length > 0)
            {
                var firstFolder = GetFileDetails(response[0].FileId);

                // If the first path element still has a parent, every element is appended after an
                // "AppData" prefix when that parent has that name, or after no prefix otherwise,
                // e.g. elements [x, y] under AppData give "AppData/x/y".
                if (firstFolder.ParentId != null)
                {
                    systemPath = GetFileDetails((long)firstFolder.ParentId).Name == appDataName ? appDataName : "";
                    for (int i = 0; i < response.Length; i++)
                        systemPath += $@"/{response[i].Name}";
                }
                else
                {
                    // When the first element is top-level, it is replaced by the root prefix and
                    // skipped, e.g. elements [root, docs] and file "a.txt" give the prefix
                    // followed by "/docs/a.txt".
                    systemPath = "IBARD:/";
                    for (int i = 1; i < response.Length; i++)
                        systemPath += $@"/{response[i].Name}";
                }
            }
            else
            {
                systemPath = "IBARD:/";
            }

            if (!fileProperties.Folder)
                systemPath += $@"/{fileProperties.Name}";

            return systemPath;
        }

        public long GetFileIdByPath(string path)
        {
            // The path is first normalized to a root-name or AppData form. Callers catch
            // ItemNotFoundException from this method for paths that do not resolve.
            string req = ConvertToRemotePath(path);

            var request = _requestFactory.CreateGetFileId();
            var body = new
            {
                path = req
            };
            var response = _publicApiExecutor.Execute(request, HttpMethod.Post, body);
            var fileId = JsonConvert.DeserializeObject<FileIdMap>(
                response.Content.ReadAsStringAsync().Result);
            return fileId.FileId;
        }

        public bool CheckIfFileExists(long fileId)
        {
            try
            {
                var fileProperties = GetFileDetails(fileId);
            }
            catch (FileAccesDeniedException e)
            {
                // Only a denied-access error counts as missing; other failures propagate.
                return false;
            }
            return true;
        }

        public bool CheckIfFileExists(string path)
        {
            try
            {
                var id = GetFileIdByPath(path);
            }
            catch (ItemNotFoundException e)
            {
                // Only ItemNotFoundException gives false; other errors propagate.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the folder's ancestry as path elements; GetFilePathById and GetPathToDirectory
        /// treat element 0 as the top-level folder.
        /// </summary>
        private PathResponse[] GetFolderPath(long folderId)
        {
            var request = _requestFactory.CreateGetFilePath(folderId);
            var response = _publicApiExecutor.Execute(request, HttpMethod.Get);
            var folderPath = JsonConvert.DeserializeObject<PathResponse[]>(
                response.Content.ReadAsStringAsync().Result);
            return folderPath;
        }

        private string GetPathToDirectory(long fileId)
        {
            const string appDataName = "AppData";
            var response = GetFolderPath(fileId);

            var request2 = _requestFactory.CreateGetAppDataId();
            var response2 = _publicApiExecutor.Execute(request2, HttpMethod.Get);
            var res = JObject.Parse(response2.Content.ReadAsStringAsync().Result);
            var appDataId = res["id"].ToString();
            // The app data id is fetched after the path; if fileId is that folder, "AppData" is
            // returned and the fetched path is ignored.
            if (Convert.ToInt32(appDataId) == fileId)
            {
                return appDataName;
            }

            // An empty path is an error for every id except 0.
            if (response.Length == 0 && fileId != 0)
                throw new Exception("Path does not contain any element");

            // Elements from index 1 on are appended with a trailing slash each, then the last
            // slash is cut off. Elements [root, a, b] give "...?udir/a/b", while zero or one
            // element give the prefix ending in "?udir".
            var systemPath = $@"IBARD://?udir/";

            for (int i = 1; i < response.Length; i++)
                systemPath += $"{response[i].Name}/";
            systemPath = systemPath.Remove(systemPath.LastIndexOf('/'));
            return systemPath;
        }

        private string GetFilePath(long fileId)
        {
            try
            {
                return GetPathToDirectory(fileId);
            }
            catch (AggregateException)
            {
                return GetFilePathById(fileId);
            }
        }

        private string ConvertToRemotePath(string path)
        {
            const string basePath = "IBARD://";
            const string localpath = "iBard24://";
            const string appDataId = "e020fad8-93f8-40ed-8f09-c01cc019b795";
            const string udir = "?udir";
            const string appDataName = "AppData";

            // Checks run in order. A leading id constant is swapped for "AppData", and paths
            // already starting with "AppData" return unchanged; both cases return before any
            // request.
            if (path.StartsWith(appDataId, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Remove(0, appDataId.Length);
                return appDataName + path;
            }

            if (path.StartsWith(appDataName, StringComparison.OrdinalIgnoreCase))
            {
                return path;
            }

            // Strips one known URI prefix, either the base or the local form, compared
            // case-insensitively.
            if (path.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Remove(0, basePath.Length);
            }
            else if (path.StartsWith(localpath, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Remove(0, localpath.Length);
            }

            // The name of item 0 is fetched over the public API on every conversion that reaches
            // this step.
            var rootName = GetFileDetails(0).Name;

            // Removes the "?udir" marker and leaves any slash after it for the next step.
            if (path.StartsWith(udir, StringComparison.OrdinalIgnoreCase) ||
                path.StartsWith(udir + "/", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Remove(0, udir.Length);
            }

            // Joins with exactly one slash: the base prefix with "?udir/docs/a" and the plain path
            // "docs/a" both become the root name followed by "/docs/a".
            if (path.StartsWith("/"))
            {
                return rootName + path;
            }

            return rootName + "/" + path;
        }

        private FilePropertiesResponse GetFileDetails(long id)
        {
            var request = _requestFactory.CreateGetFileDetails(id);
            // Uses the executor's default HTTP method and deserializes the body into file
            // properties such as name, parent id and folder flag.
            var response = _publicApiExecutor.Execute(request);
            var fileProperties = JsonConvert.DeserializeObject<FilePropertiesResponse>(
                response.Content.ReadAsStringAsync().Result);
            return fileProperties;
        }

        public delegate int ReadCallback(byte[] buffer, int offset, int len);
    }
}
