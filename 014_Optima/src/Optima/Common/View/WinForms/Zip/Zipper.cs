/*
 * Zipper collects files and whole directory trees into one zip archive and writes it to a target
 * stream only when disposed. Every public add method ends up in AddFile2, which adds one file per
 * call. Directories are walked recursively, and each level appends its folder name to the entry
 * path. A file that cannot be opened for ordinary reading is copied into memory instead. Any
 * failure on a single file is logged and that file is skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.Compression;
using log4net;
using Optima.Common.Helpers;
namespace Optima.Common.View.WinForms.Zip
{
    public class Zipper : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (Zipper));

        static Zipper()
        {
            // This is a static setting, so it applies to every archive in the process and not only
            // to this instance.
            ZipArchive.CatchExceptions = false;
        }

        private readonly ZipArchive zipArchive;
        private readonly Stream target;

        /// <summary>
        /// The Zipper takes ownership of the stream: Dispose saves into it and then disposes it.
        /// </summary>
        public Zipper(Stream target)
        {
            zipArchive = new ZipArchive();
            this.target = target;
        }
        public Zipper(string filePath)
        {
            zipArchive = new ZipArchive();
            // FileMode.Create overwrites an existing file at this path.
            target = new FileStream(filePath, FileMode.Create);
        }

        public void AddFiles(params FileInfo[] files)
        {
            // An empty zipPath puts the entries at the archive root.
            AddFiles(string.Empty, files);
        }

        public void AddDirectories(params DirectoryInfo[] directories)
        {
            AddDirectories(string.Empty, directories);
        }

        public void AddFiles(string zipPath, params FileInfo[] files)
        {
            files.ForEach(f=>AddFile(f, zipPath));
        }

        public void AddDirectories(string zipPath, params DirectoryInfo[] directories)
        {
            directories.ForEach(d=>AddDirectory(d, zipPath));
        }

        /// <summary>
        /// AddDirectoryContent and AddDirectory call each other to walk the tree; for example,
        /// folder "logs" holding subfolder "old" yields entry paths "logs" and "logs\old".
        /// </summary>
        public void AddDirectoryContent(DirectoryInfo directoryInfo, string zipPath)
        {
            var files = directoryInfo.GetFiles("*");
            var directories = directoryInfo.GetDirectories("*");
            AddFiles(zipPath, files);
            AddDirectories(zipPath, directories);
        }

        private void AddDirectory(DirectoryInfo directory, string zipPath)
        {
            var childZipPath = Path.Combine(zipPath, directory.Name);
            AddDirectoryContent(directory, childZipPath);
        }

        private void AddFile(FileInfo file, string zipPath)
        {
            AddFile2(file, zipPath);
        }

        private void AddFile2(FileInfo file, string zipPath)
        {
            try
            {
                // A locked file, typically one held open for writing elsewhere, is read with a
                // sharing mode that permits this.
                if (!IsLocked(file))
                {
                    zipArchive.AddFile(file.FullName, zipPath);
                }
                else
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        using (var fileStream = file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            fileStream.CopyTo(memoryStream);
                        }
                        // Here the entry name includes the file name, while the AddFile call above
                        // passes only the folder path.
                        zipArchive.AddByteArray(Path.Combine(zipPath, file.Name), memoryStream.ToArray());
                    }
                }
            }
            catch (Exception e)
            {
                // The file is left out, but the remaining files are still added.
                log.Error(e);
            }

        }

        private bool IsLocked(FileInfo file)
        {

            try
            {
                // Only IOException counts as locked; other exceptions reach the catch in AddFile2.
                using (file.OpenRead())
                { }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }
        public void Dispose()
        {
            // The archive is saved only here, so every Add call must come before Dispose.
            zipArchive.Save(target);
            zipArchive?.Dispose();
            target?.Dispose();
        }
    }

}
