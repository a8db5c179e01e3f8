namespace Optima.Common.DataAccess.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.DataAccess.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        
        public static string Allegro {
            get {
                return ResourceManager.GetString("Allegro", resourceCulture);
            }
        }

        
        public static string Amazon {
            get {
                return ResourceManager.GetString("Amazon", resourceCulture);
            }
        }
        
        public static string anulowane {
            get {
                return ResourceManager.GetString("anulowane", resourceCulture);
            }
        }
        
        public static string API {
            get {
                return ResourceManager.GetString("API", resourceCulture);
            }
        }
        
        public static string BaseLinker {
            get {
                return ResourceManager.GetString("BaseLinker", resourceCulture);
            }
        }
        
        public static string błąd_przetwarzania {
            get {
                return ResourceManager.GetString("błąd_przetwarzania", resourceCulture);
            }
        }
        
        public static string BladPolaczenia {
            get {
                return ResourceManager.GetString("BladPolaczenia", resourceCulture);
            }
        }
        
        public static string Brak {
            get {
                return ResourceManager.GetString("Brak", resourceCulture);
            }
        }
        
        public static string Bufor {
            get {
                return ResourceManager.GetString("Bufor", resourceCulture);
            }
        }

        
        public static string Ceneo {
            get {
                return ResourceManager.GetString("Ceneo", resourceCulture);
            }
        }
        
        public static string Check24 {
            get {
                return ResourceManager.GetString("Check24", resourceCulture);
            }
        }
        
        public static string Dalnerix_eSklep_RWD {
            get {
                return ResourceManager.GetString("Dalnerix_eSklep_RWD", resourceCulture);
            }
        }

        public static string Dalnerix_eSklep_wersja_mobilna {
            get {
                return ResourceManager.GetString("Dalnerix_eSklep_wersja_mobilna", resourceCulture);
            }
        }
        
        public static string Dalnerix_eSklepeSale {
            get {
                return ResourceManager.GetString("Dalnerix_eSklepeSale", resourceCulture);
            }
        }
        
        public static string CompanyTables {
            get {
                return ResourceManager.GetString("CompanyTables", resourceCulture);
            }
        }
        
        public static string ConfigTables {
            get {
                return ResourceManager.GetString("ConfigTables", resourceCulture);
            }
        }
        
        public static string CzestotliwoscOdpisuBrak {
            get {
                return ResourceManager.GetString("CzestotliwoscOdpisuBrak", resourceCulture);
            }
        }

        public static string CzestotliwoscOdpisuInna {
            get {
                return ResourceManager.GetString("CzestotliwoscOdpisuInna", resourceCulture);
            }
        }

        public static string CzestotliwoscOdpisuJednorazowy {
            get {
                return ResourceManager.GetString("CzestotliwoscOdpisuJednorazowy", resourceCulture);
            }
        }

        public static string CzestotliwoscOdpisuKwartalny {
            get {
                return ResourceManager.GetString("CzestotliwoscOdpisuKwartalny", resourceCulture);
            }
        }

        public static string CzestotliwoscOdpisuMiesieczny {
            get {
                return ResourceManager.GetString("CzestotliwoscOdpisuMiesieczny", resourceCulture);
            }
        }
        
        public static string CzestotliwoscOdpisuRoczny {
            get {
                return ResourceManager.GetString("CzestotliwoscOdpisuRoczny", resourceCulture);
            }
        }
        
        public static string CzestotliwoscOdpisuSezonowa {
            get {
                return ResourceManager.GetString("CzestotliwoscOdpisuSezonowa", resourceCulture);
            }
        }
        
        public static string DEKSODListaDataProvider_ProcessRow_Korekta {
            get {
                return ResourceManager.GetString("DEKSODListaDataProvider_ProcessRow_Korekta", resourceCulture);
            }
        }
        
        public static string DEKSODListaDataProvider_ProcessRow_Zwykla {
            get {
                return ResourceManager.GetString("DEKSODListaDataProvider_ProcessRow_Zwykla", resourceCulture);
            }
        }
        
        public static string domyślna {
            get {
                return ResourceManager.GetString("domyślna", resourceCulture);
            }
        }

        public static string eBay {
            get {
                return ResourceManager.GetString("eBay", resourceCulture);
            }
        }
        
        public static string esklepinne {
            get {
                return ResourceManager.GetString("esklepinne", resourceCulture);
            }
        }
        
        public static string ewidencjaDodatkowa {
            get {
                return ResourceManager.GetString("ewidencjaDodatkowa", resourceCulture);
            }
        }
        
        public static string ewidencjaVAT {
            get {
                return ResourceManager.GetString("ewidencjaVAT", resourceCulture);
            }
        }
        
        public static string Facebook {
            get {
                return ResourceManager.GetString("Facebook", resourceCulture);
            }
        }

        public static string Jpk_NaZadanie {
            get {
                return ResourceManager.GetString("Jpk_NaZadanie", resourceCulture);
            }
        }
        
        public static string Jpk_Obowiazkowy {
            get {
                return ResourceManager.GetString("Jpk_Obowiazkowy", resourceCulture);
            }
        }
        
        public static string jpk_v7_zawartosc_d {
            get {
                return ResourceManager.GetString("jpk_v7_zawartosc_d", resourceCulture);
            }
        }
        
        public static string jpk_v7_zawartosc_e {
            get {
                return ResourceManager.GetString("jpk_v7_zawartosc_e", resourceCulture);
            }
        }

        public static string jpk_v7_zawartosc_ed {
            get {
                return ResourceManager.GetString("jpk_v7_zawartosc_ed", resourceCulture);
            }
        }
        
        public static string kompletne {
            get {
                return ResourceManager.GetString("kompletne", resourceCulture);
            }
        }
        
        public static string Korekta {
            get {
                return ResourceManager.GetString("Korekta", resourceCulture);
            }
        }
        
        public static string Krajowa {
            get {
                return ResourceManager.GetString("Krajowa", resourceCulture);
            }
        }
        
        public static string KSeF_Awaria {
            get {
                return ResourceManager.GetString("KSeF_Awaria", resourceCulture);
            }
        }
        
        public static string KSeF_AwariaCalkowita {
            get {
                return ResourceManager.GetString("KSeF_AwariaCalkowita", resourceCulture);
            }
        }
        
        public static string KSeF_AwariaKSeF {
            get {
                return ResourceManager.GetString("KSeF_AwariaKSeF", resourceCulture);
            }
        }
        
        public static string KSeF_lista_kwalifikacja_archiwum {
            get {
                return ResourceManager.GetString("KSeF_lista_kwalifikacja_archiwum", resourceCulture);
            }
        }
        
        public static string KSeF_lista_kwalifikacja_ewidencja_dodatkowa {
            get {
                return ResourceManager.GetString("KSeF_lista_kwalifikacja_ewidencja_dodatkowa", resourceCulture);
            }
        }
        
        public static string KSeF_lista_kwalifikacja_fs {
            get {
                return ResourceManager.GetString("KSeF_lista_kwalifikacja_fs", resourceCulture);
            }
        }
        
        public static string KSeF_lista_kwalifikacja_fz {
            get {
                return ResourceManager.GetString("KSeF_lista_kwalifikacja_fz", resourceCulture);
            }
        }
        
        public static string KSeF_lista_kwalifikacja_nieokreslono {
            get {
                return ResourceManager.GetString("KSeF_lista_kwalifikacja_nieokreslono", resourceCulture);
            }
        }
        
        public static string KSeF_lista_kwalifikacja_odrzucony {
            get {
                return ResourceManager.GetString("KSeF_lista_kwalifikacja_odrzucony", resourceCulture);
            }
        }

        public static string KSeF_lista_kwalifikacja_vat {
            get {
                return ResourceManager.GetString("KSeF_lista_kwalifikacja_vat", resourceCulture);
            }
        }
        
        public static string KSeF_lista_status_ewidencja_dodatkowa {
            get {
                return ResourceManager.GetString("KSeF_lista_status_ewidencja_dodatkowa", resourceCulture);
            }
        }
        
        public static string KSeF_lista_status_fs {
            get {
                return ResourceManager.GetString("KSeF_lista_status_fs", resourceCulture);
            }
        }
        
        public static string KSeF_lista_status_fz {
            get {
                return ResourceManager.GetString("KSeF_lista_status_fz", resourceCulture);
            }
        }
        
        public static string KSeF_lista_status_nieokreslono {
            get {
                return ResourceManager.GetString("KSeF_lista_status_nieokreslono", resourceCulture);
            }
        }
        
        public static string KSeF_lista_status_odrzucony {
            get {
                return ResourceManager.GetString("KSeF_lista_status_odrzucony", resourceCulture);
            }
        }

        public static string KSeF_lista_status_vat {
            get {
                return ResourceManager.GetString("KSeF_lista_status_vat", resourceCulture);
            }
        }

        public static string KSeF_NieDotyczy {
            get {
                return ResourceManager.GetString("KSeF_NieDotyczy", resourceCulture);
            }
        }
        
        public static string KSeF_Niewyslano {
            get {
                return ResourceManager.GetString("KSeF_Niewyslano", resourceCulture);
            }
        }
        
        public static string KSeF_Odrzucono {
            get {
                return ResourceManager.GetString("KSeF_Odrzucono", resourceCulture);
            }
        }
        
        public static string KSeF_Offline {
            get {
                return ResourceManager.GetString("KSeF_Offline", resourceCulture);
            }
        }
        
        public static string KSeF_Offline24 {
            get {
                return ResourceManager.GetString("KSeF_Offline24", resourceCulture);
            }
        }
        
        public static string KSeF_PozaSystemem {
            get {
                return ResourceManager.GetString("KSeF_PozaSystemem", resourceCulture);
            }
        }
        
        public static string KSeF_Wyslano {
            get {
                return ResourceManager.GetString("KSeF_Wyslano", resourceCulture);
            }
        }
        
        public static string KSeF_WyslanoUPO {
            get {
                return ResourceManager.GetString("KSeF_WyslanoUPO", resourceCulture);
            }
        }
        
        public static string Kwartal {
            get {
                return ResourceManager.GetString("Kwartal", resourceCulture);
            }
        }
        
        public static string Nie_dotyczy {
            get {
                return ResourceManager.GetString("Nie_dotyczy", resourceCulture);
            }
        }
        
        public static string niewysłane {
            get {
                return ResourceManager.GetString("niewysłane", resourceCulture);
            }
        }
        
        public static string Obliczona {
            get {
                return ResourceManager.GetString("Obliczona", resourceCulture);
            }
        }

        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string Pelnomocnictwo_utworzone {
            get {
                return ResourceManager.GetString("Pelnomocnictwo_utworzone", resourceCulture);
            }
        }
        
        public static string Pelnomocnictwo_zamkniete {
            get {
                return ResourceManager.GetString("Pelnomocnictwo_zamkniete", resourceCulture);
            }
        }
        
        public static string pobierz_potwierdzenie_z_PUESC {
            get {
                return ResourceManager.GetString("pobierz_potwierdzenie_z_PUESC", resourceCulture);
            }
        }
        
        public static string Polaczono {
            get {
                return ResourceManager.GetString("Polaczono", resourceCulture);
            }
        }
        
        public static string przeterminowane {
            get {
                return ResourceManager.GetString("przeterminowane", resourceCulture);
            }
        }
        
        public static string RozmiarTabel_KolumnaSystemowa {
            get {
                return ResourceManager.GetString("RozmiarTabel_KolumnaSystemowa", resourceCulture);
            }
        }

        public static string RozmiarTabel_KolumnaUzytkownika {
            get {
                return ResourceManager.GetString("RozmiarTabel_KolumnaUzytkownika", resourceCulture);
            }
        }
        
        public static string Roznica {
            get {
                return ResourceManager.GetString("Roznica", resourceCulture);
            }
        }
        
        public static string SenditPrzesylki_Anulowane {
            get {
                return ResourceManager.GetString("SenditPrzesylki_Anulowane", resourceCulture);
            }
        }
        
        public static string SenditPrzesylki_InpostNadaniePaczkomat {
            get {
                return ResourceManager.GetString("SenditPrzesylki_InpostNadaniePaczkomat", resourceCulture);
            }
        }
        
        public static string SenditPrzesylki_InpostNadaniePOP {
            get {
                return ResourceManager.GetString("SenditPrzesylki_InpostNadaniePOP", resourceCulture);
            }
        }
        
        public static string SenditPrzesylki_InpostNadanieZlecenieOdbioru {
            get {
                return ResourceManager.GetString("SenditPrzesylki_InpostNadanieZlecenieOdbioru", resourceCulture);
            }
        }
        
        public static string SenditPrzesylki_Niewyslane {
            get {
                return ResourceManager.GetString("SenditPrzesylki_Niewyslane", resourceCulture);
            }
        }
        
        public static string SenditPrzesylki_Wyslane {
            get {
                return ResourceManager.GetString("SenditPrzesylki_Wyslane", resourceCulture);
            }
        }
        
        public static string StanAnkietyCRM_do_wypełnienia {
            get {
                return ResourceManager.GetString("StanAnkietyCRM_do_wypełnienia", resourceCulture);
            }
        }
        
        public static string StanAnkietyCRM_odrzucona {
            get {
                return ResourceManager.GetString("StanAnkietyCRM_odrzucona", resourceCulture);
            }
        }
        
        public static string StanAnkietyCRM_wypełniona {
            get {
                return ResourceManager.GetString("StanAnkietyCRM_wypełniona", resourceCulture);
            }
        }
        
        public static string StanAnkietyCRM_zatwierdzona {
            get {
                return ResourceManager.GetString("StanAnkietyCRM_zatwierdzona", resourceCulture);
            }
        }
        
        public static string Synchronizacja_z_Dalnerix_ERP_XL {
            get {
                return ResourceManager.GetString("Synchronizacja_z_Dalnerix_ERP_XL", resourceCulture);
            }
        }
        
        public static string Synchronizacja_z_e_Handel {
            get {
                return ResourceManager.GetString("Synchronizacja_z_e-Handel", resourceCulture);
            }
        }
        
        public static string Synchronizacja_z_Optima_Detal_Mobile_Sprzedaż {
            get {
                return ResourceManager.GetString("Synchronizacja_z_Optima_Detal_Mobile_Sprzedaż", resourceCulture);
            }
        }

        public static string System_ERP {
            get {
                return ResourceManager.GetString("System_ERP", resourceCulture);
            }
        }
        
        public static string wszystkopl {
            get {
                return ResourceManager.GetString("wszystkopl", resourceCulture);
            }
        }
        
        public static string WymagaPrzeliczenia {
            get {
                return ResourceManager.GetString("WymagaPrzeliczenia", resourceCulture);
            }
        }
        
        public static string wyślij_aktualizację_do_PUESC {
            get {
                return ResourceManager.GetString("wyślij_aktualizację_do_PUESC", resourceCulture);
            }
        }
        
        public static string WywolanieWindykacji_Automatyczne {
            get {
                return ResourceManager.GetString("WywolanieWindykacji_Automatyczne", resourceCulture);
            }
        }
        
        public static string WywolanieWindykacji_Ręczne {
            get {
                return ResourceManager.GetString("WywolanieWindykacji_Ręczne", resourceCulture);
            }
        }
        
        public static string XlsDataProvider_CheckBadFileFormatException {
            get {
                return ResourceManager.GetString("XlsDataProvider_CheckBadFileFormatException", resourceCulture);
            }
        }
        
        public static string YesNoString_No {
            get {
                return ResourceManager.GetString("YesNoString_No", resourceCulture);
            }
        }
        
        public static string YesNoString_No_UPPER {
            get {
                return ResourceManager.GetString("YesNoString_No_UPPER", resourceCulture);
            }
        }
        
        public static string YesNoString_Yes {
            get {
                return ResourceManager.GetString("YesNoString_Yes", resourceCulture);
            }
        }
        
        public static string Polecenie {
            get {
                return ResourceManager.GetString("Polecenie", resourceCulture);
            }
        }

        public static string ZaakceptowanePolecenieWyjazdu {
            get {
                return ResourceManager.GetString("ZaakceptowanePolecenieWyjazdu", resourceCulture);
            }
        }
        
        public static string ZaakceptowaneWydatki {
            get {
                return ResourceManager.GetString("ZaakceptowaneWydatki", resourceCulture);
            }
        }
        
        public static string Zagraniczna {
            get {
                return ResourceManager.GetString("Zagraniczna", resourceCulture);
            }
        }
        
        public static string Zamknięta {
            get {
                return ResourceManager.GetString("Zamknięta", resourceCulture);
            }
        }
        
        public static string zamknięte {
            get {
                return ResourceManager.GetString("zamknięte", resourceCulture);
            }
        }

        public static string zarejestrowane {
            get {
                return ResourceManager.GetString("zarejestrowane", resourceCulture);
            }
        }
        
        public static string Zatwierdzona {
            get {
                return ResourceManager.GetString("Zatwierdzona", resourceCulture);
            }
        }

        public static string zgłoszone_ręcznie {
            get {
                return ResourceManager.GetString("zgłoszone_ręcznie", resourceCulture);
            }
        }
    }
}
