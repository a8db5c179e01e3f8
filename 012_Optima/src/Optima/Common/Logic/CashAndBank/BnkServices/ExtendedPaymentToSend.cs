/*
 * Pairs a send-request payment entry with the local payment object, or payment group, it was built
 * from, so the two stay linked while they are processed.
 */
using BnkService;

namespace Optima.Common.Logic.CashAndBank.BnkServices;

public class ExtendedPaymentToSend
{
    public SendPaymentsRequestPaymentData PaymentRequestData;
    public object PaymentOrPaymentGroupWrapper;

    public ExtendedPaymentToSend(SendPaymentsRequestPaymentData paymentRequestData, object _ZdarzenieOpakowaneLubZbiorcze)
    {
        this.PaymentRequestData = paymentRequestData;
        this.PaymentOrPaymentGroupWrapper = _ZdarzenieOpakowaneLubZbiorcze;
    }
}
