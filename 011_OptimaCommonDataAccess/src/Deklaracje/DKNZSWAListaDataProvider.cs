/*
 * Builds the list query for declaration headers from CDN.DeklNag, keyed by DKN_Dknid, computing
 * the status text, the year and a number/year identifier in SQL. Identyfikator is both an SQL
 * expression and a declared custom field. AddCustomColumns adds a string column under that name
 * only when it is requested and not already present. UpdateRequiredFields forces the identifier,
 * status, year and key header columns into every load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.Helpers;
 

namespace Optima.Common.DataAccess.Deklaracje
{
    public class DKNZSWAListaDataProvider : ListDataProviderBase
    {
        private readonly string _Identyfikator;
        private readonly string _sEkrStatus;
        private readonly string _lEkrRok;

        public DKNZSWAListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            _Identyfikator = "Identyfikator";
            _sEkrStatus = "sEkrStatus";
            _lEkrRok = "lEkrRok";
            this.KeyField = "DKN_Dknid";
            this.AddFields("DKN_TS_Zal", "DKN_Zablokowana", "DKN_Dekid", "DKN_Typdeklar", "DKN_RokMiesiac", "DKN_Data", "DKN_Numer", "DKN_Praid", "DKN_Parentid");
            // 0 gives 'obliczona', and any other value or NULL gives 'zamknięta'.
            this.AddExpression("CASE DKN_Zablokowana WHEN 0 THEN 'obliczona' ELSE 'zamknięta' END", _sEkrStatus);
            // Starting SUBSTRING at 0 with length 5 keeps four characters, so 202312 gives '2023'.
            this.AddExpression("SUBSTRING(CONVERT(VARCHAR, DKN_RokMiesiac), 0, 5)", _lEkrRok);
            // For number 3 and period 202312 this yields '3/2023'.
            this.AddExpression("CONVERT(VARCHAR, DKN_Numer) + '/' + SUBSTRING(CONVERT(VARCHAR, DKN_RokMiesiac), 0, 5)", _Identyfikator);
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

            // AddIfNotContains skips the column when one of that name already exists in the table.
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
            fields.AddIfNotContains(_sEkrStatus);
            fields.AddIfNotContains(_lEkrRok);

        }

    }
}
