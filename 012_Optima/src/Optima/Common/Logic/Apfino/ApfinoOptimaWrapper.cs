/*
 * Connects this class's callers to the ApfinoServiceWrapper classes for AIS authorization and bank
 * transactions, AML state and risk assessments, debtor-register (Vyc) reports and registration
 * steps. Most operations come as a pair: a public method taking _showWaitWindow, and a private
 * overload that makes the actual call. The public method either calls the overload directly or
 * runs it inside optimaContext.LogManager.StartOpenWait, where any exception is logged, stored,
 * and rethrown once the wait call returns. Each private overload builds a fresh wrapper from the
 * shared flurlClient and accessToken fields and writes the wrapper's values back in a finally
 * block, so consecutive calls hand one client object and token from wrapper to wrapper. Expected
 * service refusals such as timeouts, missing consent, invalid data or a wrong code become out
 * flags with a null or default result instead of exceptions.
 */
using System;
using System.Collections.Generic;
using Common;
using Optima.Common.Logic.Resources;
using Optima.Common.Logic.Utils;
using log4net;
using ApfinoService.Errors;
using ApfinoService.Model;
using ApfinoService.Wrapper.AIS;
using ApfinoService.Wrapper.AML;
using ApfinoService.Wrapper.Auth;
using ApfinoService.Wrapper.Registration;
using ApfinoService.Wrapper.Vyc;
using ApfinoService.Wrapper.Model;
using SysUtils = Common.SysUtils;

namespace Optima.Common.Logic.Apfino
{
    public partial class ApfinoOptimaWrapper
    {
        /// <summary>
        /// Fixed web addresses for portal, contact, article and help pages, exposed as public
        /// constants for callers that build links or open pages.
        /// </summary>
        public const string APFINO_URL = "https://finance-portal.example";
        public const string APFINO_URL_EXT_OPTIMA_ONBOARDING = "https://app.finance-portal.example/ext/optima/onboarding/";
        public const string APFINO_URL_CONTACT = "https://finance-portal.example/o-nas/kontakt/";
        public const string APFINO_URL_CONTACT2 = "https://finance-portal.example/c/optima/kontakt/(?)";
        public const string APFINO_URL_ARTICLE = "https://support.erp-vendor.example/optima/pl/2022/index.php/dokumentacja/jak-potwierdzic-integracje-z-dalnerix-apfino/";
        public const string APFINO_URL_EXT_OPTIMA = "https://app.finance-portal.example/ext/optima/";
        public const string APFINO_URL_WINDYKACJA = "https://finance-portal.example/windykacja/";
        public const string APFINO_URL_VYC = "https://finance-portal.example/sprawdz-kontrahenta/";
        public const string APFINO_URL_VYC_HELP = "https://help.erp-vendor.example/help/optima/pl/ogolne/16/1";
        public const string APFINO_URL_HELP = "https://help.erp-vendor.example/help/optima/pl/ogolne/23/1";
        public const string APFINO_URL_HELP_0 = "https://help.erp-vendor.example/help/optima/pl/ogolne/3/1";
        public const string APFINO_URL_DEBTCOLLECTION_HELP = "https://help.erp-vendor.example/help/optima/pl/ogolne/9/1";
        public const string APFINO_URL_AIS_HELP = "https://help.erp-vendor.example/help/optima/pl/ogolne/24/1";

        public const string APFINO_URL_AML = "https://finance-portal.example/aml-dla-biur-rachunkowych/?utm_source=dalnerix_erp&utm_medium=optima&utm_campaign=komunikat_systemowy";
        /// <summary>
        /// The {0} is a composite-format slot for the taxId query value, so callers must run it
        /// through string.Format with a counterparty tax id before using it as an address.
        /// </summary>
        public const string APFINO_URL_AML_NOT_CHECKED = "https://app.finance-portal.example/cfc/aml/counterparties/risk-assessment?taxId={0}";
        public const string APFINO_URL_AML_SYSTEM_MESSAGE = "https://app.finance-portal.example/cfc/?utm_source=dalnerix_erp&utm_medium=optima&utm_campaign=komunikat_systemowy";
        
        /// <summary>
        /// Provides the wait-window host through LogManager, the program version that is sent to
        /// every Vyc wrapper, and the SQL helper that fills in a missing report verification date.
        /// </summary>
        private OptimaContext optimaContext;
        /// <summary>
        /// Secret and client id are passed into every auth, AIS, AML and Vyc wrapper built here.
        /// The registration wrappers are constructed without them and use only the shared client
        /// object.
        /// </summary>
        public string ApfinoSecret;
        public string ApfinoClientID;

		public Tester Tester;

        /// <summary>
        /// Handed from wrapper to wrapper. Each private call passes it into the new wrapper and, in
        /// finally, replaces it with that wrapper's flurlClientObject, so whatever client the last
        /// wrapper ended with is what the next one starts from. It is typed as object, so this
        /// class only stores and forwards it.
        /// </summary>
        private object flurlClient;
        /// <summary>
        /// Carried in the same way as flurlClient, but only by the auth, AIS, AML and Vyc wrappers.
        /// Registration calls neither pass nor update it, so the token survives registration steps
        /// unchanged.
        /// </summary>
        private string accessToken;
        private AccountOfficeHelper accountOfficeHelper;

        /// <summary>
        /// The only direct use in this class is the AIS debug line in
        /// ClientAuthorizedDataExchangeWithAccountingOffice; failures elsewhere go through
        /// SysUtils.LoggerError with a numeric code.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(ApfinoOptimaWrapper));

        /// <summary>
        /// Returns whether AIS authorization verifies, optionally behind a wait window. On the wait
        /// path a failure from AisLogonInApfino is logged under code 3311 without being displayed,
        /// then rethrown here. Both paths therefore surface errors to the caller as exceptions.
        /// </summary>
        public bool GetAisAuth(bool _showWaitWindow)
        {
            bool ret = false;

            // The exception is stored rather than thrown inside the delegate, so that it reaches
            // this method's caller instead of whatever code runs the delegate inside
            // StartOpenWait.
            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontaIUslugiAisApfino, delegate
                    {
                        try
                        {
                            ret = AisLogonInApfino();
                        }
                        catch (Exception e)
                        {
                            LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3311"), DisplayMode.Never);
                            exception = e;
                        }
                    }
                );

                // This check only sees a failure if the delegate has completed by the time
                // StartOpenWait returns. Otherwise ret and exception would still hold their
                // starting values, false and null.
                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                ret = AisLogonInApfino();
            }

            return ret;
        }

        /// <summary>
        /// Verify is called only when IsAccountingOfficeOnClientDB is true; otherwise the result is
        /// false and no verification is requested. The auth wrapper is constructed in both cases,
        /// with CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull as its NIP.
        /// </summary>
        private bool AisLogonInApfino()
        {
            var authWrapper = new ApfinoServiceWrapperAuth(ApfinoSecret, ApfinoClientID, CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, flurlClient, accessToken, true, false);
            try
            {
                if (IsAccountingOfficeOnClientDB)
                {
                    return authWrapper.Verify();
                }
                return false;
            }
            finally
            {
                // This runs even when Verify throws, so the shared fields always pick up the
                // client and token this wrapper ended with, and the next wrapper starts from them.
                flurlClient = authWrapper.flurlClientObject;
                accessToken = authWrapper?.AccessToken;
            }
        }


        /// <summary>
        /// Always runs the AIS check behind the wait window and writes the outcome to the debug
        /// log. On any exception, HandleApfinoException is called with optimaContext first, and
        /// then the exception is rethrown with throw;, which keeps the original stack trace.
        /// Callers still receive the exception and need their own handling.
        /// </summary>
        public bool ClientAuthorizedDataExchangeWithAccountingOffice()
        {
            try
            {
                bool ret = this.GetAisAuth(true);
                logger?.Debug(ret ? "AIS Auth OK" : "Ais NO Auth");
                return ret;
            }
            catch (Exception e)
            {
                HandleApfinoException(e, optimaContext, true);
                throw;
            }
        }

        /// <summary>
        /// Public entry for checking whether the AIS account exists and whether its contract is
        /// active. Both flags come back false when the chosen source sets neither of them. Failures
        /// on the wait path are logged under code 3313, the same code GetRegistrationConsents and
        /// SendRegistrationData use.
        /// </summary>
        public void GetAisServiceState(bool _showWaitWindow, bool _sendCurrentCompanyNip, AisResponseSource _aisResponseSource, out bool _accountExists, out bool _contractIsActive)
        {
            // Locals stand in for the out parameters because C# does not allow an anonymous method
            // to capture out or ref parameters. They are copied out only after the call finishes
            // without an exception.
            bool accountExists = false;
            bool contractIsActive = false;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;

                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontaIUslugiAisApfino, delegate
                {
                    try
                    {
                        GetAisServiceState(_sendCurrentCompanyNip, _aisResponseSource, out accountExists, out contractIsActive);
                    }
                    catch (Exception e)
                    {
						LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3313"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                GetAisServiceState(_sendCurrentCompanyNip, _aisResponseSource, out accountExists, out contractIsActive);
            }

            // Not reached when an exception was rethrown above, so callers never see the flags
            // from a failed call.
            _accountExists = accountExists;
            _contractIsActive = contractIsActive;
        }

        /// <summary>
        /// Private overload that performs the AIS state request. Unlike most calls here, the NIP
        /// sent is chosen by the _sendCurrentCompanyNip argument rather than by the
        /// accounting-office property.
        /// </summary>
        private void GetAisServiceState(bool _sendCurrentCompanyNip, AisResponseSource _aisResponseSource, out bool _accountExists, out bool _contractIsActive)
        {
            // Both outputs must be definitely assigned before they are passed by ref to the
            // wrapper below. False is also what the caller receives when no switch case applies.
            _accountExists = false; _contractIsActive = false;

            // For example, true sends CompanyNipProp as the accounting-office NIP and false sends
            // null, whatever IsAccountingOfficeOnClientDB holds.
            string accountingOfficeNip = _sendCurrentCompanyNip ? CompanyNipProp : null;

			var optimaApfinoWrapper = new ApfinoServiceWrapperAIS(
			   ApfinoSecret
				, ApfinoClientID
				, accountingOfficeNip
				, flurlClient
				, accessToken
				, true
				, false
			);

			try
			{
				// Company and Accountants call different wrapper methods, and each fills the two
				// flags through ref. Any other AisResponseSource value makes no request to the
				// wrapper and leaves both flags false, while the finally block still copies the
				// client and token back.
				switch (_aisResponseSource)
				{
					case AisResponseSource.Company:
						optimaApfinoWrapper.GetAisCompanyServiceState(ref _accountExists, ref _contractIsActive);
						break;
					case AisResponseSource.Accountants:
						optimaApfinoWrapper.GetAisAccountantsServiceState(ref _accountExists, ref _contractIsActive);
						break;
				}
			}
			finally
			{
				flurlClient = optimaApfinoWrapper.flurlClientObject;
				accessToken = optimaApfinoWrapper?.AccessToken;
			}
		}

        /// <summary>
        /// Imports bank transactions for one account between _fromDate and _toDate. A null result
        /// together with one set flag means consent is missing, consent has expired, or client
        /// access was denied; callers must read the flags before treating null as an empty result.
        /// Other failures are logged under code 3314 and rethrown.
        /// </summary>
        public List<AccountsTransactionInfo> ImportTransactions(bool _showWaitWindow, string _rachunekNr, bool _IBAN, DateTime _fromDate, DateTime _toDate, out bool _noConsent, out bool _consentExpired, out bool _clientAuthAccessDenied)
        {
            bool noConsent = false;
            bool consentExpired = false;
            bool clientAuthAccessDenied = false;
            List<AccountsTransactionInfo> ret = null;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontaIUslugiAisApfino, delegate
                    {
                        try
                        {
                            ret = ImportTransactions(_rachunekNr, _IBAN, _fromDate, _toDate, out noConsent, out consentExpired, out clientAuthAccessDenied);
                        }
                        catch (Exception e)
                        {
                            LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3314"), DisplayMode.Never);
                            exception = e;
                        }
                    }
                );

                if (exception != null)
                {
                    throw exception;
                }

            }
            else
            {
                ret = ImportTransactions(_rachunekNr, _IBAN, _fromDate, _toDate, out noConsent, out consentExpired, out clientAuthAccessDenied);
            }

            _noConsent = noConsent;
            _consentExpired = consentExpired;
            _clientAuthAccessDenied = clientAuthAccessDenied;

            return ret;
        }

        /// <summary>
        /// Only three exception types are turned into flags here, and each catch sets exactly one
        /// flag and returns null. Any other exception propagates with all three flags false, after
        /// the finally block has run.
        /// </summary>
        private List<AccountsTransactionInfo> ImportTransactions(string _rachunekNr, bool _IBAN, DateTime _fromDate, DateTime _toDate, out bool _noConsent, out bool _consentExpired, out bool _clientAuthAccessDenied)
        {
            _noConsent = false;
            _consentExpired = false;
            _clientAuthAccessDenied = false;

            // The NIP comes from CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, so whether
            // a tax id is sent depends on that property rather than on a parameter.
            string accountingOfficeNip = CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull;

            var optimaApfinoWrapper = new ApfinoServiceWrapperAIS(
                ApfinoSecret
                , ApfinoClientID
                , accountingOfficeNip
                , flurlClient
                , accessToken
                , true
                , false
            );

			// getting transactions
			try
            {
                // _rachunekNr is passed through unchanged; _IBAN only chooses the format label
                // sent with it, for example true sends "IBAN" and false sends "NRB".
                return optimaApfinoWrapper.GetTransactions(
                    _rachunekNr
                    , _IBAN ? "IBAN" : "NRB"
                    , _fromDate
                    , _toDate
                );
            }
            catch (AisNoConsentException)
            {
                _noConsent = true;
                return null;
            }
            catch (AisConsentExpiredException)
            {
                _consentExpired = true;
                return null;
            }
            catch (AuthClientAccessDeniedException)
            {
                _clientAuthAccessDenied = true;
                return null;
            }
            finally
            {
                flurlClient = optimaApfinoWrapper.flurlClientObject;
                accessToken = optimaApfinoWrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Fetches the AML service state, showing the counterparty risk-assessment wait message
        /// when requested. Failures are logged under code 3329 and rethrown. The result is whatever
        /// the wrapper returns, passed through without checks.
        /// </summary>
        public AmlStateResponse GetAmlServiceState(bool _showWaitWindow)
        {
            AmlStateResponse amlStateResponse = null;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaPobieranieOcenRyzykKontrahentow, delegate
                {
                        try
                        {
                            amlStateResponse = GetAmlServiceState();
                        }
                        catch (Exception e)
                        {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3329"), DisplayMode.Never);
                            exception = e;
                        }
                    }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                amlStateResponse = GetAmlServiceState();
            }

            return amlStateResponse;
        }

        /// <summary>
        /// Uses the same NIP rule as the AIS calls,
        /// CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull, with the shared client and token.
        /// </summary>
        AmlStateResponse GetAmlServiceState()
        {
            var optimaApfinoWrapper = new ApfinoServiceWrapperAML(
                ApfinoSecret
                , ApfinoClientID
                , CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull
                , flurlClient
                , accessToken
                , true
                , false
            );
            try
            {
                return optimaApfinoWrapper.GetAmlServiceState();
            }
            finally
            {
                flurlClient = optimaApfinoWrapper.flurlClientObject;
                accessToken = optimaApfinoWrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Fetches risk assessments for the given tax ids. Failures are logged under code 3330.
        /// </summary>
        public List<CounterpartyRiskAssessment> GetRiskAssessments(string[] _taxIds, bool _showWaitWindow)
        {
            List<CounterpartyRiskAssessment> counterpartyRiskAssessments = null;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                // The singular message is used only when exactly one tax id is given; zero or
                // several ids use the plural one. A null array throws NullReferenceException here,
                // before any request is made, while the direct path hands null on to the wrapper.
                string beforeNumberTransformMessages = _taxIds.Length == 1 ? ApfinoResource.TrwaPobieranieOcenRyzykKontrahenta : ApfinoResource.TrwaPobieranieOcenRyzykKontrahentow;
                optimaContext.LogManager.StartOpenWait(beforeNumberTransformMessages, delegate
                {
                    try
                    {
                        counterpartyRiskAssessments = GetRiskAssessments(_taxIds);
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3330"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                counterpartyRiskAssessments = GetRiskAssessments(_taxIds);
            }

            return counterpartyRiskAssessments;
        }

        /// <summary>
        /// Unlike GetAmlServiceState, this passes null as the NIP, so risk assessments are
        /// requested without any company tax id regardless of the accounting-office setting.
        /// </summary>
        private List<CounterpartyRiskAssessment> GetRiskAssessments(string[] _taxIds)
        {
            var optimaApfinoWrapper = new ApfinoServiceWrapperAML(
                ApfinoSecret
                , ApfinoClientID
                , null
                , flurlClient
                , accessToken
                , true
                , false
            );

            try
            {
                return optimaApfinoWrapper.GetRiskAssessments(_taxIds);
            }
            finally
            {
                flurlClient = optimaApfinoWrapper.flurlClientObject;
                accessToken = optimaApfinoWrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Returns the debtor-register (Vyc) service state. Failures are logged under code 3331 and
        /// rethrown.
        /// </summary>
        public ApfinoVycServiceState GetVycServiceState(bool _showWaitWindow)
        {
            ApfinoVycServiceState apfinoVycServiceState = null;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow, delegate
                {
                    try
                    {
                        apfinoVycServiceState = GetVycServiceState();
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3331"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                apfinoVycServiceState = GetVycServiceState();
            }

            return apfinoVycServiceState;
        }

        /// <summary>
        /// Every Vyc wrapper also receives optimaContext.Version as a string, placed just before
        /// the NIP argument. The NIP follows the accounting-office rule used by the AIS and AML
        /// state calls.
        /// </summary>
        ApfinoVycServiceState GetVycServiceState()
        {
            var optimaApfinoWrapper = new ApfinoServiceWrapperVyc(
                ApfinoSecret
                , ApfinoClientID
                , optimaContext.Version.ToString()
                , CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull
                , flurlClient
                , accessToken
                , true
                , false
            );
            try
            {
                return optimaApfinoWrapper.GetVycServiceState();
            }
            finally
            {
                flurlClient = optimaApfinoWrapper.flurlClientObject;
                accessToken = optimaApfinoWrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Static, so a caller can show the same wait text the Vyc methods use without holding an
        /// instance of this class.
        /// </summary>
        public static string ResourceString_TrwaSprawdzanieKontrahentaWRejestrachDluznikow
        {
            get { return ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow; }
        }

        /// <summary>
        /// Returns debtor-register reports for _updateDate, behind the Vyc wait message when
        /// requested. Failures are logged under code 3332.
        /// </summary>
        public List<ApfinoVycReport> GetVycReports(DateTime _updateDate, bool _showWaitWindow)
        {
            List<ApfinoVycReport> apfinoVycReport = null;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow, delegate
                {
                    try
                    {
                        apfinoVycReport = GetVycReports(_updateDate);
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3332"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                apfinoVycReport = GetVycReports(_updateDate);
            }

            return apfinoVycReport;
        }

        List<ApfinoVycReport> GetVycReports(DateTime _updateDate)
        {
            var optimaApfinoWrapper = new ApfinoServiceWrapperVyc(
                ApfinoSecret
                , ApfinoClientID
                , optimaContext.Version.ToString()
                , CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull
                , flurlClient
                , accessToken
                , true
                , false
            );

            try
            {
                // Both flag arguments are fixed to true for every caller, so they cannot be
                // changed through this class.
                return optimaApfinoWrapper.GetReports(_updateDate, true, true);
            }
            finally
            {
                flurlClient = optimaApfinoWrapper.flurlClientObject;
                accessToken = optimaApfinoWrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Fetches the Vyc report for one NIP. Failures are logged under code 3333 and rethrown.
        /// </summary>
        public ApfinoVycReport GetVycReportDetails(string _nip, bool _showWaitWindow)
        {
            ApfinoVycReport apfinoVycReport = null;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow, delegate
                {
                    try
                    {
                        apfinoVycReport = GetVycReportDetails(_nip);
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3333"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                apfinoVycReport = GetVycReportDetails(_nip);
            }

            return apfinoVycReport;
        }

        ApfinoVycReport GetVycReportDetails(string _nip)
        {
            var optimaApfinoWrapper = new ApfinoServiceWrapperVyc(
                ApfinoSecret
                , ApfinoClientID
                , optimaContext.Version.ToString()
                , CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull
                , flurlClient
                , accessToken
                , true
                , false
            );
            try
            {
                var apfinoVycReport = optimaApfinoWrapper.GetReportDetails(_nip, true, true);

                // An unset verificationDate, equal to DateTime.MinValue, is replaced with today's
                // date as returned by the database through GetSqlToday. For example, a report that
                // arrives without a date comes back dated today, one that already carries a date
                // keeps it, and a null report is returned as null.
                if (apfinoVycReport != null && apfinoVycReport.verificationDate == DateTime.MinValue)
                    apfinoVycReport.verificationDate = optimaContext.Data.SqlUtils.GetSqlToday();

                return apfinoVycReport;
            }
            finally
            {
                flurlClient = optimaApfinoWrapper.flurlClientObject;
                accessToken = optimaApfinoWrapper?.AccessToken;
            }
        }

        /// <summary>
        /// Zamawia raporty kontrahentów w rejestrach dłużników po nipach z parametru _taxIds
        /// </summary>
        /// <param name="_taxIds"></param>
        /// <param name="_showWaitWindow"></param>
        /// <returns></returns>
        public string OrderVycReports(string[] _taxIds, bool _showWaitWindow)
        {
            // The result is the string OrderReports returns, passed through unchanged. The wait
            // message is singular for exactly one tax id and plural otherwise, and reading
            // _taxIds.Length there throws NullReferenceException for a null array. Failures are
            // logged under code 3334.
            string orderId = null;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                string beforeNumberTransformMessages = _taxIds.Length == 1 ? ApfinoResource.TrwaSprawdzanieKontrahentaWRejestrachDluznikow : ApfinoResource.TrwaSprawdzanieKontrahentowWRejestrachDluznikow;
                optimaContext.LogManager.StartOpenWait(beforeNumberTransformMessages, delegate
                {
                    try
                    {
                        orderId = OrderVycReports(_taxIds);
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3334"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                orderId = OrderVycReports(_taxIds);
            }

            return orderId;
        }

        string OrderVycReports(string[] _taxIds)
        {
            var optimaApfinoWrapper = new ApfinoServiceWrapperVyc(
                ApfinoSecret
                , ApfinoClientID
                , optimaContext.Version.ToString()
                , CompanyNipOnlyWhenAccountingOfficeOnClientDbElseNull
                , flurlClient
                , accessToken
                , true
                , false
            );
            try
            {
                return optimaApfinoWrapper.OrderReports(_taxIds);
            }
            finally
            {
                flurlClient = optimaApfinoWrapper.flurlClientObject;
                accessToken = optimaApfinoWrapper?.AccessToken;
            }
        }


        /// <summary>
        /// Asks for the registration consents for one feature. A timeout comes back as
        /// _timeoutOccurred with a null response, and other failures are logged under code 3313 and
        /// rethrown.
        /// </summary>
        public RegistrationConsentsResponse GetRegistrationConsents(ActionType _actionType, out bool _timeoutOccurred, bool _showWaitWindow)
        {
            RegistrationConsentsResponse retResponse = null;
            bool timeoutOccurred = false;
            string feature = null;

            // The feature code is chosen before any wait window opens. Debtcollection maps to
            // "dc", TransferInvoices to "sync", VerifyCounterparties to "vyc", AIS to "ais" and
            // AML to "aml". Any other ActionType leaves feature null, and the request is still
            // sent with that null Feature.
            switch (_actionType)
            {
	            case ActionType.Debtcollection:
		            feature = "dc";
                    break;
	            case ActionType.TransferInvoices:
                    feature = "sync";
                    break;
	            case ActionType.VerifyCounterparties:
		            feature = "vyc";
		            break;
				case ActionType.AIS:
					feature = "ais";
					break;
				case ActionType.AML:
					feature = "aml";
					break;
			}

			if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
                {
                    try
                    {
                        retResponse = GetRegistrationConsents(feature, out timeoutOccurred);
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3313"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                retResponse = GetRegistrationConsents(feature, out timeoutOccurred);
            }

            _timeoutOccurred = timeoutOccurred;
            return retResponse;
        }

        /// <summary>
        /// The request always names the current company through CompanyNipProp and CompanyFullName,
        /// along with a fixed Source value. The accounting-office NIP rule used by the other
        /// service calls plays no part here.
        /// </summary>
        RegistrationConsentsResponse GetRegistrationConsents(string _feature, out bool _timeoutOccurred)
        {
            _timeoutOccurred = false;
            RegistrationConsentsResponse registrationConsentsResponse = null;

            // Registration wrappers take only the shared client, with no secret, client id or
            // token. That is why only flurlClient is written back in the finally block below.
            var reg = new ApfinoServiceWrapperRegistration(flurlClient, true, false); // tutaj optimaApfinoWrapper jest utworzony tylko do komunikacji
            try
            {
                var registrationConsentsRequest = new ApfinoService.Model.RegistrationConsentsRequest()
                {
                    Source = "optima",
                    Feature = _feature,
                    CompanyTaxId = CompanyNipProp,
                    CompanyName = CompanyFullName
                };

                registrationConsentsResponse = reg.GetRegistrationConsents(registrationConsentsRequest);
            }
            catch (ApfinoTimeoutException)
            {
                // A timeout is swallowed, and the response stays null. Any other exception leaves
                // this method after the finally block has run.
                _timeoutOccurred = true;
            }
            finally
            {
                flurlClient = reg.flurlClientObject;
            }

            return registrationConsentsResponse;
        }

        // sendRegistrationData 
        public void SendRegistrationData(string _applicationId, string _registrationType, ApfinoService.Model.UserData _userData, string[] _consents, out bool _invalidData, out bool _timeoutOccurred, bool _showWaitWindow)
        {
            // Sends the registration data. Its outcome is reported only through the two flags;
            // success means both flags are false and no exception was thrown. Failures on the wait
            // path are logged under code 3313.
            bool invalidData = false;
            bool timeoutOccurred = false;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
                {
                    try
                    {
                        SendRegistrationData(_applicationId, _registrationType, _userData, _consents, out invalidData, out timeoutOccurred);
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3313"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                SendRegistrationData(_applicationId, _registrationType, _userData, _consents, out invalidData, out timeoutOccurred);
            }

            _invalidData = invalidData;
            _timeoutOccurred = timeoutOccurred;
        }

        /// <summary>
        /// CompanyData is built at send time from CompanyNipProp, CompanyFullName and
        /// CreateCompanyAddress, so it reflects the company state at the moment of the call. The
        /// two catches are separate, so at most one of _invalidData and _timeoutOccurred is set by
        /// a single call.
        /// </summary>
        void SendRegistrationData(string _applicationId, string _registrationType, ApfinoService.Model.UserData _userData, string[] _consents, out bool _invalidData, out bool _timeoutOccurred)
        {
            _invalidData = false; _timeoutOccurred = false;

            var reg = new ApfinoServiceWrapperRegistration(flurlClient, true, false); // tutaj optimaApfinoWrapper jest utworzony tylko do komunikacji
            try
            {
                var registrationDataRequest = new RegistrationDataRequest()
                {
                    ApplicationId = _applicationId,
                    RegistrationType = _registrationType,
                    UserData = _userData,
                    CompanyData = new ApfinoService.Model.CompanyData
                    {
                        TaxId = CompanyNipProp,
                        Name = CompanyFullName,
                        Address = CreateCompanyAddress()
                    },
                    Consents = _consents
                };

                reg.SendRegistrationData(registrationDataRequest);
            }
            catch (CfcRegistrationClientInvalidDataException)
            {
                _invalidData = true;
            }
            catch (ApfinoTimeoutException)
            {
                _timeoutOccurred = true;
            }
            finally
            {
                flurlClient = reg.flurlClientObject;
            }
        }

        /// <summary>
        /// Requests a registration code for _applicationId using _authMethod. It returns null with
        /// _timeoutOccurred set on a timeout. Failures are logged under code 3314, the same code
        /// ImportTransactions uses.
        /// </summary>
        public ApfinoService.Model.RegistrationAuthResponse AskForRegistrationCode(string _applicationId, string _authMethod, out bool _timeoutOccurred, bool _showWaitWindow)
        {
            ApfinoService.Model.RegistrationAuthResponse retValue = null;
            bool timeoutOccurred = false;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
                {
                    try
                    {
                        retValue = AskForRegistrationCode(_applicationId, _authMethod, out timeoutOccurred);
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3314"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                retValue = AskForRegistrationCode(_applicationId, _authMethod, out timeoutOccurred);
            }
            _timeoutOccurred = timeoutOccurred;
            return retValue;
        }

        ApfinoService.Model.RegistrationAuthResponse AskForRegistrationCode(string _applicationId, string _authMethod, out bool _timeoutOccurred)
        {
            // Nothing but a timeout is caught, so a null result without the flag set can only come
            // from the wrapper call itself returning null.
            _timeoutOccurred = false;
            ApfinoService.Model.RegistrationAuthResponse registrationAuthResponse = null;

            var reg = new ApfinoServiceWrapperRegistration(flurlClient, true, false); // tutaj optimaApfinoWrapper jest utworzony tylko do komunikacji
            try
            {
                var registrationAuthRequest = new RegistrationAuthRequest()
                {
                    ApplicationId = _applicationId,
                    AuthMethod = _authMethod
                };

                registrationAuthResponse = reg.AskForRegistrationCode(registrationAuthRequest);
            }
            catch (ApfinoTimeoutException)
            {
                _timeoutOccurred = true;
            }
            finally
            {
                flurlClient = reg.flurlClientObject;
            }

            return registrationAuthResponse;
        }

        /// <summary>
        /// Confirms a registration code and returns the Key from the service response. The result
        /// is null when the code is rejected, which sets _invalidCode, or when the call times out,
        /// which sets _timeoutOccurred. Other failures are logged under code 3315 and rethrown.
        /// </summary>
        public string ConfirmRegistrationCode(string _applicationId, string _code, out bool _invalidCode, out bool _timeoutOccurred, bool _showWaitWindow)
        {
            string ret = null;
            bool invalidCode = false;
            bool timeoutOccurred = false;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
                {
                    try
                    {
                        ret = ConfirmRegistrationCode(_applicationId, _code, out invalidCode, out timeoutOccurred);
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3315"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                ret = ConfirmRegistrationCode(_applicationId, _code, out invalidCode, out timeoutOccurred);
            }

            _invalidCode = invalidCode;
            _timeoutOccurred = timeoutOccurred;
            return ret;
        }

        string ConfirmRegistrationCode(string _applicationId, string _code, out bool _invalidCode, out bool _timeoutOccurred)
        {
            _invalidCode = false; _timeoutOccurred = false;
            string ret = null;

            var reg = new ApfinoServiceWrapperRegistration(flurlClient, true, false); // tutaj optimaApfinoWrapper jest utworzony tylko do komunikacji
            try
            {
                var registrationConfirmRequest = new RegistrationConfirmRequest()
                {
                    ApplicationId = _applicationId,
                    Code = _code
                };

                // Only the Key of the confirmation response is kept; the rest of the response
                // object is discarded here.
                ret = reg.ConfirmRegistrationCode(registrationConfirmRequest).Key;
            }
            catch (CfcRegistrationClientIncorrectCodeException)
            {
                _invalidCode = true;
            }
            catch (ApfinoTimeoutException)
            {
                _timeoutOccurred = true;
            }
            finally
            {
                flurlClient = reg.flurlClientObject;
            }
            return ret;
        }


        /// <summary>
        /// Follows the same wait-window pattern, but delegates to
        /// GetRegistrationDebtcollectionConsentsSafe instead of a same-named overload. The timeout
        /// flag is whatever that method sets, and exceptions it lets through are logged under code
        /// 3316 and rethrown.
        /// </summary>
        public Consent[] GetRegistrationDebtcollectionConsents(string _applicationId, out bool _timeoutOccurred, bool _showWaitWindow)
        {
            Consent[] retValue = null;
            bool timeoutOccurred = false;

            if (_showWaitWindow) // jeżeli z okienkiem oczekiwania - uruchom wątek użytkownika
            {
                Exception exception = null;
                optimaContext.LogManager.StartOpenWait(ApfinoResource.TrwaKomunikacjaZDalnerixApfino, delegate
                {
                    try
                    {
                        retValue = GetRegistrationDebtcollectionConsentsSafe(_applicationId, out timeoutOccurred);
                    }
                    catch (Exception e)
                    {
                        LogHandleBlock.CreateLogWithErrorHandling(() => SysUtils.LoggerError(e, "3316"), DisplayMode.Never);
                        exception = e;
                    }
                }
                );

                if (exception != null)
                {
                    throw exception;
                }
            }
            else
            {
                retValue = GetRegistrationDebtcollectionConsentsSafe(_applicationId, out timeoutOccurred);
            }

            _timeoutOccurred = timeoutOccurred;
            return retValue;
        }
    }
}
