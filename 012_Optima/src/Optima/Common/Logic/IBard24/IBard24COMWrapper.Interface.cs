/*
 * Item kinds Root 0, Folder 1 and File 2, and a dual COM wrapper over remote files. Most file
 * calls come twice, once by path string and once by long id. GetFileId turns a path into that id,
 * and uploads return one.
 */
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.IBard24
{
    public enum IBard24ItemType : int
    {
        Root = 0,
        Folder = 1,
        File = 2
    };

    [ComVisible(true)]
    [Guid("70CA7A0A-51FD-4757-A465-BB6E2D3A4EDF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IIBard24COMWrapper
    {
        bool IsLogged { get; }
        void LogOnEx(string user, string password, bool forceGUI);

        /// <summary>
        /// The returned id serves the ByID calls, Download2 and ShareFile when no path is at hand.
        /// </summary>
        long GetFileId(string iBardPath);

        bool FileExists(string iBard24Path);
        bool FileExistsByID(long iBardId);

        void Delete(string iBardPath);
        void DeleteByID(long iBardId);

        void Download(string remotePath, string localLocation);
        void Download2(long iBardId, string localLocation);

        long UploadFileEx(string srcLocalFilePath, string destIBardFilePath);
        /// <summary>
        /// UploadFileEx2 names the target by folder id plus file name instead of one full path.
        /// </summary>
        long UploadFileEx2(string srcLocalFilePath, long destIBbardFolderId, string destIBardFileName);

        string ShareFile(long iBardFileId, string shareToLogin, bool sendEmail);

        /// <summary>
        /// GetCurrentFileVersion returns the long that DownloadFileVersion takes for the same path.
        /// </summary>
        void DownloadFileVersion(string remotePath, long remoteFileVersion, string localLocation);
        long GetCurrentFileVersion(string iBardFullFilePath);
        string[] FindFilesIncluding(string[] konta, string tresc);
        bool FolderExists(string iBard24Path);
        string RootFolderPath { get; }
        /// <summary>
        /// CreateFolder takes the parent folder first, then the new folder's name.
        /// </summary>
        void CreateFolder(string inFolder, string newFolderName);
        void CreateFolderInRootFolder(string newFolderName);

        string GetSpecialFolder(long specialFileType, string appName);
    }
}
