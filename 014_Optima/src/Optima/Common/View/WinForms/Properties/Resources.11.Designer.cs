namespace Optima.Common.View.WinForms.Properties {
    public partial class Resources {
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Oiboff16 {
            get {
                object obj = ResourceManager.GetObject("Oiboff16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Oiboff32 {
            get {
                object obj = ResourceManager.GetObject("Oiboff32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Oibon16 {
            get {
                object obj = ResourceManager.GetObject("Oibon16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Oibon32 {
            get {
                object obj = ResourceManager.GetObject("Oibon32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Onloff16 {
            get {
                object obj = ResourceManager.GetObject("Onloff16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Onloff18 {
            get {
                object obj = ResourceManager.GetObject("Onloff18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Onloff32 {
            get {
                object obj = ResourceManager.GetObject("Onloff32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Onlon16 {
            get {
                object obj = ResourceManager.GetObject("Onlon16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Onlon18 {
            get {
                object obj = ResourceManager.GetObject("Onlon18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Onlon32 {
            get {
                object obj = ResourceManager.GetObject("Onlon32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpBaseListForm_DetailsPanel_Caption {
            get {
                return ResourceManager.GetString("OpBaseListForm_DetailsPanel_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpBaseMainView_Zmiana_jezyka {
            get {
                return ResourceManager.GetString("OpBaseMainView_Zmiana_jezyka", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpCurrency_Balance {
            get {
                return ResourceManager.GetString("OpCurrency_Balance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpCurrency_Denominator {
            get {
                return ResourceManager.GetString("OpCurrency_Denominator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpCurrency_Numerator {
            get {
                return ResourceManager.GetString("OpCurrency_Numerator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpCurrency_Symbol {
            get {
                return ResourceManager.GetString("OpCurrency_Symbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpCurrency_Type {
            get {
                return ResourceManager.GetString("OpCurrency_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpCustomerRelatedItems_Kontakty_CRM {
            get {
                return ResourceManager.GetString("OpCustomerRelatedItems_Kontakty_CRM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpDropDownButton_ArrowButtonToolTip {
            get {
                return ResourceManager.GetString("OpDropDownButton_ArrowButtonToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Open16 {
            get {
                object obj = ResourceManager.GetObject("Open16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Open18 {
            get {
                object obj = ResourceManager.GetObject("Open18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Open32 {
            get {
                object obj = ResourceManager.GetObject("Open32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Operat16 {
            get {
                object obj = ResourceManager.GetObject("Operat16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Operat18 {
            get {
                object obj = ResourceManager.GetObject("Operat18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Operat32 {
            get {
                object obj = ResourceManager.GetObject("Operat32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opeser16 {
            get {
                object obj = ResourceManager.GetObject("Opeser16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opeser18 {
            get {
                object obj = ResourceManager.GetObject("Opeser18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opeser32 {
            get {
                object obj = ResourceManager.GetObject("Opeser32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterBuilder_AdvancedOption {
            get {
                return ResourceManager.GetString("OpFilterBuilder_AdvancedOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterBuilder_FirstColumnName {
            get {
                return ResourceManager.GetString("OpFilterBuilder_FirstColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterBuilder_SecondColumnName {
            get {
                return ResourceManager.GetString("OpFilterBuilder_SecondColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterPanel_Advanced {
            get {
                return ResourceManager.GetString("OpFilterPanel_Advanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterPanel_Clear {
            get {
                return ResourceManager.GetString("OpFilterPanel_Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterPanel_Funnel {
            get {
                return ResourceManager.GetString("OpFilterPanel_Funnel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterPanel_Pin {
            get {
                return ResourceManager.GetString("OpFilterPanel_Pin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterPanel_Prompt {
            get {
                return ResourceManager.GetString("OpFilterPanel_Prompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterPanel_String {
            get {
                return ResourceManager.GetString("OpFilterPanel_String", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterPanel_Text {
            get {
                return ResourceManager.GetString("OpFilterPanel_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpFilterPanel_Wizard {
            get {
                return ResourceManager.GetString("OpFilterPanel_Wizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpForm_Personalizacja_0_1 {
            get {
                return ResourceManager.GetString("OpForm_Personalizacja_0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpGroup_Roll {
            get {
                return ResourceManager.GetString("OpGroup_Roll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpGroup_Unroll {
            get {
                return ResourceManager.GetString("OpGroup_Unroll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpHtmlEditor_Kod_HTML_jest_niepoprawny {
            get {
                return ResourceManager.GetString("OpHtmlEditor_Kod_HTML_jest_niepoprawny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpHtmlEditor_Nieprawidlowa_skladnia_HTML {
            get {
                return ResourceManager.GetString("OpHtmlEditor_Nieprawidlowa_skladnia_HTML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opinbx16 {
            get {
                object obj = ResourceManager.GetObject("Opinbx16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opinbx18 {
            get {
                object obj = ResourceManager.GetObject("Opinbx18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opinbx32 {
            get {
                object obj = ResourceManager.GetObject("Opinbx32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap opisa_16 {
            get {
                object obj = ResourceManager.GetObject("opisa_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap opisa_32 {
            get {
                object obj = ResourceManager.GetObject("opisa_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon opisa_48 {
            get {
                object obj = ResourceManager.GetObject("opisa_48", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap opisa_481 {
            get {
                object obj = ResourceManager.GetObject("opisa_481", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opisanalit16 {
            get {
                object obj = ResourceManager.GetObject("Opisanalit16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opisanalit18 {
            get {
                object obj = ResourceManager.GetObject("Opisanalit18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opisanalit32 {
            get {
                object obj = ResourceManager.GetObject("Opisanalit32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpisProblemuView_W_tym_miejscu_prosimy_szczegolowo_opisac_zaistniala_sytuacje {
            get {
                return ResourceManager.GetString("OpisProblemuView_W_tym_miejscu_prosimy_szczegolowo_opisac_zaistniala_sytuacje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpisProblemuView_W_tym_miejscu_prosze_opisac_jakie_czynnosci {
            get {
                return ResourceManager.GetString("OpisProblemuView_W_tym_miejscu_prosze_opisac_jakie_czynnosci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpisProblemuView_ZGLOSZENIA_ZAWIERAJACE_OPISANY_SZCZEGOLOWO_SCENARIUSZ {
            get {
                return ResourceManager.GetString("OpisProblemuView_ZGLOSZENIA_ZAWIERAJACE_OPISANY_SZCZEGOLOWO_SCENARIUSZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpLookupControl_Wybor_z_listy {
            get {
                return ResourceManager.GetString("OpLookupControl_Wybor_z_listy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpMultiSourceFilePicker_Plik_o_nazwie_0_juz_znajduje_sie_w_katalogu_1 {
            get {
                return ResourceManager.GetString("OpMultiSourceFilePicker_Plik_o_nazwie_0_juz_znajduje_sie_w_katalogu 1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpOnlineWindow_Nastepna_strona {
            get {
                return ResourceManager.GetString("OpOnlineWindow_Nastepna_strona", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpOnlineWindow_Nie_udalo_sie_nawiazac_polaczenia_z_serwerem_DALNERIX {
            get {
                return ResourceManager.GetString("OpOnlineWindow_Nie_udalo_sie_nawiazac_polaczenia_z_serwerem_DALNERIX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpOnlineWindow_Podano_niepoprawny_ID_lub_PIN {
            get {
                return ResourceManager.GetString("OpOnlineWindow_Podano_niepoprawny_ID_lub_PIN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpOnlineWindow_Poprzednia_strona {
            get {
                return ResourceManager.GetString("OpOnlineWindow_Poprzednia_strona", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpOnlineWindow_Sprawdz_czy_komputer_jest_podlaczony_do_Internetu {
            get {
                return ResourceManager.GetString("OpOnlineWindow_Sprawdz_czy_komputer_jest_podlaczony_do_Internetu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpOnlineWindow_Strona_glowna {
            get {
                return ResourceManager.GetString("OpOnlineWindow_Strona_glowna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpPreDekretControl_Konto {
            get {
                return ResourceManager.GetString("OpPreDekretControl_Konto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpPreDekretControl_Kwota {
            get {
                return ResourceManager.GetString("OpPreDekretControl_Kwota", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpPreDekretControl_Nazwa {
            get {
                return ResourceManager.GetString("OpPreDekretControl_Nazwa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Opt_Tlo {
            get {
                object obj = ResourceManager.GetObject("Opt_Tlo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Optima_spolecznosc_ikona_1_16x16 {
            get {
                object obj = ResourceManager.GetObject("Optima_spolecznosc_ikona_1_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Optima_spolecznosc_ikona_1_32x32 {
            get {
                object obj = ResourceManager.GetObject("Optima_spolecznosc_ikona_1_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OptimaUpdaterLoginSQL_Nieprawidlowe_dane_autoryzacyjne {
            get {
                return ResourceManager.GetString("OptimaUpdaterLoginSQL_Nieprawidlowe_dane_autoryzacyjne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpUnsignedInfoForm_Kwota_przychodu_za_dwa_lata_wstecz {
            get {
                return ResourceManager.GetString("OpUnsignedInfoForm_Kwota_przychodu_za_dwa_lata_wstecz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpUnsignedInfoForm_Kwota_przychodu_za_rok_poprzedni {
            get {
                return ResourceManager.GetString("OpUnsignedInfoForm_Kwota_przychodu_za_rok_poprzedni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpUsunZapisKsiegowyMenuItem_Usun_zapisy_ksiegowe {
            get {
                return ResourceManager.GetString("OpUsunZapisKsiegowyMenuItem_Usun_zapisy_ksiegowe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpUsunZapisKsiegowyMenuItem_Usuwam_zapis_ksiegowy_0 {
            get {
                return ResourceManager.GetString("OpUsunZapisKsiegowyMenuItem_Usuwam_zapis_ksiegowy_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string OpUsunZapisKsiegowyMenuItem_Usuwanie_dekretow {
            get {
                return ResourceManager.GetString("OpUsunZapisKsiegowyMenuItem_Usuwanie_dekretow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap osadzony {
            get {
                object obj = ResourceManager.GetObject("osadzony", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Otwiera_okno_konfiguracji_usługi__0 {
            get {
                return ResourceManager.GetString("Otwiera_okno_konfiguracji_usługi__0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap out16 {
            get {
                object obj = ResourceManager.GetObject("out16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap out32 {
            get {
                object obj = ResourceManager.GetObject("out32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap p28_16 {
            get {
                object obj = ResourceManager.GetObject("p28_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap p28_32 {
            get {
                object obj = ResourceManager.GetObject("p28_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap p28_48 {
            get {
                object obj = ResourceManager.GetObject("p28_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P28a16 {
            get {
                object obj = ResourceManager.GetObject("P28a16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P28a18 {
            get {
                object obj = ResourceManager.GetObject("P28a18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P28a32 {
            get {
                object obj = ResourceManager.GetObject("P28a32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P28b16 {
            get {
                object obj = ResourceManager.GetObject("P28b16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P28b18 {
            get {
                object obj = ResourceManager.GetObject("P28b18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P28b32 {
            get {
                object obj = ResourceManager.GetObject("P28b32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P36 {
            get {
                object obj = ResourceManager.GetObject("P36", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon P361 {
            get {
                object obj = ResourceManager.GetObject("P361", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P3616 {
            get {
                object obj = ResourceManager.GetObject("P3616", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P3618 {
            get {
                object obj = ResourceManager.GetObject("P3618", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P3632 {
            get {
                object obj = ResourceManager.GetObject("P3632", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap p36L {
            get {
                object obj = ResourceManager.GetObject("p36L", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon p36L1 {
            get {
                object obj = ResourceManager.GetObject("p36L1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P36l16 {
            get {
                object obj = ResourceManager.GetObject("P36l16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P36l18 {
            get {
                object obj = ResourceManager.GetObject("P36l18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P36l32 {
            get {
                object obj = ResourceManager.GetObject("P36l32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap p37 {
            get {
                object obj = ResourceManager.GetObject("p37", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon p371 {
            get {
                object obj = ResourceManager.GetObject("p371", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap p3716 {
            get {
                object obj = ResourceManager.GetObject("p3716", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap p3732 {
            get {
                object obj = ResourceManager.GetObject("p3732", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P4r16 {
            get {
                object obj = ResourceManager.GetObject("P4r16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P4r18 {
            get {
                object obj = ResourceManager.GetObject("P4r18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P4r32 {
            get {
                object obj = ResourceManager.GetObject("P4r32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P8ar16 {
            get {
                object obj = ResourceManager.GetObject("P8ar16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P8ar18 {
            get {
                object obj = ResourceManager.GetObject("P8ar18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap P8ar32 {
            get {
                object obj = ResourceManager.GetObject("P8ar32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pa_N16 {
            get {
                object obj = ResourceManager.GetObject("Pa_N16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pa_N18 {
            get {
                object obj = ResourceManager.GetObject("Pa_N18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pa_N32 {
            get {
                object obj = ResourceManager.GetObject("Pa_N32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap paczka_16 {
            get {
                object obj = ResourceManager.GetObject("paczka_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap paczka_32 {
            get {
                object obj = ResourceManager.GetObject("paczka_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap paczka2_16 {
            get {
                object obj = ResourceManager.GetObject("paczka2_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap paczka2_32 {
            get {
                object obj = ResourceManager.GetObject("paczka2_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap paczka3_16 {
            get {
                object obj = ResourceManager.GetObject("paczka3_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap paczka3_32 {
            get {
                object obj = ResourceManager.GetObject("paczka3_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap paczka4_16 {
            get {
                object obj = ResourceManager.GetObject("paczka4_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap paczka4_32 {
            get {
                object obj = ResourceManager.GetObject("paczka4_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap paczka5_32 {
            get {
                object obj = ResourceManager.GetObject("paczka5_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Passwd16 {
            get {
                object obj = ResourceManager.GetObject("Passwd16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Passwd18 {
            get {
                object obj = ResourceManager.GetObject("Passwd18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Passwd32 {
            get {
                object obj = ResourceManager.GetObject("Passwd32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pd_16 {
            get {
                object obj = ResourceManager.GetObject("pd_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pd_32 {
            get {
                object obj = ResourceManager.GetObject("pd_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pd_48 {
            get {
                object obj = ResourceManager.GetObject("pd_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string PESEL {
            get {
                return ResourceManager.GetString("PESEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pfron16 {
            get {
                object obj = ResourceManager.GetObject("Pfron16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pfron32 {
            get {
                object obj = ResourceManager.GetObject("Pfron32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pi418 {
            get {
                object obj = ResourceManager.GetObject("Pi418", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Piecz16 {
            get {
                object obj = ResourceManager.GetObject("Piecz16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Piecz18 {
            get {
                object obj = ResourceManager.GetObject("Piecz18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Piecz32 {
            get {
                object obj = ResourceManager.GetObject("Piecz32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pin_O16 {
            get {
                object obj = ResourceManager.GetObject("Pin_O16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pin_O18 {
            get {
                object obj = ResourceManager.GetObject("Pin_O18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pin_O32 {
            get {
                object obj = ResourceManager.GetObject("Pin_O32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pin_Z16 {
            get {
                object obj = ResourceManager.GetObject("Pin_Z16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pin_Z18 {
            get {
                object obj = ResourceManager.GetObject("Pin_Z18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Pin_Z32 {
            get {
                object obj = ResourceManager.GetObject("Pin_Z32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap piorun_32_32_full_alpha {
            get {
                object obj = ResourceManager.GetObject("piorun_32_32_full_alpha", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pit_16 {
            get {
                object obj = ResourceManager.GetObject("pit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pit_32 {
            get {
                object obj = ResourceManager.GetObject("pit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon pit_48 {
            get {
                object obj = ResourceManager.GetObject("pit_48", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pit_r_16_16 {
            get {
                object obj = ResourceManager.GetObject("pit_r_16_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pit_r_32_32 {
            get {
                object obj = ResourceManager.GetObject("pit_r_32_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pit2_16 {
            get {
                object obj = ResourceManager.GetObject("pit2_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon pit2_161 {
            get {
                object obj = ResourceManager.GetObject("pit2_161", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pit2_32 {
            get {
                object obj = ResourceManager.GetObject("pit2_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pit2_48 {
            get {
                object obj = ResourceManager.GetObject("pit2_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
