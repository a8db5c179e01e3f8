/*
 * Data for one cash/bank document whose counterparty account is to be verified: document type, ID
 * and number, counterparty ID, NIP and acronym, the account number, an optional bank ID and an
 * IBAN flag.
 */
using Optima.Common.Enums;

namespace Optima.Common.Logic.Helpers.Customer.AccountNumbers.Documents.Model
{
    public class KbDocumentWithAccountNumberToCheck
    {
        public TypDokumentuKB DocType { get; set; }
        public int DocId { get; set; }
        public string DocNumber { get; set; }
        public int CounterpartyId { get; set; }
        public string CounterpartyNip { get; set; }
        public string CounterpartyAcronym { get; set; }
        public string AccountNumber { get; set; }
        public int? BankId { get; set; }
        public bool IBAN { get; set; }
    }
}
