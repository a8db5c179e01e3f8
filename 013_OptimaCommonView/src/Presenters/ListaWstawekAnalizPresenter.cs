using System.Collections.Generic;
using System;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.Enums;
using Optima.Common.View.Presenters.Strategies;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Analizy;
using Optima.Common.View.Properties;
using Optima.Common.View;
using Optima.Common;
using Optima.Common.Messages;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter widoku listy wstawek analiz finansowych.
    /// </summary>
    public class ListaWstawekAnalizPresenter : ProviderListPresenter<IListaWstawekAnalizView>
    {

        /// <summary>
        /// Repozytorium analiz.
        /// </summary>
        private IRepozytoriumAnaliz m_repozytoriumAnaliz;

        /// <summary>
        /// Wyswietlenie typowych wstawek.
        /// </summary>
        private bool m_wyswietlajWstawkiStandardowe;

        /// <summary>
        /// Wyswietlenie indywidualnych wstawek.
        /// </summary>
        private bool m_wyswietlajWstawkiUzytkownika;

        /// <summary>
        /// Zmienne dynamiczne przekazywane do edycji wstawki.
        /// </summary>
        private IDictionary<string, DynamicVariable> m_zmienneDynamiczne;

        /// <summary>
        /// Zaznaczenia przekazywane do edycji wstawki.
        /// </summary>
        private IList<object> m_zaznaczenia;

        /// <summary>
        /// Inicjuje nową instancję klasy <see cref="ListaWstawekAnalizPresenter"/>.
        /// </summary>
        /// <param name="view">Widok</param>
        public ListaWstawekAnalizPresenter(IListaWstawekAnalizView view)
            : base(view)
        {
            // Both kinds of snippet are shown until Init or the properties change the flags, so
            // CustomFilter starts empty and the list is not filtered.
            m_wyswietlajWstawkiStandardowe = true;
            m_wyswietlajWstawkiUzytkownika = true;

            // Deletion goes through AnWDeletingStrategy so that standard snippets are checked
            // before any row is removed.
            RowDeletingStrategy = new AnWDeletingStrategy(Context);
        }

        /// <summary>
        /// Określa, czy prezenter obsługuje tryb podglądu analiz.
        /// </summary>
        protected override bool AnalysisPreviewModeSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Inicjuje prezenter.
        /// </summary>
        /// <param name="wyswietlajWstawkiStandardowe">Wyswietlaj wstawki standardowe.</param>
        /// <param name="wyswietlajWstawkiUzytkownika">Wyswietlaj wstawki indywidualne użytkownika.</param>
        public void Init(bool wyswietlajWstawkiStandardowe, bool wyswietlajWstawkiUzytkownika, IDictionary<string, DynamicVariable> zmienneDynamiczne, IList<object> zaznaczenia)
        {
            // Init only stores the values and does not call ApplyFilters; unlike the property
            // setters, it does not refilter the list by itself.
            m_zaznaczenia = zaznaczenia;
            m_zmienneDynamiczne = zmienneDynamiczne;
            m_wyswietlajWstawkiStandardowe = wyswietlajWstawkiStandardowe;
            m_wyswietlajWstawkiUzytkownika = wyswietlajWstawkiUzytkownika;
            // The repository is created here, not in the constructor, so RepozytoriumAnaliz
            // returns null until Init has run, and adding or editing before that passes null to
            // WstawkaAnalizy.
            m_repozytoriumAnaliz = new RepozytoriumAnaliz(null as CacheAnaliz);
        }

        /// <summary>
        /// Wyświetlanie wstawek standardowych.
        /// </summary>
        public bool WyswietlajWstawkiStandardowe
        {
            get { return m_wyswietlajWstawkiStandardowe; }
            set
            {
                m_wyswietlajWstawkiStandardowe = value;
                // The list is refiltered on every set, even when the value is unchanged.
                ApplyFilters();
            }
        }

        /// <summary>
        /// Wyświetlanie wstawek indywidualnych użytkownika.
        /// </summary>
        public bool WyswietlajWstawkiUzytkownika
        {
            get { return m_wyswietlajWstawkiUzytkownika; }
            set
            {
                m_wyswietlajWstawkiUzytkownika = value;
                // Same rule as WyswietlajWstawkiStandardowe: every set refilters at once.
                ApplyFilters();
            }
        }

        /// <summary>
        /// Repozytorium Analiz.
        /// </summary>
        public IRepozytoriumAnaliz RepozytoriumAnaliz
        {
            get { return m_repozytoriumAnaliz; }
        }

        /// <summary>
        /// Tworzy konkretny dostawca danych.
        /// </summary>
        /// <returns>Dostawca danych.</returns>
        protected override IListDataProvider CreateDataProvider()
        {
            return new ListaWstawekAnalizDataProvider(DataContext);
        }

        /// <summary>
        /// Filtr SQL nałożony na listę.
        /// </summary>
        protected override string CustomFilter
        {
            get
            {
                // Four cases. Both flags on gives no filter. Both off gives 0=1, which matches no
                // row, so the list is empty. Only one on selects AnW_Standardowa 1 or 0.
                if (WyswietlajWstawkiStandardowe && WyswietlajWstawkiUzytkownika)
                    return "";
                else if (!WyswietlajWstawkiStandardowe && !WyswietlajWstawkiUzytkownika)
                    return "0=1";
                else if (WyswietlajWstawkiStandardowe)
                    return "AnW_Standardowa=1";
                else if (WyswietlajWstawkiUzytkownika)
                    return "AnW_Standardowa=0";

                // Never reached, because the branches above cover all four flag combinations.
                return "";
            }
        }

        /// <summary>
        /// Metoda wywoływana podczas dodawania wstawki.
        /// </summary>
        /// <param name="e">Argument zawierający referencję do widoku dodawania.</param>
        protected override void OnItemAdding(ProviderListItemAddingEventArgs e)
        {
            base.OnItemAdding(e);

            var view = e.EditView as IEdycjaWstawkiAnalizyView;
            if (view != null)
            {
                // A snippet added here is always a user one (standard flag false) with ID 0.
                var wsk = new WstawkaAnalizy(false, 0, RepozytoriumAnaliz);

                view.Init(wsk, m_zmienneDynamiczne, m_zaznaczenia);
            }
        }

        /// <summary>
        /// Metoda wywoływana podczas edycji wstawki.
        /// </summary>
        /// <param name="e">Argument zawierający informacje o edytowanej encji.</param>
        protected override void OnItemEditing(ProviderListItemEditingEventArgs e)
        {
            base.OnItemEditing(e);

            var view = e.EditView as IEdycjaWstawkiAnalizyView;
            if (view != null)
            {
                // An existing snippet is identified by the pair AnW_Standardowa plus AnW_ID. Both
                // columns must be in the row, and a DBNull in either makes Convert throw.
                var wsk = new WstawkaAnalizy(Convert.ToBoolean(e.Row["AnW_Standardowa"]), Convert.ToInt32(e.Row["AnW_ID"]), RepozytoriumAnaliz);

                view.Init(wsk, m_zmienneDynamiczne, m_zaznaczenia);
            }
        }

        #region AnWDeletingStrategy  Class

        /// <summary>
        /// Strategia usuwania wstawek analiz.
        /// </summary>
        public class AnWDeletingStrategy : RowDeletingStrategyBase
        {
            /// <summary>
            /// Instancja kontekstu bazy danych.
            /// </summary>
            private IOptimaDataContext m_optimaDataContext;

            /// <summary>
            /// Inicjuje nową instancję klasy <see cref="AnWDeletingStrategy"/>.
            /// </summary>
            /// <param name="optimaDataContext">Kontekst danych od Optimy</param>
            public AnWDeletingStrategy(IOptimaDataContext optimaDataContext)
            {
                OptimaDataContext = optimaDataContext;
            }

            /// <summary>
            /// Instancja kontekstu bazy danych.
            /// </summary>
            public IOptimaDataContext OptimaDataContext
            {
                get { return m_optimaDataContext; }
                set { m_optimaDataContext = value; }
            }

            /// <summary>
            /// Usuwa encje.
            /// </summary>
            /// <param name="key">Klucz wstawki.</param>
            protected override void DeleteItem(object key)
            {
                SqlUtils sqlUtils = OptimaDataContext.Data.SqlUtils;
                // A key of any other type is skipped silently and nothing is deleted.
                var wsk = key as KluczPodstawowyAnaliz;

                if (wsk != null)
                {
                    // Outside supervisor mode, any Standardowa above zero stops deletion with an
                    // exception. In supervisor mode standard snippets can be deleted too.
                    if (!OptimaDataContext.SupervisorMode && wsk.Standardowa > 0)
                        throw new Exception(Analizy_Resources.AnWDeletingStrategy_Nie_mozna_usuwac_standardowych_wstawek_analiz);
                    // Both key parts are in the WHERE, so a user snippet and a standard snippet
                    // with the same ID are kept apart.
                    sqlUtils.ExecuteSqlQuery($"DELETE FROM cdn.AnlWstawki WHERE AnW_Standardowa = {wsk.Standardowa} AND AnW_ID = {wsk.ID}", true);
                }
            }

            /// <summary>
            /// Wskazuje dane dla rejestru operacji.
            /// </summary>
            public override void DataForRejestrOperacji(IIdentifiedView view, object Key, out bool useLog, out OptimaType optimaType, out bool useConfig)
            {
                base.DataForRejestrOperacji(view, Key, out useLog, out optimaType, out useConfig);
                // Only useConfig is overridden; the log flag and the type come from the base
                // strategy.
                useConfig = true;
            }
        }
        #endregion
    }
}
