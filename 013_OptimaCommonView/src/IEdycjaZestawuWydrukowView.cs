using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Wydruki;
using System.Collections.Generic;

namespace Optima.Common.View
{
    /// <summary>
    /// Printout set editor; RodzajeWydrukow limits which kinds of printout can be added to the set.
    /// </summary>
    public interface IEdycjaZestawuWydrukowView : IEditView, IEditByKeyView
    {
        /// <summary>
        /// Inicjalizuje widok parametrami, bez których nie jest w stanie
        /// </summary>
        /// <param name="zmienneDynamiczne">Słownik zmiennych dynamicznych</param>
        /// <param name="zaznaczenia">Zaznaczenia dla dla nadanalizy</param>
        /// <param name="procID">Procedura edytowanego dokumentu</param>
        /// <param name="kontID">Kontekst edytowanego dokumentu</param>
        /// <param name="zw">Zestaw wydruków</param>
        /// <param name="rw">Repozytorium wydruków</param>
        /// <param name="RodzajeWydrukow">Rodzaje wydruków</param>
        void Init(IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, int procID, int kontID, ZestawWydrukow zw, IRepozytoriumWydrukow rw, RodzajeWydrukow RodzajeWydrukow);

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
        /// Czy okno edycji jest zamknięte
        /// </summary>
        bool ZamknieteOkno { get; set; }

        /// <summary>
        /// Set after editing; read it after the window has been accepted.
        /// </summary>
        ZestawWydrukow EdytowanyElement { get; }
    }
}
