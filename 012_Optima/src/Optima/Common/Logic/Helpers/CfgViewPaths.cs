using Optima.Common.Helpers;
using Optima.Common.Logic.ViewResources;

namespace Optima.Common.Logic.Helpers
{
    /// <summary>
    /// Klasa do tworzenia głównych drzew konfiguracji.
    /// </summary>
    public static class CfgViewPaths
    {
        /// <summary>
        /// Główne drzewko dla firmy
        /// </summary>
        public static string Firma { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentów
        /// </summary>
        public static string Firma_DefinicjeDokumentow { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentow - handel
        /// </summary>
        public static string Firma_DefinicjeDokumentow_Handel { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentow - magazyn
        /// </summary>
        public static string Firma_DefinicjeDokumentow_Magazyn { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentow - ksiegowość
        /// </summary>
        public static string Firma_DefinicjeDokumentow_Ksiegowosc { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentow - środki trwałe
        /// </summary>
        public static string Firma_DefinicjeDokumentow_SrodkiTrwale { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentow - płace
        /// </summary>
        public static string Firma_DefinicjeDokumentow_Place { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentow - wspólne
        /// </summary>
        public static string Firma_DefinicjeDokumentow_Wspolne { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentow - CRM
        /// </summary>
        public static string Firma_DefinicjeDokumentow_CRM { get; set; }
        
        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentow - Serwis
        /// </summary>
        public static string Firma_DefinicjeDokumentow_Serwis { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - definicja dokumentow - Kasa/Bank
        /// </summary>
        public static string Firma_DefinicjeDokumentow_KasaBank { get; set; }

        /// <summary>
        /// Główne drzewko dla firmy - ogólne.
        /// </summary>
        public static string Firma_Ogolne { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - handel.
        /// </summary>
        public static string Firma_Handel { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - magazyn.
        /// </summary>
        public static string Firma_Magazyn { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - detal.
        /// </summary>        
        public static string Firma_Detal { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - urządzenia mobilne.
        /// </summary>        
        public static string Firma_UrzadzeniaMobilne { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - eHandel.
        /// </summary>
        public static string Firma_eHandel { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - Serwis.
        /// </summary>
        public static string Firma_Serwis { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - ObiegDokumentów.
        /// </summary>
        public static string Firma_OBD { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - CRM.
        /// </summary>
        public static string Firma_CRM { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - OCR.
        /// </summary>
        public static string Firma_OCR { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - Przesyłki.
        /// </summary>
        public static string Firma_Przesylki { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - Płace.
        /// </summary>
        public static string Firma_Place { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - Dane podatkowe.
        /// </summary>
        public static string Firma_DaneFirmy { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - Księgowość.
        /// </summary>
        public static string Firma_Ksiegowosc { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - Biuro rachunkowe.
        /// </summary>
        public static string Firma_BiuroRachunkowe { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - Kasa/Bank.
        /// </summary>
        public static string Firma_KasaBank { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy - Środki trwałe.
        /// </summary>
        public static string Firma_SrodkiTrwale { get; set; }
        /// <summary>
        /// Główne drzewko dla firmy -  SMS.
        /// </summary>
        public static string Firma_SMS { get; set; }

        /// <summary>
        /// Główne drzewko dla programu
        /// </summary>
        public static string Program { get; set; }

        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_Ogolne { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>        
        public static string Program_Detal { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>        
        public static string Program_Handel { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_Ksiegowosc { get; set; }
        /// <summary>
        /// Główne drzewko dla programu - Płace.
        /// </summary>
        public static string Program_Place { get; set; }
        /// <summary>
        /// Główne drzewko dla programu - Definicje dokumentów.
        /// </summary>
        public static string Program_DefinicjeDokumentow { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_OBD { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_CRM { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_OCR { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_Uzytkowe { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_Informacje { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_PulpitMenadzera { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_BiuroRachunkowe { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_AutomatSynchronizacji { get; set; }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_Ogolne_DoZrobienia_Szablony(string separator = "->", bool addConfigMenuCaption = true)
        {
            // Unlike the properties, this caption chain is assembled on every call from the
            // current resources. It does not use CombinePaths or the root prefix. It joins
            // Program_Ogolne with the CRM template caption Program_CRM_ListaZadan_Szablony. With
            // the defaults and captions K, P, O and S, the result is "K->P->O->S". With
            // addConfigMenuCaption set to false, it is "P->O->S".
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Program + separator + ConfigTreeResources.Program_Ogolne
                 + separator + ConfigTreeResources.Program_CRM_ListaZadan_Szablony;
        }
        /// <summary>
        /// Główne drzewko dla programu.
        /// </summary>
        public static string Program_InternetowaWymianaDokumentow { get; set; }

        /// <summary>
        /// Główne drzewko dla programu - Definicje dokumentów - CRM.
        /// </summary>
        public static string Program_DefinicjeDokumentow_CRM { get; set; }
        
        /// <summary>
        /// Główne drzewko dla programu - Definicje dokumentów - Obieg dokumentów
        /// </summary>
        public static string Program_DefinicjeDokumentow_ObiegDokumentow { get; set; }

        /// <summary>
        /// Główne drzewko dla programu - Kasa/Bank.
        /// </summary>
        public static string Program_KasaBank { get; set; }
        /// <summary>
        /// Główne drzewko dla programu - Środki trwałe.
        /// </summary>
        public static string Program_SrodkiTrwale { get; set; }
        /// <summary>
        /// Główne drzewko dla programu - SMS.
        /// </summary>
        public static string Program_SMS { get; set; }

        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko { get; set; }

        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_Ogolne { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_Handel { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_OCR { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_Uzytkowe { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_PracaRozproszona { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_BiuroRachunkowe { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_KasaIBank { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_Place { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_SerwisOperacjiAutomatycznych { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska.
        /// </summary>
        public static string Stanowisko_CRM { get; set; }
        /// <summary>
        /// Główne drzewko dla stanowiska IWD.
        /// </summary>
        public static string Stanowisko_IWD { get; set; }

        static CfgViewPaths()
        {            
            // Builds every path once, before any property is read. The properties have public
            // setters and are not recalculated automatically, so a value assigned from outside
            // stays until Reset runs again.
            Reset();
        }

        /// <summary>
        /// Rebuilds every path from the current ConfigTreeResources captions. Call it after the
        /// interface language changes; otherwise the stored paths keep the captions that were
        /// current at the last rebuild. The caption methods below read the resources on every call,
        /// so they need no Reset.
        /// </summary>
        public static void Reset()
        {
            // In a verbatim interpolated string, "\\" is two literal backslash characters, not an
            // escaped one. If the caption were "Firma", the root would be the six characters
            // \\Firma. Every Firma_* path starts with this root.
            Firma
                = $@"\\{ConfigTreeResources.Firma}";

            // Order matters here and in each group. A child path is combined from the value its
            // parent property holds at that moment. Moving a child line above its parent would
            // make it use the parent's value from the previous rebuild. On the first run from the
            // static constructor, that value is null.
            Firma_DefinicjeDokumentow
                = Firma.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow);

            // The Firma_DefinicjeDokumentow_* entries are nested one level deeper. They are
            // combined onto Firma_DefinicjeDokumentow, so they depend on the line above having
            // already run.
            Firma_DefinicjeDokumentow_Handel
                = Firma_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow_Handel);

            Firma_DefinicjeDokumentow_Magazyn
                = Firma_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow_Magazyn);


            Firma_DefinicjeDokumentow_Ksiegowosc
                = Firma_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow_Ksiegowosc);


            Firma_DefinicjeDokumentow_Place
                = Firma_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow_Place);


            Firma_DefinicjeDokumentow_SrodkiTrwale
                = Firma_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow_SrodkiTrwale);

            Firma_DefinicjeDokumentow_Wspolne
                = Firma_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow_Wspolne);

            Firma_DefinicjeDokumentow_CRM
                = Firma_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow_CRM);

            Firma_DefinicjeDokumentow_Serwis
                = Firma_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow_Serwis);

            Firma_DefinicjeDokumentow_KasaBank
                = Firma_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Firma_DefinicjeDokumentow_KasaBank);

            Firma_Ogolne
                = Firma.CombinePaths(ConfigTreeResources.Firma_Ogolne);
            Firma_Handel
                = Firma.CombinePaths(ConfigTreeResources.Firma_Handel);
            Firma_Magazyn
                = Firma.CombinePaths(ConfigTreeResources.Firma_Magazyn);
            Firma_Detal
                = Firma.CombinePaths(ConfigTreeResources.Firma_Detal);
            Firma_UrzadzeniaMobilne
                = Firma.CombinePaths(ConfigTreeResources.Firma_UrzadzeniaMobilne);
            // This entry takes its caption from Firma_Ogolne_EHandel but combines it directly onto
            // the Firma root, not onto Firma_Ogolne.
            Firma_eHandel
               = Firma.CombinePaths(ConfigTreeResources.Firma_Ogolne_EHandel);
            Firma_Serwis
                = Firma.CombinePaths(ConfigTreeResources.Firma_Serwis);
            Firma_OBD
                = Firma.CombinePaths(ConfigTreeResources.Firma_ObiegDokumentow);
            Firma_CRM
                = Firma.CombinePaths(ConfigTreeResources.Firma_CRM);
            Firma_OCR
                = Firma.CombinePaths(ConfigTreeResources.Firma_OCR);
            Firma_Przesylki
                = Firma.CombinePaths(ConfigTreeResources.Firma_Przesylki);
            Firma_Place
                = Firma.CombinePaths(ConfigTreeResources.Firma_Place);
            Firma_DaneFirmy
                = Firma.CombinePaths(ConfigTreeResources.Firma_DaneFirmy);
            Firma_Ksiegowosc
                = Firma.CombinePaths(ConfigTreeResources.Firma_Ksiegowosc);
            Firma_BiuroRachunkowe
                = Firma.CombinePaths(ConfigTreeResources.Firma_BiuroRachunkowe);
            Firma_KasaBank
                = Firma.CombinePaths(ConfigTreeResources.Firma_KasaBank);
            Firma_SrodkiTrwale
                = Firma.CombinePaths(ConfigTreeResources.Firma_SrodkiTrwale);
            // The caption comes from Firma_CRM_SMS, but the path is combined onto the Firma root,
            // not onto Firma_CRM.
            Firma_SMS
                = Firma.CombinePaths(ConfigTreeResources.Firma_CRM_SMS);


            // Built the same way as the Firma root: two literal backslashes followed by the
            // caption.
            Program
                = $@"\\{ConfigTreeResources.Program}";

            Program_Ogolne
                = Program.CombinePaths(ConfigTreeResources.Program_Ogolne);
            Program_Detal
                = Program.CombinePaths(ConfigTreeResources.Program_Detal);
            Program_Handel
                = Program.CombinePaths(ConfigTreeResources.Program_Handel);
            Program_Ksiegowosc
                = Program.CombinePaths(ConfigTreeResources.Program_Ksiegowosc);
            Program_Place
                = Program.CombinePaths(ConfigTreeResources.Program_Place);
            Program_DefinicjeDokumentow
                = Program.CombinePaths(ConfigTreeResources.Program_DefinicjeDokumentow);
            Program_OBD
                = Program.CombinePaths(ConfigTreeResources.Program_ObiegDokumentow);
            Program_CRM
                = Program.CombinePaths(ConfigTreeResources.Program_CRM);
            Program_OCR
                = Program.CombinePaths(ConfigTreeResources.Program_OCR);
            Program_Uzytkowe
                = Program.CombinePaths(ConfigTreeResources.Program_Uzytkowe);
            Program_Informacje
                = Program.CombinePaths(ConfigTreeResources.Program_Informacje);
            Program_PulpitMenadzera
                = Program.CombinePaths(ConfigTreeResources.Program_PulpitMenadzera);
            Program_BiuroRachunkowe
                = Program.CombinePaths(ConfigTreeResources.Program_BiuroRachunkowe);
            Program_AutomatSynchronizacji
                = Program.CombinePaths(ConfigTreeResources.Program_AutomatSynchronizacji);
            Program_InternetowaWymianaDokumentow
                = Program.CombinePaths(ConfigTreeResources.Program_InternetowaWymianaDokumentow);

            // These two are combined onto Program_DefinicjeDokumentow, so they must stay below its
            // assignment.
            Program_DefinicjeDokumentow_CRM
                = Program_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Program_DefinicjeDokumentow_CRM);
            Program_DefinicjeDokumentow_ObiegDokumentow
                = Program_DefinicjeDokumentow.CombinePaths(ConfigTreeResources.Program_DefinicjeDokumentow_ObiegDokumentow);
            Program_KasaBank
                = Program.CombinePaths(ConfigTreeResources.Program_KasaBank);
            Program_SrodkiTrwale
                = Program.CombinePaths(ConfigTreeResources.Program_SrodkiTrwale);
            // The caption comes from Program_CRM_SMS, combined onto the Program root.
            Program_SMS
                = Program.CombinePaths(ConfigTreeResources.Program_CRM_SMS);


            // Built the same way as the Firma root: two literal backslashes followed by the
            // caption.
            Stanowisko
                = $@"\\{ConfigTreeResources.Stanowisko}";

            Stanowisko_Ogolne
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_Ogolne);
            Stanowisko_Handel
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_Handel);
            Stanowisko_OCR
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_OCR);
            Stanowisko_Uzytkowe
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_Uzytkowe);
            Stanowisko_PracaRozproszona
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_PracaRozproszona);
            Stanowisko_BiuroRachunkowe
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_BiuroRachunkowe);
            Stanowisko_KasaIBank
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_KasaIBank);
            Stanowisko_Place
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_Place);
            Stanowisko_SerwisOperacjiAutomatycznych
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_SerwisOperacjiAutomatycznych);
            Stanowisko_CRM
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_CRM);
            Stanowisko_IWD
                = Stanowisko.CombinePaths(ConfigTreeResources.Stanowisko_IWD);
        }
        
        /// <summary>
        /// Returns a readable caption chain, not a tree path. The separator goes between every pair
        /// of captions, and a leading Konfiguracja caption is added only when addConfigMenuCaption
        /// is true. With captions K, F, D and P and the defaults, the result is
        /// "K-&gt;F-&gt;D-&gt;P".
        /// </summary>
        public static string FirmaDaneFirmyPieczatka(string separator = "->", bool addConfigMenuCaption = true)
        {
            // The separator follows Konfiguracja only inside the conditional branch. This keeps
            // the result from starting with a separator when that caption is omitted.
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Firma + separator + ConfigTreeResources.Firma_DaneFirmy + separator + ConfigTreeResources.Firma_DaneFirmy_PieczatkaFirmy;
        }

        /// <summary>
        /// Gives the caption chain Konfiguracja, Firma, Firma_Ogolne, Firma_Ogolne_Parametry,
        /// joined by the separator. The first caption is optional.
        /// </summary>
        public static string FirmaOgolneParametry(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Firma + separator + ConfigTreeResources.Firma_Ogolne + separator + ConfigTreeResources.Firma_Ogolne_Parametry;
        }

        /// <summary>
        /// Gives the caption chain for the Krajowy Rejestr Długów node under Firma_Ogolne. It is
        /// built the same way as the other caption methods.
        /// </summary>
        public static string KrdOptimaKonfigPath(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Firma + separator + ConfigTreeResources.Firma_Ogolne + separator + ConfigTreeResources.Firma_Ogolne_KrajowyRejestrDlugow;

        }
        /// <summary>
        /// Gives the caption chain for the Firma_CRM_FakturyCykliczne node under Firma_CRM.
        /// </summary>
        public static string FirmaCrmFakturyCykliczne(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Firma + separator + ConfigTreeResources.Firma_CRM + separator + ConfigTreeResources.Firma_CRM_FakturyCykliczne;
        }
        /// <summary>
        /// Gives the caption chain for the Firma_CRM_AutomatWysylkiFaktur node under Firma_CRM.
        /// </summary>
        public static string FirmaCrmAutomatWysylkiFaktur(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Firma + separator + ConfigTreeResources.Firma_CRM + separator + ConfigTreeResources.Firma_CRM_AutomatWysylkiFaktur;
        }
        /// <summary>
        /// Gives the caption chain for the Firma_Ogolne_DalnerixHrm node under Firma_Ogolne.
        /// </summary>
        public static string FirmaOgolneDalnerixHrm(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Firma + separator + ConfigTreeResources.Firma_Ogolne + separator + ConfigTreeResources.Firma_Ogolne_DalnerixHrm;
        }
        /// <summary>
        /// Gives the caption chain for the Firma_CRM_WindykacjaNaleznosci node under Firma_CRM.
        /// </summary>
        public static string FirmaCrmWindykacja(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Firma + separator + ConfigTreeResources.Firma_CRM + separator + ConfigTreeResources.Firma_CRM_WindykacjaNaleznosci;
        }
       
        /// <summary>
        /// Only three levels deep. With the defaults and captions K, F and S, the result is
        /// "K-&gt;F-&gt;S". It is a readable caption, unlike the Firma_Serwis property, which holds
        /// a tree path.
        /// </summary>
        public static string FirmaSerwis(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Firma + separator + ConfigTreeResources.Firma_Serwis;
        }

        /// <summary>
        /// Gives the caption chain under the workstation branch: Stanowisko, Stanowisko_Ogolne,
        /// then the Jednolity Plik Kontrolny node.
        /// </summary>
        public static string Stanowisko_Ogolne_Jpk(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Stanowisko + separator + ConfigTreeResources.Stanowisko_Ogolne + separator + ConfigTreeResources.Stanowisko_Ogolne_JednolityPlikKontrolny;
        }
        /// <summary>
        /// The declared return type is object, but the returned value is always the concatenated
        /// string. A caller that needs a string must cast it or call ToString.
        /// </summary>
        public static object FirmaPrzesylkiPocztaPolska(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Firma + separator + ConfigTreeResources.Firma_Przesylki + separator + ConfigTreeResources.Firma_Przesylki_PocztaPolska;
        }

        /// <summary>
        /// The declared return type is object, but the value is always a string. It gives the chain
        /// Stanowisko, Stanowisko_Ogolne, Stanowisko_Ogolne_eDeklaracje, with the optional
        /// Konfiguracja caption in front.
        /// </summary>
        public static object StanowiskoOgolneeDeklaracje(string separator = "->", bool addConfigMenuCaption = true)
        {
            return ((addConfigMenuCaption) ? ConfigTreeResources.Konfiguracja + separator : "") + ConfigTreeResources.Stanowisko + separator + ConfigTreeResources.Stanowisko_Ogolne + separator + ConfigTreeResources.Stanowisko_Ogolne_eDeklaracje; 
        }
    }
}
