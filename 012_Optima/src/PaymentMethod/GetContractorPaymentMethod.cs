/*
 * Assigns a payment method to a contractor, both named in assistant command arguments.
 * SetPaymentMethodCommand requires "kontrahent_nazwa" and "platnosc_nazwa" and finds an active
 * payment form whose FPl_Nazwa contains the given text. If one is found, it stores that form's
 * FPl_FPlId as the contractor's FPlID and saves. PaymentMethodArgs returns the method name and the
 * contractor name.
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
using System.Data;
using CdnPaymentFormReaders;
using System.Data.SqlClient;

namespace PaymentMethod
{
    [DoNotPruneType]
    [DoNotPrune]
    [AiAssistantCommand(AiAssistantCommandType.ContractorSetPaymentMethod)]
    internal class SetPaymentMethodCommand : LicensedCommandBase<PaymentMethodData.PaymentMethodArgs>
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

        protected override void ExecuteCore(IDictionary<string, object> arguments, PaymentMethodData.PaymentMethodArgs result)
        {
            if (!HasValue(arguments, "kontrahent_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }
            // Either missing name disables the result before any database query runs.
            if (!HasValue(arguments, "platnosc_nazwa"))
            {
                result.IsEnabled(false);
                return;
            }
            string contractorName = arguments["kontrahent_nazwa"].ToString();
            string paymentMethodName = arguments["platnosc_nazwa"].ToString();
            result.SetContractorName(contractorName);
            result.SetPaymentMethodName(paymentMethodName);
            // The name is passed as the @Name parameter rather than spliced into the SQL text.
            SqlParameter nameParameter = new SqlParameter("@Name", SqlDbType.NVarChar)
            {
                Value = paymentMethodName
            };
            // Matches by substring among rows with FPl_NieAktywny=0, so the text "abc" matches a
            // name "xabcx". LIKE also treats % and _ in the text as wildcards.
            int num = new CdnPaymentFormDataReader(Context).Select(new string[] {
                "FPl_FPlId"
            }).FromDefaultSource().Where("FPl_NieAktywny=0 AND FPl_Nazwa LIKE '%'+ @Name +'%'").GetSqlInt(new SqlParameter[] {
                nameParameter
            });
            // Zero means no active form matched, and the result is disabled before the contractor
            // is loaded or any session opened.
            if (num == 0)
            {
                result.IsEnabled(false);
                return;
            }
            SalesDataAccess salesDataAccess = new SalesDataAccess(Context);
            using (AdoSessionClass adoSessionClass = (AdoSessionClass)Context.OptimaAccess.CreateSession())
            {
                IKontrahent kontrahent = salesDataAccess.GetCustomerByName(contractorName, adoSessionClass);
                kontrahent.FPlID = num;
                adoSessionClass.Save();
                result.SetContractorName(kontrahent.Nazwa1);
                // The method name reported is the text the caller gave, not the stored FPl_Nazwa,
                // while the contractor name is replaced by Nazwa1.
                result.SetPaymentMethodName(paymentMethodName);
                result.IsEnabled(true);
            }
        }
    }
}

namespace PaymentMethodData
{
    class PaymentMethodArgs : AiAssistantParameters.FormattedCommandResult
    {
        string contractorName;
        string paymentMethodName;

        public string GetContractorName()
        {
            return contractorName;
        }

        public void SetContractorName(string value)
        {
            contractorName = value;
        }

        public string GetPaymentMethodName()
        {
            return paymentMethodName;
        }

        public void SetPaymentMethodName(string value)
        {
            paymentMethodName = value;
        }

        /// <summary>
        /// Method name first, contractor name second.
        /// </summary>
        protected override object[] SuccessArguments()
        {
            return new object[]
            {
                this.GetPaymentMethodName(),
                this.GetContractorName()
            };
        }
    }
}
