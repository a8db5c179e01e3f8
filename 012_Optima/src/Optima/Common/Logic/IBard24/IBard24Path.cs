/*
 * Static helpers for iBard24 paths, which always use '/' as the separator, whatever the local file
 * system uses.
 */
using System;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.IBard24
{
    [System.ComponentModel.Localizable(false)]
    public class IBard24Path
    {
        /// <summary>
        /// Returns the text before the last '/', for example "A/B/c.txt" gives "A/B". A name with
        /// no '/' gives empty, and so does "/c.txt".
        /// </summary>
        public static string GetParentFolderName(string iBardPath)
        {
            if (iBardPath.IsNullOrEmpty())
            {
                return string.Empty;
            }

            int index = iBardPath.LastIndexOf("/", StringComparison.Ordinal);
            if (index != -1)
            {
                return iBardPath.Sub(0, index);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the text after the last '/', or the whole input when there is no '/'. A path
        /// ending in '/' gives empty.
        /// </summary>
        public static string FileName(string iBardPath)
        {
            if (iBardPath.IsNullOrEmpty())
            {
                return string.Empty;
            }

            int index = iBardPath.LastIndexOf("/", StringComparison.Ordinal);
            if (index != -1)
            {
                return iBardPath.Sub(++index);
            }

            return iBardPath;
        }

        /// <summary>
        /// Nothing is normalised, so "A/" and "b" give "A//b", and an empty folder returns just the
        /// file name.
        /// </summary>
        public static string Combine(string iBard24Path, string fileName)
        {
            // Podczas łączenia katalogu 'iBard24Path' z nazwą pliku 'fileName', domyślnie jest używany separator "/".
            if (!iBard24Path.IsNullOrEmpty())
            {
                return iBard24Path + "/" + fileName;
            }
            return fileName;
        }

        public static string GetFileName(string iBardPath)
        {
            return FileName(iBardPath);
        }

        /// <summary>
        /// Scans back from the end, stops at the first '/' and cuts at the last '.' of the final
        /// segment. For example, "x/report.txt" with "pdf" gives "x/report.pdf", and "A.b/c" with
        /// ".pdf" gives "A.b/c.pdf".
        /// </summary>
        public static string ChangeExtension(string path, string extension)
        {
            if (path == null)
            {
                return null;
            }

            string result = path;
            int index = path.Length;
            while (--index >= 0)
            {
                char ch = path[index];
                if (ch == '.')
                {
                    result = path.Substring(0, index);
                    break;
                }
                if (ch == '/')
                {
                    break;
                }
            }
            // A null extension only strips the old one. An empty extension leaves a trailing "."
            // and an empty path stays empty.
            if (extension != null && path.Length != 0)
            {
                if (extension.Length == 0 || extension[0] != '.')
                {
                    result += ".";
                }
                result += extension;
            }
            return result;
        }
    }
}
