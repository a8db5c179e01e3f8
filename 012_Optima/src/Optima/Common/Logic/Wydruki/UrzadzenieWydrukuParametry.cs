/*
 * Groups the per-channel parameter objects of a printout into one serializable container:
 * ParametryPodgladu, ParametryDrukarki (wrapping System.Drawing.Printing.PrinterSettings),
 * ParametryPlikuEksp, ParametryWykonania, ParametryEMaila, an SMS part, ParametryZapisuDoBazy,
 * ParametryZapisuKopiiDoBazy and ParametryUdostepnianiaDoEPracownika. Each single-argument
 * constructor stores the given part as is and fills the other fields it assigns with new default
 * parts; a field it does not assign keeps the C# default of null. Clone starts from the
 * parameterless constructor and swaps in the Clone of every non-null part, so the copy gets new
 * part objects. HasPdfWithPasswordFormat inspects the Format of the three parts that carry one.
 * UstawieniaOperatora is a separate serializable record of four operator values.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace Optima.Common.Logic.Wydruki
{
    [Serializable]
    public class UrzadzenieWydrukuParametry : ICloneable
    {
        /// <summary>
        /// These nine fields each hold one part. All are reference types and all have setters
        /// except the SMS part, so any of them can be null when a caller assigns null or when a
        /// constructor leaves it unassigned; code reading the parts must allow for that, as Clone
        /// and HasPdfWithPasswordFormat do.
        /// </summary>
        private UrzadzenieWydrukuParametryPodgladu m_ParametryPodgladu;
        private UrzadzenieWydrukuParametryDrukarki m_ParametryDrukarki;
        private UrzadzenieWydrukuParametryPlikuEksp m_ParametryPlikuEksp;
        private UrzadzenieWydrukuParametryWykonania m_ParametryWykonania;
        private UrzadzenieWydrukuParametryEMaila m_ParametryEMaila;
        /// <summary>
        /// This part has no public property; inside this class only the constructors and Clone
        /// touch it, and Clone reads and writes the field directly.
        /// </summary>
        private UrzadzenieWydrukuParametrySms m_ParametrySms;
        private UrzadzenieWydrukuParametryZapisuDoBazy m_ParametryZapisuDoBazy;
        private UrzadzenieWydrukuParametryZapisuKopiiDoBazy m_ParametryZapisuKopiiDoBazy;
        private UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika m_ParametryUdostepnianiaDoEPracownika;

        /// <summary>
        /// Assigns all nine fields, so an object built here starts with every part non-null. Clone
        /// builds its result through this constructor and relies on that: any part it does not
        /// overwrite stays a fresh default rather than null.
        /// </summary>
        public UrzadzenieWydrukuParametry()
        {
            m_ParametryPodgladu = new UrzadzenieWydrukuParametryPodgladu();
            m_ParametryDrukarki = new UrzadzenieWydrukuParametryDrukarki();
            m_ParametryPlikuEksp = new UrzadzenieWydrukuParametryPlikuEksp();
            m_ParametryWykonania = new UrzadzenieWydrukuParametryWykonania();
            m_ParametryEMaila = new UrzadzenieWydrukuParametryEMaila();
            m_ParametrySms = new UrzadzenieWydrukuParametrySms();
            m_ParametryZapisuDoBazy = new UrzadzenieWydrukuParametryZapisuDoBazy();
            m_ParametryZapisuKopiiDoBazy = new UrzadzenieWydrukuParametryZapisuKopiiDoBazy();
            m_ParametryUdostepnianiaDoEPracownika = new UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika();
        }
        //ParametryWydrukuPodgladu
        public UrzadzenieWydrukuParametry(UrzadzenieWydrukuParametryPodgladu parametryPodgladu)
        {
            // The argument is stored by reference, not copied, so the caller and this container
            // share the same part object and later changes through either are seen by both. A null
            // argument leaves this part null.
            m_ParametryPodgladu = parametryPodgladu;
            m_ParametryDrukarki = new UrzadzenieWydrukuParametryDrukarki();
            m_ParametryPlikuEksp = new UrzadzenieWydrukuParametryPlikuEksp();
            m_ParametryWykonania = new UrzadzenieWydrukuParametryWykonania();
            m_ParametryEMaila = new UrzadzenieWydrukuParametryEMaila();
            m_ParametrySms = new UrzadzenieWydrukuParametrySms();
            m_ParametryZapisuDoBazy = new UrzadzenieWydrukuParametryZapisuDoBazy();
            m_ParametryZapisuKopiiDoBazy = new UrzadzenieWydrukuParametryZapisuKopiiDoBazy();
            m_ParametryUdostepnianiaDoEPracownika = new UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika();
        }
        //ParametryWydrukuDrukarki
        public UrzadzenieWydrukuParametry(UrzadzenieWydrukuParametryDrukarki parametryDrukarki)
        {
            // The given printer part is kept as passed. The default ParametryPodgladu and the
            // other new parts created after it are independent objects, so the order of these
            // assignments does not affect the result.
            m_ParametryDrukarki = parametryDrukarki;
            m_ParametryPodgladu = new UrzadzenieWydrukuParametryPodgladu();
            m_ParametryPlikuEksp = new UrzadzenieWydrukuParametryPlikuEksp();
            m_ParametryWykonania = new UrzadzenieWydrukuParametryWykonania();
            m_ParametryEMaila = new UrzadzenieWydrukuParametryEMaila();
            m_ParametryZapisuDoBazy = new UrzadzenieWydrukuParametryZapisuDoBazy();
            m_ParametryZapisuKopiiDoBazy = new UrzadzenieWydrukuParametryZapisuKopiiDoBazy();
            m_ParametryUdostepnianiaDoEPracownika = new UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika();
        }
        //ParametryWydrukuPlikuEksp
        public UrzadzenieWydrukuParametry(UrzadzenieWydrukuParametryPlikuEksp parametryPlikuEksp)
        {
            // Stores the caller's export-file part by reference; its Format is one of the three
            // values HasPdfWithPasswordFormat later checks.
            m_ParametryPlikuEksp = parametryPlikuEksp;
            m_ParametryPodgladu = new UrzadzenieWydrukuParametryPodgladu();
            m_ParametryDrukarki = new UrzadzenieWydrukuParametryDrukarki();
            m_ParametryWykonania = new UrzadzenieWydrukuParametryWykonania();
            m_ParametryEMaila = new UrzadzenieWydrukuParametryEMaila();
            m_ParametryZapisuDoBazy = new UrzadzenieWydrukuParametryZapisuDoBazy();
            m_ParametryZapisuKopiiDoBazy = new UrzadzenieWydrukuParametryZapisuKopiiDoBazy();
            m_ParametryUdostepnianiaDoEPracownika = new UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika();

        }
        //ParametryWydrukuWykonania
        public UrzadzenieWydrukuParametry(UrzadzenieWydrukuParametryWykonania parametryWykonania)
        {
            // The execution part is stored as given; the remaining assignments only create new
            // default parts with no link to the caller's object.
            m_ParametryWykonania = parametryWykonania;
            m_ParametryPodgladu = new UrzadzenieWydrukuParametryPodgladu();
            m_ParametryDrukarki = new UrzadzenieWydrukuParametryDrukarki();
            m_ParametryPlikuEksp = new UrzadzenieWydrukuParametryPlikuEksp();
            m_ParametryEMaila = new UrzadzenieWydrukuParametryEMaila();
            m_ParametryZapisuDoBazy = new UrzadzenieWydrukuParametryZapisuDoBazy();
            m_ParametryZapisuKopiiDoBazy = new UrzadzenieWydrukuParametryZapisuKopiiDoBazy();
            m_ParametryUdostepnianiaDoEPracownika = new UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika();
        }
        //ParametryWydrukuEMaila
        public UrzadzenieWydrukuParametry(UrzadzenieWydrukuParametryEMaila parametryEMaila)
        {
            // The caller's e-mail part, including its Zalaczniki list, is shared, not copied;
            // adding an attachment through either reference changes both views.
            m_ParametryEMaila = parametryEMaila;
            m_ParametryPodgladu = new UrzadzenieWydrukuParametryPodgladu();
            m_ParametryDrukarki = new UrzadzenieWydrukuParametryDrukarki();
            m_ParametryPlikuEksp = new UrzadzenieWydrukuParametryPlikuEksp();
            m_ParametryZapisuDoBazy = new UrzadzenieWydrukuParametryZapisuDoBazy();
            m_ParametryZapisuKopiiDoBazy = new UrzadzenieWydrukuParametryZapisuKopiiDoBazy();
            m_ParametryUdostepnianiaDoEPracownika = new UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika();
        }
        //ParametryWydrukuZapisuDoBazy
        public UrzadzenieWydrukuParametry(UrzadzenieWydrukuParametryZapisuDoBazy parametryZapisuDoBazy)
        {
            // Stores the caller's part with its Pliki list by reference, so file names added later
            // by the caller appear here too.
            m_ParametryZapisuDoBazy = parametryZapisuDoBazy;
            m_ParametryPodgladu = new UrzadzenieWydrukuParametryPodgladu();
            m_ParametryDrukarki = new UrzadzenieWydrukuParametryDrukarki();
            m_ParametryPlikuEksp = new UrzadzenieWydrukuParametryPlikuEksp();
            m_ParametryEMaila = new UrzadzenieWydrukuParametryEMaila();
            m_ParametryZapisuKopiiDoBazy = new UrzadzenieWydrukuParametryZapisuKopiiDoBazy();
            m_ParametryUdostepnianiaDoEPracownika = new UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika();
        }
        //ParametryWydrukuZapisuKopiiDoBazy
        public UrzadzenieWydrukuParametry(UrzadzenieWydrukuParametryZapisuKopiiDoBazy parametryZapisuKopiiDoBazy)
        {
            // The copy-to-database part is kept as passed; its Format is read by
            // HasPdfWithPasswordFormat.
            m_ParametryZapisuKopiiDoBazy = parametryZapisuKopiiDoBazy;
            m_ParametryPodgladu = new UrzadzenieWydrukuParametryPodgladu();
            m_ParametryDrukarki = new UrzadzenieWydrukuParametryDrukarki();
            m_ParametryPlikuEksp = new UrzadzenieWydrukuParametryPlikuEksp();
            m_ParametryWykonania = new UrzadzenieWydrukuParametryWykonania();
            m_ParametryEMaila = new UrzadzenieWydrukuParametryEMaila();
            m_ParametryZapisuDoBazy = new UrzadzenieWydrukuParametryZapisuDoBazy();
            m_ParametryUdostepnianiaDoEPracownika = new UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika();
        }

        /// <summary>
        /// Because every single-argument constructor takes a different reference type, a call with
        /// a bare null argument matches all of them and does not compile; the caller must cast null
        /// to one part type to choose an overload.
        /// </summary>
        public UrzadzenieWydrukuParametry(UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika parametryUdostepnianiaDoEPracownika)
        {
            // The sharing part is stored as given; its Format is the third value checked by
            // HasPdfWithPasswordFormat.
            m_ParametryUdostepnianiaDoEPracownika = parametryUdostepnianiaDoEPracownika;
            m_ParametryPodgladu = new UrzadzenieWydrukuParametryPodgladu();
            m_ParametryDrukarki = new UrzadzenieWydrukuParametryDrukarki();
            m_ParametryPlikuEksp = new UrzadzenieWydrukuParametryPlikuEksp();
            m_ParametryWykonania = new UrzadzenieWydrukuParametryWykonania();
            m_ParametryEMaila = new UrzadzenieWydrukuParametryEMaila();
            m_ParametryZapisuDoBazy = new UrzadzenieWydrukuParametryZapisuDoBazy();
        }

        /// <summary>
        /// All part properties are plain pass-throughs to their fields: the getter returns the
        /// stored object, not a copy, and the setter accepts null without checking.
        /// </summary>
        public UrzadzenieWydrukuParametryPodgladu ParametryPodgladu
        {
            get { return this.m_ParametryPodgladu; }
            set { this.m_ParametryPodgladu = value; }
        }
        /// <summary>
        /// Replacing ParametryDrukarki here swaps the whole printer part; changing
        /// ParametryDrukarki.PrinterSettings instead edits the object this container already holds.
        /// </summary>
        public UrzadzenieWydrukuParametryDrukarki ParametryDrukarki
        {
            get { return this.m_ParametryDrukarki; }
            set { this.m_ParametryDrukarki = value; }
        }
        public UrzadzenieWydrukuParametryPlikuEksp ParametryPlikuEksp
        {
            get { return this.m_ParametryPlikuEksp; }
            set { this.m_ParametryPlikuEksp = value; }
        }
        public UrzadzenieWydrukuParametryWykonania ParametryWykonania
        {
            get { return m_ParametryWykonania; }
            set { m_ParametryWykonania = value; }
        }
        public UrzadzenieWydrukuParametryEMaila ParametryEMaila
        {
            get { return m_ParametryEMaila; }
            set { m_ParametryEMaila = value; }
        }
        public UrzadzenieWydrukuParametryZapisuDoBazy ParametryZapisuDoBazy
        {
            get { return m_ParametryZapisuDoBazy; }
            set { m_ParametryZapisuDoBazy = value; }
        }
        public UrzadzenieWydrukuParametryZapisuKopiiDoBazy ParametryZapisuKopiiDoBazy
        {
            get { return m_ParametryZapisuKopiiDoBazy; }
            set { m_ParametryZapisuKopiiDoBazy = value; }
        }
        public UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika ParametryUdostepnianiaDoEPracownika
        {
            get { return m_ParametryUdostepnianiaDoEPracownika; }
            set { m_ParametryUdostepnianiaDoEPracownika = value; }
        }

        public object Clone()
        {
            // Because the result comes from the parameterless constructor, a null part on the
            // source becomes a fresh default on the copy instead of staying null. For example, a
            // source whose ParametryEMaila is null yields a copy with an empty e-mail part whose
            // Zalaczniki list is empty.
            UrzadzenieWydrukuParametry ret = new UrzadzenieWydrukuParametry();
            if (this.ParametryPodgladu != null)
            {
                // Each cast depends on the part's Clone returning an object of its own type; every
                // Clone in this file creates and returns a new instance of its own class.
                ret.ParametryPodgladu = (UrzadzenieWydrukuParametryPodgladu)this.ParametryPodgladu.Clone();
            }
            if (this.ParametryDrukarki != null)
            {
                // The printer part's Clone creates its default through its own parameterless
                // constructor, so cloning this container reads the shared print cache once more.
                ret.ParametryDrukarki = (UrzadzenieWydrukuParametryDrukarki)this.ParametryDrukarki.Clone();
            }
            if (this.ParametryPlikuEksp != null)
            {
                ret.ParametryPlikuEksp = (UrzadzenieWydrukuParametryPlikuEksp)this.ParametryPlikuEksp.Clone();
            }
            // ParametryWykonania is not copied here; it holds no state, so the fresh default made
            // by the parameterless constructor is already a full copy.
            if (this.m_ParametrySms != null)
            {
                // The field is used directly because the SMS part has no property; a null source
                // field leaves the copy's default SMS part with a null TelefonSms.
                ret.m_ParametrySms = (UrzadzenieWydrukuParametrySms)this.m_ParametrySms.Clone();
            }
            if (this.ParametryEMaila != null)
            {
                ret.ParametryEMaila = (UrzadzenieWydrukuParametryEMaila)this.ParametryEMaila.Clone();
            }
            if (this.ParametryZapisuDoBazy != null)
            {
                ret.ParametryZapisuDoBazy = (UrzadzenieWydrukuParametryZapisuDoBazy)this.ParametryZapisuDoBazy.Clone();
            }
            if (this.ParametryZapisuKopiiDoBazy != null)
            {
                ret.ParametryZapisuKopiiDoBazy = (UrzadzenieWydrukuParametryZapisuKopiiDoBazy)this.ParametryZapisuKopiiDoBazy.Clone();
            }
            if (this.ParametryUdostepnianiaDoEPracownika != null)
            {
                ret.ParametryUdostepnianiaDoEPracownika = (UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika)this.ParametryUdostepnianiaDoEPracownika.Clone();
            }
            // The returned copy holds no part object of the source, but strings inside the parts
            // are shared, which is harmless because strings are immutable.
            return ret;
        }

        /// <summary>
        /// Each null-conditional access turns a missing part into a null Format, and comparing null
        /// with an enum value is false, so a missing part counts as no password PDF. Example:
        /// ParametryPlikuEksp null and ParametryZapisuKopiiDoBazy.Format ==
        /// PortableDocFormatWithPassword gives false || true, which is true. The || chain stops at
        /// the first match.
        /// </summary>
        public bool HasPdfWithPasswordFormat()
        {
            return (this.ParametryPlikuEksp?.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword) ||
                   (this.ParametryZapisuKopiiDoBazy?.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword) ||
                   (this.ParametryUdostepnianiaDoEPracownika?.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword);
        }
    }

    //
    // PodglÄıd wydruku
    //
    public class UrzadzenieWydrukuParametryPodgladu : ICloneable
    {
        //Podglad wydruku z wszystkimi kopiami wydruku
        private bool m_ZKopiami;

        public UrzadzenieWydrukuParametryPodgladu()
        {
            // A preview part built without an argument has ZKopiami false; the bool constructor
            // sets it directly.
            m_ZKopiami = false;
        }
        public UrzadzenieWydrukuParametryPodgladu(bool _zKopiami)
        {
            m_ZKopiami = _zKopiami;
        }
        public bool ZKopiami
        {
            get { return m_ZKopiami; }
            set { m_ZKopiami = value; }
        }
        public object Clone()
        {
            // Only the one bool is copied, so the clone is fully independent of the source.
            UrzadzenieWydrukuParametryPodgladu ret = new UrzadzenieWydrukuParametryPodgladu();
            ret.ZKopiami = this.ZKopiami;
            return ret;
        }


    }
    //
    // Parametry drukarki
    //
    public class UrzadzenieWydrukuParametryDrukarki : ICloneable
    {
        //Ustawienia wydruku na drukarkÄ™
        private PrinterSettings m_PrinterSettings;

        /// <summary>
        /// The settings come from OptimaContext.Instance.PrintoutsCache.printerSettings, so
        /// creating this part, directly or through any Clone in this file, needs that context to be
        /// available.
        /// </summary>
        public UrzadzenieWydrukuParametryDrukarki()
        {
            //Inicjalizacja ustawieĹ„ drukarki 
            m_PrinterSettings = OptimaContext.Instance.PrintoutsCache.printerSettings;
        }
        /// <summary>
        /// The cache hands out a copy of its settings, so setting PrinterName here changes only
        /// this instance's settings.
        /// </summary>
        public UrzadzenieWydrukuParametryDrukarki(string printerName)
        {
            //Inicjalizacja ustawieĹ„ drukarki 
            m_PrinterSettings = OptimaContext.Instance.PrintoutsCache.printerSettings;
            // The name is assigned after the settings are taken from the cache, so it overrides
            // whatever printer those settings named.
            m_PrinterSettings.PrinterName = printerName;
        }
        public UrzadzenieWydrukuParametryDrukarki(PrinterSettings printerSettings)
        {
            // Stores the given settings object by reference without copying; null is accepted and
            // Clone handles it.
            m_PrinterSettings = printerSettings;
        }

        public PrinterSettings PrinterSettings
        {
            get { return m_PrinterSettings; }
            set { m_PrinterSettings = value; }
        }
        public bool PDF
        {
            // Always false and has no setter, so no printer part reports PDF output.
            get { return false; }
        }
        public object Clone()
        {
            // The new part first gets the cache settings from the parameterless constructor; these
            // are replaced by a PrinterSettings.Clone of this part's settings when present. If
            // this part's settings are null, the copy ends up with the cache settings rather than
            // null.
            UrzadzenieWydrukuParametryDrukarki ret = new UrzadzenieWydrukuParametryDrukarki();
            if (this.PrinterSettings != null)
            {
                ret.PrinterSettings = (PrinterSettings)this.PrinterSettings.Clone();
            }
            return ret;
        }

    }
    //
    // Parametry pliku eksportu
    //
    public class UrzadzenieWydrukuParametryPlikuEksp : ICloneable
    {
        //Format eksportu
        private UrzadzenieWydrukuFormatEksportu m_Format;
        //Ustawianie formatu wydruku dokumentu - True / False
        private bool m_iBard24;
        //Ustawianie formatu wydruku dokumentu - True / False
        private bool m_BIPoint;
        //Typ katalogu dostÄ™pu do pliku
        private UrzadzenieWydrukuTypKataloguEksp m_TypKatalogu;
        //Specyficzny katalog dostÄ™pu do pliku
        private string m_Katalog;
        //IBARD24 katalog do wysĹ‚ania dokumentu
        private string m_KatalogIBARD24;
        //Nazwa pliku predefiniowana
        private string m_NazwaPliku;
        //Dok. PeĹ‚na Ĺ›cieĹĽka do pliku
        private string m_Plik;
        //IBARD24 PeĹ‚na Ĺ›cieĹĽka do pliku
        private string m_PlikIBard24;

        /// <summary>
        /// Leaves every field at its default: Format at the enum's zero value, iBard24 and BIPoint
        /// false, TypKatalogu at its zero value and all path strings null.
        /// </summary>
        public UrzadzenieWydrukuParametryPlikuEksp()
        {
        }

        /// <summary>
        /// HasPdfWithPasswordFormat compares this value with PortableDocFormatWithPassword.
        /// </summary>
        public UrzadzenieWydrukuFormatEksportu Format
        {
            get { return m_Format; }
            set { m_Format = value; }
        }
        /// <summary>
        /// Ustawianie formatu wydruku dokumentu  - True / False
        /// </summary>
        public bool iBard24
        {
            get { return m_iBard24; }
            set { m_iBard24 = value; }
        }
        /// <summary>
        /// Ustawianie formatu wydruku dokumentu  - True / False
        /// </summary>
        public bool BIPoint
        {
            get { return m_BIPoint; }
            set { m_BIPoint = value; }
        }
        public UrzadzenieWydrukuTypKataloguEksp TypKatalogu
        {
            get { return m_TypKatalogu; }
            set { m_TypKatalogu = value; }
        }
        public string Katalog
        {
            get { return m_Katalog; }
            set { m_Katalog = value; }
        }
        public string KatalogIBARD24
        {
            get { return m_KatalogIBARD24; }
            set { m_KatalogIBARD24 = value; }
        }
        public string NazwaPliku
        {
            get { return m_NazwaPliku; }
            set { m_NazwaPliku = value; }
        }
        public string Plik
        {
            get { return m_Plik; }
            set { m_Plik = value; }
        }
        public string PlikIBard24
        {
            get { return m_PlikIBard24; }
            set { m_PlikIBard24 = value; }
        }
        /// <summary>
        /// Copies every field one by one; the strings are shared with the source, which is safe
        /// because they cannot be changed in place. A field added to this class must also be copied
        /// here or clones will drop it.
        /// </summary>
        public object Clone()
        {
            UrzadzenieWydrukuParametryPlikuEksp ret = new UrzadzenieWydrukuParametryPlikuEksp();
            ret.Format = this.Format;
            // BIPoint and iBard24 read this instance's properties even without the this prefix.
            ret.BIPoint = BIPoint;
            ret.iBard24 = iBard24;
            ret.TypKatalogu = this.TypKatalogu;
            ret.Katalog = this.Katalog;
            ret.KatalogIBARD24 = this.KatalogIBARD24;
            ret.NazwaPliku = this.NazwaPliku;
            ret.Plik = this.Plik;
            ret.PlikIBard24 = this.PlikIBard24;
            return ret;
        }

    }
    //
    //  Parametru wykonania
    //
    public class UrzadzenieWydrukuParametryWykonania : ICloneable
    {

        public UrzadzenieWydrukuParametryWykonania()
        {
        }

        #region ICloneable Members

        public object Clone()
        {
            // Returns a new instance, never this one, so callers get a separate object as with the
            // other parts.
            return new UrzadzenieWydrukuParametryWykonania();
        }

        #endregion
    }
    //
    //  Parametry wysyĹ‚ki SMS-a
    //
    public class UrzadzenieWydrukuParametrySms : ICloneable
    {
        //Telefon na ktĂłry wysyĹ‚amy sms-a
        private string m_TelefonSms;
        /// <summary>
        /// The number is stored as any string, null included; nothing here validates its format.
        /// </summary>
        public string TelefonSms
        {
            get { return m_TelefonSms; }
            set { m_TelefonSms = value; }
        }

        public object Clone()
        {
            // Copies the single string, so the clone needs nothing else from the source.
            UrzadzenieWydrukuParametrySms ret = new UrzadzenieWydrukuParametrySms();
            ret.TelefonSms = this.TelefonSms;
            return ret;
        }

        /// <summary>
        /// TelefonSms starts null until a caller assigns it.
        /// </summary>
        public UrzadzenieWydrukuParametrySms()
        {
        }

    }
    //
    //  Parametry wysyĹ‚ki E-maila
    //
    public class UrzadzenieWydrukuParametryEMaila : ICloneable
    {
        //Adres email nadawcy
        private string m_AdresOD;
        //Adres email odbiorcy
        private string m_AdresDO;
        //Adres email odbiorcy kopii wiadomoĹ›ci
        private string m_AdresDW;
        //Temat wysyĹ‚anej wiadomoĹ›ci
        private string m_Temat;
        //TresÄ‡ wysyĹ‚anej wiadomoĹ›ci
        private string m_Tresc;
        //ZaĹ‚Ä…czniki wiadomoĹ›ci
        private IList<ZalacznikEMailWydruku> m_Zalaczniki;

        /// <summary>
        /// Starts with an empty attachment list so that callers can add attachments without a null
        /// check; it becomes null only if a caller assigns null to Zalaczniki.
        /// </summary>
        public UrzadzenieWydrukuParametryEMaila()
        {
            m_Zalaczniki = new List<ZalacznikEMailWydruku>();
        }

        public string AdresOD
        {
            get { return m_AdresOD; }
            set { m_AdresOD = value; }
        }
        public string AdresDO
        {
            get { return m_AdresDO; }
            set { m_AdresDO = value; }
        }
        public string AdresDW
        {
            get { return m_AdresDW; }
            set { m_AdresDW = value; }
        }
        public string Temat
        {
            get { return m_Temat; }
            set { m_Temat = value; }
        }
        public string Tresc
        {
            get { return m_Tresc; }
            set { m_Tresc = value; }
        }
        public IList<ZalacznikEMailWydruku> Zalaczniki
        {
            get { return m_Zalaczniki; }
            // The setter keeps the caller's list object, so the caller and this part share it
            // afterwards.
            set { m_Zalaczniki = value; }
        }
        public object Clone()
        {
            // The five strings are copied by reference, which gives an independent copy because
            // strings are immutable.
            UrzadzenieWydrukuParametryEMaila ret = new UrzadzenieWydrukuParametryEMaila();
            ret.AdresDO = this.AdresDO;
            ret.AdresOD = this.AdresOD;
            ret.AdresDW = this.AdresDW;
            ret.Temat = this.Temat;
            ret.Tresc = this.Tresc;
            // When the source list is null, the clone keeps the empty list from its own
            // constructor instead of null.
            if (this.Zalaczniki != null)
            {
                // The new list is sized to the source count, and each attachment is replaced by
                // its own Clone in the same order; a source with three attachments yields a new
                // list of three cloned attachments.
                IList<ZalacznikEMailWydruku> ret2 = new List<ZalacznikEMailWydruku>(this.Zalaczniki.Count);
                foreach (ZalacznikEMailWydruku it in this.Zalaczniki)
                {
                    ret2.Add((ZalacznikEMailWydruku)it.Clone());
                }
                ret.Zalaczniki = ret2;
            }
            return ret;
        }

    }
    //
    //  Parametry zapisu do bazy
    //
    public class UrzadzenieWydrukuParametryZapisuDoBazy : ICloneable
    {
        //Pliki ktĂłre majÄ… byÄ‡ doÄ‡dÄ…czone do bazy w trakcie wykonania operacji
        private IList<string> m_Pliki;
        /// <summary>
        /// Starts with an empty file list so that names can be added without a null check.
        /// </summary>
        public UrzadzenieWydrukuParametryZapisuDoBazy()
        {
            m_Pliki = new List<string>();
        }

        /// <summary>
        /// The setter stores the given list by reference, with no copy and no null check.
        /// </summary>
        public IList<string> Pliki
        {
            get { return m_Pliki; }
            set { m_Pliki = value; }
        }

        public object Clone()
        {
            // Only the list needs work here: the part has no other fields to copy.
            UrzadzenieWydrukuParametryZapisuDoBazy ret = new UrzadzenieWydrukuParametryZapisuDoBazy();
            if (this.Pliki != null)
            {
                // String.Clone returns the same string instance, so this loop copies the list but
                // shares the immutable entries. A null entry would make it.Clone() throw
                // NullReferenceException, so Clone requires every entry to be non-null.
                IList<string> ret2 = new List<string>(this.Pliki.Count);
                foreach (string it in this.Pliki)
                {
                    ret2.Add((string)it.Clone());
                }
                ret.Pliki = ret2;
            }
            return ret;
        }

    }
    //
    //  Parametry zapisu kopii do bazy
    //
    public class UrzadzenieWydrukuParametryZapisuKopiiDoBazy : ICloneable
    {
        /// <summary>
        /// Format is the value HasPdfWithPasswordFormat checks for this part.
        /// </summary>
        private UrzadzenieWydrukuFormatEksportu m_Format;
        private string m_Plik;
        private IList<string> m_Pliki;

        public UrzadzenieWydrukuParametryZapisuKopiiDoBazy()
        {
            // Only Pliki gets an initial value; Format starts at the enum's zero value and Plik at
            // null.
            m_Pliki = new List<string>();
        }

        public UrzadzenieWydrukuFormatEksportu Format
        {
            set { m_Format = value; }
            get { return m_Format; }
        }

        public string Plik
        {
            set { m_Plik = value; }
            get { return m_Plik; }
        }
        public IList<string> Pliki
        {
            get { return m_Pliki; }
            set { m_Pliki = value; }
        }

        #region ICloneable Members

        public object Clone()
        {
            // Format and Plik are copied directly; an enum is a value and a string is immutable,
            // so neither stays linked to the source.
            UrzadzenieWydrukuParametryZapisuKopiiDoBazy ret = new UrzadzenieWydrukuParametryZapisuKopiiDoBazy();
            ret.Format = this.Format;
            ret.Plik = this.Plik;
            if (this.Pliki != null)
            {
                // Copies the file list in order, sharing the string entries; a null source list
                // leaves the copy's own empty list, and a null entry throws as in the other parts.
                IList<string> ret2 = new List<string>(this.Pliki.Count);
                foreach (string it in this.Pliki)
                {
                    ret2.Add((string)it.Clone());
                }
                ret.Pliki = ret2;
            }
            return ret;
        }
        #endregion
    }
    //
    //  Parametry udostÄ™pniania do ePracownika
    //
    public class UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika : ICloneable
    {
        /// <summary>
        /// This part has the same shape as the copy-to-database part, and its Format is the third
        /// value HasPdfWithPasswordFormat reads.
        /// </summary>
        private UrzadzenieWydrukuFormatEksportu m_Format;
        private string m_Plik;
        private IList<string> m_Pliki;

        public UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika()
        {
            // A new part has an empty Pliki list, Plik null and Format at the enum's zero value.
            m_Pliki = new List<string>();
        }

        public UrzadzenieWydrukuFormatEksportu Format
        {
            set { m_Format = value; }
            get { return m_Format; }
        }

        public string Plik
        {
            set { m_Plik = value; }
            get { return m_Plik; }
        }
        public IList<string> Pliki
        {
            get { return m_Pliki; }
            set { m_Pliki = value; }
        }

        #region ICloneable Members

        public object Clone()
        {
            // Copies Format and Plik by value and immutable reference respectively, then builds a
            // new file list below.
            UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika ret = new UrzadzenieWydrukuParametryUdostepnianiaDoEPracownika();
            ret.Format = this.Format;
            ret.Plik = this.Plik;
            if (this.Pliki != null)
            {
                // The list is copied entry by entry in order; a null source list keeps the clone's
                // empty list, and every entry must be non-null or it.Clone() throws.
                IList<string> ret2 = new List<string>(this.Pliki.Count);
                foreach (string it in this.Pliki)
                {
                    ret2.Add((string)it.Clone());
                }
                ret.Pliki = ret2;
            }
            return ret;
        }
        #endregion
    }

    #region UstawieniaOperatora

    /// <summary>
    /// Okreśa parametry wykonania dla uproszczonego i zaawansowanego
    /// </summary>
    [Serializable]
    public class UstawieniaOperatora
    {
        /// <summary>
        /// The four fields are set only through the properties, and the only constructor assigns
        /// all of them.
        /// </summary>
        private int m_OpeID;
        private string m_OpeKod;
        /// <summary>
        /// Informacja czy operator ma dostëp do urz¹dzenia
        /// </summary>
        private bool m_Dostepny;
        /// <summary>
        /// Informacja czy operator ma ustawiony domyœlny wybór urz¹dzenia w "Uproszczonym"
        /// </summary> 
        private bool m_Domyslny;

        /// <summary>
        /// Identyfiaktor operatora
        /// </summary>
        public int OpeID
        {
            get => m_OpeID;
            set => m_OpeID = value;
        }
        /// <summary>
        /// Kod operatora
        /// </summary>
        public string OpeKod
        {
            get => m_OpeKod;
            set => m_OpeKod = value;
        }
        /// <summary>
        /// Informacja czy operator ma dostëp do urz¹dzenia
        /// </summary>
        public bool Dostepny
        {
            get => m_Dostepny;
            set => m_Dostepny = value;
        }
        /// <summary>
        /// Informacja czy operator ma ustawiony domyœlny wybór urz¹dzenia w "Uproszczonym"
        /// </summary> 
        public bool Domyslny
        {
            get => m_Domyslny;
            set => m_Domyslny = value;
        }

        /// <summary>
        /// The only constructor takes all four values, so the class has no parameterless
        /// constructor. The values go through the property setters, which store them unchecked: any
        /// ID and a null code are accepted.
        /// </summary>
        public UstawieniaOperatora(int _opeID, string _opeKod, bool _dostepny, bool _domyslny)
        {
            OpeID = _opeID;
            OpeKod = _opeKod;
            Dostepny = _dostepny;
            Domyslny = _domyslny;
        }
    }

    #endregion UstawieniaOperatora
}
