/*
 * Lists rows of CDN.SerieKalNag keyed by SLN_Slnid with only the name column, and uses the base
 * defaults for filtering and sorting.
 */
namespace Optima.Common.DataAccess.FenvoVex
{
    public class FirCfgSerieKalListaDataProvider : ListDataProviderBase
    {
        public FirCfgSerieKalListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            KeyField = "SLN_Slnid";
            AddFields(new string[]{"SLN_Nazwa"});
        }

        protected override string From
        {
            get { return "CDN.SerieKalNag A"; }
        }
    }
}
