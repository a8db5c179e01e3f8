namespace Optima.Common.DataAccess.Ksiegowosc.Resources
{
    /// <summary>
    ///   Klasa zasobu wymagająca określenia typu z zasobu ciągu znaków.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana za pomocą narzędzia StronglyTypedResourceBuilder
    // klasa za pomocą narzędzia, takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik ResX, a następnie ponownie uruchom element ResGen
    // z opcją /str lub ponownie utwórz projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ListaSlownikowResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ListaSlownikowResource() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.DataAccess.Ksiegowosc.Resources.ListaSlownikowResource", typeof(ListaSlownikowResource).Assembly);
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Banki.
        /// </summary>
        internal static string Banki {
            get {
                return ResourceManager.GetString("Banki", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kontrahenci.
        /// </summary>
        internal static string Kontrahenci {
            get {
                return ResourceManager.GetString("Kontrahenci", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pracownicy i współnicy.
        /// </summary>
        internal static string PracownicyWspolnicy {
            get {
                return ResourceManager.GetString("PracownicyWspolnicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Środki trwałe.
        /// </summary>
        internal static string SrodkiTrwale {
            get {
                return ResourceManager.GetString("SrodkiTrwale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Towary.
        /// </summary>
        internal static string Towary {
            get {
                return ResourceManager.GetString("Towary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Urzędy.
        /// </summary>
        internal static string Urzedy {
            get {
                return ResourceManager.GetString("Urzedy", resourceCulture);
            }
        }
    }
}
