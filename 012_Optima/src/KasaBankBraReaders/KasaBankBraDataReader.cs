/*
 * Pairs the BankoweZamowieniaDokGridView procedure id with a BRaListaDataProvider, creating a new
 * provider over Context.Data on every CreateDataProviderCore call.
 */
using Optima.Common;
using Optima.Common.DataAccess.KasaBank;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;

namespace KasaBankBraReaders
{
    internal class KasaBankBraDataReader : AdaptingDataReaderBase
    {
        public KasaBankBraDataReader(OptimaContext context) : base(context, ProcedureId.BankoweZamowieniaDokGridView) //23003
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new BRaListaDataProvider(Context.Data);
        }
    }
}
