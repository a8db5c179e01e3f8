using System;
using System.ComponentModel;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.eTeczki;

namespace Optima.Common.Logic.Wydruki {
    /// <summary>
    /// Klasa bazowa wydruku Optima.
    /// W jej implementacji używane są m.in. takie klasy jak:
    /// <see cref="WykonywaczWydruku"/> -- odpowiedzialny za lokalny wydruk (drukarka, ekran) oraz eksport do pliku.
    /// <see cref="RepozytoriumWydrukow"/> -- odpowiedzialny za zapisywanie i odczytywanie wydruków z bazy danych.
    /// </summary>
    public partial class Wydruk : System.ComponentModel.INotifyPropertyChanged, ICloneable<Wydruk>, ICloneable {
        /// <summary>
        /// Nowa instancja wydruku.
        /// </summary>
        /// <param name="wydrukWzorcowy">
        /// Informacja o wydruku stanowiąca wzorzec, z którego trzeba pobrać pozostałe właściwości.
        /// </param>
        /// <param name="repozytoriumWydrukow">
        /// Instancja klasy <see cref="IRepozytoriumWydrukow"/>; <see langword="null"/> gdy ma zostać utworzona instancja domyślna.
        /// </param>
        public Wydruk(Wydruk wydrukWzorcowy, IRepozytoriumWydrukow repozytoriumWydrukow) {
            m_Nazwa = String.Empty;
            m_NazwaZestawu = String.Empty;
            m_DefinicjaDB = String.Empty;
            m_Definicja = String.Empty;
            m_DefinicjaOrg = String.Empty;
            m_Kompresja = true;
            m_ParametryOrg = String.Empty;
            m_Parametry = String.Empty;
            m_WarunekPodstawowy = String.Empty;
            m_WarunekAuto = String.Empty;
            m_WzorzecNazwyPlikuWynikowego = String.Empty;
            m_DrukarkaDomyslnaDB = String.Empty;
            m_Drukarka = String.Empty;
            m_IloscKopii = 1;
            // Margins start at -1 rather than 0, so an unset margin can be told apart from a
            // margin of zero.
            m_MarginesL = -1;
            m_MarginesG = -1;
            m_Duplex = System.Drawing.Printing.Duplex.Default;
            m_Opis = String.Empty;
            m_Wersja = String.Empty;
            m_Autor = String.Empty;
            m_Haslo = String.Empty;
            m_Haslo_Chk = String.Empty;
            m_OpeZalKod = "";
            m_OpeZalNazwisko = "";
            m_TS_Zal = DateTime.MinValue;
            m_OpeModKod = "";
            m_OpeModNazwisko = "";
            m_TS_Mod = DateTime.MinValue;
            m_FiltrDefinicji_Silnik = String.Empty;
            m_FiltrAplikacji = String.Empty;
            m_FiltrWymuszany = String.Empty;
            m_FiltrWynikowy_Silnik = String.Empty;
            // An empty array rather than null, so code that walks the key columns needs no null
            // check.
            m_KolumnyKlucza = new String[0];
            m_NazwaKolumnyKluczaGlownego = String.Empty;
            m_ZapytanieOKlucze = String.Empty;
            m_TypOkna = WydrukTypOkna.Inne;
            m_InfoDod = String.Empty;
            m_ZazGUID = String.Empty;
            m_KolGUID = String.Empty;
            m_GenRapNewReportInitObjects = String.Empty;
            m_GenRapContextAttribute = String.Empty;
            pdfPassword = String.Empty;
            m_KonwertujDefinicjeDoDB = true;
            m_WatekID = String.Empty;
            m_TabelaFiltraSQL = String.Empty;
            m_EMAIL_ATTACHFILEPREFIX = String.Empty;
            zapytaniaAktualizacjiDanychRecordsetu = new System.Collections.Generic.List<String>();
            events = new System.ComponentModel.EventHandlerList();
            wyeksportowanePlikiWynikowePodwydrukow = new System.Collections.Generic.List<String>();
            laczeniePDF_pierwszyPodwydruk = true;
            CanViewExportedFile = true;
            UstawLogHelper();
            // A null repository is allowed and gets a default RepozytoriumWydrukow, so
            // RepozytoriumWydrukow is never null after construction.
            if (repozytoriumWydrukow != null) {
                this.RepozytoriumWydrukow = repozytoriumWydrukow;
            } else {
                this.RepozytoriumWydrukow = new RepozytoriumWydrukow();
            }
            // Settings are copied from the template only after the repository is assigned and
            // every field has its default, so anything the template does not overwrite keeps the
            // defaults set above.
            PobierzUstawieniaZ(wydrukWzorcowy);
            // ID is reset after PobierzUstawieniaZ, so a copy made from a template never carries
            // the template's database identifier and is treated as a new printout.
            m_ID = 0;
            NieRejestrujWykonaniaWydrukuKaskasowego = false;
        }

        /// <summary>
        /// Nowa instancja wydruku.
        /// </summary>
        /// <param name="Standardowy">Kiedy <see langword="true"/>, wydruk jest standardowy.</param>
        /// <param name="wydrukWzorcowy">
        /// Informacja o wydruku stanowiąca wzorzec, z którego trzeba pobrać pozostałe właściwości.
        /// </param>
        /// <param name="repozytoriumWydrukow">
        /// Instancja klasy <see cref="IRepozytoriumWydrukow"/>; <see langword="null"/> gdy ma zostać utworzona instancja domyślna.
        /// </param>
        public Wydruk(bool Standardowy, Wydruk wydrukWzorcowy, IRepozytoriumWydrukow repozytoriumWydrukow) {
            m_Nazwa = String.Empty;
            m_NazwaZestawu = String.Empty;
            m_DefinicjaDB = String.Empty;
            m_Definicja = String.Empty;
            m_DefinicjaOrg = String.Empty;
            m_Kompresja = true;
            m_ParametryOrg = String.Empty;
            m_Parametry = String.Empty;
            m_WarunekPodstawowy = String.Empty;
            m_WarunekAuto = String.Empty;
            m_WzorzecNazwyPlikuWynikowego = String.Empty;
            m_DrukarkaDomyslnaDB = String.Empty;
            m_Drukarka = String.Empty;
            m_IloscKopii = 1;
            m_MarginesL = -1;
            m_MarginesG = -1;
            m_Duplex = System.Drawing.Printing.Duplex.Default;
            m_Opis = String.Empty;
            m_Wersja = String.Empty;
            m_Autor = String.Empty;
            m_Haslo = String.Empty;
            m_Haslo_Chk = String.Empty;
            m_OpeZalKod = "";
            m_OpeZalNazwisko = "";
            m_TS_Zal = DateTime.MinValue;
            m_OpeModKod = "";
            m_OpeModNazwisko = "";
            m_TS_Mod = DateTime.MinValue;
            m_FiltrDefinicji_Silnik = String.Empty;
            m_FiltrAplikacji = String.Empty;
            m_FiltrWymuszany = String.Empty;
            m_FiltrWynikowy_Silnik = String.Empty;
            m_KolumnyKlucza = new String[0];
            m_NazwaKolumnyKluczaGlownego = String.Empty;
            m_ZapytanieOKlucze = String.Empty;
            m_TypOkna = WydrukTypOkna.Inne;
            m_InfoDod = String.Empty;
            m_ZazGUID = String.Empty;
            m_KolGUID = String.Empty;
            m_GenRapNewReportInitObjects = String.Empty;
            m_GenRapContextAttribute = String.Empty;
            pdfPassword = String.Empty;
            m_KonwertujDefinicjeDoDB = true;
            m_WatekID = String.Empty;
            m_TabelaFiltraSQL = String.Empty;
            m_EMAIL_ATTACHFILEPREFIX = String.Empty;
            zapytaniaAktualizacjiDanychRecordsetu = new System.Collections.Generic.List<String>();
            events = new System.ComponentModel.EventHandlerList();
            wyeksportowanePlikiWynikowePodwydrukow = new System.Collections.Generic.List<String>();
            laczeniePDF_pierwszyPodwydruk = true;
            CanViewExportedFile = true;
            UstawLogHelper();
            if (repozytoriumWydrukow != null) {
                this.RepozytoriumWydrukow = repozytoriumWydrukow;
            } else {
                this.RepozytoriumWydrukow = new RepozytoriumWydrukow();
            }
            // Same ordering as the other constructor: defaults, repository, template, then the
            // fields that must not come from the template.
            PobierzUstawieniaZ(wydrukWzorcowy);
            // Standardowy is assigned after copying from the template, so the constructor argument
            // always wins over the template's value.
            m_Standardowy = Standardowy;
            m_ID = 0;
            NieRejestrujWykonaniaWydrukuKaskasowego = false;
        }

        /// <summary>
        /// Informacja, czy wydruk powinien być traktowany jako standardowy.
        /// </summary>
        bool m_Standardowy;

        /// <summary>
        /// Informacja, czy wydruk powinien być traktowany jako standardowy.
        /// </summary>
        public bool Standardowy {
            get { return m_Standardowy; }
            set {
                SprawdzUprawnienia();
                m_Standardowy = value;
                OnPropertyChanged("Standardowy");
            }
        }

        /// <summary>
        /// Ustawienie identyfikatora QID wydruku - wyłącznie na potrzeby wykonania wydruku Krystalem!
        /// </summary>
        /// <param name="id">Identyfikator wydruku</param>
        public void SetID(int id) {
            m_ID = id;
            OnPropertyChanged("Value");
            OnPropertyChanged("ID");
        }

        /// <summary>
        /// Identyfikator QID wydruku (o ile jest wydrukiem bazodanowym).
        /// </summary>
        int m_ID;
        /// <summary>
        /// Identyfikator QID wydruku (o ile jest wydrukiem bazodanowym).
        /// </summary>
        public int ID {
            get { return m_ID; }
            set {
                SprawdzUprawnienia();
                m_ID = value;
                OnPropertyChanged("Value");
                OnPropertyChanged("ID");
            }
        }
        /// <summary>
        /// Identyfikator warunku wydruku (o ile jest wydrukiem bazodanowym).
        /// </summary>
        int m_RpWID;
        /// <summary>
        /// Identyfikator warunku wydruku (o ile jest wydrukiem bazodanowym).
        /// </summary>
        public int RpWID {
            get {
                LadujDaneStartowe();
                return m_RpWID;
            }
            internal set {
                m_RpWID = value;
            }
        }
        /// <summary>
        /// Returns the stored value without triggering the startup data load that RpWID does.
        /// </summary>
        public int RpWID_Raw {
            get { return m_RpWID; }
            internal set { m_RpWID = value; }
        }
        /// <summary>
        /// Identyfikator listy wydruków (o ile jest wydrukiem bazodanowym).
        /// </summary>
        int m_RpFID;
        /// <summary>
        /// Identyfikator listy wydruków (o ile jest wydrukiem bazodanowym).
        /// </summary>
        public int RpFID {
            get {
                LadujDaneStartowe();
                return m_RpFID;
            }
            internal set {
                m_RpFID = value;
            }
        }

        /// <summary>
        /// Returns the stored value without triggering the startup data load that RpFID does.
        /// </summary>
        public int RpFID_Raw {
            get { return m_RpFID; }
            internal set { m_RpFID = value; }
        }
        /// <summary>
        /// Nazwa zestawu do którego przypisany jest wydruk.
        /// </summary>
        String m_NazwaZestawu;
        /// <summary>
        /// Nazwa zestawu do którego przypisany jest wydruk.
        /// </summary>
        public String NazwaZestawu {
            get {
                // Reading the set name triggers a complete (not just startup) data load.
                LadujDaneKompletne(false);
                return m_NazwaZestawu;
            }
            set { m_NazwaZestawu = value; }
        }
        /// <summary>
        /// Nazwa wydruku (ciąg maks 50 znaków).
        /// </summary>
        string m_Nazwa;
        /// <summary>
        /// Nazwa wydruku (ciąg maks 50 znaków).
        /// </summary>
        public string Nazwa {
            get {
                // The load is skipped while loading is already in progress, which stops the load
                // from re-entering itself when it reads the name.
                if (!LadowanieDanych)
                    LadujDaneStartowe();
                return m_Nazwa;
            }
            set {
                SprawdzUprawnienia();
                m_Nazwa = value;
                OnPropertyChanged("Nazwa");
            }
        }
        /// <summary>
        /// Rodzaj wydruku.
        /// </summary>
        RodzajWydruku m_Rodzaj;
        /// <summary>
        /// Rodzaj wydruku.
        /// </summary>
        public RodzajWydruku Rodzaj {
            get {
                // Declaration printouts handled through COM always report a regular printout,
                // whatever was stored, and this is checked before any data is loaded.
                if (CzyToWydrukDeklaracjiCOM) {
                    return RodzajWydruku.RegularnyWydruk;
                }
                LadujDaneStartowe();
                return m_Rodzaj;
            }
            set {
                // While data is being loaded the value is stored as is, without permission checks,
                // the definition rule, the cascade to Typ or change notification.
                if (LadowanieDanych) {
                    m_Rodzaj = value;
                    return;
                }
                Boolean zmiana = (value != m_Rodzaj);
                if (zmiana)
                    SprawdzUprawnienia();
                // The kind cannot be changed once a definition exists, since the definition was
                // written for the old kind; the check runs only on a real change, so setting the
                // same value again is allowed even with a definition.
                if ((zmiana) && (m_Definicja != String.Empty))
                    throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_zmieniać_rodzaju_wydrukufunkcji_dodatkowej_jeśli_jegojej_definicja_jest_niepusta);
                m_Rodzaj = value;
                // A change of kind cascades: UstawTyp sets Typ, whose setter then sets Podtyp,
                // whose setter sets the default device type. Because the definition is empty at
                // this point, the nested setters do not throw.
                if (zmiana)
                    UstawTyp();
                OnPropertyChanged("Rodzaj");
            }
        }

        /// <summary>
        /// Typ prezentacji wydruku.
        /// </summary>
        TypWydruku m_Typ;
        /// <summary>
        /// Typ prezentacji wydruku.
        /// </summary>
        public TypWydruku Typ {
            get {
                LadujDaneStartowe();
                return m_Typ;
            }
            set {
                if (LadowanieDanych) {
                    m_Typ = value;
                    return;
                }
                Boolean zmiana = (value != m_Typ);
                if (zmiana)
                    SprawdzUprawnienia();
                if ((zmiana) && (m_Definicja != String.Empty))
                    throw new System.InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_zmieniać_typu_wydrukufunkcji_dodatkowej_jeśli_jegojej_definicja_jest_niepusta);
                m_Typ = value;
                // The cached executor depends on the type, so it is dropped on every assignment,
                // even an unchanged one; the next use builds a new one.
                m_WykonywaczWydruku = null;
                if (zmiana)
                    UstawPodtyp();
                OnPropertyChanged("Typ");
            }
        }
        public bool Kaskadowy {
            get {
                if (Typ == TypWydruku.XML && Podtyp == PodtypWydruku.XML_Kaskadowy)
                    return true;
                else return false;
            }
        }

        [Localizable(false)]
        public string RozszerzeniePlikuDefinicji {
            get {
                string Result = String.Empty;
                switch (Typ) {
                    case TypWydruku.Crystal:
                        Result = "rpt";
                        break;
                    case TypWydruku.GenRap:
                        Result = "grs";
                        break;
                    case TypWydruku.sPrint:
                        Result = "sp";
                        break;
                    case TypWydruku.Deklaracje:
                        Result = "";
                        break;
                    case TypWydruku.Zlozony:
                        Result = "json";
                        break;
                    default:
                        Result = "xpt";
                        break;
                }
                return Result;
            }
        }

        /// <summary>
        /// Podtyp prezentacji wydruku.
        /// </summary>
        PodtypWydruku m_Podtyp;
        /// <summary>
        /// Podtyp prezentacji wydruku.
        /// </summary>
        public PodtypWydruku Podtyp {
            get {
                LadujDaneStartowe();
                return m_Podtyp;
            }
            set {
                if (LadowanieDanych) {
                    m_Podtyp = value;
                    return;
                }
                Boolean zmiana = (value != m_Podtyp);
                if (zmiana)
                    SprawdzUprawnienia();
                if ((zmiana) && (m_Definicja != String.Empty))
                    throw new InvalidOperationException(Optima.Common.Logic.Properties.Wydruki_Resources.Nie_można_zmieniać_podtypu_wydrukufunkcji_dodatkowej_jeśli_jegojej_definicja_jest_niepusta);
                m_Podtyp = value;
                // The executor also depends on the subtype, so it is dropped here as well.
                m_WykonywaczWydruku = null;
                // Only a real change of subtype resets the default device type, so a device the
                // user picked survives setting the same subtype again.
                if (zmiana)
                    UstawDomyslnyTypUrzadzenia();
                OnPropertyChanged("Podtyp");
            }
        }

        /// <summary>
        /// Ustawienie typu wydruku kiedy zmieniony zostanie rodzaj wydruku np. przy wejściu w funkcję XML-owe.
        /// </summary>
        private void UstawTyp() {
            switch (m_Rodzaj) {
                case RodzajWydruku.RegularnyWydruk:
                    this.Typ = TypWydruku.Crystal;
                    break;
                case RodzajWydruku.FunkcjaDodatkowa:
                    this.Typ = TypWydruku.FunkcjaDodatkowaSkrypt;
                    break;
            }
        }
        /// <summary>
        /// Ustawienie podtypu wydruku kiedy zmieniony zostanie typ wydruku np. przy wejściu w funkcję XML-owe.
        /// </summary>
        private void UstawPodtyp() {
            // An XML printout defaults to the cascading subtype; every other type has no subtype.
            if (m_Typ == TypWydruku.XML) {
                this.Podtyp = PodtypWydruku.XML_Kaskadowy;
            } else {
                this.Podtyp = PodtypWydruku.Brak;
            }
        }

        /// <summary>
        /// Czy dany typ raportu moze obsugiwać główne wydruki.
        /// </summary>
        private bool MozeWykonywacPodwydruki {
            get {
                if ((Typ == TypWydruku.FunkcjaDodatkowaSkrypt) || (Typ == TypWydruku.FunkcjaDodatkowaXML) || ((Typ == TypWydruku.XML) && (Podtyp == PodtypWydruku.XML_Kaskadowy))) {
                    return true;
                } else return false;
            }
        }

        /// <summary>
        /// Aktualizuje domyślny typ urządzenia wydruku kiedy zmieniony zostanie podtyp wydruku np. przy wejściu w funkcję XML-owe.
        /// </summary>
        private void UstawDomyslnyTypUrzadzenia() {
            // Scripts and the "other" XML subtype can only be run, not printed, so they default to
            // Uruchomienie. Every other case falls back to the default printer, which also
            // replaces any earlier user choice.
            if ((m_Typ == TypWydruku.FunkcjaDodatkowaSkrypt) || ((m_Typ == TypWydruku.XML) && (m_Podtyp == PodtypWydruku.XML_Inny))) {
                m_DomyslnyTypUrzadzenia = UrzadzenieWydrukuTyp.Uruchomienie;
            } else {
                m_DomyslnyTypUrzadzenia = UrzadzenieWydrukuTyp.DrukarkaDomyslna;
            }
        }

        /// <summary>
        /// Typ obslugi ukrywania nieopłaconych dokumentów.
        /// </summary>
        TypObslugiZaznaczenWydrukow m_TypObslugiZaznaczen;
        /// <summary>
        /// Typ obslugi ukrywania nieopłaconych dokumentów.
        /// </summary>
        public TypObslugiZaznaczenWydrukow TypObslugiZaznaczen {
            get { return m_TypObslugiZaznaczen; }
            set {
                SprawdzUprawnienia();
                m_TypObslugiZaznaczen = value;
                OnPropertyChanged("ObslugaZaznaczen");
            }
        }

        public Boolean ZaznaczeniaIn {
            get {
                bool result = false;
                if ((String.IsNullOrEmpty(FiltrWymuszany) == true) &&
                    (TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn)) {
                    // Holds only when no forced filter is set, the IN-clause mode is selected and
                    // the ZAZNACZENIA dynamic parameter exists and is true; a missing parameter
                    // gives false.
                    if ((ParametryDynamiczne.TryGetValue("ZAZNACZENIA", out DynamicParameter zaznaczenia)) && zaznaczenia.BooleanValue)
                        result = true;
                }
                return result;
            }
        }

        /// <summary>
        /// Typ obslugi klauzuli IN kolejki wydruków.
        /// </summary>
        TypObslugiKolejkiWydrukow m_TypObslugiKolejkiWydrukow;
        /// <summary>
        /// Typ obslugi klauzuli IN kolejki wydruków.
        /// </summary>
        public TypObslugiKolejkiWydrukow TypObslugiKolejki {
            get { return m_TypObslugiKolejkiWydrukow; }
            set {
                SprawdzUprawnienia();
                m_TypObslugiKolejkiWydrukow = value;
                OnPropertyChanged("ObslugaKolejki");
            }
        }
        /// <summary>
        /// Czy wydrukowane zostaną wszystkie kopie jednego rekordu (wartość <see langword="true"/>),
        /// czy pierwsza kopia kolejno wszystkich rekordów (wartość <see langword="false"/>).
        /// </summary>
        bool m_Seryjny;
        /// <summary>
        /// Czy wydrukowane zostaną wszystkie kopie jednego rekordu (wartość <see langword="true"/>),
        /// czy pierwsza kopia kolejno wszystkich rekordów (wartość <see langword="false"/>).
        /// </summary>
        public bool Seryjny {
            get { return m_Seryjny; }
            set {
                SprawdzUprawnienia();
                m_Seryjny = value;
                OnPropertyChanged("Seryjny");
            }
        }
        /// <summary>
        /// Oryginalna definicja wydruku w postaci binarnej, niezależnie od rodzaju wydruku.
        /// </summary>
        String m_DefinicjaOrg;
        /// <summary>
        /// Oryginalna definicja wydruku w postaci binarnej, niezależnie od rodzaju wydruku.
        /// </summary>
        public String DefinicjaOrg {
            get {
                return m_DefinicjaOrg;
            }
            set {
                SprawdzUprawnienia();
                m_DefinicjaOrg = value;
            }
        }
        /// <summary>
        /// Oryginalna definicja wydruku w postaci binarnej, niezależnie od rodzaju wydruku lecz skompresowana, jeśli tylko wydruk był zapisany w bazie danych.
        /// </summary>
        String m_DefinicjaDB;
        /// <summary>
        /// Oryginalna definicja wydruku w postaci binarnej, niezależnie od rodzaju wydruku lecz skompresowana, jeśli tylko wydruk był zapisany w bazie danych.
        /// </summary>
        public String DefinicjaDB {
            get {
                return m_DefinicjaDB;
            }
            set {
                SprawdzUprawnienia();
                m_DefinicjaDB = value;
                OnPropertyChanged("DefinicjaDB");
            }
        }
        /// <summary>
        /// Definicja wydruków w postaci base64.
        /// </summary>
        String m_Definicja;
        /// <summary>
        /// Definicja wydruków w postaci base64.
        /// </summary>
        public String Definicja {
            get {
                return m_Definicja;
            }
            set {
                SprawdzUprawnienia();
                m_Definicja = value;
                OnPropertyChanged("Definicja");
                // The size follows the text length of the definition; for example, a
                // 1200-character definition gives 1200. Any new definition marks it for conversion
                // to the database form. A null value throws here.
                RozmiarDefinicji = m_Definicja.Length;
                m_KonwertujDefinicjeDoDB = true;
            }
        }
        /// <summary>
        /// Rozmiar definicji wydruku.
        /// </summary>
        int m_RozmiarDefinicji;
        /// <summary>
        /// Rozmiar definicji wydruku.
        /// </summary>
        public int RozmiarDefinicji {
            get {
                return m_RozmiarDefinicji;
            }
            set {
                SprawdzUprawnienia();
                m_RozmiarDefinicji = value;
                OnPropertyChanged("RozmiarDefinicji");
            }
        }
        /// <summary>
        /// Flaga określająca czy definicja wydruku została skompresowana przy pomocy algorytmu ZLIB.
        /// </summary>
        bool m_Kompresja;
        /// <summary>
        /// Flaga określająca czy definicja wydruku została skompresowana przy pomocy algorytmu ZLIB.
        /// </summary>
        public bool Kompresja {
            get { return m_Kompresja; }
            set {
                SprawdzUprawnienia();
                m_Kompresja = value;
                OnPropertyChanged("Kompresja");
            }
        }
        /// <summary>
        /// Flaga do ukrywania definicji wydruku przed użytkownikiem.
        /// </summary>
        bool m_UkryjDefinicje;
        /// <summary>
        /// Flaga do ukrywania definicji wydruku przed użytkownikiem.
        /// </summary>
        public bool UkryjDefinicje {
            get { return m_UkryjDefinicje; }
            set {
                SprawdzUprawnienia();
                m_UkryjDefinicje = value;
                OnPropertyChanged("UkryjDefinicje");
            }
        }
        /// <summary>
        /// Flaga określająca kodowanie binarne przy pomocy algorytmu UUEnkodowanie.
        /// </summary>
        public bool UUEnkodowanie {
            get {
                // Crystal definitions are always treated as encoded; other types only when
                // compressed.
                if ((Typ == TypWydruku.Crystal) || (Kompresja))
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Ciąg pominiętych znaków w wygenerowanym pliku mapowań wydruku.
        /// </summary>
        String m_ParametryOrg;
        /// <summary>
        /// Ciąg pominiętych znaków w wygenerowanym pliku mapowań wydruku.
        /// </summary>
        public String ParametryOrg {
            get {
                return m_ParametryOrg;
            }
            set {
                SprawdzUprawnienia();
                m_ParametryOrg = value;
            }
        }
        /// <summary>
        /// Lista parametrów dla wydruku.
        /// </summary>
        String m_Parametry;
        /// <summary>
        /// Lista parametrów dla wydruku.
        /// </summary>
        public String Parametry {
            get { return m_Parametry; }
            set {
                SprawdzUprawnienia();
                m_Parametry = value;
                OnPropertyChanged("Parametry");
            }
        }
        /// <summary>
        /// Aktualny warunek dla wydruku. Składa się z warunku podstawowego i automatycznego.
        /// </summary>
        public String Warunek {
            // Rebuilt on every read from the user condition and the macro condition, so it always
            // reflects both current values.
            get { return ScalWarunki(WarunekPodstawowy, WarunekAuto); }
        }
        String m_WarunekPodstawowy;
        /// <summary>
        /// Warunek podstawowy dla wydruku. Wprowadzany przez użytkownika.
        /// </summary>
        public String WarunekPodstawowy {
            get { return m_WarunekPodstawowy; }
            set {
                m_WarunekPodstawowy = value;
                OnPropertyChanged("WarunekPodstawowy");
            }
        }
        /// <summary>
        /// Warunek automatyczny dla wydruku. Rozpieranie makr.
        /// </summary>
        String m_WarunekAuto;
        /// <summary>
        /// Warunek automatyczny dla wydruku. Rozpieranie makr.
        /// </summary>
        public String WarunekAuto {
            get { return m_WarunekAuto; }
            set {
                m_WarunekAuto = value;
                OnPropertyChanged("WarunekAuto");
            }
        }
        /// <summary>
        /// Flaga informująca o chęci wykorzystania filtra aplikacji do tworzenia pliku wynikowego.
        /// </summary>
        bool m_IgnorujFiltrApp;
        /// <summary>
        /// Flaga informująca o chęci wykorzystania filtra aplikacji do tworzenia pliku wynikowego.
        /// </summary>
        public bool IgnorujFiltrApp {
            get { return m_IgnorujFiltrApp; }
            set {
                m_IgnorujFiltrApp = value;
                OnPropertyChanged("IgnorujFiltrApp");
            }
        }
        /// <summary>
        /// Czy należy ignorować wskazanie klucza aplikacji. Flaga informująca o chęci wykorzystania klucza aplikacji do tworzenia pliku wynikowego.
        /// </summary>
        bool m_IgnorujKluczApp;
        /// <summary>
        /// Czy należy ignorować wskazanie klucza aplikacji. Flaga informująca o chęci wykorzystania klucza aplikacji do tworzenia pliku wynikowego.
        /// </summary>
        public bool IgnorujKluczApp {
            get { return m_IgnorujKluczApp; }
            set {
                m_IgnorujKluczApp = value;
                OnPropertyChanged("IgnorujKluczApp");
            }
        }
        /// <summary>
        /// Urządzenie używane podczas wykonywania wydruku - wartość wyliczana na podstawie typu podanego przez użytkownika i pól Drukarka* oraz NazwaUrzadzenia*.
        /// </summary>
        UrzadzenieWydruku m_Urzadzenie;
        /// <summary>
        /// Urządzenie używane podczas wykonywania wydruku - wartość wyliczana na podstawie typu podanego przez użytkownika i pól Drukarka* oraz NazwaUrzadzenia*.
        /// </summary>
        public UrzadzenieWydruku Urzadzenie {
            get { return m_Urzadzenie; }
        }

        /// <summary>
        /// Listy obsługiwanych urządzeń dla tego wydruku, bez urządzeń dodawanych na życzenie (ePracownik, eTeczka,
        /// eSklep, BI Point).
        /// </summary>
        public System.Collections.Generic.IList<UrzadzenieWydrukuTyp> ObslugiwaneTypyUrzadzen() {
            return ObslugiwaneTypyUrzadzen(false, false, false, false);
        }

        /// <summary>
        /// Listy obsługiwanych urządzeń dla tego wydruku.
        /// </summary>
        /// <param name="_addEPracownikDevice">Czy urządzenie EPracownik powinno zostać dodane do listy dostępnych urządzeń</param>
        /// <param name="_addETeczkaDevice">Czy urządzenie ETeczka powinno zostać dodane do listy dostępnych urządzeń</param>
        /// <param name="_addESklepDevice">Czy urządzenie ESklep powinno zostać dodane do listy dostępnych urządzeń</param>
        /// <param name="_BIPoint">Czy BI Point wykonuje wydruk</param>
        /// <returns>Lista obsługiwanych typów urządzeń dla wydruku</returns>
        public System.Collections.Generic.IList<UrzadzenieWydrukuTyp> ObslugiwaneTypyUrzadzen(bool _addEPracownikDevice, bool _addETeczkaDevice, bool _addESklepDevice, bool _BIPoint) {
            System.Collections.Generic.IList<UrzadzenieWydrukuTyp> List = new System.Collections.Generic.List<UrzadzenieWydrukuTyp>();
            // Reads the raw fields rather than the loading properties, so no data is loaded; an
            // unlisted type gives an empty list.
            switch (m_Typ) {
                case TypWydruku.Crystal:
                case TypWydruku.GenRap:
                case TypWydruku.sPrint:
                case TypWydruku.Zlozony:
                    List.Add(UrzadzenieWydrukuTyp.Podglad);
                    List.Add(UrzadzenieWydrukuTyp.DrukarkaDomyslna);
                    List.Add(UrzadzenieWydrukuTyp.DrukarkaInna);
                    List.Add(UrzadzenieWydrukuTyp.PlikEksp);
                    if (_addEPracownikDevice)
                        List.Add(UrzadzenieWydrukuTyp.ePracownik);
                    if (_addETeczkaDevice)
                        List.Add(UrzadzenieWydrukuTyp.eTeczka);
                    if (_addESklepDevice)
                        List.Add(UrzadzenieWydrukuTyp.eSklep);
                    break;
                // Declarations never offer the employee, folder or shop devices, whatever the
                // flags say.
                case TypWydruku.Deklaracje:
                    List.Add(UrzadzenieWydrukuTyp.Podglad);
                    List.Add(UrzadzenieWydrukuTyp.DrukarkaDomyslna);
                    List.Add(UrzadzenieWydrukuTyp.DrukarkaInna);
                    List.Add(UrzadzenieWydrukuTyp.PlikEksp);
                    break;
                case TypWydruku.XML:
                    switch (m_Podtyp) {
                        case PodtypWydruku.XML_Tekstowy:
                            List.Add(UrzadzenieWydrukuTyp.Podglad);
                            List.Add(UrzadzenieWydrukuTyp.DrukarkaDomyslna);
                            if (_addEPracownikDevice)
                                List.Add(UrzadzenieWydrukuTyp.ePracownik);
                            if (_addETeczkaDevice)
                                List.Add(UrzadzenieWydrukuTyp.eTeczka);
                            if (_addESklepDevice)
                                List.Add(UrzadzenieWydrukuTyp.eSklep);
                            break;
                        case PodtypWydruku.XML_Kaskadowy:
                            List.Add(UrzadzenieWydrukuTyp.Podglad);
                            List.Add(UrzadzenieWydrukuTyp.DrukarkaDomyslna);
                            List.Add(UrzadzenieWydrukuTyp.DrukarkaInna);
                            List.Add(UrzadzenieWydrukuTyp.PlikEksp);
                            if (_addEPracownikDevice)
                                List.Add(UrzadzenieWydrukuTyp.ePracownik);
                            if (_addETeczkaDevice)
                                List.Add(UrzadzenieWydrukuTyp.eTeczka);
                            // The export file device can already be in the list at this point, so
                            // with _BIPoint it appears twice.
                            if (_BIPoint)
                                List.Add(UrzadzenieWydrukuTyp.PlikEksp);
                            break;
                        case PodtypWydruku.XML_Inny:
                            List.Add(UrzadzenieWydrukuTyp.Uruchomienie);
                            break;
                    }
                    break;
                case TypWydruku.FunkcjaDodatkowaXML:
                case TypWydruku.FunkcjaDodatkowaSkrypt:
                    List.Add(UrzadzenieWydrukuTyp.Uruchomienie);
                    break;
            }
            return List;
        }

        public Boolean DostepnyWBIPoint {
            get {
                // Only regular printouts qualify; XML ones qualify only as text or cascading.
                return ((Rodzaj == RodzajWydruku.RegularnyWydruk) &&
                        ((Typ != TypWydruku.XML) ||
                         ((Typ == TypWydruku.XML) && ((Podtyp == PodtypWydruku.XML_Tekstowy) || (Podtyp == PodtypWydruku.XML_Kaskadowy)))));
            }
        }

        /// <summary>
        /// Listy obsługiwanych formatów eksportu pliku dla tego wydruku.
        /// </summary>
        public System.Collections.Generic.IList<UrzadzenieWydrukuFormatEksportu> ObslugiwaneFormatyEksportu {
            get {
                System.Collections.Generic.IList<UrzadzenieWydrukuFormatEksportu> List = null;
                try {
                    // sPrint has a fixed list of four formats and never creates an executor.
                    if (this.Typ == TypWydruku.sPrint) {
                        var L = new System.Collections.Generic.List<UrzadzenieWydrukuFormatEksportu>();
                        L.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormat);
                        L.Add(UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword);
                        L.Add(UrzadzenieWydrukuFormatEksportu.ExcelXlsx);
                        L.Add(UrzadzenieWydrukuFormatEksportu.WordForWindowsDocx);
                        return L;
                    }
                    // The executor is created lazily and cached; the Typ and Podtyp setters clear
                    // it.
                    if (m_WykonywaczWydruku == null)
                        m_WykonywaczWydruku = new WykonywaczWydruku(this);
                    List = m_WykonywaczWydruku.ObslugiwaneFormatyEksportuPliku;
                } catch (Optima.Common.Exceptions.OptimaMessageException ex) {
                    // A message with this identifier is turned into an empty list instead of an
                    // error; any other message is rethrown.
                    if ((int)ex.MessageId == 4299)
                        return new System.Collections.Generic.List<UrzadzenieWydrukuFormatEksportu>();
                    else
                        throw;
                }

                return List;
            }
        }

        /// <summary>
        /// Domyślny typ urządzenia używany podczas wykonywania wydruku.
        /// </summary>
        UrzadzenieWydrukuTyp m_DomyslnyTypUrzadzenia;
        /// <summary>
        /// Domyślny typ urządzenia używany podczas wykonywania wydruku.
        /// </summary>
        public UrzadzenieWydrukuTyp DomyslnyTypUrzadzenia {
            get {
                // The getter overrides the stored value for types that can only be run, so a
                // setter value of another device type never shows for these types.
                if ((m_Typ == TypWydruku.FunkcjaDodatkowaSkrypt) ||
                    (m_Typ == TypWydruku.FunkcjaDodatkowaXML) ||
                    ((m_Typ == TypWydruku.XML) && (m_Podtyp == PodtypWydruku.XML_Inny))) {
                    m_DomyslnyTypUrzadzenia = UrzadzenieWydrukuTyp.Uruchomienie;
                }
                return m_DomyslnyTypUrzadzenia;
            }
            set {
                m_DomyslnyTypUrzadzenia = value;
                OnPropertyChanged("DomyslnyTypUrzadzenia");
            }
        }

        /// <summary>
        /// Domyślny format eksportu pliku używany podczas wykonywania wydruku.
        /// </summary>
        UrzadzenieWydrukuFormatEksportu m_DomyslnyFormatEksportu;
        /// <summary>
        /// Domyślny format eksportu pliku używany podczas wykonywania wydruku.
        /// </summary>
        public UrzadzenieWydrukuFormatEksportu DomyslnyFormatEksportu {
            get { return m_DomyslnyFormatEksportu; }
            set {
                m_DomyslnyFormatEksportu = value;
                OnPropertyChanged("DomyslnyFormatEksportu");
            }
        }

        /// <summary>
        /// Wzorzec nazwy dla eksportowanych z wydruku plików.
        /// </summary>
        string m_WzorzecNazwyPlikuWynikowego;
        /// <summary>
        /// Wzorzec nazwy dla eksportowanych z wydruku plików.
        /// </summary>
        public string WzorzecNazwyPlikuWynikowego {
            get { return m_WzorzecNazwyPlikuWynikowego; }
            set {
                m_WzorzecNazwyPlikuWynikowego = value;
                OnPropertyChanged("WzorzecNazwyPlikuWynikowego");
            }
        }

        /// <summary>
        /// Czy wydruk ma wzorzec nazwy pliku wynikowego (wzorzec w wydruku, globalnie lub w ustawieniu)
        /// </summary>
        public bool NazwaPlikuWynikowegoZWzorcaWydrukuLubKonfiguracji {
            get {
                // The printout's own pattern is checked first; a fresh UrzadzenieWydruku supplies
                // the global or configured pattern.
                if (!string.IsNullOrEmpty(this.WzorzecNazwyPlikuWynikowego)) {
                    return true;
                }
                if (!string.IsNullOrEmpty(new UrzadzenieWydruku().WzorzecNazwyPlikuWynikowegoWydrukow)) {
                    return true;
                }

                return false;
            }
        }

        public void DodajNazwyWydrukuDoZmiennychDynamicznych() {
            WydrukiNarzedziaLogic.DodajNazwyWydrukuDoZmiennychDynamicznych(ref m_ZmienneDynamiczne, Nazwa, NazwaZestawu);
        }

        /// <summary>
        /// Czy eksport wszystkich kopii zostanie wykonany do jednego pliku.
        /// </summary>
        bool m_LaczPDF;
        /// <summary>
        /// Czy eksport wszystkich kopii zostanie wykonany do jednego pliku.
        /// </summary>
        public bool LaczPDF {
            get { return m_LaczPDF; }
            set {
                m_LaczPDF = value;
                OnPropertyChanged("LaczPDF");
            }
        }
        /// <summary>
        /// Ilość kopii wydruku do wykonania.
        /// </summary>
        short m_IloscKopii;
        /// <summary>
        /// Ilość kopii wydruku do wykonania.
        /// </summary>
        public short IloscKopii {
            get { return m_IloscKopii; }
            set {
                m_IloscKopii = value;
                OnPropertyChanged("IloscKopii");
            }
        }
        /// <summary>
        /// Flaga informująca czy wydruk ma zostać wykonany seryjnie - Wzorzec1, Wzorzec2, Wzorzec3, Wzorzec1, Wzorzec2, Wzorzec3
        /// czy zbiorczo - Wzorzec1, Wzorzec1, Wzorzec2, Wzorzec2, Wzorzec3, Wzorzec3.
        /// </summary>
        bool m_SortujKopie;
        /// <summary>
        /// Flaga informująca czy wydruk ma zostać wykonany seryjnie - Wzorzec1, Wzorzec2, Wzorzec3, Wzorzec1, Wzorzec2, Wzorzec3
        /// czy zbiorczo - Wzorzec1, Wzorzec1, Wzorzec2, Wzorzec2, Wzorzec3, Wzorzec3.
        /// </summary>
        public bool SortujKopie {
            get { return m_SortujKopie; }
            set {
                m_SortujKopie = value;
                // Records that the user set copy sorting, even to the same value, so it can be
                // told from the default.
                m_ZmienionoSortujKopie = true;
                OnPropertyChanged("SortujKopie");
            }
        }
        /// <summary>
        /// Lewy margines wydruku.
        /// </summary>
        int m_MarginesL;
        /// <summary>
        /// Lewy margines wydruku.
        /// </summary>
        public int MarginesL {
            get { return m_MarginesL; }
            set {
                m_MarginesL = value;
                OnPropertyChanged("MarginesL");
            }
        }

        bool m_PrinterSettingsDialog_ZmienionoMarginesL;

        public bool PrinterSettingsDialog_ZmienionoMarginesL {
            get { return m_PrinterSettingsDialog_ZmienionoMarginesL; }
            set {
                m_PrinterSettingsDialog_ZmienionoMarginesL = value;
                OnPropertyChanged("PrinterSettingsDialog_ZmienionoMarginesL");
            }
        }

        /// <summary>
        /// Górny margines wydruku.
        /// </summary>
        int m_MarginesG;
        /// <summary>
        /// Górny margines wydruku.
        /// </summary>
        public int MarginesG {
            get { return m_MarginesG; }
            set {
                m_MarginesG = value;
                OnPropertyChanged("MarginesG");
            }
        }

        bool m_PrinterSettingsDialog_ZmienionoMarginesG;

        public bool PrinterSettingsDialog_ZmienionoMarginesG {
            get { return m_PrinterSettingsDialog_ZmienionoMarginesG; }
            set {
                m_PrinterSettingsDialog_ZmienionoMarginesG = value;
                OnPropertyChanged("PrinterSettingsDialog_ZmienionoMarginesG");
            }
        }

        /// <summary>
        /// Nazwa najczęściej używanej drukarki do wykonywania wydruku.
        /// </summary>
        string m_DrukarkaDomyslnaDB;
        /// <summary>
        /// Nazwa najczęściej używanej drukarki do wykonywania wydruku.
        /// </summary>
        public string DrukarkaDomyslnaDB {
            get { return m_DrukarkaDomyslnaDB; }
            set {
                m_DrukarkaDomyslnaDB = value;
                OnPropertyChanged("DrukarkaDomyslnaDB");
            }
        }
        /// <summary>
        /// Nazwa drukarki domyślnej, wyliczane na podstawie informacji o wydruku.
        /// </summary>
        public string DrukarkaDomyslna {
            get {
                // Text XML printouts take the printer from the CDN_PRINTDEVICE dynamic variable
                // when present, otherwise from configuration. Other types use the stored printer
                // only if it still exists on this machine, and otherwise the Windows default.
                if ((Typ == TypWydruku.XML) && (Podtyp == PodtypWydruku.XML_Tekstowy)) {
                    if ((m_ZmienneDynamiczne != null) && (m_ZmienneDynamiczne.TryGetValue("CDN_PRINTDEVICE", out DynamicVariable zmienna)))
                        return Convert.ToString(zmienna.Value);
                    else
                        return OptimaContext.Instance.ConfigAccess.GetValue("WydrukTekstowyNazwaDrukarki");
                } else if ((!String.IsNullOrEmpty(m_DrukarkaDomyslnaDB)) && (CzyDrukarkaIstnieje(m_DrukarkaDomyslnaDB))) {
                    return m_DrukarkaDomyslnaDB;
                } else
                    return DrukarkaDomyslnaWindows;
            }
        }
        /// <summary>
        /// Nazwa drukarki do wykonania wydruku - wartość wyliczana na podstawie typu podanego przez użytkownika i pól Drukarka* oraz NazwaUrzadzenia*.
        /// </summary>
        string m_Drukarka;
        /// <summary>
        /// Nazwa drukarki do wykonania wydruku - wartość wyliczana na podstawie typu podanego przez użytkownika i pól Drukarka* oraz NazwaUrzadzenia*.
        /// </summary>
        public string Drukarka {
            get { return m_Drukarka; }
            set {
                m_Drukarka = value;
                OnPropertyChanged("Drukarka");
            }
        }
        /// <summary>
        /// Kierunek wydruku - domyślny / poziomy / pionowy.
        /// </summary>
        System.Drawing.Printing.Duplex m_Duplex;
        /// <summary>
        /// Kierunek wydruku - domyślny / poziomy / pionowy.
        /// </summary>
        public System.Drawing.Printing.Duplex Duplex {
            get { return m_Duplex; }
            set {
                m_Duplex = value;
                OnPropertyChanged("Duplex");
            }
        }
        /// <summary>
        /// Czy wydruk jest oszczędny czy nie.
        /// </summary>
        bool m_Eco;
        /// <summary>
        /// Czy wydruk jest oszczędny czy nie.
        /// </summary>
        public bool Eco {
            get { return m_Eco; }
            set {
                m_Eco = value;
                OnPropertyChanged("Eco");
            }
        }

        bool? m_Landscape;
        /// <summary>
        /// Orientacja wydruku - domyślny / poziomy / pionowy.
        /// </summary>
        public bool Landscape {
            get {
                if (m_WykonywaczWydruku == null)
                    m_WykonywaczWydruku = new WykonywaczWydruku(this);
                // When reading orientation needs the engine and only startup data is loaded, the
                // complete data is loaded and the executor rebuilt, so it sees the full
                // definition.
                if ((m_WykonywaczWydruku.OdczytLandscapeWymagaUruchomieniaSilnika) && (!this.m_DaneKompletneZaladowane)) {
                    this.LadujDaneKompletne(false);
                    m_WykonywaczWydruku = new WykonywaczWydruku(this);
                }
                return m_WykonywaczWydruku.Landscape;
            }
        }

        bool SigningRequired;
        public bool PodpisCyfrowy {
            get { return SigningRequired; }
            set { SigningRequired = value; }
        }

        /// <summary>
        /// Pole bool (readonly) czy w danym wydruku powinien zostać podpis lub koperta.
        /// </summary>
        public bool Podpis {
            get {
                bool kopiaEl = KopiaEl;
                // The folder route holds when the parent of a cascade sub-printout goes to
                // eTeczka, when this printout's device is eTeczka, or when printing to a printer
                // with the eTeczka flag set. With && binding tighter than ||, each of these is its
                // own alternative.
                bool eTeczka = this.PodwydrukWydrukuKaskadowego && m_Nadwydruk != null && m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka || this.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka || WydrukNaDrukarke(this.Urzadzenie) && this.eTeczka;
                // With an electronic copy going to a folder, either the printout's own flag or the
                // folder setting asks for signing. With only an electronic copy, the own flag
                // decides; with only a folder, the folder setting decides.
                if (kopiaEl && eTeczka) {
                    if (this.PodpisCyfrowy || eTeczkiNarzedzia.Podpis)
                        return true;
                    else
                        return false;
                } else if (kopiaEl && !eTeczka)
                    return this.PodpisCyfrowy;
                else if (!kopiaEl && eTeczka)
                    return eTeczkiNarzedzia.Podpis;
                else
                    return this.PodpisCyfrowy;
            }
        }


        /// <summary>
        /// atrybut do oznaczania czy wydruk został prawidłowo podpisany cyfrowo
        /// </summary>
        bool m_Podpisano;
        /// <summary>
        /// atrybut do oznaczania czy wydruk został prawidłowo podpisany cyfrowo
        /// </summary>
        public bool Podpisano {
            get { return m_Podpisano; }
            set { m_Podpisano = value; }
        }

        /// <summary>
        /// Czas podpisu cyfrowego dla pojedynczego wydruku
        /// </summary>
        DateTime m_DataPodpisu;
        /// <summary>
        /// Czas podpisu cyfrowego dla pojedynczego wydruku
        /// </summary>
        public DateTime DataPodpisu {
            get { return m_DataPodpisu; }
            set { m_DataPodpisu = value; }
        }

        /// <summary>
        /// Czy wydruk jest przeznaczony dla eTeczek (prywatnych i służbowych)
        /// </summary>
        bool m_eTeczka;
        /// <summary>
        /// Czy wydruk jest przeznaczony dla eTeczek (prywatnych i służbowych)
        /// </summary>
        public bool eTeczka {
            get {
                return m_eTeczka;
            }
            set {
                m_eTeczka = value;
                OnPropertyChanged("eTeczka");
            }
        }

        /// <summary>
        /// Czy nadwydruk jest przeznaczony dla eTeczek (prywatnych i służbowych)
        /// </summary>
        public bool NadwydrukeTeczka {
            get {
                // False when there is no parent printout.
                return m_Nadwydruk != null && m_Nadwydruk.eTeczka;
            }
        }

        /// <summary>
        /// Czy wydruk jest przeznaczony dla eSkladki jako część: 1-za miesiac; 2-za uplyniony miesiac; 3-stara składka
        /// </summary>
        int m_eTeczkaCzesc;
        /// <summary>
        /// Czy wydruk jest przeznaczony dla eSkladki jako część: 1-za miesiac; 2-za uplyniony miesiac; 3-stara składka
        /// </summary>
        public int eTeczkaCzesc {
            get {
                return m_eTeczkaCzesc;
            }
            set {
                m_eTeczkaCzesc = value;
                OnPropertyChanged("eTeczkaCzesc");
            }
        }

        bool IsETeczkaPart;
        public bool ExportToAccountingOffice {
            get { return IsETeczkaPart; }
            set { IsETeczkaPart = value; }
        }

        /// <summary>
        /// Pole bool czy ten wydruk jest wydrukiem zapisywanym do postaci pliku do archiwum Operacji Finansowych.
        /// </summary>
        bool IsArchived;
        /// <summary>
        /// Pole bool czy ten wydruk jest wydrukiem zapisywanym do postaci pliku do archiwum Operacji Finansowych.
        /// </summary>
        public bool KopiaEl {
            get { return IsArchived; }
            set { IsArchived = value; }
        }

        /// <summary>
        /// Gdzie ma zostać zapisana kopia elektroniczny wydruku
        /// </summary>
        ArchiwumPlikuWynikowegoWydruku ResultFileArchive;
        /// <summary>
        /// Gdzie ma zostać zapisana kopia elektroniczny wydruku
        /// </summary>
        public ArchiwumPlikuWynikowegoWydruku KopiaElGdzie {
            get { return ResultFileArchive; }
            set { ResultFileArchive = value; }
        }

        /// <summary>
        /// Menadzer ustawień zapisywania miejsc archiwizacji wydrukow w bazie.
        /// </summary>
        DBSavePrintoutManager m_dbSavePrintoutCopyManager;
        /// <summary>
        /// Menadzer ustawień zapisywania miejsc archiwizacji wydrukow w bazie.
        /// </summary>
        public DBSavePrintoutManager dbSavePrintoutManager {
            get { return m_dbSavePrintoutCopyManager; }
            set { m_dbSavePrintoutCopyManager = value; }
        }

        /// <summary>
        /// Flaga informuje czy wydruk był już zapisywany jako kopia elektroniczna the print has already been saved as an electronic copy
        /// </summary>
        bool m_ZapisanoKopieEl;
        /// <summary>
        /// Flaga informuje czy wydruk był już zapisywany jako kopia elektroniczna the print has already been saved as an electronic copy
        /// </summary>
        public bool ZapisanoKopieEl {
            get { return m_ZapisanoKopieEl; }
        }

        public bool NadwydrukKopiaEl {
            get {
                // False when there is no parent printout.
                return m_Nadwydruk != null && m_Nadwydruk.KopiaEl;
            }
        }

        bool SendsByEmail;
        public bool OdswiezDanePoWykonaniu {
            get { return SendsByEmail; }
            set { SendsByEmail = value; }
        }

        bool IsSavedToDb;
        public bool NowyTrybObslugiMaila {
            get { return IsSavedToDb; }
            set { IsSavedToDb = value; }
        }

        bool IsEmailAttachment;
        public bool NieWysylajEMaili {
            get { return IsEmailAttachment; }
            set { IsEmailAttachment = value; }
        }
    }
}
