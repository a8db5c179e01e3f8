/*
 * Builds the fixed-assets list reader for its procedure id. Each CreateDataProviderCore call makes
 * a new SrTListaDataProvider over the context's data.
 */
using Optima.Common;
using Optima.Common.DataAccess.SrodkiTrwale;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;

namespace FixedAssetReaders
{
    internal class SrtFixedAssetsDataReader : AdaptingDataReaderBase
    {
        public SrtFixedAssetsDataReader(OptimaContext context) : base(context, ProcedureId.SrodkiTrwaleListaGridview) //20400
        { }

        protected override IAdaptableDataProvider CreateDataProviderCore()
        {
            // The same Today value is passed as both date arguments.
            var today = Context.OptimaAccess.GlobalVariables.Today;
            return new SrTListaDataProvider(Context.Data, today, today);
        }
    }
}
