namespace Optima.Common.DataAccess.Ksiegowosc.Resources
{
    /// <summary>
    ///   Klasa zasobu wymagająca określenia typu z zasobu ciągu znaków.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana za pomocą narzędzia StronglyTypedResourceBuilder
    // klasa za pomocą narzędzia, takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik ResX, a następnie ponownie uruchom element ResGen
    // z opcją /str lub ponownie utwórz projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class VaNListaDAViewResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal VaNListaDAViewResources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.DataAccess.Ksiegowosc.Resources.VaNListaDAViewResources", typeof(VaNListaDAViewResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania za pomocą tej klasy zasobu wymagającego określenia typu.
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 0 Transakcja krajowa.
        /// </summary>
        internal static string Export0 {
            get {
                return ResourceManager.GetString("Export0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 1 Dostawa towarów - procedura magazynowa.
        /// </summary>
        internal static string Export1 {
            get {
                return ResourceManager.GetString("Export1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 10 Faktury wystawione do paragonu wystawionego na osobę fizyczną..
        /// </summary>
        internal static string Export10 {
            get {
                return ResourceManager.GetString("Export10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 1 Otrzymanie towarów - procedura magazynowa.
        /// </summary>
        internal static string Export1Buy {
            get {
                return ResourceManager.GetString("Export1Buy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 2 Dostawa towarów - inne dokumenty.
        /// </summary>
        internal static string Export2 {
            get {
                return ResourceManager.GetString("Export2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 3 Dostawa towarów - trójstronna.
        /// </summary>
        internal static string Export3 {
            get {
                return ResourceManager.GetString("Export3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 3 Otrzymanie towarów - trójstronna.
        /// </summary>
        internal static string Export3Buy {
            get {
                return ResourceManager.GetString("Export3Buy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 4 Dostawa towarów - eksport bezpośredni.
        /// </summary>
        internal static string Export4 {
            get {
                return ResourceManager.GetString("Export4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 4 Otrzymanie towarów - wewnątrzwspólnotowe nabycie, w ramach własnej działalności dealera (pojazdy).
        /// </summary>
        internal static string Export4Buy {
            get {
                return ResourceManager.GetString("Export4Buy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 4 Otrzymanie towarów - wewnątrzwspólnotowe nabycie, poza własną działalnością dealera(pojazdy).
        /// </summary>
        internal static string Export4Nab {
            get {
                return ResourceManager.GetString("Export4Nab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 5 Dostawa towarów - komis.
        /// </summary>
        internal static string Export5 {
            get {
                return ResourceManager.GetString("Export5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 6 Świadczenie usług - świadczenie o miejscu świadczenia.
        /// </summary>
        internal static string Export6 {
            get {
                return ResourceManager.GetString("Export6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 7 Świadczenie usług - preferencje.
        /// </summary>
        internal static string Export7 {
            get {
                return ResourceManager.GetString("Export7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 8 Rozliczenie procedury magazynowej.
        /// </summary>
        internal static string Export8 {
            get {
                return ResourceManager.GetString("Export8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do 9 Dostawa towarów - uproszczony eksport bezpośredni.
        /// </summary>
        internal static string Export9 {
            get {
                return ResourceManager.GetString("Export9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Bez limitu.
        /// </summary>
        internal static string MetodaKasowaBezLimitu {
            get {
                return ResourceManager.GetString("MetodaKasowaBezLimitu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Limitowana 180.
        /// </summary>
        internal static string MetodaKasowaLimit180 {
            get {
                return ResourceManager.GetString("MetodaKasowaLimit180", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Limitowana 90.
        /// </summary>
        internal static string MetodaKasowaLimit90 {
            get {
                return ResourceManager.GetString("MetodaKasowaLimit90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie dotyczy.
        /// </summary>
        internal static string MetodaKasowaNieDotyczy {
            get {
                return ResourceManager.GetString("MetodaKasowaNieDotyczy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zasady ogólne.
        /// </summary>
        internal static string MetodaKasowaZasadyOgolne {
            get {
                return ResourceManager.GetString("MetodaKasowaZasadyOgolne", resourceCulture);
            }
        }
    }
}
