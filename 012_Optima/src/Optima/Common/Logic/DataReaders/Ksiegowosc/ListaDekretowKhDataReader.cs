/*
 * Pairs the ListaDokumentowKsiegowychKH procedure id with a DeNListaDataProvider. The provider is
 * built from OptimaContext.Instance rather than the constructor's context, using
 * ConfigService.BiezacyOkresObrachunkowyID and false as its last argument.
 */
using Optima.Common.DataAccess.Ksiegowosc;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.DataReaders.Ksiegowosc
{
    public class ListaDekretowKhDataReader : AdaptingDataReaderBase
    {
        public ListaDekretowKhDataReader(OptimaContext context) : base(context, ProcedureId.ListaDokumentowKsiegowychKH) //26001
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new DeNListaDataProvider(OptimaContext.Instance.Data, OptimaContext.Instance.ConfigService.BiezacyOkresObrachunkowyID, false);
        }
    }
}
