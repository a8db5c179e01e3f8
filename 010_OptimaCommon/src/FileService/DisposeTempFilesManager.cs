/*
 * Collects temporary file paths, each paired with a flag, and deletes them all when the component
 * is disposed. Adding a path and the disposal pass take the same lock, so no path is lost while
 * deletion runs. The static Instance refers to the most recently constructed manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Optima.Common.FileService
{
    [ToolboxItem(false)]
    public class DisposeTempFilesManager : Component
    {
        private readonly object _syncObj = new object();
        private readonly IList<Tuple<string, bool>> _files;

        private static DisposeTempFilesManager _instance;

        public static DisposeTempFilesManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public DisposeTempFilesManager()
        {
            _files = new List<Tuple<string, bool>>();
            // Each new manager replaces the previous one as Instance.
            _instance = this;
        }

        public void AddFile(string file, bool aspMode = false)
        {
            Tuple<string, bool> fileInfo = new Tuple<string, bool>(file, aspMode);
            lock (_syncObj)
            {
                // Tuples compare by value, so the same path with the same flag is stored once,
                // while the same path with a different flag is stored twice.
                if (!_files.Contains(fileInfo))
                {
                    _files.Add(fileInfo);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            lock (_syncObj)
            {
                foreach (Tuple<string, bool> fileInfo in _files)
                {
                    Common.Helpers.FileHelper.DeleteLocalOrRemote(fileInfo.Item1, fileInfo.Item2);
                }
                _files.Clear();
            }

            base.Dispose(disposing);
        }
    }
}
