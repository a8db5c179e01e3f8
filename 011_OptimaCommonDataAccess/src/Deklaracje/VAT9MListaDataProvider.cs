/*
 * Lists only VAT9M declarations by fixing the mandatory filter on DkN_TypDeklar to that enum's
 * integer. Columns and source come unchanged from the common declarations provider.
 */
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Deklaracje;
using Optima.Common.DataAccess;
using CDNDeklaracje;

namespace Optima.Common.DataAccess.Deklaracje
{
    public class VAT9MListaDataProvider : DeklaracjeCommonDataProvider
    {
        public VAT9MListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
        }

        protected override string MandatoryFilter
        {
            get 
            { 
                return string.Format("DkN_TypDeklar = {0}", (int)TypDeklarEnum.VAT9M); 
            }
        }
    }
}
