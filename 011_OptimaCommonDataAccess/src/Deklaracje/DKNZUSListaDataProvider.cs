/*
 * Builds the ZUS declaration list from CDN.DeklNag, keyed by DKN_DknId and sorted newest period
 * first. The constructor registers header columns and SQL expressions that split DKN_RokMiesiac
 * into year and month, name the month, mark rows that have a DkN_PreDekId, and turn the
 * e-declaration status code into resource text. Identyfikator, IdentyfikatorRaw and Wlasciciel are
 * declared custom fields, and AddCustomColumns creates each as a string column only when it is
 * requested. UpdateRequiredFields keeps them, and the header columns, in every load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Optima.Common.Helpers;
 
using Optima.Common.ViewResources;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class DKNZUSListaDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Alias names are shared by the constructor, AddCustomColumns and UpdateRequiredFields, so
        /// editing one renames the column everywhere in this class.
        /// </summary>
        private readonly string _IdentyfikatorRaw;
        private readonly string _Wlasciciel;
        private readonly string _Identyfikator;
        private readonly string _sEkrStatus;
        private readonly string _lEkrRok;
        private readonly string _sEkrMiesiac;
        private readonly string _Miesiac;

        public DKNZUSListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            _IdentyfikatorRaw = "IdentyfikatorRaw";
            _Identyfikator = "Identyfikator";
            _Wlasciciel = "Wlasciciel";
            _sEkrStatus = "sEkrStatus";
            _lEkrRok = "lEkrRok";
            _sEkrMiesiac = "sEkrMiesiac";
            _Miesiac = "Miesiac";
            this.KeyField = "DKN_DknId";
            this.AddFields("DKN_Wersja", "DKN_TS_Zal", "DKN_Zablokowana", "DKN_Dekid", "DKN_PreDekId", "DKN_Typdeklar", "DKN_Rokmiesiac", "DKN_Data", "DKN_Numer", "DKN_PraId", "DKN_ParentId", "DKN_Kwota", "DkN_EDekl_Status");
            // Modulo 100 keeps the month and division by 100 keeps the year, so 202403 gives 3 and
            // 2024.
            this.AddExpression("DkN_RokMiesiac%100", _sEkrMiesiac);
            this.AddExpression("DKN_RokMiesiac/100", _lEkrRok);
            this.AddExpression("CASE DKN_Zablokowana WHEN 0 THEN 'obliczona' ELSE 'zamknięta' END", _sEkrStatus);
            // The month number is passed to the database function CDN.MonthName.
            this.AddExpression("CDN.MonthName(DkN_RokMiesiac%100)", _Miesiac);
            // Gives 'TAK' when DkN_PreDekId is set and an empty string when it is NULL.
            this.AddExpression("CASE WHEN DkN_PreDekId IS NULL THEN '' ELSE 'TAK' END", "DkN_PRED");
            AddStatusEDeklaracji();

            this.EnableRowProcessing = true;
            // These three names have no SQL expression, so their table columns come from
            // AddCustomColumns.
            this.DeclareCustomFields(_Identyfikator);
            this.DeclareCustomFields(_IdentyfikatorRaw);
            this.DeclareCustomFields(_Wlasciciel);
            this.Localizable = true;
        }


        #region RowProcessing

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            // Each custom column is added only when the caller requested it, and AddIfNotContains
            // skips a column that already exists.
            if (requiredFields.Contains(_IdentyfikatorRaw))
                table.Columns.AddIfNotContains(_IdentyfikatorRaw, typeof(string));


            if (requiredFields.Contains(_Wlasciciel))
                table.Columns.AddIfNotContains(_Wlasciciel, typeof(string));

            if (requiredFields.Contains(_Identyfikator))
                table.Columns.AddIfNotContains(_Identyfikator, typeof(string));
        }


        #endregion RowProcessing

        protected override string From
        {
            get { return "CDN.DeklNag A"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("DKN_Dekid");
            fields.AddIfNotContains("DKN_PreDekId");
            fields.AddIfNotContains("DKN_Zablokowana");
            fields.AddIfNotContains("DKN_PraId");
            fields.AddIfNotContains("DKN_Rokmiesiac");
            fields.AddIfNotContains("DKN_Numer");
            fields.AddIfNotContains(_sEkrStatus);
            fields.AddIfNotContains("DKN_TS_Zal");
            fields.AddIfNotContains(_Identyfikator);
            fields.AddIfNotContains(_IdentyfikatorRaw);
            fields.AddIfNotContains(_Wlasciciel);
            fields.AddIfNotContains(_Miesiac);
            fields.AddIfNotContains("DKN_Wersja");
            fields.AddIfNotContains("DKN_Kwota");
            fields.AddIfNotContains("DkN_EDekl_Status");                
        }

        /// <summary>
        /// Sorts by the period code descending, so 202403 comes before 202402, which comes before
        /// 202312.
        /// </summary>
        protected override string[] DefaultSorting
        {
            get
            {
                return new[] { "DKN_RokMiesiac DESC" };
            }
        }

        #region private utils
        /// <summary>
        /// Registers the StatusEDeklaracji column using the CASE text built by
        /// GetStatusEDeklaracjiExpression.
        /// </summary>
        private void AddStatusEDeklaracji()
        {
            this.AddExpression(GetStatusEDeklaracjiExpression(), "StatusEDeklaracji");
        }

        /// <summary>
        /// Formats a CASE whose branches are CommonResources strings. Codes 101, 102, 200 and 301
        /// each get their own text, and any other code, including NULL, falls to the last one.
        /// </summary>
        private string GetStatusEDeklaracjiExpression()
        {
            return String.Format(
               @"CASE DkN_EDekl_Status 
                                     WHEN 101 THEN '{0}'
                                     WHEN 102 THEN '{1}'
                                     WHEN 200 THEN '{2}'
                                     WHEN 301 THEN '{3}'
                                     ELSE '{4}' END "
               ,
               CommonResources.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Błąd_przetwarzania,
               CommonResources.DKNZUSListaDataProvider_AddStatusEDeklaracji_Wyslano_skierowano_do_kontroli,
               CommonResources.DKNZUSListaDataProvider_AddStatusEDeklaracji_Wyslano_odebrano_potwierdzenie,
               CommonResources.DKNZUSListaDataProvider_AddStatusEDeklaracji_Wyslano_nie_odebrano_potwierdzenia,
               CommonResources.DeklaracjeCommonDataProvider_AddStatusEDeklaracji_Nie_wysłano);
        }
        #endregion private utils
    }
}
