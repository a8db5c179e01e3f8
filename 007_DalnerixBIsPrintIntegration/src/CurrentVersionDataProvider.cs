/*
 * Pulls the currentVersionPath value out of the text of current-version.json with a regular
 * expression rather than a JSON parser.
 */
using System.Text.RegularExpressions;

namespace Dalnerix.BI.sPrint.Integration
{
    internal class CurrentVersionDataProvider
    {
        private readonly string _currentVersionFileContent;

        public CurrentVersionDataProvider(string currentVersionFileContent)
        {
            _currentVersionFileContent = currentVersionFileContent;
        }

        public string GetCurrentVersionPath()
        {
            // The key matches in any letter case, and spaces or line breaks may follow the colon.
            // The value ends at its next quote, and text with no match yields an empty string.
            var match = new Regex("\\\"currentVersionPath\\\":(\\s|(\\r?\\n|\\r))*?\"(?<path>.*?)\"", RegexOptions.IgnoreCase).Match(_currentVersionFileContent);
            // Doubled backslashes and doubled forward slashes collapse to single ones, so the raw
            // text C:\\sPrint\\v2 becomes C:\sPrint\v2, then surrounding spaces are trimmed.
            return match.Groups["path"].Value.Replace("\\\\", "\\").Replace("//", "/").Trim();
        }
    }
}
