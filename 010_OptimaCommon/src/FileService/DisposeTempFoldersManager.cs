/*
 * Collects temporary folder paths and deletes them all when the component is disposed; the newest
 * constructed instance is published through the static Instance property.
 */
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Optima.Common.FileService
{
    /// <summary>
    /// This class disposes all temporary folders. It is implemented as Dispose chain.
    /// </summary>
    [ToolboxItem(false)]
    public class DisposeTempFoldersManager : Component
    {
        #region Fields

        private readonly object lockObject_;
        private readonly IList<string> folders_;
        private static DisposeTempFoldersManager instance_;

        #endregion

        #region Properties

        public static DisposeTempFoldersManager Instance
        {
            get
            {
                return instance_;
            }
        }

        #endregion

        #region Constructor

        public DisposeTempFoldersManager()
        {
            this.lockObject_ = new object();
            this.folders_ = new List<string>();
            // Each new instance replaces the previous one in Instance, so only the latest is
            // reachable there.
            instance_ = this;
        }

        #endregion

        #region Public methods

        public void AddFolder(string folder)
        {
            string folderCopy = folder;

            lock (this.lockObject_)
            {
                // Duplicates are skipped by exact string comparison, so the same folder written
                // with different case or separators is kept twice.
                if (!this.folders_.Contains(folderCopy))
                {
                    this.folders_.Add(folderCopy);
                }
            }
        }

        #endregion

        #region Protected methods

        protected override void Dispose(bool disposing)
        {
            lock (this.lockObject_)
            {
                // Runs whether disposing is true or false; the list is cleared under the same
                // lock, so a second Dispose finds nothing to delete.
                foreach (string folder in this.folders_)
                {
                    FileHelper.DeleteLocalFolder(folder, true);
                }

                this.folders_.Clear();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
