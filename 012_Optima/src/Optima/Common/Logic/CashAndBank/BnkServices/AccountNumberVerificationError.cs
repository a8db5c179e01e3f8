/*
 * Holds the details of one failed account-number verification: the document number, the NIP and
 * account number that were checked, the webservice check result and a readable error description.
 */
using BnkService;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers.Customer;
using OP_KASBOLib;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public class AccountNumberVerificationError
    {
        public string DocNumber;
        public string Nip;
        public string AccountNumber;
        public CustomerWebserviceNipOperationResult AccountNumberCheckResult;
        public string ErrorDescription;

        /// <summary>
        /// Copies each argument into its matching public field without any validation.
        /// </summary>
        public AccountNumberVerificationError(string docNumber, string nip, string accountNumber, CustomerWebserviceNipOperationResult accountNumberCheckResult, string errorDescription)
        {
            DocNumber = docNumber;
            Nip = nip;
            AccountNumber = accountNumber;
            AccountNumberCheckResult = accountNumberCheckResult;
            ErrorDescription = errorDescription;
        }
    }
}
