namespace Optima.Common.DataAccess.OleDb.Xls
{
    /// <summary>
    /// Zawiera informacje o formacie pliku Xls.
    /// </summary>
    public enum XlsFileFormat
    {
        /// <summary>
        /// Format pliku wersji Excel '97-2003'
        /// </summary>
        Xls,

        /// <summary>
        /// Format pliku wersji Excel '2007'
        /// </summary>
        Xlsx,

        /// <summary>
        /// Format pliku wersji Excel Binary
        /// </summary>
        Xlsb,

        /// <summary>
        /// Format pliku wykryty na podstawie rozszerzenia.
        /// </summary>
        Guess
    }
}
