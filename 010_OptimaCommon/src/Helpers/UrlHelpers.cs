/*
 * Rewrites URL schemes and turns rooted local paths into file URIs before a path or link is
 * opened. The public ReplaceScheme matches the string against a generic URI pattern and hands each
 * match to the private overload. That overload swaps the scheme only for the file, http and https
 * pairs listed in SchemeConversions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace Optima.Common.Helpers
{
    internal class UrlHelpers
    {
        /// <summary>
        /// These are the allowed from-to scheme pairs; a requested scheme outside this table leaves
        /// a matched URL unchanged.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> SchemeConversions = new List<KeyValuePair<string, string>>()
        {
            new KeyValuePair<string, string>(Uri.UriSchemeFile, Uri.UriSchemeHttp),
            new KeyValuePair<string, string>(Uri.UriSchemeFile, Uri.UriSchemeHttps),
            new KeyValuePair<string, string>(Uri.UriSchemeHttp, Uri.UriSchemeFile),
            new KeyValuePair<string, string>(Uri.UriSchemeHttp, Uri.UriSchemeHttps),
            new KeyValuePair<string, string>(Uri.UriSchemeHttps, Uri.UriSchemeHttp),
            new KeyValuePair<string, string>(Uri.UriSchemeHttps, Uri.UriSchemeFile)
        };

        public string ReplaceScheme(string urlString, string newScheme)
        {
            if (!Regex.IsMatch(urlString, @"^((?<SCHEME>[^:/?#]+):)(//(?<HOST>[^/?#]*))?(?<PATH>[^?#\n]*)(\?([^#]*))?(#(.*))?$", RegexOptions.Multiline))
            {
                return string.Format("{0}://{1}", newScheme, urlString);
            }

            return Regex.Replace(urlString, @"^((?<SCHEME>[^:/?#]+):)(//(?<HOST>[^/?#]*))?(?<PATH>[^?#\n]*)(\?([^#]*))?(#(.*))?$", m => ReplaceScheme(m, newScheme));
        }

        private string ReplaceScheme(Match match, string newScheme)
        {
            var schemeGroup = match.Groups["SCHEME"];
            string matchString = match.ToString();

            // Has to be handled otherwise it may result in "//" colliding with network path "\\"
            if (SchemeNeedsConversion(schemeGroup.Value, newScheme))
            {
                StringBuilder sb = new StringBuilder(matchString);
                int index = matchString.IndexOf(schemeGroup.Value);
                sb.Remove(index, schemeGroup.Value.Length);
                sb.Insert(index, newScheme);

                return sb.ToString();
            }
            return matchString;
        }

        private bool SchemeNeedsConversion(string currentScheme, string newScheme)
        {
            return SchemeConversions.Any(c => c.Key == currentScheme && c.Value == newScheme);
        }

        public static string FilePathToPathAndQuery(string filePath)
        {
            // Backslashes become slashes and % is escaped, so "C:\a%b" becomes "C:/a%25b" and the
            // percent sign is not read as an escape sequence.
            return filePath.Replace('\\', '/').Replace("%", "%25");
        }

        public string ConvertPathToFileUri(string path)
        {
            try
            {
                // Empty or relative paths have no root and are returned unchanged, as are paths
                // that make the path or Uri APIs throw ArgumentException or PathTooLongException.
                if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(System.IO.Path.GetPathRoot(path)))
                {
                    return new UriBuilder(Uri.UriSchemeFile, "/", -1, FilePathToPathAndQuery(path)).Uri.ToString();
                }
            }
            catch (ArgumentException)
            {
            }
            catch (PathTooLongException)
            {
            }
            return path;
        }
    }
}
