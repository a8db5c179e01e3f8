/*
 * Checks whether a bank account number is registered for a tax number on a given day, returning a
 * CustomerWebserviceNipOperationResult plus a user-facing message. GetStatusOnDate and
 * GetStatusWithQueryIdentifier first look for a matching row in cdn.KntWeryfRachHist. When no row
 * matches, they call GetStatusFromService, and GetStatusFromServiceOnToday calls it directly.
 * GetStatusFromService uses either a dynamically loaded VATStatus assembly or an RDP call,
 * depending on the login's CIV flag. Yes and No outcomes can then be written back through
 * CustomerAccountNumberStatusHistorySaver, and every message comes from ComputeResultMessage.
 */
using CDNHeal;
using Microsoft.CSharp.RuntimeBinder;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicAssembly;
using Optima.Common.Logic.Helpers.Customer;
using Optima.Common.Logic.Properties;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Helpers.Customer
{
	/// <summary>
	/// Passes the library name "VATSTATUS_OPT" to the DynamicAssemblyHandler base, and
	/// GetStatusFromService loads the assembly through that base's GetAssembly.
	/// </summary>
	public class CustomerAccountNumberChecker
		: DynamicAssemblyHandler
	{
		private static readonly log4net.ILog LOG = log4net.LogManager.GetLogger(typeof(CustomerAccountNumberChecker));

		/// <summary>
		/// Handed to the library-fetch object in UpdateAssemblyVersion and to every history saver
		/// this class creates.
		/// </summary>
		private readonly CDNBase.ILogin login;

		private IDataContext _dataContext;
		/// <summary>
		/// Loaded lazily by GetStatusFromService and then kept for the instance's lifetime; while
		/// GetAssembly keeps returning null, each call tries again because the null check repeats.
		/// </summary>
		private Assembly assembly;

		/// <summary>
		/// Late-bound VatTaxpayers instance, recreated on each plugin-path call; a missing member
		/// surfaces only at runtime and is caught by the general catch in GetStatusFromService.
		/// </summary>
		dynamic vatTaxpayersCIV;

		public CustomerAccountNumberChecker(IDataContext _dataContext, CDNBase.ILogin login)
			: base(_dataContext, "VATSTATUS_OPT")
		{
			this._dataContext = _dataContext;
			this.login = login;
		}

		/// <summary>
		/// The fetch object gets the login and the same library name given to the base constructor,
		/// and it runs before the base version update rather than after it.
		/// </summary>
		protected override void UpdateAssemblyVersion()
		{
			// przed sprawdzeniem wersji biblioteki, sprawdzamy czy ona w ogóle nie jest aktualna
			// tzn. jest w ogóle administracja bibliotekami
			// bo jak nie ma to pewnie bibliotek uslug nie znalazł
			OP_DBIMPLib.PobierzBibliotekeUslugiClass pbu = new OP_DBIMPLib.PobierzBibliotekeUslugiClass();
			pbu.Login = this.login;
			pbu.NazwaBiblioteki = "VATSTATUS_OPT";
			pbu.Wykonaj();

			base.UpdateAssemblyVersion();
		}

		/// <summary>
		/// Reads the server's current date and forwards it by ref; GetStatusOnDate never reassigns
		/// it, so the caller's date is unchanged.
		/// </summary>
		public CustomerWebserviceNipOperationResult GetStatusOnToday(int _kntID, string _nip, string _rachunekNr, out string _idOdpytania,
																bool _saveInHistory, CDNBase.IAdoSession _saveSession,
																out string _komunikat, bool _zWielkiejLitery = false)
		{
			DateTime _dt = this.GetTodaySQL();
			return GetStatusOnDate(_kntID, _nip, _rachunekNr, ref _dt, out _idOdpytania, _saveInHistory, _saveSession, out _komunikat, _zWielkiejLitery);
		}

		/// <summary>
		/// A stored history row for the same contractor, tax number, normalized account and exact
		/// date is returned without calling the service; otherwise the service is asked, and Yes/No
		/// results are optionally saved under _dt.
		/// </summary>
		public CustomerWebserviceNipOperationResult GetStatusOnDate(int _kntID, string _nip, string _rachunekNr, ref DateTime _dt,
																out string _idOdpytania, bool _saveInHistory, CDNBase.IAdoSession _saveSession,
																out string _komunikat, bool _zWielkiejLitery = false)
		{
			var status = CustomerWebserviceNipOperationResult.None;
			_idOdpytania = String.Empty;
			_komunikat = String.Empty;

			// A zero contractor id returns None with empty outputs, before any database or service
			// access.
			if (_kntID == 0)
			{
				return CustomerWebserviceNipOperationResult.None;
			}

			// Null or empty account numbers stop here with the EmptyAccountNumber message, so no
			// SQL is built from them.
			if (String.IsNullOrEmpty(_rachunekNr))
			{
				status = CustomerWebserviceNipOperationResult.EmptyAccountNumber;
				_komunikat = ComputeResultMessage(status, _rachunekNr, "", _zWielkiejLitery);
				return status;
			}

			// Only this normalized form is compared with KWRH_RachunekNr; the raw _rachunekNr is
			// what goes into messages and into GetStatusFromService, which normalizes again
			// itself.
			var rachunekNr = CustomerHelperUtils.NormalizedAccountNumberWithoutPLPrefix(_rachunekNr);

			DateTime _data_dni = GetTodaySQL();

			// najpierw sprawdzamy czy aby ten nr rach dla tego nipu nie jest juz w historii pod ta data
			string strsql = String.Format(@"SELECT KWRH_Status, KWRH_Data, KWRH_IdOdpytania FROM cdn.KntWeryfRachHist WHERE KWRH_KntID = {0} AND KWRH_Nip = '{1}' AND KWRH_RachunekNr = '{2}' AND KWRH_Data = {3}",
									_kntID, _nip?.Replace("'", "''"), rachunekNr?.Replace("'", "''"), _dt.ToSql(this._dataContext.ServerType));
			// Single quotes in the tax number and account were doubled before being placed in the
			// SQL text, and the date is rendered by ToSql for the current server type.
			System.Data.DataTable sqlResult = this._dataContext.SqlUtils.GetSqlDataTable(strsql, false);
			string idOdpytania;
			// Only the first matching row is read; the stored integer is cast straight back to the
			// enum, and the message is rebuilt rather than stored.
			if (sqlResult.Rows.Count > 0)
			{
				var row = sqlResult.Rows[0];
				status = (CustomerWebserviceNipOperationResult) Convert.ToInt32(row["KWRH_Status"]);
				_idOdpytania = Convert.ToString(row["KWRH_IdOdpytania"]);

				_komunikat = ComputeResultMessage(status, _rachunekNr, "", _zWielkiejLitery);
				return status;
			}

			// Reached only when no history row matched, so every such call goes to the external
			// service.
			status = GetStatusFromService(_nip, _rachunekNr, _dt, out idOdpytania, out _komunikat, _zWielkiejLitery);

			if (_saveInHistory)
			{
				// Only Yes and No are persisted; failures such as EmptyNIP or DllNotLoadedError
				// are never cached, so the next call queries the service again.
				if ((status == CustomerWebserviceNipOperationResult.Yes)
					|| (status == CustomerWebserviceNipOperationResult.No))
				{
					// A new saver is created per save and writes on the caller's _saveSession.
					CustomerAccountNumberStatusHistorySaver saver = new CustomerAccountNumberStatusHistorySaver(this._dataContext, this.login);
					saver.SaveHistoryItem(_saveSession, _kntID, _nip, _rachunekNr, _dt, status, idOdpytania);
				}
			}

			// zwracamy wynik sprawdzenia rachunku
			return status;
		}

		/// <summary>
		/// Looks up history by request id instead of date. On a hit, the stored date comes back
		/// through _dt and _idOdpytania stays as passed; on a miss, today's server date is checked
		/// and the new request id replaces _idOdpytania.
		/// </summary>
		public CustomerWebserviceNipOperationResult GetStatusWithQueryIdentifier(int _kntID, string _nip, string _rachunekNr, ref string _idOdpytania,
																out DateTime _dt, bool _saveInHistory, CDNBase.IAdoSession _saveSession,
																out string _komunikat, bool _zWielkiejLitery = false)
		{
			var status = CustomerWebserviceNipOperationResult.None;
			// Stays MinValue on the early returns for a zero id or an empty account, so callers
			// should check the status before using the date.
			_dt = DateTime.MinValue;
			_komunikat = String.Empty;

			if (_kntID == 0)
			{
				return CustomerWebserviceNipOperationResult.None;
			}

			if (String.IsNullOrEmpty(_rachunekNr))
			{
				status = CustomerWebserviceNipOperationResult.EmptyAccountNumber;
				_komunikat = ComputeResultMessage(status, _rachunekNr, "", _zWielkiejLitery);
				return status;
			}

			string rachunekNr = CustomerHelperUtils.NormalizedAccountNumberWithoutPLPrefix(_rachunekNr);

			DateTime _data_dni = GetTodaySQL();

			// najpierw sprawdzamy czy aby ten nr rach dla tego nipu nie jest juz w historii z tą datą odpytania
			string strsql = String.Format(@"SELECT KWRH_Status, KWRH_Data, KWRH_IdOdpytania FROM cdn.KntWeryfRachHist WHERE KWRH_KntID = {0} AND KWRH_Nip = '{1}' AND KWRH_RachunekNr = '{2}' AND KWRH_IdOdpytania = '{3}'",
									_kntID, _nip?.Replace("'", "''"), rachunekNr?.Replace("'", "''"), _idOdpytania?.Replace("'", "''"));
			System.Data.DataTable sqlResult = this._dataContext.SqlUtils.GetSqlDataTable(strsql, false);
			string idOdpytania;
			if (sqlResult.Rows.Count > 0)
			{
				var row = sqlResult.Rows[0];
				status = (CustomerWebserviceNipOperationResult) Convert.ToInt32(row["KWRH_Status"]);
				// The stored check date, not today, is returned, so the caller learns when that
				// earlier query was made.
				_dt = Convert.ToDateTime(row["KWRH_Data"]);

				_komunikat = ComputeResultMessage(status, _rachunekNr, "", _zWielkiejLitery);
				return status;
			}

			// With no row for the given id, the fresh check uses today's server date, and that
			// date is both returned and used when saving.
			_dt = GetTodaySQL();
			status = GetStatusFromService(_nip, _rachunekNr, _dt, out idOdpytania, out _komunikat, _zWielkiejLitery);
			_idOdpytania = idOdpytania;

			if (_saveInHistory)
			{
				if ((status == CustomerWebserviceNipOperationResult.Yes)
					|| (status == CustomerWebserviceNipOperationResult.No))
				{
					CustomerAccountNumberStatusHistorySaver saver = new CustomerAccountNumberStatusHistorySaver(this._dataContext, this.login);
					saver.SaveHistoryItem(_saveSession, _kntID, _nip, _rachunekNr, _dt, status, idOdpytania);
				}
			}

			// zwracamy wynik sprawdzenia rachunku
			return status;
		}

		/// <summary>
		/// Skips the history lookup and always calls the service, taking the tax number and id from
		/// the contractor object.
		/// </summary>
		public CustomerWebserviceNipOperationResult GetStatusFromServiceOnToday(IKontrahent _kontrahent, string _rachunekNr, out string _idOdpytania,
																				bool _saveInHistory, CDNBase.IAdoSession _saveSession,
																				out string _komunikat, bool _zWielkiejLitery = false)
		{
			var status = CustomerWebserviceNipOperationResult.None;
			_idOdpytania = String.Empty;
			_komunikat = String.Empty;

			// A null contractor returns None with empty outputs and no service call.
			if (_kontrahent is null)
			{
				return status;
			}

			if (String.IsNullOrEmpty(_rachunekNr))
			{
				status = CustomerWebserviceNipOperationResult.EmptyAccountNumber;
				_komunikat = ComputeResultMessage(status, _rachunekNr, "", _zWielkiejLitery);
				return status;
			}

			DateTime _data = GetTodaySQL();

			status = GetStatusFromService(_kontrahent.Nip, _rachunekNr, _data,
												out _idOdpytania, out _komunikat, _zWielkiejLitery);

			if (_saveInHistory)
			{
				if ((status == CustomerWebserviceNipOperationResult.Yes)
					|| (status == CustomerWebserviceNipOperationResult.No))
				{
					CustomerAccountNumberStatusHistorySaver saver = new CustomerAccountNumberStatusHistorySaver(this._dataContext, this.login);
					LOG.Debug("Saving history item for account number checking");

					if (_saveSession is not null)
					{
						// zakladamy, ze jestesmy juz na sesji (np. w kontrolowaniu dokumentu z pola FormaPl
						// dopiero po zakonczeniu operacji - donotice/execute message - i jestesmy w transakcji
						// (przyklad: Handel->Paragony, wywolanie z "Zmiana wartosci pola FormaPl na Przelew"
						saver.SaveHistoryItem(_saveSession, _kontrahent.ID, _kontrahent.Nip, _rachunekNr, _data,
												status, _idOdpytania);
					}
					else
					{
						// zakladamy, ze dopiero zaczynamy robic sesje (np. karta kontrahenta, zapis edytowanego kontrahenta
						// do bazy i okno weryfikacji numeru rachunku - wystartuje zaraz po zapisie)
						saver.SaveHistoryItem(_kontrahent, _rachunekNr, _data,
												status, _idOdpytania);
					}
					LOG.Debug("Saved");
				}
			}

			// zwracamy wynik sprawdzenia rachunku
			return status;
		}

		/// <summary>
		/// Core lookup shared by all entry points. The outer catch turns any exception into a
		/// status and message, so callers get a result instead of an exception.
		/// </summary>
		private CustomerWebserviceNipOperationResult GetStatusFromService(string _nip, string _rachunekNr, DateTime _dt,
																			out string _idOdpytania, out string _komunikat, bool _zWielkiejLitery = false)
		{
			var status = CustomerWebserviceNipOperationResult.None;
			_idOdpytania = String.Empty;
			_komunikat = String.Empty;

			if (String.IsNullOrEmpty(_rachunekNr))
			{
				status = CustomerWebserviceNipOperationResult.EmptyAccountNumber;
				_komunikat = ComputeResultMessage(status, _rachunekNr, "", _zWielkiejLitery);
				return status;
			}

			string rachunekNr = CustomerHelperUtils.NormalizedAccountNumberWithoutPLPrefix(_rachunekNr);

			// DateTime.MinValue acts as "today": a caller passing MinValue gets the server date
			// from GetTodaySQL.
			DateTime _data_dni = _dt != DateTime.MinValue ? _dt : GetTodaySQL();

			// Tells the outer catch which status to use: a failure while this is false is reported
			// as DllNotLoadedError, and after it becomes true as OtherWebServiceError.
			bool zaladowanoBiblioteke = false;

			try
			{
				// CIV false selects the plugin assembly path; CIV true selects the RDP path
				// further down.
				if (!OptimaContext.Instance.LoginData.CIV)
				{
					// wywołanie usługi plugin-based

					if (this.assembly == null)
					{
						this.assembly = this.GetAssembly(false);
					}

					if (this.assembly != null)
					{
						zaladowanoBiblioteke = true;

						// webserwis RVL
						object[] ctorArgs = new object[] { true };
						// The constructor gets the single argument true and the type name is
						// matched case-sensitively; a null result leaves status at None.
						vatTaxpayersCIV = assembly.CreateInstance("VATStatus.VatTaxpayers", false,
																	BindingFlags.CreateInstance, null, ctorArgs,
																	System.Globalization.CultureInfo.CurrentCulture,
																	null);

						if (vatTaxpayersCIV != null)
						{
							// czy wiemy, że taka usługa istnieje

							// jesli nip pusty to blad, nie sprawdzamy
							if (!String.IsNullOrEmpty(_nip))
							{
								LOG.Debug("Calling kontrahentAccountNumberChecker.CheckBasedOnNip...");
								// First asks whether the account is assigned to this tax number,
								// keeping that request id whichever way it answers.
								dynamic record1 = vatTaxpayersCIV.CheckBasedOnNip(_nip, rachunekNr, _data_dni);
								LOG.Debug("Called");
								if (record1.IsAccountAssigned)
								{
									status = CustomerWebserviceNipOperationResult.Yes;
									_idOdpytania = record1.RequestId;
								}
								else
								{
									status = CustomerWebserviceNipOperationResult.No;
									_idOdpytania = record1.RequestId;

									//za drugim razem szukamy wszystkiego po numerze
									LOG.Debug("Calling kontrahentAccountNumberChecker.FindOneBasedOnBankAccount...");
									// Second lookup by account alone; if any returned entry's Nip
									// equals _nip by plain string comparison, No becomes Yes and
									// the second request id replaces the first.
									dynamic record2 = vatTaxpayersCIV.FindOneBasedOnBankAccount(rachunekNr, _data_dni);
									LOG.Debug("Called");

                                    // A null or empty Result leaves the No status and the first
                                    // request id from the tax-number check.
                                    if (record2.Result != null && record2.Result.Length > 0)
                                    {
                                        var results = record2.Result;
                                        foreach (var resultItem in results)
                                        {
                                            if (resultItem.Nip == _nip)
                                            {
                                                status = CustomerWebserviceNipOperationResult.Yes;
                                                _idOdpytania = record2.RequestId;
                                                break;
                                            }
                                        }
                                    }
								}
							}
							else
							{
								status = CustomerWebserviceNipOperationResult.EmptyNIP;
							}
						}
					}
					else
					{
						// nie , żebyśmy nie znaleźli pliku biblioteki, tylko w ogóle nam się nie udało razem z administracją
						status = CustomerWebserviceNipOperationResult.None;
					}
				}
				else
				{
					// wywołanie webserwis RDP

					if (!String.IsNullOrEmpty(_nip))
					{
						// nowy sposob sprawdnia numeru rachunku bankowego
						RDPFileLib.RDPFile rdp = new RDPFileLib.RDPFile();

						// testujemy polaczenie z internetem
						if (CustomerWebservicesHelper.TestRDPConnection(rdp))
						{
							try
							{
								LOG.Debug($"Before rdp.KontrahentGetAccountNumberStatus({_nip}, {rachunekNr}, {CustomerWebservicesHelper.GetTodaySQL(this._dataContext).ToCanonicalString(false)}");
								// The reply is split on ';': the first part is the numeric status
								// and the optional second part the request id. For example,
								// "1;ABC" gives enum value 1 and id "ABC", and a reply with no ';'
								// gives an empty id.
								var result = rdp.KontrahentGetAccountNumberStatus(_nip, rachunekNr, CustomerWebservicesHelper.GetTodaySQL(this._dataContext).ToCanonicalString(false));
								var czesciWyniku = result.Split(';');
								LOG.Debug($"After rdp.KontrahentGetAccountNumberStatus; result = {result}, len(czesciWyniku) = {czesciWyniku.Length}, czesciWyniku[0] = {czesciWyniku[0]}");
								// A non-numeric first part throws a FormatException. That is not a
								// DVC error, so it is rethrown and ends up as OtherWebServiceError
								// in the outer catch.
								status = (CustomerWebserviceNipOperationResult) Convert.ToInt32(czesciWyniku[0]);
								_idOdpytania = czesciWyniku.Length > 1 ? czesciWyniku[1] : "";
							}
							catch (Exception ex)
							{
								LOG.Error("rdp.KontrahentGetAccountNumberStatus FAILED", ex);

								// These two exact messages map to DllNotLoadedError without
								// setting the flag, so the outer catch is never reached for them.
								if (ex.Message == "load assembly failed: VATSTATUS.dll"
									|| ex.Message == "create instance failed: VATStatus.VatTaxpayers")
								{
									status = CustomerWebserviceNipOperationResult.DllNotLoadedError;
								}
								else if (CustomerWebservicesHelper.IsDVCConnectionError(ex))
								{
									// The message for a DVC error is built here from the exception
									// text, and the check below keeps it from being overwritten.
									zaladowanoBiblioteke = true;
									status = CustomerWebserviceNipOperationResult.DVCCommunicationError;
									_komunikat = ComputeResultMessage(status, _nip, ex.Message, _zWielkiejLitery);
								}
								else
								{
									// nie powinno być juz żadnych błędów
									zaladowanoBiblioteke = true;
									// The flag is set before rethrowing, so the outer catch
									// classifies this as OtherWebServiceError and not a load
									// failure.
									throw;
								}
							}
						}
						else
						{
							// The connection test failed, so the status service is not called at
							// all.
							status = CustomerWebserviceNipOperationResult.RDPConnectionFail;
						}
					}
					else
					{
						status = CustomerWebserviceNipOperationResult.EmptyNIP;
					}
				}

				// Every status except DVCCommunicationError gets its standard message here,
				// because the DVC message was already built with the exception text.
				if (status != CustomerWebserviceNipOperationResult.DVCCommunicationError)
				{
					_komunikat = ComputeResultMessage(status, _rachunekNr, "", _zWielkiejLitery);
				}
			}
			catch (Exception exc)
			{
				string errorMessage;

				// COM exceptions are logged separately from other exceptions, and the read-only
				// case is checked only for them.
				if (exc is COMException)
				{
					COMException coE = exc as COMException;
					LOG.Error(String.Format("KontrahentAccountNumberCheckerHandler.GetStatusFromService FAILED, zaladowanoBiblioteke = {0}, COM exception catched",
										zaladowanoBiblioteke),
							coE);

					// When the COM error code, after subtracting the fixed offset, equals the
					// checked value, the status becomes ReadOnlyMode whatever the library flag
					// says.
					if ((int)(coE.ErrorCode - 2147811328L) == 30798)
					{
						status = CustomerWebserviceNipOperationResult.ReadOnlyMode;
					}
					else
					{
						if (!zaladowanoBiblioteke)
						{
							status = CustomerWebserviceNipOperationResult.DllNotLoadedError;
						}
						else
						{
							status = CustomerWebserviceNipOperationResult.OtherWebServiceError;
						}
					}
				}
				else
				{
					LOG.Error(String.Format("KontrahentAccountNumberCheckerHandler.GetStatusFromService FAILED, zaladowanoBiblioteke = {0}, not-COM exception catched",
										zaladowanoBiblioteke),
							exc);

					if (!zaladowanoBiblioteke)
					{
						status = CustomerWebserviceNipOperationResult.DllNotLoadedError;
					}
					else
					{
						status = CustomerWebserviceNipOperationResult.OtherWebServiceError;
					}
				}

				// The exception text, including one inner message, becomes the extra detail for
				// error statuses in ComputeResultMessage.
				errorMessage = ComputeExceptionMessage(exc);
				_komunikat = ComputeResultMessage(status, _rachunekNr, errorMessage, _zWielkiejLitery);

				LOG.Error(_komunikat, exc);
			}

			return status;
		}

		/// <summary>
		/// Joins the outer message and one level of inner message with a space, ignoring deeper
		/// levels; for example, "A" with inner "B" gives "A B".
		/// </summary>
		private string ComputeExceptionMessage(Exception exc)
		{
			var msg = exc.Message;
			if (exc.InnerException is not null)
			{
				msg += String.Format(" {0}", exc.InnerException.Message);
			}

			return msg;
		}

		/// <summary>
		/// Maps each status to a resource format, with the account number as the first argument and
		/// the extra error text as the second where the format uses one. The CIV flag selects
		/// RDP-specific wording for DllNotLoadedError and OtherWebServiceError, and any status not
		/// listed, including None, gets the generic error text.
		/// </summary>
		private string ComputeResultMessage(CustomerWebserviceNipOperationResult _status, string _rachunekNr,
											string _otherWebserviceErrorMessage, bool _zWielkiejLitery)
		{
			string komunikat = "";

			bool rdpCiv = OptimaContext.Instance.LoginData.CIV;

			if (_status == CustomerWebserviceNipOperationResult.Yes)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_numer_rachunku_jest_w_wykazie_podatników_VAT, _rachunekNr);
			}
			else if (_status == CustomerWebserviceNipOperationResult.No)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_numer_rachunku_nie_jest_w_wykazie_podatników_VAT, _rachunekNr);
			}
			else if (_status == CustomerWebserviceNipOperationResult.EmptyAccountNumber)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_pusty_NrRach);
			}
			else if (_status == CustomerWebserviceNipOperationResult.EmptyNIP)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_pusty_NIP, _rachunekNr);
			}
			else if (_status == CustomerWebserviceNipOperationResult.NIPError)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_niepoprawny_NIP, _rachunekNr);
			}
			else if (_status == CustomerWebserviceNipOperationResult.NoInternetConnection)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_brak_połączenia_z_internetem, _rachunekNr);
			}
			else if (_status == CustomerWebserviceNipOperationResult.CannotConnectWebservice)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_brak_połączenia_z_webserwisem, _rachunekNr);
			}
			else if (_status == CustomerWebserviceNipOperationResult.RDPConnectionFail)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_blad, _rachunekNr, CustomerResources.blad_RDP_CIV_FAIL);
			}
			else if (_status == CustomerWebserviceNipOperationResult.DVCCommunicationError)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_blad, _rachunekNr, _otherWebserviceErrorMessage);
			}
			else if (_status == CustomerWebserviceNipOperationResult.DllNotLoadedError)
			{
				if (rdpCiv)
				{
					komunikat = String.Format(CustomerResources.kntWeryfNrRach_blad, _rachunekNr, CustomerResources.blad_RDP_CIV_LOAD_ASSEMBLY_FAIL);
				}
				else
				{
					komunikat = String.Format(CustomerResources.kntWeryfNrRach_blad_ladowania_dll, _rachunekNr);
				}
			}
			else if (_status == CustomerWebserviceNipOperationResult.OtherWebServiceError)
			{
				if (rdpCiv)
				{
					komunikat = String.Format(CustomerResources.kntWeryfNrRach_inny_błąd_zgłaszany_przez_webserwis_RDP, _rachunekNr, _otherWebserviceErrorMessage);
				}
				else
				{
					komunikat = String.Format(CustomerResources.kntWeryfNrRach_inny_błąd_zgłaszany_przez_webserwis, _rachunekNr, _otherWebserviceErrorMessage);
				}
			}
			else if (_status == CustomerWebserviceNipOperationResult.NoGuarranty)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_brak_gwarancji, _rachunekNr);
			}
			else if (_status == CustomerWebserviceNipOperationResult.ReadOnlyMode)
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_read_only_mode, _rachunekNr);
			}
			else
			{
				komunikat = String.Format(CustomerResources.kntWeryfNrRach_inny_błąd, _rachunekNr);
			}

			// The length checks leave an empty message unchanged and upper-case a one-character
			// message whole; longer messages get only their first character upper-cased.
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

		/// <summary>
		/// Six statuses count as critical; all others return false, including Yes, No, None,
		/// EmptyNIP, EmptyAccountNumber, NIPError, RDPConnectionFail and ReadOnlyMode.
		/// </summary>
		public bool IsCriticalFail(CustomerWebserviceNipOperationResult _result)
		{
			switch (_result)
			{
				case CustomerWebserviceNipOperationResult.NoInternetConnection:
				case CustomerWebserviceNipOperationResult.DllNotLoadedError:
				case CustomerWebserviceNipOperationResult.DVCCommunicationError:
				case CustomerWebserviceNipOperationResult.CannotConnectWebservice:
				case CustomerWebserviceNipOperationResult.OtherWebServiceError:
				case CustomerWebserviceNipOperationResult.NoGuarranty:
					return true;

				default:
					break;
			}

			return false;
		}

		#region ramki odczyt z serwera

		/// <summary>
		/// Gives the "today" used for the default check dates and for history saves on the today
		/// paths.
		/// </summary>
		public DateTime GetTodaySQL()
		{
			return CustomerWebservicesHelper.GetTodaySQL(this._dataContext);
		}

		#endregion
	}
}
