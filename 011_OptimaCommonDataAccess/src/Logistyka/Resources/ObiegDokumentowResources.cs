using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.ComponentModel;
namespace Optima.Common.DataAccess.Logistyka.Resources {
    
    
    /// <summary>
    ///   Klasa zasobu wyszukiwania z określonym typem itp.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode()]
    public class ObiegDokumentowResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ObiegDokumentowResources() {
        }
        
        /// <summary>
        ///   Zwraca załadowaną buforowaną instancję ResourceManager używaną przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Optima.Common.DataAccess.Logistyka.Resources.ObiegDokumentowResources", typeof(ObiegDokumentowResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłoń bieżącą właściwość CurrentUICulture dla bieżącego wątku przy użyciu tej
        ///   klasy zasobów wyszukiwania z określonym typem.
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
        
        public static string AddFileOrScanControl_InitializeArchiwumPlikowViewer_Podgląd_dokumentu_z_biblioteki {
            get {
                return ResourceManager.GetString("AddFileOrScanControl_InitializeArchiwumPlikowViewer_Podgląd_dokumentu_z_biblioteki", resourceCulture);
            }
        }
        
        public static string BibliotekaDokumentow {
            get {
                return ResourceManager.GetString("BibliotekaDokumentow", resourceCulture);
            }
        }
        
        public static string Cofnieto {
            get {
                return ResourceManager.GetString("Cofnieto", resourceCulture);
            }
        }
        
        public static string DodajDokumentFirmowy {
            get {
                return ResourceManager.GetString("DodajDokumentFirmowy", resourceCulture);
            }
        }
        
        public static string DodajDokumentWspolny {
            get {
                return ResourceManager.GetString("DodajDokumentWspolny", resourceCulture);
            }
        }
        
        public static string DodanoEtapPowiazany {
            get {
                return ResourceManager.GetString("DodanoEtapPowiazany", resourceCulture);
            }
        }
        
        public static string DokNagEdycjaPresenter_AddFile_Adding {
            get {
                return ResourceManager.GetString("DokNagEdycjaPresenter_AddFile_Adding", resourceCulture);
            }
        }
        
        public static string DokNagEdycjaPresenter_CheckKatalogForIBard24 {
            get {
                return ResourceManager.GetString("DokNagEdycjaPresenter_CheckKatalogForIBard24", resourceCulture);
            }
        }
        
        public static string DokNagEdycjaPresenter_SaveFileContent_Saving {
            get {
                return ResourceManager.GetString("DokNagEdycjaPresenter_SaveFileContent_Saving", resourceCulture);
            }
        }
        
        public static string DokNagEdycjaPresenter_ViewPlikiArchiwalneItem_Loading {
            get {
                return ResourceManager.GetString("DokNagEdycjaPresenter_ViewPlikiArchiwalneItem_Loading", resourceCulture);
            }
        }
        
        public static string DokNagEdycjaView_MenuItem_NieUdostepniajDlaOcr {
            get {
                return ResourceManager.GetString("DokNagEdycjaView_MenuItem_NieUdostepniajDlaOcr", resourceCulture);
            }
        }
        
        public static string DokNagEdycjaView_MenuItem_UdostepnijDlaOcr {
            get {
                return ResourceManager.GetString("DokNagEdycjaView_MenuItem_UdostepnijDlaOcr", resourceCulture);
            }
        }
        
        public static string DokumentFirmowy {
            get {
                return ResourceManager.GetString("DokumentFirmowy", resourceCulture);
            }
        }
        
        public static string DokumentWspolny {
            get {
                return ResourceManager.GetString("DokumentWspolny", resourceCulture);
            }
        }
        
        public static string FilesToOcrHelper_CreateObdDocsForOcr_Trwa_przygotowywanie_plików_dla_usługi_OCR {
            get {
                return ResourceManager.GetString("FilesToOcrHelper_CreateObdDocsForOcr_Trwa_przygotowywanie_plików_dla_usługi_OCR" +
                        "", resourceCulture);
            }
        }
        
        public static string FilesToOcrHelper_GetObdDokNagFilePath_Nie_powiodło_się_pobranie_pliku {
            get {
                return ResourceManager.GetString("FilesToOcrHelper_GetObdDokNagFilePath_Nie_powiodło_się_pobranie_pliku" +
                        "", resourceCulture);
            }
        }
        
        public static string FJakoOznaczenieFirmowy {
            get {
                return ResourceManager.GetString("FJakoOznaczenieFirmowy", resourceCulture);
            }
        }
        
        public static string FormularzDokumentu {
            get {
                return ResourceManager.GetString("FormularzDokumentu", resourceCulture);
            }
        }
        
        public static string FormularzEtapu {
            get {
                return ResourceManager.GetString("FormularzEtapu", resourceCulture);
            }
        }
        
        public static string FromObdToVatRByOcrView_AddMenuItem_Oznacz_jako_niepodlegający_OCR {
            get {
                return ResourceManager.GetString("FromObdToVatRByOcrView_AddMenuItem_Oznacz_jako_niepodlegający_OCR", resourceCulture);
            }
        }
        
        public static string FromObdToVatRByOcrView_AddMenuItem_Podgląd_pliku {
            get {
                return ResourceManager.GetString("FromObdToVatRByOcrView_AddMenuItem_Podgląd_pliku", resourceCulture);
            }
        }
        
        public static string FromObdToVatRByOcrView_Dokumenty_dla_usługi_OCR {
            get {
                return ResourceManager.GetString("FromObdToVatRByOcrView_Dokumenty_dla_usługi_OCR", resourceCulture);
            }
        }
        
        public static string FromObdToVatRByOcrView_Nie_znaleziono_dokumentów_oczekujących_na_usługę_OCR {
            get {
                return ResourceManager.GetString("FromObdToVatRByOcrView_Nie_znaleziono_dokumentów_oczekujących_na_usługę_OCR", resourceCulture);
            }
        }
        
        public static string Nazwa_nadawcy_zostanie_zmieniona_na_ChangeCurrentName {
            get {
                return ResourceManager.GetString("Nazwa_nadawcy_zostanie_zmieniona_na_ChangeCurrentName", resourceCulture);
            }
        }
        
        public static string NieMoznaOtworzycWskazanegoPliku {
            get {
                return ResourceManager.GetString("NieMoznaOtworzycWskazanegoPliku", resourceCulture);
            }
        }
        
        public static string NiePowiodloSieZapisaniePlikuWKatalogu {
            get {
                return ResourceManager.GetString("NiePowiodloSieZapisaniePlikuWKatalogu", resourceCulture);
            }
        }
        
        public static string ObdArchiwumWydrukowView_InitializeContextMenu_Set_ePracownik {
            get {
                return ResourceManager.GetString("ObdArchiwumWydrukowView_InitializeContextMenu_Set_ePracownik", resourceCulture);
            }
        }
        
        public static string ObdArchiwumWydrukowView_InitializeContextMenu_Unset_ePracownik {
            get {
                return ResourceManager.GetString("ObdArchiwumWydrukowView_InitializeContextMenu_Unset_ePracownik", resourceCulture);
            }
        }
        
        public static string Operator_nie_ma_prawa_do_edycji_dokumentów_w_katalogu {
            get {
                return ResourceManager.GetString("Operator_nie_ma_prawa_do_edycji_dokumentów_w_katalogu", resourceCulture);
            }
        }
        
        public static string Operator_nie_ma_prawa_podglądu_dokumentów_z_katalogu {
            get {
                return ResourceManager.GetString("Operator_nie_ma_prawa_podglądu_dokumentów_z_katalogu", resourceCulture);
            }
        }
        
        public static string Operator_nie_ma_prawa_usuwania_dokumentów_z_katalogu {
            get {
                return ResourceManager.GetString("Operator_nie_ma_prawa_usuwania_dokumentów_z_katalogu", resourceCulture);
            }
        }
        
        public static string Operator_nie_ma_prawa_usuwania_obcych_dokumentów_z_katalogu {
            get {
                return ResourceManager.GetString("Operator_nie_ma_prawa_usuwania_obcych_dokumentów_z_katalogu", resourceCulture);
            }
        }
        
        public static string OperatorNieMaPrawaZapisuWKatalogu {
            get {
                return ResourceManager.GetString("OperatorNieMaPrawaZapisuWKatalogu", resourceCulture);
            }
        }
        
        public static string OtworzPlikWydruku {
            get {
                return ResourceManager.GetString("OtworzPlikWydruku", resourceCulture);
            }
        }
        
        public static string Plik_SVG_blokada {
            get {
                return ResourceManager.GetString("Plik_SVG_blokada", resourceCulture);
            }
        }
        
        public static string PlikoPodanejNazwieNieIstnieje {
            get {
                return ResourceManager.GetString("PlikoPodanejNazwieNieIstnieje", resourceCulture);
            }
        }
        
        public static string PodgladFormularza {
            get {
                return ResourceManager.GetString("PodgladFormularza", resourceCulture);
            }
        }
        
        public static string PokazTylkoZaznaczone {
            get {
                return ResourceManager.GetString("PokazTylkoZaznaczone", resourceCulture);
            }
        }
        
        public static string PokazWszystkie {
            get {
                return ResourceManager.GetString("PokazWszystkie", resourceCulture);
            }
        }
        
        public static string PowrotDoPoprzedniegoEtapu {
            get {
                return ResourceManager.GetString("PowrotDoPoprzedniegoEtapu", resourceCulture);
            }
        }
        
        public static string ProcesZakonczony {
            get {
                return ResourceManager.GetString("ProcesZakonczony", resourceCulture);
            }
        }
        
        public static string Pytanie_Prompt {
            get {
                return ResourceManager.GetString("Pytanie_Prompt", resourceCulture);
            }
        }
        
        public static string Trwa_Wyszukiwanie_Dokumentow {
            get {
                return ResourceManager.GetString("Trwa_Wyszukiwanie_Dokumentow", resourceCulture);
            }
        }
        
        public static string Udostepnij_dla_OCR_MenuItem {
            get {
                return ResourceManager.GetString("Udostepnij_dla_OCR_MenuItem", resourceCulture);
            }
        }
        
        public static string UsunietoEtapPowiazany {
            get {
                return ResourceManager.GetString("UsunietoEtapPowiazany", resourceCulture);
            }
        }
        
        public static string VaNListaView_InitOCRPopupMenu_Wybierz_dokumenty_z_Obiegu_Dokumentów {
            get {
                return ResourceManager.GetString("VaNListaView_InitOCRPopupMenu_Wybierz_dokumenty_z_Obiegu_Dokumentów", resourceCulture);
            }
        }
        
        public static string WJakoOznaczenieWspolny {
            get {
                return ResourceManager.GetString("WJakoOznaczenieWspolny", resourceCulture);
            }
        }
        
        public static string Wykonano {
            get {
                return ResourceManager.GetString("Wykonano", resourceCulture);
            }
        }
        
        public static string ZapiszPlikNaDysku {
            get {
                return ResourceManager.GetString("ZapiszPlikNaDysku", resourceCulture);
            }
        }
    }
}
