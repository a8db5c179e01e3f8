/*
 * Wraps an RDPFile to move files between this machine and the remote desktop client, and to check,
 * delete and open files or folders there. Download, FileExists, DeleteFile and SaveFile do
 * nothing, or report false or an empty path, when no RDPFile was given. TempFileName, and so
 * MoveToTemp, and OpenRemoteDirectory create an RDPFile on demand. Download(string) and MoveToTemp
 * return the path of the copy they made, or an empty string when the input path can't be used.
 */
using System;
using System.IO;
using Optima.Common.Helpers;
using Optima.Common.Logic.Services;
using Optima.Common.Logic.Properties;
using RDPFileLib;

namespace Optima.Common.Logic.Asp
{
    using Resources = Optima.Common.Logic.Properties.Resources;
    public class RemoteFileService
    {
        private RDPFile rdpFile;

        public RemoteFileService(RDPFile rdpFile)
        {
            this.rdpFile = rdpFile;
        }

        /// <summary>
        /// Copies the client file at remotePath to localPath on this machine.
        /// </summary>
        public void Download(string remotePath, string localPath)
        {
            rdpFile?.UploadFileFromRemoteClient(remotePath, localPath);
        }

        public string Download(string remotePath)
        {
            if (remotePath.IsNullOrEmpty())
                return string.Empty;
            // A relative path such as "a.txt" has an empty root and yields an empty result.
            if (System.IO.Path.GetPathRoot(remotePath).IsNullOrEmpty())
                return string.Empty;

            if (!FileExists(remotePath))
                return string.Empty;

            string fileName = Path.GetFileName(remotePath);

            if (fileName.IsNullOrEmpty())
                return string.Empty;

            // The copy goes into the local temp folder under the remote file's name, so
            // C:\docs\a.pdf becomes <temp>\a.pdf.
            string localPath = Path.Combine(PathHelper.GetTempPathWithCreateIfDoesNotExist(), fileName);

            try
            {
                // An older copy with the same name is removed first. If that throws IOException, a
                // unique name is built from the file name and extension in the temp folder
                // instead.
                FileHelper.DeleteFile(localPath, false);
            }
            catch (System.IO.IOException)
            {
                localPath = FileHelper.UniqueFileName(PathHelper.GetTempPathWithCreateIfDoesNotExist(), Path.GetFileNameWithoutExtension(fileName), Path.GetExtension(fileName), false, false, false);
            }

            Download(remotePath, localPath);
            return localPath;
        }

        public bool FileExists(string remotePath)
        {
            return rdpFile != null && rdpFile.FileExist(remotePath);
        }

        public void DeleteFile(string remotePath)
        {
            rdpFile?.DeleteFile(remotePath);
        }

        /// <summary>
        /// The local file is deleted only after the upload call returns and only when
        /// deleteLocalFile is set.
        /// </summary>
        public void SaveFile(string localPath, string remotePath, bool deleteLocalFile)
        {
            if (rdpFile == null)
                return;

            rdpFile.SaveFileToRemoteClient(remotePath, localPath);
            if (deleteLocalFile)
                FileHelper.DeleteFile(localPath, true);
        }

        /// <summary>
        /// Przenosi plik z dysku maszyny z Optimą do tempa na dysku maszyny gdzie jest terminal services
        /// </summary>
        public string MoveToTemp(string localFilePath, OptimaContext optimaContext = null)
        {
            string temp = TempFileName(localFilePath);
            if (temp.IsNullOrEmpty())
                return string.Empty;

            if (optimaContext != null)
            {
                // With a context, the upload runs inside the log manager's wait display. The call
                // then waits through CzekajNaZamknietyPlik, with a limit of 30, for the remote
                // file to be closed.
                optimaContext.LogManager.StartOpenWait(Resources.Zapisywanie_pliku + ":" + Environment.NewLine + localFilePath, () => rdpFile.SaveFileToRemoteClient(temp, localFilePath));
                AnalizyWydrukiService.CzekajNaZamknietyPlik(temp, 30, true);
            }
            else
                rdpFile.SaveFileToRemoteClient(temp, localFilePath);

            return temp;
        }

        public string TempFileName(string localFilePath)
        {
            if (localFilePath.IsNullOrEmpty())
                return string.Empty;

            string fileName = Path.GetFileName(localFilePath);

            if (fileName.IsNullOrEmpty())
                return string.Empty;

            if (rdpFile == null)
                rdpFile = new RDPFile();

            // Result is the client's temp folder plus the local file name, e.g. C:\data\a.pdf
            // gives <client temp>\a.pdf.
            return System.IO.Path.Combine(rdpFile.GetTempPath(), fileName);
        }

        public void OpenRemoteDirectory(string directoryPath)
        {
            if (rdpFile == null)
                rdpFile = new RDPFile();

            string remotePath = "%windir%\\explorer.exe";
            // The variable is expanded on the client, so Explorer starts from the client's own
            // Windows folder with the directory as its argument.
            remotePath = rdpFile.ExpandEnvironmentVariables(remotePath);

            rdpFile.StartProcess(remotePath, directoryPath);
        }
    }
}
