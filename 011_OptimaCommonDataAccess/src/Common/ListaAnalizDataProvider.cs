/*
 * Lists analyses from CDN.Analizy, whose key is the pair Anl_Standardowa and Anl_ID. Row
 * processing packs that pair into a KluczPodstawowyAnaliz object held in an extra column, and
 * GetRowKey hands that object out as the row key. CreateKeyFilter turns such an object back into
 * an equality filter on both columns, so the key round-trips between grid rows and queries.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Common
{
    public class ListaAnalizDataProvider : ListDataProviderBase
    {
        private readonly string[] m_defaultSorting;

        public ListaAnalizDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            m_defaultSorting = new string[] { "Anl_Standardowa", "Anl_Nazwa" };

            KeyFields = new string[] { "Anl_Standardowa", "Anl_ID" };
            AddFields("Anl_Standardowa", "Anl_ID", "Anl_Nazwa", "Anl_Typ", "Anl_Wersja");
            EnableRowProcessing = true;
        }

        protected override string From
        {
            get { return @"CDN.Analizy A"; }
        }

        protected override string[] DefaultSorting { get { return m_defaultSorting; } }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            // The key column has to exist before ProcessRow writes into it.
            table.Columns.AddIfNotContains("KluczPodstawowyAnaliz", typeof(KluczPodstawowyAnaliz));
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            // Unboxing with (byte) only succeeds when the column arrives as a byte; any other
            // stored type throws InvalidCastException.
            int standardowa = (byte)args.Row["Anl_Standardowa"];
            int id = (int)args.Row["Anl_ID"];

            args.Row["KluczPodstawowyAnaliz"] = new KluczPodstawowyAnaliz(standardowa, id);
        }

        public override object GetRowKey(DataRow row)
        {
            return row["KluczPodstawowyAnaliz"];
        }

        protected override IFilterBuilder CreateKeyFilter(object value)
        {
            // A key value of any other type makes this cast throw.
            KluczPodstawowyAnaliz klucz = (KluczPodstawowyAnaliz)value;
            return DataContext.Where.Equals("Anl_Standardowa", klucz.Standardowa).And.Equals("Anl_ID", klucz.ID);
        }
    }
}
