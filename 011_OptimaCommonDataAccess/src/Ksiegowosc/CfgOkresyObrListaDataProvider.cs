/*
 * Configures a list over CDN.OkresyObrach (alias A), keyed by OOb_OObID. It lists OOB_Symbol,
 * OOB_DataOtw, OOB_Dlugosc and OOB_Opis, with no filter or required-field override.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
    public class CfgOkresyObrListaDataProvider : ListDataProviderBase
    {
        public CfgOkresyObrListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "OOb_OObID";
            AddFields(
                "OOB_Symbol",
                "OOB_DataOtw",
                "OOB_Dlugosc",
                "OOB_Opis");
        }

        protected override string From
        {
            get
            {
                return "CDN.OkresyObrach A";
            }
        }
    }
}
