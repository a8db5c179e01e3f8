namespace Optima.Common.View.WinForms.Properties {
    public partial class Resources {

        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iKsg24Mail_481 {
            get {
                object obj = ResourceManager.GetObject("iKsg24Mail_481", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iKsi32 {
            get {
                object obj = ResourceManager.GetObject("iKsi32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do iKsiegowosc24.
        /// </summary>
        public static string iKsiegowosc24 {
            get {
                return ResourceManager.GetString("iKsiegowosc24", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wystąpił błąd podczas pobierania wiadomości od Klientów..
        /// </summary>
        public static string iKsiegowosc24Helper_WystapilBladPobieraniaWiadomosciOdKlientow {
            get {
                return ResourceManager.GetString("iKsiegowosc24Helper_WystapilBladPobieraniaWiadomosciOdKlientow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iKsokr32 {
            get {
                object obj = ResourceManager.GetObject("iKsokr32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Ai32 {
            get {
                object obj = ResourceManager.GetObject("iL_Ai32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Bo32 {
            get {
                object obj = ResourceManager.GetObject("iL_Bo32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_C2_32 {
            get {
                object obj = ResourceManager.GetObject("iL_C2_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_C32 {
            get {
                object obj = ResourceManager.GetObject("iL_C32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Dek32 {
            get {
                object obj = ResourceManager.GetObject("iL_Dek32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Deks32 {
            get {
                object obj = ResourceManager.GetObject("iL_Deks32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Dekzswa32 {
            get {
                object obj = ResourceManager.GetObject("iL_Dekzswa32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Fa32 {
            get {
                object obj = ResourceManager.GetObject("iL_Fa32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Facykl32 {
            get {
                object obj = ResourceManager.GetObject("iL_Facykl32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Fpf32 {
            get {
                object obj = ResourceManager.GetObject("iL_Fpf32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Frr32 {
            get {
                object obj = ResourceManager.GetObject("iL_Frr32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Fws32 {
            get {
                object obj = ResourceManager.GetObject("iL_Fws32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Fwz32 {
            get {
                object obj = ResourceManager.GetObject("iL_Fwz32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Fz32 {
            get {
                object obj = ResourceManager.GetObject("iL_Fz32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Kedu_32 {
            get {
                object obj = ResourceManager.GetObject("iL_Kedu_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Ls32 {
            get {
                object obj = ResourceManager.GetObject("iL_Ls32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Lz32 {
            get {
                object obj = ResourceManager.GetObject("iL_Lz32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Mag32 {
            get {
                object obj = ResourceManager.GetObject("iL_Mag32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Mm32 {
            get {
                object obj = ResourceManager.GetObject("iL_Mm32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_No32 {
            get {
                object obj = ResourceManager.GetObject("iL_No32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Pa32 {
            get {
                object obj = ResourceManager.GetObject("iL_Pa32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Pka32 {
            get {
                object obj = ResourceManager.GetObject("iL_Pka32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Ps32 {
            get {
                object obj = ResourceManager.GetObject("iL_Ps32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Pw32 {
            get {
                object obj = ResourceManager.GetObject("iL_Pw32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Pwmg32 {
            get {
                object obj = ResourceManager.GetObject("iL_Pwmg32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Pwp32 {
            get {
                object obj = ResourceManager.GetObject("iL_Pwp32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Pz32 {
            get {
                object obj = ResourceManager.GetObject("iL_Pz32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Pzap32 {
            get {
                object obj = ResourceManager.GetObject("iL_Pzap32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Recep32 {
            get {
                object obj = ResourceManager.GetObject("iL_Recep32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Rej32 {
            get {
                object obj = ResourceManager.GetObject("iL_Rej32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Rkb32 {
            get {
                object obj = ResourceManager.GetObject("iL_Rkb32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Ro32 {
            get {
                object obj = ResourceManager.GetObject("iL_Ro32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Rozkur32 {
            get {
                object obj = ResourceManager.GetObject("iL_Rozkur32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Rozl32 {
            get {
                object obj = ResourceManager.GetObject("iL_Rozl32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Rw32 {
            get {
                object obj = ResourceManager.GetObject("iL_Rw32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Rws32 {
            get {
                object obj = ResourceManager.GetObject("iL_Rws32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Rzk32 {
            get {
                object obj = ResourceManager.GetObject("iL_Rzk32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Tax32 {
            get {
                object obj = ResourceManager.GetObject("iL_Tax32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Urz32 {
            get {
                object obj = ResourceManager.GetObject("iL_Urz32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Wka32 {
            get {
                object obj = ResourceManager.GetObject("iL_Wka32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Wydz32 {
            get {
                object obj = ResourceManager.GetObject("iL_Wydz32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Wyp32 {
            get {
                object obj = ResourceManager.GetObject("iL_Wyp32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Wyps32 {
            get {
                object obj = ResourceManager.GetObject("iL_Wyps32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Wz32 {
            get {
                object obj = ResourceManager.GetObject("iL_Wz32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Zd32 {
            get {
                object obj = ResourceManager.GetObject("iL_Zd32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iL_Zkb32 {
            get {
                object obj = ResourceManager.GetObject("iL_Zkb32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iLogin32 {
            get {
                object obj = ResourceManager.GetObject("iLogin32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iLornet32 {
            get {
                object obj = ResourceManager.GetObject("iLornet32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iLsthis32 {
            get {
                object obj = ResourceManager.GetObject("iLsthis32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iMagwal32 {
            get {
                object obj = ResourceManager.GetObject("iMagwal32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iMarki32 {
            get {
                object obj = ResourceManager.GetObject("iMarki32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iMdok32 {
            get {
                object obj = ResourceManager.GetObject("iMdok32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iMigratorApp {
            get {
                object obj = ResourceManager.GetObject("iMigratorApp", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Imp_Kad16 {
            get {
                object obj = ResourceManager.GetObject("Imp_Kad16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Imp_Kad32 {
            get {
                object obj = ResourceManager.GetObject("Imp_Kad32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon Imp_Kad321 {
            get {
                object obj = ResourceManager.GetObject("Imp_Kad321", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Imp_Zestk16 {
            get {
                object obj = ResourceManager.GetObject("Imp_Zestk16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Imp_Zestk32 {
            get {
                object obj = ResourceManager.GetObject("Imp_Zestk32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Impbaz16 {
            get {
                object obj = ResourceManager.GetObject("Impbaz16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Impbaz32 {
            get {
                object obj = ResourceManager.GetObject("Impbaz32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Impefa16 {
            get {
                object obj = ResourceManager.GetObject("Impefa16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Impefa18 {
            get {
                object obj = ResourceManager.GetObject("Impefa18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Impefa32 {
            get {
                object obj = ResourceManager.GetObject("Impefa32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Impklas16 {
            get {
                object obj = ResourceManager.GetObject("Impklas16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Impklas32 {
            get {
                object obj = ResourceManager.GetObject("Impklas32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Import16 {
            get {
                object obj = ResourceManager.GetObject("Import16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Import18 {
            get {
                object obj = ResourceManager.GetObject("Import18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Import32 {
            get {
                object obj = ResourceManager.GetObject("Import32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap in16 {
            get {
                object obj = ResourceManager.GetObject("in16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap in32 {
            get {
                object obj = ResourceManager.GetObject("in32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Blok {0} jest nieaktywny.
        /// </summary>
        public static string InactiveDefinition {
            get {
                return ResourceManager.GetString("InactiveDefinition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do W definicji występuje esownik &apos;{0}&apos; nieaktywny lub związany z wyłączonym modułem..
        /// </summary>
        public static string InactiveDefinitionManyTypes {
            get {
                return ResourceManager.GetString("InactiveDefinitionManyTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Inbox16 {
            get {
                object obj = ResourceManager.GetObject("Inbox16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Inbox18 {
            get {
                object obj = ResourceManager.GetObject("Inbox18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Inbox32 {
            get {
                object obj = ResourceManager.GetObject("Inbox32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon IndywidualnaStrona {
            get {
                object obj = ResourceManager.GetObject("IndywidualnaStrona", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IndywidualnaStrona32 {
            get {
                object obj = ResourceManager.GetObject("IndywidualnaStrona32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap IndywidualnaStrona48 {
            get {
                object obj = ResourceManager.GetObject("IndywidualnaStrona48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap info_16 {
            get {
                object obj = ResourceManager.GetObject("info_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap info_32 {
            get {
                object obj = ResourceManager.GetObject("info_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon info_48 {
            get {
                object obj = ResourceManager.GetObject("info_48", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Info16 {
            get {
                object obj = ResourceManager.GetObject("Info16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Info32 {
            get {
                object obj = ResourceManager.GetObject("Info32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap informacja_o_stanie_srodkow_na_rachunku_16_16_full_alpha {
            get {
                object obj = ResourceManager.GetObject("informacja_o_stanie_srodkow_na_rachunku_16_16_full_alpha", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap informacja_o_stanie_srodkow_na_rachunku_32_32_full_alpha {
            get {
                object obj = ResourceManager.GetObject("informacja_o_stanie_srodkow_na_rachunku_32_32_full_alpha", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon informacja_o_stanie_srodkow_na_rachunku_32_32_full_alpha1 {
            get {
                object obj = ResourceManager.GetObject("informacja_o_stanie_srodkow_na_rachunku_32_32_full_alpha1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iNieprzeczytana_podpisana {
            get {
                object obj = ResourceManager.GetObject("iNieprzeczytana_podpisana", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iNowy32 {
            get {
                object obj = ResourceManager.GetObject("iNowy32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap InProgress_64 {
            get {
                object obj = ResourceManager.GetObject("InProgress_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Obslugiwane są tylko tagi &apos;object&apos; i &apos;iframe&apos;.
        /// </summary>
        public static string InsertObjectFromURL_Obslugiwane_sa_tylko_tagi_object_i_iframe {
            get {
                return ResourceManager.GetString("InsertObjectFromURL_Obslugiwane_sa_tylko_tagi_object_i_iframe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wpisany tekst nie jest poprawna składnia węzła XML..
        /// </summary>
        public static string InsertObjectFromURL_Wpisany_tekst_nie_jest_poprawna_skladnia_wezla_xml {
            get {
                return ResourceManager.GetString("InsertObjectFromURL_Wpisany_tekst_nie_jest_poprawna_skladnia_wezla_xml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wprowadzone hasło szyfrujące automatyczne wysyłanie IWD Głównego jest nieprawidłowe!
        ///Właściciel: {0}.
        /// </summary>
        public static string InvalidIwdPassword {
            get {
                return ResourceManager.GetString("InvalidIwdPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iOperat32 {
            get {
                object obj = ResourceManager.GetObject("iOperat32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iOpeser32 {
            get {
                object obj = ResourceManager.GetObject("iOpeser32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iOpeZadania {
            get {
                object obj = ResourceManager.GetObject("iOpeZadania", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iOpinbx32 {
            get {
                object obj = ResourceManager.GetObject("iOpinbx32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iOpisanalit32 {
            get {
                object obj = ResourceManager.GetObject("iOpisanalit32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iP28a32 {
            get {
                object obj = ResourceManager.GetObject("iP28a32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iP28b32 {
            get {
                object obj = ResourceManager.GetObject("iP28b32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPasswd32 {
            get {
                object obj = ResourceManager.GetObject("iPasswd32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPit2832 {
            get {
                object obj = ResourceManager.GetObject("iPit2832", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPit4_32 {
            get {
                object obj = ResourceManager.GetObject("iPit4_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPit5_32 {
            get {
                object obj = ResourceManager.GetObject("iPit5_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPit5l_32 {
            get {
                object obj = ResourceManager.GetObject("iPit5l_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPit8a32 {
            get {
                object obj = ResourceManager.GetObject("iPit8a32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPito32 {
            get {
                object obj = ResourceManager.GetObject("iPito32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPitR32 {
            get {
                object obj = ResourceManager.GetObject("iPitR32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPkzp_Okr32 {
            get {
                object obj = ResourceManager.GetObject("iPkzp_Okr32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPlankont32 {
            get {
                object obj = ResourceManager.GetObject("iPlankont32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPodst_Obl18 {
            get {
                object obj = ResourceManager.GetObject("iPodst_Obl18", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPodst_Obl32 {
            get {
                object obj = ResourceManager.GetObject("iPodst_Obl32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon ippk_32 {
            get {
                object obj = ResourceManager.GetObject("ippk_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPrc32 {
            get {
                object obj = ResourceManager.GetObject("iPrc32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPre32 {
            get {
                object obj = ResourceManager.GetObject("iPre32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPrelimin32 {
            get {
                object obj = ResourceManager.GetObject("iPrelimin32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPrima {
            get {
                object obj = ResourceManager.GetObject("iPrima", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPrint32 {
            get {
                object obj = ResourceManager.GetObject("iPrint32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iProduc32 {
            get {
                object obj = ResourceManager.GetObject("iProduc32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPrzypominacz {
            get {
                object obj = ResourceManager.GetObject("iPrzypominacz", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iPsync32 {
            get {
                object obj = ResourceManager.GetObject("iPsync32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRabaty32 {
            get {
                object obj = ResourceManager.GetObject("iRabaty32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRcp18 {
            get {
                object obj = ResourceManager.GetObject("iRcp18", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRdz32 {
            get {
                object obj = ResourceManager.GetObject("iRdz32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRejestras32 {
            get {
                object obj = ResourceManager.GetObject("iRejestras32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRejvat32 {
            get {
                object obj = ResourceManager.GetObject("iRejvat32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap irk {
            get {
                object obj = ResourceManager.GetObject("irk", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap irk_16 {
            get {
                object obj = ResourceManager.GetObject("irk_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon irk_32 {
            get {
                object obj = ResourceManager.GetObject("irk_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap irk_321 {
            get {
                object obj = ResourceManager.GetObject("irk_321", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRozkwo32 {
            get {
                object obj = ResourceManager.GetObject("iRozkwo32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRozl_P32 {
            get {
                object obj = ResourceManager.GetObject("iRozl_P32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRozrah32 {
            get {
                object obj = ResourceManager.GetObject("iRozrah32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRptope32 {
            get {
                object obj = ResourceManager.GetObject("iRptope32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iRpttoo32 {
            get {
                object obj = ResourceManager.GetObject("iRpttoo32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iSchpla32 {
            get {
                object obj = ResourceManager.GetObject("iSchpla32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iSe32 {
            get {
                object obj = ResourceManager.GetObject("iSe32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iSerwis32 {
            get {
                object obj = ResourceManager.GetObject("iSerwis32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Isklep16 {
            get {
                object obj = ResourceManager.GetObject("Isklep16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Isklep32 {
            get {
                object obj = ResourceManager.GetObject("Isklep32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iSkrypt32 {
            get {
                object obj = ResourceManager.GetObject("iSkrypt32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iSoaLogs32 {
            get {
                object obj = ResourceManager.GetObject("iSoaLogs32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iSpec32 {
            get {
                object obj = ResourceManager.GetObject("iSpec32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iSprdedyk32 {
            get {
                object obj = ResourceManager.GetObject("iSprdedyk32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iSrsodl32 {
            get {
                object obj = ResourceManager.GetObject("iSrsodl32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon iSrwrodz32 {
            get {
                object obj = ResourceManager.GetObject("iSrwrodz32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
