namespace Optima.Common.View.Definicje {
    /// <summary>
    ///   Klasa zasobu ściśle określonego typu do wyszukiwania ciągów lokalizowanych itd.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie przez narzędzie StronglyTypedResourceBuilder.
    // Aby dodać lub usunąć składową, należy edytować plik .ResX, a następnie ponownie uruchomić narzędzie StronglyTypedResourceBuilder
    // z opcją /str lub ponownie utworzyć projekt programu Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class NumerationSchemaResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal NumerationSchemaResource() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie używanego w klasie parametru ResourceManager.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.View.Definicje.NumerationSchemaResource", typeof(NumerationSchemaResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukiwania zasobów przy użyciu tej klasy zasobu ściśle określonego typu.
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Akronim pracownika
        ///   (akr_prac)..
        /// </summary>
        public static string AkronimPracOpis {
            get {
                return ResourceManager.GetString("AkronimPracOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do (akr_prac).
        /// </summary>
        public static string AkronimPracReplace {
            get {
                return ResourceManager.GetString("AkronimPracReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brak tej części.
        /// </summary>
        public static string BrakOpis {
            get {
                return ResourceManager.GetString("BrakOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Część tożsama z teczką (czesc_et)..
        /// </summary>
        public static string CzescETeczkiOpis {
            get {
                return ResourceManager.GetString("CzescETeczkiOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do (czesc_et).
        /// </summary>
        public static string CzescETeczkiReplace {
            get {
                return ResourceManager.GetString("CzescETeczkiReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Katalog
        ///   (katalog)..
        /// </summary>
        public static string KatalogOpis {
            get {
                return ResourceManager.GetString("KatalogOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do (katalog).
        /// </summary>
        public static string KatalogReplace {
            get {
                return ResourceManager.GetString("KatalogReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Definicje dokumentu.
        /// </summary>
        public static string ListaDefinicjiDokCaption {
            get {
                return ResourceManager.GetString("ListaDefinicjiDokCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Magazyn walidacji
        ///   (magazyn)..
        /// </summary>
        public static string MagazynOpis {
            get {
                return ResourceManager.GetString("MagazynOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do (magazyn).
        /// </summary>
        public static string MagazynReplace {
            get {
                return ResourceManager.GetString("MagazynReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Miesiąc obrotowy
        ///   (miesiac).
        /// </summary>
        public static string MieciacOpis {
            get {
                return ResourceManager.GetString("MieciacOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Numer dokumentu bez zer poprzedzających linię
        ///   (numer s).
        /// </summary>
        public static string NumerBezZerOpis {
            get {
                return ResourceManager.GetString("NumerBezZerOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do (numerS).
        /// </summary>
        public static string NumerBezZerReplace {
            get {
                return ResourceManager.GetString("NumerBezZerReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Numer dokumentu z zerami poprzedzającymi 
        ///(numer).
        /// </summary>
        public static string NumerZZeramiOpis {
            get {
                return ResourceManager.GetString("NumerZZeramiOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do (numer).
        /// </summary>
        public static string NumerZZeramiReplace {
            get {
                return ResourceManager.GetString("NumerZZeramiReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestr vat
        ///   (rejestr).
        /// </summary>
        public static string RejestrOpis {
            get {
                return ResourceManager.GetString("RejestrOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do (rejestr).
        /// </summary>
        public static string RejestrReplace {
            get {
                return ResourceManager.GetString("RejestrReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rok kalendarzowy (rok
        ///kal).
        /// </summary>
        public static string RokKalOpis {
            get {
                return ResourceManager.GetString("RokKalOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rok obrotowy (rok
        ///obr).
        /// </summary>
        public static string RokObrOpis {
            get {
                return ResourceManager.GetString("RokObrOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do -.
        /// </summary>
        public static string Separator {
            get {
                return ResourceManager.GetString("Separator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Seria vat
        ///   (seria).
        /// </summary>
        public static string SeriaOpis {
            get {
                return ResourceManager.GetString("SeriaOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Symbol magazynu
        ///na dokumentach magazynowych
        ///Symbol waluty 
        ///na dokumentach walutowych
        ///(symbol mag.)
        ///(symbol wal.) ..
        /// </summary>
        public static string SymbolOpis {
            get {
                return ResourceManager.GetString("SymbolOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do (symbol).
        /// </summary>
        public static string SymbolReplace {
            get {
                return ResourceManager.GetString("SymbolReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rodzaj rejestru vat
        ///na dokumentach ewidencji rzeczywistej i VAT-owskiej
        ///Rodzaj rejestru vat VAT-owskiego dla pozostałych rejestrów vat
        ///(typ).
        /// </summary>
        public static string TypOpis {
            get {
                return ResourceManager.GetString("TypOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do (typ).
        /// </summary>
        public static string TypReplace {
            get {
                return ResourceManager.GetString("TypReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Symbol waluty konta pierwszego
        ///(mag).
        /// </summary>
        public static string WalutaOpis {
            get {
                return ResourceManager.GetString("WalutaOpis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wydzial
        ///(wydzial)..
        /// </summary>
        public static string WydzialOpis {
            get {
                return ResourceManager.GetString("WydzialOpis", resourceCulture);
            }
        }
    }
}
