namespace Optima.Common.Logic
{
    /// <summary>
    /// Sposób zamykania miesiąca.
    /// </summary>
    public enum ZamknMiesTyp
    {
        /// <summary>
        /// Stored as an integer, so the numeric values must stay fixed; zero means no month
        /// closing.
        /// </summary>
        Brak = 0,
        WgKonfiguracji = 1,
        Indywidualnie = 2
    }
}
