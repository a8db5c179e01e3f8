using System.Collections.Generic;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View
{
    /// <summary>
    /// Printout editor; Init supplies the printout, its set, the repository and the procedure and
    /// context ids.
    /// </summary>
    public interface IEdycjaWydrukuView : IEditView, IEditByKeyView
    {
        /// <summary>
        /// Inicjalizuje widok parametrami, bez których nie jest w stanie
        /// </summary>
        /// <param name="w">Wydruk przeznaczone dla funkcjonalności tego widoku</param>
        /// <param name="zmienneDynamiczne">Słownik zmiennych dynamicznych</param>
        /// <param name="zaznaczenia">Zaznaczenia dla dla nadanalizy</param>
        /// <param name="zw">Zestaw Wydruków</param>
        /// <param name="rw">Repozytorium Wydruków</param>
        /// <param name="procId">Id procedury</param>
        /// <param name="konId">Id kontekstu Wydruku</param>
        void Init(Wydruk w, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, ZestawWydrukow zw, IRepozytoriumWydrukow rw, int procId, int konId);

        /// <summary>
        /// Call manager for calls made from this editor.
        /// </summary>
        ICallManager CallManager { get; }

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
        /// Wydruk, na którym wykonano edycję
        /// </summary>
        Wydruk EdytowanyElement { get; }

        /// <summary>
        /// Czy okno edycji jest zamknięte
        /// </summary>
        bool ZamknieteOkno { get; set; }
    }
}
