using System.Collections.Generic;
using Optima.Common.Logic;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View
{
    /// <summary>
    /// Analysis insert editor; it follows the same lock and load steps as the analysis editor,
    /// without procedure or context ids.
    /// </summary>
    public interface IEdycjaWstawkiAnalizyView : IEditView, IEditByKeyView
    {
        /// <summary>
        /// Inicjalizuje widok parametrami, bez których nie jest w stanie
        /// </summary>
        /// <param name="zmienneDynamiczne">Słownik zmiennych dynamicznych</param>
        /// <param name="zaznaczenia">Zaznaczenia dla dla nadanalizy</param>
        void Init(WstawkaAnalizy w, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia);

        /// <summary>
        /// Zablokowano pozycję
        /// </summary>
        void BladBlokadaEdycji(string Operator);

        /// <summary>
        /// Chcesz kontynuować?
        /// </summary>
        bool OstrzezenieBlokadaEdycji(string Operator);

        /// <summary>
        /// Ładuj dane
        /// </summary>
        void ladujDane();

        /// <summary>
        /// Czy okno edycji jest zamknięte
        /// </summary>
        bool ZamknieteOkno { get; set; } 
    }
}
