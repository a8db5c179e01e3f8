/*
 * Lists CRM contacts once per attached attribute by left-joining DokAtrybuty and DefAtrybuty, with
 * DISTINCT queries. Contacts without attributes still appear once. Each loaded row gets a
 * composite key in the extra WithAttributeKey column: AddCustomColumns creates it, ProcessRow
 * fills it with the contact id and attribute row id, and CreateKeyFilter splits it back into two
 * conditions. Min, max, sum and average of AtrybutWartosc are computed from DaT_WartoscDecimal,
 * limited to Number-format attributes.
 */
using Optima.Common.DataAccess;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Optima.Common.DataAccess.Querying;
using Optima.Common.DataAccess.Helper;

namespace Optima.Common.DataAccess.Logistyka
{
    public class KontaktyCrmListaWgAtrybutowDataProvider : KontaktyCrmDataProviderBase
    {
        /// <summary>
        /// Names the column that ProcessRow fills with the composite key.
        /// </summary>
        public override string KeyFieldColumnName
        {
            get { return "WithAttributeKey"; }
        }

        public KontaktyCrmListaWgAtrybutowDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            // The order matters: index 0 is the contact id and index 1 is the attribute row id,
            // and ProcessRow and CreateKeyFilter both read them by position.
            KeyFields = new[] { "CrK_CrKId", "DaT_DaTId" };
            AddFields("DaT_DaTId", "DaT_Kod", "DaT_WartoscTxt");
            AddExpression("CRK_NumerPelny", "NumerPelny");
            AddExpression(SqlExpressions.SqlAtrybutWartosc(), "AtrybutWartosc");
            // Joining attribute tables can repeat rows, and DISTINCT collapses exact duplicates.
            DistinctQuery = true;
        }

        /// <summary>
        /// Ignores the field list and the filtered flag and always builds the same FROM with the
        /// filter expression. It reports that no inner query is used.
        /// </summary>
        protected override string GetFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression, out bool innerQueryUsed)
        {
            innerQueryUsed = false;
            return FromTablesExpression(filterExpression);
        }

        protected override string From
        {
            get
            {
                return FromTablesExpression();
            }
        }

        [System.ComponentModel.Localizable(false)]
        public string FromTablesExpression(string filterExpression = "")
        {
            log4net.LogManager.GetLogger(typeof(KontaktyCrmListaWgAtrybutowDataProvider)).DebugFormat("FromTablesExpression");
            // Resets the date columns to the plain variant first. The cycle branch below switches
            // them back when the join is added.
            AddTerminOdDoColumns(false);

            var from = new StringBuilder(" CDN.CRMKontakty A");
            from.Append(" LEFT OUTER JOIN CDN.PodmiotyView B ON B.Pod_PodmiotTyp=A.CrK_PodmiotTyp AND B.Pod_PodId=A.CrK_PodId");
            from.Append(" LEFT OUTER JOIN CDN.DokAtrybuty C ON C.DAt_CrKId=A.CrK_CrKId");
            from.Append(" LEFT OUTER JOIN CDN.DefAtrybuty D ON D.DeA_DeAId = C.DAt_DeAId");

            if (NeedJoinCrmUczestnicy(filterExpression))
            {
                from.Append(" LEFT OUTER JOIN CDN.CrmUczestnicy E ON E.CrU_CrKId = A.CrK_CrKId");
            }

            // An empty string is passed, so only the mandatory and dynamic filters decide. This
            // join takes all cycle rows of the contact.
            if (NeedJoinCrmKontaktyCykl(""))
            {
                AddTerminOdDoColumns(true);
                from.Append(" LEFT OUTER JOIN CDN.CrmKontaktyCykl F ON F.CrC_CrKId = A.CrK_CrKId");
            }

            return from.ToString();
        }

        /// <summary>
        /// Returns the TypAndId stored by ProcessRow, not a single id.
        /// </summary>
        public override object GetRowKey(DataRow row)
        {
            return row["WithAttributeKey"];
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // ProcessRow reads DaT_DaTId, so it must be loaded even when no visible column shows
            // it.
            fields.AddIfNotContains("DaT_DaTId");
        }

        protected override void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            base.AddCustomColumns(table, requiredFields, context);
            // The column is typed TypAndId so it can hold the composite key object.
            table.Columns.AddIfNotContains("WithAttributeKey", typeof(TypAndId));
        }

        protected override void ProcessRow(ProcessRowEventArgs args)
        {
            base.ProcessRow(args);
            // Read with GetIntOrDefault, so a contact whose left-joined attribute id is null gets
            // the default value in its key.
            var typNumer = args.Row.GetIntOrDefault(KeyFields[0]);
            var typAtrybut = args.Row.GetIntOrDefault(KeyFields[1]);
            args.Row["WithAttributeKey"] = new TypAndId(typNumer, typAtrybut);
        }

        protected override IFilterBuilder CreateKeyFilter(object value)
        {
            // Expects the TypAndId produced by ProcessRow. Any other value throws
            // InvalidCastException on the cast.
            var key = (TypAndId)value;
            // Splits the composite key back into the contact id and attribute id; an attribute id
            // of 0 (a contact without attributes) matches the NULL attribute row id.
            return DataContext.Where.Equals(KeyFields[0], key.Typ).And.Equals(KeyFields[1], key.Id > 0 ? (object)key.Id : null);
        }

        /// <summary>
        /// The group number 1 in these summary expressions is the one AppendSummaryFromGroupFilter
        /// checks. The summary therefore runs only over Number-format attributes and needs
        /// DeA_Format as a field.
        /// </summary>
        public override SummaryExpression GetCustomMinExpression(string fieldName)
        {
            if (fieldName == "AtrybutWartosc")
                return new SummaryExpression(1, "MIN(DaT_WartoscDecimal)", new string[] { "DaT_WartoscDecimal", "DeA_Format" });
            return base.GetCustomMinExpression(fieldName);
        }

        public override SummaryExpression GetCustomMaxExpression(string fieldName)
        {
            if (fieldName == "AtrybutWartosc")
                return new SummaryExpression(1, "MAX(DaT_WartoscDecimal)", new string[] { "DaT_WartoscDecimal", "DeA_Format" });
            return base.GetCustomMaxExpression(fieldName);
        }

        public override SummaryExpression GetCustomSumExpression(string fieldName)
        {
            if (fieldName == "AtrybutWartosc")
                return new SummaryExpression(1, "SUM(DaT_WartoscDecimal)", new string[] { "DaT_WartoscDecimal", "DeA_Format" });

            return base.GetCustomSumExpression(fieldName);
        }

        public override SummaryExpression GetCustomCountForAvgExpression(string fieldName)
        {
            // The average is built from the number-only rows, so COUNT(*) counts only
            // Number-format attribute rows.
            if (fieldName == "AtrybutWartosc")
                return new SummaryExpression(1, "COUNT(*)", new string[] { "DeA_Format" });

            return base.GetCustomCountForAvgExpression(fieldName);
        }

        protected override string AppendSummaryFromGroupFilter(int fromGroup, string filterExpression)
        {
            var ret = base.AppendSummaryFromGroupFilter(fromGroup, filterExpression);
            if (fromGroup == 1)
            {
                //Pobiertanie wartości atrybutu Number musi dostać dalej rekordy inne niż związane z Number (union)
                ret = DataContext.Where.Condition(ret).And.Equals("DeA_Format", (int)DefAtrybutFormat.Number).ToString();
            }

            return ret;
        }
    }
}
