/*
 * Pairs the RecepcjonowanieTowaruListaGridview procedure id with a RecepListaDataProvider,
 * creating a new provider over Context.Data on every CreateDataProviderCore call.
 */
using Optima.Common.DataAccess.Slowniki;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.DataReaders.Slowniki
{
    public class RecepListaDataReader : AdaptingDataReaderBase
    {
        public RecepListaDataReader(OptimaContext context) : base(context, ProcedureId.RecepcjonowanieTowaruListaGridview) //29075
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new RecepListaDataProvider(Context.Data);
        }
    }
}
