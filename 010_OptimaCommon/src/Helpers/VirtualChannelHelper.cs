/*
 * Wraps a single lazily created RDPFile so that file, directory and browser operations run on the
 * remote client of an RDP session instead of locally. Most methods forward directly to that
 * object. UploadFileToTempFolder and RunClientWebBrowser add path handling, and
 * RunClientWebBrowser uses UrlHelpers to rewrite the scheme before execution.
 */
using System;
using System.IO;
using RDPFileLib;

namespace Optima.Common.Helpers
{
    public static class VirtualChannelHelper
    {
        private static RDPFile _rdp;
        public static RDPFile Rdp
        {
            get
            {
                // Created on first access and reused by every later call.
                return _rdp ?? (_rdp = new RDPFile());
            }
        }
        public static void DeleteFile(string remoteFileName)
        {
            Rdp.DeleteFile(remoteFileName);
        }

        public static bool DirectoryExist(string remoteFile)
        {
            // An empty or null path returns false without touching the channel.
            if (string.IsNullOrEmpty(remoteFile)) return false;
            return Rdp.DirectoryExist(remoteFile);
        }

        public static bool FileExist(string remoteFile)
        {
            if (string.IsNullOrEmpty(remoteFile)) return false;
            return Rdp.FileExist(remoteFile);
        }

        public static void RunFile(string file)
        {
            Rdp.ExecuteFile(file);
        }

        public static void SendFile(string remotePath, string localPath)
        {
            Rdp.SaveFileToRemoteClient(remotePath, localPath);
        }

        public static void UploadFile(string remotePath, string localPath)
        {
            Rdp.UploadFileFromRemoteClient(remotePath, localPath);
        }

        public static string UploadFileToTempFolder(string localPath)
        {
            // Returns an empty string for an empty path or for a path with no file name part, such
            // as one ending in a separator.
            if (string.IsNullOrEmpty(localPath))
                return string.Empty;

            string localFileName = Path.GetFileName(localPath);
            if (string.IsNullOrEmpty(localFileName))
                return string.Empty;

            string destPath = Path.Combine(PathHelper.GetTempPathWithCreateIfDoesNotExist(), localFileName);
            // An existing file of the same name in the local temp folder is deleted first, so the
            // returned path names the newly transferred copy.
            if (File.Exists(destPath))
                FileHelper.DeleteFile(destPath, false);

            UploadFile(localPath, destPath);
            return destPath;
        }

        /// <summary>
        /// Returns name of the file to save.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="filter"></param>
        public static void ShowSaveFileDialog(ref string fileName, string filter)
        {
            ((dynamic)Rdp).ShowSaveFileDialog(ref fileName, filter);
        }

        public static void RunClientWebBrowser(string url)
        {
            Rdp.ExecuteFile(url);
        }

        public static void RunClientWebBrowser(string uri, string scheme)
        {
            // A rooted local path first becomes a file URI and then takes the requested scheme
            // when SchemeConversions allows it. With an empty scheme the text is executed
            // unchanged.
            if (!String.IsNullOrEmpty(scheme))
            {
                UrlHelpers urlHelpers = new UrlHelpers();
                uri = urlHelpers.ReplaceScheme(urlHelpers.ConvertPathToFileUri(uri), scheme);
            }

            RunClientWebBrowser(uri);
        }

        public static void CreateDirectory(string directoryName)
        {
            Rdp.CreateDirectory(directoryName);
        }

        public static void CopyFile(string filePath, string newPath)
        {
            Rdp.CopyFile(filePath, newPath);
        }

        public static void CreateFile(string path)
        {
        }

        public static string GetTempPath()
        {
            return Rdp.GetTempPath();
        }
    }
}
