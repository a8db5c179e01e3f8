/*
 * Decides whether a failing task has hit a release condition's limit. IsTimeout takes the first
 * condition that matches the process module, the action code and a system error code carried by
 * the exception. It then checks that condition's limits. When a limit is reached, it prefixes the
 * task response's error message with a fixed text. Error codes are collected recursively from the
 * exception, its inner-exception chain and flattened aggregate members.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraNix.Service
{
    internal static class EvraNixSystemErrorTimeoutEvaluator
    {
        internal static bool IsTimeout(
            IEnumerable<EvraNixSystemErrorReleaseCondition> conditions,
            EvraNixProcessModule processModule,
            EvraNixTaskDetails taskDetails,
            EvraNixTaskResponse taskResponse,
            Exception exception,
            DateTime now)
        {
            if (taskDetails == null || conditions == null)
                return false;

            // First match wins, so the order of conditions matters; a condition with a blank
            // SystemErrorCode matches any exception, even null.
            var matchingCondition = conditions.FirstOrDefault(condition =>
                condition.ProcessModule == processModule &&
                condition.ActionCode == taskDetails.ProcessActionCode &&
                MatchesSystemErrorCode(condition.SystemErrorCode, exception));
            if (matchingCondition == null)
                return false;

            // Any one limit suffices and null limits are skipped, so a condition with all three
            // null never times out. Example: Timeout 10 min, ProcessDate 09:00, now 09:10 gives 10
            // min >= 10 min, true.
            var timeoutReached = (matchingCondition.Timeout != null && now - taskDetails.ProcessDate >= matchingCondition.Timeout.Value) ||
                                 (matchingCondition.MaxReleaseCount != null && taskDetails.ReleaseCount >= matchingCondition.MaxReleaseCount.Value) ||
                                 (matchingCondition.TimeoutFunction != null && matchingCondition.TimeoutFunction(exception));
            if (!timeoutReached)
                return false;

            // The message is only altered on the true path.
            SetTimeoutErrorMessage(taskResponse);
            return true;
        }

        internal static void SetTimeoutErrorMessage(EvraNixTaskResponse taskResponse)
        {
            if (taskResponse == null)
                return;

            taskResponse.ResponseErrorMessage = $"Zakończono ponawianie Taska z powodu warunku timeout.: {taskResponse.ResponseErrorMessage}";
        }

        private static bool MatchesSystemErrorCode(string requiredErrorCode, Exception exception)
        {
            // A blank required code acts as a wildcard.
            if (string.IsNullOrWhiteSpace(requiredErrorCode))
                return true;

            return GetSystemErrorCodes(exception).Any(errorCode => string.Equals(errorCode, requiredErrorCode, StringComparison.Ordinal));
        }

        private static IEnumerable<string> GetSystemErrorCodes(Exception exception)
        {
            // A null exception ends the recursion at the end of the inner chain.
            if (exception == null)
                yield break;

            // An exception's own code is yielded before the codes of its inner exceptions.
            if (exception is IEvraNixSystemErrorCodeProvider provider && !string.IsNullOrWhiteSpace(provider.SystemErrorCode))
                yield return provider.SystemErrorCode;

            if (exception is AggregateException aggregateException)
            {
                foreach (var innerException in aggregateException.Flatten().InnerExceptions)
                {
                    foreach (var errorCode in GetSystemErrorCodes(innerException))
                        yield return errorCode;
                }
                // The aggregate's members were already walked, so its InnerException is not
                // followed again.
                yield break;
            }

            foreach (var errorCode in GetSystemErrorCodes(exception.InnerException))
                yield return errorCode;
        }
    }
}
