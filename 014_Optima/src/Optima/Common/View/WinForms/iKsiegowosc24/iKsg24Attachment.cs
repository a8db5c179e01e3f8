/*
 * Holds one attachment chosen for sending: its server path, its client-side path, its display
 * name, its Base64 content and its size. OnAction sends Add, Open, Del and Clear requests to
 * private helpers, and the caller's constructor callbacks are raised after a file is accepted,
 * deleted or cleared. When the application uses data from a terminal client, files are chosen on
 * and opened on the client machine through RDPFile. Otherwise a local dialog and a local process
 * are used. DownloadAttachment is separate: it saves an attachment fetched from the service into
 * the temp directory, and OpenFile(path, true) can then show it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Optima.Common.Logic;
using Optima.Common.Helpers;
using Optima.Common.View.iKsg24;
using Microsoft.VisualBasic;
using RDPFileLib;
using Optima.View;
using log4net;

namespace Optima.Common.View.WinForms.iKsiegowosc24
{
	public class iKsg24Attachment
	{
		/// <summary>
		/// Server-side path. It drives AttachmentFileSelected and is the path the Open action
		/// passes.
		/// </summary>
		public string attFileSpec;
		/// <summary>
		/// Client-machine path in terminal mode. In local mode it is set to null because
		/// ManageSelectedAttachmentFile receives its default argument.
		/// </summary>
		public string attRemoteFileSpec;
		public string attFileName;
		public string attFileContent;
		public int attFileSize;
		/// <summary>
		/// Stays at MinValue until the first Add. After that it is updated on every Add, including
		/// a cancelled dialog or a thrown exception.
		/// </summary>
		public DateTime choosingAttachmentFileTime;
        private IOptimaContext optimaContext;
        private ViewManager viewManager;
        /// <summary>
        /// Any callback may be null. Each call site checks for null before invoking it.
        /// </summary>
        public iKsg24Attachment(IOptimaContext _optimaContext, OnAttachmentAction _onAttachmentSelected, OnAttachmentAction _onAttachmentDeleted, OnAttachmentAction _onAttachmentCleared, ViewManager _viewManager)
        {
            attFileSpec = string.Empty;
            attRemoteFileSpec = string.Empty;
            attFileName = string.Empty;
            attFileContent = string.Empty;
            this.choosingAttachmentFileTime = DateTime.MinValue;
            this.optimaContext = _optimaContext;
            this.OnAttachmentSelected = _onAttachmentSelected;
            this.onAttachmentDeleted = _onAttachmentDeleted;
            this.onAttachmentCleared = _onAttachmentCleared;
            this.viewManager = _viewManager;
        }
        public delegate void OnAttachmentAction();
        OnAttachmentAction OnAttachmentSelected;
        OnAttachmentAction onAttachmentDeleted;
        OnAttachmentAction onAttachmentCleared;

        /// <summary>
        /// Values other than the four handled ones do nothing.
        /// </summary>
        public void OnAction(AttachmentAction _attachmentAction)
        {
            if (_attachmentAction == AttachmentAction.Add)
            {
                try
                {
                    string title = Properties.iKsiegowosc24Resources.SelectAttachmentFile;
                    string filter = Properties.iKsiegowosc24Resources.SelectAttachmentFilterAllFiles + " (*.jpg;*.jpeg;*.png;*.doc;*.docx;*.pdf;*.xls;*.xlsx;*.txt)|*.jpg;*.jpeg;*.png;*.doc;*.docx;*.pdf;*.xls;*.xlsx;*.txt";

                    // A nonzero value means the user works through a terminal client, so the file
                    // has to be picked on the client machine and copied to the server.
                    if (optimaContext.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                    {
                        // Użytkownik pracuje przez CIV:
                        string remoteFileName = "";
                        RDPFile rdp = new RDPFile();
                        DialogResult wynik = rdp.ShowOpenFileDialogWithTitle(out remoteFileName, filter, initPath: "", title);

                        if (wynik.IsPositive())
                        {
                            // utworzyć na serwerze katalog tymczasowy i uploadować plik zdalny
                            var tempFilePath = Common.Helpers.FileHelper.GetSafeTempFileName();
							
                            log.Debug($"Adding attachment in CIV mode. User selected remote file {remoteFileName}; uploading file to server temp file {tempFilePath}");
                            rdp.UploadFileFromRemoteClient(remoteFileName, tempFilePath);
                            log.Debug($"Uploaded");
                            ManageSelectedAttachmentFile(tempFilePath, remoteFileName);
                            Optima.Common.Logic.OptimaContext.Instance.AddFileToDeleteOnDispose(tempFilePath);
                        }
                    } 
                    else
                    {
                        // Użytkownik pracuje BOX-em
                        using OpenFileDialog openFileDialog = new()
                        {
                            Title = title,
                            Filter = filter,
                            FilterIndex = 2,
                            RestoreDirectory = true
                        };
						
                        if (openFileDialog.ShowDialog() == DialogResult.OK)
                        {
    						log.Debug($"Adding attachment in BOX mode. User selected file {openFileDialog.FileName}");
                            ManageSelectedAttachmentFile(openFileDialog.FileName);
                        }
                    }
                }
                finally
                {
                    this.choosingAttachmentFileTime = DateTime.Now;
                }
            }
            else if (_attachmentAction == AttachmentAction.Open)
            {
                // Passes false, so in terminal mode the file opened is attRemoteFileSpec on the
                // client, not the server copy.
                OpenFile(attFileSpec, _afterDownload: false);
            }
            else if (_attachmentAction == AttachmentAction.Del)
            {
                DeleteSelectedAttachmentFile();
            }
            else if (_attachmentAction == AttachmentAction.Clear)
            {
                ClearAttachmentValues();
            }
        }

		/// <summary>
		/// A file over MAX_ATTACHMENT_FILE_SIZE gets a message and an early return. The previous
		/// attachment fields stay unchanged and no callback fires.
		/// </summary>
		void ManageSelectedAttachmentFile(string _fileSpec, string _remoteFileSpec = null)
        {
	        log.Debug($"ManageSelectedAttachmentFile for file {_fileSpec}; _remoteFileSpec = {_remoteFileSpec}");

            FileInfo fi = new FileInfo(_fileSpec);
            if (fi.Length > iKsg24ApiTools.MAX_ATTACHMENT_FILE_SIZE)
            {
                log.Debug($"File is too big!");
                this.viewManager.ShowMessage(Common.Messages.MessageType.OKOnly, string.Format(Properties.iKsiegowosc24Resources.TooBigAttachmentFile, iKsg24ApiTools.MAX_ATTACHMENT_FILE_SIZE_MB));
                return;
            }
            attFileSpec = _fileSpec;
            // In terminal mode the server path is a generated temp name, so the display name comes
            // from the client path. For example, "C:\Docs\report.pdf" gives "report.pdf".
            attFileName = _remoteFileSpec != null ? System.IO.Path.GetFileName(_remoteFileSpec) : System.IO.Path.GetFileName(_fileSpec);
            attRemoteFileSpec = _remoteFileSpec;
			
	        log.Debug($"attFileName = {attFileName}");
	        log.Debug($"Reading file {_fileSpec} to attFileContent");
            byte[] fileData = System.IO.File.ReadAllBytes(_fileSpec);
            // Base64 takes four characters for each three bytes, so a 3000-byte file becomes 4000
            // characters.
            attFileContent = Convert.ToBase64String(fileData);
            // The int cast fits because files over the size limit have already returned.
            attFileSize = (int)(new FileInfo(_fileSpec).Length);

            if (OnAttachmentSelected != null)
                OnAttachmentSelected();
        }

        /// <summary>
        /// Returns the saved temp path. It returns null when the id or name is empty, or when the
        /// name would resolve outside the temp directory.
        /// </summary>
        public string DownloadAttachment(string _attachmentId, string _fileName)
        {
	        log.Debug($@"Downloading attachment: attachmentId = {_attachmentId}, fileName = {_fileName}");
			
            if (String.IsNullOrEmpty(_attachmentId) || String.IsNullOrEmpty(_fileName))
                return null;

            // Dropping directory parts stops names like "sub\a.pdf" from reaching other folders.
            // Names like ".." still survive this step, and the check below rejects them.
            string fileName = Path.GetFileName(_fileName);
            if (String.IsNullOrEmpty(fileName))
                return null;

            string tempDir = PathHelper.GetTempPathWithCreateIfDoesNotExist();
	        string tempFilePath = Path.Combine(tempDir, fileName);
            // Trailing separators are trimmed because GetDirectoryName returns none. For a name of
            // "..", the combined path resolves to the temp directory's parent, the comparison
            // fails, and the method returns null.
            string fullTempDir = Path.GetFullPath(tempDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (!String.Equals(Path.GetDirectoryName(Path.GetFullPath(tempFilePath)), fullTempDir, StringComparison.OrdinalIgnoreCase))
                return null;

            var fileData = this.optimaContext.OptimaAccess.GlobalVariables.iKsiegowosc24Service.GetMailboxAttachment(_attachmentId);
	        log.Debug($"Saving attachment to temp file {tempFilePath}");
            // WriteAllBytes overwrites an existing temp file with the same name, so a second
            // download of an identically named attachment replaces the first.
            System.IO.File.WriteAllBytes(tempFilePath, fileData);
            Optima.Common.Logic.OptimaContext.Instance.AddFileToDeleteOnDispose(tempFilePath);
			
	        return tempFilePath;
        }

        /// <summary>
        /// An empty path is ignored. In terminal mode with _afterDownload false, only the emptiness
        /// check uses _fSpec, and the client opens attRemoteFileSpec.
        /// </summary>
        public void OpenFile(string _fSpec, bool _afterDownload)
        {
	        log.Debug($"Opening attachment file {_fSpec}");
			
            if (String.IsNullOrEmpty(_fSpec))
                return;
			
            if (optimaContext.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                // Użytkownik pracuje przez CIV:
                RDPFile rdp = new RDPFile();
                if (_afterDownload)
                {
                    log.Debug($"CIV - After download mode");
                    // plik został pobrany z serwisu iKs24. trzeba go zapisać na serwerze w temp (i potem usunąć) i uploadować na CIV
                    var path = Path.Combine(rdp.GetTempPath(), Path.GetFileName(_fSpec));
                    log.Debug($"Saving file to remote temp file {path}");
                    rdp.SaveFileToRemoteClient(path, _fSpec);
                    log.Debug($"Saved. Opening remote temp file on remote machine.");
                    rdp.ExecuteFile(path);
                }
                else
                {
                    // pilk jest wysyłany do iKs24 - jest w odniesieniu do CIV ściezka zdalna, a nie lokalna
        	        log.Debug($"CIV - Preparing to send mode. Opening attachment file on remote machine.");
                    rdp.ExecuteFile(attRemoteFileSpec);
                }
            } 
            else
            {
                // Użytkownik pracuje BOX-em
    	        log.Debug($"BOX mode.");
                System.Diagnostics.Process p = System.Diagnostics.Process.Start(_fSpec);
            }
        }

        /// <summary>
        /// The deleted callback runs before the fields are cleared, so a handler can still read
        /// them. The cleared callback then fires as well.
        /// </summary>
        void DeleteSelectedAttachmentFile()
        {
	        log.Debug($"Deleteng attachment file {attFileName}");
	        if (onAttachmentDeleted != null)
	            onAttachmentDeleted();
            ClearAttachmentValues();
        }

        public bool AttachmentFileSelected
        {
            // Turns false after clearing, since ClearAttachmentValues sets the fields to null
            // rather than empty.
            get { return !string.IsNullOrEmpty(attFileSpec); }
        }

        void ClearAttachmentValues()
        {
	        log.Debug($"Clearing attachment data of file " + attFileName);
            // Fields become null here, unlike the empty strings set in the constructor. Readers
            // must handle both.
            attFileSpec = null;
            attRemoteFileSpec = null;
            attFileName = null;
            attFileContent = null;
            attFileSize = 0;

            if (onAttachmentCleared != null)
                onAttachmentCleared();
        }

		private static readonly ILog log = LogManager.GetLogger(typeof(iKsg24Attachment));
    }
}
