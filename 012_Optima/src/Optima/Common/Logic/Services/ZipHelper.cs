using System.IO;
using System.Runtime.InteropServices;

using DevExpress.Compression;

namespace Optima.Common.Logic.Services
{
    /// <summary>
    /// Klasa służąca do kompresji i dekompresji plików ZIP.
    /// </summary>
    [ProgId("CDN.ZipHelper")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IZipHelper))]
    [ComVisible(true)]
    [Guid("81414D9E-644B-481a-88A6-9734AE6704F2")]
    public class ZipHelper : IZipHelper
    {
        /// <summary>
        /// Konstruktor klasy.
        /// </summary>
        public ZipHelper()
        {
        }

        #region IZipHelper Members

        /// <summary>
        /// Metoda kompresująca plik.
        /// </summary>
        /// <param name="fileToZip">nazwa pliku do skompresowania</param>
        /// <param name="zippedFile">nazwa pliku wynikowego</param>
        public void ZipFile(string fileToZip, string zippedFile)
        {
            using (ZipArchive archive = new ZipArchive())
            {
                archive.AddFile(fileToZip, "/");
                archive.Save(zippedFile);
            }
        }

        /// <summary>
        /// Metoda dekompresująca plik.
        /// </summary>
        /// <param name="fileToUnzip">nazwa pliku do dekompresji</param>
        /// <param name="unzippedFile">nazwa pliku wynikowego</param>
        public void UnzipFile(string fileToUnzip, string unzippedFile)
        {
            string destFolder = Path.GetDirectoryName(unzippedFile);
            string destFileName = Path.GetFileName(unzippedFile);

            using (ZipArchive archive = ZipArchive.Read(fileToUnzip))
            {
                foreach (ZipItem item in archive)
                {
                    // Every entry is checked before extraction, so a name that resolves outside
                    // the target folder aborts the whole extraction.
                    if (!IsInsideFolder(destFolder, item.Name))
                        throw new InvalidDataException(item.Name);

                    item.Extract(destFolder, AllowFileOverwriteMode.Allow);
                    // Zmiana nazwy
                    string fileName = Path.GetFileName(item.Name);
                    // Each extracted file is renamed to the requested name; with several entries,
                    // later moves target the same name and replace the file already there.
                    if (fileName.ToUpper() != destFileName.ToUpper())
                    {
                        if (File.Exists(Path.Combine(destFolder, destFileName)))
                            File.Delete(Path.Combine(destFolder, destFileName));
                        File.Move(Path.Combine(destFolder, fileName), Path.Combine(destFolder, destFileName));
                    }
                }
            }
        }

        private static bool IsInsideFolder(string folder, string entryName)
        {
            // An empty folder, as for a bare file name, resolves against the current directory.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator stops a sibling folder sharing the prefix, such as "out2"
            // against "out", from passing the check.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;

            // Leading slashes are trimmed so Path.Combine does not treat the entry as rooted and
            // discard the base folder.
            string target = Path.GetFullPath(Path.Combine(baseDir, entryName.TrimStart('/', '\\')));
            return target.StartsWith(baseDir, System.StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
