namespace Optima.Common.View.WinForms.Properties {
    /// <summary>
    ///   Klasa zasobu wymagająca silnego pisania do wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana za pomocą narzędzia StronglyTypedResourceBuilder
    // klasa za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć element członkowski, edytuj plik .ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Analizy_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Analizy_Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie elementu ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.Properties.Analizy.Resources", typeof(Analizy_Resources));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Zastępuje bieżącą właściwości CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów przy użyciu tej klasy zasobu wymagającej silnego pisania.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Analiza_została_zablokowana_do_edycji_przez_operatora_Administrator_może_go_edytować_ale_operator_nie_będzie_mógł_zapisać_wprowadzanych_teraz_zmian {
            get {
                return ResourceManager.GetString("Analiza_została_zablokowana_do_edycji_przez_operatora_Administrator_może_go_edyto" +
                        "wać_ale_operator_nie_będzie_mógł_zapisać_wprowadzanych_teraz_zmian", resourceCulture);
            }
        }
        
        internal static string Analiza_została_zablokowana_do_edycji_przez_operatora_Może_go_edytować_ten_operator_lub_administrator {
            get {
                return ResourceManager.GetString("Analiza_została_zablokowana_do_edycji_przez_operatora_Może_go_edytować_ten_operat" +
                        "or_lub_administrator", resourceCulture);
            }
        }
        
        internal static string Błędna_definicja_XML_wyglądu_wykresu {
            get {
                return ResourceManager.GetString("Błędna_definicja_XML_wyglądu_wykresu", resourceCulture);
            }
        }
        
        internal static string Czy_napewno_chcesz_usunąć_wybrany_element_Elementy_które_zawiera_zostaną_odłączone {
            get {
                return ResourceManager.GetString("Czy_napewno_chcesz_usunąć_wybrany_element_Elementy_które_zawiera_zostaną_odłączone", resourceCulture);
            }
        }
        
        internal static string data {
            get {
                return ResourceManager.GetString("data", resourceCulture);
            }
        }
        
        internal static string Dodaj_analizę {
            get {
                return ResourceManager.GetString("Dodaj_analizę", resourceCulture);
            }
        }
        
        internal static string Dodaj_do_ulubionych {
            get {
                return ResourceManager.GetString("Dodaj_do_ulubionych", resourceCulture);
            }
        }
        
        internal static string Dodaj_wstawkę {
            get {
                return ResourceManager.GetString("Dodaj_wstawkę", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Biezaca_data {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Biezaca_data", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Biezaca_data_i_czas {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Biezaca_data_i_czas", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Biezacy_czas {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Biezacy_czas", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Czas_w_formacie_HH_MM_SS {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Czas_w_formacie_HH_MM_SS", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Czas_w_formacie_SQL {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Czas_w_formacie_SQL", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Data_w_formacie_SQL {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Data_w_formacie_SQL", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Data_w_formacie_YYYY_MM_DD {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Data_w_formacie_YYYY_MM_DD", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_DataCzas_w_formacie_SQL {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_DataCzas_w_formacie_SQL", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_DataCzas_w_formacie_YYYY_MM_DD_00_00_00 {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_DataCzas_w_formacie_YYYY_MM_DD_00_00_00", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_DataCzas_w_formacie_YYYY_MM_DD_HH_MM_SS {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_DataCzas_w_formacie_YYYY_MM_DD_HH_MM_SS", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_ID_zalogowanego_operatora {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_ID_zalogowanego_operatora", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Kod_zalogowanego_operatora {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Kod_zalogowanego_operatora", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Kwalifikowana_nazwa_bazy_konfiguracyjnej {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Kwalifikowana_nazwa_bazy_konfiguracyjnej", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Kwalifikowana_nazwa_bazy_operacyjnej {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Kwalifikowana_nazwa_bazy_operacyjnej", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_bankow {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_bankow", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_definicji_dokumentow {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_definicji_dokumentow", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_grup_srodkow_trwalych {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_grup_srodkow_trwalych", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_grup_wartosci_niematerialnych_i_prawnych {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_grup_wartosci_niematerialnych_i_prawnych", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_kategorii {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_kategorii", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_klasyfikacji_srodkow_trwalych {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_klasyfikacji_srodkow_trwalych", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_kont {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_kont", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_platnosci {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_platnosci", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_pozycji_zestawienia {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_pozycji_zestawienia", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_raportow_kasowych_bankowych {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_raportow_kasowych_bankowych", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_rejestrow_kasowych_bankowych {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_rejestrow_kasowych_bankowych", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_srodkow_trwalych {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_srodkow_trwalych", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_typow_wyplat {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_typow_wyplat", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_zapisow_kasowych_bankowych {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Lista_zapisow_kasowych_bankowych", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Nazwa_miesiaca_o_numerze__Mc {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Nazwa_miesiaca_o_numerze__Mc", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Ostatni_dzien_podanego__Okresu {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Ostatni_dzien_podanego__Okresu", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczona_apostrofami_data_w_formacie_SQL {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczona_apostrofami_data_w_formacie_SQL", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczona_apostrofami_DataCzas_w_formacie_SQL {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczona_apostrofami_DataCzas_w_formacie_SQL", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczony_apostrofami_czas_w_formacie_SQL {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Otoczony_apostrofami_czas_w_formacie_SQL", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Pierwszy_dzien_podanego__Okresu {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Pierwszy_dzien_podanego__Okresu", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Podana_data_i_czas {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Podana_data_i_czas", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Ustalona_data_w_formacie_clarionowym {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Ustalona_data_w_formacie_clarionowym", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Ustalona_DataCzas__TimeStamp__w_formacie_clarionowym {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Ustalona_DataCzas__TimeStamp__w_formacie" +
                        "_clarionowym", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Ustalony_czas_w_formacie_clarionowym {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Ustalony_czas_w_formacie_clarionowym", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Wartosc_zmiennej_konfiguracyjnej_o_podanej_nazwie {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Wartosc_zmiennej_konfiguracyjnej_o_podan" +
                        "ej_nazwie", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_funkcje_systemowa {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_funkcje_systemowa", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_odwolanie_do_parametru_dynamicznego {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_odwolanie_do_parametru_dynami" +
                        "cznego", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_odwolanie_do_zmiennej_dynamicznej {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_odwolanie_do_zmiennej_dynami" +
                        "cznej", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_wyrazenie {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Wstaw_edytuj_wyrazenie", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Wykonanie_procedury_skladowanej {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Wykonanie_procedury_skladowanej", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Wynik_zapytania {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Wynik_zapytania", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Zamienia_litery_na_duze {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Zamienia_litery_na_duze", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Zamienia_litery_na_male {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Zamienia_litery_na_male", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoFunkcjiLubProceduryView_Zamienia_wewnatrz_ciagu__String_wystapienia_ciagu__Co_na__NaCo {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoFunkcjiLubProceduryView_Zamienia_wewnatrz_ciagu__String_wystapien" +
                        "ia_ciagu__Co_na__NaCo", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoZmiennejDynamicznejView_Globalna {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoZmiennejDynamicznejView_Globalna", resourceCulture);
            }
        }
        
        internal static string DodanieOdwolaniaDoZmiennejDynamicznejView_Lokalna {
            get {
                return ResourceManager.GetString("DodanieOdwolaniaDoZmiennejDynamicznejView_Lokalna", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Automatyczne_etykiety_na_osi_X {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Automatyczne_etykiety_na_osi_X", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Automatyczne_odswiezanie_po_zmianie_kazdego_parametru {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Automatyczne_odswiezanie_po_zmianie_kazdego_paramet" +
                        "ru", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Automatyczne_skalowanie {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Automatyczne_skalowanie", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Czcionka_legendy {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Czcionka_legendy", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Czcionka_opisu_osi_X {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Czcionka_opisu_osi_X", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Czcionka_opisu_osi_Y {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Czcionka_opisu_osi_Y", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Czcionka_tytulowa {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Czcionka_tytulowa", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Etykiety_danych_na_osi_X_co_ile_punktow {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Etykiety_danych_na_osi_X_co_ile_punktow", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Etykiety_danych_na_wyrazone_w_procentach {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Etykiety_danych_na_wyrazone_w_procentach", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Glebokosc_3D {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Glebokosc_3D", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Grubosc_gridu_pionowego {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Grubosc_gridu_pionowego", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Grubosc_gridu_poziomego {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Grubosc_gridu_poziomego", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Grubosc_linii_wykresu {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Grubosc_linii_wykresu", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Kolor_czcionki_legendy {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Kolor_czcionki_legendy", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Kolor_czcionki_opisu_osi_X {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Kolor_czcionki_opisu_osi_X", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Kolor_czcionki_opisu_osi_Y {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Kolor_czcionki_opisu_osi_Y", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Kolor_czcionki_tytulowej {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Kolor_czcionki_tytulowej", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Kolor_gridu_pionowego {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Kolor_gridu_pionowego", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Kolor_gridu_poziomego {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Kolor_gridu_poziomego", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Laczenie_wartosci_serii_danych {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Laczenie_wartosci_serii_danych", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Maksimum_osi_Y {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Maksimum_osi_Y", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Minimum_osi_Y {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Minimum_osi_Y", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Nie_wykonuj_analiz_podrzednych_przy_pierwszym_wywolaniu {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Nie_wykonuj_analiz_podrzednych_przy_pierwszym_wywol" +
                        "aniu", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Nie_wykonuj_analizy_glownej_przy_pierwszym_wywolaniu {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Nie_wykonuj_analizy_glownej_przy_pierwszym_wywolani" +
                        "u", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Opis_osi_X {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Opis_osi_X", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Opis_osi_Y {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Opis_osi_Y", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Pokazuj_etykiety_danych {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Pokazuj_etykiety_danych", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Pokazuj_etykiety_danych_na_osi_X {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Pokazuj_etykiety_danych_na_osi_X", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Pokazuj_etykiety_danych_na_osi_Y {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Pokazuj_etykiety_danych_na_osi_Y", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Pozycja_legendy {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Pozycja_legendy", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Promien_wewnetrznego_kola_wykresu_dwu_kolowego {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Promien_wewnetrznego_kola_wykresu_dwu_kolowego", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Rozmiar_czcionki_legendy {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Rozmiar_czcionki_legendy", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Rozmiar_czcionki_opisu_osi_X {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Rozmiar_czcionki_opisu_osi_X", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Rozmiar_czcionki_opisu_osi_Y {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Rozmiar_czcionki_opisu_osi_Y", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Rozmiar_czcionki_tytulowej {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Rozmiar_czcionki_tytulowej", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Typ_wykresu {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Typ_wykresu", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Tytul_wykresu {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Tytul_wykresu", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_W_zapytaniu_wystepuje_kolumna_z_licznikiem_wierszy {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_W_zapytaniu_wystepuje_kolumna_z_licznikiem_wierszy", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Wykaz_numerow_kolumn_oddzielonych_przecinkami_ukrywanych_przy_pierwszym_uruchomieniu_analizy {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Wykaz_numerow_kolumn_oddzielonych_przecinkami_ukrywa" +
                        "nych_przy_pierwszym_uruchomieniu_analizy", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Wykaz_numerow_kolumn_oddzielonych_przecinkami_ukrywanych_w_tabeli_z_wynikami {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Wykaz_numerow_kolumn_oddzielonych_przecinkami_ukrywa" +
                        "nych_w_tabeli_z_wynikami", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Wykaz_oddzielonych_przecinkami_numerow_kolumn_i_ich_szerokosci {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Wykaz_oddzielonych_przecinkami_numerow_kolumn_i_ich_" +
                        "szerokosci", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Wykaz_oddzielonych_przecinkami_numerow_kolumn_stanowiacych_zrodla_serii_danych {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Wykaz_oddzielonych_przecinkami_numerow_kolumn_stano" +
                        "wiacych_zrodla_serii_danych", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Wyswietlaj_wartosci_na_osi_X {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Wyswietlaj_wartosci_na_osi_X", resourceCulture);
            }
        }
        
        internal static string DodanieParametruGraficznegoView_Wyswietlanie_kolumn_uzytych_do_budowy_wykresu {
            get {
                return ResourceManager.GetString("DodanieParametruGraficznegoView_Wyswietlanie_kolumn_uzytych_do_budowy_wykresu", resourceCulture);
            }
        }
        
        internal static string EdycjaAnalizyView_Tekst_do_wyswietlenia {
            get {
                return ResourceManager.GetString("EdycjaAnalizyView_Tekst_do_wyswietlenia", resourceCulture);
            }
        }
        
        internal static string EdycjaAnalizyView_W_miejsce_symboli_w_nawiasach_kwadratowych_wpisz_rzeczywiste_odwolania {
            get {
                return ResourceManager.GetString("EdycjaAnalizyView_W_miejsce_symboli_w_nawiasach_kwadratowych_wpisz_rzeczywiste_odwo" +
                        "lania", resourceCulture);
            }
        }
        
        internal static string Edytuj_warunek_podłączenia {
            get {
                return ResourceManager.GetString("Edytuj_warunek_podłączenia", resourceCulture);
            }
        }
        
        internal static string Enter {
            get {
                return ResourceManager.GetString("Enter", resourceCulture);
            }
        }
        
        internal static string FileDialog_Pliki_Excel {
            get {
                return ResourceManager.GetString("FileDialog_Pliki_Excel", resourceCulture);
            }
        }
        
        internal static string FileDialog_Pliki_TXT {
            get {
                return ResourceManager.GetString("FileDialog_Pliki_TXT", resourceCulture);
            }
        }
        
        internal static string FileDialog_Pliki_WMF {
            get {
                return ResourceManager.GetString("FileDialog_Pliki_WMF", resourceCulture);
            }
        }
        
        internal static string FileDialog_Pliki_XML {
            get {
                return ResourceManager.GetString("FileDialog_Pliki_XML", resourceCulture);
            }
        }
        
        internal static string FileDialog_Programy {
            get {
                return ResourceManager.GetString("FileDialog_Programy", resourceCulture);
            }
        }
        
        internal static string FileDialog_Wszystkie_pliki {
            get {
                return ResourceManager.GetString("FileDialog_Wszystkie_pliki", resourceCulture);
            }
        }
        
        internal static string Klonuj_analizę {
            get {
                return ResourceManager.GetString("Klonuj_analizę", resourceCulture);
            }
        }
        
        internal static string Klonuj_wstawkę {
            get {
                return ResourceManager.GetString("Klonuj_wstawkę", resourceCulture);
            }
        }
        
        internal static string KonfiguracjaAnalizView_Konfiguracja_analiz {
            get {
                return ResourceManager.GetString("KonfiguracjaAnalizView_Konfiguracja_analiz", resourceCulture);
            }
        }
        
        internal static string KonfiguracjaAnalizView_wywolanie_cykliczne {
            get {
                return ResourceManager.GetString("KonfiguracjaAnalizView_wywolanie_cykliczne", resourceCulture);
            }
        }
        
        internal static string Kopiuj {
            get {
                return ResourceManager.GetString("Kopiuj", resourceCulture);
            }
        }
        
        internal static string liczba {
            get {
                return ResourceManager.GetString("liczba", resourceCulture);
            }
        }
        
        internal static string Liczba_znalezionych_pozycji {
            get {
                return ResourceManager.GetString("Liczba_znalezionych_pozycji", resourceCulture);
            }
        }
        
        internal static string Na_pewno_chcesz_opuścić_wizard_parametru_dynamicznego_bez_zapisania_zmian {
            get {
                return ResourceManager.GetString("Na_pewno_chcesz_opuścić_wizard_parametru_dynamicznego_bez_zapisania_zmian", resourceCulture);
            }
        }
        
        internal static string Nie_można_utworzyć_generycznej_listy_LookU_Błąd_SQL {
            get {
                return ResourceManager.GetString("Nie_można_utworzyć_generycznej_listy_LookU_Błąd_SQL", resourceCulture);
            }
        }
        
        internal static string Nie_można_utworzyć_generycznej_listy_LookUp_Błąd {
            get {
                return ResourceManager.GetString("Nie_można_utworzyć_generycznej_listy_LookUp_Błąd", resourceCulture);
            }
        }
        
        internal static string Nie_podpięto_żadnej_listy_LookUp {
            get {
                return ResourceManager.GetString("Nie_podpięto_żadnej_listy_LookUp", resourceCulture);
            }
        }
        
        internal static string Nieprawidłowa_wartość {
            get {
                return ResourceManager.GetString("Nieprawidłowa_wartość", resourceCulture);
            }
        }
        
        internal static string Nieprawidłowa_wartość_parametru {
            get {
                return ResourceManager.GetString("Nieprawidłowa_wartość_parametru", resourceCulture);
            }
        }
        
        internal static string Obniż_analizę {
            get {
                return ResourceManager.GetString("Obniż_analizę", resourceCulture);
            }
        }
        
        internal static string Odbezpiecz_analizę {
            get {
                return ResourceManager.GetString("Odbezpiecz_analizę", resourceCulture);
            }
        }
        
        internal static string Odbezpiecz_wstawkę_analizy {
            get {
                return ResourceManager.GetString("Odbezpiecz_wstawkę_analizy", resourceCulture);
            }
        }
        
        internal static string Odłącz_analizę {
            get {
                return ResourceManager.GetString("Odłącz_analizę", resourceCulture);
            }
        }
        
        internal static string Odtwarzanie_analiz_standardowych {
            get {
                return ResourceManager.GetString("Odtwarzanie_analiz_standardowych", resourceCulture);
            }
        }
        
        internal static string Operacja_wykonana_pomyślnie {
            get {
                return ResourceManager.GetString("Operacja_wykonana_pomyślnie", resourceCulture);
            }
        }
        
        internal static string PivotView_Rekordy {
            get {
                return ResourceManager.GetString("PivotView_Rekordy", resourceCulture);
            }
        }
        
        internal static string Plik_CSV {
            get {
                return ResourceManager.GetString("Plik_CSV", resourceCulture);
            }
        }
        
        internal static string Plik_html {
            get {
                return ResourceManager.GetString("Plik_html", resourceCulture);
            }
        }
        
        internal static string Plik_mht {
            get {
                return ResourceManager.GetString("Plik_mht", resourceCulture);
            }
        }
        
        internal static string Plik_pdf {
            get {
                return ResourceManager.GetString("Plik_pdf", resourceCulture);
            }
        }
        
        internal static string Plik_rtf {
            get {
                return ResourceManager.GetString("Plik_rtf", resourceCulture);
            }
        }
        
        internal static string Plik_tekstowy {
            get {
                return ResourceManager.GetString("Plik_tekstowy", resourceCulture);
            }
        }
        
        internal static string Podłącz_analizę {
            get {
                return ResourceManager.GetString("Podłącz_analizę", resourceCulture);
            }
        }
        
        internal static string Podnieś_analizę {
            get {
                return ResourceManager.GetString("Podnieś_analizę", resourceCulture);
            }
        }
        
        internal static string PoziomyNaDrzewieAnaliz {
            get {
                return ResourceManager.GetString("PoziomyNaDrzewieAnaliz", resourceCulture);
            }
        }
        
        internal static string PoziomyNaDrzewieAnaliz_Analiz_startowych {
            get {
                return ResourceManager.GetString("PoziomyNaDrzewieAnaliz_Analiz_startowych", resourceCulture);
            }
        }
        
        internal static string PoziomyNaDrzewieAnaliz_Kontekstów {
            get {
                return ResourceManager.GetString("PoziomyNaDrzewieAnaliz_Kontekstów", resourceCulture);
            }
        }
        
        internal static string PoziomyNaDrzewieAnaliz_Procedur {
            get {
                return ResourceManager.GetString("PoziomyNaDrzewieAnaliz_Procedur", resourceCulture);
            }
        }
        
        internal static string Procedury {
            get {
                return ResourceManager.GetString("Procedury", resourceCulture);
            }
        }
        
        internal static string Przegląd_analiz {
            get {
                return ResourceManager.GetString("Przegląd_analiz", resourceCulture);
            }
        }
        
        internal static string Przegląd_wstawek_analiz {
            get {
                return ResourceManager.GetString("Przegląd_wstawek_analiz", resourceCulture);
            }
        }
        
        internal static string Przełącz_na_wykres_2D {
            get {
                return ResourceManager.GetString("Przełącz_na_wykres_2D", resourceCulture);
            }
        }
        
        internal static string Przełącz_na_wykres_3D {
            get {
                return ResourceManager.GetString("Przełącz_na_wykres_3D", resourceCulture);
            }
        }
        
        internal static string Przestaw_domyślną_analizę {
            get {
                return ResourceManager.GetString("Przestaw_domyślną_analizę", resourceCulture);
            }
        }
        
        internal static string Skoroszyt_programu_Excel {
            get {
                return ResourceManager.GetString("Skoroszyt_programu_Excel", resourceCulture);
            }
        }
        
        internal static string Skoroszyt_programu_Excel_972003 {
            get {
                return ResourceManager.GetString("Skoroszyt_programu_Excel_972003", resourceCulture);
            }
        }
        
        internal static string SzukajDot3 {
            get {
                return ResourceManager.GetString("SzukajDot3", resourceCulture);
            }
        }
        
        internal static string tekst {
            get {
                return ResourceManager.GetString("tekst", resourceCulture);
            }
        }
        
        internal static string Ustaw_hasło_dla_analizy {
            get {
                return ResourceManager.GetString("Ustaw_hasło_dla_analizy", resourceCulture);
            }
        }
        
        internal static string Ustaw_hasło_do_wstawki_analizy {
            get {
                return ResourceManager.GetString("Ustaw_hasło_do_wstawki_analizy", resourceCulture);
            }
        }
        
        internal static string Usuń_z_ulubionych {
            get {
                return ResourceManager.GetString("Usuń_z_ulubionych", resourceCulture);
            }
        }
        
        internal static string WizardParametrDynamicznyView__Brutto {
            get {
                return ResourceManager.GetString("WizardParametrDynamicznyView__Brutto", resourceCulture);
            }
        }
        
        internal static string WizardParametrDynamicznyView__Netto {
            get {
                return ResourceManager.GetString("WizardParametrDynamicznyView__Netto", resourceCulture);
            }
        }
        
        internal static string WizardParametrDynamicznyView_Elementy_nie_moga_sie_powtarzac {
            get {
                return ResourceManager.GetString("WizardParametrDynamicznyView_Elementy_nie_moga_sie_powtarzac", resourceCulture);
            }
        }
        
        internal static string Wstawedytuj_funkcję_systemową {
            get {
                return ResourceManager.GetString("Wstawedytuj_funkcję_systemową", resourceCulture);
            }
        }
        
        internal static string Wstawedytuj_odwołanie_do_parametru_dynamicznego {
            get {
                return ResourceManager.GetString("Wstawedytuj_odwołanie_do_parametru_dynamicznego", resourceCulture);
            }
        }
        
        internal static string Wstawedytuj_odwołanie_do_zmiennej_dynamicznej {
            get {
                return ResourceManager.GetString("Wstawedytuj_odwołanie_do_zmiennej_dynamicznej", resourceCulture);
            }
        }
        
        internal static string Wstawedytuj_parametr_graficzny {
            get {
                return ResourceManager.GetString("Wstawedytuj_parametr_graficzny", resourceCulture);
            }
        }
        
        internal static string Wstawedytuj_wyrażenie {
            get {
                return ResourceManager.GetString("Wstawedytuj_wyrażenie", resourceCulture);
            }
        }
        
        internal static string Wszystkie_pliki {
            get {
                return ResourceManager.GetString("Wszystkie_pliki", resourceCulture);
            }
        }
        
        internal static string Wybierz_plik {
            get {
                return ResourceManager.GetString("Wybierz_plik", resourceCulture);
            }
        }
        
        internal static string wykonać_odtwarzanie_analiz_standardowych {
            get {
                return ResourceManager.GetString("wykonać_odtwarzanie_analiz_standardowych", resourceCulture);
            }
        }
        
        internal static string Wykonaj_analizę {
            get {
                return ResourceManager.GetString("Wykonaj_analizę", resourceCulture);
            }
        }
        
        internal static string Wywołanie {
            get {
                return ResourceManager.GetString("Wywołanie", resourceCulture);
            }
        }
        
        internal static string Zabezpiecz_analizę {
            get {
                return ResourceManager.GetString("Zabezpiecz_analizę", resourceCulture);
            }
        }
        
        internal static string Zapytanie {
            get {
                return ResourceManager.GetString("Zapytanie", resourceCulture);
            }
        }
        
        internal static string Zaznaczenia {
            get {
                return ResourceManager.GetString("Zaznaczenia", resourceCulture);
            }
        }
        
        internal static string zmienna_logiczna {
            get {
                return ResourceManager.GetString("zmienna_logiczna", resourceCulture);
            }
        }
        
        internal static string zmienna_zlozona {
            get {
                return ResourceManager.GetString("zmienna_zlozona", resourceCulture);
            }
        }
        
        internal static string Znajdź_analizę {
            get {
                return ResourceManager.GetString("Znajdź_analizę", resourceCulture);
            }
        }
        
        internal static string Znajdź_następny {
            get {
                return ResourceManager.GetString("Znajdź_następny", resourceCulture);
            }
        }
        
        internal static string ZnajdzDot3 {
            get {
                return ResourceManager.GetString("ZnajdzDot3", resourceCulture);
            }
        }
        
        internal static string ZnajdźDot3 {
            get {
                return ResourceManager.GetString("ZnajdźDot3", resourceCulture);
            }
        }
        
        internal static string znajdzNastepny {
            get {
                return ResourceManager.GetString("znajdzNastepny", resourceCulture);
            }
        }
    }
}
