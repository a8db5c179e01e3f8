using ADODB;
using BnkService;
using Optima.Common.Logic.Log;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// The bank statement of a register for the dates, through the bank service's statement operation (the services that
    /// have one: Citi Connect, Santander), read into statement lines as the account history is (GetAccountHistory: the
    /// same register, report, dates, format, response file and session token).
    /// </summary>
    public class GetAccountStatements : GetAccountHistory
    {
        /// <summary>The bank answered the statement request.</summary>
        public bool StatementFetched;

        /// <summary>The bank's statement holds no lines for the dates.</summary>
        public bool BrakTransakcjiWWyciaguZBanku;

        public GetAccountStatements(OptimaContext _context) : base(_context) { }

        /// <summary>The statement's lines (null when none came; a failed request is logged).</summary>
        public Recordset GetStatement(ILog log, BnkServicesHandlersGroup handlers,
            ImportTransactionHistoryInsteadOfBankStatementQuestionDelegate importHistoryQuestionHandler, ShowMessageDelegate showMessageHandler)
        {
            Recordset statement = FetchAccountHistory(null, log, handlers);
            BrakTransakcjiWWyciaguZBanku = StatementFetched && (statement == null || statement.RecordCount == 0);
            return statement;
        }

        protected override GetAccountsHistoryResponse requestGetAccountsHistory(GetAccountsHistoryRequest historyRequest)
        {
            GetAccountStatementsRequest request = new GetAccountStatementsRequest
            {
                BnkServiceID = historyRequest.BnkServiceID,
                EndpointAddress = historyRequest.EndpointAddress,
                LoginData = historyRequest.LoginData,
                ConnectionSettings = historyRequest.ConnectionSettings,
                SaveExchangeFiles = historyRequest.SaveExchangeFiles,
                ExchangeFilesFolder = historyRequest.ExchangeFilesFolder,
                SaveLogFiles = historyRequest.SaveLogFiles,
                LogFilesFolder = historyRequest.LogFilesFolder,
                AccountNumbers = historyRequest.AccountNumbers,
                DateFrom = historyRequest.DateFrom,
                DateTo = historyRequest.DateTo,
                GetResponseFromFile = historyRequest.GetResponseFromFile,
                ResponseFile = historyRequest.ResponseFile
            };
            GetAccountStatementsResponse response = _bnkService.GetAccountStatements(request, RunOnRDPClient);
            StatementFetched = response != null && response.RequestSentOK;
            return response;
        }
    }
}
