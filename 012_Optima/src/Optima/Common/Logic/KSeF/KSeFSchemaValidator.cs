using System.Text.RegularExpressions;

namespace Optima.Common.Logic.KSeF
{
    /// <summary>
    /// Zgodność wartości z typami schematu KSeF.
    /// </summary>
    public static class KSeFSchemaValidator
    {
        // Identyfikator wewnętrzny (TNrIdWew): NIP jednostki, "-" i pięć cyfr.
        private static readonly Regex InternalIdentifier = new Regex(@"^[1-9]((\d[1-9])|([1-9]\d))\d{7}-\d{5}$", RegexOptions.Compiled);

        public static bool ValidateInternalIdentifier(string value)
        {
            return value != null && InternalIdentifier.IsMatch(value);
        }
    }
}
