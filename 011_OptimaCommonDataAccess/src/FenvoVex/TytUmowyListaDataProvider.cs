/*
 * Lists TUM_Nazwa from CDN.TytUmowy, keyed by TUM_TumId, with no filter, custom columns or row
 * processing.
 */
using CDNHeal;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using Optima.Common.DataAccess;

namespace Optima.Common.DataAccess.FenvoVex
{
    public class TytUmowyListaDataProvider : ListDataProviderBase
    {
        public TytUmowyListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            using (Tracer tracer = new Tracer())
            {
                KeyField = "TUM_TumId";
                AddFields(new string[] { "TUM_Nazwa" });
            }
        }
        protected override string From
        {
            get { return "CDN.TytUmowy A"; }
        }

    }
}
