/*
 * List presenter for analyses. Its row filter combines two switches, for standard and non-standard
 * rows, with an optional exclusion fragment built from existing attachments. Rows come from
 * ListaAnalizDataProvider, CustomFilter is rebuilt on every read, and changing either switch calls
 * ApplyFilters. When an item is added or edited, the edit view gets a new Analiza, either with ID
 * 0 or with the row's Anl_Standardowa and Anl_ID, plus the Init variables, selections and the
 * presenter's repository. Deletion goes through AnlDeletingStrategy, which works on
 * KluczPodstawowyAnaliz keys in direct SQL.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.Presenters.Strategies;
using Optima.Common.View.Properties;

namespace Optima.Common.View.Presenters
{
    /// <summary> Prezenter dla listy analiz i wykresów. </summary>
    public class ListaAnalizPresenter : ProviderListPresenter<IListaAnalizView>
    {
        /// <summary>
        /// Stored by Init and handed to each IEdycjaAnalizyView opened from the list.
        /// </summary>
        private IDictionary<string, DynamicVariable> _zmienneDynamiczne;	
		
		private IList<object> _zaznaczenia;

        private IRepozytoriumAnaliz _repozytoriumAnaliz;		
				
        private bool _wyswietlajAnalizyStandardowe;

        private bool _wyswietlajAnalizyUzytkownika;

        /// <summary>
        /// Extra WHERE fragment excluding attached analyses. Init empties it, so a UstawFiltr call
        /// made before Init is lost.
        /// </summary>
        private string _customFilter;
		
		public ListaAnalizPresenter(IListaAnalizView view)
			: base(view)
        {			
            // Both switches start on, which matches the 1=1 branch of CustomFilter.
            _wyswietlajAnalizyStandardowe = true;
            _wyswietlajAnalizyUzytkownika = true;
            _repozytoriumAnaliz = new RepozytoriumAnaliz();
            // Deletion is delegated to AnlDeletingStrategy, which receives the presenter's Context
            // as its data context.
            RowDeletingStrategy = new AnlDeletingStrategy(Context);
        }

        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        public void UstawFiltr(IList<PodlaczenieAnalizy> podlaczenia)
        {
            // A null list leaves the previous fragment in place. An empty list produces just the
            // 1=1 condition.
            if (podlaczenia == null)
            {
                return;
            }

            // Starting from 1=1 lets each attachment append an And NotEquals on Anl_ID;
            // attachments for analyses 4 and 7 exclude both IDs. Only Anl_ID is compared, so rows
            // with those IDs are excluded whether they are standard or not.
            IFilterBuilder b = DataContext.Where.Condition("1=1");
            foreach (var p in podlaczenia)
            {
                b =  b.And.NotEquals("Anl_ID", p.Analiza.ID);
            }
            _customFilter = b.ToString();
        }

		public void Init(bool wyswietlajAnalizyStandardowe, bool wyswietlajAnalizyUzytkownika, IDictionary<string,DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
		{
		    // Init does not call ApplyFilters; the new switches and the emptied fragment take
		    // effect the next time filters are applied.
		    _customFilter = "";
			_wyswietlajAnalizyStandardowe = wyswietlajAnalizyStandardowe; 
			_wyswietlajAnalizyUzytkownika = wyswietlajAnalizyUzytkownika;
			this._zmienneDynamiczne = zmienneDynamiczne;
			this._zaznaczenia = zaznaczenia;
		}


        public bool WyswietlajAnalizyStandardowe
        {
            get
            {
                return _wyswietlajAnalizyStandardowe;
            }
            set
            {
                // The filter is reapplied on every set, even when the value does not change.
                _wyswietlajAnalizyStandardowe = value;
                ApplyFilters();
            }
        }

        public bool WyswietlajAnalizyUzytkownika
        {
            get
            {
                return _wyswietlajAnalizyUzytkownika;
            }
            set
            {
                _wyswietlajAnalizyUzytkownika = value;
                ApplyFilters();
            }
        }

        public IRepozytoriumAnaliz RepozytoriumAnaliz
        {
            get { return _repozytoriumAnaliz; }
        }
        

        protected override IListDataProvider CreateDataProvider()
        {
            return new ListaAnalizDataProvider(DataContext);
        }

        protected override string CustomFilter
        {
            get
            {
                // Both switches on gives 1=1, both off gives 0=1 so no row matches, and one switch
                // on tests Anl_Standardowa against 1 or 0. _customFilter is appended with And only
                // when it is not empty. These four branches cover every pair, so the final empty
                // return is not reached.
                if (WyswietlajAnalizyStandardowe && WyswietlajAnalizyUzytkownika)
                {
                    return DataContext.Where.Condition("1=1").And.Condition(_customFilter, AppendIf.NotEmpty, _customFilter).ToString();
                }
                if (!WyswietlajAnalizyStandardowe && !WyswietlajAnalizyUzytkownika)
                {
                    return DataContext.Where.Condition("0=1").And.Condition(_customFilter, AppendIf.NotEmpty, _customFilter).ToString();
                }
                if (WyswietlajAnalizyStandardowe)
                {
                    return DataContext.Where.Equals("Anl_Standardowa", 1).And.Condition(_customFilter, AppendIf.NotEmpty, _customFilter).ToString();
                }
                
                if (WyswietlajAnalizyUzytkownika)
                {
                    return DataContext.Where.Equals("Anl_Standardowa", 0).And.Condition(_customFilter, AppendIf.NotEmpty, _customFilter).ToString();
                }
                return "";
            }
        }
		
		protected override void OnItemAdding(ProviderListItemAddingEventArgs e)
		{
			// The base handler runs first. Only an IEdycjaAnalizyView is initialised here; other
			// view types get no Init.
			base.OnItemAdding(e); 
			IEdycjaAnalizyView eaView = e.EditView as IEdycjaAnalizyView;
			if (eaView != null)
			{
				// Items added from the list are non-standard with ID 0, and -1 is passed for
				// procedure, context and parent, so no attach target is given.
				Analiza analiza = new Analiza(false, 0, RepozytoriumAnaliz);
                eaView.Init(analiza, _zmienneDynamiczne, _zaznaczenia, -1, -1, -1, _repozytoriumAnaliz);
			}
		}		
		
		protected override void OnItemEditing(ProviderListItemEditingEventArgs e)
		{            
			base.OnItemEditing(e);
			IEdycjaAnalizyView eaView = e.EditView as IEdycjaAnalizyView;
			if (eaView != null)
			{				
                // Both values are converted from the current row, and a DBNull in either makes
                // Convert throw.
                Analiza analiza = new Analiza(Convert.ToBoolean(e.Row["Anl_Standardowa"]), Convert.ToInt32(e.Row["Anl_ID"]), RepozytoriumAnaliz);		
                eaView.Init(analiza, _zmienneDynamiczne, _zaznaczenia, -1, -1, -1, _repozytoriumAnaliz);

			}
		}
		
    }

    /// <summary>
    /// Deletes analysis rows with direct SQL keyed on KluczPodstawowyAnaliz, and sets useConfig to
    /// true in the operation-register data.
    /// </summary>
    public class AnlDeletingStrategy : RowDeletingStrategyBase
    {
        ///<summary>
        ///Obiekt danych do wykonania operacji na bazie danych
        ///</summary>
        private IOptimaDataContext _optimaDataContext;

        public AnlDeletingStrategy(IOptimaDataContext optimaDataContext)
        {
            OptimaDataContext = optimaDataContext;
        }

        ///<summary>
        ///Obiekt dostępu do danych
        ///</summary>
        public IOptimaDataContext OptimaDataContext
        {
            get { return _optimaDataContext; }
            set { _optimaDataContext = value; }
        }

        protected override void DeleteItem(object key)
        {
            // Keys that are not KluczPodstawowyAnaliz, including null, are ignored: nothing is
            // deleted and nothing is thrown.
            var keyInternal = key as KluczPodstawowyAnaliz;
            if (keyInternal != null)
            {
                // Outside supervisor mode, any key with Standardowa above 0 is refused before any
                // SQL runs.
                if (!_optimaDataContext.SupervisorMode && keyInternal.Standardowa > 0)
                {

                    throw new Exception(Analizy_Resources.AnlDeletingStrategy_Nie_mozna_usuwac_standardowych_analiz);
                }

                SqlUtils sqlUtils = OptimaDataContext.Data.SqlUtils;
                // Counts rows in cdn.AnlPodlaczenia that name this analysis as parent, and any
                // nonzero count blocks the delete. Example: key (0, 15) with two rows having
                // AnP_Standardowa 0 and AnP_NadAnlID 15 gives 2, which converts to true and
                // throws.
                if (Convert.ToBoolean(sqlUtils.GetSqlScalar(string.Format("SELECT COUNT(*) FROM cdn.AnlPodlaczenia " +
                                                                          " WHERE AnP_Standardowa = {0} AND AnP_NadAnlID = {1}", 
                                                                          keyInternal.Standardowa, keyInternal.ID ), true)))
                {
                    throw new Exception(Analizy_Resources.AnlDeletingStrategy_Analiza_posiada_podlaczone_podanalizy);
                }

                // Both key parts are matched, so a standard and a non-standard analysis with the
                // same ID stay separate rows.
                sqlUtils.ExecuteSqlQuery(string.Format("DELETE FROM cdn.Analizy WHERE Anl_Standardowa = {0} AND Anl_ID = {1}",
                    keyInternal.Standardowa, keyInternal.ID ), true);
            }  
        }
        /// <summary>
        /// Pobranie danych dla rejestru operacji
        /// </summary>
        /// <param name="view">Wywietlacz</param>
        /// <param name="Key">Klucz</param>
        /// <param name="useLog">Czy rejestrowa? operacj</param>
        /// <param name="optimaType">Typ operacji</param>
        /// <param name="useConfig">Czy operacja dotyczy bazy konfiguracyjnej?</param>
        public override void DataForRejestrOperacji(IIdentifiedView view, object Key, out bool useLog, out OptimaType optimaType, out bool useConfig)
        {
            base.DataForRejestrOperacji(view, Key, out useLog, out optimaType, out useConfig);
            // The base fills all three outputs first; useConfig is then set to true, overriding
            // whatever the base chose.
            useConfig = true;
        }
    }
}
