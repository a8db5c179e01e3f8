/*
 * Try pattern: returns a bool and, through two out parameters, a document to check or a skip
 * message.
 */
using Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Model;
using Optima.Common.Logic.Log;

namespace Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Abstractions
{
    public interface IKbDocumentsAccountNumbersCheckStrategy
    {
        /// <summary>
        /// Both out parameters must be assigned on every return path.
        /// </summary>
        bool TryBuildDocumentToCheck(int docId, ILog log, out KbDocumentWithAccountNumberToCheck doc, out string skipMessage);
    }
}
