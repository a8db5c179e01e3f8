/*
 * Lists VIUDO declarations through the web declarations base provider, narrowed by the declaration
 * type set in the constructor.
 */
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Deklaracje;
using Optima.Common.DataAccess;
using CDNDeklaracje;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class VIUDOListaDataProvider : DeklaracjeWebCommonDataProvider
    {
        public VIUDOListaDataProvider(IDataContext dataContext) : base(dataContext)
        {
            this.TypDeklaracji = (int)TypDeklarEnum.VIUDO;
        }
    }
}
