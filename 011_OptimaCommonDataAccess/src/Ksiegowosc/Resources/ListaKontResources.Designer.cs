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
    internal class ListaKontResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ListaKontResources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.DataAccess.Ksiegowosc.Resources.ListaKontResources", typeof(ListaKontResources).Assembly);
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Aktywa.
        /// </summary>
        internal static string Aktywa {
            get {
                return ResourceManager.GetString("Aktywa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Aktywa / Pasywa.
        /// </summary>
        internal static string AktywaPasywa {
            get {
                return ResourceManager.GetString("AktywaPasywa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Aktywne/ Pasywne.
        /// </summary>
        internal static string AktywnoPasywne {
            get {
                return ResourceManager.GetString("AktywnoPasywne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data &apos;do&apos; nie może być mniejsza niż data &apos;od&apos; .
        /// </summary>
        internal static string DeklZgloszZusSeryjnieView_Przelicz_Data_do_nie_może_być_mniejsza_niż_data_od_ {
            get {
                return ResourceManager.GetString("DeklZgloszZusSeryjnieView_Przelicz_Data_do_nie_może_być_mniejsza_niż_data_od_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nie wypełniono wszystkich danych. Przeliczenie deklaracji dotychczas wykonywanych przy pobieraniu nagłówka list płac i EDU nie będzie wykonane..
        /// </summary>
        internal static string DeklZgloszZusSeryjnieView_Przelicz_Nie_wypełniono_wszystkich_danych_ {
            get {
                return ResourceManager.GetString("DeklZgloszZusSeryjnieView_Przelicz_Nie_wypełniono_wszystkich_danych_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Plik o nazwie &apos;.
        /// </summary>
        internal static string IBard24FileNameView_SetInfoMessage_Plik_o_nazwie_ {
            get {
                return ResourceManager.GetString("IBard24FileNameView_SetInfoMessage_Plik_o_nazwie_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Koszty.
        /// </summary>
        internal static string Koszty {
            get {
                return ResourceManager.GetString("Koszty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zaznacz bazy danych powodujące utworzenie dodatkowych zakładek..
        /// </summary>
        internal static string OpeTemplates_BazyDanychPage_SetWizardDescription_Zaznacz_bazy {
            get {
                return ResourceManager.GetString("OpeTemplates_BazyDanychPage_SetWizardDescription_Zaznacz_bazy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pasywa.
        /// </summary>
        internal static string Pasywa {
            get {
                return ResourceManager.GetString("Pasywa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Pozabilansowe.
        /// </summary>
        internal static string Pozabilansowe {
            get {
                return ResourceManager.GetString("Pozabilansowe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przychodowo-kosztowe.
        /// </summary>
        internal static string PrzychodowoKosztowe {
            get {
                return ResourceManager.GetString("PrzychodowoKosztowe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przychody.
        /// </summary>
        internal static string Przychody {
            get {
                return ResourceManager.GetString("Przychody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przychody/ Koszty.
        /// </summary>
        internal static string PrzychodyKoszty {
            get {
                return ResourceManager.GetString("PrzychodyKoszty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Lista urzedow.
        /// </summary>
        internal static string UrzListaPresenter_SetPrintoutsParameters_Lista_urzedow {
            get {
                return ResourceManager.GetString("UrzListaPresenter_SetPrintoutsParameters_Lista_urzedow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Lista urzędów.
        /// </summary>
        internal static string UrzListaPresenter_SetPrintoutsParameters_Lista_urzędów {
            get {
                return ResourceManager.GetString("UrzListaPresenter_SetPrintoutsParameters_Lista_urzędów", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Status.
        /// </summary>
        internal static string WydanieZewnetrzne_Status {
            get {
                return ResourceManager.GetString("WydanieZewnetrzne_Status", resourceCulture);
            }
        }
    }
}
