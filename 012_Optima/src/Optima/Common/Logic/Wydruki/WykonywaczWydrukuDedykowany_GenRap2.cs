/*
 * Drives an external report engine object (gr_impl) to edit, preview, print and export one Wydruk
 * definition file, converting Optima filters, sort order, dynamic parameters, printer settings and
 * security lists into engine properties. The constructor calls DefinicjaInicjuj, which creates the
 * engine, checks its version, points it at the database and definition file, and records the
 * definition's own filter and sort as defaults. Before each preview, print or export,
 * PorzadkujParametryDoSilnika pushes the device and parameter values. Console input encoding is
 * switched to code page 1250 around engine work and restored in finally blocks through the shared
 * curr_encod field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Text;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic.ADO;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Properties;
using Optima.Common.Logic.Services;
using Optima.Common.Proxy;
using System.IO;

using System.Drawing.Printing;


namespace Optima.Common.Logic.Wydruki {
    public class WykonywaczWydrukuDedykowany_GenRap2 : WykonywaczWydrukuDedykowanyBase2, IWykonywaczWydrukuDedykowany2 {
        /// <summary>
        /// The single engine instance used by every member; DefinicjaInicjuj replaces it when the
        /// filter is reset in KlauzulaIn selection mode.
        /// </summary>
        private genrap.ccw.server.GenRapMainImpl gr_impl;
        /// <summary>
        /// True when OptimaContext has no ApplicationInfo; in that case UstawPozostalyContext
        /// builds the security lists itself through a ManagerWydrukow.
        /// </summary>
        private bool defAccess;
        private Encoding unicode1250;
        /// <summary>
        /// Filter read from the engine right after the definition was loaded; UstawFiltrWewn
        /// combines new filters with it or falls back to it.
        /// </summary>
        private string defFilt;
        [Localizable(false)]
        private string m_filter;
        /// <summary>
        /// Sort order read from the engine at initialisation, exposed as the definition's default
        /// sort.
        /// </summary>
        private string defSort;
        /// <summary>
        /// Console input encoding saved by ZmienUstawieniaCultureInfo and put back by
        /// VyrzucDostepDoConsole; each switch overwrites it, so a restore returns to the encoding
        /// seen by the latest switch.
        /// </summary>
        private Encoding curr_encod;

        public WykonywaczWydrukuDedykowany_GenRap2(Wydruk wydruk, WykonywaczWydruku wykonywacz)
            : base(wydruk, wykonywacz) {
            unicode1250 = Encoding.GetEncoding(1250);

            // Computed before DefinicjaInicjuj because UstawPozostalyContext, reached during
            // initialisation, reads it.
            this.defAccess = (OptimaContext.Instance.ApplicationInfo == null);
            this.DefinicjaInicjuj(true);
        }

        public override String NazwaSilnika {
            get {
                return "GenRap";
            }
        }

        /// <summary>
        /// Steps run in a fixed order: switch the console encoding, create the engine, reject
        /// versions below 13, set connection, body file and standard schema paths, apply context
        /// and security, then capture default filter and sort. Any failure still restores the
        /// encoding in finally.
        /// </summary>
        private void DefinicjaInicjuj(bool rozneSilnikow) {
            try {
                ZmienUstawieniaCultureInfo();

                try {
                    gr_impl = new genrap.ccw.server.GenRapMainImpl();
                } catch (Exception e) {
                    // Creation failures are wrapped so callers get an Optima message instead of a
                    // raw engine exception.
                    throw new OptimaMessageException(OptimaMessageId.BladUruchomieniaSilnikaWydrukow, e);
                }

                Decimal oczekiwanaWersja = 13;
                System.Globalization.CultureInfo en_US = new System.Globalization.CultureInfo("en-US");
                Decimal wersja;
                try {
                    // The version text is parsed with en-US rules, so "13.5" reads as 13.5
                    // regardless of the user's locale; unparsable text is reported as a
                    // version-read error.
                    wersja = Convert.ToDecimal(gr_impl.GenRapVersion, en_US);
                } catch (Exception e) {
                    throw new OptimaMessageException(OptimaMessageId.BladPobraniaWersjiSilnikaWydrukow, e);
                }
                if (wersja < oczekiwanaWersja) {
                    throw new OptimaMessageException(OptimaMessageId.NiezgodnoscWersjiSilnikaWydrukow);
                }

                gr_impl.ConnectString = StworzConnectString();

                gr_impl.BodyFilePath = PlikDefinicji;

                if (OptimaContext.Instance.ApplicationInfo != null) {
                    // The standard schema file is taken from the application startup folder, or
                    // from the folder of this assembly when ApplicationInfo is missing.
                    gr_impl.StdSchemaFilePath = OptimaContext.Instance.ApplicationInfo.StartupPath + "\\" +
                                                "cdnGRstd.ufn";
                }
                else {
                    gr_impl.StdSchemaFilePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().
                        Location) + "\\" + "cdnGRstd.ufn";
                }
                gr_impl.DebugMode = 0;

                UstawWymaganyContextAttribute();

                // Read only after the definition and context are set, so the default reflects the
                // loaded definition.
                defFilt = this.FiltrBiezacy_SilnikWewn();
                defSort = PobierzBiezaceSortowanieDefinicji();
            } finally {
                VyrzucDostepDoConsole();
            }
        }

        public override void ZatrzymajSilnik() {
            // Only clears the definition path; the engine object itself is kept until
            // DefinicjaInicjuj replaces it.
            this.PlikDefinicji = String.Empty;

        }

        /// <summary>
        /// Saves the current console input encoding and switches to code page 1250 unless it is
        /// already that object.
        /// </summary>
        private void ZmienUstawieniaCultureInfo() {
            curr_encod = System.Console.InputEncoding;
            if (curr_encod != unicode1250) {
                System.Console.InputEncoding = unicode1250;
            }
        }

        /// <summary>
        /// Undoes ZmienUstawieniaCultureInfo by restoring curr_encod when the encoding differs from
        /// it.
        /// </summary>
        private void VyrzucDostepDoConsole() {
            if (System.Console.InputEncoding != curr_encod) {
                System.Console.InputEncoding = curr_encod;
            }
        }

        /// <summary>
        /// Edits DefinicjaWydruku only in KlauzulaIn selection mode: with ZaznaczeniaIn the
        /// selected IDs are written into the CDN_ZAZNACZENIA argument, otherwise the definition's
        /// filter is replaced by a constant 1=1 condition.
        /// </summary>
        public override void ModyfikujDefinicjePrzedZapisaniemDoPliku() {
            if (Wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn) {
                if (Wydruk.ZaznaczeniaIn) {
                    this.ModyfikujDefinicjePrzedZapisaniemDoPlikuKlauzuaIN();
                } else {
                    this.ModyfikujDefinicjePrzedZapisaniemDoPlikuKlauzuaWhere();
                }
            }
        }

        public override string FiltrDefinicji_Silnik {
            get { return defFilt; }
        }

        public override string FiltrBiezacy_Silnik {
            get {
                return this.FiltrBiezacy_SilnikWewn();
            }
        }

        /// <summary>
        /// Reads the filter live from the engine, so it reflects any filter set after
        /// initialisation.
        /// </summary>
        private string FiltrBiezacy_SilnikWewn() {
            return gr_impl.Filter;
        }

        /// <summary>
        /// Delegates to UstawFiltrWewn, which writes the combined filter to the engine.
        /// </summary>
        public override void UstawFiltr(string filtrSQL, bool dopisz) {
            filtrSQL = this.UstawFiltrWewn(filtrSQL, dopisz);
        }

        /// <summary>
        /// In KlauzulaIn mode the engine is rebuilt first, so defFilt is re-read from the
        /// definition before combining.
        /// </summary>
        private string UstawFiltrWewn(string filtrSQL, bool dopisz) {
            if (this.Wydruk.TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn) {
                ZatrzymajSilnik();
                this.DefinicjaInicjuj(true);
            }

            // Combination rules: with a filter and a default and dopisz, both are ANDed, e.g.
            // defFilt "A=1" and filtrSQL "B=2" give "(A=1) AND (B=2)"; with a filter otherwise,
            // the filter alone; with no filter, dopisz keeps defFilt and its absence gives "1=1".
            if (!String.IsNullOrEmpty(filtrSQL)) {
                if (!String.IsNullOrEmpty(defFilt)) {
                    if (dopisz) {
                        m_filter = "(" + defFilt + ") AND (" + this.przygotujFiltrDoSilnika(filtrSQL) + ")";
                    } else {
                        m_filter = this.przygotujFiltrDoSilnika(filtrSQL);
                    }
                } else {
                    m_filter = this.przygotujFiltrDoSilnika(filtrSQL);
                }
            } else {
                if (dopisz) {
                    m_filter = defFilt;
                } else {
                    m_filter = "1=1";
                }
            }

            gr_impl.Filter = m_filter;

            // Serial printouts also pass the selection GUID to the engine so it can tie the run to
            // the stored selection.
            if (Wydruk.Seryjny) {
                gr_impl.SetMassPrintoutGUID(this.Wydruk.ZazGUID);
            }
            return filtrSQL;
        }

        private string przygotujFiltrDoSilnika(String a) {
            return a;
        }

        /// <summary>
        /// Adds every object/filter pair from GenRapSecurityObligatoryFilters to the engine as an
        /// obligatory filter; nothing happens when the dictionary is null.
        /// </summary>
        private void UsunSecurityRestrictions() {
            if (this.Wydruk.GenRapSecurityObligatoryFilters != null) {
                foreach (KeyValuePair<string, string> objectAndFilter in this.Wydruk.GenRapSecurityObligatoryFilters) {
                    gr_impl.AddSecurityObligatoryFilter(objectAndFilter.Key, objectAndFilter.Value);
                }
            }
        }

        public override object SortowanieDefinicji_Silnik {
            get {
                return defSort;
            }
        }

        /// <summary>
        /// Only string sort orders are accepted; null also fails the type test and throws. An empty
        /// string leaves the engine's current sort unchanged.
        /// </summary>
        public override void UstawSortowanie(object sortowanie) {
            if (!(sortowanie is string)) {
                throw new ArgumentException(Wydruki_Resources.Ten_silnik_wydruku_GenRap_nie_obsługuje_sortowania_podanego_typu, "sortowanie");
            }
            if (!String.IsNullOrEmpty(Convert.ToString(sortowanie))) {
                gr_impl.SortOrder = Convert.ToString(sortowanie);
            }
        }

        public override object SortowanieBiezace_Silnik {
            get {
                return this.PobierzBiezaceSortowanieDefinicji();
            }
        }

        /// <summary>
        /// Reads the sort order from the engine on each call.
        /// </summary>
        public string PobierzBiezaceSortowanieDefinicji() {
            return gr_impl.SortOrder;
        }

        [Localizable(false)]
        public override IDictionary<string, DynamicParameter> WczytajParametryDynamiczne() {
            IDictionary<string, DynamicParameter> parameters = new Dictionary<string, DynamicParameter>();

            for (int i = 0; i < gr_impl.ParametersCount; i++) {
                string parString = "@PAR ?@";
                string var_name = gr_impl.GetParameterNameByIndex(i);
                string text_name = var_name;
                Object val = gr_impl.GetParameterValueByIndex(i);
                DynamicParameter p;
                // The engine's type name is compared upper-cased, so "String" and "STRING" are
                // treated alike.
                switch (gr_impl.GetParameterTypeByIndex(i).ToUpper()) {
                    case "STRING":
                        parString += "S255" + "|" + var_name + "|" + text_name + ":";
                        String stringValue = String.Empty;
                        if (val != null) {
                            try {
                                stringValue = Convert.ToString(val);
                            }
                            catch (InvalidCastException) { }
                            catch (SystemException) { }
                        }
                        parString += "'" + stringValue + "'";
                        break;
                    case "LONG":
                    case "INTEGER":
                        // A parameter named IDENTYFIKATOR (any case) gets an extra "H" before the
                        // type code, giving "Hn-9".
                        if (var_name.ToUpper() == "IDENTYFIKATOR") {
                            parString += "H";
                        }
                        parString += "n-9" + "|" + var_name + "|" + text_name + ":";
                        String intValue = "0";
                        if (val != null) {
                            try {
                                // Values go through Int32, so a fractional value such as 3.7 is
                                // rounded to 4; values outside Int32 keep the default "0".
                                intValue = Convert.ToString(Convert.ToInt32(val));
                            }
                            catch (InvalidCastException) { }
                            catch (SystemException) { }
                        }
                        parString += intValue;
                        break;
                    case "REAL":
                    case "DECIMAL":
                    case "CURRENCY":
                        parString += "n-14.4" + "|" + var_name + "|" + text_name + ":";
                        String decimalValue = "0.0000";
                        if (val != null) {
                            try {
                                System.Globalization.CultureInfo en_US = new System.Globalization.CultureInfo("en-US");
                                // Parsed and printed with en-US rules so the text always uses a
                                // dot separator, e.g. 12.5 becomes "12.5"; failures keep "0.0000".
                                decimalValue = Convert.ToString(Convert.ToDecimal(val, en_US), en_US);
                            }
                            catch (InvalidCastException) { }
                            catch (SystemException) { }
                        }
                        parString += decimalValue;
                        break;
                    case "BOOL":
                    case "BOOLEAN":
                        parString += "X" + "|" + var_name + "|" + text_name + ":";
                        String boolValue = "0";
                        if (val != null) {
                            try {
                                // Only the exact text "TRUE" maps to 1; "True" or any other value
                                // gives 0.
                                if (Convert.ToString(val) == "TRUE") {
                                    boolValue = "1";
                                }
                            }
                            catch (InvalidCastException) { }
                            catch (SystemException) { }
                        }
                        parString += boolValue;
                        break;
                    case "DATETIME":
                        // Convert.ToString turns null into an empty string, which is shorter than
                        // 10 and so becomes {Today()}.
                        string dtValue = Convert.ToString(val);
                        parString += "D17" + "|" + var_name + "|" + text_name + ":";
                        if (dtValue.Length >= 10) {
                            try {
                                int year = 0;
                                int month = 0;
                                int day = 0;
                                // Expects text laid out as YYYY-MM-DD at the start; it is
                                // rewritten as {Date(MM, DD, YYYY)} with leading zeros dropped,
                                // e.g. month 03 becomes 3. If parsing fails, the raw text is kept.
                                year = Convert.ToInt16(dtValue.Substring(0, 4));
                                month = Convert.ToInt16(dtValue.Substring(5, 2));
                                day = Convert.ToInt16(dtValue.Substring(8, 2));
                                dtValue = "{Date(" + month.ToString() + ", " + day.ToString() + ", " + year.ToString() + ")}";
                            }
                            catch (InvalidCastException) { }
                            catch (SystemException) { }
                        } else {
                            dtValue = "{Today()}";
                        }
                        parString += dtValue;
                        break;
                    default :
                        continue;
                }
                parString += "@? PAR@";
                p = new DynamicParameter(parString);
                // Add throws on a repeated parameter name, so the engine's names must be unique
                // after DynamicParameter parsing.
                parameters.Add(p.Name, p);
            }

            return parameters;
        }

        /// <summary>
        /// Copies values from Wydruk.ParametryDynamiczne back into the engine by index, in the text
        /// form each engine type expects. The lookup key is the engine name upper-cased, so only
        /// entries stored under that form match unless the dictionary ignores case.
        /// </summary>
        [Localizable(false)]
        private void UstawParametryDynamiczne() {
            if (this.Wydruk.ParametryDynamiczne == null) {
                return;
            }
            String name;
            for (int i = 0; i < gr_impl.ParametersCount; i++) {
                name = gr_impl.GetParameterNameByIndex(i).ToUpper();
                DynamicParameter p;
                switch (gr_impl.GetParameterTypeByIndex(i).ToUpper()) {
                    case "STRING":
                        if (this.Wydruk.ParametryDynamiczne.TryGetValue(name, out p)) {
                            // Complex values send their code for string parameters but their ID
                            // for integer ones.
                            if (p.ValueType == DynamicParameterValueType.Complex) {
                                gr_impl.SetParameterValueByIndex(i,
                                    Convert.ToString(p.ComplexValueCode));
                            } else {
                                gr_impl.SetParameterValueByIndex(i, Convert.ToString(p.Value));
                            }
                        }
                        break;
                    case "LONG":
                    case "INTEGER":
                        if (this.Wydruk.ParametryDynamiczne.TryGetValue(name, out p)) {
                            if (p.ValueType == DynamicParameterValueType.Complex) {
                                gr_impl.SetParameterValueByIndex(i,
                                    Convert.ToString(p.ComplexValueID));
                            } else {
                                gr_impl.SetParameterValueByIndex(i, Convert.ToString(p.Value));
                            }
                        }
                        break;
                    case "REAL":
                    case "DECIMAL":
                    case "CURRENCY":
                        // Skipped in IN mode because the selected IDs are written straight into
                        // the definition by ModyfikujDefinicjePrzedZapisaniemDoPlikuKlauzuaIN.
                        if ((name == "CDN_ZAZNACZENIA") && (this.Wydruk.ZaznaczeniaIn)) {
                            continue;
                        }
                        if (this.Wydruk.ParametryDynamiczne.TryGetValue(name, out p)) {
                            System.Globalization.CultureInfo en_US = new System.Globalization.CultureInfo("en-US");
                            double v = 0.0;
                            // Every value kind is first reduced to a double: empty decimal text
                            // gives 0, dates use ToLegacyDate, booleans give 1 or 0, complex
                            // values give their ID. Only InvalidCastException is caught, leaving v
                            // at 0.
                            if (p.ValueType == DynamicParameterValueType.DecimalNumber) {
                                try {
                                    if (String.IsNullOrEmpty(Convert.ToString(p.Value))) {
                                        v = 0.0;                                        
                                    } else {
                                        v = Convert.ToDouble(p.Value, en_US);
                                    }
                                }
                                catch (InvalidCastException) { }
                            } else if (p.ValueType == DynamicParameterValueType.Date) {
                                try {
                                    v = Convert.ToDouble(p.DateTimeValue.ToLegacyDate(), en_US); 
                                }
                                catch (InvalidCastException) { }
                            } else if (p.ValueType == DynamicParameterValueType.Boolean) {
                                try {
                                    v = p.BooleanValue ? 1 : 0;
                                }
                                catch (InvalidCastException) { }
                            } else if (p.ValueType == DynamicParameterValueType.Complex) {
                                try {
                                    v = Convert.ToInt32(p.ComplexValueID);
                                }
                                catch (InvalidCastException) { }
                            } else {
                                try {
                                    v = Convert.ToDouble(p.Value, en_US);
                                }
                                catch (InvalidCastException) { }
                            }
                            // The double is converted to decimal and printed with en-US rules,
                            // e.g. 12.5 is sent as "12.5".
                            String pv = Convert.ToString(Convert.ToDecimal(v, en_US), en_US);
                            gr_impl.SetParameterValueByIndex(i, pv);
                        }
                        break;
                    case "BOOL":
                    case "BOOLEAN":
                        if (this.Wydruk.ParametryDynamiczne.TryGetValue(name, out p)) {
                            if (p.BooleanValue) {
                                gr_impl.SetParameterValueByIndex(i, "TRUE"); //Prawda
                            } else {
                                gr_impl.SetParameterValueByIndex(i, "FALSE");
                            }
                        }
                        break;
                    case "DATETIME":
                        if (this.Wydruk.ParametryDynamiczne.TryGetValue(name, out p)) {
                            // Dates from year 1800 on are sent as year-MM-dd with two-digit month
                            // and day, e.g. month 3, day 7 give "-03-07" after the year; other
                            // cases pass the raw value text.
                            if (p.ValueType == DynamicParameterValueType.Date && p.DateTimeValue.Year >= 1800) {
                                String sqlDateParam = p.DateTimeValue.Year.ToString() + "-" +
                                                      p.DateTimeValue.Month.ToString("00") + "-" +
                                                      p.DateTimeValue.Day.ToString("00");
                                gr_impl.SetParameterValueByIndex(i, sqlDateParam);
                            } else {
                                gr_impl.SetParameterValueByIndex(i, Convert.ToString(p.Value));
                            }
                        }
                        break;
                    default:
                        continue;
                }
            }
        }

        /// <summary>
        /// Copies the chosen device's printer settings to the engine; with no Urzadzenie the engine
        /// keeps its own settings.
        /// </summary>
        public void UstawUrzadzenie() {
            if (this.Urzadzenie == null) {
                return;
            }
            PrinterSettings prSett = this.Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings;
            gr_impl.DeviceName = prSett.PrinterName;
            // Collate is sent as 1 or 0.
            gr_impl.SortCopies = Convert.ToInt32(prSett.Collate);
            // A page range is applied only for DrukarkaInna with SomePages, and zero or negative
            // page numbers are not sent.
            if ((this.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna) &&
                (prSett.PrintRange == PrintRange.SomePages)) {
                if (prSett.FromPage > 0) {
                    gr_impl.PrintFromPage = prSett.FromPage;
                }
                if (prSett.ToPage > 0) {
                    gr_impl.PrintToPage = prSett.ToPage;
                }
            }
            if ((this.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna) ||
                (this.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna)) {
                // Paper setup runs for DrukarkaInna only, while margins, duplex and paper source
                // run for both printer kinds.
                if (this.Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna) {
                    UstawPapierWydruku(prSett);
                }
                UstawEnvelopeMarginesy(prSett);
                UstawDuplex(prSett);
                UstawZrodloPapieru(prSett);
            }
        }

        private void UstawPapierWydruku(PrinterSettings prSett) {
            UrzadzenieWydrukuTyp typ = this.Urzadzenie.TypUrzadzenia;
        }

        /// <summary>
        /// PobierzMarginesy fills the values; a negative result leaves the engine's margin
        /// unchanged.
        /// </summary>
        private void UstawEnvelopeMarginesy(PrinterSettings prSett) {
            int idrukmarginleft = -1;
            int idrukmargintop = -1;
            PobierzMarginesy(prSett, out idrukmarginleft, out idrukmargintop);
            if (idrukmarginleft >= 0) {
                gr_impl.MarginL = idrukmarginleft;
            }
            if (idrukmargintop >= 0) {
                gr_impl.MarginT = idrukmargintop;
            }
        }

        private void UstawDuplex(PrinterSettings prSett) {
            // Default leaves the engine setting alone; Simplex maps to 0 and every other duplex
            // mode to 1.
            if (prSett.Duplex != System.Drawing.Printing.Duplex.Default) {
                if (prSett.Duplex == System.Drawing.Printing.Duplex.Simplex)
                    gr_impl.Duplex = 0;
                else
                    gr_impl.Duplex = 1;
            }
        }

        private void UstawZrodloPapieru(PrinterSettings prSett) {
            // The paper source kind is passed as its numeric enum value.
            gr_impl.PaperSource = Convert.ToInt32(prSett.DefaultPageSettings.PaperSource.Kind);
        }

        /// <summary>
        /// Case-insensitive scan of engine parameter names for the copy-number variable; stops at
        /// the first match.
        /// </summary>
        public override bool CzyObslugaNumeruKopiiWDefinicji() {
            bool jestKopia = false;
            string wydrukNameKopii = Optima.Common.Logic.Wydruki.Wydruk.WYDRUKI_NAZWA_ZMIENNEJ_NR_KOPII.ToUpper();

            for (int i = 0; i < gr_impl.ParametersCount; i++) {
                if (gr_impl.GetParameterNameByIndex(i).ToUpper() == wydrukNameKopii) {
                    jestKopia = true;
                    break;
                }
            }
            return jestKopia;
        }

        public override void UstawNrKopii(int nrKopii) {
            gr_impl.SetParameterValueByName(Optima.Common.Logic.Wydruki.Wydruk.WYDRUKI_NAZWA_ZMIENNEJ_NR_KOPII, System.Convert.ToString(nrKopii));
        }

        /// <summary>
        /// Inserts set and print names into the base temporary path and forces the .grs extension,
        /// e.g. "dir\def.tmp" with set "Z" and name "N" becomes "dir\def - Z_N.grs" after
        /// MakeValidPath; the file is queued for deletion.
        /// </summary>
        public override string ObliczTymczasowyPlikDefinicji() {
            string plikDef = base.ObliczTymczasowyPlikDefinicji();
            plikDef = FileHelper.MakeValidPath(String.Format("{0} - {1}_{2}{3}",
                                    Path.Combine(Path.GetDirectoryName(plikDef), Path.GetFileNameWithoutExtension(plikDef)),
                                    this.Wydruk.NazwaZestawu, this.Wydruk.Nazwa, Path.GetExtension(plikDef)));
            plikDef = System.IO.Path.ChangeExtension(plikDef, ".grs");
            WydrukiNarzedziaLogic.DodajPlikDoUsuniecia(plikDef);
            return plikDef;
        }

        public override bool CzyEdycjaDefinicjiWymagaSilnika {
            get { return true; }
        }
        
        /// <summary>
        /// Picks the engine edit mode, shows the editor, and on any non-cancel result reloads
        /// Wydruk.Definicja from the engine's body file; returns the final GenRapEditReturnCode.
        /// </summary>
        public override object EdytujDefinicje(IPrintView printView, IDictionary<string, object> parametryDodatkowe) {          
            int edMode = -1;
            // An "insert" entry selects the mode: true gives 1 (copy), false gives 2 (view);
            // without it edMode stays -1.
            if (parametryDodatkowe != null) {
                object oTemp;
                if (parametryDodatkowe.TryGetValue("insert", out oTemp)) {
                    if (Convert.ToBoolean(oTemp))
                        edMode = 1;
                    else
                        edMode = 2;
                }
            }
            if (edMode == -1) {
                // With no extra parameters, a print with ID 0 is opened as new and any other for
                // editing.
                if (Wydruk.ID == 0)
                    gr_impl.EditMode = ((int)GenRapEditMode.EditNew);
                else
                    gr_impl.EditMode = ((int)GenRapEditMode.Edit);
            } else if (edMode == 1) {
                gr_impl.EditMode = ((int)GenRapEditMode.Copy);
            } else {
                // Standard prints open in the standard-schema view unless supervisor mode is on.
                if ((Wydruk.Standardowy == true) && (!OptimaContext.Instance.SupervisorMode)) {
                    gr_impl.EditMode = ((int)GenRapEditMode.ViewStdSch);
                } else {
                    gr_impl.EditMode = ((int)GenRapEditMode.ViewCustSch);
                }
            }

            this.PorzadkujParametryDoSilnika(false);

            AnalizyWydrukiService.CreatePrintViewIfNeeded(printView).ShowGenRapEditor(Wydruk, gr_impl);

            GenRapEditReturnCode edRetC = (GenRapEditReturnCode)(gr_impl.EditReturnCode);
            // A cancelled editor that still reports a saved report is handled as Save so the saved
            // definition is reloaded.
            if ((edRetC == GenRapEditReturnCode.Cancel) && (gr_impl.ReportSaved > 0)) {
                edRetC = GenRapEditReturnCode.Save;
            }

            if (edRetC != GenRapEditReturnCode.Cancel) {
                // A fixed two-second pause precedes opening the body file for reading.
                System.Threading.Thread.Sleep(2000);
                System.IO.FileStream def_file = System.IO.File.Open(gr_impl.BodyFilePath,
                                                                    System.IO.FileMode.Open,
                                                                    System.IO.FileAccess.Read);
                StrUtils sutils = new StrUtils();
                byte[] bwydruk = new byte[def_file.Length];
                // The whole file is read with one Read call into a buffer of the file's length and
                // converted to text with StrUtils.buf2str.
                def_file.Read(bwydruk, 0, (int)def_file.Length);
                Wydruk.Definicja = sutils.buf2str(bwydruk, false);
                def_file.Close();
            }
            return edRetC;
        }

        /// <summary>
        /// Returns null after a normal preview; in cascading PDF mode it exports to a temporary
        /// .pdf instead and returns that path.
        /// </summary>
        public override object Podgladaj(IPrintView printView) {
            string plikWydruku = null;
            try {
                if (!this.Wydruk.PodgladNadwydrukuKaskadowegoZLaczeniemPDF) {
                    this.PorzadkujParametryDoSilnika(true);
                    this.ZapewnijZapisPlikuDefinicjiZDodatkiemZmian(this.Wydruk, PlikDefinicji);

                    if (printView == null) {
                        // A null printView is replaced through AnalizyWydrukiService; if that
                        // still yields null, the engine shows its own preview.
                        printView = AnalizyWydrukiService.CreatePrintViewIfNeeded(printView);
                    }
                    if (printView != null) {
                        printView.ShowGenRapPreview(Wydruk, gr_impl);
                    } else {
                        gr_impl.View();
                    }
                } else {
                    plikWydruku = System.IO.Path.ChangeExtension(this.ObliczTymczasowyPlikDefinicji(), ".pdf");
                    this.EksportujDoPliku(UrzadzenieWydrukuFormatEksportu.PortableDocFormat, plikWydruku);
                }
            } finally {
                VyrzucDostepDoConsole();
            }
            return plikWydruku;
        }

        /// <summary>
        /// Applies device and parameters, waits for the definition file in Eco mode, sets the copy
        /// count and prints; always returns null.
        /// </summary>
        public override object Drukuj(int iloscKopii) {
            try {
                this.PorzadkujParametryDoSilnika(true);
                this.ZapewnijZapisPlikuDefinicjiZDodatkiemZmian(this.Wydruk, PlikDefinicji);
                gr_impl.Copies = iloscKopii;
                gr_impl.PrintOut();
            } finally {
                VyrzucDostepDoConsole();
            }
            return null;
        }

        /// <summary>
        /// Writes a PDF to plikWynikowy after deleting any existing file there; always returns
        /// null.
        /// </summary>
        public override object EksportujDoPliku(UrzadzenieWydrukuFormatEksportu format, String plikWynikowy) {
            try {
                ZapewnijZapisPlikuDefinicjiZDodatkiemZmian(this.Wydruk, PlikDefinicji);
                this.PorzadkujParametryDoSilnika(true);
                this.UsunPlik(plikWynikowy);
                gr_impl.PrintToFilePath = plikWynikowy;
                gr_impl.ExportToPDF(0);

                // For signed prints, electronic copies, or CIV logins exporting to a file, the
                // code waits for the output file to close, using the configured time limit.
                if (this.Wydruk.Podpis || this.Wydruk.KopiaEl || (OptimaContext.Instance.LoginData.CIV && Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp)) {
                    int maxCzasOczek = 0;
                    try {
                        // A missing or invalid configuration value leaves 0, which skips the wait.
                        maxCzasOczek = Convert.ToInt32(OptimaContext.Instance.ConfigAccess.GetIntValue("WydrukGenRapMaxCzasOczekExp"));
                    } catch { }
                    if (maxCzasOczek > 0) {
                        if (!AnalizyWydrukiService.CzekajNaZamknietyPlik(plikWynikowy, maxCzasOczek, false)) {
                            // A file still open after the wait raises the message matching the
                            // case: signature first, then electronic copy, then CIV export.
                            if (this.Wydruk.Podpis || this.Wydruk.KopiaEl) {
                                if (this.Wydruk.Podpis) {
                                    throw new OptimaMessageException(OptimaMessageId.WydrukAnalizyPlikPodpisuOtwarty, new MessageParameter("plik", plikWynikowy));
                                } else {
                                    throw new OptimaMessageException(OptimaMessageId.WydrukAnalizyPlikKopiiOtwarty, new MessageParameter("plik", plikWynikowy));
                                }
                            }
                            else if (OptimaContext.Instance.LoginData.CIV && Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp) {
                                throw new OptimaMessageException(OptimaMessageId.WydrukAnalizyPlikOtwarty, new MessageParameter("plik", plikWynikowy));
                            }
                        }
                    }
                }
            } finally {
                VyrzucDostepDoConsole();
            }
            return null;
        }

        /// <summary>
        /// Called before every engine run; with multiThreadCheck the console encoding is switched
        /// again so the caller's finally can restore it.
        /// </summary>
        private void PorzadkujParametryDoSilnika(bool multiThreadCheck = false) {
            if (multiThreadCheck) {
                this.ZmienUstawieniaCultureInfo();
            }
            this.UstawUrzadzenie();
            this.UstawParametryDynamiczne();
        }

        /// <summary>
        /// A null context attribute is stored as an empty string before it is passed on to the
        /// engine.
        /// </summary>
        private void UstawWymaganyContextAttribute() {
            if (this.Wydruk.GenRapContextAttribute == null) {
                this.Wydruk.GenRapContextAttribute = String.Empty;
            }
            gr_impl.ReportType = this.Wydruk.GenRapReportType;
            gr_impl.FilterTables = this.Wydruk.GenRapNewReportInitObjects;
            this.UstawPozostalyContext();
        }

        [Localizable(false)]
        private void UstawPozostalyContext() {
            gr_impl.AddContextAttribute(this.Wydruk.GenRapContextAttribute);
            if (this.defAccess) {
                ManagerWydrukow managerWydrukow = null;
                RodzajeWydrukow trPt = RodzajeWydrukow.TylkoRegularneWydruki;
                if (Wydruk.Rodzaj == RodzajWydruku.FunkcjaDodatkowa) {
                    trPt = RodzajeWydrukow.TylkoFunkcjeDodatkowe;
                }
                managerWydrukow = new ManagerWydrukow(ProcedureId.Unknown, 0, trPt, null);
                Wydruk.GenRapSecurityAccessibleAttributes = managerWydrukow.GenRapSecurityAccessibleAttributes;
                Wydruk.GenRapSecurityForbiddenObjects = managerWydrukow.GenRapSecurityForbiddenObjects;
                Wydruk.GenRapSecurityObligatoryFilters = managerWydrukow.GenRapSecurityObligatoryFilters;
            }
            if (this.Wydruk.GenRapSecurityAccessibleAttributes != null) {
                foreach (String attr in this.Wydruk.GenRapSecurityAccessibleAttributes) {
                    gr_impl.AddSecurityAccessibleAttribute(attr);
                }
            }
            if (this.Wydruk.GenRapSecurityForbiddenObjects != null) {
                foreach (String fObj in this.Wydruk.GenRapSecurityForbiddenObjects) {
                    // Entries of the form "object|field" are split at the first "|", e.g.
                    // "Tab|Pole" forbids field "Pole" of "Tab"; entries without "|" forbid the
                    // whole object.
                    int fldId = fObj.IndexOf("|");
                    if (fldId < 0) {
                        gr_impl.AddSecurityForbiddenObject(fObj);
                    } else {
                        gr_impl.AddSecurityForbiddenField(fObj.Substring(0, fldId), fObj.Substring(fldId + 1));
                    }
                }
            }
            this.UsunSecurityRestrictions();
        }

        /// <summary>
        /// Replaces the content of the CDN_ZAZNACZENIA query argument with one DataValue per
        /// selected item, e.g. IDs 5 and 7 give
        /// "&lt;DataValue&gt;5&lt;/DataValue&gt;&lt;DataValue&gt;7&lt;/DataValue&gt;"; if either
        /// tag is missing, the definition is left as is.
        /// </summary>
        private void ModyfikujDefinicjePrzedZapisaniemDoPlikuKlauzuaIN() {
            int start = this.DefinicjaWydruku.ToUpper().IndexOf("<RSQUERYARG NAME=\"CDN_ZAZNACZENIA\">");
            if (start < 0) {
                return;
            }
            int end = this.DefinicjaWydruku.ToUpper().IndexOf("</RSQUERYARG>", start);
            if (end < 0) {
                return;
            }
            string wybraneObiekty = "";
            foreach (Object obj in this.Wydruk.Zaznaczenia) {
                int val = 0;
                // TypAndId selections contribute their Id; other items must convert to Int32.
                if (obj is TypAndId) {
                    TypAndId tid = (TypAndId)obj;
                    val = tid.Id;
                } else {
                    val = Convert.ToInt32(obj);
                }
                wybraneObiekty = wybraneObiekty + "<DataValue>" + val.ToString() + "</DataValue>";
            }
            this.DefinicjaWydruku = this.DefinicjaWydruku.Substring(0, start + "<RSQUERYARG NAME=\"CDN_ZAZNACZENIA\">".Length)
                                        + wybraneObiekty + this.DefinicjaWydruku.Substring(end);
        }

        /// <summary>
        /// Replaces everything from the filter opening tag up to its closing tag with a constant
        /// 1=1 expression, keeping the closing tag; without both tags nothing changes.
        /// </summary>
        private void ModyfikujDefinicjePrzedZapisaniemDoPlikuKlauzuaWhere() {
            int start = this.DefinicjaWydruku.ToUpper().IndexOf("<FILTER TEXT=");
            if (start < 0) {
                return;
            }
            int end = this.DefinicjaWydruku.ToUpper().IndexOf("</FILTER>", start);
            if (end < 0) {
                return;
            }
            this.DefinicjaWydruku = this.DefinicjaWydruku.Substring(0, start) +
                "<filter text=\"\"><expr><binaryExpr><e1><constVal value=\"1\">" +
                    "<type><integer/></type></constVal></e1><e2><constVal value=\"1\">" +
                    "<type><integer/></type></constVal></e2><kind>" +
                    "<cmp><eq/></cmp></kind></binaryExpr></expr>" +
                this.DefinicjaWydruku.Substring(end);
        }

        [Localizable(false)]
        private string StworzConnectString() {
            return "SERVER=" + m_svr + ";DATABASE=" + m_db +
                ";Persist Security Info=False;Trusted_Connection=" + (m_NT ? "yes" : "no") +
                ";UID=" + m_uid + ";PWD=" + m_pass.ToInsecureString() + ";";
        }

        /// <summary>
        /// Deletes the file only when it exists, so a missing output path is not an error.
        /// </summary>
        private void UsunPlik(string _fSpec) {
            System.IO.FileInfo info = new System.IO.FileInfo(_fSpec);
            if (info.Exists) {
                info.Delete();
            }
        }

        #region Eco

        /// <summary>
        /// Only in Eco mode: waits for the definition file to be closed (limit 30 passed to
        /// CzekajNaZamknietyPlik), ignores the result, then pauses two seconds.
        /// </summary>
        private void ZapewnijZapisPlikuDefinicjiZDodatkiemZmian(Wydruk wydruk, String nazwa) {
            if (wydruk.Eco) {
                AnalizyWydrukiService.CzekajNaZamknietyPlik(nazwa, 30, false);
                System.Threading.Thread.Sleep(2 * 1000);
            }
        }

        #endregion
    }

}
