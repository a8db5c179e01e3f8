/*
 * Marks a contractor, found by name, with AwfZgoda = 1 from an assistant command.
 * SetEInvoiceAgreementCommand needs only "kontrahent_nazwa". It loads the contractor in a new
 * session, sets the flag, updates the Stempel and saves, then reports the stored Nazwa1 through
 * the single-text CommandResult.
 */
using System.Collections.Generic;
using SmartAssembly.Attributes;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using AiAssistantCommands;
using CommandAttributes;
using Sales.Integration;
using CDNBase;
using Optima.Common.Helpers;
using CDNHeal;

namespace EInvoiceAgreement
{
    [DoNotPruneType]
    [DoNotPrune]
    [AiAssistantCommand(AiAssistantCommandType.ContractorSetEInvoiceAgreement)]
    internal class SetEInvoiceAgreementCommand : LicensedCommandBase<CommandResults.CommandResult>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new ProcedureId[] {
                (ProcedureId)20201
            };
        }

        /// <summary>
        /// A key counts only when it is present with a non-null value.
        /// </summary>
        private static bool HasValue(IDictionary<string, object> arguments, string key)
        {
            if (arguments.ContainsKey(key))
            {
                object obj = arguments[key];
                return obj != null;
            }
            return false;
        }

        protected override void ExecuteCore(IDictionary<string, object> arguments, CommandResults.CommandResult result)
        {
            // Without the name the result is disabled and no session is opened.
            if (!HasValue(arguments, "kontrahent_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }
            string contractorName = arguments["kontrahent_nazwa"].ToString();
            // Holds the typed name until the save succeeds and Nazwa1 replaces it.
            result.SetResultText(contractorName);
            SalesDataAccess salesDataAccess = new SalesDataAccess(Context);
            using (AdoSessionClass adoSessionClass = (AdoSessionClass)Context.OptimaAccess.CreateSession())
            {
                IKontrahent kontrahent = salesDataAccess.GetCustomerByName(contractorName, adoSessionClass);
                // A contractor that already has AwfZgoda = 1 is still set again, stamped and
                // saved.
                kontrahent.AwfZgoda = 1;
                ((IStempel)kontrahent.Stempel).UpdateInfo();
                adoSessionClass.Save();
                result.SetResultText(kontrahent.Nazwa1);
                result.IsEnabled(true);
            }
        }
    }
}

namespace CommandResults
{
    class CommandResult : AiAssistantParameters.FormattedCommandResult
    {
        string resultText;

        public string GetResultText()
        {
            return resultText;
        }

        public void SetResultText(string value)
        {
            resultText = value;
        }

        /// <summary>
        /// Returns one argument, the result text.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[]
            {
                this.GetResultText()
            };
        }
    }
}
