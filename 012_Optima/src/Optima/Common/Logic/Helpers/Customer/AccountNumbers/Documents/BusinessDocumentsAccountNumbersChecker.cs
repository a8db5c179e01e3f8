/*
 * Business document ids are turned into KB document ids by a caller-supplied function and passed
 * to a KbDocumentsAccountNumbersChecker, which is built once per instance with the same TStrategy.
 * An empty id list ends with false. A null or empty result from the function also ends with false,
 * after an info entry in the log. Otherwise the KB checker's result is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Abstractions;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Properties;

namespace Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents
{
    public class BusinessDocumentsAccountNumbersChecker<TStrategy> where TStrategy : IKbDocumentsAccountNumbersCheckStrategy
    {
        private readonly KbDocumentsAccountNumbersChecker<TStrategy> _kbChecker;

        public BusinessDocumentsAccountNumbersChecker(OptimaContext context)
        {
            _kbChecker = new KbDocumentsAccountNumbersChecker<TStrategy>(context);
        }

        public bool CheckAccountNumbers(List<int> businessDocIds,
            Func<List<int>, ILog, IReadOnlyCollection<int>> collectKbDocIds, ILog log)
        {
            if (businessDocIds?.Count == 0)
            {
                return false;
            }

            // The collector gets the same log as the rest of the check, and its result is copied
            // to a list for the KB checker.
            IReadOnlyCollection<int> kbDocIds = collectKbDocIds.Invoke(businessDocIds, log);
            if (kbDocIds == null || kbDocIds.Count == 0)
            {
                log?.Append(EventType.Info, CustomerResources.brakDokumentowSpelniajacychWarunkiWeryfikacjiNumerowRachunkow);
                return false;
            }

            return _kbChecker.CheckAccountNumbers(kbDocIds.ToList(), log);
        }
    }
}
