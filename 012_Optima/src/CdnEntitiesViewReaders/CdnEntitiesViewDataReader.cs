/*
 * Reads rows from CDN.PodmiotyView through DataReaderBase with an empty filter and with
 * UseConfigurationDatabase turned off for this source.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;

namespace CdnEntitiesViewReaders
{
    internal class CdnEntitiesViewDataReader : DataReaderBase
    {
        public CdnEntitiesViewDataReader(OptimaContext context) : base(context)
        {
        }

        protected override string From => "CDN.PodmiotyView";

        protected override string Filter => string.Empty;

        protected override bool UseConfigurationDatabase => false;
    }
}
