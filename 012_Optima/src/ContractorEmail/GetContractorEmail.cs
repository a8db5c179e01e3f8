/*
 * Sets a contractor's e-mail address from assistant command arguments. SetContractorEmailCommand
 * checks that "kontrahent_nazwa" and "e-mail" are present. It looks the contractor up by name in a
 * new session, writes the address, updates its Stempel and saves. It then fills
 * ContractorEmailArgs with the values read back from the record, and ContractorEmailArgs returns
 * the e-mail and name as success arguments.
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

namespace ContractorEmail
{
    [DoNotPruneType]
    [DoNotPrune]
    [AiAssistantCommand(AiAssistantCommandType.ContractorSetEMail)]
    internal class SetContractorEmailCommand : LicensedCommandBase<ContractorEmailData.ContractorEmailArgs>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new ProcedureId[] {
                (ProcedureId)20201
            };
        }

        /// <summary>
        /// True only when the key exists and maps to a non-null value.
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

        protected override void ExecuteCore(IDictionary<string, object> arguments, ContractorEmailData.ContractorEmailArgs result)
        {
            // Either missing argument disables the result before any session is opened, so nothing
            // is written.
            if (!HasValue(arguments, "kontrahent_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!HasValue(arguments, "e-mail"))
            {
                result.IsEnabled(false);
                return;
            }
            string contractorName = arguments["kontrahent_nazwa"].ToString();
            result.SetContractorName(contractorName);
            string email = arguments["e-mail"].ToString();
            result.EMail = email;
            SalesDataAccess salesDataAccess = new SalesDataAccess(Context);
            using (AdoSessionClass adoSessionClass = (AdoSessionClass)Context.OptimaAccess.CreateSession())
            {
                IKontrahent kontrahent = salesDataAccess.GetCustomerByName(contractorName, adoSessionClass);
                kontrahent.Email = email;
                ((IStempel)kontrahent.Stempel).UpdateInfo();
                // Stempel.UpdateInfo runs before Save, so its change goes into the same save as
                // the new address.
                adoSessionClass.Save();
                // The request values set earlier are overwritten with the stored ones, so a
                // success reports the record's Nazwa1 and Email rather than the text the caller
                // typed.
                result.SetContractorName(kontrahent.Nazwa1);
                result.EMail = kontrahent.Email;
                result.IsEnabled(true);
            }
        }
    }
}

namespace ContractorEmailData
{
    class ContractorEmailArgs : AiAssistantParameters.FormattedCommandResult
    {
        string contractorName;

        public string GetContractorName()
        {
            return contractorName;
        }

        public void SetContractorName(string value)
        {
            contractorName = value;
        }

        public string EMail
        {
            get;
            set;
        }

        /// <summary>
        /// Index 0 is the e-mail and index 1 the contractor name; keep this order in step with
        /// whatever formats these arguments.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[]
            {
                this.EMail,
                this.GetContractorName()
            };
        }
    }
}
