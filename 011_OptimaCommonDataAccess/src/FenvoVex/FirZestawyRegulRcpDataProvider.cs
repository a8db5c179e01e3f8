/*
 * Lists rows of CDN.ZestawyRegul keyed by ZRG_Zrgid with only the name column.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
    public class FirZestawyRegulRcpDataProvider : ListDataProviderBase
    {
        public FirZestawyRegulRcpDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "ZRG_Zrgid";
            AddFields(new string[]{"ZRG_Nazwa"});
        }

        protected override string From
        {
            get { return "CDN.ZestawyRegul A"; }
        }

        protected override string MandatoryFilter
        {
            // Fixed SQL condition used as the mandatory filter. It keeps only rows with ZRG_ZrgId
            // above 1: id 1 is left out, while id 2 is listed.
            get { return "ZRG_ZrgId>1"; }
        }
    }
}
