using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Logic.Helpers.Customer
{
    /// <summary>
    /// Splits the tax ids or account numbers of one check into the packages sent to the register, in their order.
    /// </summary>
    public static class CustomerRequestDataBatchSplitter
    {
        // The register's search takes at most 30 tax ids or account numbers a request.
        private const int BatchSize = 30;

        public static IEnumerable<List<T>> SplitToBatches<T>(List<T> items)
        {
            for (int i = 0; i < items.Count; i += BatchSize)
                yield return items.Skip(i).Take(BatchSize).ToList();
        }
    }
}
