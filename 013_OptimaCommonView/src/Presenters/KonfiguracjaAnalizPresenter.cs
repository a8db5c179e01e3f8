/*
 * Presenter behind the analysis configuration tree. It loads the root and procedure nodes from an
 * IRepozytoriumAnaliz, moves, attaches, detaches, deletes and switches analyses, and prepares edit
 * and condition views with the dynamic variables and selections taken from the constructor's event
 * args. Attaching happens in two steps: PodlaczAnalizy stores the target procedure, context or
 * parent IDs in fields and subscribes to the list's ItemAccepted, and ListItemAccepted later reads
 * those fields for every selected key. Most operations build a fresh Analiza from a standard flag
 * and an ID, bound to the current repository. Throughout, -1 stands for an absent procedure,
 * context or parent ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using Optima.Common.DataAccess.Common;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Enums;
using Optima.Common.View.Properties;
using Optima.Common.Licensing;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;

namespace Optima.Common.View.Presenters
{
    /// <summary> Prezenter konfiguracji analiz. </summary>
    public class KonfiguracjaAnalizPresenter : Presenter<IKonfiguracjaAnalizView>
    {
        /// <summary>
        /// WyczyscCache swaps in a new instance. The Repozytorium getter and each view prepared
        /// afterwards get whichever instance is current at that moment.
        /// </summary>
        private IRepozytoriumAnaliz _repozytoriumAnaliz;

        private IDictionary<string, DynamicVariable> _zmienneDynamiczne;

        private IList<object> _zaznaczenia;

        /// <summary>
        /// These three fields hold the target of the next attach. PodlaczAnalizy writes them and
        /// ListItemAccepted reads them; -1 means none.
        /// </summary>
        private int _procID;

        private int _kontID;

        private int _nadAnlID;

        public KonfiguracjaAnalizPresenter(IKonfiguracjaAnalizView view, AnalysesAndPrintoutsContextEventArgs args)
            : base(view)
        {
            _procID = -1;
            _kontID = -1;
            _nadAnlID = -1;
            // Kept for the presenter's lifetime and passed to the list Init in PodlaczAnalizy and
            // to each edit or condition view Init.
            _zmienneDynamiczne = args.DynamicVariables;
            _zaznaczenia = args.CheckedIDs;
            _repozytoriumAnaliz = new RepozytoriumAnaliz();
        }

        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        public DrzewoAnalizProcedura LadujWezelProcedury(ProcedureId procID, int kontID)
        {
            return _repozytoriumAnaliz.LadujWezelProcedury(procID, true, false, false, false, false);
        }

        public DrzewoAnalizRoot LadujWezelRoota(bool ladujProcedury)
        {
            return _repozytoriumAnaliz.LadujWezelRoota(ladujProcedury, false);
        }

        public void Podnies(PodlaczenieAnalizy pa)
        {
            _repozytoriumAnaliz.PodniesAnalize(pa);
        }

        public void Obniz(PodlaczenieAnalizy pa)
        {
            _repozytoriumAnaliz.ObnizAnalize(pa);
        }

        public IRepozytoriumAnaliz Repozytorium
        {
            get { return _repozytoriumAnaliz; }
        }

        public void WyczyscCache()
        {
            // Views prepared before this call were handed the previous instance; later calls use
            // the new one.
            _repozytoriumAnaliz = new RepozytoriumAnaliz();
        }

        public void LadujDaneKompletneAnalizy(Analiza analiza)
        {
            _repozytoriumAnaliz.LadujDaneKompletneAnalizy(analiza);
        }

        ///<summary>
        ///Szybki dostęp do właściwości
        ///</summary>
        public bool SupervisorMode
        {
            get { return Context.SupervisorMode; }
        }
                
        /// <summary>
        /// The target IDs are stored before subscribing because the handler reads them when the
        /// user accepts. Each call adds another handler to the list's event.
        /// </summary>
        public void PodlaczAnalizy(IListaAnalizView list, bool std, bool usr, int procID, int kontID, int nadAnlID, IList<PodlaczenieAnalizy> podlaczenia)
        {
            list.LookupMode = true;
            list.CanAcceptManyItems = true;
            _procID = procID;
            _kontID = kontID;
            _nadAnlID = nadAnlID;
            list.Init(std, usr, _zmienneDynamiczne, _zaznaczenia, podlaczenia);
            list.ItemAccepted += ListItemAccepted;
        }

        private void ListItemAccepted(object sender, EventArgs e)
        {
            // The keys are read from the sender, so the handler serves whichever list raised the
            // event. Every element must be a KluczPodstawowyAnaliz, or the cast throws.
            object[] keys = ((IListaAnalizView)sender).SelectedItemsKeys;
            for (int i = 0; i < keys.GetLength(0); i++)
            {
                var k = (KluczPodstawowyAnaliz)keys.GetValue(i);

                // Any nonzero Standardowa value counts as standard.
                bool std = false;
                if (k.Standardowa != 0)
                    std = true;
                int id = k.ID;

                Analiza a = new Analiza(std, id, _repozytoriumAnaliz);

                // Procedure and context set together take precedence, a parent ID alone is the
                // fallback, and with neither set the key attaches nowhere. Example: _procID 3,
                // _kontID -1, _nadAnlID 12 attaches under analysis 12.
                if (_procID != -1 && _kontID != -1)
                    a.Podlacz(_procID, _kontID);
                else if (_nadAnlID != -1)
                    a.Podlacz(_nadAnlID);
            }
            // The selected node is refreshed once, after all keys are processed.
            View.OdswiezZaznaczonyWezel(true);
        }

        public void UsunZaznaczonaAnalize(TypWezla typWezla, bool std, int anlID)
        {
            // Only analysis nodes are deleted; any other TypWezla is ignored without an error.
            if (typWezla == TypWezla.Analiza)
            {
                Analiza analiza = new Analiza(std, anlID, _repozytoriumAnaliz);
                _repozytoriumAnaliz.UsunAnalize(analiza);
            }
        }

        public Analiza LadujZaznaczonaAnalize(bool Standardowa, int ID)
        {
            Analiza analiza = new Analiza(Standardowa, ID, _repozytoriumAnaliz);
            // Only start data is loaded here. The condition and default-analysis paths below load
            // complete data instead.
            analiza.LadujDaneStartowe();

            return analiza;
        }

        public void OdlaczAnalize(bool std, int anlID, int nadAnlId)
        {
            // Both OdlaczAnalize overloads remove the selected node only after the repository call
            // returns, so if that call throws, the node stays in the view.
            Analiza analiza = new Analiza(std, anlID, _repozytoriumAnaliz);
            _repozytoriumAnaliz.OdlaczAnalize(analiza, nadAnlId);
            View.UsunZaznaczonyWezel();
        }

        public void OdlaczAnalize(bool std, int procID, int kontID, int anlID)
        {
            Analiza analiza = new Analiza(std, anlID, _repozytoriumAnaliz);
            _repozytoriumAnaliz.OdlaczAnalize(analiza, procID, kontID);
            View.UsunZaznaczonyWezel();
        }

        public void PrzygotowanieDoDodaniaAnalizy(IEdycjaAnalizyView eaView, bool std, int procID, int kontID, int nadAnlID)
        {
            // ID 0 marks the analysis as new, so the edit presenter's save skips its ID > 0 update
            // branch.
            Analiza analiza = new Analiza(std, 0, _repozytoriumAnaliz);
            eaView.Init(analiza, _zmienneDynamiczne, _zaznaczenia, procID, kontID, nadAnlID, _repozytoriumAnaliz);
        }

        public void PrzygotowanieDoEdycjiAnalizy(Analiza analiza, IEdycjaAnalizyView eaView, int procID, int kontID, int nadAnlID)
        {
            eaView.Init(analiza, _zmienneDynamiczne, _zaznaczenia, procID, kontID, nadAnlID, _repozytoriumAnaliz);
        }

        public void PrzygotowanieDoEdycjiWarunkuPodlaczenia(IWarunekPodlaczeniaAnalizyView view, bool std, int procID, int kontID, int nadAnlID, int anlID)
        {
            Analiza analiza = new Analiza(std, anlID, _repozytoriumAnaliz);
            // Complete data is loaded before the PodlaczenieAnalizy is built around the analysis
            // and the three target IDs.
            _repozytoriumAnaliz.LadujDaneKompletneAnalizy(analiza);
            PodlaczenieAnalizy pa = new PodlaczenieAnalizy(procID, kontID, nadAnlID, analiza, _repozytoriumAnaliz, true);
            view.Init(pa, _zmienneDynamiczne, _zaznaczenia, procID, kontID, nadAnlID, _repozytoriumAnaliz);
        }

        public void UstawDomyslnaAnalize(bool std, int anlID, int procID, int kontID)
        {
            // Both overloads load complete data, build a PodlaczenieAnalizy with -1 on the unused
            // side, and call PrzestawDomyslnosc on it.
            var a = new Analiza(std, anlID, _repozytoriumAnaliz);
            a.LadujDaneKompletne();
            PodlaczenieAnalizy pa = new PodlaczenieAnalizy(procID, kontID, -1, a, _repozytoriumAnaliz, true);
            pa.PrzestawDomyslnosc();
        }

        public void UstawDomyslnaAnalize(bool std, int anlID, int nadAnlID)
        {
            var a = new Analiza(std, anlID, _repozytoriumAnaliz);
            a.LadujDaneKompletne();
            PodlaczenieAnalizy pa = new PodlaczenieAnalizy(-1, -1, nadAnlID, a, _repozytoriumAnaliz, true);
            pa.PrzestawDomyslnosc();
        }

        public PodlaczenieAnalizy PrzelaczAnalize(PodlaczenieAnalizy pa, int procID, int kontID, int nadAnlID)
        {
            // A positive parent ID wins and the pair is forced to -1. Example: (5, 2, 9) becomes
            // (-1, -1, 9). With nadAnlID 0 or -1, the procedure and context IDs are passed through
            // unchanged.
            if (nadAnlID > 0)
            {
                procID = -1;
                kontID = -1;
            }
            return  _repozytoriumAnaliz.PrzelaczAnalize(pa, procID, kontID, nadAnlID);
        }

        public void PrzywrocLayoutAnaliz()
        {
            using (IDbConnection cn = Context.Data.CreateConfigConnection())
            {
                IDbCommand cm = cn.CreateCommand();
                // No WHERE clause, so Anl_Layout is emptied for every row in cdn.Analizy, standard
                // and non-standard alike.
                cm.CommandText = "UPDATE cdn.Analizy SET Anl_Layout = ''";
                cm.ExecuteNonQuery();
                cn.Close();
            }
        }

        public void odtwarzajStandardowe()
        {
            _repozytoriumAnaliz.OdtwarzajStandardoweAnalizy();
        }

        public void UprawnieniaUsunieciaAnalizy()
        {
            ActionMode act = ActionMode.Delete;
            // HasPermission may change act through the ref argument. Any value other than Delete
            // afterwards counts as no permission.
            bool hasPerm = Context.LoginData.HasPermission(ProcedureId.ReportsCustomAnalysis, ref act, NoPermissionAction.ExceptionThrow, false);

            if (act != ActionMode.Delete)
                hasPerm = false;

            // The method returns nothing on success; the only signal of failure is this exception.
            if (!hasPerm)
                throw new OptimaMessageException(OptimaMessageId.InsufficientPermission, new MessageParameter(MessageParameters.ExpandChar, Properties.Resources.FormularzWykresu));
        }
    }
}
