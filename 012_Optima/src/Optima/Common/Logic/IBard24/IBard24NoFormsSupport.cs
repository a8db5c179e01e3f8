/*
 * Wraps iBard24 file operations (existence checks, upload, download, sharing and deletion) for
 * callers that have no forms. Most methods create a fresh IBard24FileServiceBase for each call, so
 * no state is kept between calls. SaveFile is the main path: it checks the local file, can create
 * the target folder, builds the destination path, rejects a file name that already exists,
 * uploads, and returns the new iBard id or 0. The save-and-share methods pass that id on, so a
 * failed save produces an empty link.
 */
using System;
using System.IO;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Services;
using IOPath = System.IO.Path;

namespace Optima.Common.Logic.IBard24
{
    public class IBard24NoFormsSupport
    {
        public bool FileExists(string iBard24Path)
        {
            var ibardService = new IBard24FileServiceBase();
            return ibardService.FileExists(iBard24Path);
        }

        public bool FileExists(string fileName, string currentFolderName)
        {
            return FileExists(IBard24Path.Combine(currentFolderName, fileName));
        }

        public bool FolderExists(string iBard24Path)
        {
            var ibardService = new IBard24FileServiceBase();
            return ibardService.FolderExists(iBard24Path);
        }

        /// <summary>
        /// Despite its name, this never renames anything. It returns the name unchanged when the
        /// folder has no file with that name, throws Z34214 when one exists, and returns empty for
        /// a blank folder.
        /// </summary>
        public string CheckFileNameDuplicate(string fileName, string currentFolderName)
        {
            if (currentFolderName.IsNullOrBlank())
            {
                return string.Empty;
            }
            // With the default viewMessage, the privilege check throws Z30668 rather than
            // returning false.
            if (!CheckFolderWritePrivilage(currentFolderName))
            {
                return string.Empty;
            }

            string fileNameSource = fileName;
            if (FileExists(IBard24Path.Combine(currentFolderName, fileName)))
            {
                throw new OptimaMessageException(OptimaMessageId.Z34214, new MessageParameter[]
                {
                    new MessageParameter(MessageParameters.Param0, fileName),
                    new MessageParameter(MessageParameters.Param1, currentFolderName)
                });
            }
            return fileNameSource;
        }

        public string CurrentFolderName => new IBard24ConfigParameters().CurrentFolder;

        public string DownloadFile(long iBardId, string iBardPath)
        {
            var ibardService = new IBard24FileServiceBase();
            return ibardService.Download(iBardId, iBardPath, "");
        }

        public string ShareFileTo(long iBard24Id, string shareToLogin, bool sendEmail = false)
        {
            // An id of 0 is what SaveFile returns on failure, so it yields an empty result instead
            // of a call to the service.
            if (iBard24Id != 0)
            {
                return new IBard24FileServiceBase().ShareFileTo(iBard24Id, shareToLogin, sendEmail);
            }
            return string.Empty;
        }

        public string ShareFileOutside(long iBard24Id)
        {
            var sharedLink = string.Empty;
            if (iBard24Id != 0)
            {
                sharedLink = new IBard24FileServiceBase().ShareFileOutside(iBard24Id);
            }
            return sharedLink;
        }

        /// <summary>
        /// When the save returns 0, ShareFileOutside returns an empty link.
        /// </summary>
        public string SaveFileAndGetLink(string localPath, string iBard24Path, bool overrideExistingFile = false, bool deleteLocalFile = true)
        {
            // Zapis pliku do IBard24
            var id = SaveFile(localPath, iBard24Path, overrideExistingFile, true, deleteLocalFile);

            // Udostępnienie pliku na zewnątrz
            return ShareFileOutside(id);
        }

        /// <summary>
        /// Always overwrites and creates missing folders. ibardId is 0 and the result is empty if
        /// the save fails.
        /// </summary>
        public string SaveFileAndShareTo(string localPath, string iBard24Path, string shareToLogin, out long ibardId, bool sendEmail = false, bool deleteLocalFile = true)
        {
            // Zapis pliku do IBard24
            ibardId = SaveFile(localPath, iBard24Path, true, true, deleteLocalFile);

            // Udostępnienie pliku dla wskazanego loginu
            return ShareFileTo(ibardId, shareToLogin, sendEmail);
        }

        /// <summary>
        /// Returns the uploaded file's iBard id. Returns 0 when the local path is empty, the local
        /// file is missing, the destination path cannot be built, or the duplicate check gives an
        /// empty name. A duplicate name throws instead.
        /// </summary>
        public long SaveFile(string localPath, string iBard24Path, bool overrideExistingFile = false, bool createFolderIfNotExists = false, bool deleteLocalFile = true)
        {
            var logger = log4net.LogManager.GetLogger(typeof(IBard24NoFormsSupport));

            if (localPath.IsNullOrEmpty())
            {
                logger.InfoFormat("SaveFile localPath is empty; {0} -> {1}", localPath, iBard24Path);
                return 0;
            }
            if (!File.Exists(localPath))
            {
                logger.InfoFormat("SaveFile LocalFile - nie znaleziono pliku:{0} (-> {1})", localPath, iBard24Path);
                return 0;
            }
            if (createFolderIfNotExists)
            {
                CreateFolderIfNotExists(IBard24Path.GetParentFolderName(iBard24Path));
            }

            // Without override, the duplicate check already runs here, so an existing target file
            // throws before any upload.
            var destinationPath = PrepareDestinationPath(iBard24Path, !overrideExistingFile);
            if (destinationPath.IsNullOrEmpty())
            {
                logger.InfoFormat("SaveFile DestinationPath - is empty:{0} ({1} -> {2})", destinationPath, localPath, iBard24Path);
                return 0;
            }

            var ibardFolderName = IBard24Path.GetParentFolderName(destinationPath);
            var ibardFileName = IBard24Path.GetFileName(destinationPath);
            if (!overrideExistingFile)
            {
                // For a folder that is not blank, this check either throws or returns the same
                // name, so an empty result comes only from a blank folder.
                ibardFileName = CheckFileNameDuplicate(ibardFileName, ibardFolderName);
                if (ibardFileName.IsNullOrEmpty())
                {
                    logger.InfoFormat("SaveFile ibardFileName - is empty:{0} ({1} -> {2})", ibardFileName, localPath, iBard24Path);
                    return 0;
                }
            }

            var uploadFileResult = new IBard24FileServiceBase().UploadFileEx(localPath, iBard24Path);
            // The local file is deleted after the upload call returns, only when it returned a non-zero id.
            if (deleteLocalFile && uploadFileResult != 0)
            {
                FileHelper.DeleteFile(localPath, false);
            }
            return uploadFileResult;
        }

        public bool CheckFolderWritePrivilage(string folderName, bool viewMessage = true)
        {
            var hasWritePrivilege = false;
            // Any exception from the privilege query counts as no write privilege.
            try
            {
                hasWritePrivilege = new IBard24().HasWritePrivilegeInFolder(folderName);
            }
            catch (Exception)
            {
            }

            // With viewMessage false, the caller gets false instead of an exception.
            if (!hasWritePrivilege && viewMessage)
            {
                throw new OptimaMessageException(OptimaMessageId.Z30668, new MessageParameter[]
                {
                    new MessageParameter(MessageParameters.Param0, folderName)
                });
            }
            return hasWritePrivilege;
        }
        public void CreateFolderIfNotExists(string iBard24Path)
        {
            new IBard24FileServiceBase().CreateFolderIfNotExists(iBard24Path);
        }
        /// <summary>
        /// Splits the path at its last '/', for example "Docs/Faktury/a.pdf" into "Docs/Faktury"
        /// and "a.pdf", then joins the parts again. A path with no '/' has no folder and returns
        /// empty, which makes SaveFile return 0.
        /// </summary>
        public string PrepareDestinationPath(string filePath, bool checkDuplicate)
        {
            var ibardFolder = IBard24Path.GetParentFolderName(filePath);
            var ibardFileName = IBard24Path.GetFileName(filePath);

            // Falls back to the System.IO file name when the '/' split gives no name.
            if (ibardFileName.IsNullOrEmpty())
            {
                ibardFileName = IOPath.GetFileName(filePath);
            }
            if (ibardFolder.IsNullOrEmpty())
            {
                return string.Empty;
            }
            if (checkDuplicate)
            {
                ibardFileName = CheckFileNameDuplicate(ibardFileName, ibardFolder);
            }

            return IBard24Path.Combine(ibardFolder, ibardFileName);
        }
        public void DeleteFile(string iBard24Path)
        {
            var ibardService = new IBard24FileServiceBase();
            ibardService.DeleteFile(iBard24Path);
        }
    }
}
