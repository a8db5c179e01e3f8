/*
 * Handles an assistant command that takes a contractor name, loads that contractor through
 * SalesDataAccess inside a new Optima session, sets its Medialny flag to 1, updates its stamp and
 * saves. ContractorVatResult carries the contractor name into the formatted success message. That
 * name is first the caller's text and, after the save, the name stored on the record. A missing or
 * null kontrahent_nazwa disables the result before any session is opened.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Licensing;
using AiAssistantCommands;
using AiAssistantParameters;
using Sales.Integration;
using ContractorVatCommands;
using ContractorVatResults;

namespace ContractorVatCommands
{
    /// <summary>
    /// Binds this handler to the ContractorSetVatByIssueDate command type, the value the assistant
    /// uses to pick it.
    /// </summary>
    [CommandAttributes.AiAssistantCommand(Optima.Common.Logic.AiAssistant.AiAssistantCommandType.ContractorSetVatByIssueDate)]
    [SmartAssembly.Attributes.DoNotPruneType]
    [SmartAssembly.Attributes.DoNotPrune]
    /// <summary>
    /// Obsługuje komendę ustawienia rozliczania VAT według daty wystawienia (medialny) we wskazanej kartotece kontrahenta.
    /// </summary>
    internal class SetContractorVatHandler : LicensedCommandBase<ContractorVatResult>
    {
        /// <summary>
        /// Returns a fresh single-item list holding ProcedureId.Kontrahenci for
        /// LicensedCommandBase.
        /// </summary>
        public override IReadOnlyCollection<ProcedureId> ProcedureIds()
        {
            return new List<ProcedureId> { ProcedureId.Kontrahenci };
        }

        /// <summary>
        /// True only when the key exists and its value is not null; an empty string still passes,
        /// and the value's type is not checked.
        /// </summary>
        private static bool VerifyParameters(IDictionary<string, object> dict, string prmName)
        {
            return dict.ContainsKey(prmName) && dict[prmName] != null;
        }

        /// <summary>
        /// Wykonuje komendę i ustawia VAT (medialny) dla kontrahenta wskazanego po jego nazwie.
        /// </summary>
        /// <param name="inputParameters">Parametry akcji przekazane przez użytkownika.</param>
        /// <param name="returnParameters">Zwracany obiekt z wynikiem akcji.</param>
        protected override void ExecuteCore(IDictionary<string, object> inputParameters, ContractorVatResult returnParameters)
        {
            if (!VerifyParameters(inputParameters, "kontrahent_nazwa"))
            {
                returnParameters.IsEnabled(false);
                return;
            }

            string kontrahentNazwa = inputParameters["kontrahent_nazwa"].ToString();
            // Set before the lookup so the result already names what was requested; it is
            // overwritten with the stored name after saving.
            returnParameters.SetContractorName(kontrahentNazwa);

            SalesDataAccess commonFunctions = new SalesDataAccess(Context);

            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // The session is passed in so the returned contractor belongs to the same session
                // that saves it below.
                CDNHeal.IKontrahent kon = commonFunctions.GetCustomerByName(kontrahentNazwa, session);

                kon.Medialny = 1;
                ((CDNBase.IStempel)kon.Stempel).UpdateInfo();
                // The flag change and the stamp update made just above are both written by this
                // single save.
                session.Save();
                // Nazwa1 from the saved record replaces the caller's text.
                returnParameters.SetContractorName(kon.Nazwa1);
                returnParameters.IsEnabled(true);
            }
        }
    }
}

namespace ContractorVatResults
{
    internal class ContractorVatResult : FormattedCommandResult
    {
        private string kontrahent_nazwa;

        public string GetContractorName()
        {
            return kontrahent_nazwa;
        }

        public void SetContractorName(string value)
        {
            kontrahent_nazwa = value;
        }

        /// <summary>
        /// The contractor name is the only argument given to the success message.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[1] { GetContractorName() };
        }
    }
}
