// The Apfino state of a bank event (BZd_ApfinoStat), as ApfinoOptimaWrapper writes and reads it: a transferred payment
// is set to 1 (TransferInvoicesPriv) and a payment may be sent again when the state is empty or 2 (no payment link).
namespace Optima.Common.Logic.Enums
{
    public enum ApfinoPaymentStatus
    {
        Transferred = 1,
        NoLink = 2,
    }
}
