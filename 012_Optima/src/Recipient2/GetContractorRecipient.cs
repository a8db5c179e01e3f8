/*
 * Adds one contractor to another contractor's recipient list, both found by name.
 * SetRecipientCommand requires "odbiorca_nazwa" and "kontrahent_nazwa" and loads both contractors
 * in one session. If the list already holds an entry whose OdbKntID is the recipient's ID, it
 * returns enabled without saving. Otherwise it appends an IKntOdbiorca entry pointing at the
 * recipient, updates the contractor's Stempel, saves, and reports both stored names through
 * RecipientArgs.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using SmartAssembly.Attributes;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using AiAssistantCommands;
using CommandAttributes;
using Sales.Integration;
using CDNBase;
using CDNHeal;

namespace Recipient2
{
    [DoNotPruneType]
    [DoNotPrune]
    [AiAssistantCommand(AiAssistantCommandType.ContractorSetRecipient)]
    internal class SetRecipientCommand : LicensedCommandBase<RecipientData.RecipientArgs>
    {
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new ProcedureId[] {
                (ProcedureId)20201
            };
        }

        private static bool HasValue(IDictionary<string, object> arguments, string key)
        {
            if (arguments.ContainsKey(key))
            {
                object obj = arguments[key];
                return obj != null;
            }
            return false;
        }

        protected override void ExecuteCore(IDictionary<string, object> arguments, RecipientData.RecipientArgs result)
        {
            // Each missing name disables the result before any session is opened.
            if (!HasValue(arguments, "odbiorca_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!HasValue(arguments, "kontrahent_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }
            string recipientName = arguments["odbiorca_nazwa"].ToString();
            result.SetRecipientName(recipientName);
            string contractorName = arguments["kontrahent_nazwa"].ToString();
            result.SetContractorName(contractorName);
            SalesDataAccess salesDataAccess = new SalesDataAccess(Context);
            using (AdoSessionClass adoSessionClass = (AdoSessionClass)Context.OptimaAccess.CreateSession())
            {
                // Both lookups share the session, so the new entry is saved by that session's
                // single Save.
                IKontrahent recipient = salesDataAccess.GetCustomerByName(recipientName, adoSessionClass);
                IKontrahent contractor = salesDataAccess.GetCustomerByName(contractorName, adoSessionClass);
                // Duplicate check: an existing entry with the same OdbKntID ends the command as
                // enabled, with no save and with the names left as the caller typed them.
                foreach (object item in contractor.Odbiorcy)
                {
                    IKntOdbiorca kntOdbiorca = (IKntOdbiorca)item;
                    if (kntOdbiorca.OdbKntID == recipient.ID)
                    {
                        result.IsEnabled(true);
                        return;
                    }
                }
                ((IKntOdbiorca)contractor.Odbiorcy.AddNew(null)).OdbKntID = recipient.ID;
                ((IStempel)contractor.Stempel).UpdateInfo();
                // AddNew(null) appends an empty entry whose OdbKntID is then set to the
                // recipient's ID. Stempel.UpdateInfo runs before this Save, so both changes are
                // written together.
                adoSessionClass.Save();
                // Only after a save are the names replaced with the stored Nazwa1 values.
                result.SetContractorName(contractor.Nazwa1);
                result.SetRecipientName(recipient.Nazwa1);
                result.IsEnabled(true);
            }
        }
    }
}

namespace RecipientData
{
    class RecipientArgs : AiAssistantParameters.FormattedCommandResult
    {
        string contractorName;
        string recipientName;

        public string GetContractorName()
        {
            return contractorName;
        }

        public void SetContractorName(string value)
        {
            contractorName = value;
        }

        public string GetRecipientName()
        {
            return recipientName;
        }

        public void SetRecipientName(string value)
        {
            recipientName = value;
        }

        /// <summary>
        /// Recipient name first, contractor name second.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[]
            {
                this.GetRecipientName(),
                this.GetContractorName()
            };
        }
    }
}
