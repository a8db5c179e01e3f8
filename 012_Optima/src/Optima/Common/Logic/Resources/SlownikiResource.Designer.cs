namespace Optima.Common.Logic.Resources {
    /// <summary>
    ///   Klasa zasobu wymagająca silnego typowania do wyszukiwania zlokalizowanych ciągów znaków itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie za pomocą narzędzia StronglyTypedResourceBuilder
    // klasa za pomocą narzędzia, takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć składową, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SlownikiResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SlownikiResource() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie elementu ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.Logic.Resources.SlownikiResource", typeof(SlownikiResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów za pomocą tej klasy zasobów alokowanej i przywracanej do właściwych wartości w odpowiednim czasie
        ///   przez wbudowany kod.
        /// </summary>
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Anulowanie dokumentu.
        /// </summary>
        public static string AnulowanieDokumentu {
            get {
                return ResourceManager.GetString("AnulowanieDokumentu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Anulowanie dowodu sprzedaży.
        /// </summary>
        public static string AnulowanieDowoduSprzedazy {
            get {
                return ResourceManager.GetString("AnulowanieDowoduSprzedazy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Anulowanie dowodu zakupu.
        /// </summary>
        public static string AnulowanieDowoduZakupu {
            get {
                return ResourceManager.GetString("AnulowanieDowoduZakupu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Anulowanie faktury.
        /// </summary>
        public static string AnulowanieFaktury {
            get {
                return ResourceManager.GetString("AnulowanieFaktury", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ilości....
        /// </summary>
        public static string Ilości_SubMenuKorekta {
            get {
                return ResourceManager.GetString("Ilości_SubMenuKorekta", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Korekta.
        /// </summary>
        public static string Korekta_MenuCaption {
            get {
                return ResourceManager.GetString("Korekta_MenuCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kursu waluty....
        /// </summary>
        public static string KursuWaluty_SubMenuKorekta {
            get {
                return ResourceManager.GetString("KursuWaluty_SubMenuKorekta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Operator ma zabroniony dostępu do danych ze wszystkich magazynów..
        /// </summary>
        public static string OperatorMaZabronionyDostepDoDanychZeWszystkichMagazynow {
            get {
                return ResourceManager.GetString("OperatorMaZabronionyDostepDoDanychZeWszystkichMagazynow", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Operator ma zakaz na wystawianie dokumentów na magazyn {0}..
        /// </summary>
        public static string OperatorMaZakazNaWystawianieDokumentowNaMagazyn {
            get {
                return ResourceManager.GetString("OperatorMaZakazNaWystawianieDokumentowNaMagazyn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do PA.
        /// </summary>
        public static string Paragon_Skrot {
            get {
                return ResourceManager.GetString("Paragon_Skrot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sprawdza używane kod planu kont i kasuje rekordy nieużywane.
        ///Operacja jest nieodwracalna.
        ///Usuwania rekordów dokonuj tylko za pomocą akceptowanych procedur systemu OPTIMA ..
        /// </summary>
        public static string PlanKontDeleteInfo {
            get {
                return ResourceManager.GetString("PlanKontDeleteInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Usunięto nieużywane rekordy planu kont.
        ///Zobacz szczegóły raportu..
        /// </summary>
        public static string PlanKontDeleteReport {
            get {
                return ResourceManager.GetString("PlanKontDeleteReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do FPF.
        /// </summary>
        public static string Przekształcenie_do_FPF {
            get {
                return ResourceManager.GetString("Przekształcenie_do_FPF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do FS.
        /// </summary>
        public static string Przekształcenie_do_FS {
            get {
                return ResourceManager.GetString("Przekształcenie_do_FS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do FS zaliczkowej.
        /// </summary>
        public static string Przekształcenie_do_FS_zaliczkowej {
            get {
                return ResourceManager.GetString("Przekształcenie_do_FS_zaliczkowej", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do MM.
        /// </summary>
        public static string Przekształcenie_do_MM {
            get {
                return ResourceManager.GetString("Przekształcenie_do_MM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do PA.
        /// </summary>
        public static string Przekształcenie_do_PA {
            get {
                return ResourceManager.GetString("Przekształcenie_do_PA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do PWP.
        /// </summary>
        public static string Przekształcenie_do_PWP {
            get {
                return ResourceManager.GetString("Przekształcenie_do_PWP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do RO.
        /// </summary>
        public static string Przekształcenie_do_RO {
            get {
                return ResourceManager.GetString("Przekształcenie_do_RO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do RW.
        /// </summary>
        public static string Przekształcenie_do_RW {
            get {
                return ResourceManager.GetString("Przekształcenie_do_RW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do WZ.
        /// </summary>
        public static string Przekształcenie_do_WZ {
            get {
                return ResourceManager.GetString("Przekształcenie_do_WZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przekształcenie do ZD.
        /// </summary>
        public static string Przekształcenie_do_ZD {
            get {
                return ResourceManager.GetString("Przekształcenie_do_ZD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sprzedaż brutto.
        /// </summary>
        public static string SprzedazDedykowanaView_SystemCurrencyColumns_Brutto {
            get {
                return ResourceManager.GetString("SprzedazDedykowanaView_SystemCurrencyColumns_Brutto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sprzedaż brutto wg faktury.
        /// </summary>
        public static string SprzedazDedykowanaView_SystemCurrencyColumns_Brutto_FA {
            get {
                return ResourceManager.GetString("SprzedazDedykowanaView_SystemCurrencyColumns_Brutto_FA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sprzedaż netto.
        /// </summary>
        public static string SprzedazDedykowanaView_SystemCurrencyColumns_Netto {
            get {
                return ResourceManager.GetString("SprzedazDedykowanaView_SystemCurrencyColumns_Netto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Sprzedaż netto wg faktury.
        /// </summary>
        public static string SprzedazDedykowanaView_SystemCurrencyColumns_Netto_FA {
            get {
                return ResourceManager.GetString("SprzedazDedykowanaView_SystemCurrencyColumns_Netto_FA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Stawki VAT....
        /// </summary>
        public static string StawkiVAT_SubMenuKorekta {
            get {
                return ResourceManager.GetString("StawkiVAT_SubMenuKorekta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brutto.
        /// </summary>
        public static string TypNB_Brutto {
            get {
                return ResourceManager.GetString("TypNB_Brutto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Netto.
        /// </summary>
        public static string TypNB_Netto {
            get {
                return ResourceManager.GetString("TypNB_Netto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Utworzenie WZ/RW/WKA.
        /// </summary>
        public static string Utworzenie_WZ_RW_WKA {
            get {
                return ResourceManager.GetString("Utworzenie_WZ_RW_WKA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ceny....
        /// </summary>
        public static string WartościCeny_SubMenuKorekta {
            get {
                return ResourceManager.GetString("WartościCeny_SubMenuKorekta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zamknij i wygeneruj RO różnicowe.
        /// </summary>
        public static string Zamknij_i_wygeneruj_RO_różnicowe {
            get {
                return ResourceManager.GetString("Zamknij_i_wygeneruj_RO_różnicowe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zamknij dokument.
        /// </summary>
        public static string ZamknijDokument {
            get {
                return ResourceManager.GetString("ZamknijDokument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zbiorczy rabat....
        /// </summary>
        public static string ZbiorczaRabat_SubMenuKorekta {
            get {
                return ResourceManager.GetString("ZbiorczaRabat_SubMenuKorekta", resourceCulture);
            }
        }
    }
}
