/*
 * Declares the remote storage operations a client relies on. Connecting works by login and
 * password, by SSO parameters or by a ready authenticator. Files and folders are listed, added,
 * overwritten, deleted and downloaded by numeric id. Files can be shared with other users or by
 * link, and ids can be mapped to and from remote paths. Several operations come in overloads that
 * take either an id or a path.
 */
using System.IO;
using Dalnerix.SSO.Client.Communication.Responses.SSO;
using IBARDConnector.Authentication;
using IBARDConnector.Structures;
using System;
using IBARDConnector.GardenGate;
using System.Collections.Generic;

namespace IBARDConnector
{
	public interface ICloudStorageService
	{
		
		string InitAuthentication();

		/// <summary>
		/// The password comes as a char array rather than a string, so the caller can clear it
		/// after the call.
		/// </summary>
		void Connect(string login, char[] password);
		void Connect(ISSOSessionParameters ssoParams);
		void Connect(IAuthenticator<string> authenticator);

		string Authenticate(string login, char[] password);
		string PreAuthenticateFromToken(string login, string autoLogonToken);
		string AuthenticateFromToken(string oldAutoLogonToken, string autoLoginToken);

		long GetRootFileId();
		
		/// <summary>
		/// Offset and limit are optional, and leaving them null sends no paging values; GetFolders
		/// takes the same pair.
		/// </summary>
		RemoteFileListResponse GetFiles(long parentId, long? offset = null, long? limit = null);
		RemoteFoldersListResponse GetFolders(long parentId, long? offset = null, long? limit = null);

		string GetDownloadLinkToFile(long fileId);

		/// <summary>
		/// overwriteAllowed says whether an existing file of the same name under parentId may be
		/// replaced.
		/// </summary>
		long AddFile(long parentId, string fileName, bool overwriteAllowed, IFileSource fileSource);

		long OverwriteFile(long fileId, IFileSource fileSource);

		string ShareFileOutside(long fileId, string fileName, DateTime? expirationTime, string password);

		void UnshareFileOutside(long fileId);

		long GetCurrentFileVersion(string remotePath);

		long AddFolder(long parentId, string newFolderName);

		void DeleteFile(long fileId);

		void DeleteFiles(long[] fileIds);

		void ShareFileInside(long fileId, string otherUserEmail, bool readPrivilege, bool writePrivilege);

		void UnshareFileInside(long fileId, string otherUserEmail);
		/// <summary>
		/// This overload takes no email, unlike the one above that names a single user.
		/// </summary>
		void UnshareFileInside(long fileId);

		DownloadStream DownloadElement(long elementId);
		DownloadStream DownloadElements(List<long> elementsIds);

		Stream GetImageThumbnail(long fileId);
		Stream GetImagePreview(long fileId);
		string GetFilePathById(long id);
		long GetFileIdByPath(string path);
		/// <summary>
		/// Unlike the void overload above, this one takes only a write flag and returns a string.
		/// </summary>
		string ShareFileInside(long fileId, string email, bool writePrivilege);
		bool CheckIfFileExists(long fileId);

		/// <summary>
		/// Same check as above, but it looks the file up by remote path instead of by id.
		/// </summary>
		bool CheckIfFileExists(string path);

		string GetSpecialFolder(SpecialFileType type, string parameter);
		string[] FindFilesIncluding(string[] parentFiles, string query);

		void DownloadFileVersion(string remotePath, long version, string localLocation);

	}
}
