/*
 * Builds the list query for declaration headers from CDN.DeklNag, keyed by DKN_Dknid, with raw
 * columns plus SQL-computed status text, year and a number/year identifier. The constructor
 * registers the fields and expressions. AddCustomColumns adds a string Identyfikator column to the
 * loaded table when a caller asks for it. UpdateRequiredFields forces the columns that must load
 * whatever the caller selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class DKNIWAListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Column aliases are kept in fields so the constructor, AddCustomColumns and
        /// UpdateRequiredFields all use the same names.
        /// </summary>
        private readonly string _Identyfikator;
        private readonly string _IdentyfikatorRaw;
        private readonly string _sEkrStatus;
        private readonly string _lEkrRok;

        public DKNIWAListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            _IdentyfikatorRaw = "IdentyfikatorRaw";
            _Identyfikator = "Identyfikator";
            _sEkrStatus = "sEkrStatus";
            _lEkrRok = "lEkrRok";
            this.KeyField = "DKN_Dknid";
            this.AddFields("DKN_TS_Zal", "DKN_Zablokowana", "DKN_Dekid", "DKN_Typdeklar", "DKN_RokMiesiac", "DKN_Data", "DKN_Numer", "DKN_Praid", "DKN_Parentid");
            // Zero maps to 'obliczona'. Any other value maps to 'zamknięta', and so does NULL,
            // since it does not match WHEN 0.
            this.AddExpression("CASE DKN_Zablokowana WHEN 0 THEN 'obliczona' ELSE 'zamknięta' END", _sEkrStatus);
            // SUBSTRING from position 0 with length 5 yields only the first four characters, so
            // 202403 gives '2024'.
            this.AddExpression("SUBSTRING(CONVERT(VARCHAR, DKN_RokMiesiac), 0, 5)", _lEkrRok);
            // For DKN_Numer 7 and DKN_RokMiesiac 202403 this yields '7/2024'.
            this.AddExpression("CONVERT(VARCHAR, DKN_Numer) + '/' + SUBSTRING(CONVERT(VARCHAR, DKN_RokMiesiac), 0, 5)", _IdentyfikatorRaw);
            this.EnableRowProcessing = true;

            // do RowProcessing
            this.DeclareCustomFields(_Identyfikator);
        }

        protected override string From
        {
            get { return "CDN.DeklNag A"; }
        }

        #region RowProcessing

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            // The column is added only on request, and AddIfNotContains leaves an existing column
            // of that name in place.
            if (requiredFields.Contains(_Identyfikator))
                table.Columns.AddIfNotContains(_Identyfikator, typeof(string));
        }

        #endregion RowProcessing

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("DKN_Zablokowana");
            fields.AddIfNotContains("DKN_PraId");
            fields.AddIfNotContains("DKN_Rokmiesiac");
            fields.AddIfNotContains("DKN_Numer");
            fields.AddIfNotContains("DKN_TS_Zal");
            fields.AddIfNotContains(_Identyfikator);
            fields.AddIfNotContains(_IdentyfikatorRaw);
            fields.AddIfNotContains(_sEkrStatus);
            fields.AddIfNotContains(_lEkrRok);

        }

    }
}
