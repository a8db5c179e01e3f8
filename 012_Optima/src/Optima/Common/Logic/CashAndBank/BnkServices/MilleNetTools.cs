/*
 * Supplies the MilleNet entry of the bank-service helpers under BnkServiceID.MilleNet; both
 * payment-status descriptions come straight from the passed service's GetStatusDescription.
 */
using BnkService.MilleNet;
using BnkService;
using OP_KASBOLib;
using Optima.Common;
using Optima.Common.Logic.Resources;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class MilleNetTools : IBnkServicesTools
	{
		public BnkServiceID BnkServiceID
		{
			get { return BnkServiceID.MilleNet; }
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
