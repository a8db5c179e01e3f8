/*
 * Sends registration data (debt-collection consents, phone and invoices) to the Apfino service,
 * fetches payment links for trade documents and writes them into cdn.BnkZdarzenia, and hands
 * payment transfers to TransferInvoicesPriv. Most public methods with a _showWaitWindow flag run a
 * private worker inside LogManager.StartOpenWait. They capture any exception in a local and
 * rethrow it once StartOpenWait has returned. A service timeout is reported through an out flag
 * instead of an exception. Every wrapper is built from the shared flurlClient field, and the
 * payments wrapper also takes accessToken; each method copies the wrapper's client, and for
 * payments its token, back in a finally block, so the next call starts from that state. Payment
 * links flow from TrNID2Payments (SQL to Payment objects) through the payments wrapper into
 * SaveDocumentPaymentLinks.
 */
using ApfinoService.Wrapper.Debtcollection;
using ApfinoService.Wrapper.Payments;
using ApfinoService.Wrapper.Portal;
using ApfinoService.Wrapper.Registration;
using CDNBase;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Optima.Common.Logic.Apfino
{
	public partial class ApfinoOptimaWrapper
	{
		/// <summary>
		/// Metoda wywołuje usługę sprawdzenia zgód debtcollection i ignoruje wyjątki timeout.
		/// </summary>
		private ApfinoService.Model.Consent[] GetRegistrationDebtcollectionConsentsSafe(string _applicationId, out bool _timeoutOccurred)
		{
			// The flag starts false and only the timeout catch sets it, so a null return means a
			// timeout only when the flag is true.
			_timeoutOccurred = false;
			// The wrapper is seeded with the current shared client; the finally block below takes
			// the client back from it.
			ApfinoServiceWrapperRegistration wrapperRegistration = new ApfinoServiceWrapperRegistration(flurlClient, useFastClient: true);
			try
			{
				ApfinoService.Model.RegistrationDebtcollectionConsentsRequest request = new ApfinoService.Model.RegistrationDebtcollectionConsentsRequest
				{
					ApplicationId = _applicationId
				};

				ApfinoService.Model.RegistrationDebtcollectionConsentsResponse response =
					wrapperRegistration.GetRegistrationDebtcollectionConsents(request);

				// The Consents array from the response is returned as received, without checks or
				// copying.
				return response.Consents;
			}
			catch (ApfinoService.Errors.ApfinoTimeoutException)
			{
				// Only ApfinoTimeoutException is swallowed here; any other exception propagates to
				// the caller.
				_timeoutOccurred = true;
				return null;
			}
			finally
			{
				// Runs on success, timeout and failure alike, so the shared flurlClient always
				// follows the wrapper's client after the call.
				flurlClient = wrapperRegistration.flurlClientObject;
			}
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji danych debtcollection dla wielu faktur (dokumentów handlowych).
		/// </summary>
		public void SendRegistrationDebtcollectionData(string _applicationId, string _phone, string[] _consents, int[] _dokumentyHaMagIDs, out bool _timeoutOccurred, bool _showWaitWindow)
		{
			// A local is needed because C# forbids using an out parameter inside an anonymous
			// delegate; the value is copied to _timeoutOccurred at the end.
			bool timeoutOccurred = false;
			if (_showWaitWindow)
			{
				// The delegate stores the exception instead of letting it escape, and the check
				// after StartOpenWait rethrows it so the caller still sees the failure.
				Exception generalException = null;
				optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
				{
					try
					{
						// Overload resolution picks the private worker, which has the same
						// parameters minus _showWaitWindow.
						SendRegistrationDebtcollectionData(_applicationId, _phone, _consents, _dokumentyHaMagIDs, out timeoutOccurred);
					}
					catch (Exception ex)
					{
						generalException = ex;
					}
				});
				if (generalException != null)
					throw generalException;
			}
			else
				SendRegistrationDebtcollectionData(_applicationId, _phone, _consents, _dokumentyHaMagIDs, out timeoutOccurred);
			// Reached on both paths, so the out value reflects the worker's result whether or not
			// the wait window was shown.
			_timeoutOccurred = timeoutOccurred;
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji danych debtcollection dla brak faktur.
		/// </summary>
		public void SendRegistrationDebtcollectionData(string _applicationId, string _phone, string[] _consents, out bool _timeoutOccurred, bool _showWaitWindow)
		{
			// Same wait-window pattern as the invoice-ID overload, but the worker sends the
			// debt-collection request with no invoices.
			bool timeoutOccurred = false;
			if (_showWaitWindow)
			{
				Exception generalException = null;
				optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
				{
					try
					{
						SendRegistrationDebtcollectionData(_applicationId, _phone, _consents, out timeoutOccurred);
					}
					catch (Exception ex)
					{
						generalException = ex;
					}
				});
				if (generalException != null)
					throw generalException;
			}
			else
				SendRegistrationDebtcollectionData(_applicationId, _phone, _consents, out timeoutOccurred);
			_timeoutOccurred = timeoutOccurred;
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji danych debtcollection dla wielu faktur (dokumentów handlowych).
		/// </summary>
		private void SendRegistrationDebtcollectionData(string _applicationId, string _phone, string[] _consents, int[] _dokumentyHaMagIDs, out bool _timeoutOccurred)
		{
			// The worker variants all follow one shape: build a wrapper from flurlClient, send one
			// request, turn a timeout into the out flag, and copy the client back in finally.
			_timeoutOccurred = false;
			ApfinoServiceWrapperRegistration wrapperRegistration = new ApfinoServiceWrapperRegistration(flurlClient, useFastClient: true);
			try
			{
				// The IDs are mapped into service invoices with ActionType.Debtcollection before
				// the request is built, so a failure while loading them also ends in the finally
				// block.
				ApfinoService.Model.Invoice[] invoices = LoadInvoices(_dokumentyHaMagIDs, ActionType.Debtcollection);

				ApfinoService.Model.RegistrationDebtcollectionDataRequest request = new ApfinoService.Model.RegistrationDebtcollectionDataRequest
				{
					ApplicationId = _applicationId,
					Phone = _phone,
					Consents = _consents,
					Invoices = invoices
				};
				// The return inside try still runs the finally block that stores the wrapper's
				// client.
				wrapperRegistration.SendRegistrationDebtcollectionData(request);
				return;
			}
			catch (ApfinoService.Errors.ApfinoTimeoutException)
			{
				_timeoutOccurred = true;
				return;
			}
			finally
			{
				flurlClient = wrapperRegistration.flurlClientObject;
			}
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji danych debtcollection dla brak faktur.
		/// </summary>
		private void SendRegistrationDebtcollectionData(string _applicationId, string _phone, string[] _consents, out bool _timeoutOccurred)
		{
			_timeoutOccurred = false;
			ApfinoServiceWrapperRegistration wrapperRegistration = new ApfinoServiceWrapperRegistration(flurlClient, useFastClient: true);
			try
			{
				// An empty array rather than null, so the request always carries an Invoices list.
				ApfinoService.Model.Invoice[] invoices = new ApfinoService.Model.Invoice[] {};

				ApfinoService.Model.RegistrationDebtcollectionDataRequest request = new ApfinoService.Model.RegistrationDebtcollectionDataRequest
				{
					ApplicationId = _applicationId,
					Phone = _phone,
					Consents = _consents,
					Invoices = invoices
				};
				wrapperRegistration.SendRegistrationDebtcollectionData(request);
				return;
			}
			catch (ApfinoService.Errors.ApfinoTimeoutException)
			{
				_timeoutOccurred = true;
				return;
			}
			finally
			{
				flurlClient = wrapperRegistration.flurlClientObject;
			}
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji danych debtcollection dla pojedynczej faktury.
		/// </summary>
		public void SendRegistrationDebtcollectionData(string _applicationId, string _phone, string[] _consents, CDNHlmn.DokumentHaMag _dokumentHaMag, out bool _timeoutOccurred, bool _showWaitWindow)
		{
			// Single-document variant of the wait-window pattern; the DokumentHaMag object is
			// passed through to the worker unchanged.
			bool timeoutOccurred = false;
			if (_showWaitWindow)
			{
				Exception generalException = null;
				optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
				{
					try
					{
						SendRegistrationDebtcollectionData(_applicationId, _phone, _consents, _dokumentHaMag, out timeoutOccurred);
					}
					catch (Exception ex)
					{
						generalException = ex;
					}
				});
				if (generalException != null)
					throw generalException;
			}
			else
				SendRegistrationDebtcollectionData(_applicationId, _phone, _consents, _dokumentHaMag, out timeoutOccurred);
			_timeoutOccurred = timeoutOccurred;
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji danych debtcollection dla pojedynczej faktury.
		/// </summary>
		private void SendRegistrationDebtcollectionData(string _applicationId, string _phone, string[] _consents, CDNHlmn.DokumentHaMag _dokumentHaMag, out bool _timeoutOccurred)
		{
			_timeoutOccurred = false;
			ApfinoServiceWrapperRegistration wrapperRegistration = new ApfinoServiceWrapperRegistration(flurlClient, useFastClient: true);
			try
			{
				// The one document is mapped with MapInvoice and wrapped in a one-element array,
				// giving the same request shape as the multi-invoice path.
				ApfinoService.Model.Invoice[] invoices = new ApfinoService.Model.Invoice[]
				{
					MapInvoice(_dokumentHaMag, ActionType.Debtcollection)
				};

				ApfinoService.Model.RegistrationDebtcollectionDataRequest request = new ApfinoService.Model.RegistrationDebtcollectionDataRequest
				{
					ApplicationId = _applicationId,
					Phone = _phone,
					Consents = _consents,
					Invoices = invoices
				};
				wrapperRegistration.SendRegistrationDebtcollectionData(request);
				return;
			}
			// dalsza obsługa timeout w warstwie prezentacji
			catch (ApfinoService.Errors.ApfinoTimeoutException)
			{
				_timeoutOccurred = true;
				return;
			}
			finally
			{
				flurlClient = wrapperRegistration.flurlClientObject;
			}
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji wielu faktur (dokumentów handlowych).
		/// </summary>
		public void SendRegistrationInvoicesData(string _applicationId, int[] _dokumentyHaMagIDs, out bool _timeoutOccurred, bool _showWaitWindow)
		{
			// Wait-window wrapper for registering the listed documents; the ID array is passed
			// through unchanged.
			bool timeoutOccurred = false;
			if (_showWaitWindow)
			{
				Exception generalException = null;
				optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
				{
					try
					{
						SendRegistrationInvoicesData(_applicationId, _dokumentyHaMagIDs, out timeoutOccurred);
					}
					catch (Exception ex)
					{
						generalException = ex;
					}
				});
				if (generalException != null)
					throw generalException;
			}
			else
				SendRegistrationInvoicesData(_applicationId, _dokumentyHaMagIDs, out timeoutOccurred);
			_timeoutOccurred = timeoutOccurred;
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji wszystkich faktur.
		/// </summary>
		public void SendRegistrationInvoicesData(string _applicationId, out bool _timeoutOccurred, bool _showWaitWindow)
		{
			// Same as the ID-array overload except that the worker receives null IDs.
			bool timeoutOccurred = false;
			if (_showWaitWindow)
			{
				Exception generalException = null;
				optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
				{
					try
					{
						// Null for the ID array selects the worker's empty-invoice branch.
						SendRegistrationInvoicesData(_applicationId, null, out timeoutOccurred);
					}
					catch (Exception ex)
					{
						generalException = ex;
					}
				});
				if (generalException != null)
					throw generalException;
			}
			else
				SendRegistrationInvoicesData(_applicationId, null, out timeoutOccurred);
			_timeoutOccurred = timeoutOccurred;
		}

		// Uwaga: wywolanie _dokumentyHaMagIDs = null  -> rejestracja wszystkich faktur.
		private void SendRegistrationInvoicesData(string _applicationId, int[] _dokumentyHaMagIDs, out bool _timeoutOccurred)
		{
			_timeoutOccurred = false;
			ApfinoServiceWrapperRegistration wrapperRegistration = new ApfinoServiceWrapperRegistration(flurlClient, useFastClient: true);
			try
			{
				// A null ID array gives an empty Invoices array; otherwise the IDs are loaded with
				// ActionType.Debtcollection, the same action type as the debt-collection methods.
				ApfinoService.Model.Invoice[] invoices = _dokumentyHaMagIDs != null ? LoadInvoices(_dokumentyHaMagIDs, ActionType.Debtcollection) : new ApfinoService.Model.Invoice[] { };

				// Unlike the debt-collection request, this one carries only the application ID and
				// invoices, with no phone or consents.
				ApfinoService.Model.RegistrationInvoicesDataRequest request = new ApfinoService.Model.RegistrationInvoicesDataRequest
				{
					ApplicationId = _applicationId,
					Invoices = invoices
				};
				wrapperRegistration.SendRegistrationInvoicesData(request);
				return;
			}
			catch (ApfinoService.Errors.ApfinoTimeoutException)
			{
				_timeoutOccurred = true;
				return;
			}
			finally
			{
				flurlClient = wrapperRegistration.flurlClientObject;
			}
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji pojedynczej faktury (dokumentu handlowego).
		/// </summary>
		public void SendRegistrationInvoiceData(string _applicationId, CDNHlmn.DokumentHaMag _dokumentHaMag, out bool _timeoutOccurred, bool _showWaitWindow)
		{
			// Wait-window wrapper for registering one document through the invoices request.
			bool timeoutOccurred = false;
			if (_showWaitWindow)
			{
				Exception generalException = null;
				optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
				{
					try
					{
						SendRegistrationInvoiceData(_applicationId, _dokumentHaMag, out timeoutOccurred);
					}
					catch (Exception ex)
					{
						generalException = ex;
					}
				});
				if (generalException != null)
					throw generalException;
			}
			else
				SendRegistrationInvoiceData(_applicationId, _dokumentHaMag, out timeoutOccurred);
			_timeoutOccurred = timeoutOccurred;
		}

		/// <summary> 
		/// Metoda wywołuje wrapper rejestracji pojedynczej faktury.
		/// </summary>
		private void SendRegistrationInvoiceData(string _applicationId, CDNHlmn.DokumentHaMag _dokumentHaMag, out bool _timeoutOccurred)
		{
			_timeoutOccurred = false;
			ApfinoServiceWrapperRegistration wrapperRegistration = new ApfinoServiceWrapperRegistration(flurlClient, useFastClient: true);
			try
			{
				// One mapped invoice in a one-element array, so the service receives the same
				// request type as the multi-invoice path.
				ApfinoService.Model.Invoice[] invoices = new ApfinoService.Model.Invoice[]
				{
					MapInvoice(_dokumentHaMag, ActionType.Debtcollection)
				};

				ApfinoService.Model.RegistrationInvoicesDataRequest request = new ApfinoService.Model.RegistrationInvoicesDataRequest
				{
					ApplicationId = _applicationId,
					Invoices = invoices
				};
				wrapperRegistration.SendRegistrationInvoicesData(request);
				return;
			}
			// dalsza obsługa timeout w warstwie prezentacji
			catch (ApfinoService.Errors.ApfinoTimeoutException)
			{
				_timeoutOccurred = true;
				return;
			}
			finally
			{
				flurlClient = wrapperRegistration.flurlClientObject;
			}
		}

		/// <summary>
		/// Metoda wywołuje usługę pobierania linków do zapłaty.
		/// </summary>
		/// <param name="_dokumentyHaMagIDs"></param>
		/// <returns>Ilosc dokumentów ha mag, dla których poprawnie pobrano linki.</returns>
		/// <exception cref="ApfinoService.Errors.CfcPaymentsLinksNoContractException"></exception>
		public int GetDocumentsHaMagPaymentsLinks(int[] _dokumentyHaMagIDs, bool _calledFromSerialOperationsOnFALista, out bool _noAuth)
		{
			// This method always shows a wait window; there is no flag to turn it off.
			int numerOfSuccesses = 0;
			_noAuth = false;
			Exception generalException = null;
			// One payments wrapper is created here and passed to every per-document call, so
			// client and token state carry across the documents of this batch.
			ApfinoServiceWrapperPayments serviceWrapper = new ApfinoServiceWrapperPayments(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, useFastClient: true);
			// Local copy of the no-access flag, needed because the out parameter cannot be used
			// inside the delegate.
			var noAuthVarOutWrapper = false;
			optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaPobieranieLinkowDoPlatnosci, delegate
			{
				try
				{
					numerOfSuccesses = GetDocumentsHaMagPaymentsLinks(_dokumentyHaMagIDs, serviceWrapper, _calledFromSerialOperationsOnFALista, out noAuthVarOutWrapper);
				}
				catch (Exception ex)
				{
					generalException = ex;
				}
			});
			// Any exception from the loop, including the no-contract exception, is rethrown after
			// the wait window closes.
			if (generalException != null)
				throw generalException;

			// The flag is copied out only after the rethrow check, so on failure the caller gets
			// the exception instead of the flag.
			_noAuth = noAuthVarOutWrapper;

			return numerOfSuccesses;
		}

		private int GetDocumentsHaMagPaymentsLinks(int[] _dokumentyHaMagIDs, ApfinoServiceWrapperPayments _serviceWrapper, bool _calledFromSerialOperationsOnFALista, out bool _noAuth)
		{
			int numerOfSuccesses = 0;
			_noAuth = false;
			// The loop does not stop when access is denied; it moves on to the next document with
			// the same wrapper.
			foreach (int dokumentHaMagID in _dokumentyHaMagIDs)
			{
				try
				{
					// _noAuth stays true once access was denied for any document processed.
					bool noAuthDocument;
					// Passing null payments makes the callee load them from the database. The
					// count grows only for documents whose response held at least one non-empty
					// link: for IDs {10, 11, 12} with links only for 10 and 12 the method returns
					// 2.
					if (GetDocumentHaMagPaymentsLinks(dokumentHaMagID, _serviceWrapper, null, _calledFromSerialOperationsOnFALista, out noAuthDocument) == true)
						numerOfSuccesses++;
					if (noAuthDocument)
						_noAuth = true;
				}
				catch (Exception exception)
				{
					// A missing-contract error aborts the whole batch; any other error is passed
					// to HandleApfinoException with true as its third argument, and processing
					// continues with the next document.
					if (exception is ApfinoService.Errors.CfcPaymentsLinksNoContractException)
						throw exception;
					HandleApfinoException(exception, optimaContext, true);
				}
			}

			return numerOfSuccesses;
		}

		/// <summary> 
		/// Metoda pobiera z Apfino linki do dokumentu i zapisuje je do BnkZdarzen. Zwraca informacje czy dla faktury istnieją linki.
		/// </summary>
		/// <param name="_trNID"></param>
		/// <returns></returns>
		public bool GetDocumentHaMagPaymentsLinks(int _trNID, ApfinoServiceWrapperPayments _serviceWrapper, ApfinoService.Model.Payment[] _payments, bool _calledFromSerialOperationsOnFALista, out bool _noAuth)
		{
			// Cleared first so every early return, including the no-payments one, reports no
			// access problem unless the service denied access.
			_noAuth = false;
			// na wypadek, gdybyśmy nie otrzymali parametru _serviceWrapper
			if (_serviceWrapper == null)
				_serviceWrapper = new ApfinoServiceWrapperPayments(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, useFastClient: true);

			ApfinoService.Model.Payment[] payments = null;
			try
			{
				// Null _payments means the payments are loaded from the database with the buffer
				// check on; otherwise the caller's array, for example one from
				// HasPaymentsToGetLinksFor, is sent as it is.
				if (_payments == null)
					payments = TrNID2Payments(_trNID, _doNotCheckBufor: false, _calledFromSerialOperationsOnFALista: _calledFromSerialOperationsOnFALista);
				else
					payments = _payments;

				// TrNID2Payments returns null when no qualifying link-type payment exists, so the
				// service is not called and the document counts as having no links.
				if (payments == null)
					return false;

				bool documentHasPayment = false;
				// Stays false when the service call fails and the error goes to
				// HandleApfinoException; links are saved only after a call that returned.
				bool requestMade = false;
				ApfinoService.Model.PaymentsLinksResponse paymentsLinksResponse = null;
				try
				{
					paymentsLinksResponse = _serviceWrapper.GetPaymentsLinks(payments);
					requestMade = true;

					if (paymentsLinksResponse != null && paymentsLinksResponse.List != null && paymentsLinksResponse.List.Length > 0)
						foreach (var paymentLink in paymentsLinksResponse.List)
						{
							// A document has a payment as soon as any item carries a PayNowUrl or
							// a PayLaterUrl. For two items, the first with both URLs empty and the
							// second with only PayLaterUrl set, the result is true.
							if (!string.IsNullOrEmpty(paymentLink.PayNowUrl) || !string.IsNullOrEmpty(paymentLink.PayLaterUrl))
								documentHasPayment = true;
						}
				}
				// jeżeli uzyskamy komunikat o braku dostępu raz, nie ma sensu próbować obsłużyć kolejnych płatności
				catch (ApfinoService.Errors.AuthClientAccessDeniedException ex)
				{
					// Access denied sets _noAuth and returns false without saving anything; the
					// finally block still copies client and token back.
					_noAuth = true;
					return false;
				}
				catch (Exception ex)
				{
					// If the handler returns, requestMade is still false, so nothing is saved and
					// documentHasPayment (false) is returned.
					HandleApfinoException(ex, optimaContext, true);
				}

				// The whole response is saved, including items without URLs, whose link columns
				// are then written as NULL.
				if (requestMade == true)
					SaveDocumentPaymentLinks(paymentsLinksResponse);

				return documentHasPayment;
			}
			catch (Exception ex)
			{
				// The missing-contract error is rethrown with its stack intact for the batch loop;
				// every other error is logged and reported as no links.
				if (ex is ApfinoService.Errors.CfcPaymentsLinksNoContractException)
					throw;
				logger.Error("Wystąpił błąd przy pobieraniu linków płatności faktur do platformy usług finansowych Dalnerix Apfino.", ex);
				return false;
			}
			finally
			{
				// Stores the wrapper's client and access token in the shared fields so later
				// wrappers in this class reuse them.
				flurlClient = _serviceWrapper.flurlClientObject;
				accessToken = _serviceWrapper != null ? _serviceWrapper.AccessToken : null;
			}
		}

		private void SaveDocumentPaymentLinks(ApfinoService.Model.PaymentsLinksResponse _paymentsLinksResponse)
		{
			// Used both in error log messages and as the description in the operation register.
			string xmlRequestName = "Dalnerix Apfino - pobranie linków do płatności";
			// Uaktualniamy płatności w Optimie (nie zrobimy batch update ze względu na limit długości SQL query, które wysyłamy w _paymentsLinksResponse)
			foreach (var paymentLink in _paymentsLinksResponse.List)
			{
				// Gates the operation-register entry, so only rows whose UPDATE ran without an
				// exception are registered.
				var paymentUpdated = false;
				try
				{
					// Rows are matched by BZd_ImportRowId against the service's PaymentId; status,
					// both links, modification time and the current operator are set together.
					string query = @"UPDATE cdn.BnkZdarzenia 
                        SET BZd_ApfinoStat = @ApfinoPaymentStatusTransferred, BZd_ApfinoLink = @PaymentLinkValue, BZd_ApfinoLinkPayLater = @PaymentLinkPayLaterValue, 
                        BZd_TS_Mod = GETDATE(), 
                        BZd_OpeModID = @OpeModID, 
                        BZd_OpeModKod = @OpeModKod, 
                        BZd_OpeModNazwisko = @OpeModNazwisko 
                        WHERE BZd_ImportRowId = @PaymentId";

					SqlParameter[] parameters = new SqlParameter[]
					{
						new SqlParameter("@ApfinoPaymentStatusTransferred", SqlDbType.Int){ Value = (int)Enums.ApfinoPaymentStatus.Transferred},
						new SqlParameter("@PaymentLinkValue", SqlDbType.NVarChar){ Value = paymentLink.PayNowUrl  ?? (object)DBNull.Value},
						new SqlParameter("@PaymentLinkPayLaterValue", SqlDbType.NVarChar){ Value = paymentLink.PayLaterUrl  ?? (object)DBNull.Value},
						new SqlParameter("@OpeModID", SqlDbType.Int){ Value = optimaContext.LoginData.OperatorId},
						new SqlParameter("@OpeModKod", SqlDbType.NVarChar){ Value = optimaContext.OptimaAccess.LoginInfo.OperatorParam.Akronim},
						new SqlParameter("@OpeModNazwisko", SqlDbType.NVarChar){ Value = optimaContext.OptimaAccess.LoginInfo.OperatorParam.Nazwisko},
						new SqlParameter("@PaymentId", SqlDbType.NVarChar){ Value = paymentLink.PaymentId}
					};

					optimaContext.Data.SqlUtils.ExecuteSqlQuery(query, false, parameters);
					paymentUpdated = true;
				}
				catch (Exception ex)
				{
					logger.Error("Błąd zapisu do tabeli cdn.BnkZdarzenia w związku z operacją " + xmlRequestName + ". Identyfikator płatności: " + paymentLink.PaymentId + ".", ex);
				}

				if (paymentUpdated)
				{
					try
					{
						// Adds one operation-register entry of operation type 2 for the cash/bank
						// event rows selected by the same import row ID, with the values embedded
						// in the command text through ToSql2.
						optimaContext.Data.SqlUtils.ExecuteSqlQuery($@"cdn.RejestrOperacjiDodajEx 
                            @ObiektTyp = {(int)OptimaType.OptimaObjectType_ZdarzenieKB}, @ObiektSubTyp = 0, @ObiektID = 'BZd_BZdID', @ObiektNazwa = 'BZd_Numer', @OperacjaTyp = 2, 
                            @Opis = '{xmlRequestName.ToSql2()}', @From = 'cdn.BnkZdarzenia', @Where = 'BZd_ImportRowId = {paymentLink.PaymentId.ToSql2()}'", false);
					}
					catch (Exception ex)
					{
						// A failure here is only logged; the link update written above stays in
						// place.
						logger.Error("Błąd zapisu w Rejestrze Operacji modyfikacji zbioru faktur w związku z operacją " + xmlRequestName + ". Identyfikator płatności: " + paymentLink.PaymentId + ".", ex);
					}
				}
			}
		}

		/// <summary>
		/// A row qualifies when the call comes from the serial-operations path, or the Apfino
		/// status is null or zero, or the status is NoLink, and also when the buffer check is off
		/// or BZd_Stan is above 0. Example: status NoLink, BZd_Stan 0 and _doNotCheckBufor false
		/// give false.
		/// </summary>
		private bool TrNFA2ForApfino(DataRow _dr, bool _doNotCheckBufor = false, bool _calledFromSerialOperationsOnFALista = false)
		{
			return (_calledFromSerialOperationsOnFALista || IsNullOrZeroValue(_dr["BZd_ApfinoStat"]) || Convert.ToInt32(_dr["BZd_ApfinoStat"]) == (int)Enums.ApfinoPaymentStatus.NoLink) && (_doNotCheckBufor || Convert.ToInt32(_dr["BZd_Stan"]) > 0);
		}

		/// <summary> 
		/// Metoda zwraca _payments != null, gdy dla faktury istnieje potrzeba wysłania do Apfino.
		/// </summary>
		/// <param name="_trnID"></param>
		/// <returns></returns>
		public bool HasPaymentsToGetLinksFor(int _trnID, out ApfinoService.Model.Payment[] _payments, bool _doNotCheckBufor = false)
		{
			// TrNID2Payments returns null instead of an empty array, so true means at least one
			// payment will be sent.
			_payments = TrNID2Payments(_trnID, _doNotCheckBufor: _doNotCheckBufor, _calledFromSerialOperationsOnFALista: false);
			return _payments != null && _payments.Length > 0;
		}

		/// <summary>
		/// Metoda zwraca listę ApfinoService.Model.Payment z zestawu płatności przypisanego do faktury, która jest do nich dopisana.
		/// </summary>
		/// <param name="_trnID"></param>
		/// <returns></returns>
		public ApfinoService.Model.Payment[] TrNID2Payments(int _trnID, bool _doNotCheckBufor, bool _calledFromSerialOperationsOnFALista)
		{
			List<ApfinoService.Model.Payment> payments = new List<ApfinoService.Model.Payment>();

			string sqlPaymentsDT;
			// A non-zero TrN_FAId adds a second query for that linked document, joined to the
			// first with UNION ALL.
			int _trnFAID = OptimaContext.Instance.Data.SqlUtils.GetSqlInt($"SELECT TrN_FAId FROM cdn.TraNag WHERE TrN_TrNID = {_trnID}");
			// ToPayment reads these columns. The bank account number is returned only for
			// virtual-type accounts and is empty otherwise, and correction fields fall back to
			// empty or 0 when the document has no original.
			string fieldsSelect = $@"ImportRowId = A.TrN_ImportRowId, TypDokumentu = A.TrN_TypDokumentu, 
                Korekta = A.TrN_Korekta, KorektaOrgImportRowID = IsNull(K.TrN_ImportRowID, ''), KorektaPrzyczyna = IsNull(A.TrN_KorektaZTytulu, ''), KorektaOrgTypDokumentu = IsNull(K.TrN_TypDokumentu, 0), 
                BnkZdarzenia.*, 
                BRa_BRaID, BRa_RachunekNr = CASE BRa_Typ WHEN {(int)TypRachunkuKB.Wirtualny} THEN BRa_RachunekNr ELSE '' END, 
                Pod_Nazwa1, Pod_Nazwa2, Pod_Nazwa3, Pod_NIP, Pod_NIPKraj, Pod_KodPocztowy, Pod_Ulica, Pod_NrDomu, Pod_NrLokalu, Pod_Miasto, Pod_Wojewodztwo, Pod_Kraj, 
                FPl_Typ";
			// The left join to a second TraNag row via TrN_ZwrID supplies the original document of
			// a correction; the inner joins keep only events that have an account, a party and a
			// payment form.
			string fromSql = $@"cdn.TraNag A 
                LEFT OUTER JOIN cdn.TraNag K ON K.TrN_TrNID = A.TrN_ZwrID 
                JOIN cdn.BnkZdarzenia ON BZd_DokumentTyp = {(int)CDNTwrb1.BnkZdarzenie.BnkZdarzenieDocuments.BnkZdarzenieDocumentTraNag} AND BZd_DokumentID = A.TrN_TrNID 
                JOIN cdn.BnkRachunki ON BRa_BRaID = BZd_BRaID 
                JOIN CDN.PodmiotyView ON Pod_PodmiotTyp = BZd_PodmiotTyp AND Pod_PodId = BZd_PodmiotID 
                JOIN cdn.FormyPlatnosci ON FPl_FPlID = BZd_FPlID ";
			// wywolanie dla rozliczenia dokumentu - tylko TrNID dokumentu, w korekcie BZd_DokumentID = danemu TrNID.
			// wywolanie dla faktury - TrNID = TrNID faktury i TrNID = TrNFaID faktury ( faktura moze miec rozliczenia przypisane bezposrednio do niego jak i przypisane do faktury ktora jest korygowana - to ze faktura jest korygowana nie ma wplywu na to czy rozliczenie jest przypisane do niej czy do tej ktora jest korygowana) - dlatego potrzeba tej wielosci warunkow
			if (_trnFAID != 0)
			{
				string sqlPaymentsQueryTrN = optimaContext.Data.Query.Select(fieldsSelect).From(fromSql).ToString() + " WHERE A.TrN_TrNID = @TrNID";
				AppendWhereLinksStatus(sqlPaymentsQueryTrN, "@Bufor", !_doNotCheckBufor);
				AppendWhereRozliczenie(sqlPaymentsQueryTrN, "@TypRachunkuKB", "@Rozliczono", _calledFromSerialOperationsOnFALista);

				string sqlPaymentsQueryTrNFA = optimaContext.Data.Query.Select(fieldsSelect).From(fromSql).ToString() + " WHERE A.TrN_TrNID = @TrNFaID";
				AppendWhereLinksStatus(sqlPaymentsQueryTrNFA, "@Bufor", !_doNotCheckBufor);
				AppendWhereRozliczenie(sqlPaymentsQueryTrNFA, "@TypRachunkuKB", "@Rozliczono", _calledFromSerialOperationsOnFALista);

				// UNION ALL keeps every row from both halves; the first half selects by @TrNID and
				// the second by @TrNFaID.
				sqlPaymentsDT = sqlPaymentsQueryTrN + " UNION ALL " + sqlPaymentsQueryTrNFA;
			}
			else
			{
				sqlPaymentsDT = optimaContext.Data.Query.Select(fieldsSelect).From(fromSql).ToString() + " WHERE A.TrN_TrNID = @TrNID";
				AppendWhereLinksStatus(sqlPaymentsDT, "@Bufor", !_doNotCheckBufor);
				AppendWhereRozliczenie(sqlPaymentsDT, "@TypRachunkuKB", "@Rozliczono", _calledFromSerialOperationsOnFALista);
			}

			SqlParameter[] paramsSqlQueryPayments;
			// The serial-operations parameter set carries only @TrNID, @TrNFaID and @Bufor.
			if (_calledFromSerialOperationsOnFALista)
				paramsSqlQueryPayments = new SqlParameter[]
				{
					new SqlParameter("@TrNID", SqlDbType.Int){ Value = _trnID},
					new SqlParameter("@TrNFaID", SqlDbType.Int){ Value = _trnFAID},
					new SqlParameter("@Bufor", SqlDbType.Int){Value = 0}
				};
			else
				paramsSqlQueryPayments = new SqlParameter[]
				{
					new SqlParameter("@TrNID", SqlDbType.Int){ Value = _trnID},
					new SqlParameter("@TrNFaID", SqlDbType.Int){ Value = _trnFAID},
					new SqlParameter("@Bufor", SqlDbType.Int){Value = 0},
					new SqlParameter("@TypRachunkuKB", SqlDbType.Int){ Value = (int)TypRachunkuKB.Wirtualny},
					new SqlParameter("@Rozliczono", SqlDbType.Int){ Value = (int)StatusRozliczenia.NieRozliczono},

				};
			// Both parameter sets supply @TrNFaID, so the same array fits the single query and the
			// union.
			DataTable dtPayments = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable(sqlPaymentsDT, false, paramsSqlQueryPayments);

			bool hasPaymentsPaymentyForApfino = false;
			foreach (DataRow row in dtPayments.Rows)
			{
				// Rows are filtered in memory with the same buffer and serial-operations flags
				// that were passed to this method.
				if (TrNFA2ForApfino(row, _doNotCheckBufor, _calledFromSerialOperationsOnFALista))
				{
					// Every qualifying row is added whatever its payment form, but the flag is set
					// only by a row whose form type is LinkDoPlatnosci.
					if (Convert.ToInt32(row["FPl_Typ"]) == (int)CDNBase.Enums.FormaPlatnosci.FPl_Typ.LinkDoPlatnosci)
						hasPaymentsPaymentyForApfino = true;
					payments.Add(ToPayment(row));
				}
			}
			// Example: two qualifying rows, one paid by transfer and one with a payment-link form,
			// return both payments; if neither row has the link form, null is returned.
			if (!hasPaymentsPaymentyForApfino)
				return null;
			if (payments.Count == 0)
				return null;
			return payments.ToArray();
		}

		private void AppendWhereLinksStatus(string _sql, string _bufor, bool _doNotCheckBufor)
		{
			if (_doNotCheckBufor)
				_sql += " AND BZd_Stan = " + _bufor;
		}

		private void AppendWhereRozliczenie(string _sql, string _typRachunkuKB, string _rozliczono, bool _calledFromSerialOperationsOnFALista)
		{
			if (_calledFromSerialOperationsOnFALista)
				_sql += " AND BRa_Typ = " + _typRachunkuKB + " AND BZd_Rozliczono = " + _rozliczono + " AND BZd_Kwota - BZd_KwotaRoz > 0";
		}

		/// <summary> 
		/// Metoda wysyłająca do Dalnerix Apfino zestaw płatności - przy pomocy wrappera.
		/// </summary>
		public int TransferPayments(int[] _zdarzeniaKBIDs, out bool _noAuth)
		{
			// Always shows a wait window and hands the IDs to TransferInvoicesPriv with false,
			// discarding its first and third out values.
			int numerOfSuccesses = 0;
			Exception generalException = null;
			bool noAuth = false;
			_noAuth = false;
			optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaPrzekazywaniePlatnosci, delegate
			{
				try
				{
					numerOfSuccesses = TransferInvoicesPriv(_zdarzeniaKBIDs, false, out var _, out noAuth, out var _);
				}
				catch (Exception ex)
				{
					generalException = ex;
				}
			});
			// A captured exception is rethrown here, before the no-access flag is copied out.
			if (generalException != null)
				throw generalException;

			_noAuth = noAuth;

			return numerOfSuccesses;
		}

		/// <summary> 
		/// Metoda wysyłająca do Dalnerix Apfino zestaw płatności - przy pomocy wrappera.
		/// Zwraca ilość pomyślnie wysłanych płatności.
		/// Brak obsługi OpenWait.
		/// </summary>
		public int TransferPaymentsForSOA(int[] _zdarzeniaKBIDs, out List<string> _wyslanePlatnosciNumery, out Exception _ex)
		{
			// There is no wait window and nothing is rethrown: errors come back through _ex, and 0
			// is returned if TransferInvoicesPriv throws before returning its count.
			int numberOfSuccesses = 0;
			_ex = null;
			_wyslanePlatnosciNumery = null;

			try
			{
				// _ex is passed to the callee as an out argument, so it can carry an error
				// reported without an exception.
				numberOfSuccesses = TransferInvoicesPriv(_zdarzeniaKBIDs, true, out _wyslanePlatnosciNumery, out var _, out _ex);
			}
			catch (Exception ex)
			{
				// An exception thrown by the callee overwrites _ex and is also written to the log.
				_ex = ex;
				logger.Error("Synchronizacja SOA. Błąd wysłania płatności do Dalnerix Apfino.", ex);
			}

			return numberOfSuccesses;
		}
	}
}
