namespace Optima.Common.View.WinForms.Properties {
    public partial class Resources {
        #pragma warning disable KSFS0006, KSFS0015, KSFS0002, KSFS0007, KSFS0008, KSFS0010, KSFS0009, KSFS0012, KSFS0013, KSFS0014
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iSrwslow32 {
            get {
                object obj = ResourceManager.GetObject("iSrwslow32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iStanow32 {
            get {
                object obj = ResourceManager.GetObject("iStanow32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iStop32 {
            get {
                object obj = ResourceManager.GetObject("iStop32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iStruktz32 {
            get {
                object obj = ResourceManager.GetObject("iStruktz32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iTabamo32 {
            get {
                object obj = ResourceManager.GetObject("iTabamo32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iTermin32 {
            get {
                object obj = ResourceManager.GetObject("iTermin32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iTowary32 {
            get {
                object obj = ResourceManager.GetObject("iTowary32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iTwrhis32 {
            get {
                object obj = ResourceManager.GetObject("iTwrhis32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iUmw32 {
            get {
                object obj = ResourceManager.GetObject("iUmw32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iVat7_32 {
            get {
                object obj = ResourceManager.GetObject("iVat7_32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iVatue32 {
            get {
                object obj = ResourceManager.GetObject("iVatue32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iVgrp32 {
            get {
                object obj = ResourceManager.GetObject("iVgrp32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iWal_Prz32 {
            get {
                object obj = ResourceManager.GetObject("iWal_Prz32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iWaluty32 {
            get {
                object obj = ResourceManager.GetObject("iWaluty32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Iwd16 {
            get {
                object obj = ResourceManager.GetObject("Iwd16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Iwd32 {
            get {
                object obj = ResourceManager.GetObject("Iwd32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Iwd321 {
            get {
                object obj = ResourceManager.GetObject("Iwd321", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iWs32 {
            get {
                object obj = ResourceManager.GetObject("iWs32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iWszystko_blue_16 {
            get {
                object obj = ResourceManager.GetObject("iWszystko_blue_16", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iWszystko_blue_32 {
            get {
                object obj = ResourceManager.GetObject("iWszystko_blue_32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iWszystko_white_16 {
            get {
                object obj = ResourceManager.GetObject("iWszystko_white_16", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iWszystko_white_32 {
            get {
                object obj = ResourceManager.GetObject("iWszystko_white_32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iWszystkoPl_32 {
            get {
                object obj = ResourceManager.GetObject("iWszystkoPl_32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iWykres32 {
            get {
                object obj = ResourceManager.GetObject("iWykres32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iZaliczki32 {
            get {
                object obj = ResourceManager.GetObject("iZaliczki32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iZamien32 {
            get {
                object obj = ResourceManager.GetObject("iZamien32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iZest32 {
            get {
                object obj = ResourceManager.GetObject("iZest32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iZlecenieCykl {
            get {
                object obj = ResourceManager.GetObject("iZlecenieCykl", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon iZnpr32 {
            get {
                object obj = ResourceManager.GetObject("iZnpr32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon jak_zaczac {
            get {
                object obj = ResourceManager.GetObject("jak_zaczac", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jak_zaczac32 {
            get {
                object obj = ResourceManager.GetObject("jak_zaczac32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jak_zaczac48 {
            get {
                object obj = ResourceManager.GetObject("jak_zaczac48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk_v7_16 {
            get {
                object obj = ResourceManager.GetObject("jpk_v7_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk_v7_32 {
            get {
                object obj = ResourceManager.GetObject("jpk_v7_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon jpk_v7_321 {
            get {
                object obj = ResourceManager.GetObject("jpk_v7_321", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk_v7_tekst_16 {
            get {
                object obj = ResourceManager.GetObject("jpk_v7_tekst_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk_v7_tekst_32 {
            get {
                object obj = ResourceManager.GetObject("jpk_v7_tekst_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon jpk_v7_tekst_321 {
            get {
                object obj = ResourceManager.GetObject("jpk_v7_tekst_321", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk10_32 {
            get {
                object obj = ResourceManager.GetObject("jpk10_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk10_48 {
            get {
                object obj = ResourceManager.GetObject("jpk10_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk2_32 {
            get {
                object obj = ResourceManager.GetObject("jpk2_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk2_48 {
            get {
                object obj = ResourceManager.GetObject("jpk2_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk4_16 {
            get {
                object obj = ResourceManager.GetObject("jpk4_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk4_32 {
            get {
                object obj = ResourceManager.GetObject("jpk4_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk4_48 {
            get {
                object obj = ResourceManager.GetObject("jpk4_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon jpk4_481 {
            get {
                object obj = ResourceManager.GetObject("jpk4_481", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk7_32 {
            get {
                object obj = ResourceManager.GetObject("jpk7_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap jpk7_48 {
            get {
                object obj = ResourceManager.GetObject("jpk7_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Kadry_i_Place {
            get {
                return ResourceManager.GetString("Kadry_i_Place", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kalend16 {
            get {
                object obj = ResourceManager.GetObject("Kalend16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kalend16a {
            get {
                object obj = ResourceManager.GetObject("Kalend16a", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kalend18 {
            get {
                object obj = ResourceManager.GetObject("Kalend18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kalend32 {
            get {
                object obj = ResourceManager.GetObject("Kalend32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kalend32a {
            get {
                object obj = ResourceManager.GetObject("Kalend32a", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Karta18 {
            get {
                object obj = ResourceManager.GetObject("Karta18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap KarteczkaClose16 {
            get {
                object obj = ResourceManager.GetObject("KarteczkaClose16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap KarteczkaFull16 {
            get {
                object obj = ResourceManager.GetObject("KarteczkaFull16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap KarteczkaHelp16 {
            get {
                object obj = ResourceManager.GetObject("KarteczkaHelp16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap KarteczkaMin16 {
            get {
                object obj = ResourceManager.GetObject("KarteczkaMin16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap KarteczkaMulti16 {
            get {
                object obj = ResourceManager.GetObject("KarteczkaMulti16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kasafis16 {
            get {
                object obj = ResourceManager.GetObject("Kasafis16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kasafis18 {
            get {
                object obj = ResourceManager.GetObject("Kasafis18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kasafis32 {
            get {
                object obj = ResourceManager.GetObject("Kasafis32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kasask16 {
            get {
                object obj = ResourceManager.GetObject("Kasask16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kasask18 {
            get {
                object obj = ResourceManager.GetObject("Kasask18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kasask32 {
            get {
                object obj = ResourceManager.GetObject("Kasask32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kaucje16 {
            get {
                object obj = ResourceManager.GetObject("Kaucje16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kaucje18 {
            get {
                object obj = ResourceManager.GetObject("Kaucje18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kaucje32 {
            get {
                object obj = ResourceManager.GetObject("Kaucje32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kkk16 {
            get {
                object obj = ResourceManager.GetObject("Kkk16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kkk18 {
            get {
                object obj = ResourceManager.GetObject("Kkk18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kkk32 {
            get {
                object obj = ResourceManager.GetObject("Kkk32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kmpope16 {
            get {
                object obj = ResourceManager.GetObject("Kmpope16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kmpope18 {
            get {
                object obj = ResourceManager.GetObject("Kmpope18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kmpope32 {
            get {
                object obj = ResourceManager.GetObject("Kmpope32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Knfpol16 {
            get {
                object obj = ResourceManager.GetObject("Knfpol16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Knfpol18 {
            get {
                object obj = ResourceManager.GetObject("Knfpol18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Knfpol32 {
            get {
                object obj = ResourceManager.GetObject("Knfpol32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Knthis16 {
            get {
                object obj = ResourceManager.GetObject("Knthis16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Knthis18 {
            get {
                object obj = ResourceManager.GetObject("Knthis18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Knthis32 {
            get {
                object obj = ResourceManager.GetObject("Knthis32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kolimp16 {
            get {
                object obj = ResourceManager.GetObject("Kolimp16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kolimp18 {
            get {
                object obj = ResourceManager.GetObject("Kolimp18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kolimp32 {
            get {
                object obj = ResourceManager.GetObject("Kolimp32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap kompensaty_16_16 {
            get {
                object obj = ResourceManager.GetObject("kompensaty_16_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap kompensaty_32_32 {
            get {
                object obj = ResourceManager.GetObject("kompensaty_32_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon kompensaty_32_321 {
            get {
                object obj = ResourceManager.GetObject("kompensaty_32_321", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Komput16 {
            get {
                object obj = ResourceManager.GetObject("Komput16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Komput18 {
            get {
                object obj = ResourceManager.GetObject("Komput18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Komput32 {
            get {
                object obj = ResourceManager.GetObject("Komput32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konfig16 {
            get {
                object obj = ResourceManager.GetObject("Konfig16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konfig18 {
            get {
                object obj = ResourceManager.GetObject("Konfig18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konfig32 {
            get {
                object obj = ResourceManager.GetObject("Konfig32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Konfiguracja_usługi_0 {
            get {
                return ResourceManager.GetString("Konfiguracja_usługi_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Koniec16 {
            get {
                object obj = ResourceManager.GetObject("Koniec16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Koniec32 {
            get {
                object obj = ResourceManager.GetObject("Koniec32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konstr16 {
            get {
                object obj = ResourceManager.GetObject("Konstr16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konstr18 {
            get {
                object obj = ResourceManager.GetObject("Konstr18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konstr32 {
            get {
                object obj = ResourceManager.GetObject("Konstr32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konta16 {
            get {
                object obj = ResourceManager.GetObject("Konta16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konta18 {
            get {
                object obj = ResourceManager.GetObject("Konta18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konta32 {
            get {
                object obj = ResourceManager.GetObject("Konta32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Kontakty {
            get {
                return ResourceManager.GetString("Kontakty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konto16 {
            get {
                object obj = ResourceManager.GetObject("Konto16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Konto32 {
            get {
                object obj = ResourceManager.GetObject("Konto32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kontr_N2 {
            get {
                object obj = ResourceManager.GetObject("Kontr_N2", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kontr_N216 {
            get {
                object obj = ResourceManager.GetObject("Kontr_N216", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kontr_N218 {
            get {
                object obj = ResourceManager.GetObject("Kontr_N218", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kontr_N232 {
            get {
                object obj = ResourceManager.GetObject("Kontr_N232", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kontr16 {
            get {
                object obj = ResourceManager.GetObject("Kontr16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kontr18 {
            get {
                object obj = ResourceManager.GetObject("Kontr18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kontr32 {
            get {
                object obj = ResourceManager.GetObject("Kontr32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap koperta_nie_podpisana_16_16_true_color {
            get {
                object obj = ResourceManager.GetObject("koperta_nie_podpisana_16_16_true_color", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon koperta_nie_podpisana_32_32_true_color {
            get {
                object obj = ResourceManager.GetObject("koperta_nie_podpisana_32_32_true_color", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap koperta_nie_podpisana_32_32_true_color1 {
            get {
                object obj = ResourceManager.GetObject("koperta_nie_podpisana_32_32_true_color1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap koperta_podpisana_16_16_true_color {
            get {
                object obj = ResourceManager.GetObject("koperta_podpisana_16_16_true_color", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon koperta_podpisana_32_32_true_color {
            get {
                object obj = ResourceManager.GetObject("koperta_podpisana_32_32_true_color", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap koperta_podpisana_32_32_true_color1 {
            get {
                object obj = ResourceManager.GetObject("koperta_podpisana_32_32_true_color1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap kopie_robocze_16_16 {
            get {
                object obj = ResourceManager.GetObject("kopie_robocze_16_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap kopie_robocze_32_32 {
            get {
                object obj = ResourceManager.GetObject("kopie_robocze_32_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon kopie_robocze_32_321 {
            get {
                object obj = ResourceManager.GetObject("kopie_robocze_32_321", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kopiow16 {
            get {
                object obj = ResourceManager.GetObject("Kopiow16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kopiow18 {
            get {
                object obj = ResourceManager.GetObject("Kopiow18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kopiow32 {
            get {
                object obj = ResourceManager.GetObject("Kopiow32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Koraut16 {
            get {
                object obj = ResourceManager.GetObject("Koraut16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Koraut18 {
            get {
                object obj = ResourceManager.GetObject("Koraut18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Koraut32 {
            get {
                object obj = ResourceManager.GetObject("Koraut32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kordb16 {
            get {
                object obj = ResourceManager.GetObject("Kordb16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kordb32 {
            get {
                object obj = ResourceManager.GetObject("Kordb32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korecc16 {
            get {
                object obj = ResourceManager.GetObject("Korecc16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korecc18 {
            get {
                object obj = ResourceManager.GetObject("Korecc18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korecc32 {
            get {
                object obj = ResourceManager.GetObject("Korecc32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korekt16 {
            get {
                object obj = ResourceManager.GetObject("Korekt16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korekt18 {
            get {
                object obj = ResourceManager.GetObject("Korekt18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korekt32 {
            get {
                object obj = ResourceManager.GetObject("Korekt32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korekta {
            get {
                object obj = ResourceManager.GetObject("Korekta", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap korekta_vat_16_16_full_alpha {
            get {
                object obj = ResourceManager.GetObject("korekta_vat_16_16_full_alpha", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon korekta_vat_32_32_full_alpha {
            get {
                object obj = ResourceManager.GetObject("korekta_vat_32_32_full_alpha", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap korekta_vat_32_32_full_alpha1 {
            get {
                object obj = ResourceManager.GetObject("korekta_vat_32_32_full_alpha1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korekta16 {
            get {
                object obj = ResourceManager.GetObject("Korekta16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korekta18 {
            get {
                object obj = ResourceManager.GetObject("Korekta18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korekta32 {
            get {
                object obj = ResourceManager.GetObject("Korekta32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korspi16 {
            get {
                object obj = ResourceManager.GetObject("Korspi16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korspi18 {
            get {
                object obj = ResourceManager.GetObject("Korspi18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Korspi32 {
            get {
                object obj = ResourceManager.GetObject("Korspi32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kosppa16 {
            get {
                object obj = ResourceManager.GetObject("Kosppa16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany zasób typu System.Drawing.Bitmap.
        /// </summary>
        public static global::System.Drawing.Bitmap Kosppa18 {
            get {
                object obj = ResourceManager.GetObject("Kosppa18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
