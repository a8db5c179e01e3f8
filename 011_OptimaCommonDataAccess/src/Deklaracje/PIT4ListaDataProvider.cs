
/*
 * Lists declarations from CDN.DeklNag, aliased A, and supplies only the FROM clause. Columns and
 * filtering are left to DeklaracjeCommonDataProvider.
 */
namespace Optima.Common.DataAccess.Deklaracje
{
    public class PIT4ListaDataProvider : DeklaracjeCommonDataProvider
    {
        public PIT4ListaDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
        }

        protected override string From
        {
            get
            {
                return "CDN.DeklNag A";
            }
        }
    }
}
