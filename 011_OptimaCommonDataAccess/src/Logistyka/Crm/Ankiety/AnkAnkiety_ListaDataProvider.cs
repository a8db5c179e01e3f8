/*
 * Lists rows of CDN.AnkAnkietyNag with the subject code taken from CDN.PodmiotyView and a state
 * description. The FROM clause is rebuilt on each read. The CDN.AnkAnkietyAnkieterzy join is added
 * only when the mandatory or dynamic filter mentions AnkAaA, so lists without such a filter skip
 * that table.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using CDNBase;
using Optima.Common.DataAccess.Helper;
using Optima.Common.DataAccess.Logistyka.Common;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka.Crm.Ankiety
{
    public class AnkAnkiety_ListaDataProvider : LogistykaListDataProviderBase
    {
        public AnkAnkiety_ListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "AnkAnN_AnkAnNId";
            AddFields(new[]{"AnkAnN_NumerString", "AnkAnN_NumerNr", "AnkAnN_NumerPelny", "AnkAnN_DataDok", "AnkAnN_Stan", "AnkAnN_PrzyczynaOdrzucenia", "AnkAnN_PodmiotTyp", "AnkAnN_PodID", "AnkAnN_OsobaId", "AnkAnN_OsobaNazwisko", "AnkAnN_Ocena", "AnkAnN_Nazwa", "AnkAnN_Opis", "AnkAnN_AnkWaNId"});
            // The subject code comes from alias B, the PodmiotyView join built in ListaFrom.
            AddExpression("B.Pod_Kod", "KodKontrahenta");
            // The state description is an SQL expression over AnkAnN_Stan, built by StanAnkiety.
            AddExpression(GetOpisStanuSqlQuery(), "OpisStanu");
        }

        private string GetOpisStanuSqlQuery()
        {
            return StanAnkiety.StanAnkietySqlQuery("AnkAnN_Stan");

        }

        /// <summary>
        /// Exposes the protected FROM text, with its conditional join, to callers outside the
        /// class.
        /// </summary>
        public string FromSqlExpresion
        {
            get { return From; }
        }

        /// <summary>
        /// Callers can pass an extra filter to test. ListaFrom calls this with none, so only the
        /// mandatory and dynamic filters count there.
        /// </summary>
        public bool NeedJoinAnkieterzy(string filterExpression = "")
        {
            return FilterContains("AnkAaA", filterExpression);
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
                var sb = new StringBuilder("CDN.AnkAnkietyNag A");
                sb.Append(" LEFT OUTER JOIN CDN.PodmiotyView B ON B.Pod_PodmiotTyp=A.AnkAnN_PodmiotTyp AND B.Pod_PodId=A.AnkAnN_PodID");
                if (NeedJoinAnkieterzy())
                {
                    sb.Append(" LEFT OUTER JOIN [CDN].[AnkAnkietyAnkieterzy] C ON C.AnkAaA_AnkAnNId = A.AnkAnN_AnkAnNId");
                }
                return sb.ToString();
            }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // The state feeds the OpisStanu expression, and subject type and id feed the B join
            // condition, so these stay required even when their columns are hidden.
            fields.AddIfNotContains("AnkAnN_Stan");
            fields.AddIfNotContains("AnkAnN_AnkWaNId");
            fields.AddIfNotContains("AnkAnN_PodmiotTyp");
            fields.AddIfNotContains("AnkAnN_PodID");
        }

        protected override string[] DefaultSorting
        {
            // Sorts by the text part of the number first, then by its numeric part.
            get { return new[]{"AnkAnN_NumerString", "AnkAnN_NumerNr"}; }
        }
    }
}
