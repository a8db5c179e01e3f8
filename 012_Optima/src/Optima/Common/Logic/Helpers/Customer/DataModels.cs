/*
 * Plain data holders for VAT payer checks: a customer's basic identity, one check result with its
 * date, status and message, and a batch result that collects many checks.
 */
namespace Optima.Common.Logic.Helpers.Customer {

    public class CustomerBasicData {

        public int Id;
        public string Nip;
        public string Acronym;

        public CustomerBasicData( int id, string nip, string acronym ) {
            Id = id;
            Nip = nip;
            Acronym = acronym;
        }

    }

    public class VatCheckResult {

        public CustomerBasicData CustomerBasicData;
        public System.DateTime CheckedOnDate;
        /// <summary>
        /// Starts as None, so a result that no check has filled reads as None.
        /// </summary>
        public ActiveVATPayerCheckResult ActiveVATPayerCheckResult = ActiveVATPayerCheckResult.None;
        public string Message;

    }

    public class VatCheckMultiResult {

        public bool OK;
        public string ErrorMessage;
        /// <summary>
        /// Created empty, so callers can add results without a null check.
        /// </summary>
        public System.Collections.Generic.IList<VatCheckResult> VatCheckResultsList = new System.Collections.Generic.List<VatCheckResult>();

    }

}
