using System.Collections.Generic;
using Optima.Common.DataAccess;
using Optima.Common.View.Properties;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess.Common;
using Optima.Common.View.Presenters.Strategies;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic;
using Optima.Common;

using Microsoft.Win32;
using Optima.Common.Messages;

namespace Optima.Common.View.Presenters
{
    /// <summary>  
    /// Prezenter offline/online-owy drzewa analiz. 
    /// </summary>
    public class PanelAnalizPresenter : ComplexPresenter<IPanelAnalizView>
    {

        /// <summary>
        /// Repozytorium Analiz.
        /// </summary>
        private IRepozytoriumAnaliz m_repozytoriumAnaliz;

        /// <summary>
        /// Zmienne dynamiczne.
        /// </summary>
        private IDictionary<string, DynamicVariable> m_zmienneDynamiczne;

        /// <summary>
        /// Inicjuje nową instancję klasy <see cref="PanelAnalizPresenter"/>.
        /// </summary>
        /// <param name="view">Widok panelu analiz.</param>
        public PanelAnalizPresenter(IPanelAnalizView view)
            : base(view)
        {
            // The manager is used here only to gather the dynamic variables for procedure
            // AnalizyFinansowe with context 0.
            var mana = new ManagerAnaliz(ProcedureId.AnalizyFinansowe, 0, Context.AnalysesCache.Analyses);

            // BezKontekstu is fixed to 1 and CzyFiltrApp to false, both as constants, and they end
            // up in ZmienneDynamiczne.
            mana.UstawZmiennaDynamiczna("BezKontekstu", 1,
                DynamicVariableValueType.Logical, DynamicVariableValueRange.Constant);
            mana.UstawZmiennaDynamiczna("CzyFiltrApp", false,
                DynamicVariableValueType.Logical, DynamicVariableValueRange.Constant);

            m_zmienneDynamiczne = mana.ZmienneDynamiczne;

            m_repozytoriumAnaliz = new RepozytoriumAnaliz();
        }

        /// <summary>
        /// Zmienne dynamiczne prezentowane na liście zmiennych dynamicznych.
        /// </summary>
        public IDictionary<string, DynamicVariable> ZmienneDynamiczne
        {
            get { return m_zmienneDynamiczne; }
        }

        /// <summary>
        /// Pobiera węzeł procedury literalnej i jej dzieci. Dodaje te dane do drzewa
        /// </summary>
        /// <param name="procID">Identyfikator procedury</param>
        /// <param name="kontID">Numer kontekstu</param>
        /// <param name="ulubione">Odfiltrowanie ulubionych procedur</param>
        /// <returns>Procedura</returns>
        public DrzewoAnalizProcedura LadujWezelProcedury(ProcedureId procID, int kontID, bool pokazujWszystkie, bool ulubione)
        {
            // kontID is not passed on. The repository always gets true, true and false for its
            // remaining flags.
            var wezProc = m_repozytoriumAnaliz.LadujWezelProcedury(procID, true, true, pokazujWszystkie, ulubione, false);

            return wezProc;
        }

        /// <summary>
        /// Pobiera węzeł roota wraz z procedurami. Dodaje te dzieci do drzewa
        /// </summary>
        public DrzewoAnalizRoot LadujWezelRoota(bool ladujProcedury)
        {
            return m_repozytoriumAnaliz.LadujWezelRoota(ladujProcedury, false);
        }

        /// <summary>
        /// Ustawia atrybut Ulubiona
        /// </summary>
        public void UstawUlubiona(bool std, int id)
        {
            // Ids below 1 are ignored, so 0 and negative values do nothing.
            if (id < 1)
                return;

            // The favourite record gets ID 0, and id names the analysis it points at. The analysis
            // takes the same Standardowa flag as the favourite.
            var ulubienie = new UlubienieAnalizy(std, 0, m_repozytoriumAnaliz);
            ulubienie.Analiza = new Analiza(ulubienie.Standardowa, id, m_repozytoriumAnaliz);
            ulubienie.Zapisz();
        }

        /// <summary>
        /// Usuwa atrybut ulubiona
        /// </summary>
        public void UsunUlubiona(bool std, int id)
        {
            if (id < 1)
                return;

            // Here id is used as the favourite's own key, whereas in UstawUlubiona it is the
            // analysis id.
            var ulubienie = new UlubienieAnalizy(std, id, m_repozytoriumAnaliz);
            ulubienie.Usun();
        }

        /// <summary>
        /// Repozytorium analiz.
        /// </summary>
        public IRepozytoriumAnaliz Repozytorium
        {
            get { return m_repozytoriumAnaliz; }
        }

        /// <summary>
        /// Wczytuje definicje
        /// </summary>
        public void LadujDaneKompletneAnalizy(Analiza analiza)
        {
            m_repozytoriumAnaliz.LadujDaneKompletneAnalizy(analiza);
        }

        /// <summary>
        /// Supervisor Mode.
        /// </summary>
        public bool SupervisorMode
        {
            get { return Context.SupervisorMode; }
        }

        public Analiza LadujZaznaczonaAnalize(bool Standardowa, int ID)
        {
            var analizaTmp = new Analiza(Standardowa, ID, m_repozytoriumAnaliz);
            // Only the start data is loaded. LadujDaneKompletneAnalizy is the separate call that
            // reads the full definition.
            analizaTmp.LadujDaneStartowe();
            return analizaTmp;
        }

        public bool ZaznaczonoTylkoModulAnaliz()
        {
            // The string form of MODULY is compared with ANL. A missing key throws
            // KeyNotFoundException, and a null Value throws NullReferenceException.
            return m_zmienneDynamiczne["MODULY"].Value.ToString() == "ANL";
        }

        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }
    }
}
