namespace Optima.Common.View.WinForms.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class WykonywanieZapytanSQL_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WykonywanieZapytanSQL_Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.Properties.WykonywanieZapytanSQL.Resources", typeof(WykonywanieZapytanSQL_Resources));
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
        
        internal static string Eksport_do_pliku {
            get {
                return ResourceManager.GetString("Eksport_do_pliku", resourceCulture);
            }
        }
        
        internal static string Plik_XML {
            get {
                return ResourceManager.GetString("Plik_XML", resourceCulture);
            }
        }
        
        internal static string Pliki_SQL {
            get {
                return ResourceManager.GetString("Pliki_SQL", resourceCulture);
            }
        }
        
        internal static string Pliki_tekstowe {
            get {
                return ResourceManager.GetString("Pliki_tekstowe", resourceCulture);
            }
        }

        internal static string Pliki_XML {
            get {
                return ResourceManager.GetString("Pliki_XML", resourceCulture);
            }
        }
        
        internal static string Wszystkie_pliki {
            get {
                return ResourceManager.GetString("Wszystkie_pliki", resourceCulture);
            }
        }

        internal static string Wybierz_plik_docelowy_XML {
            get {
                return ResourceManager.GetString("Wybierz_plik_docelowy_XML", resourceCulture);
            }
        }
        
        internal static string Wybierz_plik_z_zapytaniem_SQL {
            get {
                return ResourceManager.GetString("Wybierz_plik_z_zapytaniem_SQL", resourceCulture);
            }
        }
    }
}
