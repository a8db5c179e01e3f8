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
    internal class BackgroundJobs_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal BackgroundJobs_Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.View.Properties.BackgroundJobs.Resources", typeof(BackgroundJobs_Resources).Assembly);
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
        
        internal static string Jpkv7ZaKwartal {
            get {
                return ResourceManager.GetString("Jpkv7ZaKwartal", resourceCulture);
            }
        }
        
        internal static string Jpkv7ZaMiesiac {
            get {
                return ResourceManager.GetString("Jpkv7ZaMiesiac", resourceCulture);
            }
        }
        
        internal static string KSeFImportPurchaseInvoicesPackage_Caption {
            get {
                return ResourceManager.GetString("KSeFImportPurchaseInvoicesPackage_Caption", resourceCulture);
            }
        }
        
        internal static string KSeFImportPurchaseInvoicesPackage_Error {
            get {
                return ResourceManager.GetString("KSeFImportPurchaseInvoicesPackage_Error", resourceCulture);
            }
        }
        
        internal static string KSeFImportPurchaseInvoicesPackage_Success {
            get {
                return ResourceManager.GetString("KSeFImportPurchaseInvoicesPackage_Success", resourceCulture);
            }
        }
        
        internal static string KSeFImportSalesInvoicesPackage_Caption {
            get {
                return ResourceManager.GetString("KSeFImportSalesInvoicesPackage_Caption", resourceCulture);
            }
        }
        
        internal static string KSeFImportSalesInvoicesPackage_Error {
            get {
                return ResourceManager.GetString("KSeFImportSalesInvoicesPackage_Error", resourceCulture);
            }
        }
        
        internal static string KSeFImportSalesInvoicesPackage_Success {
            get {
                return ResourceManager.GetString("KSeFImportSalesInvoicesPackage_Success", resourceCulture);
            }
        }
        
        internal static string KSeFUPOPickup_Caption {
            get {
                return ResourceManager.GetString("KSeFUPOPickup_Caption", resourceCulture);
            }
        }
        
        internal static string KSeFUPOPickup_Success {
            get {
                return ResourceManager.GetString("KSeFUPOPickup_Success", resourceCulture);
            }
        }
        
        internal static string KSeFUPOPickup_Warning {
            get {
                return ResourceManager.GetString("KSeFUPOPickup_Warning", resourceCulture);
            }
        }
        
        internal static string KSeFWorkModeCheck_Caption {
            get {
                return ResourceManager.GetString("KSeFWorkModeCheck_Caption", resourceCulture);
            }
        }
        
        internal static string KSeFWorkModeCheck_PowrotKSeF {
            get {
                return ResourceManager.GetString("KSeFWorkModeCheck_PowrotKSeF", resourceCulture);
            }
        }
        
        internal static string KSeFWorkModeCheck_ZmianaStanu {
            get {
                return ResourceManager.GetString("KSeFWorkModeCheck_ZmianaStanu", resourceCulture);
            }
        }
        
        internal static string Kwartal {
            get {
                return ResourceManager.GetString("Kwartal", resourceCulture);
            }
        }
        
        internal static string NieMoznaOdebracUPODlaJPKV7PoprawDane {
            get {
                return ResourceManager.GetString("NieMoznaOdebracUPODlaJPKV7PoprawDane", resourceCulture);
            }
        }
        
        internal static string NieUdaloSieSprawdzicStatusuPrzetwarzaniaJPKV7 {
            get {
                return ResourceManager.GetString("NieUdaloSieSprawdzicStatusuPrzetwarzaniaJPKV7", resourceCulture);
            }
        }
        
        internal static string NieUdaloSieWykonacWydrukuDeklaracji {
            get {
                return ResourceManager.GetString("NieUdaloSieWykonacWydrukuDeklaracji", resourceCulture);
            }
        }
        
        internal static string PlikJPKZostalOdrzucony {
            get {
                return ResourceManager.GetString("PlikJPKZostalOdrzucony", resourceCulture);
            }
        }
        
        internal static string PlikJPKZostalPrzetworzonyPoprawnie {
            get {
                return ResourceManager.GetString("PlikJPKZostalPrzetworzonyPoprawnie", resourceCulture);
            }
        }
        
        internal static string PlikJpkv7ZaKwartal {
            get {
                return ResourceManager.GetString("PlikJpkv7ZaKwartal", resourceCulture);
            }
        }
        
        internal static string PlikJpkv7ZaMiesiac {
            get {
                return ResourceManager.GetString("PlikJpkv7ZaMiesiac", resourceCulture);
            }
        }
        
        internal static string WydrukDeklaracji {
            get {
                return ResourceManager.GetString("WydrukDeklaracji", resourceCulture);
            }
        }
        
        internal static string WydrukDeklaracjiZostalPomyslnieWykonany {
            get {
                return ResourceManager.GetString("WydrukDeklaracjiZostalPomyslnieWykonany", resourceCulture);
            }
        }
        
        internal static string ZusDraUPOPickupOwner_Failed {
            get {
                return ResourceManager.GetString("ZusDraUPOPickupOwner_Failed", resourceCulture);
            }
        }
        
        internal static string ZusDraUPOPickupOwner_Rejected {
            get {
                return ResourceManager.GetString("ZusDraUPOPickupOwner_Rejected", resourceCulture);
            }
        }
        
        internal static string ZusDraUPOPickupOwner_Success {
            get {
                return ResourceManager.GetString("ZusDraUPOPickupOwner_Success", resourceCulture);
            }
        }
        
        internal static string ZusDraUPOPickup_Caption {
            get {
                return ResourceManager.GetString("ZusDraUPOPickup_Caption", resourceCulture);
            }
        }
        
        internal static string ZusDraUPOPickup_Failed {
            get {
                return ResourceManager.GetString("ZusDraUPOPickup_Failed", resourceCulture);
            }
        }
        
        internal static string ZusDraUPOPickup_Rejected {
            get {
                return ResourceManager.GetString("ZusDraUPOPickup_Rejected", resourceCulture);
            }
        }
        
        internal static string ZusDraUPOPickup_Success {
            get {
                return ResourceManager.GetString("ZusDraUPOPickup_Success", resourceCulture);
            }
        }
    }
}
