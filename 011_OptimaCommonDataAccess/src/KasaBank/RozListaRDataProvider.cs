/*
 * Lists settlement records from BRK_ columns over a row source that the caller supplies through
 * FromPresenter; From wraps it as the derived table A. Computed expressions add the effective
 * currency, an export status and a pre-decree marker. Several calculated columns are created on
 * the DataTable when requested, and UpdateRequiredFields forces a fixed set of fields into every
 * load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.KasaBank
{
    public class RozListaRDataProvider : ListDataProviderBase
    {
        private string m_fromPresenter;
        private readonly string[] m_defaultSorting;

        public RozListaRDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            // BRK_BRKID after the date orders records that share the same date.
            m_defaultSorting = new string[] { "BRK_DataDok", "BRK_BRKID" };

            KeyField = "BRK_BRKID";
            AddFields("BRK_LNumer", "BRK_PNumer", "BRK_DataDok", "BRK_Kwota", "BRK_Waluta", "BRK_Dek2ID", "BRK_LBRaID", "BRK_PBRaID"
                , "BRK_LPodTyp", "BRK_LPodID", "BRK_PPodTyp", "BRK_PPodID", "BRK_LDokTyp", "BRK_LDokID", "BRK_PDokTyp", "BRK_PDokID", "BRK_LWynagrodzenie", "BRK_PWynagrodzenie"
                , "BRK_PreDek2Id as BRK_PreDekId"
                // calculated fields
                , "DokumentRozliczany", "DokumentRozliczajacy", "DokumentRozliczanyPodTyp", "DokumentRozliczanyPodID", "KpN_DekID");
            // An empty BRK_Waluta is replaced by the system currency symbol, passed through ToSql;
            // a non-empty value is kept as it is.
            AddExpression("CASE WHEN BRK_Waluta<>'' THEN BRK_Waluta ELSE " + Context.OptimaAccess.SystemCurrencySymbol.ToSql() + " END", "Waluta");
            // 'E' marks records that have an export timestamp; all other records get an empty
            // status.
            AddExpression("CASE WHEN BRK_TS_Export Is Not Null THEN 'E' ELSE '' END", "Status");
            // 'Tak' appears only when a pre-decree id is set.
            AddExpression("CASE WHEN BRK_PreDek2Id IS NULL THEN '' ELSE 'Tak' END", "BRK_PRED");
        }

        /// <summary>
        /// Must be set before From is read, since its text is embedded as the subquery inside
        /// "(...) as A".
        /// </summary>
        public string FromPresenter { set { m_fromPresenter = value; } }

        protected override string From
        {
            get { return string.Format(@"({0}) as A", m_fromPresenter); }
        }

        protected override string[] DefaultSorting { get { return m_defaultSorting; } }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);

            // Each calculated column is added only when its field is requested and the column is
            // not already there, using the type given here.
            if (requiredFields.Contains("DokumentRozliczany")) table.Columns.AddIfNotContains("DokumentRozliczany", typeof(string));
            if (requiredFields.Contains("DokumentRozliczajacy")) table.Columns.AddIfNotContains("DokumentRozliczajacy", typeof(string));
            if (requiredFields.Contains("Waluta")) table.Columns.AddIfNotContains("Waluta", typeof(string));
            if (requiredFields.Contains("DokumentRozliczanyPodTyp")) table.Columns.AddIfNotContains("DokumentRozliczanyPodTyp", typeof(int));
            if (requiredFields.Contains("DokumentRozliczanyPodID")) table.Columns.AddIfNotContains("DokumentRozliczanyPodID", typeof(int));
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("BRK_Dek2ID");
            fields.AddIfNotContains("DokumentRozliczany");
            fields.AddIfNotContains("DokumentRozliczajacy");
            fields.AddIfNotContains("Waluta");
            fields.AddIfNotContains("KpN_DekID");
            fields.AddIfNotContains("DokumentRozliczanyPodTyp");
            fields.AddIfNotContains("DokumentRozliczanyPodID");
            // The aliased entry is the same string that the constructor passes to AddFields.
            fields.AddIfNotContains("BRK_PreDek2Id as BRK_PreDekId");
        }
    }
}
