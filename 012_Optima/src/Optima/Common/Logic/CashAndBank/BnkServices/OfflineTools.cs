/*
 * Supplies the helpers for the offline service under BnkServiceID.Offline. Every status code gets
 * an empty description, and the passed service is never touched.
 */
using OP_KASBOLib;
using BnkService;
using log4net;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class OfflineTools : IBnkServicesTools
	{
		public BnkServiceID BnkServiceID
		{
			get { return BnkServiceID.Offline; }
		}

		private static readonly ILog log = LogManager.GetLogger(typeof(OfflineTools));

		public string GetPaymentStatusDescriptionForSendPayments(string _statusCode, string _additionalInfo, IBnkService _bnkService)
		{
			return string.Empty;
		}

		public string GetPaymentStatusDescriptionForGetPaymentsStatusReport(string _statusCode, string _additionalInfo, IBnkService _bnkService)
		{
			return string.Empty;
		}
	}
}
