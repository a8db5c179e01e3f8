/*
 * Pairs the KarEDN procedure id with an EDNListaDataProvider, built anew over Context.Data on each
 * CreateDataProviderCore call.
 */
using Optima.Common.DataAccess.Ksiegowosc;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.DataReaders.Ksiegowosc
{
    public  class EDNListaDataReader : AdaptingDataReaderBase
    {
        public EDNListaDataReader(OptimaContext context) : base(context, ProcedureId.KarEDN) //20115
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new EDNListaDataProvider(Context.Data);
        }
    }
}
