namespace Optima.Common.View.WinForms.Properties {
    /// <summary>
    ///   Klasa zasobu wyszukiwania wyesowanego przez typ itp.
    /// </summary>
    // Ta klasa ciasoo zostaa wygenerowana za pomoc klasy StronglyTypedResourceBuilder
    // klasa za pomoc narzdzia takiego jak ResGen lub Visual Studio.
    // Aby doda lub usun element member, wyedytuj plik .ResX, a nastpnie ponownie uruchom ResGen
    // z opcj /str lub ponownie utwrz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ParametryDynamiczne_Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ParametryDynamiczne_Resources() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystpienie elementu ResourceManager uywane przez t klas.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager("Optima.Common.View.WinForms.Properties.ParametryDynamiczne.Resources", typeof(ParametryDynamiczne_Resources));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesania waciwo CurrentUICulture bieccego wtku dla wszystkich
        ///   przeszukiwa zasobw wyesowanych przez typ tej klasy zasobw.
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
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Importuj_brakujące_deklaracje_parametrów_z_definicji.
        /// </summary>
        internal static string Importuj_brakujące_deklaracje_parametrów_z_definicji {
            get {
                return ResourceManager.GetString("Importuj_brakujące_deklaracje_parametrów_z_definicji", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Kolumna_Nazwa.
        /// </summary>
        internal static string Kolumna_Nazwa {
            get {
                return ResourceManager.GetString("Kolumna_Nazwa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Na_pewno_chcesz_opuścić_wizard_parametru_dynamicznego_bez_zapisania_zmian.
        /// </summary>
        internal static string Na_pewno_chcesz_opuścić_wizard_parametru_dynamicznego_bez_zapisania_zmian {
            get {
                return ResourceManager.GetString("Na_pewno_chcesz_opuścić_wizard_parametru_dynamicznego_bez_zapisania_zmian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu SystemString.
        /// </summary>
        internal static string SystemString {
            get {
                return ResourceManager.GetString("SystemString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Ustaw_hasło_dla_wydruku.
        /// </summary>
        internal static string Ustaw_hasło_dla_wydruku {
            get {
                return ResourceManager.GetString("Ustaw_hasło_dla_wydruku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstaw_pustą_linię.
        /// </summary>
        internal static string Wstaw_pustą_linię {
            get {
                return ResourceManager.GetString("Wstaw_pustą_linię", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstaw_szablon_Offline.
        /// </summary>
        internal static string Wstaw_szablon_Offline {
            get {
                return ResourceManager.GetString("Wstaw_szablon_Offline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstaw_szablon_tekstu_do_wyświetlenia.
        /// </summary>
        internal static string Wstaw_szablon_tekstu_do_wyświetlenia {
            get {
                return ResourceManager.GetString("Wstaw_szablon_tekstu_do_wyświetlenia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstaw_szablon_wyboru_plikukatalogu.
        /// </summary>
        internal static string Wstaw_szablon_wyboru_plikukatalogu {
            get {
                return ResourceManager.GetString("Wstaw_szablon_wyboru_plikukatalogu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstaw_szablon_zapytania_SQL.
        /// </summary>
        internal static string Wstaw_szablon_zapytania_SQL {
            get {
                return ResourceManager.GetString("Wstaw_szablon_zapytania_SQL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstaw_zmienną_dynamiczną.
        /// </summary>
        internal static string Wstaw_zmienną_dynamiczną {
            get {
                return ResourceManager.GetString("Wstaw_zmienną_dynamiczną", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstaw_zmienną_warunku.
        /// </summary>
        internal static string Wstaw_zmienną_warunku {
            get {
                return ResourceManager.GetString("Wstaw_zmienną_warunku", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_deklarację_parametru_dynamicznego.
        /// </summary>
        internal static string Wstawedytuj_deklarację_parametru_dynamicznego {
            get {
                return ResourceManager.GetString("Wstawedytuj_deklarację_parametru_dynamicznego", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_deklarację_zmiennej_tekstowej.
        /// </summary>
        internal static string Wstawedytuj_deklarację_zmiennej_tekstowej {
            get {
                return ResourceManager.GetString("Wstawedytuj_deklarację_zmiennej_tekstowej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_funkcję_systemową.
        /// </summary>
        internal static string Wstawedytuj_funkcję_systemową {
            get {
                return ResourceManager.GetString("Wstawedytuj_funkcję_systemową", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_odwołanie_do_parametru_dynamicznego.
        /// </summary>
        internal static string Wstawedytuj_odwołanie_do_parametru_dynamicznego {
            get {
                return ResourceManager.GetString("Wstawedytuj_odwołanie_do_parametru_dynamicznego", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_odwołanie_do_zmiennej_dynamicznej.
        /// </summary>
        internal static string Wstawedytuj_odwołanie_do_zmiennej_dynamicznej {
            get {
                return ResourceManager.GetString("Wstawedytuj_odwołanie_do_zmiennej_dynamicznej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_odwołanie_do_zmiennej_tekstowej.
        /// </summary>
        internal static string Wstawedytuj_odwołanie_do_zmiennej_tekstowej {
            get {
                return ResourceManager.GetString("Wstawedytuj_odwołanie_do_zmiennej_tekstowej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_parametr_graficzny.
        /// </summary>
        internal static string Wstawedytuj_parametr_graficzny {
            get {
                return ResourceManager.GetString("Wstawedytuj_parametr_graficzny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_wstawkę_tekstową.
        /// </summary>
        internal static string Wstawedytuj_wstawkę_tekstową {
            get {
                return ResourceManager.GetString("Wstawedytuj_wstawkę_tekstową", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_wyrażenie.
        /// </summary>
        internal static string Wstawedytuj_wyrażenie {
            get {
                return ResourceManager.GetString("Wstawedytuj_wyrażenie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Wstawedytuj_wywołanie_procedury.
        /// </summary>
        internal static string Wstawedytuj_wywołanie_procedury {
            get {
                return ResourceManager.GetString("Wstawedytuj_wywołanie_procedury", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Znajdź.
        /// </summary>
        internal static string Znajdź {
            get {
                return ResourceManager.GetString("Znajdź", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu Znajdź_następny.
        /// </summary>
        internal static string Znajdź_następny {
            get {
                return ResourceManager.GetString("Znajdź_następny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje wyesowany ancuch znakw zlokalizowany w tagu &lt;comment&gt; elementu ZnajdźDot3.
        /// </summary>
        internal static string ZnajdźDot3 {
            get {
                return ResourceManager.GetString("ZnajdźDot3", resourceCulture);
            }
        }
    }
}
