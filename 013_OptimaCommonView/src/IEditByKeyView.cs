namespace Optima.Common.View
{
    /// <summary>
    /// Reprezentuje adaptery widoków z obiektami samodzielnymi (lub takimi którymi użytkownik chce się zajmować w trybie samodzielnym).
    /// Gromadzi informację na temat klucza obiektu edytowanego przez widok.
    /// </summary>
    public interface IEditByKeyView : IEditView
    {
        /// <summary>
        /// Zwraca klucz edytowanego lub dodawanego obiektu
        /// </summary>
        object ItemKey { get; set; }
    }
}
