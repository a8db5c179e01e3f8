/*
 * Reads a customer's bank account numbers from a webservice by tax ID, adds the new ones to the
 * customer as payment schemes and can autonumber the customer's acronym. The public overloads
 * without a context use OptimaContext.Instance. Import runs in steps: ReadCustomerAccountsNumbers
 * returns the numbers joined with ';'. The import overload splits them, drops numbers the customer
 * already holds and adds a scheme for each remaining one. Bank objects are looked up by bank
 * number and cached for one import call. Saving happens only in the overloads that opened the
 * customer object themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CDNHeal;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Services;
using Optima.Common.Messages;

namespace Optima.Common.Logic.Helpers.Customer
{
	/// <summary>
	/// Keeps the webservice importer between calls, so one instance reuses it for every read.
	/// </summary>
	public class CustomerImportHelper
	{
		private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(CustomerImportHelper));

		/// <summary>
		/// Created on the first read and kept for later reads, using the context of that first
		/// call.
		/// </summary>
		private CustomerAccountNumbersFromWebserviceImporter _accountNumbersImporter;

		public void AutonumberCustomerAcronymIfNeeded(int _kntID)
		{
			AutonumberCustomerAcronymIfNeeded(_kntID, OptimaContext.Instance);
		}

		public void AutonumberCustomerAcronymIfNeeded(int _kntID, OptimaContext _context)
		{
			AutonumberCustomerAcronymIfNeeded(null, _kntID, _context);
		}

		public void AutonumberCustomerAcronymIfNeeded(IKontrahent _kontrahent)
		{
			AutonumberCustomerAcronymIfNeeded(_kontrahent, OptimaContext.Instance);
		}

		public void AutonumberCustomerAcronymIfNeeded(IKontrahent _kontrahent, OptimaContext _context)
		{
			AutonumberCustomerAcronymIfNeeded(_kontrahent, 0, _context);
		}

		/// <summary>
		/// Takes either a loaded customer or an ID. If both are given, the object wins. It does
		/// nothing when neither is given or the autonumbering config flag is off.
		/// </summary>
		private void AutonumberCustomerAcronymIfNeeded(IKontrahent _kontrahent, int _kntID, OptimaContext _context)
		{
			if (_kontrahent == null && _kntID == 0 || !_context.ConfigAccess.GetBoolValue("AutonumAkronimowKontrahentow"))
			{
				return;
			}
			IKontrahent iKontrahent = _kontrahent ?? _getCustomerByID(_kntID, _context);
			string value = _context.ConfigAccess.GetValue("AutonumAkronimowKontrahentowP1").Trim();
			string value2 = _context.ConfigAccess.GetValue("AutonumAkronimowKontrahentowP2").Trim();
			string value3 = _context.ConfigAccess.GetValue("AutonumAkronimowKontrahentowDomyslnaGrupa").Trim();
			// The default group is set before AutonumerujAkronim so that call sees it. This
			// happens only when either config part equals the literal "Grupa".
			if ((value == "Grupa" || value2 == "Grupa") && !string.IsNullOrEmpty(value3))
			{
				iKontrahent.Grupa = value3;
			}
			iKontrahent.AutonumerujAkronim(1);
			// Only a customer loaded here by ID is saved. A customer object passed in by the
			// caller is left for the caller to save.
			if (_kontrahent == null && _kntID != 0)
			{
				iKontrahent.Session.Save();
			}
		}

		public ReadOrImportCustomerAccountsNumbersResult ImportCustomerAccountNumbers(int _kntID)
		{
			return ImportCustomerAccountNumbers(_kntID, OptimaContext.Instance, false);
		}

		public ReadOrImportCustomerAccountsNumbersResult ImportCustomerAccountNumbersForOCR(int _kntID)
		{
			return ImportCustomerAccountNumbers(_kntID, OptimaContext.Instance, true);
		}

		/// <summary>
		/// Opens its own session and loads the customer by ID. With _forOCR set, the webservice
		/// read acts only as a gate: a null result, a failed read, an empty list or more than 100
		/// numbers returns without importing. The import call below then does its own read.
		/// </summary>
		public ReadOrImportCustomerAccountsNumbersResult ImportCustomerAccountNumbers(int _kntID, OptimaContext _context, bool _forOCR)
		{
			CDNBase.IAdoSession iAdoSession = _context.OptimaAccess.CreateSession();
			IKontrahent iKontrahent = iAdoSession.CreateObject("CDN.Kontrahenci", $"Knt_KntID = {_kntID}") as IKontrahent;
			if (_forOCR)
			{
				ReadOrImportCustomerAccountsNumbersResult readOrImportCustomerAccountsNumbersResult = ReadCustomerAccountsNumbers(iKontrahent.Nip, _context);
				if (readOrImportCustomerAccountsNumbersResult == null)
				{
					return null;
				}
				if (!readOrImportCustomerAccountsNumbersResult.isOK || string.IsNullOrEmpty(readOrImportCustomerAccountsNumbersResult.readAccountNumbers))
				{
					return readOrImportCustomerAccountsNumbersResult;
				}
				List<string> list = readOrImportCustomerAccountsNumbersResult.readAccountNumbers.Split(';').ToList();
				if (list == null || list.Count == 0 || list.Count > 100)
				{
					return readOrImportCustomerAccountsNumbersResult;
				}
			}
			ReadOrImportCustomerAccountsNumbersResult readOrImportCustomerAccountsNumbersResult2 = ImportCustomerAccountNumbers(iKontrahent, _context);
			// The session is saved only when the import succeeded and added at least one number,
			// so a call with nothing new leaves the database untouched.
			if (readOrImportCustomerAccountsNumbersResult2.isOK && readOrImportCustomerAccountsNumbersResult2.addedAccountNumbersCount != 0)
			{
				iAdoSession.Save();
			}
			return readOrImportCustomerAccountsNumbersResult2;
		}

		public ReadOrImportCustomerAccountsNumbersResult ImportCustomerAccountNumbers(IKontrahent _kontrahent)
		{
			return ImportCustomerAccountNumbers(_kontrahent, OptimaContext.Instance);
		}

		public ReadOrImportCustomerAccountsNumbersResult ImportCustomerAccountNumbers(IKontrahent _kontrahent, OptimaContext _context)
		{
			ReadOrImportCustomerAccountsNumbersResult readOrImportCustomerAccountsNumbersResult = ReadCustomerAccountsNumbers(_kontrahent.Nip, _context);
			if (!readOrImportCustomerAccountsNumbersResult.isOK)
			{
				return readOrImportCustomerAccountsNumbersResult;
			}
			// An empty read becomes a null list. The next overload then returns a success result
			// with zero numbers added.
			return ImportCustomerAccountNumbers(_kontrahent, (!string.IsNullOrEmpty(readOrImportCustomerAccountsNumbersResult.readAccountNumbers)) ? readOrImportCustomerAccountsNumbersResult.readAccountNumbers.Split(';').ToList() : null, readOrImportCustomerAccountsNumbersResult.queryID, _context);
		}

		/// <summary>
		/// Result code 1 makes isOK true, so an empty list, or a list whose numbers are all
		/// duplicates, reports success with zero added. A stop requested through _log makes the
		/// method return null instead of a partial result.
		/// </summary>
		public ReadOrImportCustomerAccountsNumbersResult ImportCustomerAccountNumbers(IKontrahent _kontrahent, List<string> _accountNumbersList, string _idOdpytania, OptimaContext _context, ILog _log = null)
		{
			_logger.Debug("ImportCustomerAccountNumbers - start");
			ReadOrImportCustomerAccountsNumbersResult readOrImportCustomerAccountsNumbersResult = new ReadOrImportCustomerAccountsNumbersResult();
			readOrImportCustomerAccountsNumbersResult.webserviceNipOperationResultInt = 1;
			if (_accountNumbersList == null || _accountNumbersList.Count == 0)
			{
				return readOrImportCustomerAccountsNumbersResult;
			}
			readOrImportCustomerAccountsNumbersResult.readAccountNumbers = _accountNumbersListToString(_accountNumbersList);
			_logger.Debug($"ImportCustomerAccountNumbers - before foreach (string accountNumberToAdd in _accountNumbersList); _accountNumbersList.Count = {_accountNumbersList.Count}");
			List<string> list = new List<string>();
			foreach (string accountNumberToAdd in _accountNumbersList)
			{
				bool flag = false;
				// An existing scheme counts as a duplicate under the loose comparison in
				// _isDupWRegardToLeadingLattersAndNumbers, not only under exact equality.
				foreach (ISchematPlatnosci schematyPlatnosci in _kontrahent.SchematyPlatnosci)
				{
					if (_isDupWRegardToLeadingLattersAndNumbers(schematyPlatnosci.RachunekNr, accountNumberToAdd))
					{
						flag = true;
						break;
					}
				}
				if (!flag)
				{
					list.Add(accountNumberToAdd);
				}
			}
			_logger.Debug($"ImportCustomerAccountNumbers - after foreach (string accountNumberToAdd in _accountNumbersList); accountNumbersListNotDupWithOld.Count = {list.Count}");
			if (list.Count == 0)
			{
				return readOrImportCustomerAccountsNumbersResult;
			}
			// Every new scheme gets the first payment form whose FPl_Typ is 2.
			int num = Convert.ToInt32(_context.Data.SqlUtils.GetSqlScalar("SELECT TOP 1 FPl_FPlID FROM CDN.FormyPlatnosci WHERE FPl_Typ = 2", false));
			OP_KASBOLib.IFormaPlatnosci formaPlatnosci = (OP_KASBOLib.IFormaPlatnosci)_kontrahent.Session.CreateObject("CDN.FormyPlatnosci", "Fpl_FplID = " + num.ToString());
			// Shared across the loop so each bank number is queried at most once per call.
			Dictionary<string, OP_KASBOLib.Bank> _banksDict = new Dictionary<string, OP_KASBOLib.Bank>();
			CustomerAccountNumberStatusHistorySaver customerAccountNumberStatusHistorySaver = new CustomerAccountNumberStatusHistorySaver(_context.Data, _context.LoginData.Login);
			DateTime todaySQL = CustomerWebservicesHelper.GetTodaySQL(_context.Data);
			_logger.Debug($"ImportCustomerAccountNumbers - before foreach (string accountNumberToAdd in accountNumbersListNotDupWithOld); accountNumbersListNotDupWithOld.Count = {list.Count}");
			int num2 = 1;
			foreach (string item in list)
			{
				if (_log != null)
				{
					_log.Append(EventType.Debug, item + " (#" + num2++ + ")");
				}
				// A history entry with result Yes is written only for numbers that were actually
				// added.
				if (_importCustomerAccountNumber(_kontrahent, item, formaPlatnosci, ref _banksDict, _idOdpytania, _context))
				{
					readOrImportCustomerAccountsNumbersResult.addedAccountNumbersCount++;
					customerAccountNumberStatusHistorySaver.SaveHistoryItem(_kontrahent, item, todaySQL, CustomerAccountNumberCheckResult.Yes, _idOdpytania);
				}
				if (_log != null && _log.StopRequested)
				{
					readOrImportCustomerAccountsNumbersResult = null;
					break;
				}
			}
			_logger.Debug($"ImportCustomerAccountNumbers - after foreach (string accountNumberToAdd in accountNumbersListNotDupWithOld); returning {readOrImportCustomerAccountsNumbersResult}");
			return readOrImportCustomerAccountsNumbersResult;
		}

		private IKontrahent _getCustomerByID(int _kntID, OptimaContext _context)
		{
			return _context.OptimaAccess.CreateSession().CreateObject("CDN.Kontrahenci", $"Knt_KntID = {_kntID}") as IKontrahent;
		}

		/// <summary>
		/// Removes spaces and hyphens and compares. If that fails, it strips up to two leading
		/// non-numeric characters from each value and compares again. For example, "PL 61-1090"
		/// becomes "PL611090", then "611090", which matches "611090".
		/// </summary>
		private bool _isDupWRegardToLeadingLattersAndNumbers(string _accountNumber1, string _accountNumber2)
		{
			string text = _accountNumber1.Replace(" ", "").Replace("-", "");
			string text2 = _accountNumber2.Replace(" ", "").Replace("-", "");
			if (text == text2)
			{
				return true;
			}
			for (int i = 1; i <= 2; i++)
			{
				// The Length > 1 check keeps at least one character in the string.
				if (text.Length > 1 && !text.Sub(0, 1).IsNumeric())
				{
					text = text.Sub(1);
				}
				if (text2.Length > 1 && !text2.Sub(0, 1).IsNumeric())
				{
					text2 = text2.Sub(1);
				}
			}
			if (text == text2)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds a scheme to the customer's collection for the given number. It returns true once
		/// the fields are set; any failure ends it with an exception instead of false.
		/// </summary>
		private bool _importCustomerAccountNumber(IKontrahent _kontrahent, string _accountNo, OP_KASBOLib.IFormaPlatnosci _fp, ref Dictionary<string, OP_KASBOLib.Bank> _banksDict, string _idOdpytania, OptimaContext _context)
		{
			bool result = false;
			OP_KASBOLib.Bank bankFromAccountNo = _getBankFromAccountNo(_kontrahent, _accountNo, ref _banksDict, _context);
			ISchematPlatnosci iSchematPlatnosci = _kontrahent.SchematyPlatnosci.AddNew(null) as ISchematPlatnosci;
			// The COM error mapped to RuleWEliminWRSPStad is ignored here and below; any other COM
			// error is rethrown.
			try
			{
				iSchematPlatnosci.Podmiot = (IPodmiot)_kontrahent;
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				if (ex.ErrorCode.ToOptimaMessageId() != OptimaMessageId.RuleWEliminWRSPStad)
				{
					throw;
				}
			}
			try
			{
				iSchematPlatnosci.FormaPlatnosci = _fp;
			}
			catch (System.Runtime.InteropServices.COMException ex2)
			{
				if (ex2.ErrorCode.ToOptimaMessageId() != OptimaMessageId.RuleWEliminWRSPStad)
				{
					throw;
				}
			}
			iSchematPlatnosci.Procent = 100m;
			iSchematPlatnosci.Bank = (IBank)bankFromAccountNo;
			iSchematPlatnosci.RachunekNr = _accountNo;
			// The IBAN flag uses a new KasaBankService, while the bank lookup uses
			// _context.KasaBank.
			iSchematPlatnosci.IBAN = ((new KasaBankService(_context).CzyNumerRachunkuIBANOK_Bool(_accountNo, false, false)) ? 1 : 0);
			// The value is 1 only when the collection count, taken after AddNew, is exactly 1.
			iSchematPlatnosci.SetReszta((_kontrahent.SchematyPlatnosci.Count == 1) ? 1 : 0);
			result = true;
			((CDNBase.IStempel)(iSchematPlatnosci.Stempel)).RejestrOperacjiUstawOpis("Weryfikacja numeru rachunku bankowego " + _accountNo + " dla numeru NIP " + _kontrahent.Nip + "; wynik: pozytywny.");
			return result;
		}

		/// <summary>
		/// Tries to parse the number as IBAN, then as classic format, to get the bank number. If
		/// neither parse works, the bank number stays empty and null is returned without a lookup.
		/// </summary>
		private OP_KASBOLib.Bank _getBankFromAccountNo(IKontrahent _kontrahent, string _accountNo, ref Dictionary<string, OP_KASBOLib.Bank> _banksDict, OptimaContext _context)
		{
			OP_KASBOLib.Bank result = null;
			string nrbs = "";
			string remainingDigitsStr = "";
			if (_context.KasaBank.CzyNumerRachunkuIBANOK_bool(_accountNo, false, false))
			{
				_context.KasaBank.RozbijNumerRachunkuIBAN(_accountNo, ref nrbs, ref remainingDigitsStr);
			}
			else if (_context.KasaBank.CzyNumerRachunkuKlasycznyOK_bool(_accountNo, false, false))
			{
				_context.KasaBank.RozbijNumerRachunkuKlasyczny(_accountNo, ref nrbs, ref remainingDigitsStr);
			}
			if (!string.IsNullOrEmpty(nrbs))
			{
				// A cached null is also returned, so a bank number that failed once is not queried
				// again.
				if (_banksDict.TryGetValue(nrbs, out result))
				{
					return result;
				}
				try
				{
					// Single quotes are doubled because the bank number is placed inside a quoted
					// filter string.
					result = _kontrahent.Session.CreateObjectRO("CDN.Banki", (CDNBase.eOpenMode)1, "BNa_Numer = '" + nrbs.Replace("'", "''") + "'") as OP_KASBOLib.Bank;
				}
				catch (Exception)
				{
				}
				finally
				{
					// Runs even when the lookup throws, so the key is cached with a null value.
					// Add cannot collide, because TryGetValue just missed this key.
					_banksDict.Add(nrbs, result);
				}
			}
			return result;
		}

		public ReadOrImportCustomerAccountsNumbersResult ReadCustomerAccountNumbers(string _nip)
		{
			return ReadCustomerAccountsNumbers(_nip, OptimaContext.Instance);
		}

		public ReadOrImportCustomerAccountsNumbersResult ReadCustomerAccountsNumbers(string _nip, OptimaContext _context)
		{
			_logger.Debug("ReadCustomerAccountsNumbers - start");
			if (_accountNumbersImporter == null)
			{
				_accountNumbersImporter = new CustomerAccountNumbersFromWebserviceImporter(_context.Data, _context.LoginData.Login);
			}
			string idOdpytania;
			CustomerAccountNumberCheckResult operationResult;
			string outputMessage;
			// The importer returns the query ID, the result code and a message through out
			// parameters; all of them are copied into the result.
			List<string> accoutsNumbersOnToday = _accountNumbersImporter.GetAccoutsNumbersOnToday(_nip, out idOdpytania, out operationResult, out outputMessage, true);
			_logger.Debug("ReadCustomerAccountsNumbers - after importer.GetAccoutsNumbersOnToday");
			ReadOrImportCustomerAccountsNumbersResult readOrImportCustomerAccountsNumbersResult = new ReadOrImportCustomerAccountsNumbersResult();
			readOrImportCustomerAccountsNumbersResult.queryID = idOdpytania;
			readOrImportCustomerAccountsNumbersResult.outputMessage = outputMessage;
			readOrImportCustomerAccountsNumbersResult.webserviceNipOperationResultInt = (int)operationResult;
			readOrImportCustomerAccountsNumbersResult.readAccountNumbers = _accountNumbersListToString(accoutsNumbersOnToday);
			_logger.Debug("ReadCustomerAccountsNumbers - returning...");
			return readOrImportCustomerAccountsNumbersResult;
		}

		/// <summary>
		/// Joins the numbers with ';', for example ["A","B"] becomes "A;B". A null list gives null,
		/// and an empty list gives "". Callers split on ';' to get the list back.
		/// </summary>
		private string _accountNumbersListToString(List<string> _accountNumbersList)
		{
			if (_accountNumbersList == null)
			{
				return null;
			}
			string text = "";
			int num = 0;
			foreach (string accountNumbers in _accountNumbersList)
			{
				if (num++ == 0)
				{
					text = accountNumbers;
					continue;
				}
				text = text + ";" + accountNumbers;
			}
			return text;
		}
	}
}
