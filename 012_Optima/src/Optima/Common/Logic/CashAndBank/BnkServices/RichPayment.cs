/*
 * Groups a CDC payment instruction with an associated object and a text string; all three public
 * fields are set by the constructor.
 */
namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class RichPayment
	{
		public global::CDCService.CDC.PaymentInstructionInformation3 payment;

		public object zdarzenieZbiorczeLubZdarzenieCDC;

		public string opis;

		public RichPayment(global::CDCService.CDC.PaymentInstructionInformation3 _payment, object _zdarzenieCDC, string _opis)
		{
			payment = _payment;
			zdarzenieZbiorczeLubZdarzenieCDC = _zdarzenieCDC;
			opis = _opis;
		}
	}
}
