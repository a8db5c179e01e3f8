namespace Optima.Common.View.WinForms.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ZmienneDynamiczne_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ZmienneDynamiczne_Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.Properties.ZmienneDynamiczne.Resources", typeof(ZmienneDynamiczne_Resources));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string SzukajDot3 {
            get {
                return ResourceManager.GetString("SzukajDot3", resourceCulture);
            }
        }
        
        internal static string Zakres_GLOBALNE {
            get {
                return ResourceManager.GetString("Zakres_GLOBALNE", resourceCulture);
            }
        }
        
        internal static string Zakres_GLOBALNE_Aplikacja {
            get {
                return ResourceManager.GetString("Zakres_GLOBALNE_Aplikacja", resourceCulture);
            }
        }
        
        internal static string Zakres_GLOBALNE_Baza_danych {
            get {
                return ResourceManager.GetString("Zakres_GLOBALNE_Baza_danych", resourceCulture);
            }
        }
        
        internal static string Zakres_GLOBALNE_Inne {
            get {
                return ResourceManager.GetString("Zakres_GLOBALNE_Inne", resourceCulture);
            }
        }
        
        internal static string Zakres_GLOBALNE_KadryPłace {
            get {
                return ResourceManager.GetString("Zakres_GLOBALNE_KadryPłace", resourceCulture);
            }
        }
        
        internal static string Zakres_GLOBALNE_Księgowość {
            get {
                return ResourceManager.GetString("Zakres_GLOBALNE_Księgowość", resourceCulture);
            }
        }
        
        internal static string Zakres_GLOBALNE_Logowanie {
            get {
                return ResourceManager.GetString("Zakres_GLOBALNE_Logowanie", resourceCulture);
            }
        }
        
        internal static string Zakres_GLOBALNE_Pieczątka_firmy {
            get {
                return ResourceManager.GetString("Zakres_GLOBALNE_Pieczątka_firmy", resourceCulture);
            }
        }
        
        internal static string Zakres_LOKALNE {
            get {
                return ResourceManager.GetString("Zakres_LOKALNE", resourceCulture);
            }
        }
        
        internal static string Zakres_LOKALNE_Dedykowane {
            get {
                return ResourceManager.GetString("Zakres_LOKALNE_Dedykowane", resourceCulture);
            }
        }
        
        internal static string Zakres_LOKALNE_Dedykowane__pola_recordsetu {
            get {
                return ResourceManager.GetString("Zakres_LOKALNE_Dedykowane__pola_recordsetu", resourceCulture);
            }
        }
        
        internal static string Zakres_LOKALNE_Inne {
            get {
                return ResourceManager.GetString("Zakres_LOKALNE_Inne", resourceCulture);
            }
        }
        
        internal static string Zakres_LOKALNE_Predefiniowane {
            get {
                return ResourceManager.GetString("Zakres_LOKALNE_Predefiniowane", resourceCulture);
            }
        }
        
        internal static string Zakres_OBLICZANE_DYNAMICZNIE {
            get {
                return ResourceManager.GetString("Zakres_OBLICZANE_DYNAMICZNIE", resourceCulture);
            }
        }
        
        internal static string Zakres_OBLICZANE_DYNAMICZNIE_Filtry {
            get {
                return ResourceManager.GetString("Zakres_OBLICZANE_DYNAMICZNIE_Filtry", resourceCulture);
            }
        }
        
        internal static string Zakres_OBLICZANE_DYNAMICZNIE_Inne {
            get {
                return ResourceManager.GetString("Zakres_OBLICZANE_DYNAMICZNIE_Inne", resourceCulture);
            }
        }
        
        internal static string Zakres_OBLICZANE_DYNAMICZNIE_Sortowanie {
            get {
                return ResourceManager.GetString("Zakres_OBLICZANE_DYNAMICZNIE_Sortowanie", resourceCulture);
            }
        }
        
        internal static string Znajdź_następny {
            get {
                return ResourceManager.GetString("Znajdź_następny", resourceCulture);
            }
        }
    }
}
