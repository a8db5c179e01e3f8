/*
 * Prepares PKO BP bank-service sessions and payment requests: it collects the operator's transport
 * and signing certificates into LoginData, logs in through IBnkService when no session exists, and
 * prepares signed send-payments requests. Login and payment signing follow the same sequence:
 * fetch a signature statement declaration from the bank, get a PIN or a declaration-acceptance PIN
 * through caller-supplied handlers, then attach both to the request. Handlers come from a
 * BnkServicesHandlersGroup or are passed in directly, and a missing required handler throws an
 * OptimaMessageException. SetBnkLoginData has to fill the login data before
 * BnkPrepareSendPaymentsRequest runs, because signing settings are copied from the request's
 * LoginData.
 */
using BnkService;
using BnkService.PKOBP;
using log4net;
using Optima.Common.Enums;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.Certificates;
using Optima.Common.Logic.Helpers;
using Optima.Common.Logic.Resources;
using OP_KASBOLib;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    public class PkoBpTools : IBnkServicesTools
    {
        private static readonly ILog _log = 
        LogManager.GetLogger(typeof(PkoBpTools));

        public PkoBpTools() : base()
        {
        }

        /// <summary>
        /// Both status-description methods pass the code straight to the service, so send results
        /// and status reports share one code-to-text mapping for PKO BP.
        /// </summary>
        public string GetPaymentStatusDescriptionForSendPayments(string _statusCode, string _additionalInfo, IBnkService _bnkService)
        {
            return _bnkService.GetStatusDescription(_statusCode, _additionalInfo);
        }
        public string GetPaymentStatusDescriptionForGetPaymentsStatusReport(string _statusCode, string _additionalInfo, IBnkService _bnkService)
        {
            return _bnkService.GetStatusDescription(_statusCode, _additionalInfo);
        }

        /// <summary>
        /// Passes the raw number and the bank country through BnkServicesCommonTools.BnkRachunekNr
        /// with the RachunekNrKodKrajuAkcja.NicNieRob action and wraps the result in the service's
        /// AccountNumber type.
        /// </summary>
        public static BnkService.AccountNumber CreateAccountNumber(string _rachunekNr, string _bankKraj, OptimaContext _context)
        {
            return new BnkService.AccountNumber(BnkServicesCommonTools.BnkRachunekNr(_rachunekNr, BnkServicesCommonTools.RachunekNrKodKrajuAkcja.NicNieRob, _bankKraj, _context));
        }

        /// <summary>
        /// Returns true when the service is already logged in or a new login succeeds, and false
        /// when the transport or signing certificate cannot be determined or no PIN is given.
        /// _loginData is written only after both thumbprints are known, so an early false leaves it
        /// untouched.
        /// </summary>
        public static bool SetBnkLoginData(OptimaContext context, IRachunek _rachunek, string _endpointAddress, OptimaContext _context, BnkServicesHandlersGroup handlers, IBnkService _bnkService, LogFilesSavingMode _saveLogFiles, String _exchangeAndLogFilesFolder, ref BnkService.LoginData _loginData)
        {
            #region preconditions
            // Fails fast with a rights error when none of the bank's login methods belongs to the
            // current operator, before any certificate prompt is shown.
            if (_rachunek.Bank.SposobyLogowania.Find<OP_KASBOLib.BankSposobLogowania>(sl => sl.Operator.ID == _context.LoginData.OperatorId) == null)
            {
                throw new OptimaMessageException(OptimaMessageId.Exp1_Error_NoPaymentAuthorizationRightInBank);
            }
            
            #endregion

            // The transport (SSL) certificate is resolved first, and the store-selection handler
            // lets the helper prompt the user. A null handlers group passes no handler.
            var transportCertificateThumbprint = ComponentsCommonTools.PobierzThumbprintCertyfikatuTransportowego(_context, _rachunek, handlers != null ? handlers.SelectCertificateThumbprintFromCertStoreHandler : null, out var thumbnail, CashAndBankResources.WybierzCertyfikatPKOBPSSL_Body);

            // An empty thumbprint, such as one from a cancelled selection, ends the attempt with
            // false rather than an exception.
            if (String.IsNullOrEmpty(transportCertificateThumbprint))
            {
                return false;
            }

            String applicationSigningCertificateThumbprint = null;
            String userLogin = null;
            CertificateType signingCertificateType = CertificateType.None;
            // Only the first login method of the current operator with TypLogowania 0 is used,
            // because the break at the end of its block leaves the outer loop.
            foreach (OP_KASBOLib.BankSposobLogowania bankSposobLogowania in _rachunek.Bank.SposobyLogowania)
            {
                if (bankSposobLogowania.Operator.ID == _context.LoginData.OperatorId && bankSposobLogowania.TypLogowania == 0)
                {
                    userLogin = bankSposobLogowania.Login;
                    signingCertificateType = (CertificateType)bankSposobLogowania.TypCertyfikatu;
                    // A stored signing certificate is looked up first. The first bank certificate
                    // of this operator with TypOperacji 5 wins, and the inner break leaves only
                    // the certificate loop.
                    if (_rachunek != null && _rachunek.Bank != null && _rachunek.Bank.Certyfikaty != null)
                        foreach (IBankCertyfikat c in _rachunek.Bank.Certyfikaty)
                        {
                            // Reading c.Operator.ID may throw. Such a certificate keeps operatorID
                            // 0 and then matches only when the current operator ID is also 0.
                            int operatorID = 0;
                            try
                            {
                                operatorID = c.Operator.ID;
                            }catch(Exception)
                            {

                            }
                            if (operatorID == _context.LoginData.OperatorId)
                            {
                                if (c.TypOperacji == 5)
                                {
                                    applicationSigningCertificateThumbprint = c.Thumbprint;
                                    break;
                                }
                            }
                        }
                    
                    // With no stored certificate, the user picks one from a source chosen by the
                    // login method's certificate type. Any other type leaves the thumbprint empty.
                    if (String.IsNullOrEmpty(applicationSigningCertificateThumbprint))
                    {
                        switch (signingCertificateType)
                        {
                            case CertificateType.Card:
                                {
                                    var signingCertificate = PkoBpTools.WybierzCertyfikatZKartyKryptograficznej(
                                        String.Format(CashAndBankResources.cdcBnkCmnWybierzCertDoPodpisywaniaDlaRejestru, _rachunek.Akronim),
                                        _context, handlers != null ? handlers.SelectCertificateFromCryptographicCardSelectorHandler : null, _saveLogFiles, _exchangeAndLogFilesFolder);

                                    // A null selection from the card selector leaves the
                                    // thumbprint empty, which leads to false below.
                                    if (signingCertificate != null)
                                    {
                                        applicationSigningCertificateThumbprint = signingCertificate.Thumbprint;
                                    }
                                }
                                break;

                            case CertificateType.Software:
                                {
                                    string certificateFileName;
                                    applicationSigningCertificateThumbprint = ComponentsCommonTools.WybierzCertyfikatZMagazynu(
                                        context, String.Format(CashAndBankResources.cdcBnkCmnWybierzCertDoPodpisywaniaDlaRejestru, _rachunek.Akronim), 
                                        handlers != null ? handlers.SelectCertificateThumbprintFromCertStoreHandler : null, out certificateFileName);

                                }
                                break;
                        }
                    }

                    break;
                }
            }

            // Also reached when no login method with TypLogowania 0 matched, since the thumbprint
            // then stays null.
            if (String.IsNullOrEmpty(applicationSigningCertificateThumbprint))
            {
                return false;
            }

            // ContextId is the account's company identifier with surrounding whitespace trimmed.
            _loginData.ApplicationName = ComponentsCommonTools.PRG_NAME;
            _loginData.ApplicationVersion = ComponentsCommonTools.GetApplicationVersion(_context).ToString();
            _loginData.ContextId = _rachunek.CDCIdentyfikatorFirmy.Trim();
            _loginData.UserLogin = userLogin;
            _loginData.LoginType = BnkService.LoginType.Basic;
            _loginData.SSLCertificateThumbprint = transportCertificateThumbprint;
            _loginData.SignCertificateType = signingCertificateType;
            _loginData.SignCertificateThumbprint = applicationSigningCertificateThumbprint;

            // An existing session is reused without a new PIN prompt, but the login data above is
            // filled in either way.
            if (!_bnkService.IsLoggedIn())
            {
                return LoginPkoBp(_endpointAddress, _context, _bnkService, signingCertificateType, _loginData, handlers != null ? handlers.GetPinHandler : null, handlers != null ? handlers.GetUserSignatureDeclarationAcceptancePinHandler : null, _saveLogFiles, _exchangeAndLogFilesFolder);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Runs the interactive login: fetch the LogIn declaration, ask for a PIN, send the
        /// LogInRequest and record the session in the context. It returns false only when no PIN is
        /// obtained, and send failures throw.
        /// </summary>
        private static bool LoginPkoBp(String _endpointAddress, OptimaContext _context, IBnkService _bnkService, CertificateType _signingCertificateType, BnkService.LoginData _loginData, GetPinDelegate getPinHandler, GetUserSignatureDeclarationAcceptancePinDelegate getUserSignatureDeclarationAcceptancePinHandler, LogFilesSavingMode _saveLogFiles, String _exchangeAndLogFilesFolder)
        {
            // Logging and exchange-file settings for both requests come from this BnkServicesBase
            // built from the context.
            BnkServicesBase bnkServicesBase = new BnkServicesBase(_context);

            // This call throws when the declaration request is not sent, so no PIN prompt appears
            // after a connection failure.
            var declarationResponse = GetSignatureStatementDeclaration(_endpointAddress, _context, _bnkService, _signingCertificateType, SignatureStatementDeclarationType.LogIn, _loginData, bnkServicesBase);

            var logInRequest = new LogInRequest{ BnkServiceID = BnkServiceID.PKOBP };
            var pin = GetPaymentsPinBePKOBPAndUserSignature(_context, _signingCertificateType, declarationResponse, getPinHandler, getUserSignatureDeclarationAcceptancePinHandler);
            // A null PIN, from a cancelled prompt or an unsupported certificate type, returns
            // false before LogIn is called.
            if (pin == null)
            {
                return false;
            }
            logInRequest.EndpointAddress = _endpointAddress;
            logInRequest.LoginData = _loginData;
            logInRequest.Pin = pin;
            logInRequest.SignatureStatementDeclarationResponse = declarationResponse;
            logInRequest.SaveLogFiles = bnkServicesBase._saveLogFilesMode;
            logInRequest.SaveExchangeFiles = bnkServicesBase._saveExchangeFilesMode;
            // Log files and exchange files share one folder.
            logInRequest.LogFilesFolder = logInRequest.ExchangeFilesFolder = bnkServicesBase._sxchangeAndLogFilesFolderPath;

            _log.Debug("Before _bnkService.LogIn(logInRequest): logInRequest.SaveLogFiles = " + logInRequest.SaveLogFiles.ToString() +
                        ", logInRequest.SaveExchangeFiles = " + logInRequest.SaveExchangeFiles.ToString() +
                        ", logInRequest.LogFilesFolder = logInRequest.ExchangeFilesFolder = " + bnkServicesBase._sxchangeAndLogFilesFolderPath);


            // The second argument is whether the application's UseDataFromTerminalClient setting
            // is nonzero.
            var logInResponse = _bnkService.LogIn(logInRequest, OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0);

            // A failed send throws, with the bank's error code and description formatted into the
            // PKO BP login error message.
            if (!logInResponse.RequestSentOK)
            {
                throw new Exception(string.Format(CashAndBankResources.bnkServiceLoginPKOBPError, logInResponse.ErrorCode, logInResponse.ErrorMessageDescription));
            }

            if (logInResponse != null && logInResponse.RequestSentOK)
            {
                // On success the context is marked as logged in to PKO BP, using the same
                // terminal-client flag as the LogIn call.
                _context.SetLoggedInPKOBP(OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0);
            }

            return true;
        }

        public BnkService.BnkServiceID BnkServiceID { get { return BnkService.BnkServiceID.PKOBP; } }

        /// <summary>
        /// Builds a declaration request of the given type (LogIn at login, RequestAcceptance when
        /// signing payments) from the caller's login data and currBnkServicesBase's logging
        /// settings. It throws when the request was not sent, so callers only ever receive a
        /// response with RequestSentOK set.
        /// </summary>
        private static SignatureStatementDeclarationResponse GetSignatureStatementDeclaration(String _endpointAddress, OptimaContext _context, IBnkService _bnkService, CertificateType _signingCertificateType, SignatureStatementDeclarationType _signatureStatementDeclarationType, BnkService.LoginData _loginData, BnkServicesBase currBnkServicesBase)
        {
            var request = new SignatureStatementDeclarationRequest
            {
                BnkServiceID = BnkServiceID.PKOBP,
                SignatureStatementDeclarationType = _signatureStatementDeclarationType,
                EndpointAddress = _endpointAddress,
                LoginData = _loginData,
                SaveLogFiles = currBnkServicesBase._saveLogFilesMode,
                SaveExchangeFiles = currBnkServicesBase._saveExchangeFilesMode,
                LogFilesFolder = currBnkServicesBase._sxchangeAndLogFilesFolderPath,
                ExchangeFilesFolder = currBnkServicesBase._sxchangeAndLogFilesFolderPath
            };

            var response = GetSignatureStatementDeclarationPkoBp(request, _context, _bnkService, currBnkServicesBase);
            if (!response.RequestSentOK)
            {
                throw new Exception(string.Format(CashAndBankResources.bnkServiceLoginPKOBPError_GetSignatureStatementDeclaration, response.ErrorCode, response.ErrorMessageDescription));
            }

            return response;
        }

        private static SignatureStatementDeclarationResponse GetSignatureStatementDeclarationPkoBp(SignatureStatementDeclarationRequest _request, OptimaContext _optimaContext, IBnkService _bnkService, BnkServicesBase currBnkServicesBase = null)
        {
            // Forwards the request to the service together with the terminal-client flag from the
            // application settings.
            return _bnkService.GetSignatureStatementDeclaration(_request, OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0);
        }

        /// <summary>
        /// Picks the PIN prompt. A software certificate whose declaration requires acceptance uses
        /// the acceptance handler, which also receives the declaration text. A card, or a software
        /// certificate without required acceptance, uses the plain PIN handler. Any other
        /// certificate type returns null, which both callers treat as a cancelled operation, and a
        /// missing handler on the chosen path throws instead.
        /// </summary>
        private static String GetPaymentsPinBePKOBPAndUserSignature(OptimaContext _context, CertificateType _signingCertificateType, SignatureStatementDeclarationResponse declarationAcceptance, GetPinDelegate getPinHandler, GetUserSignatureDeclarationAcceptancePinDelegate getUserSignatureDeclarationAcceptancePinHandler)
        {
            if (_signingCertificateType == CertificateType.Software && declarationAcceptance.IsAcceptanceRequired)
            {
                if (getUserSignatureDeclarationAcceptancePinHandler == null)
                {
                    throw new OptimaMessageException(OptimaMessageId.Exp1_Error_GetUserSignatureDeclarationAcceptancePINHandlerIsEmpty);
                }
                var pin = getUserSignatureDeclarationAcceptancePinHandler(_context, declarationAcceptance.Declaration);
                return pin;

            }
            else if (_signingCertificateType == CertificateType.Card || (_signingCertificateType == CertificateType.Software && !declarationAcceptance.IsAcceptanceRequired))
            {
                if (getPinHandler == null)
                {
                    throw new OptimaMessageException(OptimaMessageId.Exp1_Error_GetPINHandlerIsEmpty);
                }
                var pin = getPinHandler(_context);
                return pin;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Checks the handler before reading the cards, then lets the selector show every
        /// smart-card certificate under the resource form title with the given description. The
        /// selector's result, possibly null, is returned unchanged.
        /// </summary>
        public static Optima.Common.Logic.Certificates.SigningCertificate WybierzCertyfikatZKartyKryptograficznej(String description, OptimaContext context, SelectCertificateFromCryptographicCardSelectorDelegate certificateFromCryptographicCardSelectorHandler, LogFilesSavingMode saveLogFiles, String logFilesFolder)
        {
            if (certificateFromCryptographicCardSelectorHandler == null)
            {
                throw new OptimaMessageException(OptimaMessageId.Exp1_Error_SelectCertificateFromCryptographicCardSelectorHandlerIsEmpty);
            }

            List<X509Certificate2> cryptographicCardCertificates;
            GetCertificatesFromSmartCards(context, out cryptographicCardCertificates);

            var formText = CashAndBankResources.cdcBnkCmnWybierzCertyfikatZListy;

            var signingCertificate = certificateFromCryptographicCardSelectorHandler(context, formText, description, cryptographicCardCertificates); 
            return signingCertificate;
        }

        /// <summary>
        /// A new BnkServicePKOBP is created only to enumerate the certificates, so no login or
        /// session is needed. Its logging follows the exchange-files mode and folder of the
        /// context's BnkServicesBase.
        /// </summary>
        private static void GetCertificatesFromSmartCards(OptimaContext _context, out List<X509Certificate2> response)
        {
            BnkServicesBase currBnkServicesBase = new BnkServicesBase(_context);

            IBnkService pkoBp = new BnkService.PKOBP.BnkServicePKOBP();

            response = pkoBp.GetCertificatesFromSmartCards(new PkoBpLoggingConfiguration(currBnkServicesBase._saveExchangeFilesMode, currBnkServicesBase._sxchangeAndLogFilesFolderPath),
                true, OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0);

        }

        /// <summary>
        /// Adapts Optima file-saving settings to the service's ILoggingConfiguration, either
        /// directly or by converting an exchange-files mode.
        /// </summary>
        private class PkoBpLoggingConfiguration : BnkService.ILoggingConfiguration
        {
            private readonly LogFilesSavingMode _SaveLogFiles;
            private readonly string _LogFilesFolder;

            public LogFilesSavingMode SaveLogFiles { get { return _SaveLogFiles; } }
            public string LogFilesFolder { get { return _LogFilesFolder; } }

            public PkoBpLoggingConfiguration(LogFilesSavingMode _saveLogFiles, string _logFilesFolder)
            {
                _SaveLogFiles = _saveLogFiles;
                _LogFilesFolder = _logFilesFolder;
            }

            public PkoBpLoggingConfiguration(ExchangeFilesSavingMode _saveExchangeFiles, string _exchangeFilesFolder)
            {
                // Do-not-save maps to no logging, save-on-error maps to logging on disaster, and
                // save-always maps to full logging. Any other value leaves SaveLogFiles at the
                // enum's default.
                switch (_saveExchangeFiles)
                {
                    case ExchangeFilesSavingMode.DoNotSaveExchangeFiles:
                        this._SaveLogFiles = LogFilesSavingMode.DoNotSaveLogFiles;
                        break;
                    case ExchangeFilesSavingMode.SaveExchangeFilesOnError:
                        this._SaveLogFiles = LogFilesSavingMode.LogFilesOnDisaster;
                        break;
                    case ExchangeFilesSavingMode.SaveExchangeFilesAlways:
                        this._SaveLogFiles = LogFilesSavingMode.FullLogging;
                        break;
                }
                
                this._LogFilesFolder = _exchangeFilesFolder;
            }
        }

        /// <summary>
        /// Only the BeforeSendingWhileSelectingCertificateForSignature mode signs the request,
        /// copying the certificate type and thumbprint from _request.LoginData, which
        /// SetBnkLoginData must already have filled. Returns false only when a signed request gets
        /// no PIN.
        /// </summary>
        public static bool BnkPrepareSendPaymentsRequest(ref SendPaymentsRequest _request, IBnkService _bnkService, GetPinDelegate getPinHandler, GetUserSignatureDeclarationAcceptancePinDelegate getUserSignatureDeclarationAcceptancePinHandler, WhenToAcceptPayments _kiedyAkceptacjaPrzelewow, IRachunek _expRachunek, OptimaContext _context)
        {
            if (_kiedyAkceptacjaPrzelewow == WhenToAcceptPayments.BeforeSendingWhileSelectingCertificateForSignature)
            {
                _request.SignRequest = true;
                _request.SigningCertificateType = _request.LoginData.SignCertificateType;
                _request.SigningCertificateThumbprint = _request.LoginData.SignCertificateThumbprint;
            }
            else
            {
                _request.SignRequest = false;
            }

            if (_request.SignRequest)
            {

                // Signing needs a RequestAcceptance declaration and a fresh PIN, obtained the same
                // way as at login.
                var response = GetSignatureStatementDeclaration(_request.EndpointAddress, _context, _bnkService, _request.SigningCertificateType, SignatureStatementDeclarationType.RequestAcceptance, _request.LoginData, new BnkServicesBase(_context));
                var pin = GetPaymentsPinBePKOBPAndUserSignature(_context, _request.SigningCertificateType, response, getPinHandler, getUserSignatureDeclarationAcceptancePinHandler);
                if (pin == null)
                {
                    return false;
                }
                _request.Pin = pin;
                _request.SignatureStatementDeclarationResponse = response;
            }

            // Both flags are set on every request that returns true, signed or not.
            _request.Editable = true;
            _request.WaitingForFunds = false;
            return true;
        }

    }
}
