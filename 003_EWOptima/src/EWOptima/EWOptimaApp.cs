/*
 * Connects the GoNet export framework to Optima, but only invoice download does real work.
 * PobierzFakture checks the export parameters, loads the invoice from the database and validates
 * it against the FK system. It then passes the invoice to the connector. The contractor, goods and
 * order methods find nothing and refuse export with status 3. OnGetFKConnector builds the
 * connector from this app's configuration and logger, and the Optima property reads it back from
 * FK.
 */
using System;
using GoNetCommon;
using GoNetCommon.DB;
using GoNetCommon.Entities;
using GoNetEksport;
using OptimaConnectorLib;

namespace EWOptima
{
    public class EWOptimaApp : GoNetEksportApp
    {
        /// <summary>
        /// Works only when FK holds an OptimaConnector; any other type makes this cast throw
        /// InvalidCastException.
        /// </summary>
        public OptimaConnector Optima => (OptimaConnector)FK;

        public override string SystemOut => "Optima";


        public override int IdSystemOut => 2;


        /// <summary>
        /// Konfimport supplies the ODBC alias, and Ekspkonf supplies the program path, database
        /// name and login. The two export parameters are logged at debug level and show as empty
        /// text when unset.
        /// </summary>
        public override void OnLogEkspkonf()
        {
            L?.Info($" - alias ODBC bazy danych {SystemOut}: {Konfimport.Serwer} {Konfimport.Sciezka}");
            L?.Info($" - ścieżka do {SystemOut}: {Ekspkonf.Sciezka}");
            L?.Info($" - nazwa bazy: {Ekspkonf.Serwer}");
            L?.Info($" - login do aplikacji: {Ekspkonf.Login}");
            L?.Debug(" - Eksport dokumentów:");
            L?.Debug("  - katalog: " + Ekspkonf.GetParam("EKSPORT_KATALOG", ""));
            L?.Debug("  - id wydruku: " + Ekspkonf.GetParam("EKSPORT_IDWYDRUK", ""));
            L?.Info("");
        }
        protected override FKConnector OnGetFKConnector()
        {
            // The connector gets this app's Ekspkonf, Konfimport and logger, so it reads the same
            // settings and writes to the same log.
            OptimaConnector conn = new();

            conn.Ekspkonf = Ekspkonf;
            conn.Konfimport = Konfimport;
            conn.L = L;

            return conn;
        }



        /// <summary>
        /// Rejects only null; any non-null contractor passes.
        /// </summary>
        public override bool SprawdzKontrahenta(Kontrahent k, out string err)
        {
            err = "";

            if (k == null)
            {
                err = "nieokreślony kontrahent!";
                return false;
            }

            return true;
        }


        /// <summary>
        /// Always reports the contractor as absent, with id -1 and an empty code.
        /// </summary>
        public override bool IstniejeKontrahent(Kontrahent k, out int id, out string kod)
        {
            id = -1;
            kod = "";

            return false;
        }


        /// <summary>
        /// Every call returns 3 with placeholder outputs, whatever id and code are given.
        /// </summary>
        public override int EksportujKontrahenta(int id, string kod, out string ekspdetailstatusinfo, out int exxid, out string exxkod)
        {
            ekspdetailstatusinfo = "";
            exxid = -1;
            exxkod = "";

            return 3; // eksport nie jest możliwy
        }



        public override bool SprawdzTowar(Towar t, out string err)
        {
            err = "";

            if (t == null)
            {
                err = "nieokreślony towar!";
                return false;
            }

            return false;
        }


        public override bool IstniejeTowar(Towar t, out int id, out string kod)
        {
            id = -1;
            kod = "";

            return false;
        }


        public override int EksportujTowar(int id, string kod, out string ekspdetailstatusinfo, out int exxid, out string exxkod)
        {
            ekspdetailstatusinfo = "";
            exxid = -1;
            exxkod = "";

            return 3; // eksport nie jest możliwy
        }



        /// <summary>
        /// Always fails, and the error text stays empty.
        /// </summary>
        public override bool SprawdzZamowienie(Zamhead z, out string err)
        {
            err = "";

            return false;
        }


        public override bool IstniejeZamowienie(Zamhead z, out int id, out string kod)
        {
            id = -1;
            kod = "";

            return false;
        }


        public override int EksportujZamowienie(int id, string kod, out string ekspdetailstatusinfo, out int exxid, out string exxkod)
        {
            exxkod = "";
            exxid = -1;
            ekspdetailstatusinfo = "";

            return 3; // eksport nie jest możliwy
        }


        /// <summary>
        /// The checks run in this order and the first failure returns false with its message. The
        /// invoice must be of type 2, have no positive Idkorygowanej and no positive Idrodzaj, and
        /// exist in FK under the same id.
        /// </summary>
        public override bool SprawdzFakture(Fakhead f, out string err)
        {
            err = "";

            if (f == null)
            {
                err = "nieokreślona faktura!";
                return false;
            }

            if (f.Idtypu != 2)
            {
                err = "pobieranie możliwe jest tylko dla faktur sprzedażowych!";
                return false;
            }

            if (f.Idkorygowanej > 0)
            {
                err = "pobieranie możliwe jest tylko dla faktur (nie dla korekt)!";
                return false;
            }

            if (f.Idrodzaj > 0)
            {
                err = "pobieranie możliwe jest tylko dla zwykłych faktur (nie dla zaliczkowych i proform)!";
                return false;
            }

            // sprawdzenie, czy faktura ma takie samo id w FK
            if (IstniejeFaktura(f, out int exxid)) // sprawdzenie istnienia id
            {
                // For example, if IdOut gives 15 but FK returns 17 for the same number, the
                // invoice is rejected.
                if (f.IdOut(Konfimport.Typprogramu, Konfimport.Wersjazrodla) != exxid)
                {
                    err = "id faktury w GoNet różni się od id faktury w systemie zewnętrznym!";
                    return false;
                }
            }
            else
            {
                err = $"nie znaleziono dokumentu {f.Numer_str} w systemie FK!";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Looks the invoice up by its number text only, and any id above zero counts as found.
        /// </summary>
        public override bool IstniejeFaktura(Fakhead f, out int id)
        {
            id = Optima.GetIdFaktury(f.Numer_str);

            return id > 0;
        }


        /// <summary>
        /// Export parameters are checked before any database read, so a bad configuration fails
        /// early. Through the ref argument the connector can read and replace the status text,
        /// which is empty after a passed validation.
        /// </summary>
        public override int PobierzFakture(int id, string kod, out string ekspdetailstatusinfo)
        {
            // sprawdzanie parametrów eksportu
            if (!SprawdzParametryEksportu(out ekspdetailstatusinfo))
                return 3;

            L?.Debug($"  - walidacja '{kod}' ...");

            // pobieranie danych faktury
            Fakhead f = DB.GetDbEntity<Fakhead>(id);

            // sprawdzanie faktury
            if (!SprawdzFakture(f, out ekspdetailstatusinfo))
                return 3;


            // pobieranie faktury
            L?.Debug($"  - pobieranie  '{kod}' ...");

            if (Optima.PobierzFakture(f, ref ekspdetailstatusinfo)) // pobieranie faktury
                return 2; // eksportowano faktura

            return 3; // nie udało się wyeksportować faktury
        }


        // sprawdzenie parametrów związanych z eksportem dokumentów
        public bool SprawdzParametryEksportu(out string err)
        {
            err = "";

            string katalog = Ekspkonf.GetParam("EKSPORT_KATALOG", "");

            if (String.IsNullOrWhiteSpace(katalog))
            {
                err = "nieokreślony parametr: EKSPORT_KATALOG";
                return false;
            }

            // Path.Exists also returns true for an existing file, so a file name passes this
            // check.
            if (!System.IO.Path.Exists(katalog))
            {
                err = $"katalog \"{katalog}\" nie istnieje";
                return false;
            }

            if (String.IsNullOrWhiteSpace(Ekspkonf.GetParam("EKSPORT_IDWYDRUK", "")))
            {
                err = "nieokreślony parametr: EKSPORT_IDWYDRUK";
                return false;
            }

            return true;
        }
    }
}
