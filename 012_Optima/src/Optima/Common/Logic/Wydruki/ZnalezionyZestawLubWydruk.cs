/*
 * Holds one search result from the printout tree, which is either a set or a printout inside a
 * set. The values are read-only and fixed when the constructor runs, and the procedure and context
 * names are looked up once through AnalizyWydrukiService.
 */
using Optima.Common.Logic.Services;

namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Jeden wynik wyszukiwania w drzewie wydruków: zestaw (WydrukID 0) albo wydruk w zestawie,
    /// wraz z miejscem podłączenia. Nazwy procedury i kontekstu ustalane są przy tworzeniu,
    /// jak w ZnalezionaAnaliza.
    /// </summary>
    public class ZnalezionyZestawLubWydruk
    {
        public ZnalezionyZestawLubWydruk(int procID, int kontID, int zestawLp, bool zestawStandardowy, int zestawID, string zestawNazwa,
            int wydrukLp, bool wydrukStandardowy, int wydrukID, string wydrukNazwa)
        {
            // Each result creates its own service on the shared OptimaContext.Instance, and both
            // name lookups below run during construction, so building many results makes as many
            // services and lookups.
            AnalizyWydrukiService usluga = new AnalizyWydrukiService(OptimaContext.Instance);

            ProcID = procID;
            ProcNazwa = usluga.PobierzNazweProcedury(procID);
            KontID = kontID;
            KontNazwa = usluga.PobierzNazweKontekstu(procID, kontID);
            ZestawLp = zestawLp;
            ZestawStandardowy = zestawStandardowy;
            ZestawID = zestawID;
            // Null names become empty strings, so ZestawNazwa and WydrukNazwa are never null.
            // ProcNazwa and KontNazwa keep whatever the service returns.
            ZestawNazwa = zestawNazwa ?? string.Empty;
            WydrukLp = wydrukLp;
            WydrukStandardowy = wydrukStandardowy;
            WydrukID = wydrukID;
            WydrukNazwa = wydrukNazwa ?? string.Empty;
        }

        /// <summary>
        /// Every property has a private setter and is assigned only in the constructor.
        /// </summary>
        public int ProcID { get; private set; }
        public string ProcNazwa { get; private set; }
        public int KontID { get; private set; }
        public string KontNazwa { get; private set; }
        public int ZestawLp { get; private set; }
        public bool ZestawStandardowy { get; private set; }
        public int ZestawID { get; private set; }
        public string ZestawNazwa { get; private set; }
        public int WydrukLp { get; private set; }
        public bool WydrukStandardowy { get; private set; }
        public int WydrukID { get; private set; }
        public string WydrukNazwa { get; private set; }
    }
}
