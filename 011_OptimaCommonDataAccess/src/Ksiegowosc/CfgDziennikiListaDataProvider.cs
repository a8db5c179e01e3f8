/*
 * Configures a list over CDN.Dzienniki (alias A), keyed by DZI_Dziid. It shows the unprefixed
 * Symbol and Nazwa fields and has no filter override.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
    public class CfgDziennikiListaDataProvider : ListDataProviderBase
    {
        public CfgDziennikiListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            KeyField = "DZI_Dziid";
            AddFields("Symbol", "Nazwa");
        }

        protected override string From
        {
            get
            {
                return "CDN.Dzienniki A";
            }
        }
    }
}
