/*
 * Dispatches assistant commands to their handler classes. On first use the static constructor
 * starts a background scan that maps each AiAssistantCommandType to the class carrying the
 * matching attribute. Handle waits for that scan, creates a new handler instance per request,
 * checks eligibility, and either executes the handler or returns the failure message unchanged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using CommandContracts;
using CommandAttributes;

namespace Optima.Common.Logic.AiAssistant
{
    /// <summary>
    /// Obsługa wykonania zleceń operacji Asystenta AI.
    /// </summary>
    public class AiAssistantCommandHandler
    {
        private static readonly Task SelfAnalysisTask;
        private static readonly IDictionary<AiAssistantCommandType, Type> OperationCache = new ConcurrentDictionary<AiAssistantCommandType, Type>();
        private static readonly ConcurrentBag<AiAssistantCommandType> DuplicateTypesDected = new ConcurrentBag<AiAssistantCommandType>();
        private static readonly ILog Logger = LogManager.GetLogger(typeof(AiAssistantCommandHandler));

        static AiAssistantCommandHandler()
        {
            // SelfAnalysisTask is the continuation, and ContinueWith runs whether or not the scan
            // faulted. Waiting on it therefore waits for the scan and the diagnostic step, and
            // does not rethrow a scan error.
            SelfAnalysisTask = Task.Factory.StartNew(DiscoverSupportedCommandClasses, TaskCreationOptions.LongRunning).ContinueWith(LogFinalDiagnosticMessage);
        }

        /// <summary>
        /// Obsługuje wykonanie zlecenia operacji Asystenta AI.
        /// </summary>
        /// <param name="operationType">Typ operacji do wykonania.</param>
        /// <param name="parameters">Słownik parametrów przekazanych do obsługi operacji.</param>
        /// <param name="successMessage">Komunikat przekazywany w razie poprawnego wykonania operacji.</param>
        /// <param name="failureMessage">Komunikat przekazywany w razie wystąpienia błędu.</param>
        /// <returns>Wynik wykonanej operacji.</returns>
        public AiAssistantCommandHandlingResult Handle(AiAssistantCommandType operationType, IDictionary<string, object> parameters, string successMessage, string failureMessage)
        {
            if (!SelfAnalysisTask.IsCompleted)
            {
                SelfAnalysisTask.Wait();
            }

            // A command type with no registered class makes the indexer throw
            // KeyNotFoundException. A class that lacks a public parameterless constructor or does
            // not implement ILicensedProcedure also makes this line throw.
            var operationHandler = (ILicensedProcedure)Activator.CreateInstance(OperationCache[operationType]);

            if (operationHandler.IsEligible())
            {
                var operationResult = operationHandler.Execute(parameters, successMessage, failureMessage);
                // The success flag and the formatted message both come from the result; Validate
                // fills the template chosen by that flag.
                return new AiAssistantCommandHandlingResult(operationResult.IsEnabled(), operationResult.Validate());
            }
            else
            {
                // Ineligible operators get the raw failure template, with no placeholder
                // substitution.
                return new AiAssistantCommandHandlingResult(false, failureMessage);
            }
        }

        private static void DiscoverSupportedCommandClasses()
        {
            Assembly.GetAssembly(typeof(ILicensedProcedure))
                .GetTypes().AsParallel().ForAll(type =>
                {
                    // Attributes are looked up without inheritance, matching the attribute's
                    // Inherited = false.
                    var attribute = type.GetCustomAttribute(typeof(AiAssistantCommandAttribute), false);
                    if (attribute != null)
                    {
                        var operationType = ((AiAssistantCommandAttribute)attribute).CommandType;
                        // The first class registered for a type keeps it, and later ones are only
                        // recorded. Because the scan runs in parallel, which class comes first is
                        // not fixed.
                        if (!OperationCache.ContainsKey(operationType))
                        {
                            OperationCache.Add(operationType, type);
                        }
                        else
                        {
                            DuplicateTypesDected.Add(operationType);
                        }
                    }
                });
        }

        private static void LogFinalDiagnosticMessage(Task task)
        {
            // Runs only under an attached debugger, and only when some command type was claimed by
            // more than one class.
            if (Debugger.IsAttached && DuplicateTypesDected.Any())
            {
                var values = string.Join(",", DuplicateTypesDected.ToArray());
                OptimaContext.Instance.MainThreadInvoker.Invoke(new Action(() => { }));
            }
        }
    }
}
