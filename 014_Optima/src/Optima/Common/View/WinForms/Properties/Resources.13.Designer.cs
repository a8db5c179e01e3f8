namespace Optima.Common.View.WinForms.Properties {
    public partial class Resources {

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Prndat32 {
            get {
                object obj = ResourceManager.GetObject("Prndat32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Prnsav16 {
            get {
                object obj = ResourceManager.GetObject("Prnsav16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Prnsav32 {
            get {
                object obj = ResourceManager.GetObject("Prnsav32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap proc_red_16 {
            get {
                object obj = ResourceManager.GetObject("proc_red_16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap proc_red_32 {
            get {
                object obj = ResourceManager.GetObject("proc_red_32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap proc_red_48 {
            get {
                object obj = ResourceManager.GetObject("proc_red_48", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Proces16 {
            get {
                object obj = ResourceManager.GetObject("Proces16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Proces32 {
            get {
                object obj = ResourceManager.GetObject("Proces32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ProcessFailed_64 {
            get {
                object obj = ResourceManager.GetObject("ProcessFailed_64", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ProcessSucceded_64 {
            get {
                object obj = ResourceManager.GetObject("ProcessSucceded_64", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Produc16 {
            get {
                object obj = ResourceManager.GetObject("Produc16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Produc32 {
            get {
                object obj = ResourceManager.GetObject("Produc32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ProgVAT16 {
            get {
                object obj = ResourceManager.GetObject("ProgVAT16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ProgVAT32 {
            get {
                object obj = ResourceManager.GetObject("ProgVAT32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap PrZd16 {
            get {
                object obj = ResourceManager.GetObject("PrZd16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap PrZd32 {
            get {
                object obj = ResourceManager.GetObject("PrZd32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Przejdz_do_konfiguracji_uslugi {
            get {
                return ResourceManager.GetString("Przejdz_do_konfiguracji_uslugi", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Przypominacz {
            get {
                object obj = ResourceManager.GetObject("Przypominacz", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon przyppod {
            get {
                object obj = ResourceManager.GetObject("przyppod", resourceCulture);
                return (System.Drawing.Icon)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap przyppod16 {
            get {
                object obj = ResourceManager.GetObject("przyppod16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap przyppod18 {
            get {
                object obj = ResourceManager.GetObject("przyppod18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap przyppod32 {
            get {
                object obj = ResourceManager.GetObject("przyppod32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Psync16 {
            get {
                object obj = ResourceManager.GetObject("Psync16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Psync18 {
            get {
                object obj = ResourceManager.GetObject("Psync18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Psync32 {
            get {
                object obj = ResourceManager.GetObject("Psync32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap PZ_32 {
            get {
                object obj = ResourceManager.GetObject("PZ_32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap PZ_48 {
            get {
                object obj = ResourceManager.GetObject("PZ_48", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon PZ_481 {
            get {
                object obj = ResourceManager.GetObject("PZ_481", resourceCulture);
                return (System.Drawing.Icon)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pzzd32 {
            get {
                object obj = ResourceManager.GetObject("pzzd32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap pzzd48 {
            get {
                object obj = ResourceManager.GetObject("pzzd48", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon pzzd481 {
            get {
                object obj = ResourceManager.GetObject("pzzd481", resourceCulture);
                return (System.Drawing.Icon)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Rabaty {
            get {
                return ResourceManager.GetString("Rabaty", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rabaty16 {
            get {
                object obj = ResourceManager.GetObject("Rabaty16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rabaty18 {
            get {
                object obj = ResourceManager.GetObject("Rabaty18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rabaty32 {
            get {
                object obj = ResourceManager.GetObject("Rabaty32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rapnp16 {
            get {
                object obj = ResourceManager.GetObject("Rapnp16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rapnp18 {
            get {
                object obj = ResourceManager.GetObject("Rapnp18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rapnp32 {
            get {
                object obj = ResourceManager.GetObject("Rapnp32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rapns16 {
            get {
                object obj = ResourceManager.GetObject("Rapns16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rapns18 {
            get {
                object obj = ResourceManager.GetObject("Rapns18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rapns32 {
            get {
                object obj = ResourceManager.GetObject("Rapns32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rapnz16 {
            get {
                object obj = ResourceManager.GetObject("Rapnz16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rapnz18 {
            get {
                object obj = ResourceManager.GetObject("Rapnz18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rapnz32 {
            get {
                object obj = ResourceManager.GetObject("Rapnz32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rcp16 {
            get {
                object obj = ResourceManager.GetObject("Rcp16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rcp18 {
            get {
                object obj = ResourceManager.GetObject("Rcp18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rcp32 {
            get {
                object obj = ResourceManager.GetObject("Rcp32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rdz16 {
            get {
                object obj = ResourceManager.GetObject("Rdz16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rdz18 {
            get {
                object obj = ResourceManager.GetObject("Rdz18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rdz32 {
            get {
                object obj = ResourceManager.GetObject("Rdz32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Redex216 {
            get {
                object obj = ResourceManager.GetObject("Redex216", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Redex218 {
            get {
                object obj = ResourceManager.GetObject("Redex218", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Redex232 {
            get {
                object obj = ResourceManager.GetObject("Redex232", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Redexc16 {
            get {
                object obj = ResourceManager.GetObject("Redexc16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Redexc161 {
            get {
                object obj = ResourceManager.GetObject("Redexc161", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Redexc18 {
            get {
                object obj = ResourceManager.GetObject("Redexc18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Redexc32 {
            get {
                object obj = ResourceManager.GetObject("Redexc32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Ref_Konf16 {
            get {
                object obj = ResourceManager.GetObject("Ref_Konf16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Ref_Konf32 {
            get {
                object obj = ResourceManager.GetObject("Ref_Konf32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rejestras16 {
            get {
                object obj = ResourceManager.GetObject("Rejestras16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rejestras18 {
            get {
                object obj = ResourceManager.GetObject("Rejestras18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rejestras32 {
            get {
                object obj = ResourceManager.GetObject("Rejestras32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string RejestrOperacjiListaView_Data_operacji {
            get {
                return ResourceManager.GetString("RejestrOperacjiListaView_Data_operacji", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string RejestrOperacjiListaView_Historia_zmian {
            get {
                return ResourceManager.GetString("RejestrOperacjiListaView_Historia_zmian", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string RejestrOperacjiListaView_Identyfikator_slownika_dokumentu {
            get {
                return ResourceManager.GetString("RejestrOperacjiListaView_Identyfikator_slownika_dokumentu", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string RejestrOperacjiListaView_Kod_Numer_dokumentu {
            get {
                return ResourceManager.GetString("RejestrOperacjiListaView_Kod_Numer_dokumentu", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string RejestrOperacjiListaView_Operator {
            get {
                return ResourceManager.GetString("RejestrOperacjiListaView_Operator", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string RejestrOperacjiListaView_Opis {
            get {
                return ResourceManager.GetString("RejestrOperacjiListaView_Opis", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string RejestrOperacjiListaView_Rodzaj_operacji {
            get {
                return ResourceManager.GetString("RejestrOperacjiListaView_Rodzaj_operacji", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string RejestrOperacjiListaView_Typ_slownika_dokumentu {
            get {
                return ResourceManager.GetString("RejestrOperacjiListaView_Typ_slownika_dokumentu", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Rejestry_VAT {
            get {
                return ResourceManager.GetString("Rejestry_VAT", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rejvat16 {
            get {
                object obj = ResourceManager.GetObject("Rejvat16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rejvat18 {
            get {
                object obj = ResourceManager.GetObject("Rejvat18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rejvat32 {
            get {
                object obj = ResourceManager.GetObject("Rejvat32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ResAll16 {
            get {
                object obj = ResourceManager.GetObject("ResAll16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ResAll32 {
            get {
                object obj = ResourceManager.GetObject("ResAll32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ResWin16 {
            get {
                object obj = ResourceManager.GetObject("ResWin16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap ResWin32 {
            get {
                object obj = ResourceManager.GetObject("ResWin32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Right_Dok16 {
            get {
                object obj = ResourceManager.GetObject("Right_Dok16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Right_Dok32 {
            get {
                object obj = ResourceManager.GetObject("Right_Dok32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rkz16 {
            get {
                object obj = ResourceManager.GetObject("Rkz16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rkz18 {
            get {
                object obj = ResourceManager.GetObject("Rkz18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rkz32 {
            get {
                object obj = ResourceManager.GetObject("Rkz32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rnast16 {
            get {
                object obj = ResourceManager.GetObject("Rnast16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rnast18 {
            get {
                object obj = ResourceManager.GetObject("Rnast18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rnast32 {
            get {
                object obj = ResourceManager.GetObject("Rnast32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozaut16 {
            get {
                object obj = ResourceManager.GetObject("Rozaut16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozaut18 {
            get {
                object obj = ResourceManager.GetObject("Rozaut18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozaut32 {
            get {
                object obj = ResourceManager.GetObject("Rozaut32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozkon_16 {
            get {
                object obj = ResourceManager.GetObject("Rozkon_16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozkon_18 {
            get {
                object obj = ResourceManager.GetObject("Rozkon_18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozkon_32 {
            get {
                object obj = ResourceManager.GetObject("Rozkon_32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozkwo16 {
            get {
                object obj = ResourceManager.GetObject("Rozkwo16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozkwo18 {
            get {
                object obj = ResourceManager.GetObject("Rozkwo18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozkwo32 {
            get {
                object obj = ResourceManager.GetObject("Rozkwo32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozl_P16 {
            get {
                object obj = ResourceManager.GetObject("Rozl_P16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozl_P18 {
            get {
                object obj = ResourceManager.GetObject("Rozl_P18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozl_P32 {
            get {
                object obj = ResourceManager.GetObject("Rozl_P32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków.
        /// </summary>
        public static string Rozliczono {
            get {
                return ResourceManager.GetString("Rozliczono", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozrac16 {
            get {
                object obj = ResourceManager.GetObject("Rozrac16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozrac18 {
            get {
                object obj = ResourceManager.GetObject("Rozrac18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozrac32 {
            get {
                object obj = ResourceManager.GetObject("Rozrac32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozrah16 {
            get {
                object obj = ResourceManager.GetObject("Rozrah16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozrah18 {
            get {
                object obj = ResourceManager.GetObject("Rozrah18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rozrah32 {
            get {
                object obj = ResourceManager.GetObject("Rozrah32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap rp_32 {
            get {
                object obj = ResourceManager.GetObject("rp_32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap rpa {
            get {
                object obj = ResourceManager.GetObject("rpa", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap rpa_16 {
            get {
                object obj = ResourceManager.GetObject("rpa_16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap rpa_32 {
            get {
                object obj = ResourceManager.GetObject("rpa_32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon rpa_32_icon {
            get {
                object obj = ResourceManager.GetObject("rpa_32_icon", resourceCulture);
                return (System.Drawing.Icon)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rpopr16 {
            get {
                object obj = ResourceManager.GetObject("Rpopr16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rpopr18 {
            get {
                object obj = ResourceManager.GetObject("Rpopr18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rpopr32 {
            get {
                object obj = ResourceManager.GetObject("Rpopr32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptmanypg {
            get {
                object obj = ResourceManager.GetObject("Rptmanypg", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptmanypg16 {
            get {
                object obj = ResourceManager.GetObject("Rptmanypg16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptmanypg18 {
            get {
                object obj = ResourceManager.GetObject("Rptmanypg18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptmanypg32 {
            get {
                object obj = ResourceManager.GetObject("Rptmanypg32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptonepg {
            get {
                object obj = ResourceManager.GetObject("Rptonepg", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptonepg16 {
            get {
                object obj = ResourceManager.GetObject("Rptonepg16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptonepg18 {
            get {
                object obj = ResourceManager.GetObject("Rptonepg18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptonepg32 {
            get {
                object obj = ResourceManager.GetObject("Rptonepg32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptope16 {
            get {
                object obj = ResourceManager.GetObject("Rptope16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptope18 {
            get {
                object obj = ResourceManager.GetObject("Rptope18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rptope32 {
            get {
                object obj = ResourceManager.GetObject("Rptope32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rpttoo16 {
            get {
                object obj = ResourceManager.GetObject("Rpttoo16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rpttoo18 {
            get {
                object obj = ResourceManager.GetObject("Rpttoo18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rpttoo32 {
            get {
                object obj = ResourceManager.GetObject("Rpttoo32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rw16 {
            get {
                object obj = ResourceManager.GetObject("Rw16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rw18 {
            get {
                object obj = ResourceManager.GetObject("Rw18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Rw32 {
            get {
                object obj = ResourceManager.GetObject("Rw32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap save_attachement32 {
            get {
                object obj = ResourceManager.GetObject("save_attachement32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Save16 {
            get {
                object obj = ResourceManager.GetObject("Save16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Save18 {
            get {
                object obj = ResourceManager.GetObject("Save18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Save32 {
            get {
                object obj = ResourceManager.GetObject("Save32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Savepr16 {
            get {
                object obj = ResourceManager.GetObject("Savepr16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Savepr18 {
            get {
                object obj = ResourceManager.GetObject("Savepr18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Savepr32 {
            get {
                object obj = ResourceManager.GetObject("Savepr32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Savex16 {
            get {
                object obj = ResourceManager.GetObject("Savex16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Savex32 {
            get {
                object obj = ResourceManager.GetObject("Savex32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap schemat_windykacji {
            get {
                object obj = ResourceManager.GetObject("schemat_windykacji", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon schemat_windykacji16 {
            get {
                object obj = ResourceManager.GetObject("schemat_windykacji16", resourceCulture);
                return (System.Drawing.Icon)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon schemat_windykacji32 {
            get {
                object obj = ResourceManager.GetObject("schemat_windykacji32", resourceCulture);
                return (System.Drawing.Icon)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Schpla16 {
            get {
                object obj = ResourceManager.GetObject("Schpla16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Schpla32 {
            get {
                object obj = ResourceManager.GetObject("Schpla32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Sciezk16 {
            get {
                object obj = ResourceManager.GetObject("Sciezk16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Sciezk18 {
            get {
                object obj = ResourceManager.GetObject("Sciezk18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Sciezk32 {
            get {
                object obj = ResourceManager.GetObject("Sciezk32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Se16 {
            get {
                object obj = ResourceManager.GetObject("Se16", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Se18 {
            get {
                object obj = ResourceManager.GetObject("Se18", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }

        /// <summary>
        ///   Wyszukuje wyświetlany zasób zlokalizowany jako System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Se32 {
            get {
                object obj = ResourceManager.GetObject("Se32", resourceCulture);
                return (System.Drawing.Bitmap)obj;
            }
        }
    }
}
