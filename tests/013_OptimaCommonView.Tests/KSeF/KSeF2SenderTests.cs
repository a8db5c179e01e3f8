using System.Collections.Generic;
using Optima.Common.Logic;
using Optima.Common.View;
using Xunit;

namespace OptimaCommonView.Tests.KSeF
{
    /// <summary>
    /// Sending a batch of invoices to KSeF (KSeF2Sender.SendBatchInvoices): when the check before sending left no
    /// invoice, the batch is an empty success and the KSeF services are not asked.
    /// </summary>
    public class KSeF2SenderTests
    {
        [Fact]
        public void EmptyBatchIsAnEmptySuccess()
        {
            var result = new KSeF2Sender(OptimaContext.Instance).SendBatchInvoices(new List<int>());

            Assert.True(result.IsSuccess);
            Assert.Empty(result.Messages);
        }
    }
}
