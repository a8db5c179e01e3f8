/*
 * Pairs the VatKP procedure id with a VaNListaDataProvider, built anew over Context.Data on each
 * CreateDataProviderCore call.
 */
using Optima.Common.DataAccess.Ksiegowosc;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.DataReaders.Ksiegowosc
{
    public class VaNListaDataReader : AdaptingDataReaderBase
    {
        public VaNListaDataReader(OptimaContext context) : base(context, ProcedureId.VatKP) //20100
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new VaNListaDataProvider(Context.Data);
        }
    }
}
