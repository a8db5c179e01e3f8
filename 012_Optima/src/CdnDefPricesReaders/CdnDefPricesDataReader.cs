/*
 * Reads rows from CDN.DefCeny through DataReaderBase, adding no filter of its own and not using
 * the configuration database.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;

namespace CdnDefPricesReaders
{
    internal class CdnDefPricesDataReader : DataReaderBase
    {
        public CdnDefPricesDataReader(OptimaContext context) : base(context)
        {
        }

        protected override string From => "CDN.DefCeny";

        protected override string Filter => string.Empty;

        protected override bool UseConfigurationDatabase => false;
    }
}
