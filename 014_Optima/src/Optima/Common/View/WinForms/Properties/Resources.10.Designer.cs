namespace Optima.Common.View.WinForms.Properties {
    public partial class Resources {
        
        public static global::System.Drawing.Bitmap mail_info_16 {
            get {
                object obj = ResourceManager.GetObject("mail_info_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mail_info_32 {
            get {
                object obj = ResourceManager.GetObject("mail_info_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Icon mail_info_48 {
            get {
                object obj = ResourceManager.GetObject("mail_info_48", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Odpowiedz_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Odpowiedz_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Odpowiedz_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Odpowiedz_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Odpowiedz_Wszystkim_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Odpowiedz_Wszystkim_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Odpowiedz_Wszystkim_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Odpowiedz_Wszystkim_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Przekaz_Dalej_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Przekaz_Dalej_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Przekaz_Dalej_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Przekaz_Dalej_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Przekazane_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Przekazane_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Przekazane_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Przekazane_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Przeslij_Dalej_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Przeslij_Dalej_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Przeslij_Dalej_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Przeslij_Dalej_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Skrzynka_Nadawcza_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Skrzynka_Nadawcza_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Skrzynka_Nadawcza_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Skrzynka_Nadawcza_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Skrzynka_Odbiorcza_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Skrzynka_Odbiorcza_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Skrzynka_Odbiorcza_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Skrzynka_Odbiorcza_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Spam_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Spam_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Spam_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Spam_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Wyslane_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Wyslane_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Wyslane_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Wyslane_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Wyslij {
            get {
                object obj = ResourceManager.GetObject("Mail_Wyslij", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Wyslij_Odbierz {
            get {
                object obj = ResourceManager.GetObject("Mail_Wyslij_Odbierz", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Zalatwione_f18 {
            get {
                object obj = ResourceManager.GetObject("Mail_Zalatwione_f18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mail_Zalatwione_f32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Zalatwione_f32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mail16 {
            get {
                object obj = ResourceManager.GetObject("mail16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mail32 {
            get {
                object obj = ResourceManager.GetObject("mail32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Icon mailbox {
            get {
                object obj = ResourceManager.GetObject("mailbox", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mailbox16 {
            get {
                object obj = ResourceManager.GetObject("mailbox16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mailbox18 {
            get {
                object obj = ResourceManager.GetObject("mailbox18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mailbox32 {
            get {
                object obj = ResourceManager.GetObject("mailbox32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mailsig16 {
            get {
                object obj = ResourceManager.GetObject("mailsig16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mailsig32 {
            get {
                object obj = ResourceManager.GetObject("mailsig32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Makro_Data {
            get {
                return ResourceManager.GetString("Makro_Data", resourceCulture);
            }
        }
        
        public static string Makro_Do_zapłatyzwrotu {
            get {
                return ResourceManager.GetString("Makro_Do_zapłatyzwrotu", resourceCulture);
            }
        }
        
        public static string Makro_Do_zapłatyzwrotu_w_walucie_obcej {
            get {
                return ResourceManager.GetString("Makro_Do_zapłatyzwrotu_w_walucie_obcej", resourceCulture);
            }
        }
        
        public static string Makro_Do_zapłatyzwrotu_w_walucie_systemowej {
            get {
                return ResourceManager.GetString("Makro_Do_zapłatyzwrotu_w_walucie_systemowej", resourceCulture);
            }
        }
        
        public static string Makro_Kwota_z_dokumentu {
            get {
                return ResourceManager.GetString("Makro_Kwota_z_dokumentu", resourceCulture);
            }
        }
        
        public static string Makro_Nazwa {
            get {
                return ResourceManager.GetString("Makro_Nazwa", resourceCulture);
            }
        }
        
        public static string Makro_Nazwa_urządzenia_na_zleceniu_serwisowym {
            get {
                return ResourceManager.GetString("Makro_Nazwa_urządzenia_na_zleceniu_serwisowym", resourceCulture);
            }
        }
        
        public static string Makro_Nazwa_wydruku {
            get {
                return ResourceManager.GetString("Makro_Nazwa_wydruku", resourceCulture);
            }
        }
        
        public static string Makro_Numer_dokumentu {
            get {
                return ResourceManager.GetString("Makro_Numer_dokumentu", resourceCulture);
            }
        }
        
        public static string Makro_Numer_Ksef {
            get {
                return ResourceManager.GetString("Makro_Numer_Ksef", resourceCulture);
            }
        }
        
        public static string Makro_Numer_rachunku_dla_płatności {
            get {
                return ResourceManager.GetString("Makro_Numer_rachunku_dla_płatności", resourceCulture);
            }
        }
        
        public static string Makro_Opis {
            get {
                return ResourceManager.GetString("Makro_Opis", resourceCulture);
            }
        }
        
        public static string Makro_Podmiot_Id {
            get {
                return ResourceManager.GetString("Makro_Podmiot_Id", resourceCulture);
            }
        }
        
        public static string Makro_Podmiot_Kod {
            get {
                return ResourceManager.GetString("Makro_Podmiot_Kod", resourceCulture);
            }
        }
        
        public static string Makro_Podmiot_Nazwa {
            get {
                return ResourceManager.GetString("Makro_Podmiot_Nazwa", resourceCulture);
            }
        }
        
        public static string Makro_Podmiot_Typ {
            get {
                return ResourceManager.GetString("Makro_Podmiot_Typ", resourceCulture);
            }
        }
        
        public static string Makro_Termin_płatności {
            get {
                return ResourceManager.GetString("Makro_Termin_płatności", resourceCulture);
            }
        }
        
        public static string Makro_Termin_rozpoczęcia_zadania {
            get {
                return ResourceManager.GetString("Makro_Termin_rozpoczęcia_zadania", resourceCulture);
            }
        }
        
        public static string Makro_Termin_zakończenia_zadania {
            get {
                return ResourceManager.GetString("Makro_Termin_zakończenia_zadania", resourceCulture);
            }
        }
        
        public static string Makro_Typ_dokumentu {
            get {
                return ResourceManager.GetString("Makro_Typ_dokumentu", resourceCulture);
            }
        }
        
        public static string Makro_Tytuł_przedstawiciela {
            get {
                return ResourceManager.GetString("Makro_Tytuł_przedstawiciela", resourceCulture);
            }
        }
        
        public static string Makro_Waluta_dokumentu {
            get {
                return ResourceManager.GetString("Makro_Waluta_dokumentu", resourceCulture);
            }
        }
        
        public static string Makro_Waluta_rozliczenia {
            get {
                return ResourceManager.GetString("Makro_Waluta_rozliczenia", resourceCulture);
            }
        }
        
        public static string Makro_Wartość_zlecenia_serwisowego {
            get {
                return ResourceManager.GetString("Makro_Wartość_zlecenia_serwisowego", resourceCulture);
            }
        }
        
        public static string Makro_Zestawienie_dokumentów_nierozliczonych_po_terminie {
            get {
                return ResourceManager.GetString("Makro_Zestawienie_dokumentów_nierozliczonych_po_terminie", resourceCulture);
            }
        }
        
        public static string Makro_Zestawienie_dokumentów_nierozliczonych_przed_terminem {
            get {
                return ResourceManager.GetString("Makro_Zestawienie_dokumentów_nierozliczonych_przed_terminem", resourceCulture);
            }
        }
        
        public static string Makro_Zestawienie_dokumentów_windykowanych {
            get {
                return ResourceManager.GetString("Makro_Zestawienie_dokumentów_windykowanych", resourceCulture);
            }
        }
        
        public static string Makro_Zestawienie_wszystkich_dokumentów_nierozliczonych_po_terminie {
            get {
                return ResourceManager.GetString("Makro_Zestawienie_wszystkich_dokumentów_nierozliczonych_po_terminie", resourceCulture);
            }
        }
        
        public static string Makro_Zestawienie_wszystkich_dokumentów_nierozliczonych_przed_terminem {
            get {
                return ResourceManager.GetString("Makro_Zestawienie_wszystkich_dokumentów_nierozliczonych_przed_terminem", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap Marki16 {
            get {
                object obj = ResourceManager.GetObject("Marki16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Marki32 {
            get {
                object obj = ResourceManager.GetObject("Marki32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string MaxLenSettings_Required {
            get {
                return ResourceManager.GetString("MaxLenSettings_Required", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap Mdok16 {
            get {
                object obj = ResourceManager.GetObject("Mdok16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mdok18 {
            get {
                object obj = ResourceManager.GetObject("Mdok18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mdok32 {
            get {
                object obj = ResourceManager.GetObject("Mdok32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mdokd16 {
            get {
                object obj = ResourceManager.GetObject("Mdokd16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mdokd18 {
            get {
                object obj = ResourceManager.GetObject("Mdokd18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mdokd32 {
            get {
                object obj = ResourceManager.GetObject("Mdokd32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Memoh16 {
            get {
                object obj = ResourceManager.GetObject("Memoh16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Memoh18 {
            get {
                object obj = ResourceManager.GetObject("Memoh18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Memoh32 {
            get {
                object obj = ResourceManager.GetObject("Memoh32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap microphone_blue_32 {
            get {
                object obj = ResourceManager.GetObject("microphone_blue_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap microphone_gray_32 {
            get {
                object obj = ResourceManager.GetObject("microphone_gray_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap microphone_light_blue_32 {
            get {
                object obj = ResourceManager.GetObject("microphone_light_blue_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mm16 {
            get {
                object obj = ResourceManager.GetObject("Mm16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mm18 {
            get {
                object obj = ResourceManager.GetObject("Mm18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Mm32 {
            get {
                object obj = ResourceManager.GetObject("Mm32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Modul_FA {
            get {
                return ResourceManager.GetString("Modul_FA", resourceCulture);
            }
        }
        
        public static string Modul_KB {
            get {
                return ResourceManager.GetString("Modul_KB", resourceCulture);
            }
        }
        
        public static string Modul_KH {
            get {
                return ResourceManager.GetString("Modul_KH", resourceCulture);
            }
        }
        
        public static string Modul_KP {
            get {
                return ResourceManager.GetString("Modul_KP", resourceCulture);
            }
        }
        
        public static string ModyfikacjaLoginuCdnGoscView_Nie_udalo_sie_wlaczyc_loginu__CDNGosc {
            get {
                return ResourceManager.GetString("ModyfikacjaLoginuCdnGoscView_Nie_udalo_sie_wlaczyc_loginu__CDNGosc", resourceCulture);
            }
        }
        
        public static string ModyfikacjaLoginuCdnGoscView_Nie_udalo_sie_wylaczyc_loginu__CDNGosc {
            get {
                return ResourceManager.GetString("ModyfikacjaLoginuCdnGoscView_Nie_udalo_sie_wylaczyc_loginu__CDNGosc", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap Movedn16 {
            get {
                object obj = ResourceManager.GetObject("Movedn16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Movedn18 {
            get {
                object obj = ResourceManager.GetObject("Movedn18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Movedn32 {
            get {
                object obj = ResourceManager.GetObject("Movedn32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Moveup16 {
            get {
                object obj = ResourceManager.GetObject("Moveup16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Moveup18 {
            get {
                object obj = ResourceManager.GetObject("Moveup18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Moveup32 {
            get {
                object obj = ResourceManager.GetObject("Moveup32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Icon movie {
            get {
                object obj = ResourceManager.GetObject("movie", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap movie32 {
            get {
                object obj = ResourceManager.GetObject("movie32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap movie48 {
            get {
                object obj = ResourceManager.GetObject("movie48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Multi16 {
            get {
                object obj = ResourceManager.GetObject("Multi16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Multi18 {
            get {
                object obj = ResourceManager.GetObject("Multi18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Multi32 {
            get {
                object obj = ResourceManager.GetObject("Multi32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mypoint_128 {
            get {
                object obj = ResourceManager.GetObject("mypoint_128", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mypoint_16 {
            get {
                object obj = ResourceManager.GetObject("mypoint_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mypoint_32 {
            get {
                object obj = ResourceManager.GetObject("mypoint_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap mypoint_64 {
            get {
                object obj = ResourceManager.GetObject("mypoint_64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap nbCollapse {
            get {
                object obj = ResourceManager.GetObject("nbCollapse", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap nbExpand {
            get {
                object obj = ResourceManager.GetObject("nbExpand", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Neth16 {
            get {
                object obj = ResourceManager.GetObject("Neth16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Neth18 {
            get {
                object obj = ResourceManager.GetObject("Neth18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Neth32 {
            get {
                object obj = ResourceManager.GetObject("Neth32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap new_32 {
            get {
                object obj = ResourceManager.GetObject("new_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap new_48 {
            get {
                object obj = ResourceManager.GetObject("new_48", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap New16 {
            get {
                object obj = ResourceManager.GetObject("New16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap New18 {
            get {
                object obj = ResourceManager.GetObject("New18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap New32 {
            get {
                object obj = ResourceManager.GetObject("New32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Next {
            get {
                object obj = ResourceManager.GetObject("Next", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Next_Pg {
            get {
                object obj = ResourceManager.GetObject("Next_Pg", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Next_Pg16 {
            get {
                object obj = ResourceManager.GetObject("Next_Pg16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Next_Pg18 {
            get {
                object obj = ResourceManager.GetObject("Next_Pg18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Next_Pg32 {
            get {
                object obj = ResourceManager.GetObject("Next_Pg32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Next16 {
            get {
                object obj = ResourceManager.GetObject("Next16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Next18 {
            get {
                object obj = ResourceManager.GetObject("Next18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Next32 {
            get {
                object obj = ResourceManager.GetObject("Next32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Nie_podlega {
            get {
                return ResourceManager.GetString("Nie_podlega", resourceCulture);
            }
        }
        
        public static string Nie_rozliczono {
            get {
                return ResourceManager.GetString("Nie_rozliczono", resourceCulture);
            }
        }
        
        public static string Nie_znaleziono_urządzenia_skanującego {
            get {
                return ResourceManager.GetString("Nie_znaleziono_urządzenia_skanującego", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap nieprzeczytana_podpisana {
            get {
                object obj = ResourceManager.GetObject("nieprzeczytana_podpisana", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string NIP {
            get {
                return ResourceManager.GetString("NIP", resourceCulture);
            }
        }
        
        public static string no {
            get {
                return ResourceManager.GetString("no", resourceCulture);
            }
        }
        
        public static string NoAvailableModuleLicensesInKey {
            get {
                return ResourceManager.GetString("NoAvailableModuleLicensesInKey", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap Notes16 {
            get {
                object obj = ResourceManager.GetObject("Notes16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Notes32 {
            get {
                object obj = ResourceManager.GetObject("Notes32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string nowy {
            get {
                return ResourceManager.GetString("nowy", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap Nowy16 {
            get {
                object obj = ResourceManager.GetObject("Nowy16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Nowy18 {
            get {
                object obj = ResourceManager.GetObject("Nowy18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap Nowy32 {
            get {
                object obj = ResourceManager.GetObject("Nowy32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ocr_32 {
            get {
                object obj = ResourceManager.GetObject("ocr_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ocr_32_a {
            get {
                object obj = ResourceManager.GetObject("ocr_32_a", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ocr_32_v {
            get {
                object obj = ResourceManager.GetObject("ocr_32_v", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Icon ocr_321 {
            get {
                object obj = ResourceManager.GetObject("ocr_321", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ocr_64 {
            get {
                object obj = ResourceManager.GetObject("ocr_64", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ocr_64_a {
            get {
                object obj = ResourceManager.GetObject("ocr_64_a", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Icon ocr_64_a1 {
            get {
                object obj = ResourceManager.GetObject("ocr_64_a1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ocr_64_v {
            get {
                object obj = ResourceManager.GetObject("ocr_64_v", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Icon ocr_64_v1 {
            get {
                object obj = ResourceManager.GetObject("ocr_64_v1", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        public static global::System.Drawing.Icon ocr_641 {
            get {
                object obj = ResourceManager.GetObject("ocr_641", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        public static global::System.Drawing.Icon ofer {
            get {
                object obj = ResourceManager.GetObject("ofer", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ofer16 {
            get {
                object obj = ResourceManager.GetObject("ofer16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ofer18 {
            get {
                object obj = ResourceManager.GetObject("ofer18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap ofer32 {
            get {
                object obj = ResourceManager.GetObject("ofer32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Icon oferty {
            get {
                object obj = ResourceManager.GetObject("oferty", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap oferty16 {
            get {
                object obj = ResourceManager.GetObject("oferty16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap oferty18 {
            get {
                object obj = ResourceManager.GetObject("oferty18", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap oferty32 {
            get {
                object obj = ResourceManager.GetObject("oferty32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
