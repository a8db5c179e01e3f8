/*
 * Lists rows of CDN.AnkWzorzecAnkietyNag with a computed WygenerowanoAnkiety yes/no column. The
 * CDN.AnkWzorzecAnkietyAnkietowani join, alias E, is added to FROM only when the mandatory or
 * dynamic filter mentions AnkWaA.
 */
using System.ComponentModel;
using System.Text;
using CDNBase;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Logistyka.Common;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka.Crm.Ankiety
{
    public class AnkWzorceAnkiet_ListaDataProvider : LogistykaListDataProviderBase
    {
        public AnkWzorceAnkiet_ListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "AnkWaN_AnkWaNId";
            AddFields(new[]{"AnkWaN_Kod", "AnkWaN_Nazwa", "AnkWaN_Opis", "AnkWaN_Nieaktywny"});
            AddExpression(GetWygenerowanoSqlQuery(), "WygenerowanoAnkiety");
        }

        /// <summary>
        /// Gives a public view of the FROM text, including the conditional join.
        /// </summary>
        public string FromSqlExpresion
        {
            get { return From; }
        }

        /// <summary>
        /// Callers can test an extra filter here. ListaFrom passes none, so only the mandatory and
        /// dynamic filters decide the join there.
        /// </summary>
        public bool NeedJoinAnkietowani(string filterExpression = "")
        {
            return FilterContains("AnkWaA", filterExpression);
        }

        protected override string From
        {
            get { return ListaFrom; }
        }

        [Localizable(false)]
        private string ListaFrom
        {
            get
            {
                var sb = new StringBuilder("CDN.AnkWzorzecAnkietyNag A");
                if (NeedJoinAnkietowani())
                {
                    sb.Append(" LEFT OUTER JOIN [CDN].[AnkWzorzecAnkietyAnkietowani] E ON E.AnkWaA_AnkWaNId = A.AnkWaN_AnkWaNId");
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The static and instance accessors return the same column the constructor sets as
        /// KeyField; the static one lets the key be read without an instance.
        /// </summary>
        public static string KeyFieldColumn
        {
            get { return "AnkWaN_AnkWaNId"; }
        }

        public override string KeyFieldColumnName
        {
            get { return "AnkWaN_AnkWaNId"; }
        }

        protected override string[] DefaultSorting
        {
            get { return new[]{"AnkWaN_Kod"}; }
        }

        protected override void UpdateRequiredFields(System.Collections.Generic.IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Makes the inactive flag required, so it is fetched even when its column is hidden.
            fields.AddIfNotContains("AnkWaN_Nieaktywny");
        }

        private string GetWygenerowanoSqlQuery()
        {
            // Correlated subquery on CDN.DokRelacje. It yields 1 when any row has DoR_ParentTyp
            // 714 and this row's id as parent, and 0 otherwise; ValueAsYesNo then renders that as
            // yes or no.
            return SqlExpressions.ValueAsYesNo(string.Format("(CASE WHEN (SELECT TOP 1 DoR_DokumentId FROM CDN.DokRelacje WHERE DoR_ParentTyp={0} AND DoR_ParentId = AnKWaN_AnkWanId) IS NULL THEN 0 ELSE 1 END)", 714)); 

        }
    }
}
