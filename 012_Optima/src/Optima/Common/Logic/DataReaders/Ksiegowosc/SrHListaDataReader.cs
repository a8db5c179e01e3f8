/*
 * Pairs the OperacjeNaLiczniku procedure id with an SrHListaDataProvider, built anew over
 * Context.Data on each CreateDataProviderCore call.
 */
using Optima.Common.DataAccess.SrodkiTrwale;
using Optima.Common.DataAccess;


namespace Optima.Common.Logic.DataReaders.Ksiegowosc
{
    public class SrHListaDataReader : AdaptingDataReaderBase
    {
        public SrHListaDataReader(OptimaContext context) : base(context, ProcedureId.OperacjeNaLiczniku) //20402
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new SrHListaDataProvider(Context.Data);
        }
    }
}
