/*
 * Drives a fiscal receipt printer through one shared OnlineFPCommon driver object kept in static
 * fields. put_Login builds the configuration object from a login and resolves a driver id from
 * configuration, registry or a display-name table. It then creates, configures and usually opens
 * the driver over a serial port or TCP/IP, and Start marks the session as working. Receipt and
 * invoice calls check both conditions. Most driver failures write an error code onto the current
 * document's database row, cancel the receipt and dispose the driver, so put_Login and Start must
 * run again. VAT letters and the printer's configuration number are read by SQL queries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
#pragma warning disable CS0618
using OnlineFPCommon;
using System.Globalization;
using System.ComponentModel;
using log4net;
using System.Windows.Forms;
using Optima.Common.Logic.DrukarkaFiskalna;
using CDNBase;
using ADODB;
using System.Linq;
using CDNKONFIGLib;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using System.Data;
using Optima.Common.Logic;
using OptimaContext = Optima.Common.Logic.OptimaContext;
using Optima.Common.Exceptions;
using Optima.Licensing.Hasp;
using Printing.FiscalPrinterModels;

namespace Optima.Common.Logic.DrukarkaFiskalna
{
    /// <summary>
    /// Every member is static, so all callers in the process share one driver, one working flag,
    /// one open-receipt flag and one document id; there is no instance state.
    /// </summary>
    [Localizable( false )]
    public class CDrukarkaFiskalnaEx
    {
        /// <summary>
        /// Used only in PickDriver, to log OFPException details before they are rewrapped as
        /// message exceptions.
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger( typeof( CDrukarkaFiskalnaEx ) );
        #region vars

        /// <summary>
        /// Configuration store created by CreateConfig from the login. getInt, getConfigKeyValue
        /// and the connection setup all read it, so CreateConfig (through put_Login or CheckConfig)
        /// must have run first.
        /// </summary>
        private static IKonfiguracja oKonfigLocal = null;
        /// <summary>
        /// The single driver instance; null means no driver is loaded. Dispose and CancelReceipt
        /// set it back to null, after which the receipt methods throw the not-loaded message.
        /// </summary>
        private static IOFPDriver driver = null;
        
        /// <summary>
        /// Set by ConfigurePrinter and ConfigurePrinterTCPIP; nothing else in this class reads it.
        /// </summary>
        private static bool onlineMode;
        /// <summary>
        /// True from Start until Stop, LogOut, LogoutERP or Dispose. Receipt, invoice, item,
        /// payment and deposit calls refuse to run while it is false.
        /// </summary>
        static private bool m_Working;
        /// <summary>
        /// Open-receipt flag. OpenNewReceipt and OpenNewInvoice set it after a successful open; the
        /// close calls clear it before calling the driver, and CancelReceipt also clears it. Close
        /// methods return false without touching the driver when it is clear.
        /// </summary>
        static private bool m_Otwrt;
        /// <summary>
        /// Fixed en-US culture, so the VAT pattern built by formatStawka always uses a dot as its
        /// decimal separator, whatever the user's locale.
        /// </summary>
        static private CultureInfo m_myCI = CultureInfo.GetCultureInfo("en-US");
        /// <summary>
        /// Maps display names of at most 20 characters to driver ids. Filled in the static
        /// constructor and read by PickDriver_Optima and put_Login, and read in reverse by
        /// checkDriverConnection.
        /// </summary>
        static private Dictionary<string, string> driverDict;

        /// <summary>
        /// Login supplied through CreateConfig. It provides the configuration object, the key
        /// server, the operator's code and the read and write database connections.
        /// </summary>
        private static ILogin m_oLogin = null;

        //konfiguracja
        static string m_ConfigPrinterName = "";
        /// <summary>
        /// Last baud rate read as text; put_Login and ConfigPrinterBaudrate fall back to "9600"
        /// when configuration and registry are both empty.
        /// </summary>
        static string m_ConfigPrinterSpeed = "";
        /// <summary>
        /// COM port number parsed from a port setting such as "COM3", which gives 3.
        /// </summary>
        static long m_ConfigPrinterCom = 1;

        /// <summary>
        /// Configuration row number (Kon_Lp) for the current printer. checkDriverConnection sets it
        /// and getStawkaLitera uses it to pick the printer's VAT entry; it stays 1 until Status has
        /// run.
        /// </summary>
        static long m_PrinterNumber = 1;
        /// <summary>
        /// Document id whose row receives fiscal error codes; 0 turns error recording off in
        /// setFiscalErrId.
        /// </summary>
        static long m_sDokumentId = 0;
        /// <summary>
        /// Copy of the DFFormyPlatnosci setting taken in put_Login. Non-zero turns on the driver's
        /// payment printing and lets AddPayment reach the driver.
        /// </summary>
        static long m_nFormyPlatnosci = 0;
        /// <summary>
        /// Copy of the NumerNaParagonieFiskalnym setting taken in put_Login; non-zero sets the
        /// driver's PrintSystemNumber.
        /// </summary>
        static long m_nNumerNaParagonieFisk = 0;

        #endregion

        #region propsClass
        /// <summary>
        /// Read-only view of m_Working, so only the start and stop/dispose paths change it.
        /// </summary>
        public static bool Working
        {
            get { return m_Working; }
        }
        #endregion

        #region wywolania zewnetrzne

        /// <summary>
        /// Exposes the open-receipt flag with a public setter, so callers can change it without any
        /// driver call.
        /// </summary>
        public static bool OpenedReceipt
        {
            get
            {
                return m_Otwrt;
            }

            set
            {
                m_Otwrt = value;
            }
        }

        /// <summary>
        /// Lists every driver the factory knows, plus one placeholder entry added first, then sorts
        /// them by PrinterModel's own comparison. The list does not need a loaded driver.
        /// </summary>
        public static PrinterModel[] GetPrinters()
        {
            OFPDriverInfo[] drivers = OFPDriverFactory.GetDrivers();
            List<PrinterModel> temp = new List<PrinterModel>();

            //init
            temp.Add( new PrinterModel( "BRAK", Properties.Resources.BRAK, "BRAK" ) );
            foreach( var item in drivers )
                temp.Add( new PrinterModel( item.Name, item.FriendlyName, item.FileName ) );

            //sort
            temp.Sort();

            return temp.ToArray();
        }

        /// <summary>
        /// The driver reports its ports as one semicolon-separated string, so "COM1;COM2" becomes
        /// two entries. Without a driver the result is an empty array.
        /// </summary>
        public static string[] GetSerialPorts()
        {
            if( driver != null )
                return driver.AvailableValues( "port" ).Split( ';' );
            else
                return new string[] { };
        }

        /// <summary>
        /// Same pattern as GetSerialPorts, applied to the driver's baudrate list.
        /// </summary>
        public static string[] GetSpeeds()
        {
            if( driver != null )
            {
                var e = driver.Properties;
                return driver.AvailableValues( "baudrate" ).Split( ';' );
            }
            else
                return new string[] { };
        }

        /// <summary>
        /// Returns the Type of the first driver payment whose Name matches exactly
        /// (case-sensitive). Returns -1 when no driver is loaded or nothing matches.
        /// </summary>
        public static int GetPayment( string paymentName )
        {
            if( driver != null )
                foreach( var item in driver.AvailablePayments )
                    if( paymentName == item.Name )
                        return item.Type;

            return -1;
        }

        /// <summary>
        /// Reverse of the string overload: the Name of the first payment with this Type, or an
        /// empty string.
        /// </summary>
        public static string GetPayment( int paymentNr )
        {
            if( driver != null )
                foreach( var item in driver.AvailablePayments )
                    if( paymentNr == item.Type )
                        return item.Name;

            return string.Empty;
        }

        /// <summary>
        /// Names of all payments the driver supports, in the driver's order; empty without a
        /// driver.
        /// </summary>
        public static string[] GetPayments()
        {
            if( driver != null )
            {
                List<string> temp = new List<string>();
                foreach( OFPPayment item in driver.AvailablePayments )
                    temp.Add( item.Name );
                return temp.ToArray();
            }
            else
                return new string[] { };
        }

        /// <summary>
        /// Acts only when no driver exists, the session is not working and id, speed and port are
        /// all non-empty; otherwise the call is ignored without error. speed must parse as an
        /// integer. setDriverConfig also needs the login from CreateConfig for the key server and
        /// the logging setting.
        /// </summary>
        public static void ConfigurePrinter( string id, string posId, string speed, string port, string nrDlaDF, bool onlineMode, string handshake )
        {
            if( driver == null && !m_Working && id != string.Empty && speed != string.Empty && port != string.Empty )
            {
                setDriverConfig( id, Convert.ToInt32( speed ), port, handshake );
                setDriverOperator( posId, nrDlaDF );
                CDrukarkaFiskalnaEx.onlineMode = onlineMode;
            }
        }

        /// <summary>
        /// TCP/IP counterpart of ConfigurePrinter with the same guard. The driver is opened because
        /// setDriverConfigTCPIP is called with its default open argument.
        /// </summary>
        public static void ConfigurePrinterTCPIP( string id, string posId, string iphost, string tcpport, string nrDlaDF, bool onlineMode )
        {
            if( driver == null && !m_Working && id != string.Empty &&
                iphost != string.Empty && tcpport != string.Empty )
            {
                setDriverConfigTCPIP( id, iphost, tcpport );
                setDriverOperator( posId, nrDlaDF );
                CDrukarkaFiskalnaEx.onlineMode = onlineMode;
            }
        }

        /// <summary>
        /// Loads the named driver without configuring or opening it. A different driver already
        /// loaded is disposed first; a driver with the same name is kept. An empty name raises the
        /// missing-driver message, which is not an OFPException and so passes the catch below.
        /// </summary>
        public static void PickDriver( string name )
        {
            try
            {
                if( name != string.Empty )
                {
                    if( driver != null && driver.Name != name )
                    {
                        driver.Dispose();
                        driver = null;
                    }
                    if( driver == null || driver.Name != name )
                        driver = OFPDriverFactory.GetDriverById( name );

                    // getInt reads oKonfigLocal, so CreateConfig must have run. Any non-zero
                    // DFLogowanieKomunikacji value turns on the driver's communication log.
                    driver.CommunicationLog = ( getInt( "DFLogowanieKomunikacji" ) != 0 );
                    m_ConfigPrinterName = name;
                }
                else
                    throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Brak_nazwy_sterownika_durkarki ) );
            }
            catch( OFPException ex )
            {
                // The exception is logged and rewrapped as a message exception. Number -1 gets a
                // dedicated resource text instead of the driver's own message.
                log.Error( ex );
                string err = ex.Message;
                if( ex.Number == -1 )
                    err = Properties.Resources.DrukarkaFisk_SterownikTerminalowyUzywajPulpitZdalny;

                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, ex, new MessageParameter( "Opis", err ) );
            }

        }

        /// <summary>
        /// Accepts a display name or a raw id, trimmed and cut to 20 characters. A driverDict key
        /// maps to its id. Other text without the id prefix is passed through unchanged. Text
        /// containing the id prefix is rejected with the wrong-driver-name message unless it is
        /// itself a key.
        /// </summary>
        public static void PickDriver_Optima( string name )
        {
            name = name.Trim();
            if( name.Length > 20 )
                name = name.Substring( 0, 20 );

            string driverName;
            bool ret = driverDict.TryGetValue( name, out driverName );
            if( !ret && !name.Contains( "dalnerix:msp:" ) )
            {
                driverName = name;
                ret = true;
            }
            if( ret )
                PickDriver( driverName );
            else
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_BlednaNazwaSterownika ) );
        }


        /// <summary>
        /// Builds a serial config string: speed 9600, port "COM3" and handshake "1" give
        /// "baudrate=9600,port=COM3,handshake=1", and a null, empty or "0" handshake is left out.
        /// The driver is recreated when its name differs. A same-named driver is configured and
        /// opened only while its Config is still empty, so an already configured driver keeps its
        /// old settings.
        /// </summary>
        private static void setDriverConfig( string drv, int sp, string port, string flowCtrl )
        {
            if( drv != string.Empty && sp > 0 && port != string.Empty )
            {
                string drvConfig = "baudrate=" + sp.ToString() + ",port=" + port;

                if( flowCtrl != null && flowCtrl.Length > 0 && flowCtrl != "0" )
                    drvConfig += ",handshake=" + flowCtrl;

                if( driver != null )
                    if( driver.Name != drv )
                    {
                        driver.Dispose();
                        driver = null;
                    }
                if( null == driver || driver.Name != drv )
                {
                    driver = OFPDriverFactory.GetDriverById( drv );
                    // Needs m_oLogin, because the key server comes from the login's application
                    // object.
                    driver.KeyServer = m_oLogin.Application.HASPKeyServer;
                    driver.Config = drvConfig;
                    driver.CommunicationLog = ( getInt( "DFLogowanieKomunikacji" ) != 0 );
                    driver.Open();
                }
                else
                    if( driver.Config == null || driver.Config == string.Empty )
                {
                    driver.KeyServer = m_oLogin.Application.HASPKeyServer;
                    driver.Config = drvConfig;
                    driver.CommunicationLog = ( getInt( "DFLogowanieKomunikacji" ) != 0 );
                    driver.Open();
                }
            }
        }

        /// <summary>
        /// Serial setup used by put_Login. Unlike setDriverConfig, it reads the handshake from the
        /// DFSterowaniePrzeplywem setting, passes key-server credentials to the driver, and lets
        /// the caller skip Open through open.
        /// </summary>
        private static void setDriverConfigSerial( string drv, int sp, string port, bool open = true )
        {
            if( drv != string.Empty && sp > 0 && port != string.Empty )
            {
                string flowCtrl = oKonfigLocal.get_Value( "DFSterowaniePrzeplywem" );
                string drvConfig = "baudrate=" + sp.ToString() + ",port=" + port;

                if( flowCtrl != null && flowCtrl.Length > 0 && flowCtrl != "0" )
                    drvConfig += ",handshake=" + flowCtrl;

                if( driver != null )
                    if( driver.Name != drv )
                    {
                        driver.Dispose();
                        driver = null;
                    }

                var hashServerHelper = new HaspKeyReader();
                // Credentials are read on every call, including when a same-named, already
                // configured driver is kept and they are not applied.
                var (keyServerIsOfflineMode, keyServerUserName, keyServerPassword) = hashServerHelper.GetKeyCredentials(hashServerHelper.GetHaspKeyServer());

                // New or renamed driver: full setup. Same-named driver with an empty Config: the
                // same setup on the existing object. Same-named driver that already has a Config:
                // left as it is.
                if( null == driver || driver.Name != drv )
                {
                    driver = OFPDriverFactory.GetDriverById( drv );
                    driver.KeyServer = m_oLogin.Application.HASPKeyServer;
                    driver.KeyCredentials(keyServerIsOfflineMode, keyServerUserName, keyServerPassword);
                    driver.Config = drvConfig;
                    driver.CommunicationLog = (getInt("DFLogowanieKomunikacji") != 0);
                    if( open )
                        driver.Open();
                }
                else
                    if( string.IsNullOrEmpty( driver.Config ) )
                {
                    driver.KeyServer = m_oLogin.Application.HASPKeyServer;
                    driver.KeyCredentials(keyServerIsOfflineMode, keyServerUserName, keyServerPassword);
                    driver.Config = drvConfig;
                    driver.CommunicationLog = (getInt("DFLogowanieKomunikacji") != 0);
                    if( open )
                        driver.Open();
                }
            }
        }

        /// <summary>
        /// LAN variant. The config string is
        /// "connectiontype=lan,iphost=&lt;host&gt;,tcpport=&lt;port&gt;". Only host and port are
        /// checked for emptiness here, not drv.
        /// </summary>
        private static void setDriverConfigTCPIP( string drv, string iphost, string tcpport, bool open = true )
        {
            if( iphost != string.Empty && tcpport != string.Empty )
            {
                string drvConfig = "connectiontype=lan,iphost=" + iphost + ",tcpport=" + tcpport;

                if( driver != null )
                    if( driver.Name != drv )
                    {
                        driver.Dispose();
                        driver = null;
                    }

                var hashServerHelper = new HaspKeyReader();
                var (keyServerIsOfflineMode, keyServerUserName, keyServerPassword) = hashServerHelper.GetKeyCredentials(hashServerHelper.GetHaspKeyServer());

                if( null == driver || driver.Name != drv )
                {
                    driver = OFPDriverFactory.GetDriverById( drv );
                    driver.KeyServer = m_oLogin.Application.HASPKeyServer;
                    driver.KeyCredentials(keyServerIsOfflineMode, keyServerUserName, keyServerPassword);
                    driver.Config = drvConfig;
                    driver.CommunicationLog = (getInt("DFLogowanieKomunikacji") != 0);
                    if( open )
                        driver.Open();
                }
                else
                    if( driver.Config == null || driver.Config == string.Empty )
                {
                    driver.KeyServer = m_oLogin.Application.HASPKeyServer;
                    driver.KeyCredentials(keyServerIsOfflineMode, keyServerUserName, keyServerPassword);
                    driver.Config = drvConfig;
                    driver.CommunicationLog = (getInt("DFLogowanieKomunikacji") != 0);
                    if( open )
                        driver.Open();
                }
            }
        }

        /// <summary>
        /// Copies the printer and operator ids onto the loaded driver; without a driver it does
        /// nothing.
        /// </summary>
        private static void setDriverOperator( string numerDF, string kodDF )
        {
            if( driver != null )
            {
                driver.PrinterId = numerDF;
                driver.OperatorId = kodDF;
            }
        }

        /// <summary>
        /// Copies the driver's rate table into a string-keyed dictionary keyed by the OFPVatRate
        /// enum names, so the result can be passed back to SaveTaxRates. Needs a loaded driver.
        /// </summary>
        public static Dictionary<string, int> LoadTaxRates()
        {
            Dictionary<string, int> stawki = new Dictionary<string, int>();

            foreach( var item in driver.LoadTaxRates() )
                stawki.Add( item.Key.ToString(), item.Value );

            return stawki;
        }

        /// <summary>
        /// Maps keys A to G, in any case, back to OFPVatRate before the list reaches the driver.
        /// Any other key, including Z, is dropped without error.
        /// </summary>
        public static void SaveTaxRates( Dictionary<string, int> stawki )
        {
            List<KeyValuePair<OFPVatRate, int>> kolekcjaStawek = new List<KeyValuePair<OFPVatRate, int>>();
            foreach( var item in stawki )
                switch( item.Key.ToUpper() )
                {
                    case "A": kolekcjaStawek.Add( new KeyValuePair<OFPVatRate, int>( OFPVatRate.A, item.Value ) ); break;
                    case "B": kolekcjaStawek.Add( new KeyValuePair<OFPVatRate, int>( OFPVatRate.B, item.Value ) ); break;
                    case "C": kolekcjaStawek.Add( new KeyValuePair<OFPVatRate, int>( OFPVatRate.C, item.Value ) ); break;
                    case "D": kolekcjaStawek.Add( new KeyValuePair<OFPVatRate, int>( OFPVatRate.D, item.Value ) ); break;
                    case "E": kolekcjaStawek.Add( new KeyValuePair<OFPVatRate, int>( OFPVatRate.E, item.Value ) ); break;
                    case "F": kolekcjaStawek.Add( new KeyValuePair<OFPVatRate, int>( OFPVatRate.F, item.Value ) ); break;
                    case "G": kolekcjaStawek.Add( new KeyValuePair<OFPVatRate, int>( OFPVatRate.G, item.Value ) ); break;
                }
            driver.SaveTaxRates( kolekcjaStawek );
        }

        /// <summary>
        /// Opens the cash drawer. Unlike the receipt methods it only needs a loaded driver, not a
        /// started session.
        /// </summary>
        public static void OpenCashBox()
        {
            if( driver == null )
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );

            driver.OpenDrawer();
        }

        /// <summary>
        /// A missing or non-numeric setting reads as 0, which every caller treats as switched off.
        /// </summary>
        private static int getInt( string key )
        {
            int value = 0;
            int.TryParse( oKonfigLocal.get_Value( key ), out value );
            return value;
        }

        #endregion

        #region wlasne
        /// <summary>
        /// Chooses the start path by the DFOznaczenia setting. Non-zero also copies the printer and
        /// operator ids to the driver; zero only sets the working flag. Neither path calls
        /// driver.Login; PrinterLogin does that.
        /// </summary>
        public static void Start()
        {
            if( getInt( "DFOznaczenia" ) != 0 )
                go_start();
            else
                go_start_bez_logowania();
        }

        /// <summary>
        /// A second call while already working changes nothing. The printer id falls back to "0"
        /// when NumerDF is empty, and the operator id comes from the logged-in operator's KodDlaDF.
        /// </summary>
        private static void go_start()
        {
            if( driver == null )
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );

            if( !m_Working )
            {
                m_Working = true;
                string dendDf = oKonfigLocal.get_Value( "NumerDF" );
                if( dendDf.Length == 0 ) dendDf = "0";
                string skarbowyDf = m_oLogin.OperatorParam.KodDlaDF;
                if( dendDf.Length == 0 && skarbowyDf.Length == 0 )
                    return;

                driver.PrinterId = dendDf;
                driver.OperatorId = skarbowyDf;
            }
        }

        /// <summary>
        /// Same id setup as go_start followed by driver.Login. It does not touch m_Working, so
        /// Start is still needed before printing.
        /// </summary>
        public static void PrinterLogin()
        {
            if( driver == null )
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );

            string dendDf = oKonfigLocal.get_Value( "NumerDF" );
            if( dendDf.Length == 0 ) dendDf = "0";
            string skarbowyDf = m_oLogin.OperatorParam.KodDlaDF;
            if( dendDf.Length == 0 && skarbowyDf.Length == 0 )
                return;

            driver.PrinterId = dendDf;
            driver.OperatorId = skarbowyDf;
            driver.Login();
        }

        /// <summary>
        /// Marks the session working without sending any ids; it still throws if no driver is
        /// loaded.
        /// </summary>
        private static void go_start_bez_logowania()
        {
            if( driver == null )
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );

            m_Working = true;
        }

        /// <summary>
        /// Does nothing unless a driver is loaded and working; otherwise it disposes the driver, so
        /// the next session needs put_Login again.
        /// </summary>
        public static void Stop()
        {
            if( driver != null )
                if( m_Working )
                {
                    m_Working = false;
                    Dispose();
                }
        }

        /// <summary>
        /// Sends the printer and operator ids, logs out on the printer and then disposes the
        /// driver. If Logout throws, the working flag and the driver keep their values.
        /// </summary>
        public static void LogOut()
        {
            if( driver != null )
            {
                string dendDf = oKonfigLocal.get_Value( "NumerDF" );
                if( dendDf.Length == 0 ) dendDf = "0";
                string skarbowyDf = m_oLogin.OperatorParam.KodDlaDF;
                if( dendDf.Length == 0 && skarbowyDf.Length == 0 )
                    return;

                driver.PrinterId = dendDf;
                driver.OperatorId = skarbowyDf;
                driver.Logout();
                m_Working = false;
            }
            Dispose();
        }

        /// <summary>
        /// Calls the driver's LogoutERP instead of Logout, without setting ids first, then disposes
        /// the driver like LogOut.
        /// </summary>
        public static void LogoutERP()
        {
            if( driver != null )
            {
                driver.LogoutERP();
                m_Working = false;
            }
            Dispose();
        }


        /// <summary>
        /// Runs the fiscal report and then closes the driver connection; the driver object itself
        /// stays loaded. On failure it still tries to close, ignores any close error and rethrows
        /// the report's exception.
        /// </summary>
        public static void FiscalReport()
        {
            if( driver != null )
            {
                try
                {
                    driver.FiscalReport();
                    driver.Close();
                }
                catch
                {
                    try
                    {
                        driver.Close();
                    }
                    catch
                    { }

                    throw; //throw w miejscu przechwycenia jest bardziej stabilny (co do ramki stosu)
                }
            }
            else
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
        }

        /// <summary>
        /// Unlike PrintPeriodicalRaport, it needs no working session, runs no readiness test and
        /// leaves the connection open. Driver errors reach the caller unwrapped.
        /// </summary>
        public static void PeriodReport( DateTime start, DateTime end )
        {
            if( driver != null )
                driver.PeriodReport( start, end );
            else
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
        }

        /// <summary>
        /// Checks run in order: driver loaded, session working, readiness test, then open. A
        /// readiness failure that needs user action runs the prompt loop in prepareReadyReminder;
        /// any other failure is recorded on the document and rethrown from there. Returns true on
        /// success, and every failure leaves by an exception.
        /// </summary>
        public static bool OpenNewReceipt( string fullNr, string nip )
        {
            if( driver == null )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPDriverLoadError );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
            }

            if( !m_Working )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPWrongProperties );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );
            }

            try
            { driver.TestReady(); }
            catch( OFPException ex )
            {
                prepareReadyReminder( ex );
            }

            try
            {
                // The second and third arguments are fixed as null and false; fullNr and nip go to
                // the driver as given.
                driver.OpenReceipt( fullNr, null, false, nip );
            }
            catch( OFPException ex )
            {
                // If the open failed for a reason the user can fix, the prompt loop runs and the
                // open is tried once more. Otherwise the receipt is cancelled and the original
                // driver error is rethrown.
                bool he = true;
                try
                {
                    prepareReadyReminder( ex );
                    driver.OpenReceipt( fullNr, null, false, nip );
                    he = false;
                }
                catch
                { he = true; }

                if( he )
                {
                    try
                    {
                        CancelReceipt();
                    }
                    catch { }
                    throw ex;
                }
            }

            // Receipt state is set only after the open succeeded, possibly on the retry after
            // the user resolved the readiness issue.
            m_Otwrt = true;

            return true;
        }

        /// <summary>
        /// Handles only OFPUserAction. It shows a prompt containing the driver's message and
        /// repeats TestReady after each OK, returning normally once the printer is ready. The
        /// original exception's number is recorded and that exception rethrown in three cases: a
        /// later failure of another type, no message context, or a first exception of another type.
        /// </summary>
        private static void prepareReadyReminder( OFPException ex )
        {
            if( ex.Type == OFPExceptionType.OFPUserAction )
                while( true )
                {
                    OptimaMessage msg = new OptimaMessage();
                    msg.MessageText = string.Format( Properties.Resources.DrukarkaFisk_PrzygotujDrukarkeWcisnijOk, ex.Message );
                    msg.Description = string.Format( Properties.Resources.DrukarkaFisk_PrzygotujDrukarkeWcisnijOk, ex.Message );
                    msg.Type = MessageType.Error;
                    msg.Buttons = MessageButtons.Ok;

                    // Without a message context no prompt can be shown, so the original error is
                    // raised at once instead of looping.
                    if( OptimaContext.Instance != null )
                        OptimaContext.Instance.MessageShower.ShowMessage( msg );
                    else
                    {
                        setFiscalErrId( ex.Number );
                        throw ex;
                    }

                    try
                    {
                        driver.TestReady();
                    }
                    catch( OFPException ex2 )
                    {
                        if( ex2.Type != OFPExceptionType.OFPUserAction )
                        {
                            setFiscalErrId( ex.Number );
                            throw ex;
                        }
                        else
                            continue;
                    }

                    // Reached only after TestReady succeeded inside the loop.
                    break;
                }
            else
            {
                setFiscalErrId( ex.Number );
                throw ex;
            }
        }


        /// <summary>
        /// Same guards as OpenNewReceipt, but the readiness test and the open are not retried. Any
        /// OFPException cancels the receipt, which also disposes the driver, records the error and
        /// is rethrown.
        /// </summary>
        public static bool OpenNewInvoice( int ItemsCount, string InvoiceNumber, string[] CustomerData, string NIP, DateTime PaymentDate, string PaymentName, string CustomerName, string SellerName )
        {
            if( driver == null )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPDriverLoadError );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
            }

            if( !m_Working )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPWrongProperties );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );
            }

            try
            {
                driver.TestReady();
                driver.OpenInvoice( ItemsCount, InvoiceNumber, CustomerData, NIP, PaymentDate, PaymentName, CustomerName, SellerName, null, false );
            }
            catch( OFPException ex )
            {
                try
                {
                    CancelReceipt();
                }
                catch { }
                // This overload records a driver error with Number 0 as 99999.
                setFiscalErrId( ex );
                throw ex;
            }

            m_Otwrt = true;

            return true;
        }

        /// <summary>
        /// The flag is cleared before the driver call, so a failed close never leaves the class
        /// thinking a receipt is open. A user-action failure shows the prompt loop and then returns
        /// false without retrying the close. Other driver errors are recorded, cancel the receipt
        /// and are rethrown.
        /// </summary>
        public static bool CloseReceipt( double razemBrutto )
        {
            if( driver == null )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPDriverLoadError );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
            }

            if( !m_Working )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPWrongProperties );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );
            }

            if( m_Otwrt )
            {
                try
                {
                    m_Otwrt = false;
                    driver.CloseReceipt();

                    return true;
                }
                catch( OFPException ex )
                {
                    if( ex.Type != OFPExceptionType.OFPUserAction )
                    {
                        setFiscalErrId( ex.Number );
                        try
                        {
                            CancelReceipt();
                        }
                        catch { }
                        throw;
                    }
                    else
                        prepareReadyReminder( ex );
                }
            }
            return false;
        }

        /// <summary>
        /// Converts the total to grosze before closing: 123.456 becomes 12346. Returns false when
        /// nothing is open. Driver errors cancel the invoice, are recorded and are rethrown.
        /// </summary>
        public static bool CloseInvoice( double total )
        {
            if( driver == null )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPDriverLoadError );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
            }

            if( !m_Working )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPWrongProperties );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );
            }

            bool result;
            if( m_Otwrt )
                try
                {
                    m_Otwrt = false;
                    driver.CloseInvoice( toGrosze( total ) );
                    result = true;
                }
                catch( OFPException ex )
                {
                    try
                    {
                        CancelReceipt();
                    }
                    catch { }
                    setFiscalErrId( ex );
                    throw ex;
                }
            else
                return false;

            return result;
        }

        /// <summary>
        /// Requires a loaded, working driver. It clears the open flag, asks the driver to cancel
        /// while ignoring the driver's errors, and then always disposes the driver, so every error
        /// path that calls it ends the session.
        /// </summary>
        public static void CancelReceipt()
        {
            if( driver == null )
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );

            if( !m_Working )
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );

            m_Otwrt = false;
            try
            {
                driver.CancelReceipt();
            }
            catch { }

            Dispose();
        }

        /// <summary>
        /// Readiness test only; an OFPException reaches the caller, which Status relies on.
        /// </summary>
        public static void PrinterTest()
        {
            if( driver != null )
                driver.TestReady();
            else
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
        }

        /// <summary>
        /// Disposes and drops the driver and clears m_Working. An exception from driver.Dispose is
        /// swallowed, and in that case the driver and the flag keep their values.
        /// </summary>
        public static void Dispose()
        {
            try
            {
                if( driver != null )
                {
                    driver.Dispose();
                    driver = null;
                    m_Working = false;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Reads the loaded driver's name, so a driver must exist before this is read.
        /// </summary>
        public static string DriverName
        {
            get { return driver.Name; }
        }

        /// <summary>
        /// Each read fetches the Fiskalne_Driver setting, migrating it from the registry if needed,
        /// and overwrites the field. A value given to the setter therefore lasts only until the
        /// next read.
        /// </summary>
        public static string ConfigPrinterName
        {
            get
            {
                m_ConfigPrinterName = getConfigKeyValue( "Software\\CDN\\Fiskalne", "Fiskalne_Driver", "Driver" );
                return m_ConfigPrinterName;
            }
            set { m_ConfigPrinterName = value; }
        }

        /// <summary>
        /// Expects text such as "COM3" and parses everything after the first three characters,
        /// giving 3. A shorter value or a non-numeric rest throws.
        /// </summary>
        public static int ConfigPrinterCom
        {
            get
            {
                m_ConfigPrinterCom = int.Parse( getConfigKeyValue( "Software\\CDN\\Fiskalne", "Fiskalne_Port", "Port" ).Substring( 3 ) );
                return (int)m_ConfigPrinterCom;
            }
            set { m_ConfigPrinterCom = value; }
        }

        /// <summary>
        /// Falls back to "9600" when nothing is configured; unlike put_Login, this getter does not
        /// write the default back.
        /// </summary>
        public static string ConfigPrinterBaudrate
        {
            get
            {
                m_ConfigPrinterSpeed = getConfigKeyValue( "Software\\CDN\\Fiskalne", "Fiskalne_Baudrate", "Baudrate" );
                if( m_ConfigPrinterSpeed == "" ) m_ConfigPrinterSpeed = "9600";
                return m_ConfigPrinterSpeed;
            }
            set { m_ConfigPrinterSpeed = value; }
        }
        #endregion

        #region wlasne nowe

        /// <summary>
        /// Resets every field and fills driverDict. The Dispose call finds driver null at this
        /// point and does nothing.
        /// </summary>
        static CDrukarkaFiskalnaEx()
        {
            oKonfigLocal = null;
            driver = null;

            m_Working = false;
            m_Otwrt = false;
            m_myCI = CultureInfo.GetCultureInfo( "en-US" );
            m_ConfigPrinterName = "";
            m_ConfigPrinterSpeed = "";
            m_sDokumentId = 0;
            m_oLogin = null;
            m_ConfigPrinterCom = 1;
            m_PrinterNumber = 1;
            m_nFormyPlatnosci = 0;
            m_nNumerNaParagonieFisk = 0;

            Dispose();

            driverDict = new Dictionary<string, string>();

            driverDict.Add( "ELZAB OMEGA", "dalnerix:msp:elzab:omega" );
            driverDict.Add( "ELZAB", "dalnerix:msp:elzab:mera" );
            driverDict.Add( "ELZAB ONLINE", "dalnerix:msp:elzab:online" );
            driverDict.Add( "ELZAB FP-600", "dalnerix:msp:elzab:FP600" );
            driverDict.Add( "POSNET THERMAL", "dalnerix:msp:posnet:thermal" );
            driverDict.Add( "POSNET DF3001", "dalnerix:msp:posnet:df3001" );
            driverDict.Add( "POSNET THERMAL HS I ", "dalnerix:msp:posnet:thermalhsfvpostnet" );
            driverDict.Add( "INNOVA", "dalnerix:msp:innova:market" );
            driverDict.Add( "INNOVA - STARSZE MOD", "dalnerix:msp:innova:profit" );
            driverDict.Add( "NOVITUS", "dalnerix:msp:novitus" );
            driverDict.Add( "NOVITUS 2.0", "dalnerix:msp:novitus2" );
            driverDict.Add( "EMAR PRINTO 57T", "dalnerix:msp:emar:printo57t" );
            driverDict.Add( "TORELL DUO PRO", "dalnerix:msp:torell:duopro" );
            driverDict.Add( "TORELL ANDROS", "dalnerix:msp:torell:andros" );
            driverDict.Add( "EPSON TM-T801FV", "dalnerix:msp:epson:tmt801fv" );

        }

        /// <summary>
        /// Must come before anything that reads settings or uses the login; put_Login and
        /// CheckConfig call it.
        /// </summary>
        public static void CreateConfig( ILogin newVal )
        {
            m_oLogin = newVal;
            oKonfigLocal = (CDNKONFIGLib.IKonfiguracja)m_oLogin.CreateObject( "CDNKonfig.Konfiguracja" );
        }

        /// <summary>
        /// Takes the driver from configuration and opens the port.
        /// </summary>
        public static void put_Login( ILogin newVal )
        {
            put_Login( newVal, null, true );
        }

        /// <summary>
        /// With driverName null, the id comes from the Fiskalne_Driver setting, and a legacy file
        /// name is mapped and stored back. Otherwise the name is cut to 20 characters and compared
        /// with the driverDict keys after trimming both sides; a name without the id prefix is used
        /// as is, and the result is not stored. DFTypPolaczenia "1" then selects TCP/IP, anything
        /// else serial, and openPort decides whether the port is opened.
        /// </summary>
        public static void put_Login( ILogin newVal, string driverName, bool openPort = true )
        {
            CreateConfig( newVal );

            m_nFormyPlatnosci = getInt( "DFFormyPlatnosci" );
            m_nNumerNaParagonieFisk = getInt( "NumerNaParagonieFiskalnym" );
            bool isDriverToPickup = true;

            if( driverName == null )
            {
                m_ConfigPrinterName = getConfigKeyValue( "Software\\CDN\\Fiskalne", "Fiskalne_Driver", "Driver" );
            }
            else
            {
                // When the stored driver id contains "terminal", the id taken from the table gets
                // ":terminal" appended, so an id x becomes "x:terminal".
                bool contains = getConfigKeyValue( "Software\\CDN\\Fiskalne", "Fiskalne_Driver", "Driver" ).Contains( "terminal" );
                if( driverName.Length > 20 )
                    driverName = driverName.Substring( 0, 20 );

                //key to np POSNET THERMAL - wartosc to identyfikator sterownika
                bool empty = false;
                foreach( var item in driverDict )
                {
                    if( item.Key.Trim() == driverName.Trim() )
                    {
                        empty = true;
                        m_ConfigPrinterName = item.Value;

                        if( contains && ( !m_ConfigPrinterName.Contains( "terminal" ) ) )
                            m_ConfigPrinterName += ":terminal";

                        break;
                    }
                }
                // If neither the table nor this check applies, m_ConfigPrinterName keeps its
                // earlier value, and the emptiness check below may then reject it.
                if( ( !empty ) && ( !driverName.Trim().Contains( "dalnerix:msp:" ) ) )
                    m_ConfigPrinterName = driverName.Trim();

                isDriverToPickup = false;
            }

            // Codes -1, -2 and -3 mark configuration failures on the document row. They are
            // written only when a document id has been set.
            if( m_ConfigPrinterName.Length == 0 )
            {
                setFiscalErrId( -1 );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_BledneUstawieniaKonfSterowika ) );
            }
            MapowanieSterownikow( m_ConfigPrinterName, isDriverToPickup );

            //COM albo TCPIP
            bool iptcp = oKonfigLocal.get_Value( "DFTypPolaczenia" ) == "1";
            if( !iptcp )
            {
                string key = getConfigKeyValue( "Software\\CDN\\Fiskalne", "Fiskalne_Port", "Port" );
                // The port setting must have at least four characters, as in "COM1", so that a
                // number follows "COM". Port 0 is raised to 1.
                if( key.Length < 4 )
                {
                    setFiscalErrId( -2 );
                    throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_BledneUstawieniaKonfSterowika ) );
                }
                m_ConfigPrinterCom = System.Convert.ToInt32( key.Substring( 3 ) );

                if( m_ConfigPrinterCom < 1 )
                    m_ConfigPrinterCom = 1;

                m_ConfigPrinterSpeed = getConfigKeyValue( "Software\\CDN\\Fiskalne", "Fiskalne_Baudrate", "Baudrate" );

                // An empty baud rate gets the default, which is also written back to the
                // configuration.
                if( string.IsNullOrEmpty( m_ConfigPrinterSpeed ) )
                {
                    m_ConfigPrinterSpeed = "9600";
                    oKonfigLocal.set_Value( "Fiskalne_Baudrate", "9600" );
                }
            }

            try
            {
                if( iptcp )
                {
                    setDriverConfigTCPIP( m_ConfigPrinterName, oKonfigLocal.get_Value( "DFAdresIP" ), oKonfigLocal.get_Value( "DFPortTCP" ), openPort );
                }
                else
                {
                    setDriverConfigSerial( m_ConfigPrinterName, int.Parse( m_ConfigPrinterSpeed ), "COM" + m_ConfigPrinterCom.ToString(), openPort );
                }
            }
            catch( OFPException ex )
            {
                // Negative driver numbers are recorded as -3 and all others as 99999; the driver's
                // message is then rewrapped.
                if( ex.Number < 0 )
                    setFiscalErrId( -3 );
                else
                    setFiscalErrId( 99999 );

                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", ex.Message ) );
            }

            // Applied only after a successful setup and only to this driver object, so a driver
            // created later by PickDriver or ConfigurePrinter does not get these settings.
            driver.PrintPayments = m_nFormyPlatnosci != 0;
            driver.PrintSystemNumber = m_nNumerNaParagonieFisk != 0;
        }

        /// <summary>
        /// Converts legacy DLL driver file names to driver ids; a "T" before ".dll" selects the
        /// terminal variant, e.g. "novitusT.dll" becomes "dalnerix:msp:novitus:terminal". Unknown
        /// names leave everything unchanged and exceptions are swallowed.
        /// </summary>
        public static void MapowanieSterownikow( string oldName, bool putInRegistry )
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add( "df300.dll", "dalnerix:msp:posnet:thermal" );
            dict.Add( "df300_1.dll", "dalnerix:msp:posnet:df3001" );
            dict.Add( "fp600.dll", "dalnerix:msp:elzab:FP600" );
            dict.Add( "innova.dll", "dalnerix:msp:innova:market" );
            dict.Add( "novitus.dll", "dalnerix:msp:novitus" );
            dict.Add( "torell.dll", "dalnerix:msp:torell:duopro" );
            dict.Add( "emar.dll", "dalnerix:msp:emar:printo57t" );
            dict.Add( "andros.dll", "dalnerix:msp:torell:andros" );

            string toPut = "";
            try
            {
                {
                    // First pass: exact match on the file-name part, ignoring case, so a full path
                    // also matches.
                    foreach( var item in dict )
                        if( Path.GetFileName( oldName ).ToLower() == item.Key.ToLower() )
                        {
                            toPut = item.Value;
                            break;
                        }
                }

                if( toPut == "" )
                    foreach( var item in dict )
                        if( Path.GetFileName( oldName ).ToLower() == Path.GetFileNameWithoutExtension( item.Key ) + "T.dll".ToLower() )
                        {
                            toPut = item.Value + ":terminal";
                            break;
                        }

                // Writes to the Fiskalne_Driver configuration setting, not to the registry.
                // CheckConfig passes true, and so does put_Login when the driver came from
                // configuration.
                if( toPut != "" )
                {
                    m_ConfigPrinterName = toPut;
                    if( putInRegistry )
                        oKonfigLocal.set_Value( "Fiskalne_Driver", toPut );
                }
            }
            catch
            { }
        }


        #endregion

        #region oryginalny

        /// <summary>
        /// Convenience overload that discards the error text.
        /// </summary>
        public static bool CheckConfig( ILogin newVal )
        {
            string dymCzytanyBlad = "";
            return CheckConfig( out dymCzytanyBlad, newVal );
        }

        /// <summary>
        /// Validates stored settings without loading a driver. The driver name must be neither
        /// empty nor "brak" in any case. TCP/IP then needs a non-empty address and port; serial
        /// needs a port number from 1 to 255 and a positive baud rate. Any exception, such as an
        /// unparsable port or speed, gives the unknown-error text and false.
        /// </summary>
        public static bool CheckConfig( out string Error, ILogin newVal )
        {
            try
            {
                CreateConfig( newVal );
                #region pobieranie wartosci
                if( ConfigPrinterName.Length == 0 || ConfigPrinterName.ToLower() == "brak" )
                {
                    Error = Properties.Resources.Drukarka_Fisk_NieUstawionoSterownika;
                    return false;
                }
                else
                    if( ConfigPrinterName.Length > 12 && ConfigPrinterName.Substring( 0, 12 ) != "dalnerix:msp:" )
                    MapowanieSterownikow( ConfigPrinterName, true );

                Error = "";
                #endregion
                if( oKonfigLocal.get_Value( "DFTypPolaczenia" ) == "1" )
                {
                    string ipAdres = oKonfigLocal.get_Value( "DFAdresIP" );
                    string ipPort = oKonfigLocal.get_Value( "DFPortTCP" );

                    if( string.IsNullOrEmpty( ipAdres ) || string.IsNullOrEmpty( ipPort ) )
                    {
                        Error = Properties.Resources.Drukarka_Fisk_BledneUstawieniaKonfSterowika;
                        return false;
                    }
                }
                else
                {
                    // nSpeed holds the COM port number from ConfigPrinterCom; sSpeed holds the
                    // baud-rate text.
                    long nSpeed = ConfigPrinterCom;
                    string sSpeed = ConfigPrinterBaudrate;
                    if( nSpeed < 1 || nSpeed > 255 )
                    {
                        Error = Properties.Resources.Drukarka_Fisk_BlednyPort;
                        return false;
                    }
                    if( String.IsNullOrEmpty( sSpeed ) || int.Parse( sSpeed ) < 1 )
                    {
                        Error = Properties.Resources.Drukarka_Fisk_BlednyPort;
                        return false;
                    }
                }

                return true;

            }
            catch
            { }

            {
                // Reached only through the catch, because every path inside the try returns.
                Error = Properties.Resources.Drukarka_Fisk_NieznanyBlad;
                return false;
            }
        }

        /// <summary>
        /// Sets the document whose rows receive error codes; 0 stops the recording.
        /// </summary>
        public static void put_DokumentId( long newVal )
        {
            m_sDokumentId = newVal;
        }

        /// <summary>
        /// Printer configuration number set by the last Status call.
        /// </summary>
        public static long get_NrLp
        {
            get { return m_PrinterNumber; }
        }

        /// <summary>
        /// Tests readiness and then looks up the printer's configuration number. Outside serialMode
        /// every OFPException is recorded and rewrapped; in serialMode a user-action failure runs
        /// the prompt loop instead. A missing driver raises the not-loaded message from
        /// PrinterTest, which is not caught here.
        /// </summary>
        public static void Status( bool serialMode = false )
        {
            try
            {
                PrinterTest();
            }
            catch( OFPException ex )
            {
                if( ex.Type != OFPExceptionType.OFPUserAction || !serialMode )
                {
                    setFiscalErrId( ex );
                    throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", ex.Message ) );
                }
                else
                    prepareReadyReminder( ex );
            }
            // Reached only once the printer is ready; sets m_PrinterNumber for the VAT lookups in
            // PrintItem.
            checkDriverConnection();
        }

        /// <summary>
        /// Turns a code stored by setFiscalErrId into user-facing text.
        /// </summary>
        public static string ErrInfo( long errNr )
        {
            return errInfoToText( errNr );
        }

        /// <summary>
        /// Sends one receipt line. The name is cut to 40 characters, the VAT letter is looked up
        /// for the rate and flag, and the unit is normalised by convertJm. Quantity, price and
        /// value are then scaled to integers.
        /// </summary>
        public static void PrintItem( string _Nazwa, decimal ilosc, string _JM, double cena, double _Stawka, long _Flaga, double wartosc )
        {
            if( driver == null )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPDriverLoadError );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
            }

            if( !m_Working )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPWrongProperties );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );
            }

            string name_420;
            if( _Nazwa.Length > 40 )
                name_420 = _Nazwa.Substring( 0, 40 );
            else
                name_420 = _Nazwa;

            string stawkaLitera = getStawkaLitera( _Stawka, _Flaga );//wynikiem moze byc wyjatek
            string jm_420 = convertJm( _JM );
            // Z is accepted here but not by SaveTaxRates. Any other letter cancels the receipt and
            // raises the unset-VAT message with error -2.
            OFPVatRate vatRateType = OFPVatRate.A;
            switch( stawkaLitera.ToUpper() )
            {
                case "A": vatRateType = OFPVatRate.A; break;
                case "B": vatRateType = OFPVatRate.B; break;
                case "C": vatRateType = OFPVatRate.C; break;
                case "D": vatRateType = OFPVatRate.D; break;
                case "E": vatRateType = OFPVatRate.E; break;
                case "F": vatRateType = OFPVatRate.F; break;
                case "G": vatRateType = OFPVatRate.G; break;
                case "Z": vatRateType = OFPVatRate.Z; break;
                default:
                    try
                    {
                        CancelReceipt();
                    }
                    catch
                    { }
                    setFiscalErrId( -2 );
                    throw new OptimaMessageException( OptimaMessageId.OptimaDrukarkaFiskalnaExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieustawionaStawkaVat ) );
            }

            try
            {
                // Quantity becomes an integer plus a decimal count, so 1.25 gives precision 2 and
                // 125. A unit price of 12.34 becomes 1234, and the line value goes through
                // toGrosze.
                int precision = Precyzja( ilosc );
                decimal factor = (decimal)Math.Pow( 10, precision );

                driver.AddItem( new OFPReceiptItem( name_420, (long)( ilosc * factor ), precision, (long)Math.Round( cena * 100 ), vatRateType, toGrosze( wartosc ) ) { Unit = jm_420 } );
            }
            catch( OFPException ex )
            {
                // A user-action error shows the prompt loop but does not resend the item.
                if( ex.Type != OFPExceptionType.OFPUserAction )
                {
                    setFiscalErrId( ex.Number );
                    try
                    {
                        CancelReceipt();
                    }
                    catch
                    { }
                    throw new OptimaMessageException( OptimaMessageId.OptimaDrukarkaFiskalnaExceptionId, new MessageParameter( "Opis", ex.Message ) );
                }
                else
                    prepareReadyReminder( ex );
            }
            catch
            {
                setFiscalErrId( 9999 );
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Counts decimal places after dropping trailing zeros, always using a dot separator. 1.500
        /// shrinks to "1.5" and gives 1; 2.000 shrinks to "2." and gives 0; a value without a dot
        /// gives 0.
        /// </summary>
        private static int Precyzja( decimal val )
        {
            NumberFormatInfo formatInfo = new NumberFormatInfo();
            formatInfo.CurrencyDecimalSeparator = ".";
            formatInfo.CurrencyGroupSeparator = "";
            formatInfo.NumberDecimalSeparator = ".";
            formatInfo.NumberGroupSeparator = "";
            String str = val.ToString( formatInfo );
            while( str.IndexOf( "." ) > 0 )
            { if( str.LastIndexOf( "0" ) != str.Length - 1 ) break; str = str.Substring( 0, str.Length - 1 ); }
            if( str.IndexOf( "." ) == -1 )
                return 0;
            else
                return str.Length - 1 - str.IndexOf( "." );
        }

        /// <summary>
        /// Rounds to whole grosze with Math.Round's default to-even rule for exact halves: 19.99
        /// gives 1999, and 0.125 gives 12.5, which rounds to 12.
        /// </summary>
        private static long toGrosze( double amount )
        {
            return (long)Math.Round( amount * 100 );
        }

        /// <summary>
        /// Returns at once when payment printing is off (DFFormyPlatnosci 0), even without a
        /// driver. The amount reaches the driver in grosze, so 50.5 gives 5050.
        /// </summary>
        public static void AddPayment( long _TypFormyPlat, double _WartoscPLN, string _Opis )
        {
            if( m_nFormyPlatnosci == 0 )
                return;

            if( driver == null )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPDriverLoadError );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
            }

            if( !m_Working )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPWrongProperties );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );
            }
            try
            {
                driver.AddPayment( new OFPPayment( (int)_TypFormyPlat, _Opis, (long)Math.Round( _WartoscPLN * 100 ) ) );
            }
            catch( OFPException ex )
            {
                if( ex.Type != OFPExceptionType.OFPUserAction )
                {
                    setFiscalErrId( ex.Number );
                    try
                    {
                        CancelReceipt();
                    }
                    catch { }
                    throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", ex.Message ) );

                }
                else
                    prepareReadyReminder( ex );
            }
            catch( Exception ex )
            {
                setFiscalErrId( 9999 );
                Dispose();
                throw new Exception( Properties.Resources.Drukarka_Fisk_BladDrukowaniaPlatnosci + ex.Message, ex );
            }
        }

        /// <summary>
        /// Needs a working session, tests readiness first and wraps driver errors. It always tries
        /// to close the connection afterwards, ignoring any error from the close.
        /// </summary>
        public static void PrintPeriodicalRaport( DateTime _OdDaty, DateTime _DoDaty )
        {
            if( driver == null )
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );

            if( !m_Working )
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );

            try
            {
                driver.TestReady();
                driver.PeriodReport( _OdDaty, _DoDaty );
            }
            catch( OFPException ex )
            {
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", ex.Message ) );
            }
            finally
            {
                try
                {
                    driver.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Sells a deposit pack, and is skipped silently for the one driver id compared here. The
        /// price is sent in grosze; type and quantity are cast to int.
        /// </summary>
        public static void AddDeposit( long nPackType, long nPackQuantity, double sPackPrice, string packName )
        {
            if( m_ConfigPrinterName == "dalnerix:msp:innova:market" )
                return;

            if( driver == null )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPDriverLoadError );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
            }

            if( !m_Working )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPWrongProperties );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );
            }

            try
            {
                OFPPackItem packItem = new OFPPackItem( (int)nPackType, (int)nPackQuantity, (long)Math.Round( sPackPrice * 100 ) );
                packItem.Name = packName;
                driver.PackOperation( OFPPackOperation.Sell, packItem );
            }
            catch( OFPException ex )
            {
                if( ex.Type != OFPExceptionType.OFPUserAction )
                {
                    setFiscalErrId( ex.Number );
                    try
                    {
                        CancelReceipt();
                    }
                    catch { }
                    throw new OptimaMessageException( OptimaMessageId.OptimaDrukarkaFiskalnaExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_Kaucja + ex.Message ) );
                }
                else
                    prepareReadyReminder( ex );
            }
            catch
            {
                setFiscalErrId( 9999 );
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Returns a deposit pack. It acts only for the driver id that AddDeposit skips and is
        /// silently ignored for every other driver.
        /// </summary>
        public static void ReturnDeposit( long nPackType, long nPackQuantity, double sPackPrice, string packName )
        {
            if( m_ConfigPrinterName != "dalnerix:msp:innova:market" )
                return;

            if( driver == null )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPDriverLoadError );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika ) );
            }

            if( !m_Working )
            {
                setFiscalErrId( (long)OFPExceptionType.OFPWrongProperties );
                throw new OptimaMessageException( OptimaMessageId.OptimaOpisExceptionId, new MessageParameter( "Opis", Properties.Resources.DrukarkaFisk_Sterownik_nie_zostal_uruchomiony ) );
            }

            try
            {
                OFPPackItem packItem = new OFPPackItem( (int)nPackType, (int)nPackQuantity, (long)Math.Round( sPackPrice * 100 ) );
                packItem.Name = packName;
                driver.PackOperation( OFPPackOperation.Back, packItem );
            }
            catch( OFPException ex )
            {
                if( ex.Type != OFPExceptionType.OFPUserAction )
                {
                    setFiscalErrId( ex.Number );
                    try
                    {
                        CancelReceipt();
                    }
                    catch { }
                    throw new OptimaMessageException( OptimaMessageId.OptimaDrukarkaFiskalnaExceptionId, new MessageParameter( "Opis", Properties.Resources.Drukarka_Fisk_Zwrot_kaucji + ex.Message ) );
                }
                else
                    prepareReadyReminder( ex );
            }
            catch
            {
                setFiscalErrId( 9999 );
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Finds the printer's configuration number. The driver id without ":terminal" is looked up
        /// among driverDict values to get its display name; an id without the prefix is used as the
        /// name itself. The name is padded to 20 characters ("ABC" plus 17 spaces) and its quotes
        /// are doubled. The query returns the Kon_Lp of the first configuration entry whose value
        /// starts with that text; no match yields 0.
        /// </summary>
        private static void checkDriverConnection()
        {
            string konfVal1 = "";
            string konfVal2 = "";
            string driverFileNm = driver.Name;
            // Assumes ":terminal" is the suffix. It is 9 characters, so
            // "dalnerix:msp:novitus:terminal" becomes "dalnerix:msp:novitus".
            if( driverFileNm.Contains( ":terminal" ) )
                driverFileNm = driverFileNm.Substring( 0, driverFileNm.Length - 9 ); //wycinamy końcówkę ":terminal"
            foreach( var i in driverDict )
            {
                if( i.Value == driverFileNm )
                {
                    konfVal1 = i.Key;
                    break;
                }
            }

            if( !driverFileNm.Contains( "dalnerix:msp:" ) )
                konfVal1 = driverFileNm;

            konfVal2 = "Select Kon_Lp From Cdn.Konfig Where Kon_KonId IN (Select TOP 1 Kon_KonId From Cdn.Konfig Where Kon_Wartosc LIKE '" + string.Format( "{0,-20}", konfVal1 ).Replace( "'", "''" ) + "%')";
            // getFromDb returns a double for numeric reads, hence the cast through double to long.
            m_PrinterNumber = (long)(double)getFromDb( "Kon_Lp", konfVal2, true, true );
        }

        /// <summary>
        /// Reads the printer's VAT letter for a rate and flag from the configuration entry with
        /// Kon_Numer 302 and the current printer number. The letter is the single character two
        /// positions before the formatted rate text inside Kon_Wartosc. A failed query or an empty
        /// result records 42, cancels the receipt and raises the VAT message with opis, a readable
        /// form of the rate whose wording depends on flags 1, 3 and 4.
        /// </summary>
        private static string getStawkaLitera( double stawka, long flaga )
        {
            string litera = "";
            string opis = stawka.ToString() + "%";
            if( flaga == 1 ) opis = "ZW";
            if( flaga == 3 ) opis = "Zaniżona " + stawka.ToString();
            if( flaga == 4 ) opis = "NP";

            try
            {
                string Select2 = "Select TOP 1 Stawka = SUBSTRING(Kon_Wartosc, PATINDEX('%" + formatStawka( stawka, flaga ) + "%', Kon_Wartosc) - 2, 1) From Cdn.Konfig Where  Kon_Numer = 302 AND Kon_Lp =" + m_PrinterNumber.ToString();
                litera = getFromDb( "Stawka", Select2, true, false ).ToString();
            }
            catch
            {
                setFiscalErrId( 42 );
                try
                {
                    CancelReceipt();
                }
                catch { }
                throw new OptimaMessageException( OptimaMessageId.OptimaStawkaVatExceptionId, new MessageParameter( "Opis", opis ) );
            }
            if( litera == "" )
            {
                setFiscalErrId( 42 );
                try
                {
                    CancelReceipt();
                }
                catch { }
                throw new OptimaMessageException( OptimaMessageId.OptimaStawkaVatExceptionId, new MessageParameter( "Opis", opis ) );
            }

            return litera;
        }

        /// <summary>
        /// Right-aligns the rate in five characters with two decimals, then adds a space and the
        /// flag: 8 with flag 0 gives " 8.00 0", and 23 with flag 2 gives "23.00 2".
        /// </summary>
        private static String formatStawka( double stawka, long flaga )
        {
            return String.Format( m_myCI, "{0,5:0.00}", stawka ) + " " + flaga.ToString();
        }

        /// <summary>
        /// M2 and M3, in any case, get fixed spellings. Otherwise every digit becomes a space and
        /// then all spaces are removed, so "kg1" becomes "kg" and "m 2" becomes "m".
        /// </summary>
        private static string convertJm( string jm )
        {
            string result = "";
            if( jm.ToUpper() == "M2" ) result = "M.KW";
            else if( jm.ToUpper() == "M3" ) result = "M.SZ";
            else
            {
                for( int j = 0; j < jm.Length; j++ )
                    if( isNumber( subStr( jm, j, j + 1 ) ) )
                        result = result + " ";
                    else
                        result += subStr( jm, j, j + 1 );

                result = replaceStr( result, " ", "" );
                result = result.Trim();
            }

            return result;
        }

        /// <summary>
        /// Runs the query on the login's read or write connection and returns the named field of
        /// the first row. No row, DBNull or any exception (all swallowed) gives 0.0 for a numeric
        /// read and an empty string otherwise. Numbers come back as double, other values as text.
        /// </summary>
        private static Object getFromDb( string fieldName, string sql, bool readConnection, bool asNumber )
        {
            Object recordsAffected = null;
            Object dym = null;
            try
            {
                if( readConnection )
                {
                    ADODB.Connection connX = m_oLogin.GetConnection( (int)enumConnection.conRead );
                    ADODB.Recordset recordsetX = connX.Execute( sql, out recordsAffected, (int)CommandTypeEnum.adCmdText );
                    if( !( recordsetX.EOF && recordsetX.BOF ) )
                        dym = recordsetX.Fields[fieldName].Value;
                    recordsetX.Close(); connX.Close();
                }
                else
                {
                    ADODB.Connection connX = m_oLogin.GetConnection( (int)enumConnection.conWrite );
                    ADODB.Recordset recordsetX = connX.Execute( sql, out recordsAffected, (int)CommandTypeEnum.adCmdText );
                    if( !( recordsetX.EOF && recordsetX.BOF ) )
                        dym = recordsetX.Fields[fieldName].Value;
                    recordsetX.Close(); connX.Close();
                }
            }
            catch { }

            if( dym == null || dym == System.DBNull.Value )
                if( asNumber ) dym = 0.0;
                else dym = "";

            if( asNumber ) return Convert.ToDouble( dym );
            else return dym.ToString();
        }

        /// <summary>
        /// Prefers the configuration value. When that is empty, the value is read from the registry
        /// key under the current user, or under the local machine if that key is missing. A
        /// non-empty registry value is copied into the configuration and deleted from the registry,
        /// so later reads come from configuration. Returns an empty string when neither source has
        /// a value.
        /// </summary>
        private static string getConfigKeyValue( string regPath, string configKey, string regValueName )
        {
            string value = oKonfigLocal.get_Value( configKey );
            if( !string.IsNullOrEmpty( value ) )
                return value;
            else
            {
                Microsoft.Win32.RegistryKey regCu;
                string regValue = "";
                regCu = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( regPath, true );
                if( regCu == null )
                    regCu = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( regPath, true );

                if( regCu != null )
                {
                    object rawValue = regCu.GetValue( regValueName );
                    if( rawValue != null )
                        regValue = rawValue.ToString();

                    if( !string.IsNullOrEmpty( regValue ) )
                    {
                        oKonfigLocal.set_Value( configKey, regValue );
                        regCu.DeleteValue( regValueName, false ); //usuwamy wartosc 
                    }

                    regCu.Close();
                }

                return regValue;
            }
        }

        /// <summary>
        /// A driver error without a number is recorded as 99999.
        /// </summary>
        private static void setFiscalErrId( OFPException exc )
        {
            if( exc.Number == 0 )
                setFiscalErrId( 99999 );
            else
                setFiscalErrId( exc.Number );
        }

        /// <summary>
        /// Marks the current document, and every row of type 305 or 306 whose TrN_FaId points to
        /// it, as fiscal with this error code. Does nothing while no document id is set; database
        /// errors are not caught here.
        /// </summary>
        private static void setFiscalErrId( long val )
        {
            if( m_sDokumentId == 0 ) return;

            ADODB.Connection connX = m_oLogin.GetConnection( (int)enumConnection.conWrite );
            Object recordsAffectedX = null;
            connX.Execute( " Update cdn.TraNag Set TrN_Fiskalna=1, TrN_FiskalnaErr = " + val.ToString() + "" +
                " Where (TrN_TrNId = " + m_sDokumentId.ToString() + ") OR ((TrN_TypDokumentu=305 OR TrN_TypDokumentu=306) And TrN_FaId = " + m_sDokumentId.ToString() + ")", out recordsAffectedX, (int)CommandTypeEnum.adCmdText );
            connX.Close();
        }

        /// <summary>
        /// Turns a stored code into text. The switch text, or an empty string, is returned only for
        /// negative codes. Codes above 255 are treated as bit sets. All remaining codes, including
        /// larger ones with no listed bit, get the general printing-error text.
        /// </summary>
        private static string errInfoToText( long errNr )
        {
            string ret = "";
            switch( (OFPExceptionType)errNr )
            {
                case OFPExceptionType.OFPWrongProperties: ret = Properties.Resources.Drukarka_Fisk_BledneUstawieniaKonfSterowika; break;
                case OFPExceptionType.OFPAccessDenied: ret = Properties.Resources.Drukarka_Fisk_BlednyPort; break;
                case OFPExceptionType.OFPDriverLoadError: ret = Properties.Resources.Drukarka_Fisk_NieZaladowanoSterownika; break;
                case OFPExceptionType.OFPLastReceiptPayment: ret = Properties.Resources.Drukarka_Fisk_FinalnaZeroZaliczkoweNieZafiskalizowane; break;
                case OFPExceptionType.OFPLastReceiptPayment2: ret = Properties.Resources.Drukarka_Fisk_FinalnaMniejszaOdZera; break;
            }

            if( errNr < 0 )
                return ret;

            if( errNr > 255 )
            {
                long res = errNr;
                IdLabelPair[] frErrTab = new IdLabelPair[]
                {
                    new IdLabelPair(   1,   Properties.Resources.Drukarka_Fisk_BladWykonaniaRozkazu ),
                    new IdLabelPair(   2,   Properties.Resources.Drukarka_Fisk_BladSfinalizowaniaTransakcji ),
                    new IdLabelPair(   4,   Properties.Resources.Drukarka_Fisk_WBuforzeSaZanki ),
                    new IdLabelPair(   8,   Properties.Resources.Drukarka_Fisk_WBuforzeJestDokument ),
                    new IdLabelPair(  16,   Properties.Resources.Drukarka_Fisk_ProblemZzasilaniem ),
                    new IdLabelPair(  32,   Properties.Resources.Drukarka_Fisk_PamiecFiskalnaJestZapelniona ),
                    new IdLabelPair(  64,   Properties.Resources.Drukarka_Fisk_NieWykonanoRaportuDobowego ),
                    new IdLabelPair( 128,   Properties.Resources.Drukarka_Fisk_ParagonJestOtwarty ),
                    new IdLabelPair( 256,   Properties.Resources.Drukarka_Fisk_BladKomunikacjiZDrukarka ),
                    new IdLabelPair( 512,   Properties.Resources.Drukarka_Fisk_Drukarka_OFFLINE ),
                    new IdLabelPair( 1024,   Properties.Resources.Drukarka_Fisk_OgolnaAwariaDrukarki ),
                    new IdLabelPair( 2048,   Properties.Resources.Drukarka_Fisk_BrakPapieru ),
                    new IdLabelPair( 4096 ,  Properties.Resources.Drukarka_Fisk_WstrzymanyWydrukBrakPapieru ),
                    new IdLabelPair( 8192 ,  Properties.Resources.Drukarka_Fisk_BladPamieciCmos ),
                    new IdLabelPair( 16384,  Properties.Resources.Drukarka_Fisk_BrakMiejscaWPamieciFiskalnej ),
                    new IdLabelPair( 32768,  Properties.Resources.Drukarka_Fisk_ZbytMaloPamieciDlaParagonu ),
                    new IdLabelPair( 0x1000000,  Properties.Resources.Drukarka_Fisk_ModulZafiskalizowany ),
                    new IdLabelPair( 0x2000000,  Properties.Resources.Drukarka_Fisk_WyswietlaczKlienta ),
                    new IdLabelPair( 0x4000000,  Properties.Resources.Drukarka_Fisk_WyswietlaczNumeryczny ),
                    new IdLabelPair( 0x8000000,  Properties.Resources.Drukarka_Fisk_Zarezerwowany ),
                    new IdLabelPair(0x10000000,  Properties.Resources.Drukarka_Fisk_Zarezerwowany ),
                    new IdLabelPair(0x20000000,  Properties.Resources.Drukarka_Fisk_Zarezerwowany ),
                    new IdLabelPair(0x40000000,  Properties.Resources.Drukarka_Fisk_Zarezerwowany ),
                    new IdLabelPair(0x80000000,  Properties.Resources.Drukarka_Fisk_Zarezerwowany ),
                    new IdLabelPair(          0, "" ),
                };

                // Either paper bit wins over every other bit, so 2048 | 1 gives the paper text
                // rather than the label of 1.
                if( ( res & 2048 ) != 0 || ( res & 4096 ) != 0 )
                    return Properties.Resources.Drukarka_Fisk_Brak_papieru;

                // Entries are checked in table order until the zero entry, so the first listed bit
                // that is present decides: 256 | 1 = 257 gives the label of 1.
                for( int j = 0; frErrTab[j].Id != 0; j++ )
                {
                    if( ( frErrTab[j].Id & res ) != 0 )
                        return frErrTab[j].Label;
                }
            }

            return Properties.Resources.Drukarka_Fisk_Wystąpił_błąd_podczas_drukowania_paragonu;
        }

        /// <summary>
        /// Returns the text from start up to but not including end, clamped at the end of the text;
        /// a start past the end gives an empty string. convertJm uses it to take one character at a
        /// time.
        /// </summary>
        private static string subStr( string text, int start, int end )
        {
            int length = text.Length;
            if( start >= length )
                return "";
            else if( end >= length )
                length -= start;
            else
                length = end - start;

            return text.Substring( start, length );
        }

        /// <summary>
        /// True only for text that parses as a long, so single digits qualify while letters, dots
        /// and lone signs do not.
        /// </summary>
        private static bool isNumber( string text )
        {
            if( string.IsNullOrEmpty( text ) ) return false;
            long dym = 0;
            return long.TryParse( text, out dym );
        }

        /// <summary>
        /// Returns the text unchanged when any argument is null or the text or old value is empty,
        /// cases that string.Replace would reject.
        /// </summary>
        private static string replaceStr( string text, string oldValue, string newValue )
        {
            if( text == null || oldValue == null || newValue == null )
                return text;
            if( text.Length == 0 || oldValue.Length == 0 )
                return text;
            return text.Replace( oldValue, newValue );
        }

        /// <summary>
        /// Strips spaces at both ends by scanning indexes: "  ab  " has its last leading space at
        /// index 1, becomes "ab  ", and is then cut after its last non-space to "ab".
        /// </summary>
        private static string trimSpaces( string text )
        {
            int lead = -1;
            for( int i = 0; i < text.Length; i++ )
            {
                if( text[i] != ' ' ) break;
                lead = i;
            }
            if( lead > 0 )
                text = text.Substring( lead + 1, text.Length - lead - 1 );

            int last = 0;
            for( int i = 0; i < text.Length; i++ )
                if( text[i] != ' ' )
                    last = i;

            return text.Substring( 0, last + 1 );
        }
        #endregion
    }

}
