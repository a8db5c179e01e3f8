/*
 * Sets AwfZgoda to 1 on the contractor found by name and saves it. The name parameter is required.
 * The result text first holds the name as given and, after a successful save, is replaced by the
 * contractor's stored Nazwa1; the result is enabled only on that path.
 */
using System.Collections.Generic;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using AiAssistant.Attributes;

namespace Commands.ContractorEInvoiceAgreement
{
	[AiCommand(AiAssistantCommandType.ContractorSetEInvoiceAgreement)]
	internal class ContractorEInvoiceAgreementCommand : kbKEghhMmdAtnTFA4bq.AiCommandBase<mZShQ3JbTcSL2kmW7jY3.EInvoiceAgreementResult>
	{
		public override IReadOnlyCollection<ProcedureId> GetProcedureIds()
		{
			return new ProcedureId[] { (ProcedureId)20201 };
		}

        private static bool HasValue(IDictionary<string, object> parameters, string key)
        {
            return parameters.ContainsKey(key) && parameters[key] != null;
        }

        protected override void ExecuteCore(IDictionary<string, object> parameters, mZShQ3JbTcSL2kmW7jY3.EInvoiceAgreementResult result)
        {
            if (!HasValue(parameters, "kontrahent_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }
            string kontrahent_nazwa = parameters["kontrahent_nazwa"].ToString();
            result.SetResultText(kontrahent_nazwa);
            Nl7RGcJZWJ2GmrNrdEDt.BusinessDataService businessDataService = new Nl7RGcJZWJ2GmrNrdEDt.BusinessDataService(Context);
            using (CDNBase.AdoSessionClass session = Context.OptimaAccess.CreateSession() as CDNBase.AdoSessionClass)
            {
                // If the lookup or the save throws, the result keeps the input name and
                // IsEnabled(true) is never reached.
                CDNHeal.IKontrahent kontrahent = businessDataService.GetCustomerByName(kontrahent_nazwa, session);
                kontrahent.AwfZgoda = 1;
                ((CDNBase.IStempel)kontrahent.Stempel).UpdateInfo();
                session.Save();
                result.SetResultText(kontrahent.Nazwa1);
                result.IsEnabled(true);
            }
        }
	}
}
