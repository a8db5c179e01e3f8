namespace Optima.Common
{
    /// <summary>
    /// Wraca bieżący symbol waluty systemowej.
    /// </summary>
    /// <status>Aktywny</status>
    /// <version>1.2</version>
    public interface ISystemCurrencySymbolCache
    {
        /// <summary>
        /// Czyszczenie pamiętanej informacji.
        /// </summary>
        void Clear();
    }//interface ISystemCurrencySymbolCache
}//namespace Optima.Common
