/*
 * Lists rows of CDN.AnkSlownikPytan keyed by AnkSp_AnkSpId, with the group name taken from
 * CDN.AnkGrupyPytan through a left join. Rows with no matching group therefore keep a null
 * AnkGp_Nazwa.
 */
using System.Collections.Generic;
using Optima.Common.DataAccess.Helper;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka.Crm.Ankiety
{
    public class AnkSlownikPytanListaDataProvider : ListDataProviderBase
    {
        public AnkSlownikPytanListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "AnkSp_AnkSpId";
            AddFields(new[]{"AnkSp_Tresc", "AnkSp_Opis", "AnkSp_AnkGpId", "AnkSp_Waga", "AnkSp_OdpWymagana", "AnkSp_Nieaktywne", "AnkGp_Nazwa"});
            // Shows the required-answer flag as a yes/no value built by
            // SqlExpressions.ValueAsYesNo.
            AddExpression(SqlExpressions.ValueAsYesNo("AnkSp_OdpWymagana"), "OdpWymagana");
        }

        protected override string From
        {
            get { return "CDN.AnkSlownikPytan A LEFT OUTER JOIN CDN.AnkGrupyPytan B ON B.AnkGp_AnkGpId = A.AnkSp_AnkGpId "; }
        }

        protected override string[] DefaultSorting
        {
            // The default order is by key, so rows appear in id order unless another sorting is
            // chosen.
            get { return new[] { "AnkSp_AnkSpId" }; }
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            fields.AddIfNotContains("AnkSp_Nieaktywne");
        }
    }
}
