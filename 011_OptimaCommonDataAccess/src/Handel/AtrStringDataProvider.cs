/*
 * Lists attribute rows from CDN.AtrybutyView keyed by ATR_AtrID. The three display columns
 * registered in the constructor are also put into the required-field list, so they stay in the
 * query even when a caller's own field list leaves them out.
 */
using Optima.Common.Helpers;
using System.Collections.Generic;
namespace Optima.Common.DataAccess.Handel
{
    public class AtrStringDataProvider : ListDataProviderBase
    {
        public AtrStringDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "ATR_AtrID";
            AddFields("ATR_Kod",
                  "ATR_WartoscTXT",
                  "ATR_CzyKod");
        }

        protected override void UpdateRequiredFields(IList<string> fields)
        {
            base.UpdateRequiredFields(fields);

            fields.AddIfNotContains("ATR_Kod");
            fields.AddIfNotContains("ATR_WartoscTXT");
            fields.AddIfNotContains("ATR_CzyKod");
        }

        protected override string From =>
            $@"CDN.AtrybutyView A";

    }
}
