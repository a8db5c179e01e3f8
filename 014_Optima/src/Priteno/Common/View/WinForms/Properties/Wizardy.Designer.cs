#pragma warning disable 1591

namespace Priteno.Common.View.WinForms.Properties {
    /// <summary>
    ///   Klasa zasobu wyszukiwania lokalizowanych w wersji itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie przez klasę StronglyTypedResourceBuilder
    // za pośrednictwem narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, należy edytować plik ResX, a następnie ponownie uruchomić program ResGen
    // z opcją /str lub ponownie utworzyć projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Wizardy {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Wizardy() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie menedżera zasobu używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.Properties.Wizardy", typeof(Wizardy));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesyła dla tej klasy zasobu, ustawienia CurrentUICulture każdego
        ///   przeszukiwania zasobu.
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Dodawanie firmy.
        /// </summary>
        internal static string AddNewFirm {
            get {
                return ResourceManager.GetString("AddNewFirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Aktualizowanie bazy danych do najnowszej wersji.
        /// </summary>
        internal static string Aktualizowanie_bazy_danych_do_najnowszej_wersji {
            get {
                return ResourceManager.GetString("Aktualizowanie_bazy_danych_do_najnowszej_wersji", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: W wybranej bazie istnieje już aktywna firma o nazwie {0}.
        ///Naciśnij klawisz Cofnij i zmień serwer lub nazwę bazy danych aby odróżnić firmy od siebie..
        /// </summary>
        internal static string CompanyNameAlreadyExists {
            get {
                return ResourceManager.GetString("CompanyNameAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Przerwanie działania kreatora spowoduje, że wprowadzone dane zostaną utracone i zakończenie prac nad połączeniem z bazą danych.
        ///.
        /// </summary>
        internal static string ConfigDatabaseConnectionInfo1 {
            get {
                return ResourceManager.GetString("ConfigDatabaseConnectionInfo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Nie udało się utworzyć połączenia z bazą danych {0}..
        /// </summary>
        internal static string ConfigDatabaseConnectionInfo2 {
            get {
                return ResourceManager.GetString("ConfigDatabaseConnectionInfo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: 
        ///Aby pracować w systemie Priteno najpierw konfigurujesz połączenie do serwera programu SQL gdzie znajdują się dane. 
        ///Następnie wybierasz bazę danych z którą będziesz pracował.
        /// </summary>
        internal static string ConnectDatabaseInfo {
            get {
                return ResourceManager.GetString("ConnectDatabaseInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: 
        ///Możesz utworzyć nową bazę danych lub wybrać jedną z istniejących.
        /// </summary>
        internal static string ConnectDatabaseInfo2 {
            get {
                return ResourceManager.GetString("ConnectDatabaseInfo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Wybierz bazę danych systemu Priteno, z którą chcesz pracować..
        /// </summary>
        internal static string ConnectDatabaseToSystem {
            get {
                return ResourceManager.GetString("ConnectDatabaseToSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: 
        ///Aby utworzyć nową bazę danych najpierw nazwij plik z danymi, automatycznie dodane jest rozszerzenie mdf.
        ///
        ///Uwaga:. Plik musi grać na serwerze MSSQL i nie może mieć nazwy uruchomieniowej utworzonych baz danych czyli 
        ///Market, mastek, modules itd..
        /// </summary>
        internal static string CreateDatabaseInfo {
            get {
                return ResourceManager.GetString("CreateDatabaseInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: 
        ///
        ///Wybór nowej bazy danych spowoduje utworzenie nowej bazy danych o określonej lokalizacji i nazwie. Utworzona baza danych będzie wstępnie przygotowana do dalszej pracy systemu. Przycisk umieszczony obok pozwala na  wybranie lokalizacji i nazwy pliku z danymi..
        /// </summary>
        internal static string CreateDatabaseInto2 {
            get {
                return ResourceManager.GetString("CreateDatabaseInto2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: 
        /// Baza o podanej lokalizacji i nazwie istnieje, można wybrać tylko opcję Użycie bazy danych systemu.
        ///
        /// Kliknięcie przycisku Dalej spowoduje połączenie programu z bazą danych..
        /// </summary>
        internal static string DatabaseExistsInfo2 {
            get {
                return ResourceManager.GetString("DatabaseExistsInfo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Nazwa bazy danych nie może zawierać znaków specjalnych..
        /// </summary>
        internal static string DatabaseNameProhibitedChars {
            get {
                return ResourceManager.GetString("DatabaseNameProhibitedChars", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Wybierz bazę danych połączenia..
        /// </summary>
        internal static string EnterDatabaseNameToConnect {
            get {
                return ResourceManager.GetString("EnterDatabaseNameToConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Wybierz serwer ze zbiorem programu SQL.
        ///np.. localhost lub \nazwaserwera\nazwainstancji.
        /// </summary>
        internal static string EnterDatabaseServerName {
            get {
                return ResourceManager.GetString("EnterDatabaseServerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Podana nazwa pliku z danymi istnieje!
        ///
        ///Wybierz inną nazwę lub utwórz bazę opcją &quot;użycie bazy danych systemu&quot;.
        /// </summary>
        internal static string FileExists {
            get {
                return ResourceManager.GetString("FileExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Podaj nazwę firmy..
        /// </summary>
        internal static string Label_ComapanyName {
            get {
                return ResourceManager.GetString("Label_ComapanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Utworzona baza jeszcze nie gotowa do pracy.
        ///Trwają prace nad przygotowaniem bazy danych.
        ///Nie wszystkie opcje menu są już odblokowane.
        ///Proszę utworzyć jeszcze co najmniej jedną firmę..
        /// </summary>
        internal static string NoErpDatabase {
            get {
                return ResourceManager.GetString("NoErpDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Odtwarzanie kopii bezpieczeństwa.
        /// </summary>
        internal static string Odtwarzanie_kopii_bezpieczenstwa {
            get {
                return ResourceManager.GetString("Odtwarzanie_kopii_bezpieczenstwa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: 
        /// Jeżeli chcesz pobrać pliki bazy danych z serwera, wybierz tę fukncję. Podaj nazwę serwera, w ustaloną lokalizację na serwerze pobrane zostaną wszystkie pliki które stanowią bazę danych wybranej firmy. Gdy plik o tej samej nazwie istnieje w wybranym miejscu na komputerze lokalnym zostanie nadpisany plikiem z serwera.
        /// </summary>
        internal static string PlikiNaSerwerze {
            get {
                return ResourceManager.GetString("PlikiNaSerwerze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Tworzenie kopii bezpieczeństwa.
        /// </summary>
        internal static string Tworzenie_kopii_bezpieczenstwa {
            get {
                return ResourceManager.GetString("Tworzenie_kopii_bezpieczenstwa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Kopia pliku konfiguracji programu..
        /// </summary>
        internal static string Tworzenie_kopii_bezpieczenstwa_config {
            get {
                return ResourceManager.GetString("Tworzenie_kopii_bezpieczenstwa_config", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Oczekiwanie na listę serwerów..
        /// </summary>
        internal static string WaitingForServerNames {
            get {
                return ResourceManager.GetString("WaitingForServerNames", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Zamykanie procesu wysyłania / odbierania wiadomości e-mail.
        /// </summary>
        internal static string Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail {
            get {
                return ResourceManager.GetString("Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
