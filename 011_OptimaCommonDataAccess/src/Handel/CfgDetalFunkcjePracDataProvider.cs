/*
 * Defines a list over CDN.DetalFunkcjePrac keyed by DFP_DfpId that shows only DFP_Kod, passing
 * true as the base constructor's second argument.
 */
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Handel
{
    public class CfgDetalFunkcjePracDataProvider : ListDataProviderBase
    {
        public CfgDetalFunkcjePracDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "DFP_DfpId";
            AddFields("DFP_Kod");
        }

        protected override string From =>
            @"CDN.DetalFunkcjePrac A";
    }
}
