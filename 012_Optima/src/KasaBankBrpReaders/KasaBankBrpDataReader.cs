/*
 * Pairs the BankoweZamowieniaPlatnosciGridView procedure id with a BRpListaDataProvider, which is
 * built fresh over Context.Data on every CreateDataProviderCore call, with no extra filter added.
 */
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.KasaBank;
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;
using Optima.Common.Logic.Services;

namespace KasaBankBrpReaders
{
    internal class KasaBankBrpDataReader : AdaptingDataReaderBase
    {
        public KasaBankBrpDataReader(OptimaContext context) : base(context, ProcedureId.BankoweZamowieniaPlatnosciGridView) //23009
        {
        }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new BRpListaDataProvider(Context.Data);
        }
    }
}
