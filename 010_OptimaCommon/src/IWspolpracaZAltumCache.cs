namespace Optima.Common
{
    /// <summary>
    /// Wraca bieżący status.
    /// </summary>
    /// <status>Aktywny</status>
    /// <version>1.2</version>
    public interface IWspolpracaZAltumCache
    {
        /// <summary>
        /// Czyszczenie pamiętanej informacji.
        /// </summary>
        void Clear();
    }//interface IWspolpracaZAltumCache
}//namespace Optima.Common
