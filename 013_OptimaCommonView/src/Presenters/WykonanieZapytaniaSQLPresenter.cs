/*
 * Runs an SQL statement typed by the user and returns its result as a table. When LoginData.CIV is
 * set, the statement first passes two gates: it is compared with every forbidden phrase read from
 * a log database, and then its text is inserted into a log table. If either gate fails, the user
 * sees an error and null is returned without executing anything. The log database's name comes
 * from application settings, with a default when none is set.
 */
namespace Optima.Common.View.Presenters
{
    using Optima.Common.Helpers;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Security.Principal;
    using Optima.Common.Enums;
    using Optima.Common.Logic;
    using Optima.Common.Messages;
    using Optima.Common.View.Properties;

    /// <summary>
    /// Prezenter
    /// </summary>
    public class WykonanieZapytaniaSQLPresenter : Presenter<IWykonanieZapytaniaSQLView>
    {
        /// <summary>
        /// Holds the table from the last WykonajZapytanie call; the same object is also returned.
        /// </summary>
        public object result;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="view">Widok</param>
        public WykonanieZapytaniaSQLPresenter(IWykonanieZapytaniaSQLView view)
            : base(view)
        {
        }

        /// <summary>
        /// Metoda wykonuje komendę SQL
        /// </summary>
        /// <param name="_ZapytanieSQL">Ciąg znaków z komendą SQL do wykonania</param>
        /// <param name="configDB">Wartość logiczna określająca na którym serwerze ma być wykonane zapytanie</param>
        /// <returns>Wynik zapytania SQL</returns>
        public object WykonajZapytanie(string _ZapytanieSQL, bool configDB)
        {
            // Without the CIV flag the statement runs straight away, with no phrase check and no
            // log entry.
            if (OptimaContext.Instance.LoginData.CIV)
            {
                if (!Sprawdz_Czy_Nie_Ma_Zakazanej_Frazy(_ZapytanieSQL))
                    return null;

                // Logging runs only after the phrase check has passed, so rejected statements are
                // never written to the log.
                if (!WpisZapytaniaDoLoga(_ZapytanieSQL, configDB))
                    return null;
            }
            // configDB chooses where the statement runs; the same flag chooses the server and
            // database names recorded in the log entry.
            this.result = Context.Data.SqlUtils.GetSqlDataTable(_ZapytanieSQL, configDB);
            // Records the execution in the operation register after the statement has run, passing
            // the same configDB flag.
            Context.Data.SqlUtils.RejestrOperacjiDodaj(configDB, OptimaOperationType.Uzytkownika, "Wykonywanie zapytań SQL", 4009, 0, "", false);
            return this.result;
        }

        /// <summary>
        /// Returns false at the first forbidden phrase found in the statement, or when the phrase
        /// list cannot be read; an error message is shown in both cases. An empty phrase list lets
        /// every statement pass.
        /// </summary>
        private bool Sprawdz_Czy_Nie_Ma_Zakazanej_Frazy(string _ZapytanieSQL)
        {
            string nazwa_bazy = GetNazwaBazyDanychLoga();
            // Pobieranie listy zakazanych fraz
            var pobiorFrazy = "SELECT USFP_Phrase FROM " + nazwa_bazy + "[DBO].[UsrSqlForbPhr]";

            //Próba pobrania listy zabronionych fraz z bazy 
            try
            {
                // Reads the phrase list with the flag true, the same flag used for the log insert.
                List<object> _Fraza = Context.Data.SqlUtils.GetSqlList(pobiorFrazy, true);

                //Rozpatrzenie wszystkich zabronionych fraz 
                for (int I = 0; I <= _Fraza.Count - 1; I++)
                {
                    string _Zakazana_Fraza = Convert.ToString(_Fraza[I]);

                    // A false result from the helper means the phrase was found in the statement.
                    if (Sprawdz_Czy_Jest_We_Frazie(_ZapytanieSQL, _Zakazana_Fraza) == false)
                    {
                        string _Showmsg = _Zakazana_Fraza;

                        // Strips the wildcards only for display: "%DROP%" is shown as "DROP",
                        // while "%%" is shown unchanged because its length is not above 2.
                        if (_Showmsg.Length > 2 && _Showmsg.Sub(0, 1) == "%" && _Showmsg.Sub(_Showmsg.Length - 1, 1) == "%")
                            _Showmsg = _Showmsg.Sub(1, _Showmsg.Length - 2);
                        Context.MessageShower.ShowMessage(MessageType.Error, string.Format(Optima.Common.View.Properties.WykonywanieZapytanSQL_Resources.Wykonywane_zapytanie_zawiera_niedozwoloną_frazę_Zapytanie_nie_zostanie_wykonane, _Showmsg));

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Context.MessageShower.ShowMessage(MessageType.Error, string.Format(Optima.Common.View.Properties.WykonywanieZapytanSQL_Resources.Zapytanie_nie_zostanie_wykonane_NiedozwoloneFrazy, ex.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Normalises both strings, then lets the database compare them with LIKE, so % and _ in a
        /// phrase act as wildcards and the server's collation decides whether case matters. It
        /// returns true when the phrase is absent.
        /// </summary>
        [Localizable(false)]
        private Boolean Sprawdz_Czy_Jest_We_Frazie(string _ZapytanieSQL, string _Fraza)
        {
            // Usunięcie wszystkich znaków nowej linii oraz zdublowanych spacji z ciągu znaków reprezentującego wykonywane zapytanie
            string _Obrobione_Zapytanie = _ZapytanieSQL.Replace("\r\n", " ").Replace("'", "''").Trim();
            // Repeats until no double spaces are left, so "a    b" becomes "a b"; only "\r\n"
            // pairs are turned into spaces.
            while (_Obrobione_Zapytanie.Contains("  "))
                _Obrobione_Zapytanie = _Obrobione_Zapytanie.Replace("  ", " ");

            // Usunięcie wszystkich znaków nowej linii oraz zdublowanych spacji z ciągu znaków reprezentującego niedozwoloną frazę
            string _Obrobiona_Fraza = _Fraza.Replace("\r\n", " ").Replace("'", "''").Trim();
            while (_Obrobiona_Fraza.Contains("  "))
                _Obrobiona_Fraza = _Obrobiona_Fraza.Replace("  ", " ");
            string _Sprawdzenie_Frazy = @"SELECT CASE WHEN '{0}' LIKE '%{1}%' THEN 1 ELSE 0 END";

            // Fills the template with the statement and the phrase; the phrase sits between %
            // wildcards, so it matches anywhere in the statement.
            _Sprawdzenie_Frazy = string.Format(_Sprawdzenie_Frazy, _Obrobione_Zapytanie.Replace("\r\n", "").Replace("'", "''"), _Obrobiona_Fraza.Replace("\r\n", "").Replace("'", "''"));
            int _Wynik_Porownania = Context.Data.SqlUtils.GetSqlInt(_Sprawdzenie_Frazy, true);
            // The CASE expression returns 0 when LIKE did not match, so true means the phrase was
            // not found.
            return (_Wynik_Porownania == 0);
        }

        /// <summary>
        /// Inserts one log row: the server and database (configuration or company, chosen by
        /// Konfiguracyjna), the statement text, the current time formatted for the server type, the
        /// operator's acronym and the Windows account name. It returns false and shows an error if
        /// the insert fails.
        /// </summary>
        private bool WpisZapytaniaDoLoga(string _ZapytanieSQL, bool Konfiguracyjna)
        {
            string nazwa_bazy = GetNazwaBazyDanychLoga();

            // Wstawienie zapytania do logu
            var _Zapis_Zapytania = "INSERT INTO " + nazwa_bazy + "[DBO].[UsrSqlLog] (USL_OptSvr, USL_OptDB, USL_Query, "
                 + "USL_Date, USL_OptOpe, USL_NTUser) VALUES('" + (Konfiguracyjna == true ? Context.LoginData.ServerName : Context.LoginData.Login.Firm.Server).Replace("'", "''") + "', '" + (Konfiguracyjna == true ? Context.LoginData.ConfigDatabaseName : Context.LoginData.Login.Firm.Database).Replace("'", "''") + "', '" + _ZapytanieSQL.Replace("'", "''")
                 + "', " + DateTime.Now.ToSqlWithTime(DataContext.ServerType) + ", '"
                 + Context.LoginData.Login.OperatorParam.Akronim.Replace("'", "''") + "', '" + WindowsIdentity.GetCurrent().Name.Replace("'", "''") + "')";
            try
            {
                Context.Data.SqlUtils.ExecuteSqlQuery(_Zapis_Zapytania, true);
            }
            catch (Exception ex)
            {
                Context.MessageShower.ShowMessage(MessageType.Error, string.Format(Optima.Common.View.Properties.WykonywanieZapytanSQL_Resources.Zapisanie_treści_wykonywanego_zapytania_nie_powiodło_się, ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Pomocnicza funkcja zwracająca nazwę bazy danych logu zapytań
        /// </summary>
        /// <returns></returns>
        [Localizable(false)]
        private string GetNazwaBazyDanychLoga()
        {
            // nazwa serwera
            string serwerLogu = ConfigurationManager.AppSettings.Get("UsrSqlLog_Svr");
            // The server setting is optional; when it is present, it is wrapped in brackets unless
            // it already starts with "[".
            if (!string.IsNullOrEmpty(serwerLogu) && serwerLogu.Sub(0, 1) != "[")
                serwerLogu = "[" + serwerLogu + "]";
            // nazwa bazy
            string bazaLogu = ConfigurationManager.AppSettings.Get("UsrSqlLog_DB");
            // A missing or empty database setting falls back to the built-in default name.
            if (String.IsNullOrEmpty(bazaLogu))
                bazaLogu = "[OptimaUserSqlLogDataBase]";
            if (!string.IsNullOrEmpty(bazaLogu) && bazaLogu.Sub(0, 1) != "[")
                bazaLogu = "[" + bazaLogu + "]";
            // For example, server "SRV" and database "Log" give "[SRV].[Log].", and with no server
            // the result is "[Log].". Callers then append "[DBO].[table]".
            return (!string.IsNullOrEmpty(serwerLogu) ? serwerLogu + "." : string.Empty) + bazaLogu + ".";
        }
    }
}
