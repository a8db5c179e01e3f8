namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	/// <summary>
	/// Pairs the data sent to the bank with the system's own payment, so a response can be traced
	/// back to its description and source.
	/// </summary>
	public class ExtendedPaymentToGetTransactionsConfirmation {
		/// <summary>
		/// wymagana, oczekiwana przez usugę banku struktura danych (opakowanie na struktury wewnętrzne systemu)
		/// </summary>
		public BnkService.GetTransactionsConfirmationRequestPaymentData PaymentRequestData;
		/// <summary>
		/// Struktura wewnegrzna systemu, wyciągnięta do poziomu komunikatu banku
		/// </summary>
		public WrappedPayment                                           WrappedPayment;
		/// <summary>
		/// Przygotowuje obiekt rozszerzonej płatności do pobrania potwierdzenia
		/// </summary>
		/// <param name="paymentRequestData">struktura komunikatu banku</param>
		/// <param name="wrappedPayment">struktura danych systemu z nadmiarowym kontekstem</param>
		public ExtendedPaymentToGetTransactionsConfirmation(BnkService.GetTransactionsConfirmationRequestPaymentData paymentRequestData, WrappedPayment wrappedPayment) {

			// Both references are stored as given; no copy is made.
			this.PaymentRequestData	= paymentRequestData;
			this.WrappedPayment 	= wrappedPayment;
		}
	}
}
