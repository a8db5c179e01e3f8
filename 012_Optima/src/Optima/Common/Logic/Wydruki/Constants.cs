using System;

namespace Optima.Common.Logic.Wydruki
{
    public static class Constants
    {
        /// <summary>
        /// ProgID used to create the print view through COM. Changing it breaks that lookup.
        /// </summary>
        public const string PrintViewCOMImplementationProgID = "CDN.PrintViewCOMImplementation";

        /// <summary>
        /// Nieprawidłowe znaki w nazwie pliku.
        /// </summary>
        public const String INCORRECT_FILE_NAME_CHARS = @"\/:*?""<>|";
    }
}
