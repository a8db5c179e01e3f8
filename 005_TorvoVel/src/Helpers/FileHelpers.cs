namespace TorvoVel.Helpers
{
    /// <summary>
    /// Extensions for inspecting raw file content.
    /// </summary>
    public static class FileHelpers
    {
        /// <summary>
        /// Sprawdza czy tablica bajtów jest tablicą bajtów pliku PDF.
        /// </summary>
        /// <param name="fileContent">Tablica bajtów do sprawdzenia.</param>
        /// <returns>Prawda jeżeli tablica bajtów jest tablicą bajtów reprezentującą plik PDF, fałsz w przeciwnym wypadku</returns>
        public static bool IsPdf(this byte[] fileContent)
        {
            // Fewer than five bytes cannot hold the full signature, and the length check keeps the
            // indexing below in range.
            if (fileContent == null || fileContent.Length < 5)
            {
                return false;
            }

            // Checks only the leading "%PDF-" header bytes, not the rest of the file.
            return
                fileContent[0] == '%' &&
                fileContent[1] == 'P' &&
                fileContent[2] == 'D' &&
                fileContent[3] == 'F' &&
                fileContent[4] == '-';
        }
    }
}
