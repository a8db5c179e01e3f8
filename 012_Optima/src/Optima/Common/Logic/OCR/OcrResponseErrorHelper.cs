using log4net;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.OCR
{
    /// <summary>
    /// Helper do rozpoznawania i obsługi nieprawidłowych odpowiedzi z serwisu OCR,
    /// które nie są poprawnym JSON-em (np. HTML z błędu reverse-proxy).
    /// </summary>
    public static class OcrResponseErrorHelper
    {
        private static readonly log4net.ILog Log = LogManager.GetLogger(typeof(OcrResponseErrorHelper));

        public static string FileTooLargeMessage => Properties.Resources.OcrFileTooLarge;

        public static string LoadErrorMessage => Properties.Resources.OcrLoadError;

        /// <summary>
        /// Sprawdza, czy odpowiedź z serwisu OCR jest czymkolwiek innym niż JSON
        /// (np. HTML, XML lub pusta zawartość).
        /// </summary>
        public static bool IsNonJsonResponse(string rawResponse)
        {
            // Null, empty or whitespace-only replies cannot be parsed, so they count as non-JSON.
            if (string.IsNullOrWhiteSpace(rawResponse))
            {
                return true;
            }

            string trimmed = rawResponse.TrimStart(' ', '\t', '\r', '\n', '\uFEFF');
            return !trimmed.StartsWith("{", System.StringComparison.Ordinal)
                && !trimmed.StartsWith("[", System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Wykrywa odpowiedź reverse-proxy zwracającą HTML z kodem 413 (Request Entity Too Large)
        /// lub słowami kluczowymi takimi jak "Request Entity Too Large".
        /// </summary>
        public static bool IsRequestEntityTooLarge(string rawResponse)
        {
            // An empty reply is never treated as 413, so HandleNonJsonResponse shows the generic
            // load error for it.
            if (string.IsNullOrWhiteSpace(rawResponse))
            {
                return false;
            }

            string trimmed = rawResponse.TrimStart(' ', '\t', '\r', '\n', '\uFEFF');
            // Only markup replies, such as proxy error pages, are searched, so a JSON body
            // containing "413" is never taken for an oversize error.
            if (!trimmed.StartsWith("<", System.StringComparison.Ordinal))
            {
                return false;
            }

            // This searches the untrimmed text and matches "413" anywhere, so any HTML page
            // containing those digits counts as too large.
            return rawResponse.IndexOf("413", System.StringComparison.Ordinal) >= 0
                   || rawResponse.IndexOf("Request Entity Too Large", System.StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Loguje pełną odpowiedź (HTML) oraz zwraca przyjazny komunikat dla użytkownika.
        /// Jeżeli wykryto 413, zwraca komunikat o zbyt dużym pliku.
        /// </summary>
        public static string HandleNonJsonResponse(string rawResponse, string fileName = null)
        {
            bool is413 = IsRequestEntityTooLarge(rawResponse);

            // The full raw reply is logged, so a large HTML page ends up in the log verbatim.
            Log.Error(string.Format(
                "Serwis OCR zwrócił odpowiedź niebędącą poprawnym JSON-em{0}{1}. Treść odpowiedzi: {2}",
                string.IsNullOrEmpty(fileName) ? string.Empty : " (plik: " + fileName + ")",
                is413 ? " [413 Request Entity Too Large]" : string.Empty,
                rawResponse));

            // The message texts come from resources, so they follow the UI culture.
            return is413 ? FileTooLargeMessage : LoadErrorMessage;
        }
    }
}
