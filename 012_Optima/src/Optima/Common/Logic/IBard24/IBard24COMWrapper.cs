/*
 * Exposes iBard24 file and folder operations to COM clients through one IBard24 connector instance
 * that LogOnEx creates and the other members forward to. The connector is kept between calls and
 * rebuilt only when the user or password passed to LogOnEx differs from the stored pair, so
 * LogOnEx must run before other calls do real work. Without a connector, members using the
 * null-conditional operator return null or 0 or do nothing, while the bool and long casts and the
 * two delete methods throw.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using IBARDConnector.Structures;

namespace Optima.Common.Logic.IBard24
{
    /// <summary>
    /// Opakowanie funkcjonalności iBarda udostępniającego metody COM
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IIBard24COMWrapper))]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CDN.IBard24COMWrapper")]
    [Guid("C69DE911-B41A-4901-9210-070884133B5E")]
    public class IBard24COMWrapper : IIBard24COMWrapper
    {
        /// <summary>
        /// This is created on LogOnEx and reused while the credentials stay the same; before that
        /// every member works on a null instance.
        /// </summary>
        private IBard24 _iBard24;

        /// <summary>
        /// _user and _password hold the credentials the current connector was built with, and the
        /// next LogOnEx compares against them.
        /// </summary>
        private string _user;

        private string _password;

        /// <summary>
        /// False when no connector exists; otherwise the connector's own login state.
        /// </summary>
        public bool IsLogged => _iBard24?.IsLogged != null && (bool) _iBard24?.IsLogged;

        public void LogOnEx(string user, string password, bool forceGUI)
        {
            if (_iBard24 == null || _user != user || _password != password)
            {
                // The connector is built again whenever the credentials differ from the last ones.
                _iBard24 = new IBard24(user, password);
                _user = user;
                _password = password;
            }

            // Login runs on every call, including when the existing connector is reused.
            _iBard24.Login(true);
        }

        public long GetFileId(string filePath)
        {
            // Without a connector, casting the null long? throws InvalidOperationException rather
            // than returning 0.
            return (long) _iBard24?.GetFileId(filePath);
        }

        public bool FileExists(string iBard24Path)
        {
            return (bool) _iBard24?.FileExists(iBard24Path);
        }

        public bool FileExistsByID(long iBardId)
        {
            return (bool) _iBard24?.FileExists(iBardId);
        }

        public void Delete(string iBardPath)
        {
            // This dereferences the connector directly, so it throws NullReferenceException if
            // LogOnEx has not run.
            _iBard24.DeleteFile(iBardPath);
        }

        public void DeleteByID(long iBardId)
        {
            _iBard24.DeleteFile(iBardId);
        }

        public void Download(string remotePath, string localLocation)
        {
            _iBard24?.Download(remotePath, localLocation);
        }

        public void Download2(long srcIBardFileId, string destLocalFilePath)
        {
            _iBard24?.DownloadEx(srcIBardFileId, destLocalFilePath);
        }

        public long UploadFileEx(string srcLocalFilePath, string destIBardFilePath)
        {
            // Returns 0 as the file id when there is no connector.
            return _iBard24?.UploadEx(srcLocalFilePath, destIBardFilePath) ?? 0;
        }

        public long UploadFileEx2(string srcLocalFilePath, long destIBbardFolderId, string destIBardFileName)
        {
            return _iBard24?.UploadEx(srcLocalFilePath, destIBbardFolderId, destIBardFileName) ?? 0;
        }

        public string ShareFile(long iBardFileId, string shareToLogin, bool sendEmail)
        {
            return _iBard24?.ShareFileTo(iBardFileId, shareToLogin, sendEmail);
        }

        public void DownloadFileVersion(string iBardPath, long iBardFileVersion, string localLocation)
        {
            _iBard24?.DownloadFileVersion(iBardPath, iBardFileVersion, localLocation);
        }

        public Int64 GetCurrentFileVersion(string iBardFullFilePath)
        {
            return _iBard24?.GetCurrentFileVersion(iBardFullFilePath) ?? 0;
        }

        public string[] FindFilesIncluding(string[] konta, string tresc)
        {
            return _iBard24?.FindFilesIncluding(konta, tresc);
        }

        public bool FolderExists(string iBard24Path)
        {
            return (bool) _iBard24?.FolderExists(iBard24Path);
        }

        /// <summary>
        /// Read from the IBard24 type itself, so it works without logging on.
        /// </summary>
        public string RootFolderPath => IBard24.RootFolderPath;

        public void CreateFolder(string inFolder, string newFolderName)
        {
            _iBard24?.CreateFolder(inFolder, newFolderName);
        }

        public void CreateFolderInRootFolder(string newFolderName)
        {
            _iBard24?.CreateFolderInRootFolder(newFolderName);
        }

        public string GetSpecialFolder(long specialFileType, string appName)
        {
            // The numeric value is cast straight to SpecialFileType, and no range check is made
            // here.
            return _iBard24?.GetSpecialFolder((SpecialFileType)specialFileType, appName);
        }
    }
}
