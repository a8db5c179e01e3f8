/*
 * Reads rows from CDN.FormyPlatnosci through DataReaderBase, supplying an empty filter and keeping
 * the read off the configuration database.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.DataReaders;

namespace CdnPaymentFormReaders
{
    internal class CdnPaymentFormDataReader : DataReaderBase
    {
        public CdnPaymentFormDataReader(OptimaContext context) : base(context)
        {
        }

        protected override string From => "CDN.FormyPlatnosci";

        protected override string Filter => string.Empty;

        protected override bool UseConfigurationDatabase => false;
    }
}
