namespace Optima.Common.View.Properties {
    /// <summary>
    ///   Klasa zasobów z określonym typem do wyszukiwania ciągów lokalizowanych itp.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana za pomocą narzędzia StronglyTypedResourceBuilder
    // klasa za pośrednictwem narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt programu Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Analizy_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Analizy_Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.View.Properties.Analizy.Resources", typeof(Analizy_Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania bieżącą właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej klasy zasobów ze ściśle określonym typem.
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Analiza posiada podłączone podanalizy.
        /// </summary>
        internal static string AnlDeletingStrategy_Analiza_posiada_podlaczone_podanalizy {
            get {
                return ResourceManager.GetString("AnlDeletingStrategy_Analiza_posiada_podlaczone_podanalizy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie można usuwać standardowych analiz..
        /// </summary>
        internal static string AnlDeletingStrategy_Nie_mozna_usuwac_standardowych_analiz {
            get {
                return ResourceManager.GetString("AnlDeletingStrategy_Nie_mozna_usuwac_standardowych_analiz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie można usuwać standardowych wstawek analiz..
        /// </summary>
        internal static string AnWDeletingStrategy_Nie_mozna_usuwac_standardowych_wstawek_analiz {
            get {
                return ResourceManager.GetString("AnWDeletingStrategy_Nie_mozna_usuwac_standardowych_wstawek_analiz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Prezentacja wyników analizy.
        /// </summary>
        internal static string PrezentacjaWynikowAnalizPresenter_Prezentacja_wynikow_analizy_0 {
            get {
                return ResourceManager.GetString("PrezentacjaWynikowAnalizPresenter_Prezentacja_wynikow_analizy_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Tabela wyników nie zawiera kolumny argumentów..
        /// </summary>
        internal static string PrezentacjaWynikowAnalizPresenter_Tabela_wynikow_nie_zawiera_kolumny_argumentow {
            get {
                return ResourceManager.GetString("PrezentacjaWynikowAnalizPresenter_Tabela_wynikow_nie_zawiera_kolumny_argumentow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wykonywanie analizy.
        /// </summary>
        internal static string PrezentacjaWynikowAnalizPresenter_Wykonywanie_analizy {
            get {
                return ResourceManager.GetString("PrezentacjaWynikowAnalizPresenter_Wykonywanie_analizy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wykonywanie analizy standardowej.
        /// </summary>
        internal static string Wykonywanie_analizy_standardowej {
            get {
                return ResourceManager.GetString("Wykonywanie_analizy_standardowej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wykonywanie analizy użytkownika.
        /// </summary>
        internal static string Wykonywanie_analizy_użytkownika {
            get {
                return ResourceManager.GetString("Wykonywanie_analizy_użytkownika", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Znalezione analizy zawierające w nazwie ciąg .
        /// </summary>
        internal static string WyszukajAnalizePresenter_Znalezione_analizy_zawierajace_w_nazwie_ciag_0 {
            get {
                return ResourceManager.GetString("WyszukajAnalizePresenter_Znalezione_analizy_zawierajace_w_nazwie_ciag_0", resourceCulture);
            }
        }
    }
}
