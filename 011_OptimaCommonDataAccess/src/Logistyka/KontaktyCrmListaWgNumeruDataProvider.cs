/*
 * Contact list provider that adds only the plain full number column and keeps the base FROM and
 * sorting.
 */
namespace Optima.Common.DataAccess.Logistyka
{
    public class KontaktyCrmListaWgNumeruDataProvider : KontaktyCrmDataProviderBase
    {
        public KontaktyCrmListaWgNumeruDataProvider(IDataContext dataContext)
            : base(dataContext)
        {
            AddExpression("CRK_NumerPelny", "NumerPelny");
        }
    }
}
