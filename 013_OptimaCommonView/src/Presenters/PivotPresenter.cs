using Optima.Common.Logic;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Messages;
using System.Collections.Generic;
using System.Data;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// Prezenter dla okna PivotGrid
    /// </summary>
    public class PivotPresenter : ComplexPresenter<IPivotView>
    {
        /// <summary>
        /// Przekazana analizca
        /// </summary>
        private Analiza m_analiza = null;

        /// <summary>
        /// Przekazana schema
        /// </summary>
        private string m_schema;

        /// <summary>
        /// Tablica Zmiennych Dynamicznych
        /// </summary>
        public IDictionary<string, DynamicVariable> m_ZmienneDynamiczne;

        /// <summary>
        /// Tablica Zaznaczenia powiazane z drzewem
        /// </summary>
        public IList<object> m_Zaznaczenia;

        /// <summary>
        /// Konstruktor dla wybranego widoku
        /// </summary>
        /// <param name="view">widok</param>
        public PivotPresenter(IPivotView view)
            : base(view)
        {
        }

        /// <summary>
        /// Właściwość odpowiadająca za przekazaną analize
        /// </summary>
        public Analiza analiza
        {
            get { return m_analiza; }
            set { m_analiza = value; }
        }

        /// <summary>
        /// Właściwość odpowiadająca za przkazaną schema
        /// </summary>
        public string Schema
        {
            get { return m_schema; }
            set { m_schema = value; }
        }

        /// <summary>
        /// Właściwość odpowiadająca za przekazane zmienne dynamiczne
        /// </summary>
        public IDictionary<string, DynamicVariable> zmienneDynamiczne
        {
            // These setters are write-only. The values are read through the public fields
            // m_ZmienneDynamiczne and m_Zaznaczenia.
            set { m_ZmienneDynamiczne = value; }
        }
        /// <summary>
        /// Właściwość odpowiadająca za przekazane zaznaczenia
        /// </summary>
        public IList<object> zaznaczenia
        {
            set { m_Zaznaczenia = value; }
        }

        /// <summary>
        /// Metoda wykonywana podczas ładowania danych
        /// </summary>
        /// <returns>Zwraca dane</returns>
        public DataTable LoadData()
        {
            // analiza must be set before LoadData is called, or this line throws
            // NullReferenceException. The query text is passed to SqlUtils exactly as stored in
            // the analysis.
            DataTable dt = Context.Data.SqlUtils.GetSqlDataTable(analiza.Zapytanie, false);
            // Schema is only filled in as a side effect of LoadData, so read it after the data has
            // been loaded.
            Schema = analiza.DefinicjaPrezentacji;

            return dt;
        }
    }
}
