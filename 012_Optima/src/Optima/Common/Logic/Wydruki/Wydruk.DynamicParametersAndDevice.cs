/*
 * Prepares a printout for running. It builds the set of dynamic parameters from the printout
 * definition and from its parameter text, then computes their values and display flags, and
 * decides whether a parameter dialog has to be raised. It also configures the output device and
 * publishes the CDN_* dynamic variables that depend on that device. ObsluzParametryDynamiczne
 * drives the parameter path: it loads complete data when needed, rebuilds and merges three
 * dictionaries through WczytajParametryDynamiczne, and evaluates them in
 * PrzeliczParametryDynamiczne_Priv before any dialog is shown. UstawUrzadzenie clones the chosen
 * device and, in COM mode, merges it with m_Urzadzenie_Nadwydruk before setting file, printer,
 * copy and eco variables.
 */
using CDNBase;
using ICDNBase;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Properties;
using Optima.Printing;
using Optima.Printing.sPrint;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Web;
using System.Printing;
using System.Security;
using System.Security.Principal;
using System.ServiceModel;
using System.Web.Services;
using System.Xml.Serialization;
using Optima.Base.Abstractions;

namespace Optima.Common.Logic.Wydruki
{
    public partial class Wydruk : INotifyPropertyChanged, ICloneable<Wydruk>, ICloneable
    {
        /// <summary>
        /// Repository that WypelnijTabeleKolejki and WyczyscTabeleKolejki delegate to. The setter
        /// only assigns when the reference differs.
        /// </summary>
        internal IRepozytoriumWydrukow RepozytoriumWydrukow
        {
            get { return repozytoriumWydrukow; }
            set
            {
                if (repozytoriumWydrukow != value)
                {
                    repozytoriumWydrukow = value;
                }
            }
        }

        /// <summary>
        /// Picks the queue GUID and turns it into the CDN_GUIDQ variable and the application
        /// filter. In temp-table selection mode with a non-empty m_ZazGUID, the selection GUID is
        /// reused, so the queue rows and the selection rows share one key. Otherwise a fresh GUID
        /// is generated.
        /// </summary>
        [Localizable(false)]
        private void WygenerujGUIDKolejki()
        {
            if (TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.TabelaTymczasowa && !String.IsNullOrEmpty(m_ZazGUID))
            {
                m_KolGUID = m_ZazGUID;
            }
            else
            {
                Guid guid = new Guid();
                guid = Guid.NewGuid();
                m_KolGUID = guid.ToString();
            }

            UstawZmiennaIParametrDynamiczny("CDN_GUIDQ", m_KolGUID, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeFilters);
            // Doubling single quotes keeps the value inside one SQL string literal; for example,
            // a'b becomes RpQ2_GUID = 'a''b'.
            FiltrAplikacji = "RpQ2_GUID = '" + m_KolGUID.Replace("'", "''") + "'";
            FiltrAplikacji = "RpQ2_GUID = '" + m_KolGUID.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Creates an empty DataTable when none exists, then hands the whole printout to the
        /// repository to fill the queue.
        /// </summary>
        private void WypelnijTabeleKolejki()
        {
            if (m_Kolejka == null)
            {
                m_Kolejka = new DataTable();
            }
            RepozytoriumWydrukow.WypelnijTabeleKolejki(this);
        }

        private void WyczyscTabeleKolejki()
        {
            RepozytoriumWydrukow.WyczyscTabeleKolejki(this);
        }

        /// <summary>
        /// Returns true when printing may go on without asking the user, or otherwise the result of
        /// the dialog event. Parameters are rebuilt and recomputed on every call that gets past the
        /// first early exit.
        /// </summary>
        private bool ObsluzParametryDynamiczne(bool wyswietlDialog)
        {
            if (!m_DaneKompletneZaladowane)
            {
                // An unsaved printout (ID 0) outside COM mode that is not GenRap returns at once,
                // without loading data or evaluating any parameter.
                if (!TrybCOM && ID == 0 && Typ != TypWydruku.GenRap)
                {
                    return true;
                }

                // Complete data is loaded only in COM mode or for a saved printout; an unsaved
                // GenRap outside COM goes on without loading.
                if (TrybCOM || ID != 0)
                {
                    LadujDaneKompletne(false);
                }
            }

            WczytajParametryDynamiczne();
            PrzeliczParametryDynamiczne_Priv(false);

            // With wyswietlDialog false, the parameters are still loaded and computed, so their
            // values are ready; only the dialog is skipped.
            if (!wyswietlDialog)
            {
                return true;
            }

            // Hidden here already reflects both the merge step and each HideExpression, so a
            // parameter that is hidden by either does not count.
            bool widocznyChoAby1Parametr = false;
            if (m_ParametryDynamiczne.Count > 0)
            {
                foreach (var parDynamiczny_item in m_ParametryDynamiczne)
                {
                    if (!parDynamiczny_item.Value.Hidden)
                    {
                        widocznyChoAby1Parametr = true;
                        break;
                    }
                }
            }
            if (!widocznyChoAby1Parametr)
            {
                return true;
            }

            // COM mode never raises the dialog, even when visible parameters exist.
            if (TrybCOM)
            {
                return true;
            }
            else
            {
                return WyswieltDialogParametrowDynamicznych();
            }
        }

        /// <summary>
        /// Tells whether a dialog would ask for anything. Unlike ObsluzParametryDynamiczne, it
        /// loads complete data whenever that data is missing, without checking ID or mode. It
        /// returns true as soon as one visible parameter has no key in _zmienneDynamiczne; for
        /// example, with visible A and B and a dictionary holding only A, the result is true. With
        /// no parameters, or none visible, it returns false. The dictionary must not be null when a
        /// visible parameter exists.
        /// </summary>
        public bool CzyBedziePytanieOParametryDynamiczne(IDictionary<string, DynamicVariable> _zmienneDynamiczne)
        {
            if (!m_DaneKompletneZaladowane)
            {
                LadujDaneKompletne(false);
            }

            WczytajParametryDynamiczne();
            PrzeliczParametryDynamiczne_Priv(false);

            bool czyBy1Parametr = false;
            if (m_ParametryDynamiczne.Count > 0)
            {
                foreach (var parDynamiczny_item in m_ParametryDynamiczne)
                {
                    if (!parDynamiczny_item.Value.Hidden)
                    {
                        DynamicVariable dynVar = null;
                        if (!_zmienneDynamiczne.TryGetValue(parDynamiczny_item.Key, out dynVar))
                        {
                            czyBy1Parametr = true;
                            break;
                        }
                    }
                }
            }

            return czyBy1Parametr;
        }

        /// <summary>
        /// Throws away all three dictionaries and recreates them empty, so each call starts from
        /// scratch. The order matters: definition first, then parameter text, then the merge. In
        /// KlauzulaIn mode a ZAZNACZENIA parameter with default true is added, unless the merge
        /// already produced one.
        /// </summary>
        private void WczytajParametryDynamiczne()
        {
            if (m_ParametryDynamiczneDef != null)
            {
                m_ParametryDynamiczneDef.Clear();
            }
            m_ParametryDynamiczneDef = null;
            m_ParametryDynamiczneDef = new Dictionary<string, DynamicParameter>();

            if (m_ParametryDynamicznePar != null)
            {
                m_ParametryDynamicznePar.Clear();
            }
            m_ParametryDynamicznePar = null;
            m_ParametryDynamicznePar = new Dictionary<string, DynamicParameter>();

            if (m_ParametryDynamiczne != null)
            {
                m_ParametryDynamiczne.Clear();
            }
            m_ParametryDynamiczne = null;
            m_ParametryDynamiczne = new Dictionary<string, DynamicParameter>();

            WczytajParametryDynamiczne_Definicja();
            WczytajParametryDynamiczne_Parametry();

            PolaczParametryDynamiczne();
            if (TypObslugiZaznaczen == TypObslugiZaznaczenWydrukow.KlauzulaIn)
            {
                WczytajParametryDynamiczne_DodajParametrObslugiZaznaczen(true);
            }
        }

        /// <summary>
        /// The WykonywaczWydruku is created once and reused across calls, and its parameter
        /// dictionary replaces the one just created.
        /// </summary>
        private void WczytajParametryDynamiczne_Definicja()
        {
            if (m_WykonywaczWydruku == null)
            {
                m_WykonywaczWydruku = new WykonywaczWydruku(this);
            }
            m_ParametryDynamiczneDef = m_WykonywaczWydruku.WczytajParametryDynamiczne();

            // dodajemy zaznaczenia
            string wydrukDefinicja = m_Definicja;
            // The *CDN_FiltrApp* placeholder is filled with the current application filter only
            // for XML and the two additional-function types, before the text is scanned for
            // ZAZNACZENIA(.
            if (Typ == TypWydruku.XML || Typ == TypWydruku.FunkcjaDodatkowaXML || Typ == TypWydruku.FunkcjaDodatkowaSkrypt)
            {
                wydrukDefinicja = wydrukDefinicja.Replace("*CDN_FiltrApp*", m_FiltrAplikacji);
            }
            // Any ZAZNACZENIA parameter created by this scan goes straight into
            // m_ParametryDynamiczne, ahead of the merge, and not into m_ParametryDynamiczneDef.
            WczytajParametryDynamiczne_DodajParametrObslugiZaznaczen(wydrukDefinicja, m_ParametryDynamiczneDef);
        }

        /// <summary>
        /// Unlike the definition, the parameter text gets the *CDN_FiltrApp* substitution for every
        /// printout type. It is then parsed by a DynamicExpressionManager that also receives the
        /// dynamic variables.
        /// </summary>
        private void WczytajParametryDynamiczne_Parametry()
        {
            string wydrukParametry = m_Parametry;
            wydrukParametry = wydrukParametry.Replace("*CDN_FiltrApp*", m_FiltrAplikacji);

            DynamicExpressionManager dynMan = new DynamicExpressionManager(wydrukParametry, m_ZmienneDynamiczne);
            m_ParametryDynamicznePar = dynMan.DynamicParameters;

            // dodajemy zaznaczenia
            WczytajParametryDynamiczne_DodajParametrObslugiZaznaczen(wydrukParametry, m_ParametryDynamicznePar);
        }

        /// <summary>
        /// Entries from the parameter text go in first and win on a shared key. A definition entry
        /// is added only when neither the parameter-text dictionary nor the merged dictionary
        /// already holds its key. Such an entry is hidden when a dynamic variable of the same name
        /// exists, because that variable will supply its value.
        /// </summary>
        private void PolaczParametryDynamiczne()
        {
            foreach (var parDynamiczny_item in m_ParametryDynamicznePar)
            {
                m_ParametryDynamiczne.Add(parDynamiczny_item.Key, parDynamiczny_item.Value);
            }

            foreach (var parDynamiczny_item in m_ParametryDynamiczneDef)
            {
                DynamicParameter parTemp = null;

                if (!m_ParametryDynamicznePar.TryGetValue(parDynamiczny_item.Key, out parTemp))
                {
                    //jezeli zdefiniowana jest zmienna dynamiczna, to dany parametr dynamiczny wydruku nie jest pokazywany
                    DynamicVariable dynVarTmp = null;

                    if (m_ZmienneDynamiczne != null && m_ZmienneDynamiczne.TryGetValue(parDynamiczny_item.Key, out dynVarTmp))
                    {
                        parDynamiczny_item.Value.Hidden = true;
                    }

                    if (!m_ParametryDynamiczne.TryGetValue(parDynamiczny_item.Key, out parTemp))
                    {
                        m_ParametryDynamiczne.Add(parDynamiczny_item.Key, parDynamiczny_item.Value);
                    }
                }
            }

            DynamicParameter parDynamiczny = null;
            // This hides the definition's CDN_ZAZNACZENIA object. When the parameter text has the
            // same key, the merged entry is the parameter-text object, and this flag does not
            // reach it.
            if (m_ParametryDynamiczneDef.TryGetValue("CDN_ZAZNACZENIA", out parDynamiczny))
            {
                parDynamiczny.Hidden = true;
            }
        }

        /// <summary>
        /// Acts only for XML printouts, and only when the given dictionary has no ZAZNACZENIA key.
        /// It looks for a ZAZNACZENIA( call in the text and reads an optional second argument as
        /// the default for the selection parameter.
        /// </summary>
        private void WczytajParametryDynamiczne_DodajParametrObslugiZaznaczen(string str, IDictionary<string, DynamicParameter> parametryDynamiczne)
        {
            if (Typ != TypWydruku.XML)
            {
                return;
            }

            DynamicParameter parDynamiczny = null;
            if (!parametryDynamiczne.TryGetValue("ZAZNACZENIA", out parDynamiczny))
            {
                DynamicExpressionManager dynMan = new DynamicExpressionManager(str, m_ZmienneDynamiczne);
                // The keyword is searched in an upper-cased copy, so its case does not matter. The
                // comma and the closing parenthesis are then searched in the original text,
                // starting from that index.
                int indexwyniku = dynMan.FindOutsideText("ZAZNACZENIA(", str.ToUpper(), 0);

                if (indexwyniku >= 0)
                {
                    bool zazDefault = true;
                    int idx1 = dynMan.FindOutsideText(",", str, indexwyniku);
                    int idx2 = dynMan.FindOutsideText(")", str, indexwyniku);
                    // A default is read only when a comma comes before the closing parenthesis
                    // with at least one character between them. For example, ZAZNACZENIA(x, false)
                    // yields " false", which is trimmed to false. When the comma comes after the
                    // parenthesis, the default stays true.
                    if (idx1 >= 0 && idx2 >= 0 && idx1 < idx2 - 1)
                    {
                        try
                        {
                            // Convert.ToBoolean on a string accepts only true or false, in any
                            // case. Text such as 0 throws, the exception is swallowed, and the
                            // default stays true.
                            zazDefault = Convert.ToBoolean(str.Substring(idx1 + 1, idx2 - idx1 - 1).Trim());
                        }
                        catch (Exception)
                        {
                        }
                    }
                    WczytajParametryDynamiczne_DodajParametrObslugiZaznaczen(zazDefault);
                }
            }
        }

        private void WczytajParametryDynamiczne_DodajParametrObslugiZaznaczen(bool zazDefault)
        {
            DynamicParameter parDynamiczny = null;
            if (m_ParametryDynamiczne.TryGetValue("ZAZNACZENIA", out parDynamiczny))
            {
                return;
            }

            string sZazDefault = (zazDefault ? "1" : "0");
            string prefiks = string.Empty;
            if (Typ == TypWydruku.GenRap)
            {
                // For GenRap the default is forced to 1 whatever zazDefault says, and H is
                // prefixed to the X type code.
                sZazDefault = "1";
                prefiks = "H";
            }

            parDynamiczny = new DynamicParameter("@PAR ?@" + prefiks + "X|Zaznaczenia|" + Wydruki_Resources.Zaznaczenia + ":" + sZazDefault + " @? MSG(" + Wydruki_Resources.Uwzględniaj_zaznaczenia + ") TIP(=MSG)PAR@");
            m_ParametryDynamiczne.Add("ZAZNACZENIA", parDynamiczny);
        }

        /// <summary>
        /// For each merged parameter, the value comes from the first source that applies: a dynamic
        /// variable with the same name, then the registry, then the value expression. With
        /// _tylkoPrzeliczWyrazenia true, all three sources are skipped, and only validation, hide,
        /// disable, upper-case and format are recomputed.
        /// </summary>
        private void PrzeliczParametryDynamiczne_Priv(bool _tylkoPrzeliczWyrazenia)
        {
            DynamicExpressionManager dynMan = new DynamicExpressionManager();

            foreach (var parDynamiczny_item in m_ParametryDynamiczne)
            {
                DynamicParameter parDynamiczny = parDynamiczny_item.Value;
                bool czyKontynuowac = false;

                if (!czyKontynuowac && m_ZmienneDynamiczne != null && !_tylkoPrzeliczWyrazenia)
                {
                    if (m_ZmienneDynamiczne.ContainsKey(parDynamiczny.Name))
                    {
                        DynamicVariable dynVar = null;
                        if (m_ZmienneDynamiczne.TryGetValue(parDynamiczny.Name, out dynVar))
                        {
                            // A matching dynamic variable is copied into the parameter, which is
                            // marked as inherited. czyKontynuowac then blocks both the registry
                            // read and the expression for this parameter.
                            dynMan.DynVar2DynPar(dynVar, parDynamiczny);
                            parDynamiczny.ValueSetByInheritance = true;
                            czyKontynuowac = true;
                        }
                    }
                }

                if (!czyKontynuowac && parDynamiczny.ValueReadFromRegistry && !_tylkoPrzeliczWyrazenia)
                {
                    // The registry read is keyed by the category Wydruki, whether the printout is
                    // standard, and its ID.
                    parDynamiczny.ReadValueFromRegistry("Wydruki", Standardowy, false, ID);
                }

                // A value already taken from the registry takes precedence over the expression,
                // and the expression is evaluated only when it references parameter calls.
                if (!czyKontynuowac && !parDynamiczny.ValueReadFromRegistrySet && !_tylkoPrzeliczWyrazenia && parDynamiczny.ValueExpressionContainsParametersCalls)
                {
                    parDynamiczny.Value = ObliczWyrazenie(parDynamiczny.ValueExpression);
                    // For date and time types, the computed value is passed through Cla2DateTime
                    // to fill DateTimeValue; a null Value gives the empty call Cla2DateTime().
                    if (parDynamiczny.ValueType == DynamicParameterValueType.Date ||
                        parDynamiczny.ValueType == DynamicParameterValueType.Time ||
                        parDynamiczny.ValueType == DynamicParameterValueType.DateTime)
                    {
                        DynamicExpression tempDynExpr = new DynamicExpression(null);
                        tempDynExpr.DynamicVariables = m_ZmienneDynamiczne;
                        parDynamiczny.DateTimeValue = Convert.ToDateTime(tempDynExpr.Evaluate("Cla2DateTime(" + parDynamiczny.Value?.ToString() + ")", m_ZmienneDynamiczne, false));
                    }
                }

                // These conditions are evaluated against the whole merged dictionary, which may
                // include values that were already computed earlier in this same loop.
                if (parDynamiczny.ValidationExpression != null)
                {
                    parDynamiczny.ValidationResult = ObliczWyrazenieBool(parDynamiczny.ValidationExpression);
                }

                if (parDynamiczny.HideExpression != null)
                {
                    // This overwrites the Hidden flag set during the merge, so a parameter hidden
                    // because of a same-named variable becomes visible again if its hide
                    // expression yields false.
                    parDynamiczny.Hidden = ObliczWyrazenieBool(parDynamiczny.HideExpression);
                }

                if (parDynamiczny.DisableExpression != null)
                {
                    parDynamiczny.Disabled = ObliczWyrazenieBool(parDynamiczny.DisableExpression);
                }

                if (parDynamiczny.UpperCaseExpression != null)
                {
                    parDynamiczny.UpperCase = ObliczWyrazenieBool(parDynamiczny.UpperCaseExpression);
                }

                DynamicExpressionManager dynManValue = new DynamicExpressionManager();
                dynManValue.DynamicVariables = m_ZmienneDynamiczne;

                // Without a FormatExpression, the current Format string is itself expanded and
                // stored back, so every pass replaces it with its computed form.
                if (parDynamiczny.FormatExpression != null)
                {
                    parDynamiczny.Format = dynManValue.ComputeExpressionsOnly(parDynamiczny.FormatExpression, m_ParametryDynamiczne, m_Zaznaczenia);
                }
                else
                {
                    parDynamiczny.Format = dynManValue.ComputeExpressionsOnly(parDynamiczny.Format, m_ParametryDynamiczne, m_Zaznaczenia);
                }
            }
        }
        /// <summary>
        /// Hands the parameters, dynamic variables and selections to the parameter event through
        /// its event args, and returns the Wynik left on those args.
        /// </summary>
        private bool WyswieltDialogParametrowDynamicznych()
        {
            ParametryWydrukuEventArgs p = new ParametryWydrukuEventArgs(this, m_ParametryDynamiczne, m_ZmienneDynamiczne, m_Zaznaczenia);
            OnUstawParametryWydruku(p);
            return p.Wynik;
        }

        /// <summary>
        /// A null expression gives an empty string; otherwise the expression is computed against
        /// the merged parameters and the selections.
        /// </summary>
        private object ObliczWyrazenie(string str)
        {
            string retValue = string.Empty;
            if (str == null)
            {
                return retValue;
            }
            DynamicExpressionManager dynMan = new DynamicExpressionManager(str, m_ZmienneDynamiczne);
            retValue = dynMan.Compute(str, m_ParametryDynamiczne, m_Zaznaczenia);
            return retValue;
        }

        /// <summary>
        /// A null expression counts as true, and there is no selections argument here, unlike in
        /// ObliczWyrazenie.
        /// </summary>
        private bool ObliczWyrazenieBool(string str)
        {
            if (str == null)
            {
                return true;
            }
            DynamicExpressionManager dynMan = new DynamicExpressionManager(str, m_ZmienneDynamiczne);
            return dynMan.ComputeBool(str, m_ParametryDynamiczne);
        }

        /// <summary>
        /// Reads and writes IsFinished directly; there is no separate storage behind this property.
        /// </summary>
        public bool CanViewExportedFile
        {
            get { return IsFinished; }
            set { IsFinished = value; }
        }

        /// <summary>
        /// Clones u, so later changes do not touch the caller's device. In COM mode with an
        /// override device set, the clone is merged with that override. The method then fills in
        /// the default type, default printer and archive copy settings, and publishes the CDN_*
        /// variables derived from the device. u must not be null.
        /// </summary>
        private void UstawUrzadzenie(UrzadzenieWydruku u)
        {
            m_Urzadzenie = (UrzadzenieWydruku)u.Clone();
            if (m_TrybCOM && m_Urzadzenie_Nadwydruk != null)
            {
                // When the override is a BI point export, only the BIPoint flag is copied, and all
                // other merging in this branch is skipped.
                if (isBIPoint(m_Urzadzenie_Nadwydruk))
                {
                    m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint = true;
                }
                else
                {
                    // When both devices are other printers and the chosen printer name is empty or
                    // equal to the override's, the override's parameters are cloned in. The
                    // device's own copy-to-database settings are kept, and explicit settings are
                    // reapplied: copies when IloscKopii is not 0, collation when it was changed,
                    // margins when not -1, and the export file and format when u had a file.
                    if (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna && m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna)
                    {
                        string pn_Urzadzenie = m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.PrinterName;
                        string pn_Urzadzenie_Nadwydruk = m_Urzadzenie_Nadwydruk.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.PrinterName;
                        if (string.IsNullOrEmpty(pn_Urzadzenie) || pn_Urzadzenie == pn_Urzadzenie_Nadwydruk)
                        {
                            UrzadzenieWydrukuParametryZapisuKopiiDoBazy pZapiskopii_Urzadzenie = m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy;
                            m_Urzadzenie.ParametryUrzadzenia = (UrzadzenieWydrukuParametry)m_Urzadzenie_Nadwydruk.ParametryUrzadzenia.Clone();
                            m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy = pZapiskopii_Urzadzenie;
                            if (IloscKopii != 0)
                            {
                                m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.Copies = IloscKopii;
                            }
                            if (m_ZmienionoSortujKopie)
                            {
                                m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.Collate = SortujKopie;
                            }
                            if (MarginesL != -1)
                            {
                                m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.DefaultPageSettings.Margins.Left = MarginesL;
                            }
                            if (MarginesG != -1)
                            {
                                m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.DefaultPageSettings.Margins.Top = MarginesG;
                            }
                            if (!string.IsNullOrEmpty(u.ParametryUrzadzenia.ParametryPlikuEksp.Plik))
                            {
                                m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format = u.ParametryUrzadzenia.ParametryPlikuEksp.Format;
                                m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik = u.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
                            }
                        }
                    }
                    // The checks run in order e-mail, export file, database save, so the first
                    // match wins. For example, an e-mail override with a database-save device
                    // turns the device into an export file set up for e-mail.
                    if (m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail)
                    {
                        if (m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.EMail)
                        {
                            m_Urzadzenie.TypUrzadzenia = UrzadzenieWydrukuTyp.PlikEksp;
                        }
                        UstawUrzadzeniePlikEkspDlaEMail(m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp);
                    }
                    else if (m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp)
                    {
                        UstawUrzadzeniePlikEksp(m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp);
                    }
                    else if (m_Urzadzenie_Nadwydruk.TypUrzadzenia == UrzadzenieWydrukuTyp.ZapisDoBazy || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ZapisDoBazy)
                    {
                        if (m_Urzadzenie.TypUrzadzenia != UrzadzenieWydrukuTyp.ZapisDoBazy)
                        {
                            m_Urzadzenie.TypUrzadzenia = UrzadzenieWydrukuTyp.PlikEksp;
                        }
                        UstawUrzadzeniePlikEkspDlaZapisuDoBazy(m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp);
                    }
                    // A default-printer or export-file device without a target file takes both the
                    // file and the format from the override.
                    if ((m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp) && string.IsNullOrEmpty(m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik))
                    {
                        m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format = m_Urzadzenie_Nadwydruk.ParametryUrzadzenia.ParametryPlikuEksp.Format;
                        m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik = m_Urzadzenie_Nadwydruk.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
                    }
                }
            }
            else if (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp)
            {
                UstawUrzadzeniePlikEksp(m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp);
            }

            // A type left at the enum default is replaced by DomyslnyTypUrzadzenia before the
            // checks below run.
            if (m_Urzadzenie.TypUrzadzenia == default(UrzadzenieWydrukuTyp))
            {
                m_Urzadzenie.TypUrzadzenia = DomyslnyTypUrzadzenia;
            }

            if (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna)
            {
                Drukarka = DrukarkaDomyslna;
            }

            // jeżeli trzeba wydrukować do archiwum
            if ((m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaDomyslna || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.DrukarkaInna || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.EMail || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep) &&
            ((KopiaEl || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.ePracownik || eTeczka || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eTeczka || m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.eSklep) && string.IsNullOrEmpty(m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy.Plik)) ||
            (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp != null && m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint))
            {
                if (m_Urzadzenie.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp != null && m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint)
                {
                    UstawUrzadzeniePlikEkspDlaZapisuDoBazy(m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp);
                }
                else
                {
                    UstawUrzadzenieZapisuKopiiElektronicznejDoBazy(m_Urzadzenie.ParametryUrzadzenia.ParametryZapisuKopiiDoBazy);
                }
            }
            UstawZmiennaIParametrDynamiczny("CDN_Urzadzenie", Convert.ToInt32(m_Urzadzenie.TypUrzadzenia), DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.RuntimeOther);
            // CDN_Drukarka carries the printer name only for devices that print to a printer;
            // otherwise it is empty.
            if (WydrukNaDrukarke(m_Urzadzenie))
            {
                UstawZmiennaIParametrDynamiczny("CDN_Drukarka", m_Urzadzenie.ParametryUrzadzenia.ParametryDrukarki.PrinterSettings.PrinterName, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeOther);
            }
            else
            {
                UstawZmiennaIParametrDynamiczny("CDN_Drukarka", string.Empty, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeOther);
            }

            // Splits the target file into a name and an extension; for example, C:\a\b.pdf gives
            // C:\a\b and pdf. A name without an extension gives the whole name and an empty
            // extension, and a null file is handled as empty.
            if (m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp != null)
            {
                string plikDocelowy = m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Plik;
                if (string.IsNullOrEmpty(plikDocelowy))
                {
                    plikDocelowy = string.Empty;
                }
                if (!m_TrybCOM)
                {
                    if (Typ == TypWydruku.XML || Typ == TypWydruku.FunkcjaDodatkowaXML || Typ == TypWydruku.FunkcjaDodatkowaSkrypt)
                    {
                        // For XML types outside COM mode, backslashes are doubled. The doubled
                        // value is also the one split into name and extension below.
                        plikDocelowy = plikDocelowy.Replace(@"\", @"\\");
                    }
                }
                UstawZmiennaIParametrDynamiczny("CDN_PlikDocelowy", plikDocelowy, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeOther);

                string plikRozsz = Path.GetExtension(plikDocelowy);
                string plikBezRozsz = string.Empty;

                if (!string.IsNullOrEmpty(plikRozsz))
                {
                    plikBezRozsz = plikDocelowy.Substring(0, plikDocelowy.Length - plikRozsz.Length);
                }
                else
                {
                    plikBezRozsz = plikDocelowy;
                }
                UstawZmiennaIParametrDynamiczny("CDN_PlikDocelowyBezRozszerzenia", plikBezRozsz, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeOther);
                UstawZmiennaIParametrDynamiczny("CDN_PlikDocelowyRozszerzenie", plikRozsz.Length > 0 ? plikRozsz.Substring(1) : string.Empty, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeOther);
            }

            if (m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp != null)
            {
                UstawZmiennaIParametrDynamiczny("CDN_FormatPlikuDocelowego", m_Urzadzenie.ParametryUrzadzenia.ParametryPlikuEksp.Format, DynamicVariableValueType.Text, DynamicVariableValueRange.RuntimeOther);
            }

            // The copy number variable starts at 0 each time a device is set.
            UstawZmiennaIParametrDynamiczny("CDN_NrKopii", 0, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.RuntimeOther);

            // When the shared setting WydrukiTrybEcoWspolny is non-empty and not 0, the global
            // WydrukiTrybEco decides, by the same rule. Otherwise the printout's own m_Eco is
            // used; for example, shared 1 with global 0 gives false.
            bool eco = false;
            string trybEcoWspolny = OptimaContext.Instance.ConfigAccess.GetValue("WydrukiTrybEcoWspolny");
            bool isTrybEcoWspolny;

            if (string.IsNullOrEmpty(trybEcoWspolny) || trybEcoWspolny == "0")
            { isTrybEcoWspolny = false; }
            else
            { isTrybEcoWspolny = true; }

            if (isTrybEcoWspolny)
            {
                string trybEco = OptimaContext.Instance.ConfigAccess.GetValue("WydrukiTrybEco");
                if (string.IsNullOrEmpty(trybEco) || trybEco == "0")
                {
                    eco = false;
                }
                else
                {
                    eco = true;
                }
            }
            else
            {
                eco = m_Eco;
            }
            UstawZmiennaIParametrDynamiczny("CDN_TrybDrukowania", eco, DynamicVariableValueType.Boolean, DynamicVariableValueRange.RuntimeOther);

            // For XML types outside COM mode, the configured device is stored as the override for
            // later calls.
            if (!m_TrybCOM)
            {
                if (Typ == TypWydruku.XML || Typ == TypWydruku.FunkcjaDodatkowaXML || Typ == TypWydruku.FunkcjaDodatkowaSkrypt)
                {
                    m_Urzadzenie_Nadwydruk = m_Urzadzenie;
                }
            }
        }

        /// <summary>
        /// Returns true only for an export-file device whose parameters and export parameters exist
        /// and have BIPoint set; a null device gives false.
        /// </summary>
        private bool isBIPoint(UrzadzenieWydruku u)
        {
            return
                u != null && u.TypUrzadzenia == UrzadzenieWydrukuTyp.PlikEksp && u.ParametryUrzadzenia != null && u.ParametryUrzadzenia.ParametryPlikuEksp != null && u.ParametryUrzadzenia.ParametryPlikuEksp.BIPoint;
        }

        /// <summary>
        /// Turns on the electronic copy with iBard24 as its location, and logs at debug level.
        /// </summary>
        private void WymusKopieEl()
        {
            logInfo("Wymuszenie ustawienie kopii elektronicznej w IBard24", LogInfoLevel.Debug);
            KopiaEl = true;
            KopiaElGdzie = ArchiwumPlikuWynikowegoWydruku.iBard24;
        }

        /// <summary>
        /// Reads the printer name from the cached PrinterSettings. Any exception, including a
        /// missing cache object, gives null.
        /// </summary>
        private string DrukarkaDomyslnaWindows
        {
            get
            {
                string nazwaDrukarki = null;
                PrinterSettings ps = OptimaContext.Instance.PrintoutsCache.printerSettings;
                try { nazwaDrukarki = ps.PrinterName; } catch { }
                return nazwaDrukarki;
            }
        }
        /// <summary>
        /// Lists the local and connected print queues and compares each FullName with the given
        /// name using exact, case-sensitive equality. It returns false when nothing matches or no
        /// queues exist.
        /// </summary>
        private bool CzyDrukarkaIstnieje(string drukarka)
        {
            bool czyDrukarkaIstnieje = false;
            logInfo(string.Format("Przed sprawdzeniem czy drukarka {0} istnieje.", drukarka), LogInfoLevel.Debug);
            LocalPrintServer printServer = new LocalPrintServer();
            PrintQueueCollection printQueuesOnLocalServer = printServer.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections });
            foreach (PrintQueue printer in printQueuesOnLocalServer)
            {
                string drukarkaInna = printer.FullName;
                logInfo(string.Format("Sprawdzamy czy drukarka {0} istnieje; porównanie z drukarką {1}.", drukarka, drukarkaInna), LogInfoLevel.Debug);
                if (drukarkaInna == drukarka)
                {
                    czyDrukarkaIstnieje = true;
                    break;
                }
            }
            logInfo(string.Format("Po sprawdzeniu czy drukarka {0} istnieje.", drukarka), LogInfoLevel.Debug);
            return czyDrukarkaIstnieje;
        }

        /// <summary>
        /// Shares storage with IsPdfMergeEnabled, so setting either one changes both.
        /// </summary>
        public bool NieSprawdzajUprawnien
        {
            get { return IsPdfMergeEnabled; }
            set { IsPdfMergeEnabled = value; }
        }

        /// <summary>
        /// Throws only when all four hold: the printout is standard, it is in edit mode, the check
        /// is not switched off, and supervisor mode is off.
        /// </summary>
        private void SprawdzUprawnienia()
        {
            if (Standardowy && TrybEdycji && !NieSprawdzajUprawnien && !OptimaContext.Instance.SupervisorMode)
            {
                throw new InvalidOperationException(Wydruki_Resources.Użytkownik_nie_może_modyfikować_wszystkich_właściwości_wydruku_standardowego);
            }
        }

        /// <summary>
        /// Joins two filter conditions with AND, wrapping each in parentheses; for example, A=1 and
        /// B=2 give (A=1) AND (B=2). An empty side yields the other unchanged, and two empty sides
        /// yield an empty string. Only the exact empty string counts as missing, because the
        /// comparison is with String.Empty.
        /// </summary>
        [Localizable(false)]
        private string ScalWarunki(string w1, string w2)
        {
            string warunek = String.Empty;
            if (w1 != String.Empty)
            {
                if (w2 != String.Empty)
                {
                    warunek = "(" + w1 + ") AND (" + w2 + ")";
                }
                else
                {
                    warunek = w1;
                }
            }
            else if (w2 != String.Empty)
            {
                warunek = w2;
            }
            return warunek;
        }

    }
}
