using Optima.Common.Logic;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using System.Collections.Generic;
using Optima.Common.Enums;

namespace Optima.Common.View
{
    /// <summary>
    /// Analysis editor; Init must be called before use, because the view cannot work without these
    /// values.
    /// </summary>
    public interface IEdycjaAnalizyView : IEditView, IEditByKeyView
    {
        /// <summary>
        /// Inicjalizuje widok parametrami, bez których nie jest w stanie
        /// </summary>
        /// <param name="a">Analiza przeznaczone dla tego widoku</param>
        /// <param name="zmienneDynamiczne">Słownik zmiennych dynamicznych</param>
        /// <param name="zaznaczenia">Zaznaczenia dla dla nadanalizy</param>
        /// <param name="procID">procedura</param>
        /// <param name="kontID">kontekst</param>
        /// <param name="nadAnlID">id nadanalizy</param>
        void Init(Analiza a, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia, int procID, int kontID, int nadAnlID, IRepozytoriumAnaliz ra);

        /// <summary>
        /// Gives access to the call manager used for this editor.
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
        /// Operators that are barred from this analysis.
        /// </summary>
        IList<ZakazDoAnalizy> ZablokowaniOperatorzy { get; }

        /// <summary>
        /// Id jednostki względem której sprawdzana jest blokada na analizie
        /// </summary>
        int AnlProcId { get; }

        /// <summary>
        /// Context identifier that goes with AnlProcId when the lock is checked.
        /// </summary>
        int AnlKontId { get; }

        int NadAnlId { get; }

        /// <summary>
        /// Tells whether the form is protected by a password.
        /// </summary>
        bool FormularzZabezpieczonyHaslem { get;}
    }
}
