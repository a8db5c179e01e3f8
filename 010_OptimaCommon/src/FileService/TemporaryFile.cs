/*
 * Wraps a file that is created if missing, marked with the Temporary attribute, and deleted when
 * the component is disposed. CreateWithText builds one and writes text into it. If deletion fails
 * or the file remains, Dispose hands its path to DisposeTempFilesManager.Instance.
 */
using System.IO;
using System.ComponentModel;

namespace Optima.Common.FileService
{
    [ToolboxItem(false)]
    public partial class TemporaryFile : Component
    {
        #region Fields

        private readonly FileInfo fileInfo_;

        #endregion

        #region Constructor

        private TemporaryFile(string fileName, string tempPath)
        {
            // A rooted fileName is used as given and tempPath is ignored; a relative one is placed
            // under tempPath.
            this.fileInfo_ = new FileInfo(Path.IsPathRooted(fileName) ? fileName : Path.Combine(tempPath, fileName));

            if (!this.fileInfo_.Exists)
                this.fileInfo_.Create().Dispose();
            // Mono's FileInfo keeps the state Exists read: refreshed, its attributes are set on the file just created.
            this.fileInfo_.Refresh();

            // Assignment replaces all existing attributes, so a flag such as ReadOnly is cleared
            // as well.
            this.fileInfo_.Attributes = FileAttributes.Temporary;
        }

        #endregion

        #region Public methods

        public static TemporaryFile CreateWithText(string fileName, string text)
        {
            TemporaryFile temporaryFile = new TemporaryFile(fileName);

            // FileMode.Create truncates an existing file, so none of its old content remains after
            // the new text.
            using (TextWriter textWriter = new StreamWriter(temporaryFile.FileInfo.Open(FileMode.Create, FileAccess.Write)))
                textWriter.Write(text);

            return temporaryFile;
        }

        #endregion

        #region Properties

        public FileInfo FileInfo
        {
            get
            {
                return this.fileInfo_;
            }
        }

        #endregion
        
        #region Protected methods

        protected override void Dispose(bool disposing)
        {
            // Any error from checking or deleting is swallowed and the path is handed on instead,
            // so Dispose still reaches base.Dispose.
            try
            {
                if (this.FileInfo.Exists)
                {
                    this.FileInfo.Delete();
                    this.AddTemporaryFileToDisposeChain();
                }
            }
            catch
            {
                this.AddTemporaryFileToDisposeChain();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        private void AddTemporaryFileToDisposeChain()
        {
            // Nothing is passed on when the file is already gone or no manager instance exists.
            if (this.FileInfo.Exists && DisposeTempFilesManager.Instance != null)
                DisposeTempFilesManager.Instance.AddFile(this.FileInfo.FullName, false);
        }

        #endregion
    }
}
