using System;
using System.IO;
using System.Collections.Generic;
using OP_KASBOLib;
using CDNBase;
using BnkService;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Resources;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.CashAndBank;
using Optima.Common;
using ADODB;
using System.Linq;
using System.Windows.Forms;
using CDNErpInterfaces;
using Microsoft.Extensions.DependencyInjection;
using Optima.Common.Logic.Jpk;

namespace Optima.Common.Logic.CashAndBank.BnkServices
{
    /// <summary>
    /// Shared state for bank service operations: the context, the bank service, login handling, the
    /// diagnostic file settings and the request timeout.
    /// </summary>
    public class BnkServicesBase : IDisposable
    {
	    #region Pola
        
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(BnkServicesBase));
        
        /// <summary>
        /// Obiekt kontekstu
        /// </summary>
        protected OptimaContext Context;

        /// <summary>
        /// Usługa bankowa
        /// </summary>
        protected IBnkService _bnkService;

        /// <summary>
        /// Narzędzia specyficzne dla danego serwisu
        /// </summary>
        protected IBnkServicesTools _bnkServicesDedicatedTools;

        /// <summary>
        /// Wspólne narzędzia usług bankowych
        /// </summary>
        protected ComponentsCommonTools _bnkServicesCommonTools;

        /// <summary>
        /// Sesja tworzona w metodzie Initialize
        /// </summary>
        protected IAdoSession _session;

        /// <summary>
        /// Czy zapisywać pliki wejścia/wyjścia dla danego przelewu
        /// </summary>
        public ExchangeFilesSavingMode _saveExchangeFilesMode;

        /// <summary>
        /// Czy zapisywać informacje diagnostyczne dla danego przelewu
        /// </summary>
        public LogFilesSavingMode _saveLogFilesMode;

        /// <summary>
        /// Ścieżka do folderu na serwerze, w którym zapisywane są pliki wejścia/wyjścia oraz loga dla konkretnego przelewu
        /// </summary>
        public string _exchangeAndLogFilesFolderServer;

        /// <summary>
        /// Ścieżka do folderu do której odnosi się klient (taka sama lub taka, w której folder serwera jest zamontowany)
        /// </summary>
        public string _sxchangeAndLogFilesFolderPath;

        /// <summary>
        /// Log operacji
        /// </summary>
        protected ILog _log = null;

        /// <summary>
        /// Denotes if operations history (not measures history) should be saved
        /// </summary>
        protected bool _SaveOperationsHistory;
        #endregion

        #region Properties

        // Niektóre usługi używają tokenów sesyjnych
        public string SessionToken;

        /// <summary>
        /// Set to true by Initialize.
        /// </summary>
        protected bool _initialized = false;

        #endregion Properties

        #region Conctructors
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="_context"></param>
        public BnkServicesBase(OptimaContext _context)
        {
            // Path fields start empty. The server folder is then set to the temp path, and the
            // client path stays empty unless some file saving is enabled.
            _exchangeAndLogFilesFolderServer = string.Empty;
            _sxchangeAndLogFilesFolderPath = string.Empty;
            SessionToken = string.Empty;

            Context = _context;

            // inicjujemy pola w module 
            _bnkServicesCommonTools = new ComponentsCommonTools(Context);


            _exchangeAndLogFilesFolderServer = System.IO.Path.GetTempPath();
            _sxchangeAndLogFilesFolderPath = string.Empty;
            // When enabled, exchange files are saved only on an error, while log files are saved
            // for every transaction.
            _saveExchangeFilesMode = Context.ConfigAccess.GetBoolValue("WebserwisyBankoweZapisPlikowXml") ? ExchangeFilesSavingMode.OnAnyError : ExchangeFilesSavingMode.Never;
            _saveLogFilesMode = Context.ConfigAccess.GetBoolValue("WebserwisyBankoweZapisPlikowLog") ? LogFilesSavingMode.OnEveryTransaction : LogFilesSavingMode.Never;
            if (_saveExchangeFilesMode != ExchangeFilesSavingMode.Never || _saveLogFilesMode != LogFilesSavingMode.Never)
            {
                // The folder is resolved only when at least one kind of file will be written.
                _sxchangeAndLogFilesFolderPath = BnkServicesCommonTools.GetDiagnosticXmlAndLogFilesFolder(true);
            }

            _SaveOperationsHistory = _bnkServicesCommonTools.ZapisujHistorieOperacji();
        }
        #endregion Konstruktory

        #region metody

        /// <summary>
        /// Funkcja inicjalizująca sesję używaną w procedurze. Ta procedura powinna być odpalona
        /// dopiero wtedy, kiedy wszystkie pola zostały prawidłowo zasilone (w zależności od podprocedury)
        /// </summary>
        protected virtual void Initialize()
        {
            // An existing session is reused, so repeated Initialize calls do not open another one.
            if (_session == null)
            {
                _session = Context.OptimaAccess.CreateSession();
            }
            _initialized = true;
        }


        /// <summary>
        /// Czy uruchamiamy usługę bankową na kliencie RDP
        /// </summary>
        protected bool RunOnRDPClient => OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0;

        /// <summary>
        /// Zwalnia obiekt usługi bankowej
        /// </summary>
        public void Dispose()
        {
            // Releases only the bank service and clears it, so calling this again does nothing.
            // `_session` is not released here.
            if (_bnkService != null)
            {
                _bnkService.Dispose();
                _bnkService = null;
            }
        }


        protected void BeforeSendAnyRequest(BnkServiceID bnkServiceID, RequestBase request)
        {
            if (request.ConnectionSettings == null)
            {
                // Requests without connection settings get a new object so the timeout can be set.
                request.ConnectionSettings = new ConnectionSettings();
            }
            int timeoutInSeconds = Context.ConfigAccess.GetIntValue("BnkServicesOperationTimeout");
            // A zero or negative setting gives no timeout (null). A value of 30 gives a 30-second
            // timeout.
            request.ConnectionSettings.Timeout = timeoutInSeconds <= 0 ? (TimeSpan?)null : TimeSpan.FromSeconds(timeoutInSeconds);
        }

        protected void AfterSendAnyRequest(BnkServiceID bnkServiceID, RequestBase requestBase, Session bnkSession)
        {
            // Keeps the token returned by the bank so the next request can continue the same
            // session.
            SessionToken = bnkSession.Token;
        }

        /// <summary>
        /// Metoda uzupełniająca dane logowania do bankowości elektronicznej dla wskazanego rachunku.
        /// </summary>
        /// <param name="register">Rachunek dla którego logujemy się do BEB</param>
        /// <param name="endpointAddress">Adres serwisu</param>
        /// <param name="bnkServiceID">Identyfikator serwisu bankowego</param>
        /// <param name="handlers">Grupa handlerów używanych przy wyborze certyfikatu</param>
        /// <param name="_sessionToken">Token sesji</param>
        /// <returns>Zwraca uzupełniony obiekt klasy <see cref="LoginData"/> lub null, gdy operacja została przerwana</returns>
        protected BnkService.LoginData SetBnkLoginData(IRachunek register, string endpointAddress, BnkServiceID bnkServiceID, BnkServicesHandlersGroup handlers, string _sessionToken = "")
        {
            // Each bank has its own login routine. Each returns false when the operator cancels,
            // and this method then returns null.
            BnkService.LoginData loginData = new BnkService.LoginData();
            switch (bnkServiceID)
            {
                case BnkServiceID.CitiConnect:
                    if (!CitiConnectTools.SetBnkLoginData(Context, register, 
                        handlers?.SelectCertificateThumbprintFromCertStoreHandler, handlers?.SelectCertificateFilePathHandler, 
                        ref loginData))
                    {
                        return null; //Operation has been cancelled
                    }
                    break;
                case BnkServiceID.Santander2:
                    if (!SantanderTools.SetBnkLoginData(Context, register, handlers?.SelectCertificateThumbprintFromCertStoreHandler,
                        ref loginData))
                    {
                        return null; //Operation has been cancelled
                    }
                    break;
                case BnkServiceID.PKOBP:
                    if (!PkoBpTools.SetBnkLoginData(Context, register, endpointAddress, Context, handlers, _bnkService, 
                        _saveLogFilesMode, _sxchangeAndLogFilesFolderPath, 
                        ref loginData))
                    {
                        return null; //Operation has been cancelled
                    }
                    break;
                default:
                    if (!ComponentsCommonTools.SetCmnBnkLoginData(Context, register,
                        handlers?.SelectCertificateThumbprintFromCertStoreHandler,
                        ref loginData))
                    {
                        return null; //Operation has been cancelled
                    }
                    break;
            }

            // For PKO BP the token set by its own routine is kept. Other services receive the
            // token passed in.
            if (bnkServiceID != BnkServiceID.PKOBP)
            {
                loginData.Session.Token = _sessionToken;
            }

            return loginData;
        }

        protected BnkService.LoginData SetBnkLoginDataForGetAccounts(IRachunek register, IBnkFormatWym exchangeFormat, string endpointAddress, BnkServiceID bnkServiceID, BnkServicesHandlersGroup handlers, ref Dictionary<int, string> transportCertificateThumbprints, string sessionToken = "")
        {
            BnkService.LoginData loginData = new BnkService.LoginData();
            // These three services have no separate account-listing login, so they use the regular
            // login.
            if (bnkServiceID == BnkServiceID.CitiConnect || bnkServiceID == BnkServiceID.Santander2 || bnkServiceID == BnkServiceID.PKOBP)
            {
                return SetBnkLoginData(register, endpointAddress, bnkServiceID, handlers, sessionToken);
            }
            else
            {
                if (!ComponentsCommonTools.SetCmnBnkLoginDataForGetAccounts(Context, register, exchangeFormat,
                    handlers?.SelectCertificateThumbprintFromCertStoreHandler, ref transportCertificateThumbprints,
                    ref loginData))
                {
                    return null; //Operation has been cancelled
                }
            }

            // For other services the token passed in always replaces the existing one.
            loginData.Session.Token = sessionToken;
            return loginData;
        }


        /// <summary>
        /// Logs information about the operation interruption due to unresolved error
        /// </summary>
        protected void LogOperationInterruptionDueToError(Exception ex)
        {
            // The message is empty for a null exception. Otherwise the outer and inner messages
            // are joined, e.g. "Timeout" and "Socket closed" give "Timeout. Socket closed".
            string exceptionMessage = string.Empty;
            if (ex != null)
            {
                exceptionMessage = ex.Message;
                if (ex.InnerException != null)
                {
                    exceptionMessage = exceptionMessage + ". " + ex.InnerException.Message;
                }
            }
            _log?.Append(EventType.Error, string.Format(CashAndBankResources.cdcBnkCmnOperacjaNieMozeBycKontynuowanaBlad, exceptionMessage));
        }

        #endregion Metody
    }
}
