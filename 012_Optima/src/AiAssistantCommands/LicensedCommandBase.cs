/*
 * Base for licence-checked assistant commands. A caller first asks IsEligible whether the
 * logged-in operator's licences and permissions allow the command, then calls Execute, which
 * creates the result, runs the subclass's ExecuteCore and turns any exception into a logged
 * failure. Subclasses declare their requirements by overriding ProcedureIds and Licenses and do
 * their work in ExecuteCore, writing the outcome into the result they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common;
using Optima.Common.Licensing;
using log4net;
using Optima.Common.Logic;
using System.Text;
using CommandContracts;
using CommandResultContracts;

namespace AiAssistantCommands
{
    internal abstract class LicensedCommandBase<TApprovalResult> : ILicensedProcedure
        where TApprovalResult : IExecutionContext, new()
    {
        /// <summary>
        /// Built from the open generic type, so every closed subclass logs under the same logger
        /// name.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LicensedCommandBase<>));

        /// <summary>
        /// A command that names no procedure has none to check (see IsEligible).
        /// </summary>
        public virtual IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new ProcedureId[0];
        }

        /// <summary>
        /// A command that names no licence gets none, so IsEligible refuses it.
        /// </summary>
        public virtual IReadOnlyCollection<License> Licenses()
        {
            return new License[0];
        }

        /// <summary>
        /// A command that does no work of its own (no override) reports failure: nothing was done.
        /// </summary>
        protected virtual void ExecuteCore(IDictionary<string, object> parameters, TApprovalResult operationResult)
        {
            operationResult.IsEnabled(false);
        }

        /// <summary>
        /// Virtual so that licence manager, login data and database access can come from a context
        /// other than the global instance.
        /// </summary>
        protected virtual OptimaContext Context => OptimaContext.Instance;

        protected bool HasParameter(IDictionary<string, object> parameters, string name)
        {
            // True only when the key exists and its value is not null; an empty string still
            // counts as present.
            return parameters.ContainsKey(name) && parameters[name] != null;
        }

        public virtual IExecutionContext Execute(IDictionary<string, object> parameters, string successMessage, string failureMessage)
        {
            // The success template is stored in Label and the failure template in Value; Validate
            // later picks one of them by the success flag.
            var operationResult = new TApprovalResult()
            {
                Label = successMessage,
                Value = failureMessage
            };

            try
            {
                ExecuteCore(parameters, operationResult);
            }
            catch (Exception ex)
            {
                // Any exception from ExecuteCore is logged with the parameters and handler type
                // and then reported as failure instead of propagating.
                var errorDetails = GetErrorDetails(ex, parameters);
                Logger.Error(errorDetails, ex);
                operationResult.IsEnabled(false);
            }

            return operationResult;
        }

        public virtual bool IsEligible()
        {
            var licenseManager = Context.LicenseManager;

            var checkPermission = new Func<ProcedureId, bool>(procedureId =>
                licenseManager.HasLicense(procedureId) &&
                Context.LoginData.HasPermission(procedureId, Prohibitions.NoExecute) &&
                Context.LoginData.HasPermission(procedureId, Prohibitions.None));

            var checkLicense = new Func<License, bool>(license => licenseManager.HasLicense(license));

            // Every listed procedure must pass all three checks and at least one listed licence
            // must be held; for AddAbsenceLimitCommand that means FunHRHR passes and HRKSIEMKAM1
            // or HRKSIEMKAM50 is present.
            return ProcedureIds().All(checkPermission) && Licenses().Any(checkLicense);
        }

        private string GetErrorDetails(Exception exception, IDictionary<string, object> parameters)
        {
            // Each entry prints as a key-value pair such as "[rok, 5]", one per line.
            var parametersText = string.Join(Environment.NewLine, parameters);
            var handlerType = GetType().ToString();

            var stringBuilder = new StringBuilder();
            stringBuilder.Append(exception.Message);
            stringBuilder.AppendLine();
            stringBuilder.Append("Parameters: " + Environment.NewLine + parametersText);
            stringBuilder.AppendLine();
            stringBuilder.Append("Type: " + handlerType);

            return stringBuilder.ToString();
        }
    }
}
