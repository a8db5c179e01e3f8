namespace Optima.Common.View.WinForms.Properties {
    public partial class Resources {

        public static System.Drawing.Bitmap Waluty18 {
            get {
                object obj = ResourceManager.GetObject("Waluty18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Waluty32 {
            get {
                object obj = ResourceManager.GetObject("Waluty32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Warning_64 {
            get {
                object obj = ResourceManager.GetObject("Warning_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Wartosc_jest_pusta {
            get {
                return ResourceManager.GetString("Wartosc_jest_pusta", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Wdol16 {
            get {
                object obj = ResourceManager.GetObject("Wdol16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wdol18 {
            get {
                object obj = ResourceManager.GetObject("Wdol18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wdol32 {
            get {
                object obj = ResourceManager.GetObject("Wdol32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Werepodp16 {
            get {
                object obj = ResourceManager.GetObject("Werepodp16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Werepodp18 {
            get {
                object obj = ResourceManager.GetObject("Werepodp18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Werepodp32 {
            get {
                object obj = ResourceManager.GetObject("Werepodp32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Wersja_BETA {
            get {
                return ResourceManager.GetString("Wersja_BETA", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Wgore16 {
            get {
                object obj = ResourceManager.GetObject("Wgore16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wgore18 {
            get {
                object obj = ResourceManager.GetObject("Wgore18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wgore32 {
            get {
                object obj = ResourceManager.GetObject("Wgore32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Windowfont16 {
            get {
                object obj = ResourceManager.GetObject("Windowfont16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Windowfont32 {
            get {
                object obj = ResourceManager.GetObject("Windowfont32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap WinMan16 {
            get {
                object obj = ResourceManager.GetObject("WinMan16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap WinMan32 {
            get {
                object obj = ResourceManager.GetObject("WinMan32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Winopt {
            get {
                object obj = ResourceManager.GetObject("Winopt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Winopt_ {
            get {
                object obj = ResourceManager.GetObject("Winopt_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Winoptmini {
            get {
                object obj = ResourceManager.GetObject("Winoptmini", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Winprima {
            get {
                object obj = ResourceManager.GetObject("Winprima", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard0 {
            get {
                object obj = ResourceManager.GetObject("Wizard0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard1 {
            get {
                object obj = ResourceManager.GetObject("Wizard1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard16 {
            get {
                object obj = ResourceManager.GetObject("Wizard16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard18 {
            get {
                object obj = ResourceManager.GetObject("Wizard18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard2 {
            get {
                object obj = ResourceManager.GetObject("Wizard2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard3 {
            get {
                object obj = ResourceManager.GetObject("Wizard3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard32 {
            get {
                object obj = ResourceManager.GetObject("Wizard32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard4 {
            get {
                object obj = ResourceManager.GetObject("Wizard4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard5 {
            get {
                object obj = ResourceManager.GetObject("Wizard5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wizard6 {
            get {
                object obj = ResourceManager.GetObject("Wizard6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string wizardy_baz_danych_file_filter {
            get {
                return ResourceManager.GetString("wizardy_baz_danych_file_filter", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Wmail16 {
            get {
                object obj = ResourceManager.GetObject("Wmail16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wmail18 {
            get {
                object obj = ResourceManager.GetObject("Wmail18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wmail32 {
            get {
                object obj = ResourceManager.GetObject("Wmail32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Ws16 {
            get {
                object obj = ResourceManager.GetObject("Ws16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Ws18 {
            get {
                object obj = ResourceManager.GetObject("Ws18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Ws32 {
            get {
                object obj = ResourceManager.GetObject("Ws32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wskaz16 {
            get {
                object obj = ResourceManager.GetObject("Wskaz16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wskaz18 {
            get {
                object obj = ResourceManager.GetObject("Wskaz18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wskaz32 {
            get {
                object obj = ResourceManager.GetObject("Wskaz32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Wstaw_makro_MenuCaption {
            get {
                return ResourceManager.GetString("Wstaw_makro_MenuCaption", resourceCulture);
            }
        }
        
        public static string Wszystkie_obslugiwane_typy_plikow {
            get {
                return ResourceManager.GetString("Wszystkie_obslugiwane_typy_plikow", resourceCulture);
            }
        }
        
        public static string Wszystkie_pliki {
            get {
                return ResourceManager.GetString("Wszystkie_pliki", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap wszystko_blue_16x16 {
            get {
                object obj = ResourceManager.GetObject("wszystko_blue_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystko_blue_32x32 {
            get {
                object obj = ResourceManager.GetObject("wszystko_blue_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystko_gray_32x32 {
            get {
                object obj = ResourceManager.GetObject("wszystko_gray_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystko_light_purple_32x32 {
            get {
                object obj = ResourceManager.GetObject("wszystko_light_purple_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystko_napis_logo {
            get {
                object obj = ResourceManager.GetObject("wszystko_napis_logo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystko_purple_32x32 {
            get {
                object obj = ResourceManager.GetObject("wszystko_purple_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystko_white_16x16 {
            get {
                object obj = ResourceManager.GetObject("wszystko_white_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystko_white_32x32 {
            get {
                object obj = ResourceManager.GetObject("wszystko_white_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap WszystkoOffline {
            get {
                object obj = ResourceManager.GetObject("WszystkoOffline", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystkoPl_16 {
            get {
                object obj = ResourceManager.GetObject("wszystkoPl_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystkoPl_32 {
            get {
                object obj = ResourceManager.GetObject("wszystkoPl_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wszystkoPl_64 {
            get {
                object obj = ResourceManager.GetObject("wszystkoPl_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Wybierz_folder {
            get {
                return ResourceManager.GetString("Wybierz_folder", resourceCulture);
            }
        }
        
        public static string Wybierz_plik {
            get {
                return ResourceManager.GetString("Wybierz_plik", resourceCulture);
            }
        }
        
        public static string WybierzOperatora {
            get {
                return ResourceManager.GetString("WybierzOperatora", resourceCulture);
            }
        }
        
        public static string WybierzOperatoraAbyRozpoczac {
            get {
                return ResourceManager.GetString("WybierzOperatoraAbyRozpoczac", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Wybor16 {
            get {
                object obj = ResourceManager.GetObject("Wybor16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wybor161 {
            get {
                object obj = ResourceManager.GetObject("Wybor161", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wybor16Blue {
            get {
                object obj = ResourceManager.GetObject("Wybor16Blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wybor16Pink {
            get {
                object obj = ResourceManager.GetObject("Wybor16Pink", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wybor16Red {
            get {
                object obj = ResourceManager.GetObject("Wybor16Red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wybor16Violet {
            get {
                object obj = ResourceManager.GetObject("Wybor16Violet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wybor18 {
            get {
                object obj = ResourceManager.GetObject("Wybor18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wybor32 {
            get {
                object obj = ResourceManager.GetObject("Wybor32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap wycena_zlecenia_16_16_full_alpha {
            get {
                object obj = ResourceManager.GetObject("wycena_zlecenia_16_16_full_alpha", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon wycena_zlecenia_32_32_full_alpha {
            get {
                object obj = ResourceManager.GetObject("wycena_zlecenia_32_32_full_alpha", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wycena_zlecenia_32_32_full_alpha1 {
            get {
                object obj = ResourceManager.GetObject("wycena_zlecenia_32_32_full_alpha1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Wydts16 {
            get {
                object obj = ResourceManager.GetObject("Wydts16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wydts18 {
            get {
                object obj = ResourceManager.GetObject("Wydts18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wydts32 {
            get {
                object obj = ResourceManager.GetObject("Wydts32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wydtx18 {
            get {
                object obj = ResourceManager.GetObject("Wydtx18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wykres16 {
            get {
                object obj = ResourceManager.GetObject("Wykres16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wykres18 {
            get {
                object obj = ResourceManager.GetObject("Wykres18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wykres32 {
            get {
                object obj = ResourceManager.GetObject("Wykres32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wykrtr16 {
            get {
                object obj = ResourceManager.GetObject("Wykrtr16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wykrtr18 {
            get {
                object obj = ResourceManager.GetObject("Wykrtr18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Wykrtr32 {
            get {
                object obj = ResourceManager.GetObject("Wykrtr32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Icon Wymiary {
            get {
                object obj = ResourceManager.GetObject("Wymiary", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wymiarya_16 {
            get {
                object obj = ResourceManager.GetObject("wymiarya_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wymiarya_32 {
            get {
                object obj = ResourceManager.GetObject("wymiarya_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap wyslij_zlecene_16_16_full_alpha {
            get {
                object obj = ResourceManager.GetObject("wyslij_zlecene_16_16_full_alpha", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon wyslij_zlecene_32_32_full_alpha {
            get {
                object obj = ResourceManager.GetObject("wyslij_zlecene_32_32_full_alpha", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wyslij_zlecene_32_32_full_alpha1 {
            get {
                object obj = ResourceManager.GetObject("wyslij_zlecene_32_32_full_alpha1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wyslij_zlecene_paczka_16_16_full_alpha {
            get {
                object obj = ResourceManager.GetObject("wyslij_zlecene_paczka_16_16_full_alpha", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon wyslij_zlecene_paczka_32_32_full_alpha {
            get {
                object obj = ResourceManager.GetObject("wyslij_zlecene_paczka_32_32_full_alpha", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap wyslij_zlecene_paczka_32_32_full_alpha1 {
            get {
                object obj = ResourceManager.GetObject("wyslij_zlecene_paczka_32_32_full_alpha1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Wysyłanie_wiadomości_SMS {
            get {
                return ResourceManager.GetString("Wysyłanie_wiadomości_SMS", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Xmlwydr18 {
            get {
                object obj = ResourceManager.GetObject("Xmlwydr18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string yes {
            get {
                return ResourceManager.GetString("yes", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Zadan16 {
            get {
                object obj = ResourceManager.GetObject("Zadan16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zadan18 {
            get {
                object obj = ResourceManager.GetObject("Zadan18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zadan32 {
            get {
                object obj = ResourceManager.GetObject("Zadan32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zaklady16 {
            get {
                object obj = ResourceManager.GetObject("Zaklady16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zaklady16_v3 {
            get {
                object obj = ResourceManager.GetObject("zaklady16_v3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zaklady32 {
            get {
                object obj = ResourceManager.GetObject("Zaklady32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon zaklady32_v3 {
            get {
                object obj = ResourceManager.GetObject("zaklady32_v3", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zaklady32_v31 {
            get {
                object obj = ResourceManager.GetObject("zaklady32_v31", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zaklady48 {
            get {
                object obj = ResourceManager.GetObject("Zaklady48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon Zaklady48Ico {
            get {
                object obj = ResourceManager.GetObject("Zaklady48Ico", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zaliczki16 {
            get {
                object obj = ResourceManager.GetObject("Zaliczki16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zaliczki18 {
            get {
                object obj = ResourceManager.GetObject("Zaliczki18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zaliczki32 {
            get {
                object obj = ResourceManager.GetObject("Zaliczki32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zamien16 {
            get {
                object obj = ResourceManager.GetObject("Zamien16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zamien18 {
            get {
                object obj = ResourceManager.GetObject("Zamien18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zamien32 {
            get {
                object obj = ResourceManager.GetObject("Zamien32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zamow16 {
            get {
                object obj = ResourceManager.GetObject("Zamow16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zamow18 {
            get {
                object obj = ResourceManager.GetObject("Zamow18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zamow32 {
            get {
                object obj = ResourceManager.GetObject("Zamow32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ZapisKsef16 {
            get {
                object obj = ResourceManager.GetObject("ZapisKsef16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ZapisKsef32 {
            get {
                object obj = ResourceManager.GetObject("ZapisKsef32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Zapiso16 {
            get {
                object obj = ResourceManager.GetObject("Zapiso16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zapiso18 {
            get {
                object obj = ResourceManager.GetObject("Zapiso18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zapiso32 {
            get {
                object obj = ResourceManager.GetObject("Zapiso32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zapisz16 {
            get {
                object obj = ResourceManager.GetObject("Zapisz16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zapisz18 {
            get {
                object obj = ResourceManager.GetObject("Zapisz18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zapisz32 {
            get {
                object obj = ResourceManager.GetObject("Zapisz32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string ZapiszHasloSQLView_Nieprawidlowe_haslo {
            get {
                return ResourceManager.GetString("ZapiszHasloSQLView_Nieprawidlowe_haslo", resourceCulture);
            }
        }
        
        public static string ZapiszHasloSQLView_ZmianaHaslaLoginu {
            get {
                return ResourceManager.GetString("ZapiszHasloSQLView_ZmianaHaslaLoginu", resourceCulture);
            }
        }
        
        public static string ZapiszHasloSQLView_ZmianaHaslaLoginuSerwer {
            get {
                return ResourceManager.GetString("ZapiszHasloSQLView_ZmianaHaslaLoginuSerwer", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Zasoby16 {
            get {
                object obj = ResourceManager.GetObject("Zasoby16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zasoby18 {
            get {
                object obj = ResourceManager.GetObject("Zasoby18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zasoby32 {
            get {
                object obj = ResourceManager.GetObject("Zasoby32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap zatwierdz_zlecene_paczka_32_32_full_alpha1 {
            get {
                object obj = ResourceManager.GetObject("zatwierdz_zlecene_paczka_32_32_full_alpha1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zatwierdzanie_deklaracji_16_16_full_alpha {
            get {
                object obj = ResourceManager.GetObject("zatwierdzanie_deklaracji_16_16_full_alpha", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon zatwierdzanie_deklaracji_32_32_full_alpha {
            get {
                object obj = ResourceManager.GetObject("zatwierdzanie_deklaracji_32_32_full_alpha", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zatwierdzanie_deklaracji_32_32_full_alpha1 {
            get {
                object obj = ResourceManager.GetObject("zatwierdzanie_deklaracji_32_32_full_alpha1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Icon zegar {
            get {
                object obj = ResourceManager.GetObject("zegar", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zegar_32 {
            get {
                object obj = ResourceManager.GetObject("zegar_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zegar1 {
            get {
                object obj = ResourceManager.GetObject("zegar1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Zest_Atr16 {
            get {
                object obj = ResourceManager.GetObject("Zest_Atr16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zest_Atr32 {
            get {
                object obj = ResourceManager.GetObject("Zest_Atr32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zest_Dost16 {
            get {
                object obj = ResourceManager.GetObject("Zest_Dost16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zest_Dost32 {
            get {
                object obj = ResourceManager.GetObject("Zest_Dost32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zest16 {
            get {
                object obj = ResourceManager.GetObject("Zest16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zest18 {
            get {
                object obj = ResourceManager.GetObject("Zest18", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Zest32 {
            get {
                object obj = ResourceManager.GetObject("Zest32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon zestawy_promocyjne_32 {
            get {
                object obj = ResourceManager.GetObject("zestawy_promocyjne_32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static System.Drawing.Bitmap zestawy_promocyjne_32x32_full_alpha {
            get {
                object obj = ResourceManager.GetObject("zestawy_promocyjne_32x32_full_alpha", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ZestKonto_5x16 {
            get {
                object obj = ResourceManager.GetObject("ZestKonto_5x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Icon ZestKonto_5x32 {
            get {
                object obj = ResourceManager.GetObject("ZestKonto_5x32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    
        // ZmianaHaslaSQLView's strings: missing from this class's first-commit copy; placeholder keys (PlaceholderResourceManager gives each its own name).
        public static string ZmianaHaslaSQLView_Haslo_nie_moze_byc_puste {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_Haslo_nie_moze_byc_puste", resourceCulture);
            }
        }
        
        public static string ZmianaHaslaSQLView_InfoCDNMenadzer {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_InfoCDNMenadzer", resourceCulture);
            }
        }
        
        public static string ZmianaHaslaSQLView_InfoCDNOperator {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_InfoCDNOperator", resourceCulture);
            }
        }
        
        public static string ZmianaHaslaSQLView_InfoSA {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_InfoSA", resourceCulture);
            }
        }
        
        public static string ZmianaHaslaSQLView_Nie_udalo_sie_zmienic_hasla_0 {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_Nie_udalo_sie_zmienic_hasla_0", resourceCulture);
            }
        }
        
        public static string ZmianaHaslaSQLView_Wprowadzone_hasla_roznia_sie {
            get {
                return ResourceManager.GetString("ZmianaHaslaSQLView_Wprowadzone_hasla_roznia_sie", resourceCulture);
            }
        }
    }
}
