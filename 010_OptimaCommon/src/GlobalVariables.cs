/*
 * Holds per-session state: the logical "today" date, the date used on printouts, and two sets of
 * stamp data (pieczatka and its JS variant) read from cdn.Pieczatki and cdn.PieczatkiJS for that
 * printout date. When IOptimaAccess exposes an application object, the logical date is stored in
 * its AppToday as an OLE Automation date, and a change raises TodayChanged; otherwise the system
 * date is used. Setting DataNaWydrukach to a different date, or switching DataNaWydrukachToday
 * from false to true, reloads the stamp data. Stamp fields keep their constructor defaults until
 * LadujDanePieczatkiFirmy runs with a logged-in firm.
 */
namespace Optima.Common
{
    using ADODB;
    using iKsiegowosc24Service;
    using Optima.Common.Helpers;
    using System;
    using System.ComponentModel;

    [Localizable(false)]
    public class GlobalVariables : ICurrentDateManager
    {
        /// <summary>
        /// Supplies the application object, login and firm information, the firm's ADO connection
        /// and the database type used to format SQL dates; stamp loading does nothing while it, its
        /// LoginInfo or the firm is null.
        /// </summary>
        private readonly IOptimaAccess _optimaAccess;
        private DateTime _dataNaWydrukach;
        private bool _dataNaWydrukachToday;
        private int _logowanieZintegrowaneNT;
        /// <summary>
        /// While true, LogicToday keeps the application date in step with the system clock instead
        /// of a date the user chose.
        /// </summary>
        private bool _currentDateIsSystemDate;
        private EventHandler _todayChanged;
        /// <summary>
        /// Set after the first query even when no row matched; together with _pieczatkaFirmaID it
        /// lets the cache overloads skip the query.
        /// </summary>
        private bool _pieczatkaZaladowana;
        private int _pieczatkaFirmaID;
        /// <summary>
        /// 0 means the last query found no stamp row covering the date; in that case the other
        /// stamp fields keep whatever an earlier load left.
        /// </summary>
        private int _pieczatkaID;
        private DateTime _pieczatkaDataOd;
        private DateTime _pieczatkaDataDo;
        private string _pieczatkaNazwa1;
        private string _pieczatkaNazwa2;
        private string _pieczatkaNazwa3;
        private string _pieczatkaNipKraj;
        private string _pieczatkaNipE;
        private string _pieczatkaRegon;
        private string _pieczatkaKraj;
        private string _pieczatkaKrajISO;
        private string _pieczatkaWojewodztwo;
        private string _pieczatkaPowiat;
        private string _pieczatkaGmina;
        private string _pieczatkaKodGminy;
        private string _pieczatkaMiasto;
        private string _pieczatkaUlica;
        private string _pieczatkaNrDomu;
        private string _pieczatkaNrLokalu;
        private string _pieczatkaKodP;
        private string _pieczatkaPoczta;
        private string _pieczatkaTelefon;
        private string _pieczatkaEmail;
        private string _pieczatkaURL;
        private string _pieczatkaOpis;
        private string _pieczatkaKRS_Sad;
        private string _pieczatkaKRS_Numer;
        private string _pieczatkaKRS_KapitalZak;
        private string _pieczatkaKRS_KapitalWpl;
        private string _pieczatkaILNGLNWlasny;
        private string _pieczatkaILNGLNCentrali;
        /// <summary>
        /// Unlike the other stamp strings it is not set in the constructor, so it stays null until
        /// a stamp row is loaded.
        /// </summary>
        private string _pieczatkaPUESC;
        /// <summary>
        /// Cache flag for the JS stamp, kept separately from _pieczatkaZaladowana, so each table is
        /// queried on its own terms.
        /// </summary>
        private bool _pieczatkaJSZaladowana;
        private int _pieczatkaJSFirmaID;
        private int _pieczatkaJSID;
        private DateTime _pieczatkaJSDataOd;
        private DateTime _pieczatkaJSDataDo;
        private string _pieczatkaJSNazwa1;
        private string _pieczatkaJSNazwa2;
        private string _pieczatkaJSNazwa3;
        private string _pieczatkaJSNipKraj;
        private string _pieczatkaJSNipE;
        private string _pieczatkaJSRegon;
        private string _pieczatkaJSKraj;
        private string _pieczatkaJSKrajISO;
        private string _pieczatkaJSWojewodztwo;
        private string _pieczatkaJSPowiat;
        private string _pieczatkaJSGmina;
        private string _pieczatkaJSKodGminy;
        private string _pieczatkaJSMiasto;
        private string _pieczatkaJSUlica;
        private string _pieczatkaJSNrDomu;
        private string _pieczatkaJSNrLokalu;
        private string _pieczatkaJSKodP;
        private string _pieczatkaJSPoczta;
        private string _pieczatkaJSTelefon;
        private string _pieczatkaJSEmail;
        /// <summary>
        /// Not set in the constructor, so it stays null until a JS stamp row is loaded.
        /// </summary>
        private string _pieczatkaJSURL;
        public object ActiveiKsiegowosc24HelperBZdLista;
        public object ActiveiKsiegowosc24HelperVaNLista;
        public object ActiveiKsiegowosc24HelperBROpeSer;
        public global::iKsiegowosc24Service.iKsiegowosc24Service iKsiegowosc24Service;

        #region TodayChanged
        /// <summary>
        /// Add and remove use a compare-exchange loop rather than a lock. Each pass reads the
        /// current delegate, builds the combined or reduced one, and stores it only if the field
        /// still holds what was read; otherwise it retries, so concurrent subscribers are not lost.
        /// </summary>
        public event EventHandler TodayChanged
        {
            add
            {
                EventHandler handler2;
                EventHandler todayChanged = _todayChanged;
                do
                {
                    handler2 = todayChanged;
                    // If another thread replaced _todayChanged after it was read, CompareExchange
                    // returns that newer delegate, which differs from handler2, so the loop
                    // repeats with it.
                    todayChanged = System.Threading.Interlocked.CompareExchange(ref _todayChanged, (EventHandler)System.Delegate.Combine(handler2, value), todayChanged);
                }
                while ((object)todayChanged != (object)handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler todayChanged = _todayChanged;
                do
                {

                    handler2 = todayChanged;
                    todayChanged = System.Threading.Interlocked.CompareExchange(ref _todayChanged, (EventHandler)System.Delegate.Remove(handler2, value), todayChanged);
                }
                while ((object)todayChanged != (object)handler2);
            }
        }
        #endregion

        /// <summary>
        /// Starts with the printout date set to today and following today, the logical date tied to
        /// the system clock, empty stamp strings and nothing loaded; the database is not touched
        /// here.
        /// </summary>
        public GlobalVariables(IOptimaAccess optimaAccess)
        {
            _dataNaWydrukach = System.DateTime.Today;
            _dataNaWydrukachToday = true;
            _currentDateIsSystemDate = true;
            _pieczatkaNazwa1 = string.Empty;
            _pieczatkaNazwa2 = string.Empty;
            _pieczatkaNazwa3 = string.Empty;
            _pieczatkaNipKraj = string.Empty;
            _pieczatkaNipE = string.Empty;
            _pieczatkaRegon = string.Empty;
            _pieczatkaKraj = string.Empty;
            _pieczatkaKrajISO = string.Empty;
            _pieczatkaWojewodztwo = string.Empty;
            _pieczatkaPowiat = string.Empty;
            _pieczatkaGmina = string.Empty;
            _pieczatkaKodGminy = string.Empty;
            _pieczatkaMiasto = string.Empty;
            _pieczatkaUlica = string.Empty;
            _pieczatkaNrDomu = string.Empty;
            _pieczatkaNrLokalu = string.Empty;
            _pieczatkaKodP = string.Empty;
            _pieczatkaPoczta = string.Empty;
            _pieczatkaTelefon = string.Empty;
            _pieczatkaEmail = string.Empty;
            _pieczatkaURL = string.Empty;
            _pieczatkaOpis = string.Empty;
            _pieczatkaKRS_Sad = string.Empty;
            _pieczatkaKRS_Numer = string.Empty;
            _pieczatkaKRS_KapitalZak = string.Empty;
            _pieczatkaKRS_KapitalWpl = string.Empty;
            _pieczatkaILNGLNWlasny = string.Empty;
            _pieczatkaILNGLNCentrali = string.Empty;
            _pieczatkaJSNazwa1 = string.Empty;
            _pieczatkaJSNazwa2 = string.Empty;
            _pieczatkaJSNazwa3 = string.Empty;
            _pieczatkaJSNipKraj = string.Empty;
            _pieczatkaJSNipE = string.Empty;
            _pieczatkaJSRegon = string.Empty;
            _pieczatkaJSKraj = string.Empty;
            _pieczatkaJSKrajISO = string.Empty;
            _pieczatkaJSWojewodztwo = string.Empty;
            _pieczatkaJSPowiat = string.Empty;
            _pieczatkaJSGmina = string.Empty;
            _pieczatkaJSKodGminy = string.Empty;
            _pieczatkaJSMiasto = string.Empty;
            _pieczatkaJSUlica = string.Empty;
            _pieczatkaJSNrDomu = string.Empty;
            _pieczatkaJSNrLokalu = string.Empty;
            _pieczatkaJSKodP = string.Empty;
            _pieczatkaJSPoczta = string.Empty;
            _pieczatkaJSTelefon = string.Empty;
            _pieczatkaJSEmail = string.Empty;
            _optimaAccess = optimaAccess;
            // A false loaded flag plus firm ID 0 makes the first cache call query the database for
            // both tables.
            _pieczatkaZaladowana = _pieczatkaJSZaladowana = false;
            _pieczatkaFirmaID = _pieczatkaJSFirmaID = 0;
        }

        /// <summary>
        /// The getter has a side effect. While the date follows the system clock, it first writes
        /// the system date through the setter, which stores it in AppToday and may raise
        /// TodayChanged when the day has rolled over. It then returns the system date. Only when a
        /// user date is in force and an application object exists does it return AppToday converted
        /// from its OLE date.
        /// </summary>
        public System.DateTime LogicToday
        {
            get
            {
                if (_currentDateIsSystemDate)
                    LogicToday = System.DateTime.Today;
                // Without an application object there is nowhere to keep a chosen date, so the
                // system date is returned even if _currentDateIsSystemDate is false.
                if (_optimaAccess.IsApplicationObject && !_currentDateIsSystemDate)
                    return System.DateTime.FromOADate(_optimaAccess.Application.AppToday);
                else
                    return System.DateTime.Today;
            }
            // Without an application object the assignment is ignored.
            set
            {
                if (_optimaAccess.IsApplicationObject)
                {
                    // Compared before writing, so setting the same value twice raises TodayChanged
                    // only the first time.
                    bool todayChanged = value != System.DateTime.FromOADate(_optimaAccess.Application.AppToday);
                    _optimaAccess.Application.AppToday = value.ToOADate();
                    // Passes null while the date follows the system clock, and the set date
                    // otherwise.
                    DateTimeExtensions.SetTodayIfliteringDate(_currentDateIsSystemDate ? (System.DateTime?)null : value);
                    if (todayChanged)
                        RaiseTodayChanged();
                }
            }
        }

        /// <summary>
        /// With an application object the value comes from DateTimeExtensions.Today rather than
        /// AppToday; without one it falls back to LogicToday, which then is the system date.
        /// </summary>
        public System.DateTime Today
        {
            get
            {
                if (!_optimaAccess.IsApplicationObject)
                    return LogicToday;
                else
                    return DateTimeExtensions.Today;
            }
        }

        /// <summary>
        /// Returns the last millisecond of the day that Today starts. For a Today at midnight this
        /// is 23:59:59.999 of the same day, usable as an inclusive upper bound in date ranges.
        /// </summary>
        public System.DateTime TodayDateTime
        {
            get
            {
                System.DateTime Today1 = Today;
                Today1 = Today1.AddDays(1d);
                return Today1.AddMilliseconds(-1d);
            }
        }

        /// <summary>
        /// Invokes subscribers with this instance as sender and empty arguments, and does nothing
        /// when there are none.
        /// </summary>
        private void RaiseTodayChanged()
        {
            if (_todayChanged != null)
                _todayChanged(this, System.EventArgs.Empty);
        }
        /// <summary>
        /// Setting true copies the current Today into the printout date; setting false only clears
        /// the flag and leaves the date as it was.
        /// </summary>
        public bool DataNaWydrukachToday
        {
            get
            {
                return _dataNaWydrukachToday;
            }
            set
            {
                bool flag = _dataNaWydrukachToday;
                _dataNaWydrukachToday = value;
                if (_dataNaWydrukachToday)
                {
                    _dataNaWydrukach = Today;
                    // Stamps are reloaded only on a false-to-true switch. For example, setting
                    // true while it is already true refreshes the date but does not query again.
                    if (_dataNaWydrukachToday != flag)
                        LadujDanePieczatkiFirmy();
                }
            }
        }

        /// <summary>
        /// Setting a date other than Today clears the follow-today flag. Setting Today does not
        /// turn the flag back on. Stamps reload only when the date actually changes: setting
        /// yesterday clears the flag and reloads, while setting yesterday again does nothing.
        /// </summary>
        public System.DateTime DataNaWydrukach
        {
            get
            {
                return _dataNaWydrukach;
            }
            set
            {
                System.DateTime staraData = _dataNaWydrukach;
                _dataNaWydrukach = value;
                if (_dataNaWydrukach != Today)
                    DataNaWydrukachToday = false;
                if (_dataNaWydrukach != staraData)
                    LadujDanePieczatkiFirmy();
            }
        }

        #region Dane pieczatki

        /// <summary>
        /// Stamp values reflect the most recent LadujDanePieczatkiFirmy call; an ID of 0 means no
        /// row covered the requested date.
        /// </summary>
        public int PieczatkaID
        {
            get
            {
                return _pieczatkaID;
            }
        }

        /// <summary>
        /// DateTime.MinValue when the PC_DataOd column was null or empty in the loaded row; the
        /// same holds for PieczatkaDataDo.
        /// </summary>
        public System.DateTime PieczatkaDataOd
        {
            get
            {
                return _pieczatkaDataOd;
            }
        }

        public System.DateTime PieczatkaDataDo
        {
            get
            {
                return _pieczatkaDataDo;
            }
        }

        /// <summary>
        /// Each stamp string is empty when its column was null, DBNull or empty in the loaded row.
        /// </summary>
        public string PieczatkaNazwa1
        {
            get
            {
                return _pieczatkaNazwa1;
            }
        }

        public string PieczatkaNazwa2
        {
            get
            {
                return _pieczatkaNazwa2;
            }
        }

        public string PieczatkaNazwa3
        {
            get
            {
                return _pieczatkaNazwa3;
            }
        }

        public string PieczatkaNipKraj
        {
            get
            {
                return _pieczatkaNipKraj;
            }
        }

        public string PieczatkaNipE
        {
            get
            {
                return _pieczatkaNipE;
            }
        }

        public string PieczatkaRegon
        {
            get
            {
                return _pieczatkaRegon;
            }
        }

        public string PieczatkaKraj
        {
            get
            {
                return _pieczatkaKraj;
            }
        }

        public string PieczatkaKrajISO
        {
            get
            {
                return _pieczatkaKrajISO;
            }
        }

        public string PieczatkaWojewodztwo
        {
            get
            {
                return _pieczatkaWojewodztwo;
            }
        }

        public string PieczatkaPowiat
        {
            get
            {
                return _pieczatkaPowiat;
            }
        }

        public string PieczatkaGmina
        {
            get
            {
                return _pieczatkaGmina;
            }
        }

        public string PieczatkaKodGminy
        {
            get
            {
                return _pieczatkaKodGminy;
            }
        }

        public string PieczatkaMiasto
        {
            get
            {
                return _pieczatkaMiasto;
            }
        }

        public string PieczatkaUlica
        {
            get
            {
                return _pieczatkaUlica;
            }
        }

        public string PieczatkaNrDomu
        {
            get
            {
                return _pieczatkaNrDomu;
            }
        }

        public string PieczatkaNrLokalu
        {
            get
            {
                return _pieczatkaNrLokalu;
            }
        }

        public string PieczatkaKodP
        {
            get
            {
                return _pieczatkaKodP;
            }
        }

        public string PieczatkaPoczta
        {
            get
            {
                return _pieczatkaPoczta;
            }
        }

        public string PieczatkaTelefon
        {
            get
            {
                return _pieczatkaTelefon;
            }
        }

        public string PieczatkaEmail
        {
            get
            {
                return _pieczatkaEmail;
            }
        }

        public string PieczatkaURL
        {
            get
            {
                return _pieczatkaURL;
            }
        }

        public string PieczatkaOpis
        {
            get
            {
                return _pieczatkaOpis;
            }
        }

        public string PieczatkaKRS_Sad
        {
            get
            {
                return _pieczatkaKRS_Sad;
            }
        }

        public string PieczatkaKRS_Numer
        {
            get
            {
                return _pieczatkaKRS_Numer;
            }
        }

        public string PieczatkaKRS_KapitalZak
        {
            get
            {
                return _pieczatkaKRS_KapitalZak;
            }
        }

        public string PieczatkaKRS_KapitalWpl
        {
            get
            {
                return _pieczatkaKRS_KapitalWpl;
            }
        }

        public string PieczatkaILNGLNWlasny
        {
            get
            {
                return _pieczatkaILNGLNWlasny;
            }
        }

        public string PieczatkaILNGLNCentrali
        {
            get
            {
                return _pieczatkaILNGLNCentrali;
            }
        }

        /// <summary>
        /// Null until a stamp row has been loaded, since the backing field is not initialised in
        /// the constructor.
        /// </summary>
        public string PieczatkaPUESC
        {
            get
            {
                return _pieczatkaPUESC;
            }
        }


        #endregion

        #region Dane pieczatki jednostek sprzedazy

        /// <summary>
        /// JS stamp values come from cdn.PieczatkiJS and are loaded and cached independently of the
        /// main stamp; 0 means no JS row covered the date.
        /// </summary>
        public int PieczatkaJSID
        {
            get
            {
                return _pieczatkaJSID;
            }
        }

        public System.DateTime PieczatkaJSDataOd
        {
            get
            {
                return _pieczatkaJSDataOd;
            }
        }

        public System.DateTime PieczatkaJSDataDo
        {
            get
            {
                return _pieczatkaJSDataDo;
            }
        }

        public string PieczatkaJSNazwa1
        {
            get
            {
                return _pieczatkaJSNazwa1;
            }
        }

        public string PieczatkaJSNazwa2
        {
            get
            {
                return _pieczatkaJSNazwa2;
            }
        }

        public string PieczatkaJSNazwa3
        {
            get
            {
                return _pieczatkaJSNazwa3;
            }
        }

        public string PieczatkaJSNipKraj
        {
            get
            {
                return _pieczatkaJSNipKraj;
            }
        }

        public string PieczatkaJSNipE
        {
            get
            {
                return _pieczatkaJSNipE;
            }
        }

        public string PieczatkaJSRegon
        {
            get
            {
                return _pieczatkaJSRegon;
            }
        }

        public string PieczatkaJSKraj
        {
            get
            {
                return _pieczatkaJSKraj;
            }
        }

        public string PieczatkaJSKrajISO
        {
            get
            {
                return _pieczatkaJSKrajISO;
            }
        }

        public string PieczatkaJSWojewodztwo
        {
            get
            {
                return _pieczatkaJSWojewodztwo;
            }
        }

        public string PieczatkaJSPowiat
        {
            get
            {
                return _pieczatkaJSPowiat;
            }
        }

        public string PieczatkaJSGmina
        {
            get
            {
                return _pieczatkaJSGmina;
            }
        }

        public string PieczatkaJSKodGminy
        {
            get
            {
                return _pieczatkaJSKodGminy;
            }
        }

        public string PieczatkaJSMiasto
        {
            get
            {
                return _pieczatkaJSMiasto;
            }
        }

        public string PieczatkaJSUlica
        {
            get
            {
                return _pieczatkaJSUlica;
            }
        }

        public string PieczatkaJSNrDomu
        {
            get
            {
                return _pieczatkaJSNrDomu;
            }
        }

        public string PieczatkaJSNrLokalu
        {
            get
            {
                return _pieczatkaJSNrLokalu;
            }
        }

        public string PieczatkaJSKodP
        {
            get
            {
                return _pieczatkaJSKodP;
            }
        }

        public string PieczatkaJSPoczta
        {
            get
            {
                return _pieczatkaJSPoczta;
            }
        }

        public string PieczatkaJSTelefon
        {
            get
            {
                return _pieczatkaJSTelefon;
            }
        }

        public string PieczatkaJSEmail
        {
            get
            {
                return _pieczatkaJSEmail;
            }
        }

        /// <summary>
        /// Null until a JS stamp row has been loaded.
        /// </summary>
        public string PieczatkaJSURL
        {
            get
            {
                return _pieczatkaJSURL;
            }
        }

        #endregion

        /// <summary>
        /// Cache variants pass zCache true. The cache check compares only the loaded flag and firm
        /// ID, not the date, so a cache call for a different dt returns data loaded for an earlier
        /// date.
        /// </summary>
        public void LadujDanePieczatkiFirmyZCache()
        {
            LadujDanePieczatkiFirmyZCache(DataNaWydrukach);
        }

        public void LadujDanePieczatkiFirmyZCache(System.DateTime dt)
        {
            LadujDanePieczatkiFirmy(dt, true);
        }

        /// <summary>
        /// Always queries both tables for the current printout date.
        /// </summary>
        public void LadujDanePieczatkiFirmy()
        {
            LadujDanePieczatkiFirmy(DataNaWydrukach);
        }

        /// <summary>
        /// Fills both stamp field sets for date dt, one block per table. With zCache false both
        /// queries run. With zCache true a block runs only if its table has never been loaded or
        /// the logged-in firm changed since.
        /// </summary>
        public void LadujDanePieczatkiFirmy(System.DateTime dt, bool zCache = false)
        {
            // Without a logged-in firm there is no connection, so the method returns and leaves
            // every stamp field unchanged.
            if (_optimaAccess == null || _optimaAccess.LoginInfo == null || _optimaAccess.LoginInfo.Firm == null)
                return;
            
            // 1 is the ADO adCmdText option, telling Execute that the command is plain SQL text.
            int adCmdText = 1;
            object RecordAffected;
            Recordset pieczatki;

            // Switching to another firm invalidates the cache, because the stored firm ID no
            // longer matches.
            if (!zCache || !_pieczatkaZaladowana || _pieczatkaFirmaID != _optimaAccess.LoginInfo.Firm.ID)
            {
                // The date is formatted by ToSql for the current database type and inlined into
                // the query; BETWEEN includes both ends, so a stamp valid from DataOd to DataDo
                // matches on either boundary day.
                pieczatki = _optimaAccess.LoginInfo.Firm.Connection.Execute(string.Format("SELECT * FROM cdn.Pieczatki WHERE {0} BETWEEN PC_DataOd AND PC_DataDo", dt.ToSql(_optimaAccess.DatabaseType)), out RecordAffected, adCmdText);
                if (pieczatki.RecordCount > 0)
                {
                    // Only the first returned row is read; if several stamp periods cover the
                    // date, the others are ignored.
                    pieczatki.MoveFirst();
                    _pieczatkaID = pieczatki_zetRetrieveInteger(pieczatki, "PC_PCID");
                    _pieczatkaDataOd = pieczatki_zetRetrieveDate(pieczatki, "PC_DataOd");
                    _pieczatkaDataDo = pieczatki_zetRetrieveDate(pieczatki, "PC_DataDo");

                    _pieczatkaNazwa1 = pieczatki_zetRetrieveString(pieczatki, "PC_Nazwa1");
                    _pieczatkaNazwa2 = pieczatki_zetRetrieveString(pieczatki, "PC_Nazwa2");
                    _pieczatkaNazwa3 = pieczatki_zetRetrieveString(pieczatki, "PC_Nazwa3");
                    _pieczatkaNipKraj = pieczatki_zetRetrieveString(pieczatki, "PC_NipKraj");
                    _pieczatkaNipE = pieczatki_zetRetrieveString(pieczatki, "PC_NipE");
                    _pieczatkaRegon = pieczatki_zetRetrieveString(pieczatki, "PC_Regon");
                    _pieczatkaKraj = pieczatki_zetRetrieveString(pieczatki, "PC_Kraj");
                    _pieczatkaKrajISO = pieczatki_zetRetrieveString(pieczatki, "PC_KrajISO");
                    _pieczatkaWojewodztwo = pieczatki_zetRetrieveString(pieczatki, "PC_Wojewodztwo");
                    _pieczatkaPowiat = pieczatki_zetRetrieveString(pieczatki, "PC_Powiat");
                    _pieczatkaGmina = pieczatki_zetRetrieveString(pieczatki, "PC_Gmina");
                    _pieczatkaKodGminy = pieczatki_zetRetrieveString(pieczatki, "PC_KodGminy");
                    _pieczatkaMiasto = pieczatki_zetRetrieveString(pieczatki, "PC_Miasto");
                    _pieczatkaUlica = pieczatki_zetRetrieveString(pieczatki, "PC_Ulica");
                    _pieczatkaNrDomu = pieczatki_zetRetrieveString(pieczatki, "PC_NrDomu");
                    _pieczatkaNrLokalu = pieczatki_zetRetrieveString(pieczatki, "PC_NrLokalu");
                    _pieczatkaKodP = pieczatki_zetRetrieveString(pieczatki, "PC_KodP");
                    _pieczatkaPoczta = pieczatki_zetRetrieveString(pieczatki, "PC_Poczta");
                    _pieczatkaTelefon = pieczatki_zetRetrieveString(pieczatki, "PC_Telefon");
                    _pieczatkaEmail = pieczatki_zetRetrieveString(pieczatki, "PC_Email");
                    _pieczatkaURL = pieczatki_zetRetrieveString(pieczatki, "PC_URL");
                    _pieczatkaOpis = pieczatki_zetRetrieveString(pieczatki, "PC_Opis");

                    _pieczatkaKRS_Sad = pieczatki_zetRetrieveString(pieczatki, "PC_KRS_Sad");
                    _pieczatkaKRS_Numer = pieczatki_zetRetrieveString(pieczatki, "PC_KRS_Numer");
                    _pieczatkaKRS_KapitalZak = pieczatki_zetRetrieveString(pieczatki, "PC_KRS_KapitalZak");
                    _pieczatkaKRS_KapitalWpl = pieczatki_zetRetrieveString(pieczatki, "PC_KRS_KapitalWpl");
                    _pieczatkaILNGLNWlasny = pieczatki_zetRetrieveString(pieczatki, "PC_ILNGLNWlasny");
                    _pieczatkaILNGLNCentrali = pieczatki_zetRetrieveString(pieczatki, "PC_ILNGLNCentrali");
                    _pieczatkaPUESC = pieczatki_zetRetrieveString(pieczatki, "PC_PUESC");
                    
                }
                else
                {
                    // Only the ID is reset here, so callers should check PieczatkaID before
                    // trusting the other stamp properties.
                    _pieczatkaID = 0;
                }
                // Marked loaded even when no row matched, so a cache call for the same firm will
                // not query again.
                _pieczatkaZaladowana = true;
                _pieczatkaFirmaID = _optimaAccess.LoginInfo.Firm.ID;
            }

            
            // Same steps as above for the JS table, with its own loaded flag and firm ID.
            if (!zCache || !_pieczatkaJSZaladowana || _pieczatkaJSFirmaID != _optimaAccess.LoginInfo.Firm.ID)
            {
                pieczatki = _optimaAccess.LoginInfo.Firm.Connection.Execute(string.Format("SELECT * FROM cdn.PieczatkiJS WHERE {0} BETWEEN PCJS_DataOd AND PCJS_DataDo", dt.ToSql(_optimaAccess.DatabaseType)), out RecordAffected, adCmdText);
                if (pieczatki.RecordCount > 0)
                {
                    pieczatki.MoveFirst();
                    // JS columns use the PCJS_ prefix, and this set has no description, KRS,
                    // ILN/GLN or PUESC values.
                    _pieczatkaJSID = pieczatki_zetRetrieveInteger(pieczatki, "PCJS_PCJSID");
                    _pieczatkaJSDataOd = pieczatki_zetRetrieveDate(pieczatki, "PCJS_DataOd");
                    _pieczatkaJSDataDo = pieczatki_zetRetrieveDate(pieczatki, "PCJS_DataDo");

                    _pieczatkaJSNazwa1 = pieczatki_zetRetrieveString(pieczatki, "PCJS_Nazwa1");
                    _pieczatkaJSNazwa2 = pieczatki_zetRetrieveString(pieczatki, "PCJS_Nazwa2");
                    _pieczatkaJSNazwa3 = pieczatki_zetRetrieveString(pieczatki, "PCJS_Nazwa3");
                    _pieczatkaJSNipKraj = pieczatki_zetRetrieveString(pieczatki, "PCJS_NipKraj");
                    _pieczatkaJSNipE = pieczatki_zetRetrieveString(pieczatki, "PCJS_NipE");
                    _pieczatkaJSRegon = pieczatki_zetRetrieveString(pieczatki, "PCJS_Regon");
                    _pieczatkaJSKraj = pieczatki_zetRetrieveString(pieczatki, "PCJS_Kraj");
                    _pieczatkaJSKrajISO = pieczatki_zetRetrieveString(pieczatki, "PCJS_KrajISO");
                    _pieczatkaJSWojewodztwo = pieczatki_zetRetrieveString(pieczatki, "PCJS_Wojewodztwo");
                    _pieczatkaJSPowiat = pieczatki_zetRetrieveString(pieczatki, "PCJS_Powiat");
                    _pieczatkaJSGmina = pieczatki_zetRetrieveString(pieczatki, "PCJS_Gmina");
                    _pieczatkaJSKodGminy = pieczatki_zetRetrieveString(pieczatki, "PCJS_KodGminy");
                    _pieczatkaJSMiasto = pieczatki_zetRetrieveString(pieczatki, "PCJS_Miasto");
                    _pieczatkaJSUlica = pieczatki_zetRetrieveString(pieczatki, "PCJS_Ulica");
                    _pieczatkaJSNrDomu = pieczatki_zetRetrieveString(pieczatki, "PCJS_NrDomu");
                    _pieczatkaJSNrLokalu = pieczatki_zetRetrieveString(pieczatki, "PCJS_NrLokalu");
                    _pieczatkaJSKodP = pieczatki_zetRetrieveString(pieczatki, "PCJS_KodP");
                    _pieczatkaJSPoczta = pieczatki_zetRetrieveString(pieczatki, "PCJS_Poczta");
                    _pieczatkaJSTelefon = pieczatki_zetRetrieveString(pieczatki, "PCJS_Telefon");
                    _pieczatkaJSEmail = pieczatki_zetRetrieveString(pieczatki, "PCJS_Email");
                    _pieczatkaJSURL = pieczatki_zetRetrieveString(pieczatki, "PCJS_URL");
                }
                else
                {
                    _pieczatkaJSID = 0;
                }
                _pieczatkaJSZaladowana = true;
                _pieczatkaJSFirmaID = _optimaAccess.LoginInfo.Firm.ID;
            }
        }

        /// <summary>
        /// Queries the database on each read, using the current DataNaWydrukach and no cached
        /// state; the stamp fields are neither read nor changed.
        /// </summary>
        public bool CzyJestPieczatkaJSNaDateWydrukow
        {
            get
            {
                int adCmdText = 1;
                object RecordAffected;
                Recordset rs;
			
                // The query returns one row whose result column is 1 when any JS stamp covers the
                // printout date and 0 otherwise.
                rs = _optimaAccess.LoginInfo.Firm.Connection.Execute(string.Format("IF EXISTS(SELECT * FROM cdn.PieczatkiJS WHERE {0} BETWEEN PCJS_DataOd AND PCJS_DataDo) SELECT result = 1 ELSE SELECT result = 0", DataNaWydrukach.ToSql(_optimaAccess.DatabaseType)), out RecordAffected, adCmdText);
                bool result = false;
                // An empty recordset is treated as no JS stamp.
                if(rs.RecordCount > 0)
                {
                    rs.MoveFirst();
                    result = pieczatki_zetRetrieveInteger(rs, "result") == 1;
                }
                return result;
            }
        }

        /// <summary>
        /// The three readers share one rule: a missing field, or a value that is null, DBNull or an
        /// empty string, yields a default (0, DateTime.MinValue or string.Empty). Otherwise the
        /// value goes through Convert, so a PC_Regon of DBNull becomes "" rather than an exception.
        /// </summary>
        private int pieczatki_zetRetrieveInteger(Recordset rs, string fieldName)
        {
            if(rs.Fields[fieldName] == null || rs.Fields[fieldName].Value.IsNullOrDBNullOrStringEmpty())
                return 0;
            // Convert.ToInt32 throws on non-numeric text, which propagates out of the calling
            // load.
            return Convert.ToInt32(rs.Fields[fieldName].Value);
        }

        private System.DateTime pieczatki_zetRetrieveDate(Recordset rs, string fieldName)
        {
            if(rs.Fields[fieldName] == null || rs.Fields[fieldName].Value.IsNullOrDBNullOrStringEmpty())
                return System.DateTime.MinValue;
            return Convert.ToDateTime(rs.Fields[fieldName].Value);
        }
        private string pieczatki_zetRetrieveString(Recordset rs, string fieldName)
        {
            if(rs.Fields[fieldName] == null || rs.Fields[fieldName].Value.IsNullOrDBNullOrStringEmpty())
                return string.Empty;
            return Convert.ToString(rs.Fields[fieldName].Value);
        }


        /// <summary>
        /// Plain stored value with no side effects; this class itself never reads it.
        /// </summary>
        public int LogowanieZintegrowaneNT
        {
            get
            {
                return _logowanieZintegrowaneNT;
            }
            set
            {
                _logowanieZintegrowaneNT = value;
            } 
            
        }

        /// <summary>
        /// Writing through the interface only changes the flag: it neither touches AppToday nor
        /// raises TodayChanged. The new mode takes effect on the next LogicToday read, and the next
        /// LogicToday assignment uses it when choosing what to pass to SetTodayIfliteringDate.
        /// </summary>
        bool ICurrentDateManager.CurrentDateIsSystemDate
        {
            get
            {
                return CurrentDateIsSystemDate;
            }
            set
            {
                _currentDateIsSystemDate = value;
            }
        }

        /// <summary>
        /// Read-only on the class itself; the mode can be changed only through ICurrentDateManager.
        /// </summary>
        public bool CurrentDateIsSystemDate
        {
            get
            {
                return _currentDateIsSystemDate;
            }
        }
    }
}
