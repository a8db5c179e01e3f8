/*
 * Lists documents from an SQL query passed in through FromPresenter and wrapped as derived table
 * A. It adds display columns computed from the query's amounts, numbers and due dates. The Pod*
 * setters write fixed values as constant columns, so every row carries the same subject data. Rows
 * are keyed by a TypAndId built in ProcessRow from DokTyp and DokID. GetRowKey returns that
 * TypAndId, and CreateKeyFilter turns it back into a filter on both columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.KasaBank
{
    public class RozLista1DataProvider : ListDataProviderBase
    {
        private string _query;

        public RozLista1DataProvider(IDataContext dataContext) : base(dataContext)
        {

			// Today's date is embedded as a literal, so PoTerminie is measured against the date on
			// which the provider was constructed.
			var today = Context.OptimaAccess.GlobalVariables.Today;

            KeyFields = new[] { "DokTyp", "DokID" };
            AddFields("NumerPelny", "NumerObcy", "Opis", "DataDok", "Data", "Termin", "Zobowiazanie", "Naleznosc",
                      "KwotaRoz", "Stan", "KwotaOds", "OS", "Waluta");

            // NumerDok falls back in order: a non-empty NumerObcy, then a non-empty NumerPelny,
            // then Opis.
            AddExpression("case when NumerObcy is not null and NumerObcy <>'' then NumerObcy else case when NumerPelny is not null and NumerPelny <>'' then NumerPelny else Opis end end", "NumerDok");
            // PoTerminie is filled only for DokTyp 1. It counts the days from the working day
            // after Termin up to today and keeps the value only if it is positive. For example, if
            // that working day was three days ago the result is 3; if it has not yet passed the
            // result is NULL.
            AddExpression("case when DokTyp = 1 and datediff(d, cdn.fn_GetWorkingDayAfter(Termin),  " + today.ToSql(DataContext.ServerType) + ") > 0 then datediff(d, cdn.fn_GetWorkingDayAfter(Termin),  " + today.ToSql(DataContext.ServerType) + ")" +
                          " else null end", "PoTerminie");
            AddExpression("case when Naleznosc <> 0 then Naleznosc else Zobowiazanie end", "KwotaDok");
            // The open amount is NULL when that side is 0 or fully settled. For example,
            // Zobowiazanie 100 with KwotaRoz 40 gives KwotaZob 60.
            AddExpression("case when Zobowiazanie = 0 or Zobowiazanie = KwotaRoz then null else Zobowiazanie - KwotaRoz end", "KwotaZob");
            AddExpression("case when Naleznosc = 0 or Naleznosc = KwotaRoz then null else Naleznosc - KwotaRoz end", "KwotaNal");

            // These defaults register the four Pod* columns so they exist even if the setters are
            // never called. A later assignment calls AddExpression again with the same alias.
            PodTyp = 0;
            PodID = 0;
            PodGlID = 0;
            PodAkronim = string.Empty;

            // Row processing is switched on, and the ProcessRow override below relies on it to
            // fill TypAndId.
            EnableRowProcessing = true;
        }

        public string FromPresenter
        {
            // Must be assigned before loading, because From embeds this text unchanged as a
            // subquery.
            set { _query = value; }
        }

        public int PodTyp
        {
            set { AddExpression(value.ToString(), "PodTyp"); }
        }

        public int PodID
        {
            set { AddExpression(value.ToString(), "PodID"); }
        }

        public int PodGlID
        {
            set { AddExpression(value.ToString(), "PodGlID"); }
        }

        public string PodAkronim
        {
            // The acronym passes through the data context's FieldValueConverter before it is
            // embedded, whereas the integer setters use plain ToString.
            set { AddExpression(Convert.ToString(dataContext.FieldValueConverter.ConvertValue(value, false)), "PodAkronim"); }
        }
        
        public ProcessRowDelegate ProcessRowDelegateProp { private get; set; }

        protected override string From
        {
            get { return string.Format("({0}) as A", _query); }
        }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            // TypAndId is always added. KwotaOds is added as a double column only when it is
            // requested.
            table.Columns.AddIfNotContains("TypAndId", typeof(TypAndId));
            if (requiredFields.Contains("KwotaOds"))
            {
                table.Columns.AddIfNotContains("KwotaOds", typeof(double));
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("DokTyp");
            fields.AddIfNotContains("DokID");
            fields.AddIfNotContains("PodTyp");
            fields.AddIfNotContains("PodID");
            fields.AddIfNotContains("PodGlID");
            fields.AddIfNotContains("PodAkronim");
            fields.AddIfNotContains("Zobowiazanie");
            fields.AddIfNotContains("Naleznosc");
            fields.AddIfNotContains("Termin");
            fields.AddIfNotContains("OS"); 
            fields.AddIfNotContains("NumerPelny");
            fields.AddIfNotContains("NumerDok");
            fields.AddIfNotContains("Data");
            fields.AddIfNotContains("Termin");
            fields.AddIfNotContains("PoTerminie");
            fields.AddIfNotContains("KwotaZob");
            fields.AddIfNotContains("KwotaNal");
            fields.AddIfNotContains("KwotaDok");
            fields.AddIfNotContains("KwotaRoz");
            fields.AddIfNotContains("Stan");
            fields.AddIfNotContains("KwotaOds");
            fields.AddIfNotContains("Opis");
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            // Both unboxing casts need DokTyp and DokID to hold non-null ints.
            // UpdateRequiredFields makes sure both columns are loaded.
            var dokTyp = (int) args.Row["DokTyp"];
            var dokId = (int) args.Row["DokID"];
            args.Row["TypAndId"] = new TypAndId(dokTyp, dokId);
        }

        public override object GetRowKey(DataRow row)
        {
            return row["TypAndId"];
        }

        protected override IFilterBuilder CreateKeyFilter(object value)
        {
            // The value must be a TypAndId, such as one returned by GetRowKey; any other type
            // fails the cast.
            var typAndId = (TypAndId) value;
            return DataContext.Where.Equals("DokID", typAndId.Id).And.Equals("DokTyp", typAndId.Typ);
        }

        public delegate void ProcessRowDelegate(DataRow row);
    }
}
