/*
 * Lists analysis inserts from CDN.AnlWstawki, whose key is the pair AnW_Standardowa and AnW_ID.
 * ProcessRow stores that pair as a KluczPodstawowyAnaliz in an extra column, and GetRowKey returns
 * it. CreateKeyFilter rebuilds a condition on both columns from such a key, so the same key type
 * serves this list and the analysis list.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Common
{
    public class ListaWstawekAnalizDataProvider : ListDataProviderBase
    {
        private readonly string[] m_defaultSorting;

        public ListaWstawekAnalizDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            // Ordering by AnW_Standardowa first groups the rows by that value, then sorts by name
            // within each group.
            m_defaultSorting = new string[] { "AnW_Standardowa", "AnW_Nazwa" };

            KeyFields = new string[] { "AnW_Standardowa", "AnW_ID" };
            AddFields("AnW_Standardowa", "AnW_ID", "AnW_Nazwa", "AnW_Wersja");
            EnableRowProcessing = true;
        }

        protected override string From
        {
            get { return @"CDN.AnlWstawki A"; }
        }

        protected override string[] DefaultSorting { get { return m_defaultSorting; } }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            table.Columns.AddIfNotContains("KluczPodstawowyAnaliz", typeof(KluczPodstawowyAnaliz));
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);

            int standardowa = (byte)args.Row["AnW_Standardowa"];
            int id = (int)args.Row["AnW_ID"];

            // KluczPodstawowyAnaliz compares both values, so two rows with equal AnW_Standardowa
            // and AnW_ID give equal keys even though each row gets its own object.
            args.Row["KluczPodstawowyAnaliz"] = new KluczPodstawowyAnaliz(standardowa, id);
        }

        public override object GetRowKey(DataRow row)
        {
            return row["KluczPodstawowyAnaliz"];
        }

        protected override IFilterBuilder CreateKeyFilter(object value)
        {
            KluczPodstawowyAnaliz klucz = (KluczPodstawowyAnaliz)value;
            return DataContext.Where.Equals("AnW_Standardowa", klucz.Standardowa).And.Equals("AnW_ID", klucz.ID);
        }
    }
}
