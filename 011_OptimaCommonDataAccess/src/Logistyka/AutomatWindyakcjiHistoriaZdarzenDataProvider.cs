/*
 * Lists log entries from CDN.WindykacjaLog, each joined to its party in the party view and shown
 * with the party's code, full name, a payment number, and readable action and invocation texts.
 * AutomatWindykacjiLogNames builds every log column name from the prefix WiL. The provider uses it
 * both for the columns it selects and for the columns it forces into each query. The SQL
 * expressions refer to WiL_ and Pod_ columns directly, so they only work with the From join below.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Optima.Common.DataAccess.Common;
using Optima.Common.DataAccess.Helper;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    public class AutomatWindykacjiHistoriaZdarzenDataProvider : ListDataProviderBase
    {
        /// <summary>
        /// Supplies the WiL-prefixed column names; it is created once in the constructor and read
        /// again by UpdateRequiredFields.
        /// </summary>
        private readonly AutomatWindykacjiLogNames _logTables;

        public AutomatWindykacjiHistoriaZdarzenDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            _logTables = new AutomatWindykacjiLogNames();

            KeyField = "WiL_WiLId";

            AddFields(_logTables.SelectListFields);
            AddExpression("Pod_Kod", "PodmiotAkronim");
            AddExpression("Pod_Nazwa1 + SPACE(1) + Pod_Nazwa2 + SPACE(1) + Pod_Nazwa3", "PodmiotNazwa");
            // Shows the payment's full number, or its foreign number when the full number is an
            // empty string; the correlated subquery runs for each row and yields NULL when
            // WiL_PlatnoscId matches no row.
            AddExpression("(SELECT CASE BzD_NumerPelny WHEN '' THEN BZd_NumerObcy ELSE BZd_NumerPelny END FROM CDN.BnkZdarzenia WHERE BzD_BzDId = WiL_PlatnoscId)", "Platnosc");
            AddExpression(LogistykaOpisy.AkcjaWindykacji(_logTables.Action), "Akcja");
            AddExpression(LogistykaOpisy.WywolanieWindykacji(), "Wywolanie");
        }

        protected override string From
        {
            // An inner join on both party type and id, so a log entry whose party has no row in
            // the view is left out of the list.
            get { return "CDN.WindykacjaLog A JOIN CDN.PodmiotyView P ON WiL_PodmiotTyp=P.Pod_PodmiotTYp AND WiL_PodmiotId = P.Pod_PodID"; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Forces the document, party, action and payment columns into every query, whatever
            // columns are visible; AddIfNotContains keeps each one from being added twice.
            fields.AddIfNotContains(_logTables.DocNumber);
            fields.AddIfNotContains(_logTables.DocType);
            fields.AddIfNotContains(_logTables.DocId);
            fields.AddIfNotContains(_logTables.PodType);
            fields.AddIfNotContains(_logTables.PodId);
            fields.AddIfNotContains(_logTables.Action);
            fields.AddIfNotContains(_logTables.PlatnoscId);
        }

        protected override string[] DefaultSorting
        {
            get { return new[] { "WiL_WiLId" }; }
        }
    }

    #region Opis pól w logu

    [Localizable(false)]
    public class AutomatWindykacjiLogNames
    {
        public string TableName;
        public string Prefix;

        public string KeyId
        {
            // The key column name repeats the prefix: with Prefix WiL it gives WiL_WiLId.
            get { return Prefix + "_" + Prefix + "Id"; }
        }

        public string Date
        {
            get { return Prefix + "_Data"; }
        }

        public string PodType
        {
            get { return Prefix + "_PodmiotTyp"; }
        }

        public string PodId
        {
            get { return Prefix + "_PodmiotId"; }
        }

        public string DocGUID
        {
            get { return Prefix + "_DokumentGUID"; }
        }

        public string DocId
        {
            get { return Prefix + "_DokumentId"; }
        }

        public string DocType
        {
            get { return Prefix + "_DokumentTyp"; }
        }

        public string Description
        {
            get { return Prefix + "_Opis"; }
        }

        public string DocNumber
        {
            get { return Prefix + "_NumerDok"; }
        }

        public string Action
        {
            get { return Prefix + "_Akcja"; }
        }

        public string ErrorFlag
        {
            get { return Prefix + "_Blad"; }
        }

        public string PlatnoscId
        {
            get { return Prefix + "_PlatnoscId"; }
        }

        public string[] SelectListFields
        {
            // Returns a new array of eleven prefixed columns on each call; the key column is left
            // out, and the provider supplies it through KeyField.
            get { return new[] { Date, Action, Description, DocNumber, DocType, DocId, DocGUID, PodType, PodId, ErrorFlag, PlatnoscId }; }
        }

        public string QueryForGetColumnValue(string columnName, int id)
        {
            // Built by formatting alone: QueryForGetColumnValue("WiL_Opis", 10) gives select
            // WiL_Opis from CDN.AutomatWindykacjiLog where WiL_WiLId=10.
            return string.Format("select {0} from {1} where {2}={3}", columnName, TableName, KeyId, id);
        }
    
        /// <summary>
        /// Every derived name depends on these two public, writable fields, so changing Prefix
        /// later changes all the properties above.
        /// </summary>
        public AutomatWindykacjiLogNames()
        {
            TableName = "CDN.AutomatWindykacjiLog";
            Prefix = "WiL";
        }
    }

    #endregion
}
