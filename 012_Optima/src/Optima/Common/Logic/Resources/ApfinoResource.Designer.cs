namespace Optima.Common.Logic.Resources {
    /// <summary>
    ///   Klasa zasobu wymagająca silnego typowania do wyszukiwania zlokalizowanych ciągów znaków itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie za pomocą narzędzia StronglyTypedResourceBuilder
    // klasa za pomocą narzędzia, takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ApfinoResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ApfinoResource() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie elementu ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.Logic.Resources.ApfinoResource", typeof(ApfinoResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej klasy zasobów alokowanej i przywracanej do właściwych wartości w odpowiednim czasie
        ///   przez wbudowany kod.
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
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wystąpił błąd w trakcie pobierania informacji o statusie konta Apfino..
        /// </summary>
        public static string ErrorGettingAccountStatus {
            get {
                return ResourceManager.GetString("ErrorGettingAccountStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Faktoring.
        /// </summary>
        public static string Faktoring {
            get {
                return ResourceManager.GetString("Faktoring", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brak tokena Apfino..
        /// </summary>
        public static string NoTokenError {
            get {
                return ResourceManager.GetString("NoTokenError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Synchronizacja.
        /// </summary>
        public static string Synchronizacja {
            get {
                return ResourceManager.GetString("Synchronizacja", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa komunikacja z Dalnerix Apfino….
        /// </summary>
        public static string TrwaKomunikacjaZDalnerixApfino {
            get {
                return ResourceManager.GetString("TrwaKomunikacjaZDalnerixApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie raportów ze sprawdzeń kontrahentów Apfino….
        /// </summary>
        public static string TrwaPobieraniaRaportowZeSprawdzeniaKontrahentowApfino {
            get {
                return ResourceManager.GetString("TrwaPobieraniaRaportowZeSprawdzeniaKontrahentowApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie linków do płatności….
        /// </summary>
        public static string TrwaPobieranieLinkowDoPlatnosci {
            get {
                return ResourceManager.GetString("TrwaPobieranieLinkowDoPlatnosci", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie ocen ryzyk kontrahenta z Dalnerix Apfino….
        /// </summary>
        public static string TrwaPobieranieOcenRyzykKontrahenta {
            get {
                return ResourceManager.GetString("TrwaPobieranieOcenRyzykKontrahenta", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie ocen ryzyk kontrahentów z Dalnerix Apfino….
        /// </summary>
        public static string TrwaPobieranieOcenRyzykKontrahentow {
            get {
                return ResourceManager.GetString("TrwaPobieranieOcenRyzykKontrahentow", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie warunków finansowania faktury….
        /// </summary>
        public static string TrwaPobieranieWarunkowFinansowaniaFaktury {
            get {
                return ResourceManager.GetString("TrwaPobieranieWarunkowFinansowaniaFaktury", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie warunków windykacji faktur….
        /// </summary>
        public static string TrwaPobieranieWarunkowWindykacjiFaktur {
            get {
                return ResourceManager.GetString("TrwaPobieranieWarunkowWindykacjiFaktur", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie warunków windykacji faktury….
        /// </summary>
        public static string TrwaPobieranieWarunkowWindykacjiFaktury {
            get {
                return ResourceManager.GetString("TrwaPobieranieWarunkowWindykacjiFaktury", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie zgód do rejestracji konta Apfino….
        /// </summary>
        public static string TrwaPobieranieZgodDoRejestracjiKontaApfino {
            get {
                return ResourceManager.GetString("TrwaPobieranieZgodDoRejestracjiKontaApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa pobieranie zgód do windykacji przy rejestracji konta Apfino….
        /// </summary>
        public static string TrwaPobieranieZgodDoWindykacjiPrzyRejestracjiKontaApfino {
            get {
                return ResourceManager.GetString("TrwaPobieranieZgodDoWindykacjiPrzyRejestracjiKontaApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa przekazywanie dokumentów….
        /// </summary>
        public static string TrwaPrzekazywanieDokumentow {
            get {
                return ResourceManager.GetString("TrwaPrzekazywanieDokumentow", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa przekazywanie faktur….
        /// </summary>
        public static string TrwaPrzekazywanieFaktur {
            get {
                return ResourceManager.GetString("TrwaPrzekazywanieFaktur", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa przekazywanie faktur do windykacji….
        /// </summary>
        public static string TrwaPrzekazywanieFakturDoWindykacji {
            get {
                return ResourceManager.GetString("TrwaPrzekazywanieFakturDoWindykacji", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa przekazywanie faktury….
        /// </summary>
        public static string TrwaPrzekazywanieFaktury {
            get {
                return ResourceManager.GetString("TrwaPrzekazywanieFaktury", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa przekazywanie faktury do finansowania….
        /// </summary>
        public static string TrwaPrzekazywanieFakturyDoFinansowania {
            get {
                return ResourceManager.GetString("TrwaPrzekazywanieFakturyDoFinansowania", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa przekazywanie faktury do windykacji….
        /// </summary>
        public static string TrwaPrzekazywanieFakturyDoWindykacji {
            get {
                return ResourceManager.GetString("TrwaPrzekazywanieFakturyDoWindykacji", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa przekazywanie kontrahenta….
        /// </summary>
        public static string TrwaPrzekazywanieKontrahenta {
            get {
                return ResourceManager.GetString("TrwaPrzekazywanieKontrahenta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa przekazywanie kontrahentów….
        /// </summary>
        public static string TrwaPrzekazywanieKontrahentow {
            get {
                return ResourceManager.GetString("TrwaPrzekazywanieKontrahentow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa przekazywanie płatności….
        /// </summary>
        public static string TrwaPrzekazywaniePlatnosci {
            get {
                return ResourceManager.GetString("TrwaPrzekazywaniePlatnosci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa sprawdzanie kodu i rejestracja konta Apfino….
        /// </summary>
        public static string TrwaSprawdzanieKoduIRejestracjaKontaApfino {
            get {
                return ResourceManager.GetString("TrwaSprawdzanieKoduIRejestracjaKontaApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa sprawdzanie konta faktoringu Apfino….
        /// </summary>
        public static string TrwaSprawdzanieKontaFaktoringuApfino {
            get {
                return ResourceManager.GetString("TrwaSprawdzanieKontaFaktoringuApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa sprawdzanie konta i uslugi AIS Apfino….
        /// </summary>
        public static string TrwaSprawdzanieKontaIUslugiAisApfino {
            get {
                return ResourceManager.GetString("TrwaSprawdzanieKontaIUslugiAisApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa sprawdzanie konta windykacji Apfino….
        /// </summary>
        public static string TrwaSprawdzanieKontaWindykacjiApfino {
            get {
                return ResourceManager.GetString("TrwaSprawdzanieKontaWindykacjiApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa sprawdzanie kontrahenta w rejestrach dłużników….
        /// </summary>
        public static string TrwaSprawdzanieKontrahentaWRejestrachDluznikow {
            get {
                return ResourceManager.GetString("TrwaSprawdzanieKontrahentaWRejestrachDluznikow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa sprawdzanie kontrahentów w rejestrach dłużników….
        /// </summary>
        public static string TrwaSprawdzanieKontrahentowWRejestrachDluznikow {
            get {
                return ResourceManager.GetString("TrwaSprawdzanieKontrahentowWRejestrachDluznikow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa sprawdzenie statusu usługi AML….
        /// </summary>
        public static string TrwaSprawdzanieStatusuUslugiAML {
            get {
                return ResourceManager.GetString("TrwaSprawdzanieStatusuUslugiAML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa wysyłanie danych do rejestracji konta Apfino….
        /// </summary>
        public static string TrwaWysylanieDanychDoRejestracjiKontaApfino {
            get {
                return ResourceManager.GetString("TrwaWysylanieDanychDoRejestracjiKontaApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa wysyłanie danych do windykacji przy rejestracji konta Apfino….
        /// </summary>
        public static string TrwaWysylanieDanychDoWindykacjiRejestracjiKontaApfino {
            get {
                return ResourceManager.GetString("TrwaWysylanieDanychDoWindykacjiRejestracjiKontaApfino", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Trwa wysyłanie zadania wygenerowania kodu do rejestracji konta Apfino….
        /// </summary>
        public static string TrwaWysylanieZadaniaWygenerowaniaKoduDoRejestracjiKontaApfino {
            get {
                return ResourceManager.GetString("TrwaWysylanieZadaniaWygenerowaniaKoduDoRejestracjiKontaApfino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Windykacja.
        /// </summary>
        public static string Windykacja {
            get {
                return ResourceManager.GetString("Windykacja", resourceCulture);
            }
        }
    }
}
