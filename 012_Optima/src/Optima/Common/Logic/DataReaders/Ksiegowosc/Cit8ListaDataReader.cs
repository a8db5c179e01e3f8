/*
 * Pairs the WydawnictwoDeklaracjeRKUP procedure id with a CIT2ListaDataProvider, built anew over
 * Context.Data on each CreateDataProviderCore call.
 */
using Optima.Common.DataAccess.Deklaracje;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.DataReaders.Ksiegowosc
{
    public  class Cit8ListaDataReader : AdaptingDataReaderBase
    {
        public Cit8ListaDataReader(OptimaContext context) : base(context, ProcedureId.WydawnictwoDeklaracjeRKUP) //26021
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new CIT2ListaDataProvider(Context.Data);
        }
    }
}
