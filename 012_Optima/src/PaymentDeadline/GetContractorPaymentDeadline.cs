/*
 * Sets a contractor's payment deadline in days from assistant command arguments.
 * SetPaymentDeadlineCommand requires "kontrahent_nazwa" and "dni", parses the days, loads the
 * contractor by name and reads its FormaPlatnosci through ComHelper.Try. Only if that read reports
 * success, and the payment form is not Typ 1 with Termin 0, does it write Termin and TerminPlat
 * and save. PaymentDeadlineArgs returns the saved days and the name.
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
using OP_KASBOLib;

namespace PaymentDeadline
{
    [DoNotPruneType]
    [DoNotPrune]
    [AiAssistantCommand(AiAssistantCommandType.ContractorSetPaymentDeadline)]
    internal class SetPaymentDeadlineCommand : LicensedCommandBase<PaymentDeadlineData.PaymentDeadlineArgs>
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

        protected override void ExecuteCore(IDictionary<string, object> arguments, PaymentDeadlineData.PaymentDeadlineArgs result)
        {
            if (!HasValue(arguments, "kontrahent_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }
            if (!HasValue(arguments, "dni"))
            {
                result.IsEnabled(false);
                return;
            }
            string text = arguments["kontrahent_nazwa"].ToString();
            // int.Parse throws for text that is not a whole number, such as "thirty", before any
            // session is opened; "30" gives 30.
            int days = int.Parse(arguments["dni"].ToString());
            result.SetContractorName(text);
            SalesDataAccess salesDataAccess = new SalesDataAccess(Context);
            using (AdoSessionClass adoSessionClass = (AdoSessionClass)Context.OptimaAccess.CreateSession())
            {
                IKontrahent kontrahent = salesDataAccess.GetCustomerByName(text, adoSessionClass);
                OP_KASBOLib.FormaPlatnosci formaPlatnosci = null;
                // The cast of FormaPlatnosci runs inside ComHelper.Try; a false return disables
                // the result with nothing saved.
                bool flag = ComHelper.Try(delegate
                {
                    formaPlatnosci = (OP_KASBOLib.FormaPlatnosci)kontrahent.FormaPlatnosci;
                });
                if (flag)
                {
                    // A payment form with Typ 1 and Termin 0 blocks the change, and the command
                    // returns disabled before Termin is written or the session saved.
                    bool flag2 = formaPlatnosci.Typ == 1 && formaPlatnosci.Termin == 0;
                    if (flag2)
                    {
                        result.IsEnabled(false);
                        return;
                    }
                    // Termin and TerminPlat are set together, and neither is set on the early
                    // returns.
                    kontrahent.Termin = days;
                    kontrahent.TerminPlat = 1;
                }
                else
                {
                    result.IsEnabled(false);
                    return;
                }
                adoSessionClass.Save();
                result.SetContractorName(kontrahent.Nazwa1);
                // Days are read back from kontrahent.Termin, so with "dni" = "30" the success
                // arguments become 30 and the stored name.
                result.SetPaymentDays(kontrahent.Termin);
                result.IsEnabled(true);
            }
        }
    }
}

namespace PaymentDeadlineData
{
    class PaymentDeadlineArgs : AiAssistantParameters.FormattedCommandResult
    {
        string contractorName;
        int paymentDays;

        public string GetContractorName()
        {
            return contractorName;
        }

        public void SetContractorName(string value)
        {
            contractorName = value;
        }

        public int GetPaymentDays()
        {
            return paymentDays;
        }

        public void SetPaymentDays(int value)
        {
            paymentDays = value;
        }

        /// <summary>
        /// Days come first and the name second.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[]
            {
                this.GetPaymentDays(),
                this.GetContractorName()
            };
        }
    }
}
