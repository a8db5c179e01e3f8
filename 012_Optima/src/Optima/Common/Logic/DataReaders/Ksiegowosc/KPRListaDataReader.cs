/*
 * Pairs the KPRGridview procedure id with a KPRListaDataProvider, built anew over Context.Data on
 * each CreateDataProviderCore call.
 */
using Optima.Common.DataAccess.Ksiegowosc;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.DataReaders.Ksiegowosc
{
    public class KPRListaDataReader : AdaptingDataReaderBase
    {
        public KPRListaDataReader(OptimaContext context) : base(context, ProcedureId.KPRGridview) //20120
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new KPRListaDataProvider(Context.Data);
        }
    }
}
