namespace Optima.Common.View.WinForms.Properties {
    public partial class Resources {
        
        public static global::System.Drawing.Bitmap Kosppa32 {
            get {
                object obj = ResourceManager.GetObject("Kosppa32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap krd {
            get {
                object obj = ResourceManager.GetObject("krd", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap krd16 {
            get {
                object obj = ResourceManager.GetObject("krd16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap krd32 {
            get {
                object obj = ResourceManager.GetObject("krd32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap krdm16 {
            get {
                object obj = ResourceManager.GetObject("krdm16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap krdm32 {
            get {
                object obj = ResourceManager.GetObject("krdm32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Kreator_Bazy {
            get {
                object obj = ResourceManager.GetObject("Kreator_Bazy", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Kreska16 {
            get {
                object obj = ResourceManager.GetObject("Kreska16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Kreska18 {
            get {
                object obj = ResourceManager.GetObject("Kreska18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Kreska32 {
            get {
                object obj = ResourceManager.GetObject("Kreska32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap krst_konw_2016_16 {
            get {
                object obj = ResourceManager.GetObject("krst_konw_2016_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap krst_konw_2016_32 {
            get {
                object obj = ResourceManager.GetObject("krst_konw_2016_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Icon krst_konw_2016_48 {
            get {
                object obj = ResourceManager.GetObject("krst_konw_2016_48", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        public static global::System.Drawing.Bitmap krst_konw_2016_481 {
            get {
                object obj = ResourceManager.GetObject("krst_konw_2016_481", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF_16 {
            get {
                object obj = ResourceManager.GetObject("KSEF_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF_16_e {
            get {
                object obj = ResourceManager.GetObject("KSEF_16_e", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF_16_i {
            get {
                object obj = ResourceManager.GetObject("KSEF_16_i", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF_32 {
            get {
                object obj = ResourceManager.GetObject("KSEF_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Icon KSEF_32_e {
            get {
                object obj = ResourceManager.GetObject("KSEF_32_e", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF_32_e1 {
            get {
                object obj = ResourceManager.GetObject("KSEF_32_e1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF_32_i {
            get {
                object obj = ResourceManager.GetObject("KSEF_32_i", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Icon KSEF_48 {
            get {
                object obj = ResourceManager.GetObject("KSEF_48", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF_48_e {
            get {
                object obj = ResourceManager.GetObject("KSEF_48_e", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Icon KSEF_48_i {
            get {
                object obj = ResourceManager.GetObject("KSEF_48_i", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF_48_i1 {
            get {
                object obj = ResourceManager.GetObject("KSEF_48_i1", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF_481 {
            get {
                object obj = ResourceManager.GetObject("KSEF_481", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF2_32 {
            get {
                object obj = ResourceManager.GetObject("KSEF2_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap KSEF3_32 {
            get {
                object obj = ResourceManager.GetObject("KSEF3_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Ksginw16 {
            get {
                object obj = ResourceManager.GetObject("Ksginw16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Ksginw18 {
            get {
                object obj = ResourceManager.GetObject("Ksginw18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Ksginw32 {
            get {
                object obj = ResourceManager.GetObject("Ksginw32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Ksi16 {
            get {
                object obj = ResourceManager.GetObject("Ksi16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Ksi18 {
            get {
                object obj = ResourceManager.GetObject("Ksi18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Ksi32 {
            get {
                object obj = ResourceManager.GetObject("Ksi32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Ksokr16 {
            get {
                object obj = ResourceManager.GetObject("Ksokr16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Ksokr18 {
            get {
                object obj = ResourceManager.GetObject("Ksokr18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Ksokr32 {
            get {
                object obj = ResourceManager.GetObject("Ksokr32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Kurs16 {
            get {
                object obj = ResourceManager.GetObject("Kurs16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Kurs18 {
            get {
                object obj = ResourceManager.GetObject("Kurs18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap Kurs32 {
            get {
                object obj = ResourceManager.GetObject("Kurs32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap kzd16 {
            get {
                object obj = ResourceManager.GetObject("kzd16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap kzd32 {
            get {
                object obj = ResourceManager.GetObject("kzd32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Icon kzd321 {
            get {
                object obj = ResourceManager.GetObject("kzd321", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Ai16 {
            get {
                object obj = ResourceManager.GetObject("L_Ai16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Ai18 {
            get {
                object obj = ResourceManager.GetObject("L_Ai18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Ai32 {
            get {
                object obj = ResourceManager.GetObject("L_Ai32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Icon l_atr {
            get {
                object obj = ResourceManager.GetObject("l_atr", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Atr16 {
            get {
                object obj = ResourceManager.GetObject("L_Atr16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap l_atr18 {
            get {
                object obj = ResourceManager.GetObject("l_atr18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Atr32 {
            get {
                object obj = ResourceManager.GetObject("L_Atr32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Bo16 {
            get {
                object obj = ResourceManager.GetObject("L_Bo16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Bo18 {
            get {
                object obj = ResourceManager.GetObject("L_Bo18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Bo32 {
            get {
                object obj = ResourceManager.GetObject("L_Bo32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Bofa16 {
            get {
                object obj = ResourceManager.GetObject("L_Bofa16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Bofa18 {
            get {
                object obj = ResourceManager.GetObject("L_Bofa18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Bofa32 {
            get {
                object obj = ResourceManager.GetObject("L_Bofa32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_C16 {
            get {
                object obj = ResourceManager.GetObject("L_C16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_C161 {
            get {
                object obj = ResourceManager.GetObject("L_C161", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_C18 {
            get {
                object obj = ResourceManager.GetObject("L_C18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_C2_16 {
            get {
                object obj = ResourceManager.GetObject("L_C2_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_C2_18 {
            get {
                object obj = ResourceManager.GetObject("L_C2_18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_C2_32 {
            get {
                object obj = ResourceManager.GetObject("L_C2_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_C218 {
            get {
                object obj = ResourceManager.GetObject("L_C218", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_C32 {
            get {
                object obj = ResourceManager.GetObject("L_C32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_C321 {
            get {
                object obj = ResourceManager.GetObject("L_C321", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_D16 {
            get {
                object obj = ResourceManager.GetObject("L_D16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_D18 {
            get {
                object obj = ResourceManager.GetObject("L_D18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_D32 {
            get {
                object obj = ResourceManager.GetObject("L_D32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Dek16 {
            get {
                object obj = ResourceManager.GetObject("L_Dek16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Dek18 {
            get {
                object obj = ResourceManager.GetObject("L_Dek18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Dek32 {
            get {
                object obj = ResourceManager.GetObject("L_Dek32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Dekiwa16 {
            get {
                object obj = ResourceManager.GetObject("L_Dekiwa16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Dekiwa32 {
            get {
                object obj = ResourceManager.GetObject("L_Dekiwa32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Deks16 {
            get {
                object obj = ResourceManager.GetObject("L_Deks16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Deks18 {
            get {
                object obj = ResourceManager.GetObject("L_Deks18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Deks32 {
            get {
                object obj = ResourceManager.GetObject("L_Deks32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Deksod16 {
            get {
                object obj = ResourceManager.GetObject("L_Deksod16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Deksod32 {
            get {
                object obj = ResourceManager.GetObject("L_Deksod32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Dekzswa16 {
            get {
                object obj = ResourceManager.GetObject("L_Dekzswa16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Dekzswa32 {
            get {
                object obj = ResourceManager.GetObject("L_Dekzswa32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Dekzus16 {
            get {
                object obj = ResourceManager.GetObject("L_Dekzus16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Dekzus32 {
            get {
                object obj = ResourceManager.GetObject("L_Dekzus32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Doks16 {
            get {
                object obj = ResourceManager.GetObject("L_Doks16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Doks18 {
            get {
                object obj = ResourceManager.GetObject("L_Doks18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Doks32 {
            get {
                object obj = ResourceManager.GetObject("L_Doks32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap l_ew16 {
            get {
                object obj = ResourceManager.GetObject("l_ew16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap l_ew32 {
            get {
                object obj = ResourceManager.GetObject("l_ew32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Icon l_eww32 {
            get {
                object obj = ResourceManager.GetObject("l_eww32", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fa16 {
            get {
                object obj = ResourceManager.GetObject("L_Fa16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fa18 {
            get {
                object obj = ResourceManager.GetObject("L_Fa18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fa32 {
            get {
                object obj = ResourceManager.GetObject("L_Fa32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Facykl16 {
            get {
                object obj = ResourceManager.GetObject("L_Facykl16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Facykl18 {
            get {
                object obj = ResourceManager.GetObject("L_Facykl18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Facykl32 {
            get {
                object obj = ResourceManager.GetObject("L_Facykl32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fpf16 {
            get {
                object obj = ResourceManager.GetObject("L_Fpf16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fpf18 {
            get {
                object obj = ResourceManager.GetObject("L_Fpf18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fpf32 {
            get {
                object obj = ResourceManager.GetObject("L_Fpf32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fpfp16 {
            get {
                object obj = ResourceManager.GetObject("L_Fpfp16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fpfp18 {
            get {
                object obj = ResourceManager.GetObject("L_Fpfp18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fpfp32 {
            get {
                object obj = ResourceManager.GetObject("L_Fpfp32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Frr16 {
            get {
                object obj = ResourceManager.GetObject("L_Frr16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Frr18 {
            get {
                object obj = ResourceManager.GetObject("L_Frr18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Frr32 {
            get {
                object obj = ResourceManager.GetObject("L_Frr32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fws16 {
            get {
                object obj = ResourceManager.GetObject("L_Fws16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fws18 {
            get {
                object obj = ResourceManager.GetObject("L_Fws18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fws32 {
            get {
                object obj = ResourceManager.GetObject("L_Fws32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fwz16 {
            get {
                object obj = ResourceManager.GetObject("L_Fwz16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fwz18 {
            get {
                object obj = ResourceManager.GetObject("L_Fwz18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fwz32 {
            get {
                object obj = ResourceManager.GetObject("L_Fwz32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fz16 {
            get {
                object obj = ResourceManager.GetObject("L_Fz16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fz18 {
            get {
                object obj = ResourceManager.GetObject("L_Fz18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Fz32 {
            get {
                object obj = ResourceManager.GetObject("L_Fz32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Icon l_hist {
            get {
                object obj = ResourceManager.GetObject("l_hist", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        public static global::System.Drawing.Bitmap l_hist16 {
            get {
                object obj = ResourceManager.GetObject("l_hist16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap l_hist18 {
            get {
                object obj = ResourceManager.GetObject("l_hist18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap l_hist32 {
            get {
                object obj = ResourceManager.GetObject("l_hist32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Ist16 {
            get {
                object obj = ResourceManager.GetObject("L_Ist16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Ist18 {
            get {
                object obj = ResourceManager.GetObject("L_Ist18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Ist32 {
            get {
                object obj = ResourceManager.GetObject("L_Ist32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Kedu_16 {
            get {
                object obj = ResourceManager.GetObject("L_Kedu_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Kedu_18 {
            get {
                object obj = ResourceManager.GetObject("L_Kedu_18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Kedu_32 {
            get {
                object obj = ResourceManager.GetObject("L_Kedu_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Kwd16 {
            get {
                object obj = ResourceManager.GetObject("L_Kwd16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Kwd18 {
            get {
                object obj = ResourceManager.GetObject("L_Kwd18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Kwd32 {
            get {
                object obj = ResourceManager.GetObject("L_Kwd32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Ls16 {
            get {
                object obj = ResourceManager.GetObject("L_Ls16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Ls18 {
            get {
                object obj = ResourceManager.GetObject("L_Ls18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Ls32 {
            get {
                object obj = ResourceManager.GetObject("L_Ls32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Lz16 {
            get {
                object obj = ResourceManager.GetObject("L_Lz16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Lz18 {
            get {
                object obj = ResourceManager.GetObject("L_Lz18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Lz32 {
            get {
                object obj = ResourceManager.GetObject("L_Lz32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Mag16 {
            get {
                object obj = ResourceManager.GetObject("L_Mag16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Mag18 {
            get {
                object obj = ResourceManager.GetObject("L_Mag18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Mag32 {
            get {
                object obj = ResourceManager.GetObject("L_Mag32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Mm16 {
            get {
                object obj = ResourceManager.GetObject("L_Mm16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Mm18 {
            get {
                object obj = ResourceManager.GetObject("L_Mm18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Mm32 {
            get {
                object obj = ResourceManager.GetObject("L_Mm32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_No16 {
            get {
                object obj = ResourceManager.GetObject("L_No16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_No18 {
            get {
                object obj = ResourceManager.GetObject("L_No18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_No32 {
            get {
                object obj = ResourceManager.GetObject("L_No32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Pa16 {
            get {
                object obj = ResourceManager.GetObject("L_Pa16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Pa18 {
            get {
                object obj = ResourceManager.GetObject("L_Pa18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Pa32 {
            get {
                object obj = ResourceManager.GetObject("L_Pa32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Pka16 {
            get {
                object obj = ResourceManager.GetObject("L_Pka16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Pka18 {
            get {
                object obj = ResourceManager.GetObject("L_Pka18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Pka32 {
            get {
                object obj = ResourceManager.GetObject("L_Pka32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        public static global::System.Drawing.Bitmap L_Pmwg16 {
            get {
                object obj = ResourceManager.GetObject("L_Pmwg16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
