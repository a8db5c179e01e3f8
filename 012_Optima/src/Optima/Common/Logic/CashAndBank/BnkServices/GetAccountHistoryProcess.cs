/*
 * Fetches account transaction history from a bank service. It copies the request parameters onto a
 * GetAccountHistory object, runs the fetch with the session, log and handlers, and returns the
 * recordset together with the session token.
 */
using ADODB;
using Optima.Common.Logic.Log;
using OP_KASBOLib;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class GetAccountHistoryProcessFetchFromBankResult
	{
		public string SessionToken;

		public Recordset Recordset;
	}

	public class GetAccountHistoryProcess
	{
		private OptimaContext context;

		public GetAccountHistoryProcess(OptimaContext context)
		{
			this.context = context;
		}

		public GetAccountHistoryProcessFetchFromBankResult GetAccountHistory(GetAccountStatementOrHistoryProcessParameters processParams, ILog log)
		{
			GetAccountHistory getAccountHistory = new GetAccountHistory(context);
			getAccountHistory.RegisterId = processParams.RegisterId;
			getAccountHistory.ReportId = processParams.ReportId;
			getAccountHistory.DateFrom = processParams.DateFrom;
			getAccountHistory.DateTo = processParams.DateTo;
			getAccountHistory.ExchangeFormatId = processParams.BnkFormatId;
			getAccountHistory.ResponseFilePath = processParams.ResponseFile;
			// The caller's token is passed in so the fetch can reuse an existing bank session.
			getAccountHistory.SessionToken = processParams.FetchParams.SessionToken;
			Recordset recordset = getAccountHistory.FetchAccountHistory(processParams.Session, log, processParams.FetchParams.BnkServicesHandlers);
			// The token is read back after the fetch, so any token set during the fetch reaches
			// the caller.
			return new GetAccountHistoryProcessFetchFromBankResult
			{
				Recordset = recordset,
				SessionToken = getAccountHistory.SessionToken
			};
		}
	}
}
