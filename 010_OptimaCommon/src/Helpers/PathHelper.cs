using RDPFileLib;
using System;
using System.IO;

namespace Optima.Common.Helpers
{
    /// <summary>Helper dla uproszczenia operowania na plikach i katalogach</summary>
    public static class PathHelper
    {
        /// <summary>Wyrzuca niepoprawne znaki dla sciezki</summary>
        /// <param name="path">sciezka do poprawy</param>
        /// <returns>sciezka bez nielegalnych znakow</returns>
        public static string GetPathWithoutInvalidChars(string path)
        {
            // Removes every character that Path.GetInvalidPathChars reports. A null path gives an
            // empty string, because StringBuilder treats a null start value as empty.
            return RemoveChars(path, Path.GetInvalidPathChars());
        }

        /// <summary>Wyrzuca niepoprawne znaki dla nazwy pliku</summary>
        /// <param name="fileName">sciezka do poprawy</param>
        /// <returns>sciezka bez nielegalnych znakow</returns>
        public static string GetFileNameWithoutInvalidChars(string fileName)
        {
            // Uses the stricter file-name set, which also drops separators such as '\'. Do not
            // pass a full path here.
            return RemoveChars(fileName, Path.GetInvalidFileNameChars());
        }

        /// <summary>Metoda dla prywanego uzycia pobierajaca znaki do wyrzucenia</summary>
        /// <param name="path">ciag do poprawienia</param>
        /// <param name="invalidChars">lista znakow do wyrzucenia</param>
        /// <returns>poprawiony ciag</returns>
        private static string RemoveChars(string path, char[] invalidChars)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder(path);
            // Each invalid character is removed everywhere it occurs, so the result can be shorter
            // than the input.
            foreach (char c in invalidChars)
            {
                result.Replace(c.ToString(), string.Empty);
            }
            return result.ToString();
        }

        /// <summary>
        /// Metoda pozwala na utworzenie katalogu, jesli ten jeszcze nie istnieje dla sciezki
        /// </summary>        
        public static void CreateFolderIfDoesNotExist(string _folder, RDPFile _rdp)
        {
            // With an RDP session the check and the creation run on the remote side. Otherwise
            // they use the local file system.
            if (_rdp != null)
            {
                if (!_rdp.DirectoryExist(_folder))
                {
                    _rdp.CreateDirectory(_folder);
                }
            }
            else
            {
                if (!Directory.Exists(_folder))
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(_folder);
                }
            }
        }

        /// <summary>
        /// Zapewnia istnienie sciezki; w przypadku gdy sciezka nie istnieje - zostaje ona utworzona.
        /// </summary>
        /// <param name="path"></param>
        public static void EnsurePathExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Null or empty input gives an empty string, not "\". Only a backslash counts as a
        /// trailing separator, so "C:/a/" still gets "\" appended.
        /// </summary>
        public static string AddSlashOnTheEnd(string path)
        {
            if (StringExtensions.IsNullOrEmpty(path))
            {
                return string.Empty;
            }

            if (!path.EndsWith("\\"))
            {
                path += "\\";
            }

            return path;
        }

        /// <summary>
        /// Try to extract directory name from passed path.
        /// If argument value is not acceptable then method handle all exceptions and returns <see cref="string.Empty"/> as directory name with result set to false.
        /// </summary>
        public static bool TryGetDirectoryName(string path, out string directoryName)
        {
            try
            {
                // GetDirectoryName returns null, and this method still returns true, for a null
                // path or for a root such as "C:\".
                directoryName = Path.GetDirectoryName(path);
                return true;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is PathTooLongException)
            {
                directoryName = string.Empty;
                return false;
            }
        }

        public static string GetTempPathWithCreateIfDoesNotExist()
        {
            // The temp folder reported by the system may not exist yet, so it is created before it
            // is returned.
            var tempPath = System.IO.Path.GetTempPath();
            if (!System.IO.Directory.Exists(tempPath))
            {
                System.IO.Directory.CreateDirectory(tempPath);
            }
            return tempPath;
        }
    }
}
