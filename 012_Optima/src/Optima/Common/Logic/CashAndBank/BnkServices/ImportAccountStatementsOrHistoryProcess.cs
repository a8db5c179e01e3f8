/*
 * Imports a bank statement or transaction history in two stages, fetch and save.
 * ImportAccountStatementOrHistory loads the format, chooses the statement process or the history
 * process, and copies the resulting balances into SaveParams. SaveStatementOrHistoryToDb then
 * configures a bank import object and starts it, under a progress window when a log is given and
 * directly otherwise. Only a successful start raises ClearSourceEvent and marks the report. The
 * parameter and result classes carry data between these stages.
 */
using System;
using ADODB;
using Optima.Common.Enums;
using Optima.Common.Logic.Helpers.CashAndBank;
using Optima.Common.Logic.Log;
using OP_KASBOLib;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
	public class ImportAccountStatementsOrHistoryProcessParameters
	{
		public CDNBase.IAdoSession Session;

		public int RegisterId;

		public int ReportId;

		public DateTime DateFrom;

		public DateTime DateTo;

		public BnkFormatWym BnkFormatWym;

		public int BnkFormatId;

		public string ResponseFile;

		/// <summary>
		/// Must be non-null, because the import reads its SessionToken before fetching.
		/// </summary>
		public ImportAccountStatementsOrHistoryProcessFetchFromBankParameters FetchParams;

		/// <summary>
		/// Must be non-null; the import reads its balances and overwrites them before saving.
		/// </summary>
		public ImportAccountStatementsOrHistoryProcessSaveToDbParameters SaveParams;

		public ShowMessageDelegate ShowMessageHandler;

		/// <summary>
		/// Raised when the progress views close; it is wired only when a log is given.
		/// </summary>
		public ProgressClosedEvent ProgressClosedEvent;

		/// <summary>
		/// Called only after the bank import started without an exception.
		/// </summary>
		public ClearSourceEvent ClearSourceEvent;
	}

	public class ImportAccountStatementsOrHistoryProcessResult
	{
		public bool StatementFetched;

		public bool Saved;

		public bool NoTransactions;

		public string SessionToken;

		public decimal OpeningBalance;

		public decimal CloseBalance;
	}

	/// <summary>
	/// Carries the fetch-stage subset of the import parameters, plus the already loaded format
	/// object.
	/// </summary>
	public class GetAccountStatementOrHistoryProcessParameters
	{
		public CDNBase.IAdoSession Session;

		public int RegisterId;

		public int ReportId;

		public DateTime DateFrom;

		public DateTime DateTo;

		public BnkFormatWym BnkFormatWym;

		public int BnkFormatId;

		public string ResponseFile;

		public ImportAccountStatementsOrHistoryProcessFetchFromBankParameters FetchParams;

		public ShowMessageDelegate ShowMessageHandler;
	}

	public class ImportAccountStatementsOrHistoryProcessFetchFromBankParameters
	{
		public string SessionToken;

		public BnkServicesHandlersGroup BnkServicesHandlers;

		public ImportTransactionHistoryInsteadOfBankStatementQuestionDelegate ImportTransactionHistoryInsteadOfBankStatementQuestionHandler;
	}

	public class ImportAccountStatementsOrHistoryProcessSaveToDbParameters
	{
		public CDNHeal.DefinicjaDokumentu IncomeDcumentDefinition;

		public CDNHeal.DefinicjaDokumentu OutcomeDcumentDefinition;

		public bool AddOtherAccountsTransactions;

		public StronaKodowa CodePage;

		public bool SettleImportedPayments;

		public RozliczajPrzyImporcieWg SettleImportedPaymentsMode;

		/// <summary>
		/// Overwritten by ImportAccountStatementOrHistory with the fetched or default balance
		/// before saving.
		/// </summary>
		public decimal OpeningBalance;

		public decimal CloseBalance;
	}

	public class ImportAccountStatementsOrHistoryProcessSaveToDbResult
	{
		public bool Saved;
	}

	public class ImportAccountStatementsOrHistoryProcess
	{
		private OptimaContext context;

		public ImportAccountStatementsOrHistoryProcess(OptimaContext _context)
		{
			context = _context;
		}

		public ImportAccountStatementsOrHistoryProcessResult ImportAccountStatementOrHistory(ImportAccountStatementsOrHistoryProcessParameters processParms, ILog log)
		{
			BnkFormatWym bnkFormatWym = (BnkFormatWym)processParms.Session.CreateObject("CDN.BnkFormatyWym", string.Format("BFN_BFNID = {0}", processParms.BnkFormatId));
			IBnkImpPrzel bnkImpPrzel = (IBnkImpPrzel)processParms.Session.CreateObject("CDN.BnkImpPrzel");
			BnkExchangeFormatType bnkExchangeFormatType = CashAndBankHelper.GetBnkExchangeFormatType(bnkFormatWym);
			// The loaded format is passed along, so GetAccountStatement uses it instead of loading
			// it again.
			GetAccountStatementOrHistoryProcessParameters getAccountStatementParms = new GetAccountStatementOrHistoryProcessParameters
			{
				BnkFormatId = processParms.BnkFormatId,
				BnkFormatWym = bnkFormatWym,
				RegisterId = processParms.RegisterId,
				ReportId = processParms.ReportId,
				DateFrom = processParms.DateFrom,
				DateTo = processParms.DateTo,
				ResponseFile = processParms.ResponseFile,
				Session = processParms.Session,
				FetchParams = processParms.FetchParams,
				ShowMessageHandler = processParms.ShowMessageHandler
			};
			Recordset recordset = null;
			bool statementFetched = false;
			bool noTransactions = false;
			// These defaults (incoming token and SaveParams balances) survive when the history
			// path supplies no values.
			string sessionToken = processParms.FetchParams.SessionToken;
			decimal openingBalance = processParms.SaveParams.OpeningBalance;
			decimal closeBalance = processParms.SaveParams.CloseBalance;
			// The statement process runs for CDC webservice formats or formats that implement a
			// get-statement operation; every other format fetches history.
			if (bnkExchangeFormatType == BnkExchangeFormatType.CdcWebservice || CashAndBankHelper.IsBankFormatImplementingGetStatementOperation(bnkFormatWym))
			{
				GetAccountStatementsProcess getAccountStatementsProcess = new GetAccountStatementsProcess(context);
				GetAccountStatementsProcessFetchFromBankResult accountStatement = getAccountStatementsProcess.GetAccountStatement(getAccountStatementParms, log);
				recordset = accountStatement.Recordset;
				statementFetched = accountStatement.StatementFetched;
				noTransactions = accountStatement.NoTransactions;
				openingBalance = accountStatement.OpeningBalance;
				closeBalance = accountStatement.CloseBalance;
				sessionToken = accountStatement.SessionToken;
			}
			else
			{
				GetAccountHistoryProcess getAccountHistoryProcess = new GetAccountHistoryProcess(context);
				GetAccountHistoryProcessFetchFromBankResult accountHistory = getAccountHistoryProcess.GetAccountHistory(getAccountStatementParms, log);
				recordset = accountHistory.Recordset;
				// On this path statementFetched and noTransactions stay false, and the balances
				// keep their SaveParams values.
				sessionToken = accountHistory.SessionToken;
			}
			// Saving uses SaveParams balances, so the balances above are copied into SaveParams
			// for CDC balance checks to use them.
			processParms.SaveParams.OpeningBalance = openingBalance;
			processParms.SaveParams.CloseBalance = closeBalance;
			ImportAccountStatementsOrHistoryProcessSaveToDbResult importAccountStatementsOrHistoryProcessSaveToDbResult = SaveStatementOrHistoryToDb(processParms, recordset, log);
			return new ImportAccountStatementsOrHistoryProcessResult
			{
				StatementFetched = statementFetched,
				Saved = importAccountStatementsOrHistoryProcessSaveToDbResult.Saved,
				NoTransactions = noTransactions,
				SessionToken = sessionToken,
				OpeningBalance = openingBalance,
				CloseBalance = closeBalance
			};
		}

		public ImportAccountStatementsOrHistoryProcessSaveToDbResult SaveStatementOrHistoryToDb(ImportAccountStatementsOrHistoryProcessParameters processParms, Recordset recordset, ILog log)
		{
			ImportAccountStatementsOrHistoryProcessSaveToDbResult result = new ImportAccountStatementsOrHistoryProcessSaveToDbResult();
			// A null recordset, or an empty one (BOF and EOF both true), returns Saved = false
			// without touching the database.
			if (recordset == null || (recordset.BOF && recordset.EOF))
			{
				return result;
			}
			// The format is loaded again here because this public method can be called on its own.
			BnkFormatWym bnkFormatWym = (BnkFormatWym)processParms.Session.CreateObject("CDN.BnkFormatyWym", string.Format("BFN_BFNID = {0}", processParms.BnkFormatId));
			IBnkImpPrzel bankImport = (IBnkImpPrzel)processParms.Session.CreateObject("CDN.BnkImpPrzel");
			bankImport.Login = processParms.Session.Login;
			bankImport.BnkFormatWym = bnkFormatWym;
			bankImport.DodawajZapisyInnychRachunkow = (processParms.SaveParams.AddOtherAccountsTransactions ? 1 : 0);
			bankImport.StronaKodowaMT940 = (int)processParms.SaveParams.CodePage;
			bankImport.RejestrID = processParms.RegisterId;
			bankImport.RaportID = processParms.ReportId;
			bankImport.ZakresDat = 1;
			bankImport.DataOd = processParms.DateFrom;
			bankImport.DataDo = processParms.DateTo;
			if (recordset != null)
			{
				bankImport.AktualizujSplitPay(recordset);
			}
			bankImport.RS = recordset;
			bankImport.DefDokKP = processParms.SaveParams.IncomeDcumentDefinition;
			bankImport.DefDokKW = processParms.SaveParams.OutcomeDcumentDefinition;
			// The balance check is enabled only for CDC webservice formats, using the balances
			// that SaveParams holds at this point.
			if (CashAndBankHelper.GetBnkExchangeFormatType(bnkFormatWym) == BnkExchangeFormatType.CdcWebservice)
			{
				bankImport.CDCSprawdzajSalda = 1;
				bankImport.CDCSaldoBO = processParms.SaveParams.OpeningBalance;
				bankImport.CDCSaldoBZ = processParms.SaveParams.CloseBalance;
			}
			else
			{
				bankImport.CDCSprawdzajSalda = 0;
			}
			bankImport.Rozliczaj = (processParms.SaveParams.SettleImportedPayments ? 1 : 0);
			bankImport.RozliczajWg = (int)processParms.SaveParams.SettleImportedPaymentsMode;
			// The lambda below captures this flag and sets it, and it is read after OpenProgress
			// returns. It therefore reflects the callback only if the callback ran before that
			// point.
			bool started = false;
			if (log != null)
			{
				IProgressEvents progressEvents = context.LogManager.StartProgressEvents();
				if (processParms.ProgressClosedEvent != null)
				{
					progressEvents.ViewsClosed += delegate
					{
						processParms.ProgressClosedEvent();
					};
				}
				// Progress is attached before Start and detached in finally, so it is released
				// even when Start throws. Exceptions are logged and swallowed, and started stays
				// false.
				progressEvents.Advise(delegate(IProgressEvents p)
				{
					try
					{
						bankImport.AdviseProgress(p);
						bankImport.Start();
						started = true;
					}
					catch (Exception exception)
					{
						log4net.LogManager.GetLogger(typeof(ImportAccountStatementsOrHistoryProcess)).Error(exception);
					}
					finally
					{
						bankImport.UnAdviseProgress();
					}
				});
				context.LogManager.OpenProgress(progressEvents);
			}
			else
			{
				// Without a log, Start runs with no progress window; a failure is logged and
				// leaves started false.
				try
				{
					bankImport.Start();
					started = true;
				}
				catch (Exception exception)
				{
					log4net.LogManager.GetLogger(typeof(ImportAccountStatementsOrHistoryProcess)).Error(exception);
				}
			}
			if (started && processParms.ClearSourceEvent != null)
			{
				processParms.ClearSourceEvent();
			}
			// The report flag and Saved are set only when Start succeeded.
			if (started)
			{
				SetRaportKB_CDCWBFlagToNonZero(processParms.ReportId);
			}
			result.Saved = started;
			return result;
		}

		/// <summary>
		/// Opens its own session, separate from the caller's, and loads the report by id. CDCWB is
		/// set to 1 and saved only when it is 0, so any nonzero value is left unchanged.
		/// </summary>
		private void SetRaportKB_CDCWBFlagToNonZero(int raportKBId)
		{
			CDNBase.IAdoSession session = context.OptimaAccess.CreateSession();
			IRaportKB raportKB = (IRaportKB)session.CreateObject("CDN.RaportyKB", "BRp_BRpID = " + raportKBId);
			if (raportKB.CDCWB == 0)
			{
				raportKB.CDCWB = 1;
				session.Save();
			}
		}
	}
}
