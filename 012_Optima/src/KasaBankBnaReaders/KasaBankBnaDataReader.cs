/*
 * Pairs the RachunkiBankoweGridView procedure id with a BNaListaDataProvider, creating a new
 * provider over Context.Data on every CreateDataProviderCore call.
 */
using Optima.Common;
using Optima.Common.DataAccess.KasaBank;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;

namespace KasaBankBnaReaders
{
    internal class KasaBankBnaDataReader : AdaptingDataReaderBase
    {
        public KasaBankBnaDataReader(OptimaContext context) : base(context, ProcedureId.RachunkiBankoweGridView) //23001
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new BNaListaDataProvider(Context.Data);
        }
    }
}
