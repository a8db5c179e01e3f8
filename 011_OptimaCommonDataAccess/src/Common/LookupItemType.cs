namespace Optima.Common.DataAccess.Common
{
    /// <summary>
    /// Typy pozycji wykazu
    /// </summary>
    public enum LookupItemType
    {
        /// <summary>
        /// Pozycja normalna
        /// </summary>
        Custom,
        /// <summary>
        /// Pozycja typu 'Wszystkie'
        /// </summary>
        All,
        /// <summary>
        /// Pozycja typu 'Nowa'
        /// </summary>
        New,
        /// <summary>
        /// Pozycja typu 'Brak'
        /// </summary>
        Empty
    }

}
