namespace Optima.Common.DataAccess.Logistyka.Resources {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.Resources;
    using System.Globalization;
    using System.Runtime.CompilerServices;


    /// <summary>
    ///    Klasa zasobu wymaga wpisania tekstu ze zlokalizowanym ciągiem dla każdego ciągu.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana przez klasę StronglyTypedResourceBuilder
    // klasa za pośrednictwem narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć element członkowski, edytuj plik .ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt VS.
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    public class CrmResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CrmResources() {
        }

        /// <summary>
        ///   Zwraca buforowane wystąpienie elementu ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.DataAccess.Logistyka.Resources.CrmResources", typeof(CrmResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Przesłania bieżącą właściwość CurrentUICulture wątku bieżącego dla wszystkich
        ///   przypadków przeszukiwania zasobu za pomocą tej klasy zasobu wpisanego mocno.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AnkAnkiety_DeletingStrategy__Ankieta_jest_zatwierdzona_ {
            get {
                return ResourceManager.GetString("AnkAnkiety_DeletingStrategy__Ankieta_jest_zatwierdzona_", resourceCulture);
            }
        }

        public static string AnkAnkiety_DeletingStrategy_Ankieta_jest_wyeksportowana_do_Dalnerix_Mobile {
            get {
                return ResourceManager.GetString("AnkAnkiety_DeletingStrategy_Ankieta_jest_wyeksportowana_do_Dalnerix_Mobile", resourceCulture);
            }
        }

        public static string AnkAnkiety_DeletingStrategy_Ankieta_jest_wypełniona {
            get {
                return ResourceManager.GetString("AnkAnkiety_DeletingStrategy_Ankieta_jest_wypełniona", resourceCulture);
            }
        }

        public static string Ankieta_TytulDlaDokCrm {
            get {
                return ResourceManager.GetString("Ankieta_TytulDlaDokCrm", resourceCulture);
            }
        }

        public static string AnkSzablonyOdp_OdpMode_INNE {
            get {
                return ResourceManager.GetString("AnkSzablonyOdp_OdpMode_INNE", resourceCulture);
            }
        }

        public static string Anonimizacja_przedstawiciela {
            get {
                return ResourceManager.GetString("Anonimizacja_przedstawiciela", resourceCulture);
            }
        }

        public static string AnonimizacjaDanychView_Czy_wykonax_funkcję_anonimizacji_danych {
            get {
                return ResourceManager.GetString("AnonimizacjaDanychView_Czy_wykonax_funkcję_anonimizacji_danych", resourceCulture);
            }
        }

        public static string AnonimizacjaDanychView_Dokumenty_blokujace_wykonanie_anonimizacji_danych {
            get {
                return ResourceManager.GetString("AnonimizacjaDanychView_Dokumenty_blokujace_wykonanie_anonimizacji_danych", resourceCulture);
            }
        }

        public static string AnonimizacjaDanychView_Dokumenty_podlegajace_anonimizacji_danych {
            get {
                return ResourceManager.GetString("AnonimizacjaDanychView_Dokumenty_podlegajace_anonimizacji_danych", resourceCulture);
            }
        }

        public static string AnonimizacjaDanychView_Nie_mozna_anonizmizowac_kontrahenta_z_zaznaczonym_parametrem_Komornik {
            get {
                return ResourceManager.GetString("AnonimizacjaDanychView_Nie_mozna_anonizmizowac_kontrahenta_z_zaznaczonym_parametrem_Komornik", resourceCulture);
            }
        }

        public static string AnonimizacjaDanychView_Nie_znaleziono_dokumentow_podlegajacych_anonimizacji {
            get {
                return ResourceManager.GetString("AnonimizacjaDanychView_Nie_znaleziono_dokumentow_podlegajacych_anonimizacji", resourceCulture);
            }
        }

        public static string AnonimizacjaDanychView_Wskaz_kontrahenta_ktorego_dane_chcesz_usunac {
            get {
                return ResourceManager.GetString("AnonimizacjaDanychView_Wskaz_kontrahenta_ktorego_dane_chcesz_usunac", resourceCulture);
            }
        }

        public static string AnonimizacjaDanychView_Wskaz_przedstawiciela_ktorego_dane_chcesz_usunac {
            get {
                return ResourceManager.GetString("AnonimizacjaDanychView_Wskaz_przedstawiciela_ktorego_dane_chcesz_usunac", resourceCulture);
            }
        }

        public static string AnulowanieDokumentu {
            get {
                return ResourceManager.GetString("AnulowanieDokumentu", resourceCulture);
            }
        }

        public static string AtrybutyTwr_Błąd_podczas_pobierania_danych_o_atrybutach___0_ {
            get {
                return ResourceManager.GetString("AtrybutyTwr_Błąd_podczas_pobierania_danych_o_atrybutach___0_", resourceCulture);
            }
        }

        public static string AtrybutyTwr_Pobieranie_atrybutów_dla {
            get {
                return ResourceManager.GetString("AtrybutyTwr_Pobieranie_atrybutów_dla", resourceCulture);
            }
        }

        public static string AutomatWysylkiFaktur_WysylajWgDaty_Sprzedaży {
            get {
                return ResourceManager.GetString("AutomatWysylkiFaktur_WysylajWgDaty_Sprzedaży", resourceCulture);
            }
        }

        public static string AutomatWysylkiFaktur_WysylajWgDaty_Wystawienia {
            get {
                return ResourceManager.GetString("AutomatWysylkiFaktur_WysylajWgDaty_Wystawienia", resourceCulture);
            }
        }

        public static string AutomatycznaWysylkaFaktur_Do_kontrahenta_0_wysłano_informację_o_fakturze_1 {
            get {
                return ResourceManager.GetString("AutomatycznaWysylkaFaktur_Do_kontrahenta_0_wysłano_informację_o_fakturze_1", resourceCulture);
            }
        }

        public static string AutomatycznaWysylkaFaktur_Nie_znaleziono_faktur_do_wysłania {
            get {
                return ResourceManager.GetString("AutomatycznaWysylkaFaktur_Nie_znaleziono_faktur_do_wysłania", resourceCulture);
            }
        }

        public static string Bezterminowo {
            get {
                return ResourceManager.GetString("Bezterminowo", resourceCulture);
            }
        }

        public static string Bezterminowo_począwszy_od {
            get {
                return ResourceManager.GetString("Bezterminowo_począwszy_od", resourceCulture);
            }
        }

        public static string Błąd_podczas_tworzenia_ankiety {
            get {
                return ResourceManager.GetString("Błąd_podczas_tworzenia_ankiety", resourceCulture);
            }
        }

        public static string Błąd_podczas_tworzenia_kontaktu_CRM {
            get {
                return ResourceManager.GetString("Błąd_podczas_tworzenia_kontaktu_CRM", resourceCulture);
            }
        }

        public static string Błąd_podczas_tworzenia_zadania_CRM {
            get {
                return ResourceManager.GetString("Błąd_podczas_tworzenia_zadania_CRM", resourceCulture);
            }
        }

        public static string Cena {
            get {
                return ResourceManager.GetString("Cena", resourceCulture);
            }
        }

        public static string CenyIndywidualne {
            get {
                return ResourceManager.GetString("CenyIndywidualne", resourceCulture);
            }
        }

        public static string CfgAutomatWindykacjiEdycjaView_MailKontoIsInvalid {
            get {
                return ResourceManager.GetString("CfgAutomatWindykacjiEdycjaView_MailKontoIsInvalid", resourceCulture);
            }
        }

        public static string CfgAutomatWysylkiFaktur_nie_wysyłaj_załącznika {
            get {
                return ResourceManager.GetString("CfgAutomatWysylkiFaktur_nie_wysyłaj_załącznika", resourceCulture);
            }
        }

        public static string CfgSmsParametersActionMenuItems_BarItemCaption_ChangeSenderName {
            get {
                return ResourceManager.GetString("CfgSmsParametersActionMenuItems_BarItemCaption_ChangeSenderName", resourceCulture);
            }
        }

        public static string CfgSmsParametersActionMenuItems_BarItemCaption_ClearSenderName {
            get {
                return ResourceManager.GetString("CfgSmsParametersActionMenuItems_BarItemCaption_ClearSenderName", resourceCulture);
            }
        }

        public static string CfgSmsParametersActionMenuItems_BarItemCaption_CreateNewSender {
            get {
                return ResourceManager.GetString("CfgSmsParametersActionMenuItems_BarItemCaption_CreateNewSender", resourceCulture);
            }
        }

        public static string CfgSmsParametersActionMenuItems_BarItemCaption_ImportSenderName {
            get {
                return ResourceManager.GetString("CfgSmsParametersActionMenuItems_BarItemCaption_ImportSenderName", resourceCulture);
            }
        }

        public static string CrmListaZadan_Szablony_KonfiguracjaDlaNowejBazy_Description {
            get {
                return ResourceManager.GetString("CrmListaZadan_Szablony_KonfiguracjaDlaNowejBazy_Description", resourceCulture);
            }
        }

        public static string CrmTerminarzPrintoutMenu_MenuItemCaption_Widok_dzienny {
            get {
                return ResourceManager.GetString("CrmTerminarzPrintoutMenu_MenuItemCaption_Widok_dzienny", resourceCulture);
            }
        }

        public static string CrmTerminarzPrintoutMenu_MenuItemCaption_Widok_tygodnia_roboczego {
            get {
                return ResourceManager.GetString("CrmTerminarzPrintoutMenu_MenuItemCaption_Widok_tygodnia_roboczego", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_GrupowanieItems_Brak {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_GrupowanieItems_Brak", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_GrupowanieItems_Wg_daty {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_GrupowanieItems_Wg_daty", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_GrupowanieItems_Wg_operatora {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_GrupowanieItems_Wg_operatora", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_InfoItems_kontrahent {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_InfoItems_kontrahent", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_InfoItems_numer_dokumentu {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_InfoItems_numer_dokumentu", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_InfoItems_opis {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_InfoItems_opis", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_InfoItems_priorytet {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_InfoItems_priorytet", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_InfoItems_termin {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_InfoItems_termin", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_InfoItems_tytuł {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_InfoItems_tytuł", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_RealizacjaItems_Niezrealizowane {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_RealizacjaItems_Niezrealizowane", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_RealizacjaItems_Zrealizowane {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_RealizacjaItems_Zrealizowane", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_RodzajItems_Czynności_serwisowe {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_RodzajItems_Czynności_serwisowe", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_RodzajItems_Obieg_dokumentów {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_RodzajItems_Obieg_dokumentów", resourceCulture);
            }
        }

        public static string CrmTerminarzSlowniki_RodzajItems_Zadania_CRM {
            get {
                return ResourceManager.GetString("CrmTerminarzSlowniki_RodzajItems_Zadania_CRM", resourceCulture);
            }
        }

        public static string CrmTerminarzView_MergeGroup_Nawigacja {
            get {
                return ResourceManager.GetString("CrmTerminarzView_MergeGroup_Nawigacja", resourceCulture);
            }
        }

        public static string CrmTerminarzView_MergeGroup_Widok {
            get {
                return ResourceManager.GetString("CrmTerminarzView_MergeGroup_Widok", resourceCulture);
            }
        }

        public static string CrmTerminarzView_NewAppointment_Caption {
            get {
                return ResourceManager.GetString("CrmTerminarzView_NewAppointment_Caption", resourceCulture);
            }
        }

        public static string CrmTerminarzView_NoweZlecenieSerwisowe_Caption {
            get {
                return ResourceManager.GetString("CrmTerminarzView_NoweZlecenieSerwisowe_Caption", resourceCulture);
            }
        }

        public static string CrmTerminarzView_OnPokazTylkoNieaktywnychPracownikow_Nie_znaleziono_archiwalnych_pracownikow_ani_nieaktywnych_operatorow {
            get {
                return ResourceManager.GetString("CrmTerminarzView_OnPokazTylkoNieaktywnychPracownikow_Nie_znaleziono_archiwalnych_pracownikow_ani_nieaktywnych_operatorow", resourceCulture);
            }
        }

        public static string CrmTerminarzView_SetPracownicyMenu_Pokaz__wszystkich {
            get {
                return ResourceManager.GetString("CrmTerminarzView_SetPracownicyMenu_Pokaz__wszystkich", resourceCulture);
            }
        }

        public static string CrmTerminarzView_SetPracownicyMenu_Pokaz_tylko__aktywnych {
            get {
                return ResourceManager.GetString("CrmTerminarzView_SetPracownicyMenu_Pokaz_tylko__aktywnych", resourceCulture);
            }
        }

        public static string CrmTerminarzView_SetPracownicyMenu_Pokaz_tylko__nieaktywnych {
            get {
                return ResourceManager.GetString("CrmTerminarzView_SetPracownicyMenu_Pokaz_tylko__nieaktywnych", resourceCulture);
            }
        }

        public static string DoBufora {
            get {
                return ResourceManager.GetString("DoBufora", resourceCulture);
            }
        }

        public static string DodajZadanieGlowne {
            get {
                return ResourceManager.GetString("DodajZadanieGlowne", resourceCulture);
            }
        }

        public static string DodajZadaniePowiazane {
            get {
                return ResourceManager.GetString("DodajZadaniePowiazane", resourceCulture);
            }
        }

        public static string Dodawanie_załącznika {
            get {
                return ResourceManager.GetString("Dodawanie_załącznika", resourceCulture);
            }
        }

        public static string Dokumenty_które_użytkownik_powinien_zweryfikować {
            get {
                return ResourceManager.GetString("Dokumenty_które_użytkownik_powinien_zweryfikować", resourceCulture);
            }
        }

        public static string Dokumenty_które_zostaną_usunięte_z_bazy {
            get {
                return ResourceManager.GetString("Dokumenty_które_zostaną_usunięte_z_bazy", resourceCulture);
            }
        }

        public static string Dokumenty_z_których_zostaną_usunięte_dane_osobowe {
            get {
                return ResourceManager.GetString("Dokumenty_z_których_zostaną_usunięte_dane_osobowe", resourceCulture);
            }
        }

        public static string EtapRealizacji {
            get {
                return ResourceManager.GetString("EtapRealizacji", resourceCulture);
            }
        }

        public static string EtapSchematuWindykacjiEdycjaPresenter_BrakSzablonowEMail {
            get {
                return ResourceManager.GetString("EtapSchematuWindykacjiEdycjaPresenter_BrakSzablonowEMail", resourceCulture);
            }
        }

        public static string EtapSchematuWindykacjiEdycjaView_ArrangeControls__Szablon_SMS {
            get {
                return ResourceManager.GetString("EtapSchematuWindykacjiEdycjaView_ArrangeControls__Szablon_SMS", resourceCulture);
            }
        }

        public static string FaCykl_Ceny_Import_AktualizacjaPozycji {
            get {
                return ResourceManager.GetString("FaCykl_Ceny_Import_AktualizacjaPozycji", resourceCulture);
            }
        }

        public static string FaCykl_Ceny_Import_Blad {
            get {
                return ResourceManager.GetString("FaCykl_Ceny_Import_Blad", resourceCulture);
            }
        }

        public static string FaCykl_Ceny_Import_DodawanieNowejPozycji {
            get {
                return ResourceManager.GetString("FaCykl_Ceny_Import_DodawanieNowejPozycji", resourceCulture);
            }
        }

        public static string FaCykl_Ceny_Import_KodPodmiotuZaDlugi {
            get {
                return ResourceManager.GetString("FaCykl_Ceny_Import_KodPodmiotuZaDlugi", resourceCulture);
            }
        }

        public static string FaCykl_Ceny_Import_WartoscWKolumnieJestNieprawidlowa {
            get {
                return ResourceManager.GetString("FaCykl_Ceny_Import_WartoscWKolumnieJestNieprawidlowa", resourceCulture);
            }
        }

        public static string FaCyklCenyIlosciImportEngine_Kod_podmiotu_pobrany_z_arkusza_Excel_nie_został_znaleziony_w_bazie_danych {
            get {
                return ResourceManager.GetString("FaCyklCenyIlosciImportEngine_Kod_podmiotu_pobrany_z_arkusza_Excel_nie_został_znaleziony_w_bazie_danych", resourceCulture);
            }
        }

        public static string FaCyklEdycjaDanychOGrupieKontrahentow {
            get {
                return ResourceManager.GetString("FaCyklEdycjaDanychOGrupieKontrahentow", resourceCulture);
            }
        }

        public static string FaCyklEdycjaDanychOKontrahencie {
            get {
                return ResourceManager.GetString("FaCyklEdycjaDanychOKontrahencie", resourceCulture);
            }
        }

        public static string FaCyklGenerowanieDokumentowWgWzorca {
            get {
                return ResourceManager.GetString("FaCyklGenerowanieDokumentowWgWzorca", resourceCulture);
            }
        }

        public static string FaCyklOkresCykluMiesiac {
            get {
                return ResourceManager.GetString("FaCyklOkresCykluMiesiac", resourceCulture);
            }
        }

        public static string FaCyklOkresCykluMiesiace {
            get {
                return ResourceManager.GetString("FaCyklOkresCykluMiesiace", resourceCulture);
            }
        }

        public static string FaCyklOkresCykluMiesiecy {
            get {
                return ResourceManager.GetString("FaCyklOkresCykluMiesiecy", resourceCulture);
            }
        }

        public static string FaCyklOkresCykluTydzien {
            get {
                return ResourceManager.GetString("FaCyklOkresCykluTydzien", resourceCulture);
            }
        }

        public static string FaCyklOkresCykluTygodni {
            get {
                return ResourceManager.GetString("FaCyklOkresCykluTygodni", resourceCulture);
            }
        }

        public static string FaCyklOkresCykluTygodnie {
            get {
                return ResourceManager.GetString("FaCyklOkresCykluTygodnie", resourceCulture);
            }
        }

        public static string FaCyklPoczawszyOd {
            get {
                return ResourceManager.GetString("FaCyklPoczawszyOd", resourceCulture);
            }
        }

        public static string Filtr_wg_etapów_realizacji {
            get {
                return ResourceManager.GetString("Filtr_wg_etapów_realizacji", resourceCulture);
            }
        }

        public static string Filtr_wg_procentu_wykonania {
            get {
                return ResourceManager.GetString("Filtr_wg_procentu_wykonania", resourceCulture);
            }
        }

        public static string FormatOdpowiedzi_Data {
            get {
                return ResourceManager.GetString("FormatOdpowiedzi_Data", resourceCulture);
            }
        }

        public static string FormatOdpowiedzi_Liczba {
            get {
                return ResourceManager.GetString("FormatOdpowiedzi_Liczba", resourceCulture);
            }
        }

        public static string FormatOdpowiedzi_Tekst {
            get {
                return ResourceManager.GetString("FormatOdpowiedzi_Tekst", resourceCulture);
            }
        }

        public static string GenerateInviteTask_Zapoznaj_się_z_funkcją_checklisty {
            get {
                return ResourceManager.GetString("GenerateInviteTask_Zapoznaj_się_z_funkcją_checklisty", resourceCulture);
            }
        }

        public static string Generowanie_ankiet_dla_wzorca {
            get {
                return ResourceManager.GetString("Generowanie_ankiet_dla_wzorca", resourceCulture);
            }
        }

        public static string Generowanie_zadań_CRM {
            get {
                return ResourceManager.GetString("Generowanie_zadań_CRM", resourceCulture);
            }
        }

        public static string GenerujZadaniaCykliczne_Generowanie_listy_zadań_cyklicznych {
            get {
                return ResourceManager.GetString("GenerujZadaniaCykliczne_Generowanie_listy_zadań_cyklicznych", resourceCulture);
            }
        }

        public static string IBard24FileNameView_SetInfoMessage_Już_znajduje_się_w_katalogu {
            get {
                return ResourceManager.GetString("IBard24FileNameView_SetInfoMessage_Już_znajduje_się_w_katalogu", resourceCulture);
            }
        }

        public static string IBard24FileNameView_SetInfoMessage_Plik_o_nazwie_ {
            get {
                return ResourceManager.GetString("IBard24FileNameView_SetInfoMessage_Plik_o_nazwie_", resourceCulture);
            }
        }

        public static string KJakoOznaczenieKontaktu {
            get {
                return ResourceManager.GetString("KJakoOznaczenieKontaktu", resourceCulture);
            }
        }

        public static string KnOEdycjaView_Dane_przedstawiciela_zostały_zanonimizowane_w_dniu {
            get {
                return ResourceManager.GetString("KnOEdycjaView_Dane_przedstawiciela_zostały_zanonimizowane_w_dniu", resourceCulture);
            }
        }

        public static string KntEdycjaView_Dane_kontrahenta_zostały_zanonimizowane_w_dniu {
            get {
                return ResourceManager.GetString("KntEdycjaView_Dane_kontrahenta_zostały_zanonimizowane_w_dniu", resourceCulture);
            }
        }

        public static string Kontakt {
            get {
                return ResourceManager.GetString("Kontakt", resourceCulture);
            }
        }

        public static string Kontakt_w_realizacji {
            get {
                return ResourceManager.GetString("Kontakt_w_realizacji", resourceCulture);
            }
        }

        public static string Kontakt_zrealizowany {
            get {
                return ResourceManager.GetString("Kontakt_zrealizowany", resourceCulture);
            }
        }

        public static string KontaktEdycjaView_InitUczestnicyContextMenu_Ustaw_przypomnienie_dla_wszystkich_uczestników {
            get {
                return ResourceManager.GetString("KontaktEdycjaView_InitUczestnicyContextMenu_Ustaw_przypomnienie_dla_wszystkich_uczestników", resourceCulture);
            }
        }

        public static string KontaktEdycjaView_InitUczestnicyContextMenu_Wyłącz_przypomnienie_dla_wszystkich_uczestników {
            get {
                return ResourceManager.GetString("KontaktEdycjaView_InitUczestnicyContextMenu_Wyłącz_przypomnienie_dla_wszystkich_uczestników", resourceCulture);
            }
        }

        public static string KontaktPowiazanyZ {
            get {
                return ResourceManager.GetString("KontaktPowiazanyZ", resourceCulture);
            }
        }

        public static string KSeF_Wyslano {
            get {
                return ResourceManager.GetString("KSeF_Wyslano", resourceCulture);
            }
        }

        public static string Lista_osób_ankietowanych_jest_pusta {
            get {
                return ResourceManager.GetString("Lista_osób_ankietowanych_jest_pusta", resourceCulture);
            }
        }

        public static string Lista_pytań_jest_pusta {
            get {
                return ResourceManager.GetString("Lista_pytań_jest_pusta", resourceCulture);
            }
        }

        public static string NaStale {
            get {
                return ResourceManager.GetString("NaStale", resourceCulture);
            }
        }

        public static string OdblokowanieDokumentu {
            get {
                return ResourceManager.GetString("OdblokowanieDokumentu", resourceCulture);
            }
        }

        public static string OperatorForAutomatOnView_Invalid_Password {
            get {
                return ResourceManager.GetString("OperatorForAutomatOnView_Invalid_Password", resourceCulture);
            }
        }

        public static string OpeTasksAddNewItemMenu_AddItemsToMenu_Otwórz_okno_dodawania_szablonów_zadań {
            get {
                return ResourceManager.GetString("OpeTasksAddNewItemMenu_AddItemsToMenu_Otwórz_okno_dodawania_szablonów_zadań", resourceCulture);
            }
        }

        public static string OpeTasksAddNewItemMenu_AddItemsToMenu_Z_szablonu {
            get {
                return ResourceManager.GetString("OpeTasksAddNewItemMenu_AddItemsToMenu_Z_szablonu", resourceCulture);
            }
        }

        public static string OpeTasksAddNewItemMenu_MenuItemCaption_Dodaj_nowe_zadanie {
            get {
                return ResourceManager.GetString("OpeTasksAddNewItemMenu_MenuItemCaption_Dodaj_nowe_zadanie", resourceCulture);
            }
        }

        public static string OpeTasksList_BottomMenu_MenuItemCaption_Pokaż_wykonane {
            get {
                return ResourceManager.GetString("OpeTasksList_BottomMenu_MenuItemCaption_Pokaż_wykonane", resourceCulture);
            }
        }

        public static string OpeTasksList_BottomMenu_MenuItemCaption_Pokaż_zadania_do_zrobienia_w_innych_firmach {
            get {
                return ResourceManager.GetString("OpeTasksList_BottomMenu_MenuItemCaption_Pokaż_zadania_do_zrobienia_w_innych_firmach", resourceCulture);
            }
        }

        public static string OpeTasksList_BottomMenu_MenuItemCaption_Ukryj_wykonane {
            get {
                return ResourceManager.GetString("OpeTasksList_BottomMenu_MenuItemCaption_Ukryj_wykonane", resourceCulture);
            }
        }

        public static string OpeTasksListPresenter_TabText_Zadania_0 {
            get {
                return ResourceManager.GetString("OpeTasksListPresenter_TabText_Zadania_0", resourceCulture);
            }
        }

        public static string OpeTemplates_BazyDanychPage_SetWizardDescription_Zaznacz_bazy {
            get {
                return ResourceManager.GetString("OpeTemplates_BazyDanychPage_SetWizardDescription_Zaznacz_bazy", resourceCulture);
            }
        }

        public static string OpeTemplates_BazyDanychPage_SetWizardDescription_Zaznacz_bazy_NoStep1 {
            get {
                return ResourceManager.GetString("OpeTemplates_BazyDanychPage_SetWizardDescription_Zaznacz_bazy_NoStep1", resourceCulture);
            }
        }

        public static string OpPdfViewerControl_LoadDocument_Plik_nie_został_znaleziony {
            get {
                return ResourceManager.GetString("OpPdfViewerControl_LoadDocument_Plik_nie_został_znaleziony", resourceCulture);
            }
        }

        public static string Osoba_ankietowana_nie_została_znaleziona {
            get {
                return ResourceManager.GetString("Osoba_ankietowana_nie_została_znaleziona", resourceCulture);
            }
        }

        public static string OtworzPlik {
            get {
                return ResourceManager.GetString("OtworzPlik", resourceCulture);
            }
        }

        public static string ProcentRealizacji {
            get {
                return ResourceManager.GetString("ProcentRealizacji", resourceCulture);
            }
        }

        public static string Przed_wykonaniem_funkcji_anonimizacji_danych_proszę_wykonać_synchronizację {
            get {
                return ResourceManager.GetString("Przed_wykonaniem_funkcji_anonimizacji_danych_proszę_wykonać_synchronizację", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Aktualizacja_karty_dla_rodzaju_urządzenia {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Aktualizacja_karty_dla_rodzaju_urządzenia", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Błąd_podczas_modyfikacji_karty_rodzaju_urządzenia_dla {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Błąd_podczas_modyfikacji_karty_rodzaju_urządzenia_dla", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Dodano_kartę_rodzaju_urządzenia {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Dodano_kartę_rodzaju_urządzenia", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Import_karty_rodzaju_urządzenia {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Import_karty_rodzaju_urządzenia", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Karta_dla_rodzaju_urządzenia_już_istnieje_w_bazie_danych {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Karta_dla_rodzaju_urządzenia_już_istnieje_w_bazie_danych", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Kod_rodzaju_pobrany_z_arkusza_Excel_jest_za_długi {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Kod_rodzaju_pobrany_z_arkusza_Excel_jest_za_długi", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Nie_znaleziono_karty_rodzaju_urządzenia_o_kodzie {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Nie_znaleziono_karty_rodzaju_urządzenia_o_kodzie", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Pozycja_nie_została_znaleziona_w_bazie_danych {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Pozycja_nie_została_znaleziona_w_bazie_danych", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Wiersz_numer_pobrany_z_arkusza_Excel_nie_może_być_zaimportowany_Prawdopodobnie_pole_Kod_wymaga_edycji_w_arkuszu_Excel {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Wiersz_numer_pobrany_z_arkusza_Excel_nie_może_być_zaimportowany_Prawdo" +
                        "podobnie_pole_Kod_wymaga_edycji_w_arkuszu_Excel", resourceCulture);
            }
        }

        public static string RodzajeUrzadzen_Zmodyfikowano_kartę_rodzaju_urządzenia {
            get {
                return ResourceManager.GetString("RodzajeUrzadzen_Zmodyfikowano_kartę_rodzaju_urządzenia", resourceCulture);
            }
        }

        public static string SlownikiLogistyki_dzien {
            get {
                return ResourceManager.GetString("SlownikiLogistyki_dzien", resourceCulture);
            }
        }

        public static string SmsListaView_ContextMenu_Send_SMS {
            get {
                return ResourceManager.GetString("SmsListaView_ContextMenu_Send_SMS", resourceCulture);
            }
        }

        public static string SmsRaportPresenter_GetStatusText_InvalidAuthentication {
            get {
                return ResourceManager.GetString("SmsRaportPresenter_GetStatusText_InvalidAuthentication", resourceCulture);
            }
        }

        public static string SmsRaportPresenter_GetStatusText_InvalidPhoneNumber {
            get {
                return ResourceManager.GetString("SmsRaportPresenter_GetStatusText_InvalidPhoneNumber", resourceCulture);
            }
        }

        public static string SmsRaportPresenter_GetStatusText_LimitExceed {
            get {
                return ResourceManager.GetString("SmsRaportPresenter_GetStatusText_LimitExceed", resourceCulture);
            }
        }

        public static string SmsRaportPresenter_GetStatusText_MessageSent {
            get {
                return ResourceManager.GetString("SmsRaportPresenter_GetStatusText_MessageSent", resourceCulture);
            }
        }

        public static string SmsRaportPresenter_GetStatusText_MessageUnsent {
            get {
                return ResourceManager.GetString("SmsRaportPresenter_GetStatusText_MessageUnsent", resourceCulture);
            }
        }

        public static string SmsRaportPresenter_GetStatusText_No {
            get {
                return ResourceManager.GetString("SmsRaportPresenter_GetStatusText_No", resourceCulture);
            }
        }

        public static string SmsRaportPresenter_GetStatusText_Sent {
            get {
                return ResourceManager.GetString("SmsRaportPresenter_GetStatusText_Sent", resourceCulture);
            }
        }

        public static string SmsRaportPresenter_GetStatusText_TypeGeneral {
            get {
                return ResourceManager.GetString("SmsRaportPresenter_GetStatusText_TypeGeneral", resourceCulture);
            }
        }

        public static string SmsRaportPresenter_GetStatusText_UnSent {
            get {
                return ResourceManager.GetString("SmsRaportPresenter_GetStatusText_UnSent", resourceCulture);
            }
        }

        public static string SzablonNieIstniejeMessage_Szablon_e_mail_wskazany_na_akcji_nie_istnieje {
            get {
                return ResourceManager.GetString("SzablonNieIstniejeMessage_Szablon_e_mail_wskazany_na_akcji_nie_istnieje", resourceCulture);
            }
        }

        public static string SzablonNieIstniejeMessage_Szablon_SMS_wskazany_na_akcji_nie_istnieje {
            get {
                return ResourceManager.GetString("SzablonNieIstniejeMessage_Szablon_SMS_wskazany_na_akcji_nie_istnieje", resourceCulture);
            }
        }

        public static string Termin_wykonania__Dziś {
            get {
                return ResourceManager.GetString("Termin_wykonania__Dziś", resourceCulture);
            }
        }

        public static string Termin_wykonania__W_tym_miesiącu {
            get {
                return ResourceManager.GetString("Termin_wykonania__W_tym_miesiącu", resourceCulture);
            }
        }

        public static string Termin_wykonania__W_tym_tygodniu {
            get {
                return ResourceManager.GetString("Termin_wykonania__W_tym_tygodniu", resourceCulture);
            }
        }

        public static string TerminarzOperatora {
            get {
                return ResourceManager.GetString("TerminarzOperatora", resourceCulture);
            }
        }

        public static string TerminWykonania_Poprzednie {
            get {
                return ResourceManager.GetString("TerminWykonania_Poprzednie", resourceCulture);
            }
        }

        public static string TerminWykonania_Przyszłe {
            get {
                return ResourceManager.GetString("TerminWykonania_Przyszłe", resourceCulture);
            }
        }

        public static string TerminWykonania_Wykonane {
            get {
                return ResourceManager.GetString("TerminWykonania_Wykonane", resourceCulture);
            }
        }

        public static string Trwa_anonimizacja_danych {
            get {
                return ResourceManager.GetString("Trwa_anonimizacja_danych", resourceCulture);
            }
        }

        public static string Trwa_wyszukiwanie_dokumentów {
            get {
                return ResourceManager.GetString("Trwa_wyszukiwanie_dokumentów", resourceCulture);
            }
        }

        public static string Tworzenie_ankiety_dla {
            get {
                return ResourceManager.GetString("Tworzenie_ankiety_dla", resourceCulture);
            }
        }

        public static string Tworzenie_kontaktu_CRM_dla {
            get {
                return ResourceManager.GetString("Tworzenie_kontaktu_CRM_dla", resourceCulture);
            }
        }

        public static string Tworzenie_zadania_CRM_dla {
            get {
                return ResourceManager.GetString("Tworzenie_zadania_CRM_dla", resourceCulture);
            }
        }

        public static string Tylko_do {
            get {
                return ResourceManager.GetString("Tylko_do", resourceCulture);
            }
        }

        public static string TypyDokumentow_Faktura_ProForma {
            get {
                return ResourceManager.GetString("TypyDokumentow_Faktura_ProForma", resourceCulture);
            }
        }

        public static string TypyDokumentow_Faktura_sprzedaży {
            get {
                return ResourceManager.GetString("TypyDokumentow_Faktura_sprzedaży", resourceCulture);
            }
        }

        public static string Utworzono_ankietę {
            get {
                return ResourceManager.GetString("Utworzono_ankietę", resourceCulture);
            }
        }

        public static string Utworzono_kontakt_CRM_dla {
            get {
                return ResourceManager.GetString("Utworzono_kontakt_CRM_dla", resourceCulture);
            }
        }

        public static string Utworzono_zadanie_CRM_dla {
            get {
                return ResourceManager.GetString("Utworzono_zadanie_CRM_dla", resourceCulture);
            }
        }

        public static string W_zadanym_okresie {
            get {
                return ResourceManager.GetString("W_zadanym_okresie", resourceCulture);
            }
        }

        public static string Wartosc {
            get {
                return ResourceManager.GetString("Wartosc", resourceCulture);
            }
        }

        public static string WizardPowitalnyView_W_Konfiguracji_posiadasz_zdefiniowane_szablony_zadań_cyklicznych_wykorzystywane_w_panelu_listy_zadań {
            get {
                return ResourceManager.GetString("WizardPowitalnyView_W_Konfiguracji_posiadasz_zdefiniowane_szablony_zadań_cyklicznych_" +
                        "wykorzystywane_w_panelu_listy_zadań", resourceCulture);
            }
        }

        public static string WybierzPlik {
            get {
                return ResourceManager.GetString("WybierzPlik", resourceCulture);
            }
        }

        public static string WzorzecFakturyCyklicznej {
            get {
                return ResourceManager.GetString("WzorzecFakturyCyklicznej", resourceCulture);
            }
        }

        public static string ZabronionyDostepDoFormularzaZleceniaSerwisowego {
            get {
                return ResourceManager.GetString("ZabronionyDostepDoFormularzaZleceniaSerwisowego", resourceCulture);
            }
        }

        public static string ZadanieGlowne {
            get {
                return ResourceManager.GetString("ZadanieGlowne", resourceCulture);
            }
        }

        public static string ZadaniePowiazane {
            get {
                return ResourceManager.GetString("ZadaniePowiazane", resourceCulture);
            }
        }

        public static string ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Kwota_należności {
            get {
                return ResourceManager.GetString("ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Kwota_należności", resourceCulture);
            }
        }

        public static string ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Numer_dokumentu {
            get {
                return ResourceManager.GetString("ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Numer_dokumentu", resourceCulture);
            }
        }

        public static string ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Po_terminie {
            get {
                return ResourceManager.GetString("ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Po_terminie", resourceCulture);
            }
        }

        public static string ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_SUMA {
            get {
                return ResourceManager.GetString("ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_SUMA", resourceCulture);
            }
        }

        public static string ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Termin_płatności {
            get {
                return ResourceManager.GetString("ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Termin_płatności", resourceCulture);
            }
        }

        public static string ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Waluta {
            get {
                return ResourceManager.GetString("ZestawienieDokumentowNierozliczonychDlaWindykacji_HtmlContent_Waluta", resourceCulture);
            }
        }

        public static string ZestawienieDokumentowNierozliczonychDlaWindykacji_PrzedTerminem_Dni_do_terminu {
            get {
                return ResourceManager.GetString("ZestawienieDokumentowNierozliczonychDlaWindykacji_PrzedTerminem_Dni_do_terminu", resourceCulture);
            }
        }

        public static string ZJakoOznaczenieZadania {
            get {
                return ResourceManager.GetString("ZJakoOznaczenieZadania", resourceCulture);
            }
        }
    }
}
