/*
 * Reorders a currency lookup's data table so that the system currency and the most recently used
 * values come first, and tells the view which values to show in bold. CreateDataSource takes the
 * table from the base presenter and passes it to PrepareDataSource only when the first column is a
 * string column named ViewValue. Any other source is returned unchanged and the bold list is
 * cleared. MRU values take part only if SetMruItems was called before the data source is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.Helpers;
using Optima.Common.View.Lookups;

namespace Optima.Common.View.Presenters.Lookups
{
    public class LookupKolejkaSQLWalutyPresenter : LookupKolejkaSQLPresenter
    {
        private readonly ILookupKolejkaSQLWalutyView _view;
        /// <summary>
        /// Stays null until SetMruItems is called; while it is null, only the system currency can
        /// be bolded.
        /// </summary>
        IList<string> _mruItems;

        public LookupKolejkaSQLWalutyPresenter(ILookupKolejkaSQLWalutyView view)
            : base(view)
        {
            _view = view;
        }

        public void SetMruItems(IList<string> items)
        {
            _mruItems = items;
        }

        protected override object CreateDataSource()
        {
            var sourceDataSource = base.CreateDataSource();

            //podmieniamy tylko dla opcji sortowania "Usuwanie z listy wybierania" (ViewValue)
            var sourceAsTable = sourceDataSource as DataTable;
            if (sourceAsTable != null 
                && sourceAsTable.Columns.Count >= 1 
                && sourceAsTable.Columns[0].ColumnName == "ViewValue" //kolumna ViewValue jest pierwszą kolumną ze względu na odpowiednie sortowanie w procedurze ewh_LookupSQLViewValue.sql - nie zmieniać !!!
                && sourceAsTable.Columns[0].DataType == typeof(string))
            {

                return PrepareDataSource(sourceAsTable);
            }

            _view.SetBoldItems(null);
            return sourceDataSource;
        }

        private DataTable PrepareDataSource(DataTable source)
        {
            // Clone copies the schema without any rows, so rows are appended below in the new
            // order.
            var sortedTable = source.Clone();
            var boldItems = new List<string>();

            //add default currency
            var defaultCurrency = Optima.Common.Logic.OptimaContext.Instance.OptimaAccess.SystemCurrencySymbol;

            var defaultCurrencyRow = source.Rows.Find((DataRow row) => (string)row[0] == defaultCurrency);
            if (defaultCurrencyRow != null)
            {
                boldItems.Add(defaultCurrency);
            }

            //add MRU
            if (_mruItems != null)
            {
                foreach (var value in _mruItems)
                {
                    // Caps the bold list at five entries, the default currency included. Example:
                    // with PLN present in the table and MRU EUR, PLN, USD, the bold list is PLN,
                    // EUR, USD.
                    if (boldItems.Count < 5 && value != defaultCurrency)
                    {
                        boldItems.Add(value);
                    }
                }
            }

            //dodajemy wiersze podświetlone, w odpowiedniej kolejności
            foreach (var boldItem in boldItems)
            {
                var row = source.Rows.Find((DataRow candidate) => (string)candidate[0] == boldItem);

                if (row != null)
                {
                    sortedTable.Rows.Add(row.ItemArray);
                }
            }

            //dodajemy resztę wierszy, w odpowiedniej kolejnośći
            foreach (DataRow row in source.Rows)
            {
                // A row whose first-column value is already in sortedTable is skipped, so the
                // bolded rows are not added twice.
                var sortedRow = sortedTable.Rows.Find((DataRow candidate) => (string)candidate[0] == (string)row[0]);
                if (sortedRow == null)
                {
                    sortedTable.Rows.Add(row.ItemArray);
                }
            }

            //update view
            _view.SetBoldItems(boldItems);

            return sortedTable;
        }
    }
}
