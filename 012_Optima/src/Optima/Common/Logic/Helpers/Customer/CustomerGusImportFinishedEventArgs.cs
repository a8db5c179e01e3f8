/*
 * Passes the dynamic customer data from an import to ImportFinished subscribers, who read it
 * through KontrahentData.
 */
using CDNSad;
using System;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomerGusImportFinishedEventArgs : EventArgs
    {
        protected readonly dynamic kontrahentData;
        public CustomerGusImportFinishedEventArgs(dynamic kontrahentData)
        {
            this.kontrahentData = kontrahentData;
        }

        public dynamic KontrahentData { get { return kontrahentData; } }
    }
}
