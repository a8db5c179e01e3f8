// Stands in for GoNet's connector to Optima (OptimaConnectorLib.OptimaConnector),
// which logs into Optima (program at Ekspkonf.Sciezka, company database Ekspkonf.Serwer, operator
// Ekspkonf.Login) and prints invoices there. Optima and its print engine are not on this machine:
// the company database is read from the file <Ekspkonf.Sciezka>/<Ekspkonf.Serwer>.xml (DataSet
// XML, table TraNag with Optima's TrN_* columns), and the printout (definition EKSPORT_IDWYDRUK) is
// written as an XML file of the invoice's TraNag row into EKSPORT_KATALOG instead of a rendered page.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GoNetCommon.Entities;
using GoNetEksport;

namespace OptimaConnectorLib
{
    public class OptimaConnector : FKConnector
    {
        private const int FakturaSprzedazy = 302;
        private DataTable traNag;

        private DataTable TraNag
        {
            get
            {
                if (traNag == null)
                {
                    var baza = new DataSet();
                    string plik = Path.Combine(Ekspkonf.Sciezka, Ekspkonf.Serwer + ".xml");
                    baza.ReadXml(plik);
                    traNag = baza.Tables.Contains("TraNag") ? baza.Tables["TraNag"] : new DataTable("TraNag");
                    L?.Debug($" - połączono z bazą Optimy {Ekspkonf.Serwer} ({plik}) jako {Ekspkonf.Login}");
                }
                return traNag;
            }
        }

        /// <summary>Id of the sales invoice with this full number in Optima; 0 when there is none.</summary>
        public int GetIdFaktury(string numer)
        {
            var row = Faktura(numer);
            return row == null ? 0 : Convert.ToInt32(row["TrN_TrNID"], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prints the invoice from Optima into EKSPORT_KATALOG; on success the status holds the
        /// file written, on failure the reason.
        /// </summary>
        public bool PobierzFakture(Fakhead f, ref string status)
        {
            var row = Faktura(f.Numer_str);
            if (row == null)
            {
                status = $"nie znaleziono faktury {f.Numer_str} w Optimie";
                return false;
            }

            string katalog = Ekspkonf.GetParam("EKSPORT_KATALOG", "");
            string nazwa = string.Concat(f.Numer_str.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '/' ? '_' : c));
            string plik = Path.Combine(katalog, nazwa + ".xml");
            var wydruk = new XElement("Wydruk",
                new XAttribute("IdWydruku", Ekspkonf.GetParam("EKSPORT_IDWYDRUK", "")),
                new XAttribute("Baza", Ekspkonf.Serwer),
                new XAttribute("Operator", Ekspkonf.Login ?? ""),
                new XElement("TraNag", row.Table.Columns.Cast<DataColumn>()
                    .Select(c => new XElement(c.ColumnName, row[c] == DBNull.Value ? "" : row[c].ToString()))));
            try
            {
                wydruk.Save(plik);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                status = $"nie udało się zapisać wydruku {plik}: {ex.Message}";
                return false;
            }

            L?.Debug($"  - zapisano wydruk '{plik}'");
            status = plik;
            return true;
        }

        private DataRow Faktura(string numer)
        {
            var table = TraNag;
            if (!table.Columns.Contains("TrN_NumerPelny") || !table.Columns.Contains("TrN_TypDokumentu"))
                return null;
            return table.Rows.Cast<DataRow>().FirstOrDefault(r =>
                r["TrN_NumerPelny"] as string == numer &&
                r["TrN_TypDokumentu"] as string == FakturaSprzedazy.ToString(CultureInfo.InvariantCulture));
        }
    }
}
