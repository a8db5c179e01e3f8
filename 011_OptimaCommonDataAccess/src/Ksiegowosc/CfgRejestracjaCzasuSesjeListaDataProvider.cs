/*
 * Lists CDN.RCSesje rows (alias A), keyed by RCS_RcsId. They are inner-joined to CDN.Bazy (alias
 * B) on the Bazy id so BAz_Nazwa can be shown. Sessions with no matching Bazy row are left out.
 */
namespace Optima.Common.DataAccess.Ksiegowosc
{
    public class CfgRejestracjaCzasuSesjeListaDataProvider : ListDataProviderBase
    {
        public CfgRejestracjaCzasuSesjeListaDataProvider(IDataContext dataContext)
            : base(dataContext, true)
        {
            KeyField = "RCS_RcsId";
            AddFields(
                "BAz_Nazwa",
                "RCS_TS_Start",
                "RCS_TS_Stop",
                "RCS_Reczna");
        }
        
        protected override string From
        {
            get
            {
                return "CDN.RCSesje A JOIN CDN.Bazy B ON A.RCS_BazId = B.Baz_BazId";
            }
        }

    }
}
