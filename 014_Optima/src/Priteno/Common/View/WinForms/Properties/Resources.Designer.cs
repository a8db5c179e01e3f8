#pragma warning disable 1591

namespace Priteno.Common.View.WinForms.Properties {
    /// <summary>
    ///   Klasa zasobu wyszukiwania lokalizowanych w wersji itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie przez klasę StronglyTypedResourceBuilder
    // za pośrednictwem narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, należy edytować plik ResX, a następnie ponownie uruchomić program ResGen
    // z opcją /str lub ponownie utworzyć projekt programu VS.
    public partial class Resources {
        
        // The head of the generated class (its resource manager and culture) is not in the first
        // commit; restored as ResGen writes it, over the placeholder manager for the missing .resx.
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Priteno.Common.View.WinForms.Properties.Resources", typeof(Resources));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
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
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZestKonto_5x321 {
            get {
                object obj = ResourceManager.GetObject("ZestKonto_5x321", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Ziemia16 {
            get {
                object obj = ResourceManager.GetObject("Ziemia16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Ziemia18 {
            get {
                object obj = ResourceManager.GetObject("Ziemia18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Ziemia32 {
            get {
                object obj = ResourceManager.GetObject("Ziemia32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zlecen16 {
            get {
                object obj = ResourceManager.GetObject("Zlecen16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zlecen18 {
            get {
                object obj = ResourceManager.GetObject("Zlecen18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zlecen32 {
            get {
                object obj = ResourceManager.GetObject("Zlecen32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZlecenieCykl16 {
            get {
                object obj = ResourceManager.GetObject("ZlecenieCykl16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZlecenieCykl32 {
            get {
                object obj = ResourceManager.GetObject("ZlecenieCykl32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Hasło nie może byc puste.
        /// </summary>
        public static string ZmianaHaslaSQLView_Haslo_nie_moze_byc_puste {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_Haslo_nie_moze_byc_puste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Aby uzyskać zmianę hasła należy zgłosić się do administratora.
        /// </summary>
        public static string ZmianaHaslaSQLView_InfoCDNMenadzer {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_InfoCDNMenadzer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Aby uzyskać zmianę hasła należy skontaktować się z wyznaczonym 
        ///w firmie administratorem systemu..
        /// </summary>
        public static string ZmianaHaslaSQLView_InfoCDNOperator {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_InfoCDNOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Aby uzyskać zmianę hasła należy zgłosić się do producenta.
        /// </summary>
        public static string ZmianaHaslaSQLView_InfoSA {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_InfoSA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Nie udało się zmienić hasła. Błędem było: .
        /// </summary>
        public static string ZmianaHaslaSQLView_Nie_udalo_sie_zmienic_hasla_0 {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_Nie_udalo_sie_zmienic_hasla_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Wprowadzone hasła muszą być takie same i nie mogą być puste.
        /// </summary>
        public static string ZmianaHaslaSQLView_Wprowadzone_hasla_roznia_sie {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_Wprowadzone_hasla_roznia_sie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: Administrator zabronił używania pustych haseł..
        /// </summary>
        public static string ZmienHasloView_Administrator_zabronil_uzywania_pustych_hasel {
            get {
                return ResourceManager.GetString("ZmienHasloView_Administrator_zabronil_uzywania_pustych_hasel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: mocne.
        /// </summary>
        public static string ZmienHasloView_mocne {
            get {
                return ResourceManager.GetString("ZmienHasloView_mocne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: słabe.
        /// </summary>
        public static string ZmienHasloView_slabe {
            get {
                return ResourceManager.GetString("ZmienHasloView_slabe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do tekstu: średnie.
        /// </summary>
        public static string ZmienHasloView_srednie {
            get {
                return ResourceManager.GetString("ZmienHasloView_srednie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Znotes16 {
            get {
                object obj = ResourceManager.GetObject("Znotes16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Znotes18 {
            get {
                object obj = ResourceManager.GetObject("Znotes18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Znotes32 {
            get {
                object obj = ResourceManager.GetObject("Znotes32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Znpr16 {
            get {
                object obj = ResourceManager.GetObject("Znpr16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Znpr18 {
            get {
                object obj = ResourceManager.GetObject("Znpr18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Znpr32 {
            get {
                object obj = ResourceManager.GetObject("Znpr32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zoom16 {
            get {
                object obj = ResourceManager.GetObject("Zoom16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zoom18 {
            get {
                object obj = ResourceManager.GetObject("Zoom18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zoom32 {
            get {
                object obj = ResourceManager.GetObject("Zoom32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZoomOut16 {
            get {
                object obj = ResourceManager.GetObject("ZoomOut16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZoomOut32 {
            get {
                object obj = ResourceManager.GetObject("ZoomOut32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZUS_48 {
            get {
                object obj = ResourceManager.GetObject("ZUS_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZUS_Confirmation32 {
            get {
                object obj = ResourceManager.GetObject("ZUS_Confirmation32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZUS_Confirmation48 {
            get {
                object obj = ResourceManager.GetObject("ZUS_Confirmation48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZUS_Prepare32 {
            get {
                object obj = ResourceManager.GetObject("ZUS_Prepare32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZUS_Prepare48 {
            get {
                object obj = ResourceManager.GetObject("ZUS_Prepare48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZUS_Send32 {
            get {
                object obj = ResourceManager.GetObject("ZUS_Send32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ZUS_Send48 {
            get {
                object obj = ResourceManager.GetObject("ZUS_Send48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zwrpobrcz16 {
            get {
                object obj = ResourceManager.GetObject("Zwrpobrcz16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zwrpobrcz18 {
            get {
                object obj = ResourceManager.GetObject("Zwrpobrcz18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zwrpobrcz32 {
            get {
                object obj = ResourceManager.GetObject("Zwrpobrcz32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zysknatr16 {
            get {
                object obj = ResourceManager.GetObject("Zysknatr16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zysknatr18 {
            get {
                object obj = ResourceManager.GetObject("Zysknatr18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Zysknatr32 {
            get {
                object obj = ResourceManager.GetObject("Zysknatr32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

#pragma warning restore 1591
