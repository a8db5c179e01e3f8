/*
 * Formats a GUID string for a uniqueidentifier SQL filter: uppercased and wrapped in braces unless
 * already braced, so "ab-c" becomes "{AB-C}"; empty input gives an empty string.
 */
namespace Optima.Common.Helpers
{
    public class GuidHelper
    {
        public static string PrepareForUniqueidentifierSqlFilter(string guid)
        {
            if (guid.IsNullOrEmpty())
                return string.Empty;
            if (guid.StartsWith("{") && guid.EndsWith("}"))
                return guid.ToUpper();
            return "{" + guid.ToUpper() + "}";
        }
    }
}
