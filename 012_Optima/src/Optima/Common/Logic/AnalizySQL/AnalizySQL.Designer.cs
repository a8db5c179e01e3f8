namespace Optima.Common.Logic.AnalizySQL {
    /// <summary>
    ///   Klasa zasobu wymagająca określania typów, silnie typizowana, na potrzeby wyszukiwania zlokalizowanych ciągów itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie przez klasę StronglyTypedResourceBuilder
    // za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt programu Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AnalizySQL {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AnalizySQL() {
        }

        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używanej przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.Logic.AnalizySQL.AnalizySQL", typeof(AnalizySQL).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Przesłania bieżącą wartość właściwości CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów przy użyciu tej silnie typizowanej klasy zasobów.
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
        
        internal static string biezace {
            get {
                return ResourceManager.GetString("biezace", resourceCulture);
            }
        }
        
        internal static string biurorachunkowe {
            get {
                return ResourceManager.GetString("biurorachunkowe", resourceCulture);
            }
        }
        
        internal static string BladPrzetwarzania {
            get {
                return ResourceManager.GetString("BladPrzetwarzania", resourceCulture);
            }
        }
        
        internal static string BladWysylania {
            get {
                return ResourceManager.GetString("BladWysylania", resourceCulture);
            }
        }
        
        internal static string BladWysylaniaDokumentu {
            get {
                return ResourceManager.GetString("BladWysylaniaDokumentu", resourceCulture);
            }
        }
        
        internal static string BladWysylaniaZadaniaUPO {
            get {
                return ResourceManager.GetString("BladWysylaniaZadaniaUPO", resourceCulture);
            }
        }
        
        internal static string BR_101 {
            get {
                return ResourceManager.GetString("BR_101", resourceCulture);
            }
        }
        
        internal static string BR_102 {
            get {
                return ResourceManager.GetString("BR_102", resourceCulture);
            }
        }
        
        internal static string BR_103 {
            get {
                return ResourceManager.GetString("BR_103", resourceCulture);
            }
        }
        
        internal static string BrakWyliczonegoJPKV7 {
            get {
                return ResourceManager.GetString("BrakWyliczonegoJPKV7", resourceCulture);
            }
        }
        
        internal static string BrakWyliczonegoVATUE {
            get {
                return ResourceManager.GetString("BrakWyliczonegoVATUE", resourceCulture);
            }
        }
        
        internal static string BrakWyliczonejCIT8 {
            get {
                return ResourceManager.GetString("BrakWyliczonejCIT8", resourceCulture);
            }
        }
        
        internal static string BrakWyliczonejPIT36 {
            get {
                return ResourceManager.GetString("BrakWyliczonejPIT36", resourceCulture);
            }
        }
        
        internal static string BrakWyliczonejPIT4R {
            get {
                return ResourceManager.GetString("BrakWyliczonejPIT4R", resourceCulture);
            }
        }
        
        internal static string crm {
            get {
                return ResourceManager.GetString("crm", resourceCulture);
            }
        }
        
        internal static string CRM_141 {
            get {
                return ResourceManager.GetString("CRM_141", resourceCulture);
            }
        }
        
        internal static string CRM_142 {
            get {
                return ResourceManager.GetString("CRM_142", resourceCulture);
            }
        }
        
        internal static string CRM_143 {
            get {
                return ResourceManager.GetString("CRM_143", resourceCulture);
            }
        }
        
        internal static string CRM_173 {
            get {
                return ResourceManager.GetString("CRM_173", resourceCulture);
            }
        }
        
        internal static string CRM_174 {
            get {
                return ResourceManager.GetString("CRM_174", resourceCulture);
            }
        }
        
        internal static string CRM_175 {
            get {
                return ResourceManager.GetString("CRM_175", resourceCulture);
            }
        }
        
        internal static string crm_301 {
            get {
                return ResourceManager.GetString("crm_301", resourceCulture);
            }
        }
        
        internal static string CRM_401 {
            get {
                return ResourceManager.GetString("CRM_401", resourceCulture);
            }
        }
        
        internal static string dostepnosc {
            get {
                return ResourceManager.GetString("dostepnosc", resourceCulture);
            }
        }
        
        internal static string FA_158 {
            get {
                return ResourceManager.GetString("FA_158", resourceCulture);
            }
        }
        
        internal static string FA_159 {
            get {
                return ResourceManager.GetString("FA_159", resourceCulture);
            }
        }
        
        internal static string FA_162 {
            get {
                return ResourceManager.GetString("FA_162", resourceCulture);
            }
        }
        
        internal static string handel {
            get {
                return ResourceManager.GetString("handel", resourceCulture);
            }
        }
        
        internal static string kasabank {
            get {
                return ResourceManager.GetString("kasabank", resourceCulture);
            }
        }
        
        internal static string KB_147 {
            get {
                return ResourceManager.GetString("KB_147", resourceCulture);
            }
        }
        
        internal static string KB_148 {
            get {
                return ResourceManager.GetString("KB_148", resourceCulture);
            }
        }
        
        internal static string KB_149 {
            get {
                return ResourceManager.GetString("KB_149", resourceCulture);
            }
        }
        
        internal static string KB_150 {
            get {
                return ResourceManager.GetString("KB_150", resourceCulture);
            }
        }
        
        internal static string KB_151 {
            get {
                return ResourceManager.GetString("KB_151", resourceCulture);
            }
        }
        
        internal static string KB_153 {
            get {
                return ResourceManager.GetString("KB_153", resourceCulture);
            }
        }
        
        internal static string KB_154 {
            get {
                return ResourceManager.GetString("KB_154", resourceCulture);
            }
        }
        
        internal static string KB_205 {
            get {
                return ResourceManager.GetString("KB_205", resourceCulture);
            }
        }
        
        internal static string KB_206 {
            get {
                return ResourceManager.GetString("KB_206", resourceCulture);
            }
        }
        
        internal static string KB_207 {
            get {
                return ResourceManager.GetString("KB_207", resourceCulture);
            }
        }
        
        internal static string KB_208 {
            get {
                return ResourceManager.GetString("KB_208", resourceCulture);
            }
        }
        
        internal static string KH_146 {
            get {
                return ResourceManager.GetString("KH_146", resourceCulture);
            }
        }
        
        internal static string KH_155 {
            get {
                return ResourceManager.GetString("KH_155", resourceCulture);
            }
        }
        
        internal static string KH_156 {
            get {
                return ResourceManager.GetString("KH_156", resourceCulture);
            }
        }
        
        internal static string KH_157 {
            get {
                return ResourceManager.GetString("KH_157", resourceCulture);
            }
        }
        
        internal static string KH_180 {
            get {
                return ResourceManager.GetString("KH_180", resourceCulture);
            }
        }
        
        internal static string KH_550 {
            get {
                return ResourceManager.GetString("KH_550", resourceCulture);
            }
        }
        
        internal static string ksiegowosc {
            get {
                return ResourceManager.GetString("ksiegowosc", resourceCulture);
            }
        }
        
        internal static string MA_160 {
            get {
                return ResourceManager.GetString("MA_160", resourceCulture);
            }
        }
        
        internal static string MA_161 {
            get {
                return ResourceManager.GetString("MA_161", resourceCulture);
            }
        }
        
        internal static string MA_176 {
            get {
                return ResourceManager.GetString("MA_176", resourceCulture);
            }
        }
        
        internal static string MA_177 {
            get {
                return ResourceManager.GetString("MA_177", resourceCulture);
            }
        }
        
        internal static string MA_178 {
            get {
                return ResourceManager.GetString("MA_178", resourceCulture);
            }
        }
        
        internal static string MA_183 {
            get {
                return ResourceManager.GetString("MA_183", resourceCulture);
            }
        }
        
        internal static string Nieobliczona {
            get {
                return ResourceManager.GetString("Nieobliczona", resourceCulture);
            }
        }
        
        internal static string NieWyslana {
            get {
                return ResourceManager.GetString("NieWyslana", resourceCulture);
            }
        }
        
        internal static string Obliczona {
            get {
                return ResourceManager.GetString("Obliczona", resourceCulture);
            }
        }
        
        internal static string ogolna {
            get {
                return ResourceManager.GetString("ogolna", resourceCulture);
            }
        }
        
        internal static string PL_144 {
            get {
                return ResourceManager.GetString("PL_144", resourceCulture);
            }
        }
        
        internal static string PL_145 {
            get {
                return ResourceManager.GetString("PL_145", resourceCulture);
            }
        }
        
        internal static string PL_164 {
            get {
                return ResourceManager.GetString("PL_164", resourceCulture);
            }
        }
        
        internal static string PL_179 {
            get {
                return ResourceManager.GetString("PL_179", resourceCulture);
            }
        }
        
        internal static string PL_181 {
            get {
                return ResourceManager.GetString("PL_181", resourceCulture);
            }
        }
        
        internal static string PL_182 {
            get {
                return ResourceManager.GetString("PL_182", resourceCulture);
            }
        }
        
        internal static string pl_202 {
            get {
                return ResourceManager.GetString("pl_202", resourceCulture);
            }
        }
        
        internal static string pl_203 {
            get {
                return ResourceManager.GetString("pl_203", resourceCulture);
            }
        }
        
        internal static string PL_209 {
            get {
                return ResourceManager.GetString("PL_209", resourceCulture);
            }
        }
        
        internal static string placekadry {
            get {
                return ResourceManager.GetString("placekadry", resourceCulture);
            }
        }
        
        internal static string serwis {
            get {
                return ResourceManager.GetString("serwis", resourceCulture);
            }
        }
        
        internal static string SRS_501 {
            get {
                return ResourceManager.GetString("SRS_501", resourceCulture);
            }
        }
        
        internal static string SRS_502 {
            get {
                return ResourceManager.GetString("SRS_502", resourceCulture);
            }
        }
        
        internal static string WyslanaNieOdebranoUPO {
            get {
                return ResourceManager.GetString("WyslanaNieOdebranoUPO", resourceCulture);
            }
        }
        
        internal static string WyslanaOdebranoUPO {
            get {
                return ResourceManager.GetString("WyslanaOdebranoUPO", resourceCulture);
            }
        }
        
        internal static string Zamknieta {
            get {
                return ResourceManager.GetString("Zamknieta", resourceCulture);
            }
        }
    }
}
