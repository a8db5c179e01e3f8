/*
 * Drives a card payment terminal through a driver assembly that is loaded at run time from a
 * TerminalDrivers folder beside this assembly, and runs payments and refunds on it one after
 * another. Each attempt reloads the driver and configures it by the driver's provider type. It
 * then logs in twice, sends the amount and blocks on a wait handle until a terminal message
 * releases it with a result code; on serial connections a watchdog timer can release it too.
 * Callers plug in delegates that show messages and decide whether to repeat a failed operation or
 * accept an unclear one. The driver, the pacing timestamp and the log4net logger are static, so
 * every instance shares them, and optional diagnostics go to a size-rolled log file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using Dalnerix.B2.Devices.Interfaces.Terminal;
using System.Globalization;
using Dalnerix.Optima.Devices.Interfaces;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Core;
using log4net.Repository.Hierarchy;
using System.Runtime.InteropServices;
using System.Linq;

namespace Optima.Common.Logic.PaymentTerminalNs
{
    /// <summary>
    /// Per-attempt state lives in plain fields that the message handlers, the watchdog callback and
    /// MakeTerminalTransaction all read and write without locks. The timer callbacks run on
    /// thread-pool threads.
    /// </summary>
    public class PaymentTerminalManager : IDisposable
    {
        #region Fields

        /// <summary>
        /// Question callback: it gets a message and an optional exception and returns its decision
        /// as a bool.
        /// </summary>
        public delegate bool TransactionMsgAskDelegate(string errrorStr, Exception ex);

        /// <summary>
        /// Notification callback: it gets a text and an optional exception and returns nothing.
        /// </summary>
        public delegate void TransactionMsgDelegate(string message, Exception ex);

        /// <summary>
        /// When false, TerminalTransactionLog writes nothing for this instance.
        /// </summary>
        private bool _SaveToLogFile;
        /// <summary>
        /// Set by the catch in LoginToPT or by the watchdog, and null otherwise;
        /// MakeTerminalTransaction checks it before the response code when judging an attempt.
        /// </summary>
        private Exception _exceptionDuringTransaction;
        /// <summary>
        /// Result code of the current attempt, written by the message handler and the watchdog;
        /// MakeTerminalTransaction accepts only "00 00" and "001100" as success.
        /// </summary>
        private string _terminalResponseCode;
        /// <summary>
        /// Text shown with a failure: the terminal's own message, or a resource string on watchdog
        /// timeout; it is prefixed to the error description.
        /// </summary>
        private string _terminalRetcode;
        /// <summary>
        /// Released by TPR_OnTerminalMessageEvent or testconnection_timeout to end the wait in
        /// TestConnection.
        /// </summary>
        private AutoResetEvent done;
        private bool _retlogin;
        /// <summary>
        /// Outcome of TestConnection, written by the same two methods just before they set done.
        /// </summary>
        private bool _ok;
        /// <summary>
        /// Built lazily by the Log property and shared by all instances.
        /// </summary>
        private static ILog _log;
        /// <summary>
        /// Blocks LoginToPT after sending until a final terminal message, the watchdog or Dispose
        /// sets it; a new handle is made for each attempt.
        /// </summary>
        private EventWaitHandle wh;
        /// <summary>
        /// Static, so the minimum gap of about 5 s between operations holds across instances; it
        /// stays null until the first attempt finishes its wait.
        /// </summary>
        private static DateTime? dLastOperationDate;
        /// <summary>
        /// Milliseconds passed to the IP provider's configuration; it is 60000 unless the
        /// constructor gets a positive timeout.
        /// </summary>
        private int _responseWaitingTime;
        /// <summary>
        /// Milliseconds the watchdog is re-armed to once the terminal shows it is working: 300000,
        /// that is 5 minutes.
        /// </summary>
        private int _transactionTimeout;
        /// <summary>
        /// Serial-only watchdog; it stays null for IP connections, which is why every Change call
        /// is guarded.
        /// </summary>
        private Timer _transactionTimeoutTimer;
        /// <summary>
        /// Asked after any failed or unconfirmed attempt; true repeats the same operation, while
        /// false or no handler ends the batch with false.
        /// </summary>
        public TransactionMsgAskDelegate AskReplyTransaction;
        /// <summary>
        /// Asked when a timeout or an unknown code leaves the outcome open; true counts the attempt
        /// as successful, and with no handler the attempt fails.
        /// </summary>
        public TransactionMsgAskDelegate AskTransactionOk;
        /// <summary>
        /// Receives the error text and, when there is one, the exception.
        /// </summary>
        public TransactionMsgDelegate ShowTransactionError;
        /// <summary>
        /// Receives progress text from the terminal during a transaction, through ShowInfo.
        /// </summary>
        public TransactionMsgDelegate ShowTransactionInfo;
        /// <summary>
        /// Set by TransactionInfo; a TransactionSuccessful is acted on only after it, and it also
        /// gates showing TransactionMsg text.
        /// </summary>
        private bool _receipt;
        /// <summary>
        /// Static, so all instances share one loaded driver, and Logout or Dispose on any instance
        /// disposes and clears it.
        /// </summary>
        private static ITerminalService terminal;
        /// <summary>
        /// File name of the driver inside the drivers folder, in the form GetDriverList returns.
        /// </summary>
        private string _Terminaldll;
        /// <summary>
        /// Either ip or serial; it only decides whether watchdog timers are used, while the driver
        /// configuration follows the driver's provider type.
        /// </summary>
        private string terminalConnectionType;
        /// <summary>
        /// Serial port name, used only when the driver's provider type takes a serial
        /// configuration.
        /// </summary>
        private string _terminalSerialPort;
        /// <summary>
        /// Address and port text for the IP provider; the port is parsed only when the
        /// configuration is built.
        /// </summary>
        private string _srv;
        private string _port;
        #endregion

        #region Constructors

        /// <summary>
        /// Stores the connection settings only; the driver is loaded later by ReloadTerminal. Any
        /// value other than the exact string TCP/IP means serial. The timeout is in seconds: 45
        /// gives _responseWaitingTime 45000, while 0 or a negative value keeps 60000.
        /// </summary>
        public PaymentTerminalManager(string terminaldllName,
                                      string terminalConnectionType,
                                      string terminalSerialPort,
                                      string terminalIpAdress,
                                      string terminalPort,
                                      bool saveToLogFile, int timeout)
        {
            _responseWaitingTime = 60000;
            _transactionTimeout = 300000;
            _terminalResponseCode = "";
            _terminalRetcode = "";

            _Terminaldll = terminaldllName;

            if (terminalConnectionType == "TCP/IP")
            {
                this.terminalConnectionType = "ip";
            }
            else
            {
                this.terminalConnectionType = "serial";
            }


            _terminalSerialPort = terminalSerialPort;
            _srv = terminalIpAdress;
            _port = terminalPort;
            _SaveToLogFile = saveToLogFile;
            if (timeout > 0)
                _responseWaitingTime = 1000 * timeout;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Exception that ended the last attempt, or null; MakeTerminalTransaction clears it before
        /// each operation.
        /// </summary>
        public Exception ExceptionDuringTerminalTransaction
        {
            get { return _exceptionDuringTransaction; }

            set { _exceptionDuringTransaction = value; }
        }

        /// <summary>
        /// Last result code as written by the message handler or the watchdog; it is empty before
        /// an attempt produces one.
        /// </summary>
        [Localizable(false)]
        public string TerminalResponseCode
        {
            get { return _terminalResponseCode; }

            set { _terminalResponseCode = value; }
        }
        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Metoda wywo³uje transakcjê na terminalu p³atniczym.
        /// </summary>
        /// <param name="operation">Rodzaj i wartosc transakcji (brutto)</param>
        /// <returns><b>true</b> gdy operacja zakoñczona sukcesem, <b>false</b> w przypadku niepowodzenia.</returns>

        public virtual bool MakeTerminalTransaction(PaymentOperation operation)
        {
            // Wraps the single operation in a list, so repeats and prompts behave exactly as for a
            // batch of one.
            return MakeTerminalTransaction(new List<PaymentOperation>() { operation });
        }

        /// <summary>
        /// Testowanie po³¹czenia z terminalem
        /// </summary>
        public void TestConnection()
        {
            // Reloads the driver and checks the link. It throws ApplicationException with a
            // resource message when the driver cannot load, when the check fails, or when the
            // driver reports a connection timeout.
            try
            {
                if (ReloadTerminal())
                {
                    // _ok starts true, so the branch without a wait counts as success unless the
                    // handler reports a failure during the call.
                    _ok = true;

                    terminal.OnTerminalMessageEvent += TPR_OnTerminalMessageEvent;

                    // done must exist before TestConnection is called, because the handler or the
                    // timer may set it as soon as messages arrive.
                    done = new AutoResetEvent(false);

                    //operacja login jest synchroniczna, wiêc dodany timer co 6s powoduje przerwanie
                    //w przypadku przekroczenia 6s zakoñczy dzia³anie i wyœwietli komunikat o b³êdzie
                    if (terminalConnectionType == "serial" && !_Terminaldll.Contains(".Terminal.dll"))
                    {
                        // The period is also 6000, so the callback keeps setting done every 6 s
                        // until disposed; whichever comes first, a terminal message or the first
                        // tick, ends the WaitOne.
                        Timer t = new Timer(new TimerCallback(testconnection_timeout), null, 6000, 6000);
                        terminal.TestConnection();
                        done.WaitOne();
                        t.Dispose();
                    }
                    else
                        terminal.TestConnection();

                    // _ok is false here if the 6 s timer fired first or the terminal reported a
                    // failure-type message.
                    if (!_ok)
                        throw new ApplicationException(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Nie_mozna_polaczyc_sie_z_terminalem);
                }
                else
                    throw new ApplicationException(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Nie_mozna_zaladowac_sterownika_terminala);
            }
            catch (B2TerminalConnectionTimeoutException ex)
            {
                // Only the connection timeout is logged and re-wrapped here; other exceptions,
                // including the ApplicationExceptions above, reach the caller unchanged.
                TerminalTransactionLog(ex.ToString());
                throw new ApplicationException(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_SprawdzPolaczenie);
            }
            finally
            {
                // terminal is null when ReloadTerminal failed, so the handler is detached only
                // when a driver exists.
                if (terminal != null)
                    terminal.OnTerminalMessageEvent -= TPR_OnTerminalMessageEvent;
            }
        }

        /// <summary>
        /// Every diagnostic in this class goes through here, and nothing is written unless logging
        /// was enabled in the constructor.
        /// </summary>
        public void TerminalTransactionLog(string msg)
        {
            if (_SaveToLogFile)
                Log.Info(msg);
        }
        #endregion Public Methods

        #region Logger

        /// <summary>
        /// Creates the logger on the first read; later reads return the same instance.
        /// </summary>
        public static ILog Log
        {
            get
            {
                if (_log == null)
                {
                    CreateTerminalCommunicationLog();
                }
                return _log;
            }
        }

        /// <summary>
        /// Builds a size-based rolling appender that rolls at 10MB and keeps two backups, so at
        /// most three files of about 10MB each exist. MinimalLock opens the file only for each
        /// write, and StaticLogFileName keeps the active file under the same name.
        /// </summary>
        private static IAppender CreateAppender(string name, string fileName)
        {
            PatternLayout layout = new PatternLayout();
            layout.ConversionPattern = "%date %level %logger: %message%newline";
            layout.ActivateOptions();

            RollingFileAppender appender = new RollingFileAppender();
            appender.Name = name;
            appender.File = fileName;
            appender.AppendToFile = true;
            appender.MaxSizeRollBackups = 2; //max file number
            appender.RollingStyle = RollingFileAppender.RollingMode.Size;
            appender.MaximumFileSize = "10MB"; //max file size
            appender.Layout = layout;
            appender.LockingModel = new FileAppender.MinimalLock();
            appender.StaticLogFileName = true;
            appender.ActivateOptions();

            return appender;
        }

        /// <summary>
        /// Registers a named logger in the default log4net repository at Debug level, with its own
        /// file appender under the roaming application data folder, and marks the repository as
        /// configured. The Debug threshold is set on the whole repository, not only on this logger.
        /// </summary>
        private static void CreateTerminalCommunicationLog()
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            hierarchy.Threshold = Level.Debug;

            string nazwa = "TerminalCommunicationLog";
            string pathFileName = Path.Combine(
               System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
               @"Northwind\ErpSuite\Logs\TerminalCommunicationLog.log");

            var logger = hierarchy.LoggerFactory.CreateLogger(hierarchy, "TerminalCommunicationLog");
            logger.Hierarchy = hierarchy;
            logger.AddAppender(CreateAppender(nazwa, pathFileName));
            logger.Repository.Configured = true;
            logger.Level = Level.Debug;

            _log = new LogImpl(logger);
        }
        #endregion

        /// <summary>
        /// Forwards driver log lines to the terminal log; it is attached in ReloadTerminal and
        /// detached in Logout.
        /// </summary>
        private void TPR_OnLoggingEvent(object sender, Dalnerix.B2.Devices.Interfaces.Printer.LoggingHandlerArgs args)
        {
            TerminalTransactionLog(args.Message);
        }

        /// <summary>
        /// Watchdog for TestConnection, run on a thread-pool thread: it reports failure if no
        /// terminal message has set done first.
        /// </summary>
        private void testconnection_timeout(object obj)
        {
            _ok = false;
            done.Set();
        }

        /// <summary>
        /// Handler used only during TestConnection. Success-type messages set _ok true and
        /// failure-type messages set it false, and both release done; any other type is ignored and
        /// leaves the wait to the timer.
        /// </summary>
        void TPR_OnTerminalMessageEvent(object sender, TerminalMessageEventArgs args)
        {

            switch (args.MessageType)
            {

                case MessageTypes.TransactionSuccessful:
                case MessageTypes.ConnectionEstablished:
                case MessageTypes.LoginOk:

                    _ok = true; done.Set();

                    break;
                case MessageTypes.TransactionFlowInterruption:
                case MessageTypes.ConnectionFailed:
                case MessageTypes.LoginFailed:

                    _ok = false; done.Set();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the operations in order, one attempt per loop pass, and judges each attempt in this
        /// order: stored exception, the code unknown, a success code, and otherwise a terminal
        /// error. A failed attempt asks AskReplyTransaction; true repeats the same operation
        /// because i is not advanced, while false returns false at once and leaves later operations
        /// unrun. Returns true only when every operation succeeds or is confirmed.
        /// </summary>
        public virtual bool MakeTerminalTransaction(List<PaymentOperation> operations)
        {
            // Cleared here for the caller; the per-attempt reset happens inside the loop.
            _exceptionDuringTransaction = null;
            _terminalResponseCode = "";
            _terminalRetcode = "";

            bool retValue = false;

            try
            {
                int i = 0;
                while (i < operations.Count)
                {
                    // Loads a fresh driver for each attempt; its Logout disposes the previous
                    // driver, which also drops handlers left by the last attempt. A load failure
                    // throws and ends the whole batch through the catch below.
                    ReloadTerminal();

                    //operacja login jest synchroniczna, wiêc dodany timer co 6s
                    //powoduje przerwanie w przypadku przekroczenia 6s
                    // dzia³anie zakoñczy siê bez otrzymania transakcji i wyœwietli siêkomunikat o b³êdzie
                    if (terminalConnectionType == "serial")
                    {
                        // Serial watchdog: it starts at 6 s and is re-armed by terminal messages.
                        // When it fires, the transaction is marked as a timeout and the send wait
                        // is released. The previous attempt's watchdog is released first.
                        if (_transactionTimeoutTimer != null)
                            _transactionTimeoutTimer.Dispose();
                        _transactionTimeoutTimer = new Timer(new TimerCallback(testconnectioninMakeTransOP_timeout), null, 6000, 6000);
                    }

                    // Attached before login so that connection messages during login already reach
                    // the handler, which detaches itself on a final message.
                    terminal.OnTerminalMessageEvent += TPR_OnTerminalMessageEvent_2;
                    _exceptionDuringTransaction = null;
                    _terminalResponseCode = "";

                    //login
                    LoginToPT(operations[i]);


                    // Ends the session and disposes the driver after the wait, so the next attempt
                    // or call starts from a reload.
                    Logout();
                    if (_exceptionDuringTransaction != null)
                    {
                        // Prefers the resource text for known driver exceptions and falls back to
                        // the raw message. The terminal's own text goes in front when there is
                        // any: retcode X and message Y give "X. Y".
                        string s = CreateExceptionDescription(_exceptionDuringTransaction);
                        if (s == null || s.Length == 0)
                            s = _exceptionDuringTransaction.Message;

                        if (_terminalRetcode != null && _terminalRetcode.Length > 0)
                            s = _terminalRetcode + ". " + s;

                        // A timeout leaves the payment state open, so the decision goes to
                        // AskTransactionOk, and true there counts the attempt as successful. This
                        // is an exact type match, so subclasses of the timeout exception take the
                        // error branch.
                        if (_exceptionDuringTransaction.GetType() == typeof(B2TerminalConnectionTimeoutException))
                        {
                            if (AskTransactionOk != null)
                                retValue = AskTransactionOk(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Uplynal_limit_czasu_oczekiwania_na_odpowiedz_z_terminala, null);
                            else
                                retValue = false;
                        }
                        else
                        {
                            if (ShowTransactionError != null)
                                ShowTransactionError((s == null ? Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_nieokreslony_blad : s), _exceptionDuringTransaction);
                            
                            retValue = false;
                        }
                    }
                    else if (_terminalResponseCode == "unknown")
                    {
                        // An unknown code also leaves the outcome open and goes to the same
                        // confirmation.
                        if (AskTransactionOk != null)
                            retValue = AskTransactionOk(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Nie_mozna_ustalic_statusu_transakcji, null);
                        else
                            retValue = false;
                    }
                    else if ((_terminalResponseCode == "00 00") || (_terminalResponseCode == "001100"))
                        retValue = true;
                    else
                    {
                        // Any code that is neither success value, such as 111123 set by a failure
                        // message, shows the terminal's text, which may be empty.
                        if (ShowTransactionError != null)
                            ShowTransactionError(_terminalRetcode == null ? "" : _terminalRetcode, null);
                        retValue = false;
                    }

                    // The repeat prompt follows every unsuccessful outcome, including one
                    // AskTransactionOk answered with false.
                    if (!retValue)
                    {
                        bool bret = false;
                        if (AskReplyTransaction != null)
                            bret = AskReplyTransaction(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Transakcja_nie_zostala_zakonczona_poprawnie, null);

                        // continue skips i++, so the same operation runs again with a freshly
                        // loaded driver.
                        if (bret)
                            continue;
                        else
                            return false;
                    }

                    i++;
                }

            }
            catch (Exception ex)
            {
                // Reached for failures outside LoginToPT, such as a driver that cannot be loaded
                // or configured.
                string s = CreateExceptionDescription(ex);
                if (s == null || s.Length == 0)
                    s = ex.Message;
                TerminalTransactionLog(string.Format(Logic.Properties.Resources.Wystapil_blad_0, s));
                if (ShowTransactionError != null)
                {
                    ShowTransactionError(s, ex);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs one attempt on the loaded driver: pause if needed, log in, log out, log in
        /// again, send, then block on wh. Exceptions from these steps are caught and stored in
        /// _exceptionDuringTransaction for MakeTerminalTransaction to judge.
        /// </summary>
        private void LoginToPT(PaymentOperation operation)
        {
            try
            {
                // Created before the login so a watchdog firing during the login has a handle to set.
                wh = new AutoResetEvent(false);
                //if przed operacj¹ nie minê³o 5s, to uœpij proces co najm 5s
                if (dLastOperationDate != null)
                {
                    // Keeps a gap of about 5 s after the previous operation finished. If it ended
                    // 2.3 s ago, (int)(5 - 2.3) is 2, so the thread sleeps 2000 ms.
                    if ((DateTime.Now - (DateTime)dLastOperationDate).TotalSeconds < 5)
                        System.Threading.Thread.Sleep((int)(5 - (DateTime.Now - (DateTime)dLastOperationDate).TotalSeconds) * 1000);
                }

                // Two logins with a logout between, spaced 300 ms apart; both go through
                // RetryLogin, so each can wait through up to three timed-out tries.
                RetryLogin();

                System.Threading.Thread.Sleep(300);

                terminal.Logout();

                System.Threading.Thread.Sleep(300);

                RetryLogin();

                //sendData; not sent when the watchdog already ended the attempt during the login
                if (_exceptionDuringTransaction == null)
                    terminal.Send(SendParams(operation.Value, operation.PaymentKind));
                // Has no timeout of its own: for IP connections only a final terminal message or
                // Dispose releases it, and for serial ones the watchdog can as well.
                wh.WaitOne();

                // Recorded only after a completed wait, so an attempt that throws before this
                // point does not move the pacing time.
                dLastOperationDate = DateTime.Now;
            }
            catch (Exception ex)
            {
                // The attempt is over, so the serial watchdog is stopped before Logout drops the driver.
                if (_transactionTimeoutTimer != null)
                {
                    _transactionTimeoutTimer.Change(-1, -1);
                }
                TerminalTransactionLog(string.Format(Logic.Properties.Resources.Wystapil_blad_0, ex.ToString()));
                _exceptionDuringTransaction = ex;
            }
        }

        /// <summary>
        /// Calls Login up to three times, with 2 s between tries. It retries only on a connection
        /// timeout and only while no more than 60 s have passed since the first try. For example,
        /// timeouts on tries 1 and 2 lead to a third try, and a third timeout, or one after 60 s,
        /// is rethrown; other exceptions pass through on the first try.
        /// </summary>
        private static void RetryLogin()
        {
            bool reTry = false;
            int tries = 0;
            DateTime startTime = DateTime.Now;
            do
            {
                try
                {
                    tries++;
                    reTry = false;
                    terminal.Login();
                }
                catch (B2TerminalConnectionTimeoutException)
                {
                    if (tries < 3)
                    {
                        if ((DateTime.Now - startTime).TotalSeconds <= 60)
                        {
                            reTry = true;
                            System.Threading.Thread.Sleep(2000);
                        }
                        else throw;
                    }
                    else throw;
                }
            } while (reTry);
        }

        /// <summary>
        /// Maps known driver exception types to resource messages and returns null for any other
        /// type, which the callers replace with the exception's own message.
        /// </summary>
        private string CreateExceptionDescription(Exception ex)
        {
            if (ex is B2TerminalPortUnavaibleException)
            {
                return Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Port_terminalu_jest_nieosiagalny;
            }
            else if (ex is B2TerminalTransactionStateException)
            {
                return Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Transakcja_jest_w_trakcie_realizacji;
            }
            else if (ex is B2TerminalNoTerminalIpProvidedException)
            {
                return Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Brak_ustawionego_adresu_IP_dla_terminala_platniczego;
            }
            else if (ex is B2TerminalConnectionTimeoutException)
            {
                return Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Nie_mozna_polaczyc_sie_z_terminalem_na_podanym_w_konfiguracji_numerze_IP;
            }
            else if (ex is B2TerminalSerialPortTimeoutException)
            {
                return Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Nie_mozna_polaczyc_sie_z_terminalem_na_podanym_w_konfiguracji_porcie_szeregowym;
            }

            return null;
        }

        /// <summary>
        /// Passes non-empty text to ShowTransactionInfo with no exception; null or empty text and a
        /// missing delegate are ignored.
        /// </summary>
        private void ShowInfo(string s)
        {
            if (ShowTransactionInfo != null && s != null && s.Length > 0)
                ShowTransactionInfo(s, null);
        }

        /// <summary>
        /// Serial watchdog callback, run on a thread-pool thread. It stops its own timer so it
        /// fires only once, records a timeout exception with code 111123, detaches the message
        /// handler so later messages are not handled, and releases LoginToPT.
        /// </summary>
        private void testconnectioninMakeTransOP_timeout(object t)
        {
            if (_transactionTimeoutTimer != null)
            {
                _transactionTimeoutTimer.Change(-1, -1);
            }

            _terminalResponseCode = "111123";
            _terminalRetcode = Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Blad_komunikacji_z_terminalem_platniczym;
            _exceptionDuringTransaction = new B2TerminalConnectionTimeoutException();

            terminal.OnTerminalMessageEvent -= TPR_OnTerminalMessageEvent_2;
            if (wh != null)
                wh.Set();
        }

        /// <summary>
        /// Transaction message handler. Every message first stops the watchdog. Cases that expect
        /// more traffic re-arm it: 6 s after a connection or transaction info, and the 5 minute
        /// _transactionTimeout after a TransactionMsg or an option reply. Cases that end the
        /// attempt set the result code, detach this handler and set wh.
        /// </summary>
        void TPR_OnTerminalMessageEvent_2(object sender, TerminalMessageEventArgs args)
        {
            if (_transactionTimeoutTimer != null)
            {
                _transactionTimeoutTimer.Change(-1, -1);
            }

            #region swich block
            switch (args.MessageType)
            {
                // TransactionInfo opens the receipt phase, after which TransactionMsg texts are
                // shown and a TransactionSuccessful is accepted.
                case MessageTypes.TransactionInfo:
                    _receipt = true;
                    ShowInfo(args.Message);
                    if (_transactionTimeoutTimer != null)
                    {
                        _transactionTimeoutTimer.Change(6000, 6000);
                    }
                    break;
                case MessageTypes.TransactionMsg:
                    {
                        if (_receipt)
                            ShowInfo(args.Message);
                        if (_transactionTimeoutTimer != null)
                        {
                            _transactionTimeoutTimer.Change(_transactionTimeout, _transactionTimeout);
                        }
                    }
                    break;
                // Success counts only inside the receipt phase; otherwise the message is ignored,
                // and the watchdog stopped above stays stopped.
                case MessageTypes.TransactionSuccessful:
                    {
                        if (_receipt)
                        {
                            _receipt = false;
                            ShowInfo(args.Message);
                            _terminalResponseCode = "001100";
                            terminal.OnTerminalMessageEvent -= TPR_OnTerminalMessageEvent_2;
                            if (_transactionTimeoutTimer != null)
                            {
                                _transactionTimeoutTimer.Change(-1, -1);
                            }
                            wh.Set();
                        }
                    }
                    break;
                // An interruption ends the attempt with code 111123 and the terminal's text
                // whether or not the receipt phase began; only the _receipt reset differs between
                // the two branches.
                case MessageTypes.TransactionFlowInterruption:
                    {
                        if (_receipt)
                        {
                            _receipt = false;
                            ShowInfo(args.Message);
                            _terminalResponseCode = "111123";
                            terminal.OnTerminalMessageEvent -= TPR_OnTerminalMessageEvent_2;
                            _terminalRetcode = args.Message;
                            if (_transactionTimeoutTimer != null)
                            {
                                _transactionTimeoutTimer.Change(-1, -1);
                            }
                            wh.Set();
                        }
                        else
                        {
                            ShowInfo(args.Message);
                            _terminalResponseCode = "111123";
                            terminal.OnTerminalMessageEvent -= TPR_OnTerminalMessageEvent_2;
                            _terminalRetcode = args.Message;
                            if (_transactionTimeoutTimer != null)
                            {
                                _transactionTimeoutTimer.Change(-1, -1);
                            }
                            wh.Set();
                        }
                    }
                    break;
                case MessageTypes.ConnectionEstablished:
                    ShowInfo(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Nawiazano_polaczenie_z_terminalem_platniczym);
                    if (_transactionTimeoutTimer != null)
                    {
                        _transactionTimeoutTimer.Change(6000, 6000);
                    }
                    break;
                // A connection failure ends the attempt like an interruption, but shows a fixed
                // resource message instead of the terminal's text.
                case MessageTypes.ConnectionFailed:
                    _receipt = false;
                    ShowInfo(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Nie_udalo_sie_nawiazac_polaczenia_z_terminalem_platniczym);
                    _terminalResponseCode = "111123";
                    _terminalRetcode = args.Message;
                    terminal.OnTerminalMessageEvent -= TPR_OnTerminalMessageEvent_2;
                    if (_transactionTimeoutTimer != null)
                    {
                        _transactionTimeoutTimer.Change(-1, -1);
                    }
                    wh.Set();
                    break;
                // For the provider type configured by IP address, an extended message of option
                // type 2 is answered at once with an option reply. The code is pre-set to the
                // failure value, so the attempt fails unless a success message follows, and the
                // long timeout is armed meanwhile.
                case MessageTypes.ExtendedMessage:
                    {
                        if (args.Message != null)
                        {
                            if (terminal.ProviderType == ProviderTypes.Polcard)
                            {
                                var polcardMessage = args.ExtendedMessage as Dalnerix.B2.Devices.Interfaces.Terminal.Polcard.PolcardMessage;
                                if (polcardMessage != null && polcardMessage.OptionType == "2")
                                {
                                    ShowInfo(args.Message);
                                    _terminalResponseCode = "111123";
                                    terminal.Send(Dalnerix.B2.Devices.Interfaces.Terminal.Polcard.PolcardParameters.ForOptionReply("01", "1"));
                                    if (_transactionTimeoutTimer != null)
                                    {
                                        _transactionTimeoutTimer.Change(_transactionTimeout, _transactionTimeout);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Drops any current driver, then loads and configures a new one and attaches the logging
        /// handler. Known driver exceptions become ApplicationException with a resource message,
        /// and others are rethrown as they are. A failed load throws instead of returning false, so
        /// a normal return is always true.
        /// </summary>
        public bool ReloadTerminal()
        {
            try
            {
                Logout();

                LoadTerminalDevice();
                terminal.OnLoggingEvent += new Dalnerix.B2.Devices.Interfaces.Printer.LoggingHandler(TPR_OnLoggingEvent);
                return terminal != null;
            }
            catch (Exception ex)
            {
                string s = CreateExceptionDescription(ex);
                TerminalTransactionLog(string.Format(Optima.Common.Logic.Properties.Resources.Wystapil_blad_0, s));
                if (s != null)
                    throw new ApplicationException(s);
                else
                    throw;
            }
        }

        /// <summary>
        /// Logs out, detaches both handlers, then disposes and clears the shared driver; a
        /// NullReferenceException from the driver's Dispose is swallowed. Detaching with a new
        /// delegate instance works because delegates compare by target and method. Does nothing
        /// when no driver is loaded.
        /// </summary>
        private void Logout()
        {
            if (terminal != null)
            {
                terminal.Logout();
                terminal.OnTerminalMessageEvent -= TPR_OnTerminalMessageEvent_2;
                terminal.OnLoggingEvent -= new Dalnerix.B2.Devices.Interfaces.Printer.LoggingHandler(TPR_OnLoggingEvent);
                try
                {
                    terminal.Dispose();
                }
                catch (NullReferenceException) { }
                terminal = null;
            }
        }

        /// <summary>
        /// Lists the bare file names of .dll files in the drivers folder, matching the extension
        /// case-insensitively; LoadTerminalDevice combines these names with the same folder.
        /// Directory.GetFiles throws if the folder does not exist.
        /// </summary>
        public static List<string> GetDriverList()
        {
            List<string> ret = new List<string>();

            string[] f = System.IO.Directory.GetFiles(GetDriversPath());
            foreach (string dll in f)
            {
                if (System.IO.Path.GetExtension(dll).ToLower() == ".dll")
                    ret.Add(System.IO.Path.GetFileName(dll));
            }
            return ret;
        }

        /// <summary>
        /// The folder is TerminalDrivers beside the file this class was loaded from, not beside the
        /// process working directory.
        /// </summary>
        public static string GetDriversPath()
        {
            String mapa = Assembly.GetAssembly(typeof(PaymentTerminalManager)).Location;

            string p = Path.GetDirectoryName(mapa);
            string drivers_path = Path.Combine(p, "TerminalDrivers");

            return drivers_path;
        }

        /// <summary>
        /// Loads the configured assembly by path and creates the first type found that implements
        /// ITerminalService, through its parameterless constructor. It throws ApplicationException
        /// naming the path when there is none. Configuration follows at once, so the settings from
        /// the constructor must suit the driver's provider type.
        /// </summary>
        public void LoadTerminalDevice()
        {
            string p = GetDriversPath();
            string d = Path.Combine(p, _Terminaldll);

            Assembly a = Assembly.LoadFrom(d);
            Type t = a.GetTypes().FirstOrDefault(el => el.GetInterface(typeof(ITerminalService).FullName) != null);

            if (t != null)
            {
                terminal = Activator.CreateInstance(t) as ITerminalService;
            }

            if (terminal == null)
                throw new ApplicationException("driver " + d + " not found");

            TerminalTransactionLog(string.Format(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Rozpoczecie_pracy_ze_sterownikiem_0, d));

            terminal.Configure(CreateConfiguration());

        }

        /// <summary>
        /// Chooses the configuration by the driver's own provider type: one type gets address,
        /// port, response time, a fixed license name, this assembly's version and its linker
        /// timestamp; the other gets only the serial port. Any other provider type throws, and a
        /// non-numeric port makes int.Parse throw.
        /// </summary>
        public ITerminalConfiguration CreateConfiguration()
        {
            string license = "Northwind ERP Suite";
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string serviceRegToSwToken = GetLinkerTimestampUtc(Assembly.GetExecutingAssembly()).ToString(
                                "yyyy/MM/dd HH:mm:ss",
                                CultureInfo.InvariantCulture);

            if (terminal.ProviderType == ProviderTypes.Polcard)
            {
                TerminalTransactionLog(string.Format(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Konfiguracja_TCP_IP_0_1, _srv, _port));

                return Dalnerix.B2.Devices.Interfaces.Terminal.Polcard.PolcardConfiguration.Create(
                                _srv, int.Parse(_port), _responseWaitingTime, license, version, serviceRegToSwToken);
            }
            else if (terminal.ProviderType == ProviderTypes.eService)
            {
                TerminalTransactionLog(string.Format(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Konfiguracja_Serial_0, _terminalSerialPort));

                return Dalnerix.B2.Devices.Interfaces.Terminal.eService.EserviceConfiguration.Create(_terminalSerialPort);
            }
            else throw new Exception(string.Format("Driver not supported: {0}", terminal.ProviderType.ToString()));
        }

        /// <summary>
        /// Mirrors the 20-byte COFF file header that follows the PE signature; Pack = 1 keeps each
        /// field at its file offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        private struct PeHeader
        {
            public ushort Machine;
            public ushort NumberOfSections;
            public uint TimeDateStamp;
            public uint PointerToSymbolTable;
            public uint NumberOfSymbols;
            public ushort SizeOfOptionalHeader;
            public ushort Characteristics;
        }

        /// <summary>
        /// Reads the build time stamped in the assembly file. Offset 60 holds the position of the
        /// PE signature; the 4-byte signature is skipped and the next 20 bytes fill PeHeader.
        /// TimeDateStamp counts seconds since the Unix epoch: multiplying by 10000000 turns it into
        /// ticks, and the result is converted to local time. Returns default(DateTime) when the
        /// assembly has no file on disk.
        /// </summary>
        private static DateTime GetLinkerTimestampUtc(Assembly a)
        {
            string location = a.Location;

            DateTime dateFromDll;
            if (File.Exists(location))
            {
                // Sized to the 20-byte header, and never smaller than the 4 bytes needed for the
                // offset read.
                byte[] array = new byte[Math.Max(Marshal.SizeOf(typeof(PeHeader)), 4)];
                using (FileStream fileStream = new FileStream(location, FileMode.Open, FileAccess.Read))
                {
                    fileStream.Position = 60L;
                    fileStream.Read(array, 0, 4);
                    fileStream.Position = BitConverter.ToUInt32(array, 0);
                    fileStream.Read(array, 0, 4);
                    fileStream.Read(array, 0, array.Length);
                }

                // Pinned so the marshaller can read the header from a fixed address; it is freed
                // in finally.
                GCHandle pinned = GCHandle.Alloc(array, GCHandleType.Pinned);

                try
                {
                    PeHeader structure = (PeHeader)Marshal.PtrToStructure(pinned.AddrOfPinnedObject(), typeof(PeHeader));
                    dateFromDll = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1) + new TimeSpan((long)structure.TimeDateStamp * 10000000L));
                }
                finally
                {
                    pinned.Free();
                }
            }
            else
                return default(DateTime);

            return dateFromDll;
        }

        /// <summary>
        /// Builds sale parameters for PaymentKindEnum.Payment and refund parameters for any other
        /// kind, with the same provider-type split as CreateConfiguration; the amount is passed
        /// through unchanged.
        /// </summary>
        public ITerminalParameters SendParams(decimal val, PaymentKindEnum paymentKind)
        {
            TerminalTransactionLog(string.Format(Optima.Common.Logic.Properties.Resources.PaymentTerminalManager_Wykonywanie_transakcji_kwota_typ, val, paymentKind));

            if (terminal.ProviderType == ProviderTypes.Polcard)
            {
                if (paymentKind == PaymentKindEnum.Payment)
                {
                    return Dalnerix.B2.Devices.Interfaces.Terminal.Polcard.PolcardParameters.ForSales(val);
                }
                else
                {
                    return Dalnerix.B2.Devices.Interfaces.Terminal.Polcard.PolcardParameters.ForRefund(val);
                }
            }
            else if (terminal.ProviderType == ProviderTypes.eService)
            {
                if (paymentKind == PaymentKindEnum.Payment)
                {
                    return Dalnerix.B2.Devices.Interfaces.Terminal.eService.EserviceParameters.ForSales(val);
                }
                else
                {
                    return Dalnerix.B2.Devices.Interfaces.Terminal.eService.EserviceParameters.ForRefund(val);
                }
            }
            else throw new Exception(string.Format("Driver not supported: {0}", terminal.ProviderType.ToString()));
        }

        /// <summary>
        /// Disposes the shared driver without logging out and disposes the watchdog. It then sets
        /// wh so a thread blocked in LoginToPT returns, swallowing any error from setting the
        /// handle. Because the driver is static, this also clears it for every other instance.
        /// </summary>
        public void Dispose()
        {
            if (terminal != null)
            {
                try
                {
                    terminal.Dispose();
                }
                catch (NullReferenceException) { }
                terminal = null;
            }

            if (_transactionTimeoutTimer != null)
            {
                _transactionTimeoutTimer.Dispose();
            }

            if (wh != null)
            {
                try
                {
                    wh.Set();
                }
                catch
                {
                }
            }
        }
    }
}
