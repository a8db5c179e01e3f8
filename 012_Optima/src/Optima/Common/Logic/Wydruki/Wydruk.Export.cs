/*
 * Prepares where and in what format a print's output file is written for each kind of output
 * (export to file, email attachment, saving to the database, electronic copy), and routes each
 * exported file to the right collection afterwards. The setup methods fill a parameters object
 * passed in by the caller. Each builds a name with UrzadzenieWydruku.ObliczNazwePlikuEksportu from
 * this print and its dynamic variables, adds the attach prefix when no name pattern is configured,
 * passes GenRap names through ZamienPolskieKrzaki, and then gets the full path from
 * UrzadzenieWydruku.ObliczPlikEksportu. In a cascade, each subprint holds its parent in
 * m_Nadwydruk and shares the parent's file lists, attachments and PDF merging.
 * PoWyeksportowaniuPliku is meant to run once a file exists, after the setup has given it its
 * path.
 */
namespace Optima.Common.Logic.Wydruki {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using System.IO;
    using System.Xml.Serialization;

    using Optima.Common.Helpers;
    using Optima.Common.Logic.DynamicParametersLanguage;
    using Optima.Common.Logic.Services;

    public partial class Wydruk : INotifyPropertyChanged, ICloneable<Wydruk>, ICloneable {
        /// <summary>
        /// Registers a dynamic variable in two dictionaries, the shared ZmienneDynamiczne and the
        /// per-print ZmienneDynamiczneWydruku, both keyed by the upper-cased name, so "data" and
        /// "Data" reach the same entry. An entry that already exists is reused and only its value
        /// is overwritten, so typ and zakres take effect only when the entry is created.
        /// </summary>
        public void UstawZmiennaDynamiczna([Localizable(false)]string nazwa, object wartosc,
            DynamicVariableValueType typ, DynamicVariableValueRange zakres) {

            // Without the shared dictionary the call does nothing, and neither dictionary changes.
            if (ZmienneDynamiczne == null)
                return;

            // The per-print dictionary is created lazily, on the first variable set through this
            // method.
            if (m_ZmienneDynamiczneWydruku == null)
                m_ZmienneDynamiczneWydruku = new Dictionary<string, DynamicVariable>();

            DynamicVariable dv; // czy taka zmienna istenije
            // Jeżeli nie istnieje, to ...
            if (!ZmienneDynamiczne.TryGetValue(nazwa.ToUpper(), out dv)) {
                dv = new DynamicVariable(nazwa, wartosc, typ, zakres);

                // ... dodajemy do kolekcji
                m_ZmienneDynamiczne.Add(nazwa.ToUpper(), dv);
            }

            // ... dodajemy (lub jeżeli była wczesniej - uzupełniamy) zmienną na liste zmiennych dodatkowych
            DynamicVariable dvWydruku;
            // This lookup is independent of the first one, so a name can already exist in the
            // shared dictionary and still be created here, or the other way round.
            if (!ZmienneDynamiczneWydruku.TryGetValue(nazwa.ToUpper(), out dvWydruku)) {
                dvWydruku = new DynamicVariable(nazwa, wartosc, typ, zakres);

                // ... dodajemy do kolekcji
                m_ZmienneDynamiczneWydruku.Add(nazwa.ToUpper(), dvWydruku);
            }

            // The value is converted according to the typ argument, not the type of an existing
            // entry. Both entries are already in the dictionaries at this point, so if Convert
            // throws (for example "abc" passed as a Date gives a FormatException), they keep their
            // earlier or constructor value.
            switch (typ) {
                case DynamicVariableValueType.Date:
                    dv.DateTimeValue = Convert.ToDateTime(wartosc);
                    dvWydruku.DateTimeValue = Convert.ToDateTime(wartosc);
                    break;
                case DynamicVariableValueType.Boolean:
                    dv.BooleanValue = Convert.ToBoolean(wartosc);
                    dvWydruku.BooleanValue = Convert.ToBoolean(wartosc);
                    break;
                default:
                    dv.Value = wartosc;
                    dvWydruku.Value = wartosc;
                    break;
            }
        }

        /// <summary>
        /// Updates only a dynamic parameter that already exists: an unknown name, or no parameter
        /// dictionary, returns silently. Unlike variables, the conversion follows the parameter's
        /// own ValueType, not a caller-supplied type.
        /// </summary>
        public void UstawParametrDynamiczny([Localizable(false)]string nazwa, object wartosc) {
            // The guard reads the backing field, while the lookup goes through the
            // ParametryDynamiczne property.
            if (m_ParametryDynamiczne == null)
                return;

            if (!ParametryDynamiczne.TryGetValue(nazwa.ToUpper(), out DynamicParameter dp))
                return;

            switch (dp.ValueType) {
                case DynamicParameterValueType.Boolean:
                    dp.BooleanValue = Convert.ToBoolean(wartosc);
                    break;
                // Date, Time and DateTime all go through Convert.ToDateTime, so a time-only
                // parameter still stores a full DateTime value.
                case DynamicParameterValueType.Date:
                case DynamicParameterValueType.Time:
                case DynamicParameterValueType.DateTime:
                    dp.DateTimeValue = Convert.ToDateTime(wartosc);
                    break;
                default:
                    dp.Value = wartosc;
                    break;
            }
        }

        /// <summary>
        /// Sets the variable first and then a parameter of the same name. An exception while
        /// setting the variable propagates and the parameter is left untouched. Any exception from
        /// the parameter step is swallowed, so a value the parameter cannot convert leaves the
        /// variable set and the parameter unchanged.
        /// </summary>
        public void UstawZmiennaIParametrDynamiczny([Localizable(false)]string nazwa, object wartosc,
            DynamicVariableValueType typ, DynamicVariableValueRange zakres) {
            UstawZmiennaDynamiczna(nazwa, wartosc, typ, zakres);

            try {
                UstawParametrDynamiczny(nazwa, wartosc);
            } catch { }
        }

        /// <summary>
        /// Fills export parameters for a file that will be sent as an email attachment, always in
        /// the temporary directory. When no format is given it tries, in order: the default format
        /// if the print executor's file formats contain it, then PDF, then text, each checked
        /// against ObslugiwaneFormatyEksportu. If none fits, the format stays NoFormat and no
        /// exception is thrown.
        /// </summary>
        public void UstawUrzadzeniePlikEkspDlaEMail(UrzadzenieWydrukuParametryPlikuEksp ppexp) {
            // A format chosen by the caller is kept as it is, even if it is not in the supported
            // lists.
            if (ppexp.Format == UrzadzenieWydrukuFormatEksportu.NoFormat) {
                if (m_WykonywaczWydruku.ObslugiwaneFormatyEksportuPliku.Contains(DomyslnyFormatEksportu))
                    ppexp.Format = DomyslnyFormatEksportu;
                else if (ObslugiwaneFormatyEksportu.Contains(UrzadzenieWydrukuFormatEksportu.PortableDocFormat))
                    ppexp.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormat;
                else if (ObslugiwaneFormatyEksportu.Contains(UrzadzenieWydrukuFormatEksportu.TextFile))
                    ppexp.Format = UrzadzenieWydrukuFormatEksportu.TextFile;
                else
                    ppexp.Format = UrzadzenieWydrukuFormatEksportu.NoFormat;
            }

            // Zawsze jak wysyłamy maila; to ustawiamy katalog tymczasowy
            ppexp.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Tymczasowy;

            // A fresh device object is used only to compute the name from this print and its
            // dynamic variables, and to read its device-level name pattern.
            UrzadzenieWydruku uw = new UrzadzenieWydruku();

            string fn = uw.ObliczNazwePlikuEksportu(this, ZmienneDynamiczne, "");

            // The attach prefix is added only when neither the device-level nor the print-level
            // name pattern is set. A name built from a configured pattern is used unchanged.
            if (string.IsNullOrEmpty(uw.WzorzecNazwyPlikuWynikowegoWydrukow)
                && string.IsNullOrEmpty(WzorzecNazwyPlikuWynikowego))
                fn = AddAttachPrefixToFileName(fn);

            if (Typ == TypWydruku.GenRap)
                fn = ZamienPolskieKrzaki(fn);

            // Every dot in the name becomes an underscore, for example "Faktura 1.2024" becomes
            // "Faktura 1_2024". This happens only in this email variant, not in the other setup
            // methods.
            fn = fn.Replace(".", "_");

            // The directory argument is null because the temporary directory type decides the
            // location. The last two flags are passed as false and true.
            ppexp.Plik = UrzadzenieWydruku.ObliczPlikEksportu(UrzadzenieWydrukuTypKataloguEksp.Tymczasowy,
                null, fn, ppexp.Format, false, true);

            //jesli wysylaj.. to nie tworzymy w iBARD24
            ppexp.PlikIBard24 = null;

            logInfo($"Plik wynikowy eksportu dla eMaila wydruku: {ppexp.Plik}");
        }

        /// <summary>
        /// Resolves the output path for export to a file. Unlike the email variant, it throws
        /// ArgumentException when no format can be chosen. With an empty Plik it builds the name
        /// and the full path. With a Plik already given it only inherits the parent's directory and
        /// puts a bare file name into that directory.
        /// </summary>
        public void UstawUrzadzeniePlikEksp(UrzadzenieWydrukuParametryPlikuEksp ppexp) {
            logInfo($"Ustalanie specyfikacji pliku wynikowego eksportu wydruku do pliku; początkowo ppexp.Plik = {ppexp.Plik}");

            // Fallback order for a missing format: the default format if it is supported,
            // otherwise the first supported format, otherwise an exception. A null list is treated
            // like an empty one.
            if (ppexp.Format == UrzadzenieWydrukuFormatEksportu.NoFormat) {
                // Ustalamy format pliku wynikowego jako domyślny wystepujacy w obsługiwanych formatac
                if (ObslugiwaneFormatyEksportu != null && ObslugiwaneFormatyEksportu.Contains(DomyslnyFormatEksportu))
                    ppexp.Format = DomyslnyFormatEksportu;
                else if (ObslugiwaneFormatyEksportu != null && ObslugiwaneFormatyEksportu.Count > 0)
                    ppexp.Format = ObslugiwaneFormatyEksportu[0];
                else
                    throw new ArgumentException(Properties.Wydruki_Resources.Wydruk_nie_ustawiono_formatu_pliku_wynikowego_eksportu_wydruku, "Format");
            }

            // Jeżeli wydruk jest kaskadową, to nie ustawiamy domyślnego katalogu eksportu (np. dokument.ProfilKopiiElektronicznejID nie jest empty tylko temp)
            UrzadzenieWydrukuTypKataloguEksp tkeksp = Kaskadowy ? UrzadzenieWydrukuTypKataloguEksp.Tymczasowy : ppexp.TypKatalogu;

            // Uzupełnienie pliku eksp., nazwy i formatu
            if (string.IsNullOrEmpty(ppexp.Plik)) // jeżeli nie zadano pliku, to tylko nazwę pustą nadaj, chyba ze parametr nazwy pliku ustawiony
            {
                logInfo(string.Format("Plik wynikowy pusty"));

                // A name supplied in NazwaPliku takes priority, and a name is computed only when
                // it is empty.
                string fnameEd = ppexp.NazwaPliku;
                if (string.IsNullOrEmpty(fnameEd)) {
                    UrzadzenieWydruku uw = new UrzadzenieWydruku();
                    // The computed name follows the same prefix rule as the email variant, with
                    // the pattern read from a device object.
                    fnameEd = new UrzadzenieWydruku().ObliczNazwePlikuEksportu(this, ZmienneDynamiczne, "");

                    if (string.IsNullOrEmpty(uw.WzorzecNazwyPlikuWynikowegoWydrukow)
                        && string.IsNullOrEmpty(WzorzecNazwyPlikuWynikowego))
                        fnameEd = AddAttachPrefixToFileName(fnameEd);

                    logInfo(string.Format("Obliczono nazwę pliku jako {0}", fnameEd));
                }

                // Here GenRap names go through ZamienPolskieKrzaki whether they came from
                // NazwaPliku or were computed.
                if (Typ == TypWydruku.GenRap)
                    fnameEd = ZamienPolskieKrzaki(fnameEd);

                // poniewaz po przesunieciu formatu mozna teraz wrzucac plik gdzie chcesz to wyciagamy jeszcze katalog...

                if (tkeksp == UrzadzenieWydrukuTypKataloguEksp.Podany) {
                    // With a given directory, the parent's directory may be inherited first, and
                    // the main path is then built in ppexp.Katalog. Its last flag is true when the
                    // file is not sent to the client or iBard24 is on. With iBard24, a second path
                    // is built in KatalogIBARD24, using ppexp.TypKatalogu instead of tkeksp and a
                    // fourth flag of true.
                    logInfo(string.Format("Katalog podany; dziedziczymy ewentualnie katalog z nadwydruku"));
                    DziedziczKatalogPlikuEkspZNadwydruku(ppexp);
                    logInfo(string.Format("Katalog z nadwydruku: {0} (IBARD: {1})", ppexp.Katalog, ppexp.KatalogIBARD24));
                    // katalog wymagany jest pod Typem Urzadzenia > UrzadzenieWydruku.ObliczPlikEksportu
                    ppexp.Plik = UrzadzenieWydruku.ObliczPlikEksportu(tkeksp, ppexp.Katalog, fnameEd, ppexp.Format, false, NieWysylajPlikuWynikowegoNaKlienta || ppexp.iBard24);
                    if (ppexp.iBard24) {
                        ppexp.PlikIBard24 = UrzadzenieWydruku.ObliczPlikEksportu(ppexp.TypKatalogu, ppexp.KatalogIBARD24, fnameEd, ppexp.Format, true, NieWysylajPlikuWynikowegoNaKlienta);
                    }
                    else {
                        ppexp.PlikIBard24 = null;
                    }
                }
                else if (tkeksp == UrzadzenieWydrukuTypKataloguEksp.Tymczasowy) {
                    // The temporary directory gets a null directory argument and no iBard24 path.
                    // For any other directory type neither branch runs, and ppexp.Plik stays
                    // empty.
                    logInfo(string.Format("Katalog tymczasowy"));
                    ppexp.Plik = UrzadzenieWydruku.ObliczPlikEksportu(tkeksp, null, fnameEd, ppexp.Format, false, NieWysylajPlikuWynikowegoNaKlienta || ppexp.iBard24);
                    ppexp.PlikIBard24 = null;
                }
            }
            else {
                // A Plik already given is kept unless it is a bare file name. The parent's
                // directory is inherited first, so the combination below can use it.
                logInfo(string.Format("Plik wynikowy niepusty"));

                logInfo(string.Format("Dziedziczymy ewentualnie katalog z nadwydruku"));
                DziedziczKatalogPlikuEkspZNadwydruku(ppexp);
                logInfo(string.Format("Katalog z nadwydruku: {0} (IBARD: {1})", ppexp.Katalog, ppexp.KatalogIBARD24));

                // Because && binds tighter than ||, this reads as (Plik set and without a
                // backslash) or (Plik null and NazwaPliku set). For example, "raport.pdf" with
                // Katalog "C:\Exp" becomes "C:\Exp\raport.pdf", while "C:\Exp\raport.pdf" is left
                // alone.
                if (ppexp.Plik != null && !ppexp.Plik.Contains("\\")
                    || ppexp.Plik == null && ppexp.NazwaPliku != null) // gdy tak to: nie ma sciezki pliku podanej / modyfikujemy plik
                {
                    logInfo(string.Format("Korekta ścieżki pliku {0} (IBARD: {1})", ppexp.Plik == null ? "null" : ppexp.Plik, ppexp.NazwaPliku == null ? "null" : ppexp.NazwaPliku));
                    string plik;
                    // For each target, a bare name already in that field is used, otherwise
                    // NazwaPliku. Path.Combine throws ArgumentNullException if the directory or
                    // the chosen name is null, so both must be set when this branch runs.
                    if (ppexp.iBard24) {
                        plik = !string.IsNullOrEmpty(ppexp.PlikIBard24) && !ppexp.PlikIBard24.Contains("\\") ? ppexp.PlikIBard24 : ppexp.NazwaPliku;
                        ppexp.PlikIBard24 = Path.Combine(ppexp.KatalogIBARD24, plik);

                        plik = ppexp.Plik != null && !ppexp.Plik.Contains("\\") ? ppexp.Plik : ppexp.NazwaPliku;
                        ppexp.Plik = Path.Combine(ppexp.Katalog, plik);
                    }
                    else {
                        // Without iBard24 only the main path is corrected, and any iBard24 path is
                        // cleared.
                        plik = ppexp.Plik != null && !ppexp.Plik.Contains("\\") ? ppexp.Plik : ppexp.NazwaPliku;
                        ppexp.Plik = Path.Combine(ppexp.Katalog, plik);
                        ppexp.PlikIBard24 = null;
                    }
                }
            }

            logInfo(string.Format("Plik wynikowy eksportu do pliku: {0} (IBARD: {1})", ppexp.Plik, ppexp.PlikIBard24));
        }

        /// <summary>
        ///     Przypisuje wyliczony plik eksportu dla Kaskadowego pod warunkiem, że nie jest ustawiony (gdy był to nie modyfikujemy) i
        ///     brak podanego katalogu
        ///     Stąd też dziedziczenie katalogu eksportu z nadwydruki (jeżeli istnieje)
        /// </summary>
        /// <param name="_ppexp">Parametry pliku eksportu pod-wydruku kaskadowego podlegające modyfikacji</param>
        private void DziedziczKatalogPlikuEkspZNadwydruku(UrzadzenieWydrukuParametryPlikuEksp _ppexp) {
            // Gdy wydruk odbywa się z poziomu WYDR, czyli metoda z COM (TrybCOM = TRUE)
            // Wszystkie kaskadowe, jak i nadwydruki mogą zapisywać dane tylko i wyłącznie do katalogu tymczasowego (temp)
            // Tylko nadwydruk końcowy (słowo kluczowe tutaj 'koncowy'; ostatni nadwydruk; nie ma na tą chwilę możliwości dzielenia nadwydruków na etapy) mogą trafić do innych katalogów (gdy takowe zostały dla nadwydruku podane)
            // Ustawiamy wynikowy katalog pod-wydruku kaskadowego na katalog nadwydruku
            // Wszystkie podwydruki kaskadowego zawsze eksportują się do katalogu nadwydruku
            // Tym właśnie mozna nam wykluczyć konflikt nazw plików pod-wydruku kaskadowego ( duży oraz mały wydruk - uzyskujemy z listy obsłguiwanych formatów)
            // Gdzie pod-wydruk kaskadowy eksportuje do duży pdf podczas kolekcjonowania do nadwydruku i usuwa plik wynikowy
            if (!TrybCOM) // Gdy nie w trybie COM; to odpadamy
                return;

            // Gdy plik wynikowy eksportu już podany (nie może być ścieżki podanej) to go ignorujemy
            if (!string.IsNullOrEmpty(_ppexp.Katalog))
                return;

            // Reached only in COM mode with no directory set yet. The parent print's device
            // supplies the directory.
            UrzadzenieWydruku _nadwydruk = UrzadzenieNadwydruku;

            // The parent must be a file-export device with export parameters, otherwise nothing
            // changes. When it is, the iBard24 flag is copied from the parent even when it is
            // false, which overrides the subprint's own flag.
            if (_nadwydruk != null && _nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && _nadwydruk.ParametryUrzadzenia != null && _nadwydruk.ParametryUrzadzenia.ParametryPlikuEksp != null) {
                _ppexp.iBard24 = _nadwydruk.ParametryUrzadzenia.ParametryPlikuEksp.iBard24;
                if (!string.IsNullOrEmpty(_nadwydruk.ParametryUrzadzenia.ParametryPlikuEksp.Katalog)) {
                    _ppexp.Katalog = _nadwydruk.ParametryUrzadzenia.ParametryPlikuEksp.Katalog;
                    logInfo(string.Format("Katalog nadwydruku: {0}", _ppexp.Katalog));
                }
                else {
                    // An empty parent directory falls back to the path from
                    // PathHelper.GetTempPathWithCreateIfDoesNotExist, so Katalog is not left empty
                    // after this block.
                    _ppexp.Katalog = PathHelper.GetTempPathWithCreateIfDoesNotExist();
                    logInfo(string.Format("Katalog nadwydruku pusty, więc podstawiamy lokalny temp: {0}", _ppexp.Katalog));
                }

                // The iBard24 directory is copied only when the parent has one. Otherwise
                // KatalogIBARD24 keeps whatever value it had.
                if (!string.IsNullOrEmpty(_nadwydruk.ParametryUrzadzenia.ParametryPlikuEksp.KatalogIBARD24)) {
                    _ppexp.KatalogIBARD24 = _nadwydruk.ParametryUrzadzenia.ParametryPlikuEksp.KatalogIBARD24;
                    logInfo(string.Format("Katalog IBARD nadwydruku: {0}", _ppexp.KatalogIBARD24));
                }
                else {
                    logInfo("Katalog IBARD nadwydruku pusty");
                }
            }
        }

        /// <summary>
        /// Prepares the file saved to the database, in the temporary directory. A
        /// password-protected PDF is kept if it is both supported and requested. Otherwise the
        /// format becomes plain PDF, or InvalidOperationException is thrown when PDF is not
        /// supported.
        /// </summary>
        public void UstawUrzadzeniePlikEkspDlaZapisuDoBazy(UrzadzenieWydrukuParametryPlikuEksp ppexp) {
            // An XML print whose file-export device is marked BIPoint returns at once and leaves
            // ppexp unchanged.
            if (Typ == TypWydruku.XML &&
                Urzadzenie != null &&
                Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp &&
                Urzadzenie.ParametryUrzadzenia != null &&
                Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp != null &&
                Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint) {
                return;
            }

            // Format pliku wynikowego
            if (ObslugiwaneFormatyEksportu.Contains(UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword)
                && ppexp.Format == UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword)
                ;
            else if (ObslugiwaneFormatyEksportu.Contains(UrzadzenieWydrukuFormatEksportu.PortableDocFormat))
                ppexp.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormat;
            else
                throw new InvalidOperationException(Properties.Wydruki_Resources.Wydruk_nie_obsługuje_eksportu_w_formacie_PDF_nie_może_być_zapisany_do_bazy);

            // Zawsze jak wysyłamy zapisujemy do bazy; to ustawiamy katalog tymczasowy
            ppexp.TypKatalogu = UrzadzenieWydrukuTypKataloguEksp.Tymczasowy;

            // The name is built and prefixed as in the other variants. Unlike the email variant,
            // dots are kept.
            UrzadzenieWydruku uw = new UrzadzenieWydruku();
            string fn = new UrzadzenieWydruku().ObliczNazwePlikuEksportu(this, ZmienneDynamiczne, "");

            if (string.IsNullOrEmpty(uw.WzorzecNazwyPlikuWynikowegoWydrukow)
                && string.IsNullOrEmpty(WzorzecNazwyPlikuWynikowego))
                fn = AddAttachPrefixToFileName(fn);

            if (Typ == TypWydruku.GenRap)
                fn = ZamienPolskieKrzaki(fn);

            // Here the fourth flag comes from ppexp.iBard24 instead of a fixed false, while the
            // sixth is true.
            ppexp.Plik = Optima.Common.Logic.Wydruki.UrzadzenieWydruku.ObliczPlikEksportu(UrzadzenieWydrukuTypKataloguEksp.Tymczasowy,
                null, fn, ppexp.Format, ppexp.iBard24, true);

            //jesli wysylaj.. to nie tworzymy w iBARD24
            ppexp.PlikIBard24 = null;

            logInfo(string.Format("Plik wynikowy zapisu do bazy: {0}", ppexp.Plik));
        }

        /// <summary>
        /// Prepares the electronic copy saved to the database. The format fallback matches the
        /// email variant, except that a default of password-protected PDF is replaced by plain PDF.
        /// For example, with that default supported by the executor, pzkb.Format becomes
        /// PortableDocFormat. If nothing fits, the format stays NoFormat.
        /// </summary>
        public void UstawUrzadzenieZapisuKopiiElektronicznejDoBazy(UrzadzenieWydrukuParametryZapisuKopiiDoBazy pzkb) {
            logInfo(string.Format("Ustalamy plik wynikowy zapisu kopii elektronicznej do bazy..."));

            if (pzkb.Format == UrzadzenieWydrukuFormatEksportu.NoFormat) {
                if (m_WykonywaczWydruku.ObslugiwaneFormatyEksportuPliku.Contains(DomyslnyFormatEksportu)) {
                    if (DomyslnyFormatEksportu != UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword)
                        pzkb.Format = DomyslnyFormatEksportu;
                    else
                        pzkb.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormat;
                }
                else if (ObslugiwaneFormatyEksportu.Contains(UrzadzenieWydrukuFormatEksportu.PortableDocFormat))
                    pzkb.Format = UrzadzenieWydrukuFormatEksportu.PortableDocFormat;
                else if (ObslugiwaneFormatyEksportu.Contains(UrzadzenieWydrukuFormatEksportu.TextFile))
                    pzkb.Format = UrzadzenieWydrukuFormatEksportu.TextFile;
                else
                    pzkb.Format = UrzadzenieWydrukuFormatEksportu.NoFormat;
            }

            UrzadzenieWydruku uw = new UrzadzenieWydruku();

            // The name gets the same prefix and GenRap handling as the other setup methods. Each
            // stage is logged.
            string fn = new UrzadzenieWydruku().ObliczNazwePlikuEksportu(this, ZmienneDynamiczne, "");
            logInfo(string.Format("Obliczona nazwa pliku = {0}", fn));
            if (string.IsNullOrEmpty(uw.WzorzecNazwyPlikuWynikowegoWydrukow)
                && string.IsNullOrEmpty(WzorzecNazwyPlikuWynikowego))
                fn = AddAttachPrefixToFileName(fn);
            logInfo(string.Format("po dołączeniu prefiksu = {0}", fn));

            if (Typ == TypWydruku.GenRap)
                fn = ZamienPolskieKrzaki(fn);

            logInfo(string.Format("NieWysylajPlikuWynikowegoNaKlienta = {0}", NieWysylajPlikuWynikowegoNaKlienta));
            // ibard is true only for a file-export device whose export parameters have iBard24
            // set. The && short-circuit skips the parameters for other device types, but
            // Urzadzenie itself must not be null.
            bool ibard = Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.iBard24;
            pzkb.Plik = UrzadzenieWydruku.ObliczPlikEksportu(UrzadzenieWydrukuTypKataloguEksp.Tymczasowy,
                null, fn, pzkb.Format, ibard, NieWysylajPlikuWynikowegoNaKlienta);
            logInfo(string.Format("Plik wynikowy zapisu kopii elektronicznej do bazy: {0}", pzkb.Plik));
        }

        /// <summary>
        ///     Lista niezależnych wyeksportowanych plików dla podwydruku kaskadowego
        /// </summary>
        public List<string> WyeksportowanePlikiWynikowePodwydrukow => wyeksportowanePlikiWynikowePodwydrukow;

        /// <summary>
        /// Handles one exported file, given by its path. First, a subprint under a PDF-merging
        /// parent on a terminal client only adds the file to the parent's list and returns.
        /// Otherwise the file may be waited for, then added to email attachments, to the database
        /// file list, merged into the parent's PDF, or added to the parent's list of subprint
        /// files. Several of these can apply to the same file.
        /// </summary>
        public void PoWyeksportowaniuPliku(string fSpec) {
            logInfo($"PoWyeksportowaniuPliku {fSpec}");
            // Needs a terminal client, a parent that merges PDFs, and this print exporting to a
            // file or a preview. The file's existence is only logged here, not waited for.
            if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0 && NadwydrukKaskadowyLaczPDF
                && (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Podglad)) {
                // Kaskadowy - zawsze na PlikEksp / Podgląd
                logInfo($"Dodanie pliku {fSpec} do kolekcji plików do połączenia na nadwydruku; obecnie (przed dodaniem) kolekcja zawiera {m_Nadwydruk.WyeksportowanePlikiWynikowePodwydrukow.Count} pozycji");
                m_Nadwydruk.WyeksportowanePlikiWynikowePodwydrukow.Add(fSpec);
                if (File.Exists(fSpec))
                    logInfo($"Plik {fSpec} istnieje");
                else
                    logInfo($"Plik {fSpec} NIE istnieje!");
                // Returning here skips every later step, so the file is not added to the parent's
                // list a second time at the end.
                return;
            }
            else if ((!TrybCOM && m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) || (TrybCOM && m_Urzadzenie_Nadwydruk != null && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) ||
               (!TrybCOM && m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ZapisDoBazy) || (TrybCOM && m_Urzadzenie_Nadwydruk != null && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.ZapisDoBazy) || KopiaEl) {
                // poczekajmy chwile (gdy podpięty jest terminal i zapisywaliśmy na nim dokument)

                logInfo($"Czekamy na pojawienie się na pliku {fSpec} {(PrzeslanoPlikNaKlienta ? "na komputerze zdalnym" : "na komputerze lokalnym")}");
                // Waits for the file when it goes to email, to the database or to an electronic
                // copy, locally or on the client depending on PrzeslanoPlikNaKlienta, passing 60
                // as the waiting argument. A false result throws InvalidOperationException with
                // the path in the message.
                if (!AnalizyWydrukiService.CzekajNaPlik(fSpec, 60, PrzeslanoPlikNaKlienta)) {
                    logError("Przekroczono czas oczekiwania; plik nie pojawił się");
                    throw new InvalidOperationException(string.Format(Properties.Wydruki_Resources.Nie_udało_się_utworzyć_pliku_z_wydrukiem, fSpec));
                }
                logInfo($"Plik pojawił się");
            }

            // może być lista?
            if ((!NowyTrybObslugiMaila && m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) ||
                (NowyTrybObslugiMaila && TrybCOM && m_Urzadzenie_Nadwydruk != null && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) ||
                   (NowyTrybObslugiMaila && !TrybCOM && m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)) {
                // In COM mode with the new mail handling, a parent email device also sends the
                // file to this print's own attachment list. The else branch, which uses the parent
                // device's list, is therefore reached only with the old mail handling and a
                // non-email device of its own.
                logInfo($"Dodajemy załącznik maila {fSpec}");
                m_Urzadzenie.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Add(new ZalacznikEMailWydruku(fSpec, true));
            }
            else if (TrybCOM && m_Urzadzenie_Nadwydruk != null && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail) {
                logInfo($"Dodajemy załącznik maila nadwydruku: {fSpec}");
                m_Urzadzenie_Nadwydruk.ParametryUrzadzenia.ParametryEMaila.Zalaczniki.Add(new ZalacznikEMailWydruku(fSpec, true));
            }

            // The file goes to this print's database file list when its own device saves to the
            // database. Only otherwise, in COM mode, does it go to the parent device's list.
            if (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ZapisDoBazy) {
                logInfo($"Dodajemy plik do kolekcji plików zapisywanych do bazy: {fSpec}");
                m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuDoBazy.Pliki.Add(fSpec);
            }
            else if (TrybCOM && m_Urzadzenie_Nadwydruk != null && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.ZapisDoBazy) {
                logInfo($"Dodajemy plik do kolekcji nadwydruku plików zapisywanych do bazy: {fSpec} ");
                m_Urzadzenie_Nadwydruk.ParametryUrzadzenia.ParametryZapisuDoBazy.Pliki.Add(fSpec);
            }

            // Merging into the parent's PDF needs COM mode, a parent with LaczPDF, a parent device
            // from the listed types, and either the parent's electronic copy flag or an
            // ePracownik, eTeczka or eSklep device. In that last group eTeczka is checked on this
            // print's device and the others on the parent's.
            if (TrybCOM && m_Nadwydruk != null && m_Nadwydruk.LaczPDF
                && (m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Podglad || (WydrukNaDrukarke(m_Nadwydruk.Urzadzenie) ||
                m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
                && (m_Nadwydruk.KopiaEl ||
                m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep))) {
                // If either device is ePracownik, eTeczka or eSklep, the format comes from the
                // database-copy parameters and the last flag is false. Otherwise only a
                // non-cascade print joins, using its file-export format, with the flag true when
                // the parent sends email.
                if (m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka || m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep) {
                    m_Nadwydruk.DolaczWyeksportowanyPlikPDF(fSpec, Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Format, false);
                }
                else if (!Kaskadowy) {
                    m_Nadwydruk.DolaczWyeksportowanyPlikPDF(fSpec, Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format, m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail);
                }
            }

            // A subprint exporting to a file also records the path in the parent's list of
            // independently exported subprint files.
            if (PodwydrukWydrukuKaskadowego && Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp) {
                logInfo($"Dodajemy plik do kolekcji nadwydruku wyeksportowanych podwydruków: {fSpec} ");
                m_Nadwydruk.WyeksportowanePlikiWynikowePodwydrukow.Add(fSpec);
            }
        }

        /// <summary>
        /// Prepares PDF merging for a cascade print that merges outside COM mode. It marks the next
        /// subprint as the first one, works out the path of the merged file, and tries to delete
        /// any file already at that path.
        /// </summary>
        private void InicjujLaczeniePDF() {
            if (WydrukKaskadowyLaczPDF) {
                laczeniePDF_pierwszyPodwydruk = true;
                string plikDoDominiowegoPdfa = string.Empty;
                // nadajemy jedynie format i katalog
                if (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Podglad || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
                    plikDoDominiowegoPdfa = Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik;

                // gdy nie sprawdzilismy nazwy, a wiemy juz ze to kaskadowy -> WIEC robimy to teraz :
                if (plikDoDominiowegoPdfa.IsNullOrEmpty()) {
                    // Without a path yet, the email setup is run on the device's export
                    // parameters. As a side effect this sets their format and temporary directory
                    // type and clears the iBard24 path.
                    UstawUrzadzeniePlikEkspDlaEMail(Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp);
                    plikDoDominiowegoPdfa = Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
                }

                // The file is deleted only when a path was found. An empty result skips the
                // delete.
                if (!plikDoDominiowegoPdfa.IsNullOrEmpty())
                    AnalizyWydrukiService.ProbujSkasowacPlik(plikDoDominiowegoPdfa, 1);
            }
        }

        /// <summary>
        /// True only outside COM mode, for an XML print of the XML_Kaskadowy subtype with LaczPDF
        /// set and a device that exports to a file, previews or emails. This is the parent-side
        /// flag, and subprints read it through NadwydrukKaskadowyLaczPDF.
        /// </summary>
        public bool WydrukKaskadowyLaczPDF => !TrybCOM && Typ == TypWydruku.XML && Podtyp == PodtypWydruku.XML_Kaskadowy && LaczPDF && Urzadzenie != null && (Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Podglad || Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail);

        /// <summary>
        /// True for a subprint whose parent merges the subprints' PDFs.
        /// </summary>
        public bool NadwydrukKaskadowyLaczPDF => PodwydrukWydrukuKaskadowego && m_Nadwydruk != null && m_Nadwydruk.WydrukKaskadowyLaczPDF;

        /// <summary>
        /// A print whose m_Nadwydruk points to itself counts as top-level, not as a subprint.
        /// </summary>
        public bool PodwydrukWydrukuKaskadowego => m_Nadwydruk != null && m_Nadwydruk != this;

        /// <summary>
        /// Passes the parent's NieWysylajPlikuWynikowegoNaKlienta flag down to a subprint. It is
        /// false for top-level prints.
        /// </summary>
        public bool NadwydrukKaskadowyNieWysylajNaKlienta => PodwydrukWydrukuKaskadowego && m_Nadwydruk != null && m_Nadwydruk.NieWysylajPlikuWynikowegoNaKlienta;

        /// <summary>
        /// True when the merging cascade print itself is shown as a preview.
        /// </summary>
        public bool PodgladwydrukuKaskadowegoZLaczeniemPDF => WydrukKaskadowyLaczPDF && Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Podglad;

        /// <summary>
        /// True for a subprint whose merging parent is shown as a preview.
        /// </summary>
        public bool PodgladNadwydrukuKaskadowegoZLaczeniemPDF => PodwydrukWydrukuKaskadowego && m_Nadwydruk != null && m_Nadwydruk.WydrukKaskadowyLaczPDF && m_Nadwydruk.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.Podglad;

        /// <summary>
        /// Passes the parent's ExportToAccountingOffice flag down to a subprint. It is false for
        /// top-level prints.
        /// </summary>
        public bool NadwydrukKaskadowyExportToAccountingOffice => PodwydrukWydrukuKaskadowego && m_Nadwydruk != null && m_Nadwydruk.ExportToAccountingOffice;

        /// <summary>
        /// Forwards a PDF to the parent's merge with the last flag false. For a top-level print, or
        /// one whose parent is itself, it does nothing.
        /// </summary>
        public void Nadwydruk_DolaczWyeksportowanyPlikPDF(string _fSpec, UrzadzenieWydrukuFormatEksportu _formatPliku) {
            if (m_Nadwydruk != null && m_Nadwydruk != this)
                m_Nadwydruk.DolaczWyeksportowanyPlikPDF(_fSpec, _formatPliku, false);
        }
    }
}
