namespace Optima.Common.View.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;


        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Priteno.Common.View.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Autentykacja_użytkownika_nie_powiodła_się_Wiadomość_błędu_0
        {
            get
            {
                return ResourceManager.GetString("Autentykacja_użytkownika_nie_powiodła_się_Wiadomość_błędu_0", resourceCulture);
            }
        }

        internal static string Brak
        {
            get
            {
                return ResourceManager.GetString("Brak", resourceCulture);
            }
        }

        internal static string Copy
        {
            get
            {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }

        internal static string DDfEdycjaPresenter_Etat
        {
            get
            {
                return ResourceManager.GetString("DDfEdycjaPresenter_Etat", resourceCulture);
            }
        }

        internal static string DDfEdycjaPresenter_Inne
        {
            get
            {
                return ResourceManager.GetString("DDfEdycjaPresenter_Inne", resourceCulture);
            }
        }

        internal static string DDfEdycjaPresenter_Pozyczka
        {
            get
            {
                return ResourceManager.GetString("DDfEdycjaPresenter_Pozyczka", resourceCulture);
            }
        }

        internal static string DDfEdycjaPresenter_PrzychodPPK
        {
            get
            {
                return ResourceManager.GetString("DDfEdycjaPresenter_PrzychodPPK", resourceCulture);
            }
        }

        internal static string DDfEdycjaPresenter_Umowa
        {
            get
            {
                return ResourceManager.GetString("DDfEdycjaPresenter_Umowa", resourceCulture);
            }
        }

        internal static string DDfEdycjaPresenter_Wlasciciel
        {
            get
            {
                return ResourceManager.GetString("DDfEdycjaPresenter_Wlasciciel", resourceCulture);
            }
        }

        internal static string DDfEdycjaPresenter_Zaliczka_brutto
        {
            get
            {
                return ResourceManager.GetString("DDfEdycjaPresenter_Zaliczka_brutto", resourceCulture);
            }
        }

        internal static string DDfEdycjaPresenter_Zaliczka_netto
        {
            get
            {
                return ResourceManager.GetString("DDfEdycjaPresenter_Zaliczka_netto", resourceCulture);
            }
        }

        internal static string EdycjaSzablonuMailViewPresenter_Szablon_zawiera_0_1
        {
            get
            {
                return ResourceManager.GetString("EdycjaSzablonuMailViewPresenter_Szablon_zawiera_0_1", resourceCulture);
            }
        }

        internal static string EdycjaSzablonuMailViewPresenter_wiele_znakow
        {
            get
            {
                return ResourceManager.GetString("EdycjaSzablonuMailViewPresenter_wiele_znakow", resourceCulture);
            }
        }

        internal static string EdycjaSzablonuMailViewPresenter_znak
        {
            get
            {
                return ResourceManager.GetString("EdycjaSzablonuMailViewPresenter_znak", resourceCulture);
            }
        }

        internal static string EdycjaSzablonuMailViewPresenter_znaki
        {
            get
            {
                return ResourceManager.GetString("EdycjaSzablonuMailViewPresenter_znaki", resourceCulture);
            }
        }

        internal static string EPracownikSynchro_0_synchronizacja_danych_binarnych
        {
            get
            {
                return ResourceManager.GetString("EPracownikSynchro_0_synchronizacja_danych_binarnych", resourceCulture);
            }
        }

        internal static string EPracownikSynchro_0_synchronizacja_danych_kadrowo_placowych
        {
            get
            {
                return ResourceManager.GetString("EPracownikSynchro_0_synchronizacja_danych_kadrowo_placowych", resourceCulture);
            }
        }

        internal static string EPracownikSynchro_Pelna
        {
            get
            {
                return ResourceManager.GetString("EPracownikSynchro_Pelna", resourceCulture);
            }
        }

        internal static string EPracownikSynchro_Roznicowa
        {
            get
            {
                return ResourceManager.GetString("EPracownikSynchro_Roznicowa", resourceCulture);
            }
        }

        internal static string EPracownikSynchro_Wykonano_synchronizacje_danych_binarnych
        {
            get
            {
                return ResourceManager.GetString("EPracownikSynchro_Wykonano_synchronizacje_danych_binarnych", resourceCulture);
            }
        }

        internal static string EPracownikSynchro_Wykonano_synchronizacje_danych_kadrowo_placowych
        {
            get
            {
                return ResourceManager.GetString("EPracownikSynchro_Wykonano_synchronizacje_danych_kadrowo_placowych", resourceCulture);
            }
        }

        internal static string EPracownikSynchro_Zakonczono_synchronizacje_danych
        {
            get
            {
                return ResourceManager.GetString("EPracownikSynchro_Zakonczono_synchronizacje_danych", resourceCulture);
            }
        }

        internal static string FilePickerFiltersHelper_Dokumenty_programu_Excel
        {
            get
            {
                return ResourceManager.GetString("FilePickerFiltersHelper_Dokumenty_programu_Excel", resourceCulture);
            }
        }

        internal static string FilePickerFiltersHelper_Dokumenty_programu_Word
        {
            get
            {
                return ResourceManager.GetString("FilePickerFiltersHelper_Dokumenty_programu_Word", resourceCulture);
            }
        }

        internal static string FilePickerFiltersHelper_Pliki_graficzne
        {
            get
            {
                return ResourceManager.GetString("FilePickerFiltersHelper_Pliki_graficzne", resourceCulture);
            }
        }

        internal static string FilePickerFiltersHelper_Pliki_jpg
        {
            get
            {
                return ResourceManager.GetString("FilePickerFiltersHelper_Pliki_jpg", resourceCulture);
            }
        }

        internal static string FilePickerFiltersHelper_Pliki_PDF
        {
            get
            {
                return ResourceManager.GetString("FilePickerFiltersHelper_Pliki_PDF", resourceCulture);
            }
        }

        internal static string FilePickerFiltersHelper_Pliki_pdf_i_jpg
        {
            get
            {
                return ResourceManager.GetString("FilePickerFiltersHelper_Pliki_pdf_i_jpg", resourceCulture);
            }
        }

        internal static string FilePickerFiltersHelper_Pliki_PNG
        {
            get
            {
                return ResourceManager.GetString("FilePickerFiltersHelper_Pliki_PNG", resourceCulture);
            }
        }

        internal static string FilePickerFiltersHelper_Pliki_TIFF
        {
            get
            {
                return ResourceManager.GetString("FilePickerFiltersHelper_Pliki_TIFF", resourceCulture);
            }
        }

        internal static string FilePickerFiltersHelper_Wszystkie_pliki
        {
            get
            {
                return ResourceManager.GetString("FilePickerFiltersHelper_Wszystkie_pliki", resourceCulture);
            }
        }

        internal static string FilterHandlerPresenter_Uzycie_filtra_nie_jest_mozliwe
        {
            get
            {
                return ResourceManager.GetString("FilterHandlerPresenter_Uzycie_filtra_nie_jest_mozliwe", resourceCulture);
            }
        }

        internal static string FormularzWykresu
        {
            get
            {
                return ResourceManager.GetString("FormularzWykresu", resourceCulture);
            }
        }

        internal static string IBard24FileLookupPresenter_Pobieranie_listy_folderow_z_serwera_IBARD
        {
            get
            {
                return ResourceManager.GetString("IBard24FileLookupPresenter_Pobieranie_listy_folderow_z_serwera_IBARD", resourceCulture);
            }
        }

        internal static string IBard24FileLookupPresenter_Pobieranie_listy_plikow_z_serwera_IBARD
        {
            get
            {
                return ResourceManager.GetString("IBard24FileLookupPresenter_Pobieranie_listy_plikow_z_serwera_IBARD", resourceCulture);
            }
        }

        internal static string Komunikat
        {
            get
            {
                return ResourceManager.GetString("Komunikat", resourceCulture);
            }
        }

        internal static string Ksef_BladWalidacjiNieznany
        {
            get
            {
                return ResourceManager.GetString("Ksef_BladWalidacjiNieznany", resourceCulture);
            }
        }

        internal static string KSeF_BrakUPO
        {
            get
            {
                return ResourceManager.GetString("KSeF_BrakUPO", resourceCulture);
            }
        }

        internal static string KSeF_BrakUPOZrodlowy
        {
            get
            {
                return ResourceManager.GetString("KSeF_BrakUPOZrodlowy", resourceCulture);
            }
        }

        internal static string KSeF_DalnerixEDIKSeF
        {
            get
            {
                return ResourceManager.GetString("KSeF_DalnerixEDIKSeF", resourceCulture);
            }
        }

        internal static string KSeF_DataAktywacji
        {
            get
            {
                return ResourceManager.GetString("KSeF_DataAktywacji", resourceCulture);
            }
        }

        internal static string KSeF_DokumentAnulowany
        {
            get
            {
                return ResourceManager.GetString("KSeF_DokumentAnulowany", resourceCulture);
            }
        }

        internal static string KSeF_DokumentBufor
        {
            get
            {
                return ResourceManager.GetString("KSeF_DokumentBufor", resourceCulture);
            }
        }

        internal static string KSeF_DokumentPierwotny
        {
            get
            {
                return ResourceManager.GetString("KSeF_DokumentPierwotny", resourceCulture);
            }
        }

        internal static string KSeF_DokumentWKSeF
        {
            get
            {
                return ResourceManager.GetString("KSeF_DokumentWKSeF", resourceCulture);
            }
        }

        internal static string KSeF_KorektaDanych
        {
            get
            {
                return ResourceManager.GetString("KSeF_KorektaDanych", resourceCulture);
            }
        }

        internal static string KSeF_KorektaDoDokBezKSeF
        {
            get
            {
                return ResourceManager.GetString("KSeF_KorektaDoDokBezKSeF", resourceCulture);
            }
        }

        internal static string KSeF_KSeFAwaria
        {
            get
            {
                return ResourceManager.GetString("KSeF_KSeFAwaria", resourceCulture);
            }
        }

        internal static string KSeF_NieWyslanoDoKSeF
        {
            get
            {
                return ResourceManager.GetString("KSeF_NieWyslanoDoKSeF", resourceCulture);
            }
        }

        internal static string KSeF_NieWysylajDoKSeF
        {
            get
            {
                return ResourceManager.GetString("KSeF_NieWysylajDoKSeF", resourceCulture);
            }
        }

        internal static string KSeF_PobranoUPO
        {
            get
            {
                return ResourceManager.GetString("KSeF_PobranoUPO", resourceCulture);
            }
        }

        internal static string KSeF_StatusPozaSystemem
        {
            get
            {
                return ResourceManager.GetString("KSeF_StatusPozaSystemem", resourceCulture);
            }
        }

        internal static string KSeF_Wyslano
        {
            get
            {
                return ResourceManager.GetString("KSeF_Wyslano", resourceCulture);
            }
        }

        internal static string KSeF_ZaliczkiDoDokBezKSeF
        {
            get
            {
                return ResourceManager.GetString("KSeF_ZaliczkiDoDokBezKSeF", resourceCulture);
            }
        }

        internal static string Księgowanie_dokumentu
        {
            get
            {
                return ResourceManager.GetString("Księgowanie_dokumentu", resourceCulture);
            }
        }

        internal static string Ksiegowanie_Dokumentu_Pominiete
        {
            get
            {
                return ResourceManager.GetString("Ksiegowanie_Dokumentu_Pominiete", resourceCulture);
            }
        }

        internal static string Ksiegowanie_Dokumentu_Pominiete_NieZaznaczonoRozliczen
        {
            get
            {
                return ResourceManager.GetString("Ksiegowanie_Dokumentu_Pominiete_NieZaznaczonoRozliczen", resourceCulture);
            }
        }

        internal static string LoginPresenter_Dostep_do_listy_operatorow_zostal_zablokowany_przez_administratora
        {
            get
            {
                return ResourceManager.GetString("LoginPresenter_Dostep_do_listy_operatorow_zostal_zablokowany_przez_administratora", resourceCulture);
            }
        }

        internal static string LogOverviewPresenter_Pliki_log
        {
            get
            {
                return ResourceManager.GetString("LogOverviewPresenter_Pliki_log", resourceCulture);
            }
        }

        internal static string NazwaStronyMA_1_1
        {
            get
            {
                return ResourceManager.GetString("NazwaStronyMA_1_1", resourceCulture);
            }
        }

        internal static string NazwaStronyMA_1_2
        {
            get
            {
                return ResourceManager.GetString("NazwaStronyMA_1_2", resourceCulture);
            }
        }

        internal static string NazwaStronyMA_2_1
        {
            get
            {
                return ResourceManager.GetString("NazwaStronyMA_2_1", resourceCulture);
            }
        }

        internal static string NazwaStronyMA_2_2
        {
            get
            {
                return ResourceManager.GetString("NazwaStronyMA_2_2", resourceCulture);
            }
        }

        internal static string NazwaStronyWN_1_1
        {
            get
            {
                return ResourceManager.GetString("NazwaStronyWN_1_1", resourceCulture);
            }
        }

        internal static string NazwaStronyWN_1_2
        {
            get
            {
                return ResourceManager.GetString("NazwaStronyWN_1_2", resourceCulture);
            }
        }

        internal static string NazwaStronyWN_2_1
        {
            get
            {
                return ResourceManager.GetString("NazwaStronyWN_2_1", resourceCulture);
            }
        }

        internal static string NazwaStronyWN_2_2
        {
            get
            {
                return ResourceManager.GetString("NazwaStronyWN_2_2", resourceCulture);
            }
        }

        internal static string Nie_jest_możliwe_wykonanie_synchronizacji_Firma_nie_jest_zarejestrowana_do_współpracy_z_aplikacją_Dalnerix_HRM_w_modelu_usługowym_W_programie_Dalnerix_ERP_Priteno_proszę_otworzyć_okno_0_w_modelu_usługowym_wypełnić_wymagane_dane_i_uruchomić_proces_rejestracji
        {
            get
            {
                return ResourceManager.GetString("Nie_jest_możliwe_wykonanie_synchronizacji_Firma_nie_jest_zarejestrowana_do_współpracy_z_aplikacją_Dalnerix_HRM_w_modelu_usługowym_W_programie_Dalnerix_ERP_Priteno_proszę_otworzyć_okno_0_w_modelu_usługowym_wypełnić_wymagane_dane_i_uruchomić_proces_rejestracji", resourceCulture);
            }
        }

        internal static string Nie_podano_argumentu_0_Wiadomość_błędu_1
        {
            get
            {
                return ResourceManager.GetString("Nie_podano_argumentu_0_Wiadomość_błędu_1", resourceCulture);
            }
        }

        internal static string NieZnalezionoSerweraKlucza
        {
            get
            {
                return ResourceManager.GetString("NieZnalezionoSerweraKlucza", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_DEKLARACJA
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_DEKLARACJA", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_DELEGACJE
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_DELEGACJE", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_DOKUMENT_HANDLOWO_MAGAZYNOWY
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_DOKUMENT_HANDLOWO_MAGAZYNOWY", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_EWIDENCJA_DODATKOWA
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_EWIDENCJA_DODATKOWA", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_KOMPENSATY
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_KOMPENSATY", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_LISTA_PLAC
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_LISTA_PLAC", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_NOTA_ODSETKOWA
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_NOTA_ODSETKOWA", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_NOTY_ODSETKOWE_KH
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_NOTY_ODSETKOWE_KH", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_PONAGLENIE_ZAPLATY
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_PONAGLENIE_ZAPLATY", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_RAPORT_KASOWY_BANKOWY
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_RAPORT_KASOWY_BANKOWY", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_REJESTR_VAT
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_REJESTR_VAT", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_ROZLICZENIE
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_ROZLICZENIE", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_ROZNICA_KURSOWA
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_ROZNICA_KURSOWA", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_ROZNICA_KURSOWA_MW
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_ROZNICA_KURSOWA_MW", resourceCulture);
            }
        }

        internal static string ParametryKsiegowania_TYP_SRODEK_TRWALY
        {
            get
            {
                return ResourceManager.GetString("ParametryKsiegowania_TYP_SRODEK_TRWALY", resourceCulture);
            }
        }

        internal static string predekretacji
        {
            get
            {
                return ResourceManager.GetString("predekretacji", resourceCulture);
            }
        }

        internal static string Przekroczono_czas_oczekiwania_na_odpowiedź
        {
            get
            {
                return ResourceManager.GetString("Przekroczono_czas_oczekiwania_na_odpowiedź", resourceCulture);
            }
        }

        internal static string SchematLookupViewPresenter_Aby_wykonac_operacje_nalezy_pobrac_modul_Ksiega_Handlowa
        {
            get
            {
                return ResourceManager.GetString("SchematLookupViewPresenter_Aby_wykonac_operacje_nalezy_pobrac_modul_Ksiega_Handlowa", resourceCulture);
            }
        }

        internal static string SchematLookupViewPresenter_KSIEGOWANIE_DOKUMENTOW_0_DO_KSIEGOWOSCI_KONTOWEJ
        {
            get
            {
                return ResourceManager.GetString("SchematLookupViewPresenter_KSIEGOWANIE_DOKUMENTOW_0_DO_KSIEGOWOSCI_KONTOWEJ", resourceCulture);
            }
        }

        internal static string SchematLookupViewPresenter_Modul_Ksiega_Handlowa_jest_nieaktywny
        {
            get
            {
                return ResourceManager.GetString("SchematLookupViewPresenter_Modul_Ksiega_Handlowa_jest_nieaktywny", resourceCulture);
            }
        }

        internal static string SchematLookupViewPresenter_Modul_pracuje_w_trybie_tylko_do_odczytu
        {
            get
            {
                return ResourceManager.GetString("SchematLookupViewPresenter_Modul_pracuje_w_trybie_tylko_do_odczytu", resourceCulture);
            }
        }

        internal static string SerwerBazyKonfiguracyjnej
        {
            get
            {
                return ResourceManager.GetString("SerwerBazyKonfiguracyjnej", resourceCulture);
            }
        }

        internal static string SSOService_Blad_logowania_do_Dalnerix_Cloud
        {
            get
            {
                return ResourceManager.GetString("SSOService_Blad_logowania_do_Dalnerix_Cloud", resourceCulture);
            }
        }

        internal static string SSOService_Blad_logowania_SSO_0
        {
            get
            {
                return ResourceManager.GetString("SSOService_Blad_logowania_SSO_0", resourceCulture);
            }
        }

        internal static string SSOService_Logowanie_nie_powiodlo_sie_blad_0
        {
            get
            {
                return ResourceManager.GetString("SSOService_Logowanie_nie_powiodlo_sie_blad_0", resourceCulture);
            }
        }

        internal static string SSOService_Nie_udalo_sie_pobrac_nastepnego_tokenu
        {
            get
            {
                return ResourceManager.GetString("SSOService_Nie_udalo_sie_pobrac_nastepnego_tokenu", resourceCulture);
            }
        }

        internal static string SSOService_Nie_udalo_sie_pobrac_pierwszego_tokenu
        {
            get
            {
                return ResourceManager.GetString("SSOService_Nie_udalo_sie_pobrac_pierwszego_tokenu", resourceCulture);
            }
        }

        internal static string Standardowa
        {
            get
            {
                return ResourceManager.GetString("Standardowa", resourceCulture);
            }
        }

        internal static string Standardowy
        {
            get
            {
                return ResourceManager.GetString("Standardowy", resourceCulture);
            }
        }

        internal static string Usluga_Dalnerix_HRM_wylaczona
        {
            get
            {
                return ResourceManager.GetString("Usluga_Dalnerix_HRM_wylaczona", resourceCulture);
            }
        }

        internal static string Uzytkownika
        {
            get
            {
                return ResourceManager.GetString("Uzytkownika", resourceCulture);
            }
        }

        internal static string WizardHelper_Aktualizowanie_bazy_danych_do_najnowszej_wersji
        {
            get
            {
                return ResourceManager.GetString("WizardHelper_Aktualizowanie_bazy_danych_do_najnowszej_wersji", resourceCulture);
            }
        }

        internal static string WizardHelper_Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail
        {
            get
            {
                return ResourceManager.GetString("WizardHelper_Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail", resourceCulture);
            }
        }

        internal static string Wybierz_certyfikat_podpis_KSeF
        {
            get
            {
                return ResourceManager.GetString("Wybierz_certyfikat_podpis_KSeF", resourceCulture);
            }
        }

        internal static string Wybierz_certyfikat_z_listy
        {
            get
            {
                return ResourceManager.GetString("Wybierz_certyfikat_z_listy", resourceCulture);
            }
        }

        internal static string Wystąpił_nieoczekiwany_błąd_
        {
            get
            {
                return ResourceManager.GetString("Wystąpił_nieoczekiwany_błąd_", resourceCulture);
            }
        }

        internal static string Wysyłanie_wiadomości_SMS
        {
            get
            {
                return ResourceManager.GetString("Wysyłanie_wiadomości_SMS", resourceCulture);
            }
        }

        internal static string WyszukajWydrukPresenter_Znalezione_funkcje_dodatkowe_i_ich_zestawy_zawierajace_w_nazwie_ciag_0
        {
            get
            {
                return ResourceManager.GetString("WyszukajWydrukPresenter_Znalezione_funkcje_dodatkowe_i_ich_zestawy_zawierajace_w_nazwie_ciag_0", resourceCulture);
            }
        }

        internal static string WyszukajWydrukPresenter_Znalezione_wydruki_i_zestawy_wydrukow_zawierajace_w_nazwie_ciag_0
        {
            get
            {
                return ResourceManager.GetString("WyszukajWydrukPresenter_Znalezione_wydruki_i_zestawy_wydrukow_zawierajace_w_nazwie_ciag_0", resourceCulture);
            }
        }

        internal static string ZapisNagranegoAutoTestuWydrukuPresenter_Modul_0_szczegoly
        {
            get
            {
                return ResourceManager.GetString("ZapisNagranegoAutoTestuWydrukuPresenter_Modul_0_szczegoly", resourceCulture);
            }
        }
    }
}
