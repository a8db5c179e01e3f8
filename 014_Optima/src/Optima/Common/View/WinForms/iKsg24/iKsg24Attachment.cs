/*
 * Holds one user-chosen attachment as a path, display name, Base64 content and size, and handles
 * adding, opening, deleting, clearing and downloading attachments. Each operation branches on
 * UseDataFromTerminalClient. When it is nonzero, files are picked and opened on the remote
 * terminal client through RDPFileLib and copied between client and server temp folders. Otherwise
 * local dialogs and Process.Start are used. ManageSelectedAttachmentFile fills the shared att*
 * fields and ClearAttachmentFile resets them. The three optional callbacks tell the owner after
 * selection, deletion and clearing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using Optima.Common;
using Optima.Common.View;
using Optima.Common.Messages;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.iKsg24;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Properties;
using iKsiegowosc24Service;

namespace Optima.Common.View.WinForms.iKsg24
{
    public class iKsg24Attachment
    {
        /// <summary>
        /// Parameterless callback. Any of the three passed to the constructor may be null, and each
        /// is checked before it is invoked.
        /// </summary>
        public delegate void OnAttachmentAction();

        /// <summary>
        /// Path of the attachment on this machine. In terminal mode this is the uploaded server
        /// temp copy. AttachmentFileSelected depends on this field alone.
        /// </summary>
        public string attFileSpec;
        /// <summary>
        /// Original path on the remote client, used by OpenFile to open the file there. It is null
        /// in local mode.
        /// </summary>
        public string attRemoteFileSpec;
        public string attFileName;
        /// <summary>
        /// Whole file encoded as Base64, so a 3-byte file becomes 4 characters.
        /// </summary>
        public string attFileContent;
        public int attFileSize;
        /// <summary>
        /// Updated after every Add attempt, whether the user picked a file, cancelled or the
        /// attempt threw. It stays MinValue until the first attempt.
        /// </summary>
        public DateTime choosingAttachmentFileTime;

        private IOptimaContext optimaContext;
        private ViewManager viewManager;

        private OnAttachmentAction onAttachmentSelected;
        private OnAttachmentAction onAttachmentDeleted;
        private OnAttachmentAction onAttachmentCleared;

        private static readonly ILog log = LogManager.GetLogger(typeof(iKsg24Attachment));

        /// <summary>
        /// All fields start empty rather than null, and nothing is selected yet.
        /// </summary>
        public iKsg24Attachment(
            IOptimaContext _optimaContext, 
            OnAttachmentAction _onAttachmentSelected, 
            OnAttachmentAction _onAttachmentDeleted, 
            OnAttachmentAction _onAttachmentCleared, 
            ViewManager _viewManager
        )
        {
            attFileSpec = String.Empty;
            attRemoteFileSpec = String.Empty;
            attFileName = String.Empty;
            attFileContent = String.Empty;
            attFileSize = 0;
            choosingAttachmentFileTime = DateTime.MinValue;
            
            optimaContext = _optimaContext;
            onAttachmentSelected = _onAttachmentSelected;
            onAttachmentDeleted = _onAttachmentDeleted;
            onAttachmentCleared = _onAttachmentCleared;
            viewManager = _viewManager;
        }

        /// <summary>
        /// Dispatches an AttachmentAction. Any value other than the four handled ones does nothing.
        /// </summary>
        public void OnAction(AttachmentAction _attachmentAction)
        {
            if (_attachmentAction == AttachmentAction.Add)
            {
                try
                {
                    string title = iKsiegowosc24Resources.SelectAttachmentFile;
                    string filterIndex = iKsiegowosc24Resources.SelectAttachmentFilterAllFiles + " (*.jpg;*.jpeg;*.png;*.doc;*.docx;*.pdf;*.xls;*.xlsx;*.txt)|*.jpg;*.jpeg;*.png;*.doc;*.docx;*.pdf;*.xls;*.xlsx;*.txt";

                    // A nonzero value selects the remote-client path, and zero selects the local
                    // dialog.
                    if (optimaContext.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                    {
                        // In CIV mode we need to:
                        // 1. Choose file on a remote client machine
                        // 2. Upload it to server temp directory

                        string fileSpecOnRemoteClient = "";
                        RDPFileLib.RDPFile rdp = new RDPFileLib.RDPFile();
                        System.Windows.Forms.DialogResult dialogResult = rdp.ShowOpenFileDialogWithTitle(out fileSpecOnRemoteClient, filterIndex, "", title);
                        if (dialogResult.IsPositive())
                        {
                            // The remote file is copied to a fresh server temp file. That copy
                            // becomes attFileSpec, while the remote path keeps the display name.
                            string safeTempFileName = FileHelper.GetSafeTempFileName(null);
                            log.Debug("Adding attachment in CIV mode. User selected remote file " + fileSpecOnRemoteClient + "; uploading file to server temp file " + safeTempFileName);
                            rdp.UploadFileFromRemoteClient(fileSpecOnRemoteClient, safeTempFileName);
                            log.Debug("Uploaded");
                            ManageSelectedAttachmentFile(safeTempFileName, fileSpecOnRemoteClient);
                            // Registered after ManageSelectedAttachmentFile, so the temp copy is
                            // scheduled for deletion even when it was rejected as too big.
                            OptimaContext.Instance.AddFileToDeleteOnDispose(safeTempFileName, false);
                        }
                    }
                    else
                    {
                        // BOX mode
                        using (OpenFileDialog ofd = new OpenFileDialog())
                        {
                            ofd.Title = title;
                            ofd.Filter = filterIndex;
                            ofd.FilterIndex = 2;
                            ofd.RestoreDirectory = true;

                            if (ofd.ShowDialog() == DialogResult.OK)
                            {
                                log.Debug("Adding attachment in BOX mode. User selected file " + ofd.FileName);
                                ManageSelectedAttachmentFile(ofd.FileName);
                            }
                        }
                    }
                }
                finally
                {
                    // In finally so the time is recorded even when a dialog or upload throws,
                    // before the exception propagates.
                    choosingAttachmentFileTime = DateTime.Now;
                }
            }
            else if (_attachmentAction == AttachmentAction.Open)
            {
                OpenFile(attFileSpec, false);
            }
            else if (_attachmentAction == AttachmentAction.Del)
            {
                DeleteFile();
            }
            else if (_attachmentAction == AttachmentAction.Clear)
            {
                ClearAttachmentFile();
            }
        }

        /// <summary>
        /// When the file exceeds MAX_ATTACHMENT_FILE_SIZE, only a warning is shown and any
        /// previously selected attachment stays unchanged. Otherwise all att* fields are replaced
        /// and onAttachmentSelected fires.
        /// </summary>
        private void ManageSelectedAttachmentFile(string _fSpec, string _remoteFileSpec = null)
        {
            log.Debug("ManageSelectedAttachmentFile for file " + _fSpec + "; _remoteFileSpec = " + _remoteFileSpec);
            
            FileInfo fi = new FileInfo(_fSpec);
            if (fi.Length > iKsg24ApiTools.MAX_ATTACHMENT_FILE_SIZE)
            {
                log.Debug("File is too big!");
                viewManager.ShowMessage(MessageType.Warning, String.Format(iKsiegowosc24Resources.TooBigAttachmentFile, iKsg24ApiTools.MAX_ATTACHMENT_FILE_SIZE_MB));
            }
            else
            {
                attFileSpec = _fSpec;
                // The name comes from the remote path when one is given, so the user sees the
                // original name and not the temp file name.
                attFileName = _remoteFileSpec != null ? Path.GetFileName(_remoteFileSpec) : Path.GetFileName(_fSpec);
                attRemoteFileSpec = _remoteFileSpec;

                log.Debug("attFileName = " + attFileName);
                log.Debug("Reading file " + _fSpec + " to attFileContent");
                byte[] Bytes = File.ReadAllBytes(_fSpec);
                attFileContent = Convert.ToBase64String(Bytes);
                // The size is taken again from disk and cast to int. It relies on the size limit
                // above keeping it in range.
                attFileSize = (int)(new FileInfo(_fSpec)).Length;
                if (onAttachmentSelected != null)
                    onAttachmentSelected();
            }
        }

        /// <summary>
        /// Saves a mailbox attachment into the temp folder and returns its full path, or returns
        /// null when the id or name is empty. It also returns null when the name's last segment is
        /// empty, as for "dir\", or resolves outside the temp folder.
        /// </summary>
        public string DownloadAttachment(string _attachmentId, string _fileName)
        {
            log.Debug("Downloading attachment: attachmentId = " + _attachmentId + ", fileName = " + _fileName);
            if (String.IsNullOrEmpty(_attachmentId) || String.IsNullOrEmpty(_fileName))
                return null;

            string fileName = Path.GetFileName(_fileName);
            if (String.IsNullOrEmpty(fileName))
                return null;

            string tempDir = Path.GetFullPath(PathHelper.GetTempPathWithCreateIfDoesNotExist());
            string fSpec = Path.GetFullPath(System.IO.Path.Combine(tempDir, fileName));
            // Checks that the combined path stays directly inside the temp folder. For a name of
            // "..", the full path becomes the temp folder's parent, its directory name no longer
            // matches, and null is returned.
            if (!String.Equals(Path.GetDirectoryName(fSpec), tempDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                return null;

            byte[] Bytes = optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetMailboxAttachment(_attachmentId);
            log.Debug("Saving attachment to temp file " + fSpec);
            // An existing temp file with the same name is overwritten, and the file is then queued
            // for deletion on dispose.
            File.WriteAllBytes(fSpec, Bytes);
            OptimaContext.Instance.AddFileToDeleteOnDispose(fSpec, false);

            return fSpec;
        }

        /// <summary>
        /// An empty path does nothing.
        /// </summary>
        public void OpenFile(string _fSpec, bool _afterDownload)
        {
            log.Debug("Opening attachment file " + _fSpec);

            if (String.IsNullOrEmpty(_fSpec))
                return;

            if (optimaContext.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                RDPFileLib.RDPFile rdp = new RDPFileLib.RDPFile();
                // A downloaded file exists only on the server, so it is first copied to the
                // client's temp folder and then executed there.
                if (_afterDownload)
                {
                    log.Debug("CIV - After download mode");
                    string tempRemoteFileSpec = Path.Combine(rdp.GetTempPath(), Path.GetFileName(_fSpec));
                    log.Debug("Saving file to remote temp file " + tempRemoteFileSpec);
                    rdp.SaveFileToRemoteClient(tempRemoteFileSpec, _fSpec);
                    log.Debug("Saved. Opening remote temp file on remote machine.");
                    rdp.ExecuteFile(tempRemoteFileSpec);
                }
                else
                {
                    log.Debug("CIV - Preparing to send mode. Opening attachment file on remote machine.");
                    // Uses attRemoteFileSpec, the file the user picked on the client, and ignores
                    // _fSpec in this branch.
                    rdp.ExecuteFile(attRemoteFileSpec);
                }                
            }
            else
            {
                log.Debug("BOX mode.");
                System.Diagnostics.Process.Start(_fSpec);
            }
        }

        /// <summary>
        /// onAttachmentDeleted fires before the fields are cleared, so it can still read them.
        /// onAttachmentCleared then fires as well.
        /// </summary>
        private void DeleteFile()
        {
            log.Debug("Deleteng attachment file " + attFileName);
            if (onAttachmentDeleted != null)
                onAttachmentDeleted();

            ClearAttachmentFile();
        }

        public bool AttachmentFileSelected
        {
            get
            {
                // Both null, after clearing, and empty, after construction, mean nothing is
                // selected.
                return !String.IsNullOrEmpty(attFileSpec);
            }
        }

        private void ClearAttachmentFile()
        {
            log.Debug("Clearing attachment data of file " + attFileName);

            // Resets to null rather than the constructor's empty strings, so callers reading these
            // fields after a clear must handle null.
            attFileSpec = null;
            attRemoteFileSpec = null;
            attFileName = null;
            attFileContent = null;
            attFileSize = 0;

            if (onAttachmentCleared != null)
                onAttachmentCleared();
        }
    }

}
