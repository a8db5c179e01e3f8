namespace Optima.Common.View.JPK
{
    /// <summary>
    /// Interfejs okna, ktore moze otworzyc okno konfiguracji
    /// </summary>
    public interface IOpenConfiguration
    {
        /// <summary>
        /// Otwiera okno konfiguracji
        /// </summary>
        void OpenConfiguration();
    }
}
