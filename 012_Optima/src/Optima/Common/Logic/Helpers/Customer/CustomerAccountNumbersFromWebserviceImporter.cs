/*
 * Looks up the bank account numbers registered for a customer's tax number (NIP) on the database's
 * current date. It has two routes: through an RDPFile bridge when data comes from a terminal
 * client, or by loading a downloaded assembly locally and calling its VatTaxpayers type through
 * dynamic dispatch. Either way, the outcome is reported through out parameters: the account list,
 * a request id, a CustomerAccountNumberCheckResult code and a user message built by
 * ComputeResultMessage. Failures are sorted into result codes, logged, and then rethrown as
 * exceptions that carry the computed message.
 */
using CDNBase;
using Optima.Common.DataAccess;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicAssembly;
using RDPFileLib;
using System;
using System.Collections.Generic;
using System.Reflection;
using OP_DBIMPLib;

namespace Optima.Common.Logic.Helpers.Customer
{
	/// <summary>
	/// Registers the "VATSTATUS_OPT" library name with DynamicAssemblyHandler, which supplies
	/// GetAssembly and the version update used below.
	/// </summary>
	public class CustomerAccountNumbersFromWebserviceImporter : DynamicAssemblyHandler
	{
		private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(CustomerAccountNumbersFromWebserviceImporter));
		private readonly ILogin _login;
		private IDataContext _dataContext;
		/// <summary>
		/// Cached after the first successful GetAssembly call and reused by every later lookup on
		/// this instance.
		/// </summary>
		private Assembly _assembly;
		/// <summary>
		/// Replaced with a fresh instance on every local lookup, so it holds only the most recent
		/// instance.
		/// </summary>
		private dynamic _vatTaxpayers;

		/// <summary>
		/// The parameter has the same name as the field, so "this." is required for the assignment
		/// to reach the field.
		/// </summary>
		public CustomerAccountNumbersFromWebserviceImporter(IDataContext _dataContext, ILogin login)
			: base(_dataContext, "VATSTATUS_OPT")
		{
			this._dataContext = _dataContext;
			this._login = login;
		}

		/// <summary>
		/// Calls the COM download component with the stored login and the same library name given
		/// to the base constructor, then hands over to the base update logic.
		/// </summary>
		protected override void UpdateAssemblyVersion()
		{
			IPobierzBibliotekeUslugi component = new PobierzBibliotekeUslugiClass();
			component.Login = _login;
			component.NazwaBiblioteki = "VATSTATUS_OPT";
			component.Wykonaj();

			base.UpdateAssemblyVersion();
		}

		#region GetAccoutsNumbersOnToday()

		/// <summary>
		/// Takes today's date from SQL and passes it by ref; the date written back through the ref
		/// is not returned to this method's caller.
		/// </summary>
		public List<string> GetAccoutsNumbersOnToday(string _nip, out string _idOdpytania, out CustomerAccountNumberCheckResult _result, out string _komunikat, bool _zWielkiejLitery = false)
		{
			var today = CustomerWebservicesHelper.GetTodaySQL(_dataContext);
			return GetAccoutsNumbersFromService(_nip, ref today, out _idOdpytania, out _result, out _komunikat, _zWielkiejLitery);
		}

		/// <summary>
		/// Returns null when the NIP is empty, when no numbers were obtained, or when the assembly
		/// or instance could not be created; every failure that reaches the outer catch ends in a
		/// thrown exception.
		/// </summary>
		private List<string> GetAccoutsNumbersFromService(string _nip, ref DateTime _today,
			out string _idOdpytania, out CustomerAccountNumberCheckResult _result, out string _komunikat, bool _zWielkiejLitery)
		{
			List<string> accoutsNumbersOnToday = null;
			_result = CustomerAccountNumberCheckResult.None;
			_idOdpytania = string.Empty;
			_komunikat = string.Empty;
			// Stops before any service or RDP call, so an empty NIP never loads the library.
			if (string.IsNullOrEmpty(_nip))
			{
				_result = CustomerAccountNumberCheckResult.EmptyNIP;
				_komunikat = ComputeResultMessage(_result, _nip, "", _zWielkiejLitery);
				return null;
			}

			// DateTime.MinValue means "no date supplied", in which case the SQL date is used; the
			// resolved date is written back through the ref parameter.
			DateTime today = _today != DateTime.MinValue ? _today : CustomerWebservicesHelper.GetTodaySQL(_dataContext);
			_today = today;

			// bilbioteka WEB service'u została załadowana
			bool zaladowanoBiblioteke = false;
			try
			{
				if (OptimaContext.Instance.OptimaAccess.UseDataFromTerminalClient)
				{
					if (!string.IsNullOrEmpty(_nip))
					{
						RDPFile rdp = new RDPFile();
						// If the connection test fails, the result is RDPConnectionFail, nothing
						// is thrown, and the list stays null.
						if (CustomerWebservicesHelper.TestRDPConnection(rdp))
						{
							try
							{
								string plikWynikowy = null;

								plikWynikowy = FileHelper.GetSafeTempFileName();

								_log.Debug("Before rdp.KontrahentGetAccountsNumbers(" + _nip + ", " + CustomerWebservicesHelper.GetTodaySQL(_dataContext).ToCanonicalString(false) + ", " + plikWynikowy + ")");

								// The date sent here is read again with GetTodaySQL rather than
								// taken from the local "today" variable; the account numbers are
								// written to the temp file, and the return string holds the
								// status.
								string result = rdp.KontrahentGetAccountsNumbers(_nip, CustomerWebservicesHelper.GetTodaySQL(_dataContext).ToCanonicalString(false), plikWynikowy);

								_log.Debug("After rdp.KontrahentGetAccountsNumbers; wynik = " + result);

								// Expects at least "code;requestId": for "3;abc" the result
								// becomes the enum value 3 and the request id "abc". A string
								// without a semicolon throws on index 1, and the inner catch sends
								// that to rethrow.
								string[] czesciWyniku = result.Split(';');
								_log.Debug(string.Format("After rdp.KontrahentGetAccountsNumbers; result = {0}, len(czesciWyniku) = {1}, czesciWyniku[1] = {2}", result, czesciWyniku.Length, czesciWyniku[1]));

								_result = (CustomerAccountNumberCheckResult)Convert.ToInt32(czesciWyniku[0]);
								_idOdpytania = czesciWyniku[1];

								string str = System.IO.File.ReadAllText(plikWynikowy);
								// Empty segments are dropped, so a file containing "A;;B;" yields
								// [A, B].
								var accountNumbers = str.Split(';');
								accoutsNumbersOnToday = new System.Collections.Generic.List<string>();
								for (int i = 0; i < accountNumbers.Length; i++)
								{
									if (!string.IsNullOrEmpty(accountNumbers[i]))
									{
										accoutsNumbersOnToday.Add(accountNumbers[i]);
									}
								}
							}
							catch (Exception ex)
							{
								_log.Error("rdp.KontrahentGetAccountsNumbers FAILED", ex);
								// These two messages mean the terminal side could not load the
								// library. The loaded flag stays false and nothing is rethrown, so
								// execution continues to the message step after the branches.
								if (ex.Message == "load assembly failed: VATSTATUS.dll" ||
										ex.Message == "create instance failed: VATStatus.VatTaxpayers")
								{
									_result = CustomerAccountNumberCheckResult.DllNotLoadedError;
								}
								else if (CustomerWebservicesHelper.IsDVCConnectionError(ex))
								{
									// The message is built here, with the exception text included,
									// because the check after the branches skips recomputing it
									// for DVCCommunicationError.
									zaladowanoBiblioteke = true;
									_result = CustomerAccountNumberCheckResult.DVCCommunicationError;
									_komunikat = ComputeResultMessage(_result, _nip, ex.Message, _zWielkiejLitery);
								}
								else
								{
									// Setting the flag before rethrowing makes the outer catch
									// classify the failure as OtherWebServiceError instead of
									// DllNotLoadedError.
									zaladowanoBiblioteke = true;
									throw;
								}
							}
						}
						else
						{
							_result = CustomerAccountNumberCheckResult.RDPConnectionFail;
						}
					}
				}
				else
				{
					if (_assembly == null)
					{
						_assembly = GetAssembly();
					}
					// If GetAssembly returns null, no call is made and the result stays None.
					if (_assembly != null)
					{
						zaladowanoBiblioteke = true;
						object[] args = new object[] { true };
						_vatTaxpayers = _assembly.CreateInstance("VATStatus.VatTaxpayers", false, BindingFlags.CreateInstance, null, args, System.Globalization.CultureInfo.CurrentCulture, null);

						if (_vatTaxpayers != null)
						{
							if (!string.IsNullOrEmpty(_nip))
							{
								dynamic findOneBasedOnNipResult = _vatTaxpayers.FindOneBasedOnNip(_nip, today);
								// If any link in this dynamic chain is null, the result stays None
								// and the list stays null; the message then falls through to the
								// generic error text.
								if ((findOneBasedOnNipResult != null) && (findOneBasedOnNipResult.Result != null) && (findOneBasedOnNipResult.Result.AccountNumbers != null))
								{
									_idOdpytania = findOneBasedOnNipResult.RequestId;

									accoutsNumbersOnToday = new List<string>();
									foreach (string dzisiejszyrachunek in (System.Collections.IEnumerable)findOneBasedOnNipResult.Result.AccountNumbers)
									{
										if (!string.IsNullOrEmpty(dzisiejszyrachunek))
										{
											accoutsNumbersOnToday.Add(dzisiejszyrachunek);
										}
									}

									// Yes is set only on this local route; on the RDP route the
									// code comes from the bridge's reply.
									_result = CustomerAccountNumberCheckResult.Yes;
								}
							}
							else
							{
								_result = CustomerAccountNumberCheckResult.EmptyNIP;
							}
						}
					}
				}

				if (_result != CustomerAccountNumberCheckResult.DVCCommunicationError)
				{
					_komunikat = ComputeResultMessage(_result, _nip, "", _zWielkiejLitery);
				}
			}
			catch (Exception ex)
			{
				// Every exception is converted to a result code; the original is kept only in the
				// log.
				if (ex is System.Runtime.InteropServices.COMException)
				{
					_log.Error(string.Format("KontrahentAccountsNumbersImporter.GetAccoutsNumbersFromService FAILED, zaladowanoBiblioteke = {0}, COM exception catched", zaladowanoBiblioteke), ex as System.Runtime.InteropServices.COMException);
					
					var comEx = ex as System.Runtime.InteropServices.COMException;

					// The subtraction is done in long and then cast to int. This one specific
					// error code maps to ReadOnlyMode whether or not the library was loaded.
					if ((int)(comEx.ErrorCode - 2147811328L) == 30798)
					{
						_result = CustomerAccountNumberCheckResult.ReadOnlyMode;
					}
					else if (!zaladowanoBiblioteke)
					{
						_result = CustomerAccountNumberCheckResult.DllNotLoadedError;
					}
					else
					{
						_result = CustomerAccountNumberCheckResult.OtherWebServiceError;
					}
				}
				else
				{
					_log.Error(string.Format("KontrahentAccountsNumbersImporter.GetAccoutsNumbersFromService FAILED, zaladowanoBiblioteke = {0}, not-COM exception catched", zaladowanoBiblioteke), ex);

					if (!zaladowanoBiblioteke)
					{
						_result = CustomerAccountNumberCheckResult.DllNotLoadedError;
					}
					else
					{
						_result = CustomerAccountNumberCheckResult.OtherWebServiceError;
						// HTTP errors leave as OptimaMessageException, skipping the message
						// building and logging below.
						if (CustomerWebservicesHelper.IsHttpError(ex))
						{
							throw new OptimaMessageException(OptimaMessageId.KntImportNrRach_BlednyLinkURL);
						}
					}
				}
				var otherErrorMessage = TryGetExceptionMessage(ex);
				_komunikat = ComputeResultMessage(_result, _nip, otherErrorMessage, _zWielkiejLitery);
				
				_log.Error(otherErrorMessage, ex);

				// Every other failure reaches the caller as a plain Exception whose Message is the
				// computed user text.
				throw new Exception(_komunikat); 
			}

			return accoutsNumbersOnToday;
		}

		/// <summary>
		/// Adds only the first inner exception: "A" with inner "B" gives "A B"; deeper inner
		/// exceptions are ignored.
		/// </summary>
		private string TryGetExceptionMessage(Exception ex)
		{
			var message = ex.Message;
			if (ex.InnerException != null)
			{
				message += string.Format(" {0}", ex.InnerException.Message);
			}
			return message;
		}

		/// <summary>
		/// Turns a result code into localized text formatted with the NIP, and for some codes with
		/// the error text. The RDP and CIV login flags choose between message variants.
		/// </summary>
		private string ComputeResultMessage(CustomerAccountNumberCheckResult _result, string _nip, string _otherWebserviceErrorMessage, bool _zWielkiejLitery)
		{
			string komunikat;
			var isRDP = OptimaContext.Instance.OptimaAccess.UseDataFromTerminalClient;
			var isCIV = OptimaContext.Instance.LoginData.CIV;
			if (_result == CustomerAccountNumberCheckResult.Yes)
			{
				// Success produces an empty string, so the capitalization step below leaves it
				// unchanged.
				komunikat = "";
			}
			else if (_result == CustomerAccountNumberCheckResult.EmptyNIP)
			{
				komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_pusty_NIP);
			}
			else if (_result == CustomerAccountNumberCheckResult.NoInternetConnection)
			{
				komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_brak_połączenia_z_internetem, _nip);
			}
			else if (_result == CustomerAccountNumberCheckResult.CannotConnectWebservice)
			{
				komunikat = string.Format(Logic.Properties.CustomerResources.kntWeryfNrRach_brak_połączenia_z_webserwisem, _nip);
			}
			else if (_result == CustomerAccountNumberCheckResult.NoGuarranty)
			{
				komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_brak_gwarancji, _nip);
			}
			else if (_result == CustomerAccountNumberCheckResult.ReadOnlyMode)
			{
				komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_read_only_mode, _nip);
			}
			else if (_result == CustomerAccountNumberCheckResult.RDPConnectionFail)
			{
				if (isCIV)
				{
					komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_blad, _nip, Logic.Properties.CustomerResources.blad_RDP_CIV_FAIL);
				}
				else
				{
					komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_blad, _nip, Logic.Properties.CustomerResources.blad_RDP_TS_FAIL);
				}
			}
			else if (_result == CustomerAccountNumberCheckResult.DVCCommunicationError)
			{
				komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_blad, _nip, _otherWebserviceErrorMessage);
			}
			else if (_result == CustomerAccountNumberCheckResult.DllNotLoadedError)
			{
				// CIV is checked first, so when both flags are set the CIV text is used.
				if (isRDP || isCIV) 
				{
					if (isCIV)
					{
						komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_blad, _nip, Logic.Properties.CustomerResources.blad_RDP_CIV_LOAD_ASSEMBLY_FAIL);
					}
					else
					{
						komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_blad, _nip, Logic.Properties.CustomerResources.blad_RDP_TS_LOAD_ASSEMBLY_FAIL);
					}
				}
				else
				{
					komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_blad_ladowania_dll, _nip);
				}
			}
			else if (_result == CustomerAccountNumberCheckResult.OtherWebServiceError)
			{
				if (isRDP || isCIV)
				{
					komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_inny_błąd_zgłaszany_przez_webserwis_RDP, _nip, _otherWebserviceErrorMessage);
				}
				else
				{
					komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_inny_błąd_zgłaszany_przez_webserwis, _nip, _otherWebserviceErrorMessage);
				}
			}
			else
			{
				// Covers None and any code not listed above.
				komunikat = string.Format(Logic.Properties.CustomerResources.kntImportNrRach_inny_błąd, _nip);
			}

			// Uppercases only the first character, so "błąd x" becomes "Błąd x"; an empty message
			// is returned unchanged.
			if (_zWielkiejLitery)
			{
				if (komunikat.Length == 1)
				{
					komunikat = komunikat.ToUpper();
				}
				else if (komunikat.Length > 1)
				{
					komunikat = komunikat.Sub(0, 1).ToUpper() + komunikat.Sub(1);
				}
			}
			
			return komunikat;
		}

		#endregion GetAccoutsNumbersOnToday()
	}
}
