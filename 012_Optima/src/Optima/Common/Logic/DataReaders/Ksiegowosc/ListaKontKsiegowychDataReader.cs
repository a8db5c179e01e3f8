/*
 * Pairs the KarKontaPlanuKont procedure id with a ListaKontDataProvider. The provider is built
 * from OptimaContext.Instance, not the context passed to the constructor, and is given
 * ConfigService.BiezacyOkresObrachunkowyID.
 */
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Ksiegowosc;

namespace Optima.Common.Logic.DataReaders.Ksiegowosc
{
    public class ListaKontKsiegowychDataReader : AdaptingDataReaderBase
    {
        public ListaKontKsiegowychDataReader(OptimaContext context) : base(context, Common.ProcedureId.KarKontaPlanuKont) // 26000
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new ListaKontDataProvider(OptimaContext.Instance.Data, OptimaContext.Instance.ConfigService.BiezacyOkresObrachunkowyID);
        }
    }
}
