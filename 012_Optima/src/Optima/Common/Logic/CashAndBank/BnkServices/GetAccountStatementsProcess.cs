/*
 * Fetches a bank statement by one of two paths, chosen by exchange format type. BnkWebservice
 * formats go through GetAccountStatements and its session token. Every other format goes through
 * CDCService, which also yields opening and closing balances. The shared result type is filled
 * only partly by each path, and unfilled fields keep their defaults.
 */
using ADODB;
using Optima.Common.Logic.Helpers.CashAndBank;
using Optima.Common.Logic.Log;
using OP_KASBOLib;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class GetAccountStatementsProcessFetchFromBankResult
	{
		public bool StatementFetched;

		public bool NoTransactions;

		public string SessionToken;

		public Recordset Recordset;

		/// <summary>
		/// Balances are set only on the CDCService path; the other path leaves them at 0.
		/// </summary>
		public decimal OpeningBalance;

		public decimal CloseBalance;
	}

	public class GetAccountStatementsProcess
	{
		private OptimaContext context;

		public GetAccountStatementsProcess(OptimaContext context)
		{
			this.context = context;
		}

		public GetAccountStatementsProcessFetchFromBankResult GetAccountStatement(GetAccountStatementOrHistoryProcessParameters requestParams, ILog log)
		{
			// The format object from the caller is used when present; otherwise it is loaded by id
			// through the session.
			IBnkFormatWym bnkFormatWym = ((requestParams.BnkFormatWym != null) ? requestParams.BnkFormatWym : ((BnkFormatWym)requestParams.Session.CreateObject("CDN.BnkFormatWym", string.Format("BFN_BFNID = {0}", requestParams.BnkFormatId))));
			IBnkImpPrzel bnkImpPrzel = (IBnkImpPrzel)requestParams.Session.CreateObject("CDN.BnkImpPrzel");
			// Any format type other than BnkWebservice takes the CDCService path.
			if (CashAndBankHelper.GetBnkExchangeFormatType(bnkFormatWym) != Optima.Common.Enums.BnkExchangeFormatType.BnkWebservice)
			{
				return GetNewVersion(requestParams, requestParams.ShowMessageHandler, log);
			}
			return GetOldVersion(requestParams, requestParams.ShowMessageHandler, log);
		}

		private GetAccountStatementsProcessFetchFromBankResult GetOldVersion(GetAccountStatementOrHistoryProcessParameters parms, ShowMessageDelegate showMessage, ILog log)
		{
			GetAccountStatements getAccountStatement = new GetAccountStatements(context);
			getAccountStatement.RegisterId = parms.RegisterId;
			getAccountStatement.ReportId = parms.ReportId;
			getAccountStatement.DateFrom = parms.DateFrom;
			getAccountStatement.DateTo = parms.DateTo;
			getAccountStatement.ExchangeFormatId = parms.BnkFormatId;
			getAccountStatement.ResponseFilePath = parms.ResponseFile;
			getAccountStatement.SessionToken = parms.FetchParams.SessionToken;
			Recordset statement = getAccountStatement.GetStatement(log, parms.FetchParams.BnkServicesHandlers, parms.FetchParams.ImportTransactionHistoryInsteadOfBankStatementQuestionHandler, showMessage);
			// OpeningBalance and CloseBalance stay 0 here.
			return new GetAccountStatementsProcessFetchFromBankResult
			{
				StatementFetched = getAccountStatement.StatementFetched,
				NoTransactions = getAccountStatement.BrakTransakcjiWWyciaguZBanku,
				Recordset = statement,
				SessionToken = getAccountStatement.SessionToken
			};
		}

		private GetAccountStatementsProcessFetchFromBankResult GetNewVersion(GetAccountStatementOrHistoryProcessParameters parms, ShowMessageDelegate showMessage, ILog log)
		{
			CDCService cDCService = new CDCService(context);
			cDCService.impRachunekID = parms.RegisterId;
			cDCService.impRaportKBID = parms.ReportId;
			cDCService.impDataOd = parms.DateFrom;
			cDCService.impDataDo = parms.DateTo;
			cDCService.impFormatID = parms.BnkFormatId;
			bool cdcServicesFetchWasExecuted;
			// The handler group is read with ?., so a null BnkServicesHandlers passes null
			// certificate handlers; FetchParams itself must be non-null. The out flag reports
			// whether the fetch ran.
			Recordset rs = cDCService.ImpPrzel_Wyciag(showMessage, parms.FetchParams.BnkServicesHandlers?.SelectCertificateWithTitleAndBodyAndThumbprintForCDCHandler, parms.FetchParams.BnkServicesHandlers?.selectCertificateWithTitleAndBodyForCDCHandler, parms.FetchParams.ImportTransactionHistoryInsteadOfBankStatementQuestionHandler, log, out cdcServicesFetchWasExecuted);
			// NoTransactions stays false and SessionToken stays null on this path.
			return new GetAccountStatementsProcessFetchFromBankResult
			{
				StatementFetched = cdcServicesFetchWasExecuted,
				Recordset = rs,
				OpeningBalance = cDCService.impSaldoBO,
				CloseBalance = cDCService.impSaldoBZ
			};
		}
	}
}
