/*
 * Lists catalogs from CDN.Katalogi with symbol, name and default flag, keyed on KTL_KtlId.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Logistyka
{
    public class CfgKatalogiWspListaDataProvider : ListDataProviderBase
    {
        public CfgKatalogiWspListaDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "KTL_KtlId";
            AddFields("KTL_Symbol", "KTL_Nazwa", "KTL_Domyslny");
          }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);
            // Keeps the default flag in every query, even when its column is hidden.
            fields.AddIfNotContains("KTL_Domyslny");
        }

      protected override string From
      {
        get { return "CDN.Katalogi A"; }
      }
    }
}
