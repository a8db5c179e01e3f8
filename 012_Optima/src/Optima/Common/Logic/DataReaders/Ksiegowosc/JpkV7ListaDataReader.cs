/*
 * Pairs the JPKVersion7 procedure id with a JPKV7ListaDataProvider, built anew over Context.Data
 * on each CreateDataProviderCore call.
 */
using Optima.Common.DataAccess.Deklaracje;
using Optima.Common.DataAccess;

namespace Optima.Common.Logic.DataReaders.Ksiegowosc
{
    public class JpkV7ListaDataReader : AdaptingDataReaderBase
    {
        public JpkV7ListaDataReader(OptimaContext context) : base(context, ProcedureId.JPKVersion7) //30816
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            return new JPKV7ListaDataProvider(Context.Data);
        }
    }
}
