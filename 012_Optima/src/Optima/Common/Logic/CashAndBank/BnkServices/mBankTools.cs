/*
 * Supplies the mBank entry of the bank-service helpers under BnkServiceID.mBank and passes both
 * status-description requests straight to the given service's GetStatusDescription.
 */
using OP_KASBOLib;
using BnkService;
using BnkService.mBank;


namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class mBankTools : IBnkServicesTools
	{
		public BnkServiceID BnkServiceID
		{
			get { return BnkServiceID.mBank; }
		}

		public string GetPaymentStatusDescriptionForSendPayments(string _statusCode, string _additionalInfo, IBnkService _bnkService)
		{
			return _bnkService.GetStatusDescription(_statusCode, _additionalInfo);
		}

		public string GetPaymentStatusDescriptionForGetPaymentsStatusReport(string _statusCode, string _additionalInfo, IBnkService _bnkService)
		{
			return _bnkService.GetStatusDescription(_statusCode, _additionalInfo);
		}
	}
}
