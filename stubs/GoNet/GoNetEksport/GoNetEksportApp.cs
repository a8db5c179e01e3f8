// Stands in for the GoNet export framework (GoNetEksport.GoNetEksportApp). Execute reads the
// configuration file GoNetEksport.xml from the working directory, opens the GoNet database it
// names, creates the connector, and works through the export queue (table Eksport): every entry
// for this app's IdSystemOut with Status 1 goes to the app's hooks, and the status they return
// (2 exported, 3 failed) is written back with its detail text.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using GoNetCommon;
using GoNetCommon.DB;
using GoNetCommon.Entities;

namespace GoNetEksport
{
    public abstract class GoNetEksportApp
    {
        public const string ConfigFileName = "GoNetEksport.xml";
        public const int StatusDoEksportu = 1;
        public const int StatusWyeksportowano = 2;
        public const int StatusBlad = 3;

        public Log L { get; protected set; }
        public Ekspkonf Ekspkonf { get; protected set; }
        public Konfimport Konfimport { get; protected set; }
        public GoNetDB DB { get; protected set; }
        public FKConnector FK { get; protected set; }

        public abstract string SystemOut { get; }
        public abstract int IdSystemOut { get; }

        public abstract void OnLogEkspkonf();
        protected abstract FKConnector OnGetFKConnector();

        public abstract bool SprawdzKontrahenta(Kontrahent k, out string err);
        public abstract bool IstniejeKontrahent(Kontrahent k, out int id, out string kod);
        public abstract int EksportujKontrahenta(int id, string kod, out string ekspdetailstatusinfo, out int exxid, out string exxkod);
        public abstract bool SprawdzTowar(Towar t, out string err);
        public abstract bool IstniejeTowar(Towar t, out int id, out string kod);
        public abstract int EksportujTowar(int id, string kod, out string ekspdetailstatusinfo, out int exxid, out string exxkod);
        public abstract bool SprawdzZamowienie(Zamhead z, out string err);
        public abstract bool IstniejeZamowienie(Zamhead z, out int id, out string kod);
        public abstract int EksportujZamowienie(int id, string kod, out string ekspdetailstatusinfo, out int exxid, out string exxkod);
        public abstract bool SprawdzFakture(Fakhead f, out string err);
        public abstract bool IstniejeFaktura(Fakhead f, out int id);
        public abstract int PobierzFakture(int id, string kod, out string ekspdetailstatusinfo);

        private delegate bool Sprawdz<T>(T obj, out string err);
        private delegate bool Istnieje<T>(T obj, out int id, out string kod);
        private delegate int Eksportuj(int id, string kod, out string info, out int exxid, out string exxkod);

        public void Execute()
        {
            string configPath = Path.GetFullPath(ConfigFileName);
            try
            {
                DB = new GoNetDB(LoadConfig(configPath));
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is FormatException || ex is InvalidDataException)
            {
                Console.Error.WriteLine($"Nie można wczytać konfiguracji {configPath} lub bazy GoNet: {ex.Message}");
                Environment.ExitCode = 1;
                return;
            }

            L.Info($"Eksport GoNet -> {SystemOut}, konfiguracja: {configPath}");
            OnLogEkspkonf();
            FK = OnGetFKConnector();

            var kolejka = DB.Tabela("Eksport");
            foreach (var column in new[] { "Typ", "Idobiektu", "Kod", "Idsystemout", "Status", "Statusinfo", "Exxid", "Exxkod" })
                if (!kolejka.Columns.Contains(column))
                    kolejka.Columns.Add(column);

            int wyeksportowano = 0, bledy = 0;
            foreach (var row in kolejka.Rows.Cast<DataRow>()
                .Where(r => Liczba(r["Idsystemout"]) == IdSystemOut && Liczba(r["Status"]) == StatusDoEksportu))
            {
                string typ = (row["Typ"] as string ?? "").Trim().ToUpperInvariant();
                int id = Liczba(row["Idobiektu"]);
                string kod = row["Kod"] as string ?? "";
                L.Info($"{typ} '{kod}' (id {id}):");

                int status;
                string info;
                int exxid = -1;
                string exxkod = "";
                try
                {
                    switch (typ)
                    {
                        case "KONTRAHENT":
                            status = Wykonaj(DB.GetDbEntity<Kontrahent>(id), id, kod, SprawdzKontrahenta, IstniejeKontrahent, EksportujKontrahenta, out info, out exxid, out exxkod);
                            break;
                        case "TOWAR":
                            status = Wykonaj(DB.GetDbEntity<Towar>(id), id, kod, SprawdzTowar, IstniejeTowar, EksportujTowar, out info, out exxid, out exxkod);
                            break;
                        case "ZAMOWIENIE":
                            status = Wykonaj(DB.GetDbEntity<Zamhead>(id), id, kod, SprawdzZamowienie, IstniejeZamowienie, EksportujZamowienie, out info, out exxid, out exxkod);
                            break;
                        case "FAKTURA":
                            status = PobierzFakture(id, kod, out info);
                            break;
                        default:
                            status = StatusBlad;
                            info = $"nieznany typ obiektu: {typ}";
                            break;
                    }
                }
                catch (Exception ex)
                {
                    status = StatusBlad;
                    info = ex.Message;
                }

                row["Status"] = status.ToString(CultureInfo.InvariantCulture);
                row["Statusinfo"] = info ?? "";
                row["Exxid"] = exxid.ToString(CultureInfo.InvariantCulture);
                row["Exxkod"] = exxkod ?? "";
                if (status == StatusWyeksportowano)
                {
                    wyeksportowano++;
                    L.Info(" - wyeksportowano" + (string.IsNullOrEmpty(info) ? "" : ": " + info));
                }
                else
                {
                    bledy++;
                    L.Error($"nie wyeksportowano (status {status})" + (string.IsNullOrEmpty(info) ? "" : ": " + info));
                }
            }

            DB.Zapisz();
            L.Info($"Koniec eksportu: wyeksportowano {wyeksportowano}, błędy {bledy}");
        }

        // Validation first; an object that already exists outside counts as exported with the
        // outside id and code; otherwise the export hook decides.
        private int Wykonaj<T>(T obj, int id, string kod, Sprawdz<T> sprawdz, Istnieje<T> istnieje, Eksportuj eksportuj,
            out string info, out int exxid, out string exxkod)
        {
            exxid = -1;
            exxkod = "";
            if (!sprawdz(obj, out info))
                return StatusBlad;
            if (istnieje(obj, out exxid, out exxkod))
            {
                info = $"obiekt istnieje w systemie {SystemOut}";
                return StatusWyeksportowano;
            }
            return eksportuj(id, kod, out info, out exxid, out exxkod);
        }

        private string LoadConfig(string configPath)
        {
            var root = XDocument.Load(configPath).Root;
            string dir = Path.GetDirectoryName(configPath);
            string Attr(XElement e, string name) => (string)e?.Attribute(name) ?? "";

            var baza = root.Element("Baza");
            if (string.IsNullOrWhiteSpace(Attr(baza, "Plik")))
                throw new InvalidDataException("brak elementu Baza z atrybutem Plik");
            var log = root.Element("Log");
            string logFile = Attr(log, "Plik");
            L = new Log(logFile == "" ? null : Path.Combine(dir, logFile),
                string.Equals(Attr(log, "Debug"), "true", StringComparison.OrdinalIgnoreCase));

            var ki = root.Element("Konfimport");
            string typ = Attr(ki, "Typprogramu");
            Konfimport = new Konfimport
            {
                Serwer = Attr(ki, "Serwer"),
                Sciezka = Attr(ki, "Sciezka"),
                Typprogramu = typ == "" ? 0 : int.Parse(typ, CultureInfo.InvariantCulture),
                Wersjazrodla = Attr(ki, "Wersjazrodla"),
            };

            var ek = root.Element("Ekspkonf");
            Ekspkonf = new Ekspkonf { Serwer = Attr(ek, "Serwer"), Sciezka = Attr(ek, "Sciezka"), Login = Attr(ek, "Login") };
            if (ek != null)
                foreach (var p in ek.Elements("Param"))
                    Ekspkonf.Parametry[Attr(p, "Nazwa")] = Attr(p, "Wartosc");

            return Path.Combine(dir, Attr(baza, "Plik"));
        }

        private static int Liczba(object value) =>
            int.TryParse(value as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) ? n : 0;
    }
}
