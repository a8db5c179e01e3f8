namespace Optima.Common
{
    /// <summary>
    /// Zarządzanie bieżącą datą aplikacji.
    /// </summary>
    public interface ICurrentDateManager
    {
        /// <summary>
        /// Czy bieżąca data jest datą systemową.
        /// </summary>
        bool CurrentDateIsSystemDate { get; set; }
    }
}
