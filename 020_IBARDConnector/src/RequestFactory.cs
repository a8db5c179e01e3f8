/*
 * Builds request descriptions for the service and holds no state. Login, rid, file and folder
 * listings, link sharing, share lookup and versions come back as RestSharp requests, which
 * RestExecutor takes as input. Downloads, thumbnails, previews, internal sharing, paths,
 * properties, file ids and special folders come back as relative path strings, which match the url
 * parameter of HttpClientExecutor.Execute. Templates with {0} and {1} are filled with
 * string.Format.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;

namespace IBARDConnector
{
    class RequestFactory
    {
        const string LoginResource = "login";
        /// <summary>
        /// This value is also the query parameter name for the rid in the login request.
        /// </summary>
        const string RidResource = "rid";
        const string RidForDesktopResource = "rid-connector";
        const string FilesResource = "files/{0}/children";
        const string FoldersResource = "files/{0}/folders";
        const string ShareByLinkResource = "shared/by-me/by-link";
        const string ShareByLinkResourceP = "shared/by-me/by-link/{0}";
        const string ShareByMeResource = "shared/by-me/{0}";
        const string ImageThumbnailResource = "files/{0}/sizes/tb";
        const string ImagePreviewResource = "files/{0}/sizes/ph";
        const string DownloadResource = "files/{0}";
        const string SharedInside = "storage/files/{0}/internal-sharing";
        const string UnSharedInside = "storage/files/{0}/internal-sharing/users/{1}";
        /// <summary>
        /// The text is the same as SharedInside; only the method that returns it differs.
        /// </summary>
        const string UnSharedInsideForAllUsers = "storage/files/{0}/internal-sharing";
        /// <summary>
        /// The text is the same as UnSharedInside.
        /// </summary>
        const string EditSharedInsideForUsers = "storage/files/{0}/internal-sharing/users/{1}";
        const string GetFilePath = "storage/files/{0}/path-from/0";
        const string FileDetails = "storage/personal/files/{0}/properties";
        const string GetFileId = "storage/personal/get-file-id";
        const string VersionResource = "versions/{0}";
        const string SpecialFolders = "storage/personal/special-folders";
        const string AppDataFolder = "storage/personal/files/appdata/id";

        /// <summary>
        /// RestRequest's default method is GET, so this yields "login?tgt=...&amp;rid=..." relative
        /// to the client base address.
        /// </summary>
        public IRestRequest CreateAuthenticateRequest(string tgt, string rid)
        {
            return new RestRequest(new Uri(LoginResource, UriKind.Relative))
                .AddQueryParameter("tgt", tgt)
                .AddQueryParameter(RidResource, rid);
        }

        public IRestRequest CreateRidRequest()
        {
            return new RestRequest(new Uri(RidResource, UriKind.Relative));
        }

        public IRestRequest CreateRidForDesktopRequest()
        {
            return new RestRequest(new Uri(RidForDesktopResource, UriKind.Relative));
        }

        /// <summary>
        /// A null offset or limit turns into an empty string through Nullable.ToString, so the
        /// parameter is still sent, with no value. For example, parentId 7, offset 0 and limit 50
        /// give "files/7/children?offset=0&amp;limit=50".
        /// </summary>
        public IRestRequest CreateFileRequest(long parentId, long? offset, long? limit)
        {
            return new RestRequest(new Uri(string.Format(FilesResource, parentId), UriKind.Relative))
                .AddQueryParameter("offset", offset.ToString())
                .AddQueryParameter("limit", limit.ToString());
        }

        /// <summary>
        /// This uses the same paging rules as CreateFileRequest, on the folders path.
        /// </summary>
        public IRestRequest CreateFoldersRequest(long parentId, long? offset, long? limit)
        {
            return new RestRequest(new Uri(string.Format(FoldersResource, parentId), UriKind.Relative))
                .AddQueryParameter("offset", offset.ToString())
                .AddQueryParameter("limit", limit.ToString());
        }

        public IRestRequest CreateShareFileOutsideRequest(long fileId, string fileName, DateTime? expirationTime, string password)
        {
           
            // The JSON keys come from the anonymous member names: fileId, fileName, expires and
            // password. expires keeps only the date part and is null when no expiration is given.
            string jsonData = JsonConvert.SerializeObject(new
            {
                fileId,
                fileName,
                expires = expirationTime?.ToString("yyyy-MM-dd"),
                password = password
            });

            // string.Format with no arguments returns the template unchanged, and the JSON goes in
            // as the POST body.
            return new RestRequest(new Uri(string.Format(ShareByLinkResource), UriKind.Relative), Method.POST)
            .AddParameter("application/json", jsonData, ParameterType.RequestBody);
        }

        public IRestRequest CreateGetShareByMeFileRequest(long fileId)
        {
            return new RestRequest(new Uri(string.Format(ShareByMeResource, fileId), UriKind.Relative), Method.GET);
        }

        public IRestRequest CreateDeleteShareByLinkRequest(long shareId)
        {
            // For example, shareId 12 gives a DELETE to "shared/by-me/by-link/12".
            return new RestRequest(new Uri(string.Format(ShareByLinkResourceP, shareId), UriKind.Relative), Method.DELETE);
        }

        public IRestRequest CreateFileVersionsRequest(long fileId)
        {
            return new RestRequest(new Uri(string.Format(VersionResource, fileId), UriKind.Relative), Method.GET);
        }

        public string CreateDownloadRequest(long fileId)
        {
            return string.Format(DownloadResource, fileId);
        }

        /// <summary>
        /// The ids form one comma-separated path segment, so [3, 5, 8] gives "files/3,5,8" and an
        /// empty list gives "files/". A null list makes string.Join throw ArgumentNullException.
        /// </summary>
        public string CreateDownloadRequest(List<long> fileId)
        {
            string ids = string.Join(",", fileId);
            return string.Format(DownloadResource, ids);
        }

        public string CreateImageThumbnailRequest(long fileId)
        {
            return string.Format(ImageThumbnailResource, fileId);
        }

        public string CreateImagePreviewRequest(long fileId)
        {
            return string.Format(ImagePreviewResource, fileId);
        }

        public string CreateShareFileInsideRequest(long fileId)
        {
            return string.Format(SharedInside, fileId);
        }

        /// <summary>
        /// The email goes into the path as given, with no escaping at this point.
        /// </summary>
        public string CreateUnShareFileInside(long fileId, string otherUserEmail)
        {
            return string.Format(UnSharedInside, fileId, otherUserEmail);
        }

        internal string CreateUnShareFileInside(long fileId)
        {
            return string.Format(UnSharedInsideForAllUsers, fileId);
        }

        internal string CreateEditShareFileInsideRequest(long fileId, string otherUserEmail)
        {
            return string.Format(EditSharedInsideForUsers, fileId, otherUserEmail);
        }

        internal string CreateGetFilePath(long fileId)
        {
            return string.Format(GetFilePath, fileId);
        }
        public string CreateGetFileDetails(long id)
        {
            return string.Format(FileDetails, id);
        }

        /// <summary>
        /// The fixed path is returned unchanged, with no id placed in it.
        /// </summary>
        public string CreateGetFileId()
        {
            return GetFileId;
        }

        public string CreateGetSpecialFolders()
        {
            return SpecialFolders;
        }

        public string CreateGetAppDataId()
        {
            return AppDataFolder;
        }
    }
}
