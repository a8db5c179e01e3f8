/*
 * Pairs the ZleceniaListaGridview procedure id with a ZleceniaListaDataProvider, creating a new
 * provider over Context.Data on every CreateDataProviderCore call.
 */
using Optima.Common.DataAccess.Logistyka;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.DataReaders.Logistyka
{
    public class ZleceniaListaDataReader : AdaptingDataReaderBase
    {
        public ZleceniaListaDataReader(OptimaContext context) : base(context, ProcedureId.ZleceniaListaGridview) //25097
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new ZleceniaListaDataProvider(Context.Data);
        }
    }
}
