namespace Optima.Common.View.WinForms.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Ten plik klasy został wygenerowany przez narzędzie StronglyTypedResourceBuilder
    // klasa za pomocą narządzia typu ResGen lub programu Visual Studio.
    // Aby dodać lub usunąć składową, należy edytować plik .ResX, a następnie ponownie uruchomić ResGen
    // z opcją /str lub ponownie skompilować projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Wydruki_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Wydruki_Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.Properties.Wydruki.Resources", typeof(Wydruki_Resources));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        /// <summary>
        ///   Looks up a localized string similar to Binarny format Crystal Reports.
        /// </summary>
        internal static string _Binarny_format_Crystal_Reports_ {
            get {
                return ResourceManager.GetString("_Binarny_format_Crystal_Reports_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Binarny format sPrint.
        /// </summary>
        internal static string _Binarny_format_sPrint {
            get {
                return ResourceManager.GetString("_Binarny_format_sPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to błąd odczytu.
        /// </summary>
        internal static string _błąd_odczytu_ {
            get {
                return ResourceManager.GetString("_błąd_odczytu_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to brak.
        /// </summary>
        internal static string _brak_ {
            get {
                return ResourceManager.GetString("_brak_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to wydruki ACK.
        /// </summary>
        internal static string AccountingOfficeClientsPrintoutsPopupLinkText {
            get {
                return ResourceManager.GetString("AccountingOfficeClientsPrintoutsPopupLinkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wydruki, które możemy wykonać z tego miejsca w ERP Optima, nie wykorzystają automatyzacji. Nie mają bowiem zdefiniowanego, specjalnego folderu, a podpis będzie zapisany w podkatalogu pracownika na dysku X.  Można natomiast wysłać wydruki pocztą e-mail w sposób zautomatyzowany. Z poziomu ACK można także przeglądać wydruki i odsyłać akceptację zbiorczo. Ta metoda jest jednak znacznie wolniejsza od akceptacji wydruków poprzez drukarkę sieciową.
        ///
        ///.
        /// </summary>
        internal static string AccountingOfficeClientsPrintoutsPopupText {
            get {
                return ResourceManager.GetString("AccountingOfficeClientsPrintoutsPopupText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wyślij.
        /// </summary>
        internal static string AkcjaWyślij {
            get {
                return ResourceManager.GetString("AkcjaWyślij", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to bieżący widok.
        /// </summary>
        internal static string Bieżący_widok {
            get {
                return ResourceManager.GetString("Bieżący_widok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nie udało się wczytywanie parametrów dynamicznych zawartych w definicji wydruku. 
        ///
        ///Informacje dotyczące tego zadania:
        ///- identyfikator zadania: {0}
        ///- numer zestawu wydruków: {1}
        ///- numer wydruku: {2}
        ///- nazwa pliku definicji: {3}
        ///- opis błędu: {4}.
        /// </summary>
        internal static string Błąd_wczytywania_parametrów_dynamicznych_definicji {
            get {
                return ResourceManager.GetString("Błąd_wczytywania_parametrów_dynamicznych_definicji", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Czy napewno chcesz usunąć wybrany element? Elementy, które zawiera zostaną odłączone (nie będą usunięte).
        /// </summary>
        internal static string Czy_napewno_chcesz_usunąć_wybrany_element_Elementy_które_zawiera_zostaną_odłączone {
            get {
                return ResourceManager.GetString("Czy_napewno_chcesz_usunąć_wybrany_element_Elementy_które_zawiera_zostaną_odłączone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data.
        /// </summary>
        internal static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to dodaj format wydruku.
        /// </summary>
        internal static string Dodaj_format_wydruku {
            get {
                return ResourceManager.GetString("Dodaj_format_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj funkcję dodatkową.
        /// </summary>
        internal static string Dodaj_funkcję_dodatkową {
            get {
                return ResourceManager.GetString("Dodaj_funkcję_dodatkową", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj niepodłącozny wydruk.
        /// </summary>
        internal static string Dodaj_niepodłącozny_wydruk {
            get {
                return ResourceManager.GetString("Dodaj_niepodłącozny_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj niepodłączony wydruk.
        /// </summary>
        internal static string Dodaj_niepodłączony_wydruk {
            get {
                return ResourceManager.GetString("Dodaj_niepodłączony_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj wydruk.
        /// </summary>
        internal static string Dodaj_wydruk {
            get {
                return ResourceManager.GetString("Dodaj_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj wydruk do tego zestawu.
        /// </summary>
        internal static string Dodaj_wydruk_do_tego_zestawu {
            get {
                return ResourceManager.GetString("Dodaj_wydruk_do_tego_zestawu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj zestaw do tego kontekstu.
        /// </summary>
        internal static string Dodaj_zestaw_do_tego_kontekstu {
            get {
                return ResourceManager.GetString("Dodaj_zestaw_do_tego_kontekstu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj zestaw funkcji dodatkowych.
        /// </summary>
        internal static string Dodaj_zestaw_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Dodaj_zestaw_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj zestaw funkcji dodatkowych i podłącz w tym miejscu.
        /// </summary>
        internal static string Dodaj_zestaw_funkcji_dodatkowych_i_podłącz_w_tym_miejscu {
            get {
                return ResourceManager.GetString("Dodaj_zestaw_funkcji_dodatkowych_i_podłącz_w_tym_miejscu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj zestaw wydruków.
        /// </summary>
        internal static string Dodaj_zestaw_wydruków {
            get {
                return ResourceManager.GetString("Dodaj_zestaw_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dodaj zestaw wydruków i podłącz w tym miejscu.
        /// </summary>
        internal static string Dodaj_zestaw_wydruków_i_podłącz_w_tym_miejscu {
            get {
                return ResourceManager.GetString("Dodaj_zestaw_wydruków_i_podłącz_w_tym_miejscu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drukuj.
        /// </summary>
        internal static string Drukuj {
            get {
                return ResourceManager.GetString("Drukuj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Konteksty.
        /// </summary>
        internal static string Drzewo_Wydrukow_Poziom_Kontekstów {
            get {
                return ResourceManager.GetString("Drzewo_Wydrukow_Poziom_Kontekstów", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedury.
        /// </summary>
        internal static string Drzewo_Wydrukow_Poziom_Procedur {
            get {
                return ResourceManager.GetString("Drzewo_Wydrukow_Poziom_Procedur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procedura.
        /// </summary>
        internal static string Drzewo_Wydrukow_Poziom_Procedury {
            get {
                return ResourceManager.GetString("Drzewo_Wydrukow_Poziom_Procedury", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wydruki.
        /// </summary>
        internal static string Drzewo_Wydrukow_Poziom_Wydruków {
            get {
                return ResourceManager.GetString("Drzewo_Wydrukow_Poziom_Wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zestawy wydruków.
        /// </summary>
        internal static string Drzewo_Wydrukow_Poziom_Zestawów_wydruków {
            get {
                return ResourceManager.GetString("Drzewo_Wydrukow_Poziom_Zestawów_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Poziomy.
        /// </summary>
        internal static string Drzewo_Wydrukow_Poziomy {
            get {
                return ResourceManager.GetString("Drzewo_Wydrukow_Poziomy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to brak.
        /// </summary>
        internal static string Duplex_Brak {
            get {
                return ResourceManager.GetString("Duplex_Brak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Domyślnie.
        /// </summary>
        internal static string Duplex_Domyślnie {
            get {
                return ResourceManager.GetString("Duplex_Domyślnie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pionowo.
        /// </summary>
        internal static string Duplex_Pionowo {
            get {
                return ResourceManager.GetString("Duplex_Pionowo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Poziomo.
        /// </summary>
        internal static string Duplex_Poziomo {
            get {
                return ResourceManager.GetString("Duplex_Poziomo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edycja definicji wydruku.
        /// </summary>
        internal static string Edycja_definicji_wydruku {
            get {
                return ResourceManager.GetString("Edycja_definicji_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edycja zestawu funkcji dodatkowych.
        /// </summary>
        internal static string Edycja_zestawu_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Edycja_zestawu_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edycja zestawu wydruków.
        /// </summary>
        internal static string Edycja_zestawu_wydruków {
            get {
                return ResourceManager.GetString("Edycja_zestawu_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edytuj warunek podłączenia.
        /// </summary>
        internal static string Edytuj_warunek_podłączenia {
            get {
                return ResourceManager.GetString("Edytuj_warunek_podłączenia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edytuj warunek podłączenia wydruku do zestawu.
        /// </summary>
        internal static string Edytuj_warunek_podłączenia_wydruku {
            get {
                return ResourceManager.GetString("Edytuj_warunek_podłączenia_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edytuj warunek podłączenia zestawu.
        /// </summary>
        internal static string Edytuj_warunek_podłączenia_zestawu {
            get {
                return ResourceManager.GetString("Edytuj_warunek_podłączenia_zestawu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edytuj wydruk.
        /// </summary>
        internal static string Edytuj_wydruk {
            get {
                return ResourceManager.GetString("Edytuj_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edytuj zestaw.
        /// </summary>
        internal static string Edytuj_zestaw {
            get {
                return ResourceManager.GetString("Edytuj_zestaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eksport do pliku.
        /// </summary>
        internal static string Eksport_do_pliku {
            get {
                return ResourceManager.GetString("Eksport_do_pliku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eksport mapy węła.
        /// </summary>
        internal static string Eksport_mapy_węzła {
            get {
                return ResourceManager.GetString("Eksport_mapy_węzła", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eksport/import definicji wydruków.
        /// </summary>
        internal static string EksportImport_definicji_wydruków {
            get {
                return ResourceManager.GetString("EksportImport_definicji_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eksportuj wydruki do pliku XML.
        /// </summary>
        internal static string Eksportuj_wydruki_do_pliku_XML {
            get {
                return ResourceManager.GetString("Eksportuj_wydruki_do_pliku_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Eksportuj zestaw wydruków do pliku XML.
        /// </summary>
        internal static string Eksportuj_zestaw_wydruków_do_pliku_XML {
            get {
                return ResourceManager.GetString("Eksportuj_zestaw_wydruków_do_pliku_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder zapisu.
        /// </summary>
        internal static string Folder_zapisu {
            get {
                return ResourceManager.GetString("Folder_zapisu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder {0} nie istnieje.
        /// </summary>
        internal static string FolderNieIstnieje {
            get {
                return ResourceManager.GetString("FolderNieIstnieje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Formaty eksportu wydruku.
        /// </summary>
        internal static string FormatyEksportuWydruku {
            get {
                return ResourceManager.GetString("FormatyEksportuWydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Funkcja dodatkowa została zablokowana do edycji przez operatora {0}. Administrator może ją edytować, ale operator nie będzie mógł zapisać wprowadzanych zmian..
        /// </summary>
        internal static string Funkcja_dodatkowa_została_zablokowana_do_edycji_przez_operatora_Administrator_może_ją_edytować_ale_operator_nie_będzie_mógł_zapisać_wprowadzanych_zmian {
            get {
                return ResourceManager.GetString("Funkcja_dodatkowa_została_zablokowana_do_edycji_przez_operatora_Administrator_może_ją_edytować_ale_operator_nie_będzie_mógł_zapisać_wprowadzanych_zmian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Funkcja dodatkowa została zablokowana do edycji przez operatora {0}. Może ją edytować ten operator lub administrator..
        /// </summary>
        internal static string Funkcja_dodatkowa_została_zablokowana_do_edycji_przez_operatora_Może_ją_edytować_ten_operator_lub_administrator {
            get {
                return ResourceManager.GetString("Funkcja_dodatkowa_została_zablokowana_do_edycji_przez_operatora_Może_ją_edytować_ten_operator_lub_administrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Funkcje dodatkowe.
        /// </summary>
        internal static string Funkcje_dodatkowe {
            get {
                return ResourceManager.GetString("Funkcje_dodatkowe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID wydruku: [0].
        /// </summary>
        internal static string ID_wydruku_0 {
            get {
                return ResourceManager.GetString("ID_wydruku_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID zestawu funkcji dodatkowych.
        /// </summary>
        internal static string Id_zestawu_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Id_zestawu_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID zestawu wydruków.
        /// </summary>
        internal static string Id_zestawu_wydruków {
            get {
                return ResourceManager.GetString("Id_zestawu_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID źródła ([0]). (zestawu funkcji dodatkowych).
        /// </summary>
        internal static string ID_źródła__zestawu_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("ID_źródła__zestawu_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ID źródła ([0]). (zestawu wydruków).
        /// </summary>
        internal static string ID_źródła__zestawu_wydruków {
            get {
                return ResourceManager.GetString("ID_źródła__zestawu_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importuj wydruki z pliku XML.
        /// </summary>
        internal static string Importuj_wydruki_z_pliku_XML {
            get {
                return ResourceManager.GetString("Importuj_wydruki_z_pliku_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importuj zestawy z pliku XML.
        /// </summary>
        internal static string Importuj_zestawy_z_pliku_XML {
            get {
                return ResourceManager.GetString("Importuj_zestawy_z_pliku_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Klonuj funkcję dodatkową.
        /// </summary>
        internal static string Klonuj_funkcję_dodatkową {
            get {
                return ResourceManager.GetString("Klonuj_funkcję_dodatkową", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Klonuj wydruk.
        /// </summary>
        internal static string Klonuj_wydruk {
            get {
                return ResourceManager.GetString("Klonuj_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Klonuj zestaw funkcji dodatkowych.
        /// </summary>
        internal static string Klonuj_zestaw_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Klonuj_zestaw_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Klonuj zestaw wydruków.
        /// </summary>
        internal static string Klonuj_zestaw_wydruków {
            get {
                return ResourceManager.GetString("Klonuj_zestaw_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nazwa.
        /// </summary>
        internal static string Kolumna_Nazwa {
            get {
                return ResourceManager.GetString("Kolumna_Nazwa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Typ.
        /// </summary>
        internal static string Kolumna_Typ {
            get {
                return ResourceManager.GetString("Kolumna_Typ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wartość.
        /// </summary>
        internal static string Kolumna_Wartość {
            get {
                return ResourceManager.GetString("Kolumna_Wartość", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Konfiguracja funkcji dodatkowych.
        /// </summary>
        internal static string Konfiguracja_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Konfiguracja_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Konfiguracja wydruków.
        /// </summary>
        internal static string Konfiguracja_wydruków {
            get {
                return ResourceManager.GetString("Konfiguracja_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Konfiguracja szablonów e-mail.
        /// </summary>
        internal static string KonfiguracjaSzablonuMailView_Konfiguracja_szablonow_e_mail {
            get {
                return ResourceManager.GetString("KonfiguracjaSzablonuMailView_Konfiguracja_szablonow_e_mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Konfiguracja szablonów SMS.
        /// </summary>
        internal static string KonfiguracjaSzablonuMailView_Konfiguracja_szablonow_SMS {
            get {
                return ResourceManager.GetString("KonfiguracjaSzablonuMailView_Konfiguracja_szablonow_SMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odłącz szablon.
        /// </summary>
        internal static string KonfiguracjaSzablonuMailView_Odlacz_szablon {
            get {
                return ResourceManager.GetString("KonfiguracjaSzablonuMailView_Odlacz_szablon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panel konfiguracji szablonów e-mail.
        /// </summary>
        internal static string KonfiguracjaSzablonuMailView_Panel_konfiguracji_szablonow_e_mail {
            get {
                return ResourceManager.GetString("KonfiguracjaSzablonuMailView_Panel_konfiguracji_szablonow_e_mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Panel konfiguracji szablonów SMS.
        /// </summary>
        internal static string KonfiguracjaSzablonuMailView_Panel_konfiguracji_szablonow_SMS {
            get {
                return ResourceManager.GetString("KonfiguracjaSzablonuMailView_Panel_konfiguracji_szablonow_SMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłącz szablon.
        /// </summary>
        internal static string KonfiguracjaSzablonuMailView_Podlacz_szablon {
            get {
                return ResourceManager.GetString("KonfiguracjaSzablonuMailView_Podlacz_szablon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Szablony e-mail.
        /// </summary>
        internal static string KonfiguracjaSzablonuMailView_Szablony_e_mail {
            get {
                return ResourceManager.GetString("KonfiguracjaSzablonuMailView_Szablony_e_mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Szablony SMS.
        /// </summary>
        internal static string KonfiguracjaSzablonuMailView_Szablony_SMS {
            get {
                return ResourceManager.GetString("KonfiguracjaSzablonuMailView_Szablony_SMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ładowanie danych....
        /// </summary>
        internal static string Ładowanie_danych {
            get {
                return ResourceManager.GetString("Ładowanie_danych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to liczba całkowita.
        /// </summary>
        internal static string Liczba_calkowita {
            get {
                return ResourceManager.GetString("Liczba_calkowita", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to liczba rzeczywista.
        /// </summary>
        internal static string Liczba_rzeczywista {
            get {
                return ResourceManager.GetString("Liczba_rzeczywista", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Liczba znalezionych pozycji.
        /// </summary>
        internal static string Liczba_znalezionych_pozycji {
            get {
                return ResourceManager.GetString("Liczba_znalezionych_pozycji", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lista funkcji dodatkowych.
        /// </summary>
        internal static string Lista_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Lista_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lista niepodłączonych wydruków.
        /// </summary>
        internal static string Lista_niepodłączonych_wydruków {
            get {
                return ResourceManager.GetString("Lista_niepodłączonych_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lista wydruków.
        /// </summary>
        internal static string Lista_wydruków {
            get {
                return ResourceManager.GetString("Lista_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lista zestawów wydruków.
        /// </summary>
        internal static string Lista_zestawów_wydruków {
            get {
                return ResourceManager.GetString("Lista_zestawów_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lista zestawów wydruków i wydruków.
        /// </summary>
        internal static string Lista_zestawów_wydruków_i_wydruków {
            get {
                return ResourceManager.GetString("Lista_zestawów_wydruków_i_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lista zestawów wydruków niepodłączonych do jakiegokolwiek wywołania.
        /// </summary>
        internal static string Lista_zestawów_wydruków_niepodłączonych_do_jakiegokolwiek_wywołania {
            get {
                return ResourceManager.GetString("Lista_zestawów_wydruków_niepodłączonych_do_jakiegokolwiek_wywołania", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lista szablonów e-mail.
        /// </summary>
        internal static string ListaSzablonowMailView_Lista_szablonow_e_mail {
            get {
                return ResourceManager.GetString("ListaSzablonowMailView_Lista_szablonow_e_mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lista szablonów SMS.
        /// </summary>
        internal static string ListaSzablonowMailView_Lista_szablonow_SMS {
            get {
                return ResourceManager.GetString("ListaSzablonowMailView_Lista_szablonow_SMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LookUp.
        /// </summary>
        internal static string LookUp {
            get {
                return ResourceManager.GetString("LookUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nazwa makra.
        /// </summary>
        internal static string MacrosListView_Nazwa_makra {
            get {
                return ResourceManager.GetString("MacrosListView_Nazwa_makra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opis.
        /// </summary>
        internal static string MacrosListView_Opis {
            get {
                return ResourceManager.GetString("MacrosListView_Opis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mapy węzłów definiujących wydruki i funkcje dodatkowe.
        /// </summary>
        internal static string Mapy_węzłów_wydruków_i_funkcji {
            get {
                return ResourceManager.GetString("Mapy_węzłów_wydruków_i_funkcji", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to na starcie.
        /// </summary>
        internal static string na_starcie {
            get {
                return ResourceManager.GetString("na_starcie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to na starcie, po zapisie.
        /// </summary>
        internal static string na_starcie_po_zapisie {
            get {
                return ResourceManager.GetString("na_starcie_po_zapisie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to na starcie, przed zapisem.
        /// </summary>
        internal static string na_starcie_przed_zapisem {
            get {
                return ResourceManager.GetString("na_starcie_przed_zapisem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to na starcie, przed zapisem i po zapisie.
        /// </summary>
        internal static string na_starcie_przed_zapisem_po_zapisie {
            get {
                return ResourceManager.GetString("na_starcie_przed_zapisem_po_zapisie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nazwa pliku nie może zawierać żadnego z następujących znaków: [0].
        /// </summary>
        internal static string Nazwa_pliku_nie_może_zawierać_żadnego_z_następujących_znaków_0 {
            get {
                return ResourceManager.GetString("Nazwa_pliku_nie_może_zawierać_żadnego_z_następujących_znaków_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nazwa zestawu funkcji dodatkowych.
        /// </summary>
        internal static string Nazwa_zestawu_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Nazwa_zestawu_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nazwa zestawu wydruków.
        /// </summary>
        internal static string Nazwa_zestawu_wydruków {
            get {
                return ResourceManager.GetString("Nazwa_zestawu_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Można edytować warunek podłączenia tylko dla zestawów wydruków i jako wywołanie funkcji dodatkowej bezpośrednio z dokumentu. Nie można edytować warunków podłączenia dla wydruków i funkcji dodatkowych w drzewie map dokumentów (podłączenia stałe)..
        /// </summary>
        internal static string Nie_można_edytować_warunku_podłączenia_dla_tego_węzła {
            get {
                return ResourceManager.GetString("Nie_można_edytować_warunku_podłączenia_dla_tego_węzła", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nie określono domyślnego urządzenia wydruku dla tej funkcji dodatkowej. Ta funkcja jest niedostępna.
        /// </summary>
        internal static string Nie_określono_domyślnego_urządzenia_wydruku__funkcji_dodatkowej {
            get {
                return ResourceManager.GetString("Nie_określono_domyślnego_urządzenia_wydruku__funkcji_dodatkowej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to nr klucza.
        /// </summary>
        internal static string nr_klucza {
            get {
                return ResourceManager.GetString("nr_klucza", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Obniż.
        /// </summary>
        internal static string Obniż {
            get {
                return ResourceManager.GetString("Obniż", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odbezpiecz wydruk.
        /// </summary>
        internal static string Odbezpiecz_wydruk {
            get {
                return ResourceManager.GetString("Odbezpiecz_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odbezpiecz zestaw funkcji dodatkowych.
        /// </summary>
        internal static string Odbezpiecz_zestaw_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Odbezpiecz_zestaw_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odbezpiecz zestaw wydruków.
        /// </summary>
        internal static string Odbezpiecz_zestaw_wydruków {
            get {
                return ResourceManager.GetString("Odbezpiecz_zestaw_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odłącz.
        /// </summary>
        internal static string Odłącz {
            get {
                return ResourceManager.GetString("Odłącz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odłącz funkcję dodatkową.
        /// </summary>
        internal static string Odłącz_funkcję_dodatkową {
            get {
                return ResourceManager.GetString("Odłącz_funkcję_dodatkową", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odłącz wydruk.
        /// </summary>
        internal static string Odłącz_wydruk {
            get {
                return ResourceManager.GetString("Odłącz_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odłącz zestaw.
        /// </summary>
        internal static string Odłącz_zestaw {
            get {
                return ResourceManager.GetString("Odłącz_zestaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odłącz zestaw funkcji dodatkowych.
        /// </summary>
        internal static string Odłącz_zestaw_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Odłącz_zestaw_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odłącz zestaw wydruków.
        /// </summary>
        internal static string Odłącz_zestaw_wydruków {
            get {
                return ResourceManager.GetString("Odłącz_zestaw_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odtwarzanie standardowych wydruków i funkcji dodatkowych.
        /// </summary>
        internal static string Odtwarzanie_standardowych_wydruków_i_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Odtwarzanie_standardowych_wydruków_i_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odznacz kopie elektroniczne dla wydruków.
        /// </summary>
        internal static string Odznacz_kopie_elektroniczne_dla_wydruków {
            get {
                return ResourceManager.GetString("Odznacz_kopie_elektroniczne_dla_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Odznacz podpis cyfrowy dla plików pdf.
        /// </summary>
        internal static string Odznacz_podpis_cyfrowy_dla_plików_pdf {
            get {
                return ResourceManager.GetString("Odznacz_podpis_cyfrowy_dla_plików_pdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ogranicz wyświetlanie na tym panelu tylko do bieżącej procedury.
        /// </summary>
        internal static string Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury {
            get {
                return ResourceManager.GetString("Ogranicz_wyświetlanie_na_tym_panelu_tylko_do_bieżącej_procedury", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operacja wykonana pomyślnie.
        /// </summary>
        internal static string Operacja_wykonana_pomyślnie {
            get {
                return ResourceManager.GetString("Operacja_wykonana_pomyślnie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Otwórz plik sterujący....
        /// </summary>
        internal static string Otwórz_plik_sterujący {
            get {
                return ResourceManager.GetString("Otwórz_plik_sterujący", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parametry przekazywane z aplikacji do funkcji dodatkowej.
        /// </summary>
        internal static string Parametry_przekazywane_z_aplikacji_do_funkcji_dodatkowej {
            get {
                return ResourceManager.GetString("Parametry_przekazywane_z_aplikacji_do_funkcji_dodatkowej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parametry przekazywane z aplikacji do wydruku.
        /// </summary>
        internal static string Parametry_przekazywane_z_aplikacji_do_wydruku {
            get {
                return ResourceManager.GetString("Parametry_przekazywane_z_aplikacji_do_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plik docelowy eksportu.
        /// </summary>
        internal static string Plik_docelowy_eksportu {
            get {
                return ResourceManager.GetString("Plik_docelowy_eksportu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plik docelowy eksportu do XML.
        /// </summary>
        internal static string Plik_docelowy_eksportu_do_XML {
            get {
                return ResourceManager.GetString("Plik_docelowy_eksportu_do_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plik docelowy importu z XML.
        /// </summary>
        internal static string Plik_docelowy_importu_z_XML {
            get {
                return ResourceManager.GetString("Plik_docelowy_importu_z_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plik mapy wydruków.
        /// </summary>
        internal static string Plik_mapy_wydruków {
            get {
                return ResourceManager.GetString("Plik_mapy_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to plik XML.
        /// </summary>
        internal static string Plik_XML {
            get {
                return ResourceManager.GetString("Plik_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pliki.
        /// </summary>
        internal static string Pliki {
            get {
                return ResourceManager.GetString("Pliki", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pliki Crystal Reports.
        /// </summary>
        internal static string Pliki_Crystal_Reports {
            get {
                return ResourceManager.GetString("Pliki_Crystal_Reports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pliki GenRap.
        /// </summary>
        internal static string Pliki_GenRap {
            get {
                return ResourceManager.GetString("Pliki_GenRap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pliki PDF.
        /// </summary>
        internal static string Pliki_PDF {
            get {
                return ResourceManager.GetString("Pliki_PDF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pliki sPrint.
        /// </summary>
        internal static string Pliki_sPrint {
            get {
                return ResourceManager.GetString("Pliki_sPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pliki XML.
        /// </summary>
        internal static string Pliki_XML {
            get {
                return ResourceManager.GetString("Pliki_XML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Po zapisaniu zmian.
        /// </summary>
        internal static string Po_zapisaniu_zmian {
            get {
                return ResourceManager.GetString("Po_zapisaniu_zmian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to po zapisie.
        /// </summary>
        internal static string po_zapisie {
            get {
                return ResourceManager.GetString("po_zapisie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podaj hasło do zaszyfrowania pliku pdf:.
        /// </summary>
        internal static string Podaj_haslo_do_zaszyfrowania_pdf {
            get {
                return ResourceManager.GetString("Podaj_haslo_do_zaszyfrowania_pdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podaj hasło do zaszyfrowania pliku pdf dla pracowników bez peselu i daty ur:.
        /// </summary>
        internal static string Podaj_haslo_do_zaszyfrowania_pdf_dla_pracownikow_bez_peselu_i_daty_ur {
            get {
                return ResourceManager.GetString("Podaj_haslo_do_zaszyfrowania_pdf_dla_pracownikow_bez_peselu_i_daty_ur", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podaj jednorazowe hasło do zaszyfrowania pliku pdf:.
        /// </summary>
        internal static string Podaj_jednorazowe_haslo_do_zaszyfrowania_pdf {
            get {
                return ResourceManager.GetString("Podaj_jednorazowe_haslo_do_zaszyfrowania_pdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podany plik może już istnieć. Kliknij Tak, aby wybrać inną nazwę pliku.
        ///Kliknij Nie, aby podany plik nadpisać..
        /// </summary>
        internal static string Podany_plik_już_istnieje_nadpisać {
            get {
                return ResourceManager.GetString("Podany_plik_już_istnieje_nadpisać", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podgląd.
        /// </summary>
        internal static string Podgląd {
            get {
                return ResourceManager.GetString("Podgląd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podgląd wydruku ([0]).
        /// </summary>
        internal static string Podgląd_wydruku_Crystal_0 {
            get {
                return ResourceManager.GetString("Podgląd_wydruku_Crystal_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłącz.
        /// </summary>
        internal static string Podłącz {
            get {
                return ResourceManager.GetString("Podłącz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłącz funkcję dodatkową.
        /// </summary>
        internal static string Podłącz_funkcję_dodatkową {
            get {
                return ResourceManager.GetString("Podłącz_funkcję_dodatkową", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłącz wydruk.
        /// </summary>
        internal static string Podłącz_wydruk {
            get {
                return ResourceManager.GetString("Podłącz_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłącz wydruk do tego zestawu.
        /// </summary>
        internal static string Podłącz_wydruk_do_tego_zestawu {
            get {
                return ResourceManager.GetString("Podłącz_wydruk_do_tego_zestawu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłącz zestaw.
        /// </summary>
        internal static string Podłącz_zestaw {
            get {
                return ResourceManager.GetString("Podłącz_zestaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłącz zestaw do tego kontekstu.
        /// </summary>
        internal static string Podłącz_zestaw_do_tego_kontekstu {
            get {
                return ResourceManager.GetString("Podłącz_zestaw_do_tego_kontekstu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłącz zestaw funkcji dodatkowych.
        /// </summary>
        internal static string Podłącz_zestaw_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Podłącz_zestaw_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłącz zestaw wydruków.
        /// </summary>
        internal static string Podłącz_zestaw_wydruków {
            get {
                return ResourceManager.GetString("Podłącz_zestaw_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłączenia zestawu funkcji dodatkowych.
        /// </summary>
        internal static string Podłączenia_zestawu_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Podłączenia_zestawu_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podłączenia zestawu wydruków.
        /// </summary>
        internal static string Podłączenia_zestawu_wydruków {
            get {
                return ResourceManager.GetString("Podłączenia_zestawu_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podnieś.
        /// </summary>
        internal static string Podnieś {
            get {
                return ResourceManager.GetString("Podnieś", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pokazuj tylko wypełnione konteksty i procedury na tym panelu.
        /// </summary>
        internal static string Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu {
            get {
                return ResourceManager.GetString("Pokazuj_tylko_wypełnione_konteksty_i_procedury_na_tym_panelu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pole nie może być puste.
        /// </summary>
        internal static string Pole_nie_może_być_puste {
            get {
                return ResourceManager.GetString("Pole_nie_może_być_puste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to przed zapisem.
        /// </summary>
        internal static string przed_zapisem {
            get {
                return ResourceManager.GetString("przed_zapisem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to przed zapisem, po zapisie.
        /// </summary>
        internal static string przed_zapisem_po_zapisie {
            get {
                return ResourceManager.GetString("przed_zapisem_po_zapisie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Przed zapisaniem zmian.
        /// </summary>
        internal static string Przed_zapisem_zmian {
            get {
                return ResourceManager.GetString("Przed_zapisem_zmian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Przegląd funkcji dodatkowych.
        /// </summary>
        internal static string Przegląd_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Przegląd_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Przegląd wydruków.
        /// </summary>
        internal static string Przegląd_wydruków {
            get {
                return ResourceManager.GetString("Przegląd_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Przestaw domyślny dla operatorów bez indywidualnie ustawionego wydruku domyślnego.
        /// </summary>
        internal static string Przestaw_domyślny_dla_operatorów_bez_indywidualnie_ustawionego_wydruku_domyślnego {
            get {
                return ResourceManager.GetString("Przestaw_domyślny_dla_operatorów_bez_indywidualnie_ustawionego_wydruku_domyślnego", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Przy uruchamianiu okna, przygotuj do edycji.
        /// </summary>
        internal static string Przy_uruchamianiu_okna {
            get {
                return ResourceManager.GetString("Przy_uruchamianiu_okna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pytanie.
        /// </summary>
        internal static string Pytanie {
            get {
                return ResourceManager.GetString("Pytanie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Szukaj....
        /// </summary>
        internal static string SzukajDot3 {
            get {
                return ResourceManager.GetString("SzukajDot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tekst.
        /// </summary>
        internal static string Tekst {
            get {
                return ResourceManager.GetString("Tekst", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ten wydruk jest domyślny dla operatorów bez indywidualnie ustawionego wydruku domyślnego.
        /// </summary>
        internal static string ten_wydruk_jest_domyślny_dla_operatorów_bez_indywidualnie_ustawionego_wydruku_domyślnego {
            get {
                return ResourceManager.GetString("ten_wydruk_jest_domyślny_dla_operatorów_bez_indywidualnie_ustawionego_wydruku_domyślnego", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ten wydruk jest dostępny dla operatora [0].
        /// </summary>
        internal static string Ten_wydruk_jest_dostępny_dla_operatora_0 {
            get {
                return ResourceManager.GetString("Ten_wydruk_jest_dostępny_dla_operatora_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ten wydruk jest dostępny i domyślny dla operatora [0].
        /// </summary>
        internal static string Ten_wydruk_jest_dostępny_i_domyślny_dla_operatora_0 {
            get {
                return ResourceManager.GetString("Ten_wydruk_jest_dostępny_i_domyślny_dla_operatora_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ten wydruk jest zablokowany dla operatora [0].
        /// </summary>
        internal static string Ten_wydruk_jest_zablokowany_dla_operatora_0 {
            get {
                return ResourceManager.GetString("Ten_wydruk_jest_zablokowany_dla_operatora_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do pliku.
        /// </summary>
        internal static string TypUrzadzenia_do_pliku {
            get {
                return ResourceManager.GetString("TypUrzadzenia_do_pliku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Domyślne.
        /// </summary>
        internal static string TypUrzadzenia_Domyślne {
            get {
                return ResourceManager.GetString("TypUrzadzenia_Domyślne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drukarka.
        /// </summary>
        internal static string TypUrzadzenia_drukarka {
            get {
                return ResourceManager.GetString("TypUrzadzenia_drukarka", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drukarka domyślna.
        /// </summary>
        internal static string TypUrzadzenia_Drukarka_domyślna {
            get {
                return ResourceManager.GetString("TypUrzadzenia_Drukarka_domyślna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drukarka inna.
        /// </summary>
        internal static string TypUrzadzenia_Drukarka_inna {
            get {
                return ResourceManager.GetString("TypUrzadzenia_Drukarka_inna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ekran.
        /// </summary>
        internal static string TypUrzadzenia_ekran {
            get {
                return ResourceManager.GetString("TypUrzadzenia_ekran", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email.
        /// </summary>
        internal static string TypUrzadzenia_Email {
            get {
                return ResourceManager.GetString("TypUrzadzenia_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plik eksportu.
        /// </summary>
        internal static string TypUrzadzenia_Plik_eksportu {
            get {
                return ResourceManager.GetString("TypUrzadzenia_Plik_eksportu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Podgląd.
        /// </summary>
        internal static string TypUrzadzenia_Podgląd {
            get {
                return ResourceManager.GetString("TypUrzadzenia_Podgląd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Z aplikacji.
        /// </summary>
        internal static string TypUrzadzenia_Uruchomienie {
            get {
                return ResourceManager.GetString("TypUrzadzenia_Uruchomienie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to udostępniania wydruków.
        /// </summary>
        internal static string udostępniania_wydruków {
            get {
                return ResourceManager.GetString("udostępniania_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drukarka.
        /// </summary>
        internal static string UrzadzenieWydruku_Drukarka {
            get {
                return ResourceManager.GetString("UrzadzenieWydruku_Drukarka", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drukarka inna....
        /// </summary>
        internal static string UrzadzenieWydruku_Drukarka_inna_dot3 {
            get {
                return ResourceManager.GetString("UrzadzenieWydruku_Drukarka_inna_dot3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ustalenie wartości parametrów funkcji dodatkowej [0]....
        /// </summary>
        internal static string Ustalenie_wartości_parametrów_funkcji_dodatkowej {
            get {
                return ResourceManager.GetString("Ustalenie_wartości_parametrów_funkcji_dodatkowej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ustaw hasło dla wydruku....
        /// </summary>
        internal static string Ustaw_hasło_dla_wydruku {
            get {
                return ResourceManager.GetString("Ustaw_hasło_dla_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ustaw hasło do wydruku....
        /// </summary>
        internal static string Ustaw_hasło_do_wydruku {
            get {
                return ResourceManager.GetString("Ustaw_hasło_do_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ustaw jako domyślny dla mnie.
        /// </summary>
        internal static string Ustaw_jako_domyślny_dla_mnie_ {
            get {
                return ResourceManager.GetString("Ustaw_jako_domyślny_dla_mnie_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ustaw kopie elektroniczne dla wydruków.
        /// </summary>
        internal static string Ustaw_kopie_elektroniczne_dla_wydruków {
            get {
                return ResourceManager.GetString("Ustaw_kopie_elektroniczne_dla_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ustaw podpis cyfrowy dla plików pdf.
        /// </summary>
        internal static string Ustaw_podpis_cyfrowy_dla_plików_pdf {
            get {
                return ResourceManager.GetString("Ustaw_podpis_cyfrowy_dla_plików_pdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Usuń format wydruku.
        /// </summary>
        internal static string Usuń_format_wydruku {
            get {
                return ResourceManager.GetString("Usuń_format_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Usuń funkcję dodatkową.
        /// </summary>
        internal static string Usuń_funkcję_dodatkową {
            get {
                return ResourceManager.GetString("Usuń_funkcję_dodatkową", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Usuń wydruk.
        /// </summary>
        internal static string Usuń_wydruk {
            get {
                return ResourceManager.GetString("Usuń_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Usuń zestaw.
        /// </summary>
        internal static string Usuń_zestaw {
            get {
                return ResourceManager.GetString("Usuń_zestaw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Usuń zestaw funkcji dodatkowych.
        /// </summary>
        internal static string Usuń_zestaw_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Usuń_zestaw_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Usuń zestaw wydruków.
        /// </summary>
        internal static string Usuń_zestaw_wydruków {
            get {
                return ResourceManager.GetString("Usuń_zestaw_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to w bazie.
        /// </summary>
        internal static string w_bazie {
            get {
                return ResourceManager.GetString("w_bazie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to w IBARD.
        /// </summary>
        internal static string w_IBARD {
            get {
                return ResourceManager.GetString("w_IBARD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wartość.
        /// </summary>
        internal static string Wartość {
            get {
                return ResourceManager.GetString("Wartość", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warunek uwzględniania zestawu funkcji dodatkowych w połączeniu z miejscem wywołania, jako funkcja dodatkowa z dokumentu &apos;[0]&apos;:.
        /// </summary>
        internal static string Warunek_uwzględniania_zestawu_funkcji_dodatkowych_w_połączeniu_Z__wybierz_zmienną_warunku {
            get {
                return ResourceManager.GetString("Warunek_uwzględniania_zestawu_funkcji_dodatkowych_w_połączeniu_Z__wybierz_zmienną_warunku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warunek uwzględniania zestawu wydruku w połączeniu z miejscem wywołania, jako wydruk z dokumentu &apos;[0]&apos;:.
        /// </summary>
        internal static string Warunek_uwzględniania_zestawu_wydruku_w_połączeniu_Z__wybierz_zmienną_warunku {
            get {
                return ResourceManager.GetString("Warunek_uwzględniania_zestawu_wydruku_w_połączeniu_Z__wybierz_zmienną_warunku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warunki połączeń wydruków.
        /// </summary>
        internal static string Warunki_połączeń_wydruków {
            get {
                return ResourceManager.GetString("Warunki_połączeń_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wczytywanie parametrów dynamicznych zawartych w definicji wydruku....
        /// </summary>
        internal static string Wczytywanie_parametrów_dynamicznych_zawartych_w_definicji_wydruku {
            get {
                return ResourceManager.GetString("Wczytywanie_parametrów_dynamicznych_zawartych_w_definicji_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to wersja DEMO.
        /// </summary>
        internal static string wersja_DEMO {
            get {
                return ResourceManager.GetString("wersja_DEMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to wersja promocyjna.
        /// </summary>
        internal static string wersja_promocyjna {
            get {
                return ResourceManager.GetString("wersja_promocyjna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wstaw zmienną warunku.
        /// </summary>
        internal static string Wstaw_zmienną_warunku {
            get {
                return ResourceManager.GetString("Wstaw_zmienną_warunku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wstaw/edytuj funkcję systemową.
        /// </summary>
        internal static string Wstawedytuj_funkcję_systemową {
            get {
                return ResourceManager.GetString("Wstawedytuj_funkcję_systemową", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wstaw/edytuj wyrażenie....
        /// </summary>
        internal static string Wstawedytuj_wyrażenie {
            get {
                return ResourceManager.GetString("Wstawedytuj_wyrażenie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wszystkie pliki.
        /// </summary>
        internal static string Wszystkie_pliki {
            get {
                return ResourceManager.GetString("Wszystkie_pliki", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wydruk został zablokowany do edycji przez operatora {0}. Administrator może go edytować, ale operator {0} nie będzie mógł zapisać wprowadzanych teraz zmian..
        /// </summary>
        internal static string Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Administrator_może_go_edytować_ale_operator_0_nie_będzie_mógł_zapisać_wprowadzanych_teraz_zmian {
            get {
                return ResourceManager.GetString("Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Administrator_może_go_edytować_ale_operator_0_nie_będzie_mógł_zapisać_wprowadzanych_teraz_zmian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wydruk został zablokowany do edycji przez operatora {0}. może go edytować ten operator lub administrator..
        /// </summary>
        internal static string Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Może_go_edytować_ten_operator_lub_administrator {
            get {
                return ResourceManager.GetString("Wydruk_został_zablokowany_do_edycji_przez_operatora_0_Może_go_edytować_ten_operator_lub_administrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wydruki.
        /// </summary>
        internal static string Wydruki {
            get {
                return ResourceManager.GetString("Wydruki", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wykonać odtwarzanie standardowych wydruków i funkcji dodatkowych.
        /// </summary>
        internal static string wykonać_odtwarzanie_standardowych_wydruków_i_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("wykonać_odtwarzanie_standardowych_wydruków_i_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wykonuj automatycznie.
        /// </summary>
        internal static string Wykonuj_automatycznie {
            get {
                return ResourceManager.GetString("Wykonuj_automatycznie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wykonywanie funkcji dodatkowej.
        /// </summary>
        internal static string Wykonywanie_funkcji_dodatkowej {
            get {
                return ResourceManager.GetString("Wykonywanie_funkcji_dodatkowej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wykonywanie wydruku.
        /// </summary>
        internal static string Wykonywanie_wydruku {
            get {
                return ResourceManager.GetString("Wykonywanie_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wyślij.
        /// </summary>
        internal static string Wyślij {
            get {
                return ResourceManager.GetString("Wyślij", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zabezpiecz zestaw funkcji dodatkowych.
        /// </summary>
        internal static string Zabezpiecz_zestaw_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Zabezpiecz_zestaw_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zabezpiecz zestaw wydruków.
        /// </summary>
        internal static string Zabezpiecz_zestaw_wydruków {
            get {
                return ResourceManager.GetString("Zabezpiecz_zestaw_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zapisz plik sterujący....
        /// </summary>
        internal static string Zapisz_plik_sterujący {
            get {
                return ResourceManager.GetString("Zapisz_plik_sterujący", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zmień format wydruku.
        /// </summary>
        internal static string Zmień_format_wydruku {
            get {
                return ResourceManager.GetString("Zmień_format_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zmień funkcję dodatkową.
        /// </summary>
        internal static string Zmień_funkcję_dodatkową {
            get {
                return ResourceManager.GetString("Zmień_funkcję_dodatkową", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zmień wydruk.
        /// </summary>
        internal static string Zmień_wydruk {
            get {
                return ResourceManager.GetString("Zmień_wydruk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zmień zestaw funkcji dodatkowych.
        /// </summary>
        internal static string Zmień_zestaw_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Zmień_zestaw_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zmień zestaw wydruków.
        /// </summary>
        internal static string Zmień_zestaw_wydruków {
            get {
                return ResourceManager.GetString("Zmień_zestaw_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zmienna logiczna.
        /// </summary>
        internal static string Zmienna_logiczna {
            get {
                return ResourceManager.GetString("Zmienna_logiczna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zmienne dynamiczne przekazywane z aplikacji do modułu funkcji dodatkowych.
        /// </summary>
        internal static string Zmienne_dynamiczne_przekazywane_z_aplikacji_do_modułu_funkcji_dodatkowych {
            get {
                return ResourceManager.GetString("Zmienne_dynamiczne_przekazywane_z_aplikacji_do_modułu_funkcji_dodatkowych", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zmienne dynamiczne przekazywane z aplikacji do modułu wydruków.
        /// </summary>
        internal static string Zmienne_dynamiczne_przekazywane_z_aplikacji_do_modułu_wydruków {
            get {
                return ResourceManager.GetString("Zmienne_dynamiczne_przekazywane_z_aplikacji_do_modułu_wydruków", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Znajdz.
        /// </summary>
        internal static string Znajdź {
            get {
                return ResourceManager.GetString("Znajdź", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Znajdź funkcje dodatkowe.
        /// </summary>
        internal static string Znajdź_funkcje_dodatkowe {
            get {
                return ResourceManager.GetString("Znajdź_funkcje_dodatkowe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Znajdź następny.
        /// </summary>
        internal static string Znajdź_następny {
            get {
                return ResourceManager.GetString("Znajdź_następny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Znajdź wydruki | zestawy wydruków.
        /// </summary>
        internal static string Znajdź_wydruki__zestawy_wydruków {
            get {
                return ResourceManager.GetString("Znajdź_wydruki__zestawy_wydruków", resourceCulture);
            }
        }
    
        
        internal static string Wydruk_musi_byc_sPrint_lub_zlozony {
            get {
                return ResourceManager.GetString("Wydruk_musi_byc_sPrint_lub_zlozony", resourceCulture);
            }
        }
        
        internal static string Dodaj_podwydruk {
            get {
                return ResourceManager.GetString("Dodaj_podwydruk", resourceCulture);
            }
        }
        
        internal static string Dodaj_zestaw_podwydrukow {
            get {
                return ResourceManager.GetString("Dodaj_zestaw_podwydrukow", resourceCulture);
            }
        }
    }
}
