using System.Text.RegularExpressions;

namespace Optima.Common.Logic.Validation
{
    /// <summary>
    /// Sprawdzanie poprawności adresu e-mail (lub listy adresów rozdzielonych średnikiem).
    /// </summary>
    public class EmailValidator
    {
        private static readonly Regex address = new Regex(@"^[^@\s;,<>""]+@[^@\s;,<>""]+\.[^@\s;,<>""\.]+$", RegexOptions.Compiled);

        /// <summary>
        /// True when every non-empty ';' segment is a valid address (an empty text holds no invalid address).
        /// </summary>
        public bool Validate(string email)
        {
            if (string.IsNullOrEmpty(email))
                return true;
            foreach (var part in email.Split(';'))
            {
                var s = part.Trim();
                if (s.Length != 0 && !address.IsMatch(s))
                    return false;
            }
            return true;
        }
    }
}
