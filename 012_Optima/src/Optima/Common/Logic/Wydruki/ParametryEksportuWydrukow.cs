/*
 * Three parameter holders for exporting and importing the printout tree. The first two receive
 * node, file and kind through their constructors; the third is filled only through its properties.
 * None of them checks or acts on the values, so every rule lies with the code that reads them.
 */
namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Parametry eksportu/importu węzła drzewa wydruków (zestawu, wydruku, procedury...) do pliku XML.
    /// </summary>
    public class ParametryEksportuImportuWydrukow
    {
        public ParametryEksportuImportuWydrukow(object wezel, string plik, RodzajeWydrukow rodzajeWydrukow)
        {
            // Wezel is an object, so any node type is accepted. The flags below are left at false
            // by the constructor.
            Wezel = wezel;
            Plik = plik;
            RodzajeWydrukow = rodzajeWydrukow;
        }

        public object Wezel { get; set; }
        public string Plik { get; set; }
        public RodzajeWydrukow RodzajeWydrukow { get; set; }
        public bool Standardowe { get; set; }
        public bool Uzytkownika { get; set; }
        public bool Niepodlaczone { get; set; }
        public bool TylkoUstUzyWydrStd { get; set; }
        public bool TylkoPodwezly { get; set; }
    }

    /// <summary>
    /// Parametry eksportu mapy węzła drzewa wydruków do pliku.
    /// </summary>
    public class ParametryEksportuMapyWezlaWydrukow
    {
        /// <summary>
        /// This constructor takes a single RodzajWydruku and sets both source flags itself, unlike
        /// the first class.
        /// </summary>
        public ParametryEksportuMapyWezlaWydrukow(object wezel, RodzajWydruku rodzajWydruku, bool standardowe, bool uzytkownika, string plik)
        {
            Wezel = wezel;
            RodzajWydruku = rodzajWydruku;
            Standardowe = standardowe;
            Uzytkownika = uzytkownika;
            Plik = plik;
        }

        public object Wezel { get; set; }
        public RodzajWydruku RodzajWydruku { get; set; }
        public bool Standardowe { get; set; }
        public bool Uzytkownika { get; set; }
        public string Plik { get; set; }
    }

    /// <summary>
    /// Parametry eksportu/importu definicji wydruków według pliku mapy.
    /// </summary>
    public class ParametryEksportuImportuDefinicjiWydrukowWgMapy
    {
        /// <summary>
        /// Without a constructor, all flags start false and the paths and folders start null until
        /// set.
        /// </summary>
        public bool Standardowe { get; set; }
        public bool Uzytkownika { get; set; }
        public string PlikMapy { get; set; }
        public string KatalogEksportu { get; set; }
        public string KatalogImportu { get; set; }
        public bool Kompresuj { get; set; }
        public bool Deompresuj { get; set; }
        public bool WydrukiCrystal { get; set; }
        public bool WydrukiGenRap { get; set; }
        public bool WydrukiXML { get; set; }
        public bool WydrukisPrint { get; set; }
        public bool WydrukiDeklaracje { get; set; }
        public bool KierunekEksport { get; set; }
    }
}
