/*
 * Imports one day's bank statement for a cash/bank register, found by its symbol, as a Chat ERP
 * command. ExecuteCore checks the symbol and date parameters, resolves the register ID and account
 * number, finds or creates a report that covers the date, and reads the import format of the
 * register's bank. It then passes all of this to ImportAccountStatementsOrHistoryProcess with
 * fixed save options. A single session is opened in ExecuteCore and shared by report creation, the
 * document definition lookups and the import. The result is enabled only when the process reports
 * that it saved, and exceptions inside the try block are logged and stored on the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using AccountStatementImportData;
using AiAssistantCommands;
using CDNBase;
using CDNHeal;
using CommandAttributes;
using KasaBankBraReaders;
using KasaBankBrpReaders;
using log4net;
using Optima.Common;
using Optima.Common.Enums;
using Optima.Common.Licensing;
using Optima.Common.Logic.AiAssistant;
using Optima.Common.Logic.CashAndBank.BnkServices;
using Optima.Common.Logic.DataReaders;
using SmartAssembly.Attributes;

namespace AccountStatementImport
{
	/// <summary>
	/// Polecenie Chat ERP: pobranie wyciągu bankowego za wskazany dzień dla rejestru.
	/// </summary>
	[AiAssistantCommandAttribute(AiAssistantCommandType.ImportAccountStatementFromBnkServiceAiAssistantCommand)]
	[DoNotPrune]
	[DoNotPruneType]
	internal class ImportAccountStatementCommand : LicensedCommandBase<ImportAccountStatementArgs>
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(ImportAccountStatementCommand));

		public override IReadOnlyCollection<ProcedureId> ProcedureIds()
		{
			return new[] { ProcedureId.ImportAccountStatementsOrHistoryWithProgress, ProcedureId.ViewAndEditAccountStatementSettlementChange };
		}

		public override IReadOnlyCollection<License> Licenses()
		{
			return new[] { License.Administrator, License.Operator };
		}

		protected override void ExecuteCore(IDictionary<string, object> parameters, ImportAccountStatementArgs result)
		{
			// The result starts disabled, so every early return below leaves a failed result.
			result.IsEnabled(false);
			if (!HasParameter(parameters, "symbol_rachunku"))
			{
				return;
			}
			string symbol = parameters["symbol_rachunku"].ToString();
			if (string.IsNullOrEmpty(symbol))
			{
				return;
			}

			if (!HasParameter(parameters, "data"))
			{
				return;
			}

			string dataStr = parameters["data"].ToString();
			// ParseExact throws on any other layout, and because it runs before the try block,
			// this method neither logs nor stores that exception.
			DateTime date = DateTime.ParseExact(dataStr, "yyyy-MM-dd", CultureInfo.InvariantCulture);

			string accountNumber = null;

			try
			{
				// Szukamy rejestru/rachunku na podstawie symbolu i daty
				var importProcess = new ImportAccountStatementsOrHistoryProcess(this.Context);

				using (var session = this.Context.OptimaAccess.CreateSession() as AdoSessionClass)
				{
					int registerId;
					// GetAccount throws when no register has this symbol; the catch below logs and
					// records that exception.
					GetAccount(symbol, out registerId, out accountNumber);
					// Report creation may save through this session before the import starts.
					int reportId = GetReportId(registerId, date, session);

					int bnkFormatId = GetBnkFormat(registerId);

					// DateFrom and DateTo are the same date, so exactly one day is fetched.
					var processResult = importProcess.ImportAccountStatementOrHistory(
						new ImportAccountStatementsOrHistoryProcessParameters
						{
							Session = session,
							RegisterId = registerId,
							ReportId = reportId,
							DateFrom = date,
							DateTo = date,
							BnkFormatId = bnkFormatId,
							FetchParams = new ImportAccountStatementsOrHistoryProcessFetchFromBankParameters(),
							SaveParams = new ImportAccountStatementsOrHistoryProcessSaveToDbParameters
							{
								IncomeDcumentDefinition = GetDocumentDef("DomyslnaNumeracjaKP", session),
								OutcomeDcumentDefinition = GetDocumentDef("DomyslnaNumeracjaKW", session),
								AddOtherAccountsTransactions = false,
								CodePage = StronaKodowa.StronaKodowaPROGRES,
								SettleImportedPayments = true,
								SettleImportedPaymentsMode = RozliczajPrzyImporcieWg.NAZWIE
							}
						}, null);

					// The account number and symbol are filled in even when Saved is false.
					result.IsEnabled(processResult.Saved);
					result.numer_rachunku = accountNumber;
					result.symbol_rachunku = symbol;
				}
			}
			catch (Exception exc)
			{
				Logger.Error("Wystąpił błąd podczas pobierania przez Chata ERP wyciągu bankowego z dnia " + dataStr + " dla rejestru " + symbol +".", exc);
				result.SetException(exc);
			}
		}

		/// <summary>
		/// Reads the register ID and account number by symbol. If several registers share the
		/// symbol, the first row of an unordered query is used.
		/// </summary>
		private void GetAccount(string symbol, out int braId, out string accountNumber)
		{
			var q = new KasaBankBraDataReader(this.Context);
			var dt = ((IDataReaderQueryResult)q.Select("BRa_BRaID, BRa_RachunekNr")
				.FromDefaultSource()
				.Where("BRa_Symbol = @symbol"))
				.GetSqlDataTable(new SqlParameter("@symbol", SqlDbType.NVarChar) { Value = symbol });

			if (dt.Rows.Count == 0)
			{
				throw new Exception("No account found for symbol: " + symbol);
			}

			braId = Convert.ToInt32(dt.Rows[0]["BRa_BRaID"]);
			accountNumber = Convert.ToString(dt.Rows[0]["BRa_RachunekNr"]);
		}

		/// <summary>
		/// Matches a closed report when the date lies between its opening and closing dates,
		/// inclusive of both. It matches an open report, one with no closing date, when the date is
		/// on or after its opening date. A result of 0 is treated as no match and triggers
		/// CreateReportKB.
		/// </summary>
		private int GetReportId(int braId, DateTime date, AdoSessionClass session)
		{
			var q = new KasaBankBrpDataReader(this.Context);
			var dt = ((IDataReaderQueryResult)q.Select("BRp_BRpID")
				.FromDefaultSource()
				.Where("BRp_BRaID = @braId AND ((BRp_DataZam IS NOT NULL AND @date BETWEEN BRp_DataDok AND BRp_DataZam) OR (BRp_DataZam IS NULL AND @date >= BRp_DataDok))"))
				.GetSqlInt(new SqlParameter("@braId", SqlDbType.Int) { Value = braId }, new SqlParameter("@date", SqlDbType.DateTime) { Value = date });

			if (dt == 0)
			{
				dt = CreateReportKB(braId, date, session);
			}

			return dt;
		}

		/// <summary>
		/// Adds a report for the register that opens and closes on the requested day. It saves the
		/// session at once so the new ID is available, and returns that ID.
		/// </summary>
		private static int CreateReportKB(int braId, DateTime date, AdoSessionClass session)
		{
			var reg = (OP_KASBOLib.Rachunek)session.CreateObject("CDN.Rachunki", string.Format("BRa_BRaID = {0}", braId));
			var raport = (OP_KASBOLib.IRaportKB)((ICollection)session.CreateObject("CDN.RaportyKB", null)).AddNew(null);
			raport.Rachunek = reg;
			raport.DataOtw = date;
			raport.DataZam = date;
			session.Save();
			return raport.ID;
		}

		/// <summary>
		/// Takes the register's bank name entry and returns that bank's import format column.
		/// </summary>
		private int GetBnkFormat(int braId)
		{
			return Context.Data.SqlUtils.GetSqlInt(@"SELECT BNa_FormatImp FROM cdn.BnkNazwy WHERE BNa_BNaID = (SELECT BRa_BNaID FROM cdn.BnkRachunki WHERE BRa_BRaID = @braId)",
				false, new SqlParameter("@braId", SqlDbType.Int) { Value = braId });
		}

		/// <summary>
		/// Reads a document definition ID from configuration under the given key. A value of 0
		/// yields null rather than a loaded definition.
		/// </summary>
		private DefinicjaDokumentu GetDocumentDef(string argument, AdoSessionClass session)
		{
			int id = Context.ConfigAccess.GetIntValue(argument);
			if (id == 0)
			{
				return null;
			}
			return (DefinicjaDokumentu)session.CreateObject("CDN.DefinicjeDokumentow", string.Format("Ddf_DDfID = {0}", id));
		}
	}
}
