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
    internal class Wydruki_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Wydruki_Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.View.Properties.Wydruki.Resources", typeof(Wydruki_Resources).Assembly);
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
        
        internal static string Eksport_definicji_wydruków_do_katalogu {
            get {
                return ResourceManager.GetString("Eksport_definicji_wydruków_do_katalogu", resourceCulture);
            }
        }
        
        internal static string Eksport_mapy_węzła {
            get {
                return ResourceManager.GetString("Eksport_mapy_węzła", resourceCulture);
            }
        }
        
        internal static string Eksport_wydruku {
            get {
                return ResourceManager.GetString("Eksport_wydruku", resourceCulture);
            }
        }
        
        internal static string Eksport_wydruków {
            get {
                return ResourceManager.GetString("Eksport_wydruków", resourceCulture);
            }
        }
        
        internal static string Eksport_węzła {
            get {
                return ResourceManager.GetString("Eksport_węzła", resourceCulture);
            }
        }
        
        internal static string Eksport_zestawu_wydruków {
            get {
                return ResourceManager.GetString("Eksport_zestawu_wydruków", resourceCulture);
            }
        }
        
        internal static string Eksport_zestawów_wydruków {
            get {
                return ResourceManager.GetString("Eksport_zestawów_wydruków", resourceCulture);
            }
        }
        
        internal static string Import_definicji_wydruków_z_katalogu {
            get {
                return ResourceManager.GetString("Import_definicji_wydruków_z_katalogu", resourceCulture);
            }
        }
        
        internal static string Import_wydruku {
            get {
                return ResourceManager.GetString("Import_wydruku", resourceCulture);
            }
        }
        
        internal static string Import_wydruków {
            get {
                return ResourceManager.GetString("Import_wydruków", resourceCulture);
            }
        }
        
        internal static string Import_węzła {
            get {
                return ResourceManager.GetString("Import_węzła", resourceCulture);
            }
        }
        
        internal static string Import_zestawu_wydruków {
            get {
                return ResourceManager.GetString("Import_zestawu_wydruków", resourceCulture);
            }
        }
        
        internal static string Import_zestawów_wydruków {
            get {
                return ResourceManager.GetString("Import_zestawów_wydruków", resourceCulture);
            }
        }
        
        internal static string Ustawianie_warunku_na_wydrukach_i_zestawach_wydruków {
            get {
                return ResourceManager.GetString("Ustawianie_warunku_na_wydrukach_i_zestawach_wydruków", resourceCulture);
            }
        }
        
        internal static string Użytkownik_nie_może_modyfikować_standardowego_zestawu_wydruków {
            get {
                return ResourceManager.GetString("Użytkownik_nie_może_modyfikować_standardowego_zestawu_wydruków", resourceCulture);
            }
        }
        
        internal static string Wykonywanie_funkcji_dodatkowej_standardowej {
            get {
                return ResourceManager.GetString("Wykonywanie_funkcji_dodatkowej_standardowej", resourceCulture);
            }
        }
        
        internal static string Wykonywanie_funkcji_dodatkowej_użytkownika {
            get {
                return ResourceManager.GetString("Wykonywanie_funkcji_dodatkowej_użytkownika", resourceCulture);
            }
        }
        
        internal static string Wykonywanie_wydruku_standardowego {
            get {
                return ResourceManager.GetString("Wykonywanie_wydruku_standardowego", resourceCulture);
            }
        }
        
        internal static string Wykonywanie_wydruku_użytkownika {
            get {
                return ResourceManager.GetString("Wykonywanie_wydruku_użytkownika", resourceCulture);
            }
        }
    }
}
