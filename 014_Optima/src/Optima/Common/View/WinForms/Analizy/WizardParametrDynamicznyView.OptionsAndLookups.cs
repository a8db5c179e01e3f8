/*
 * Keeps the wizard's editors and its dynamicParameter in step for time and date presets, option
 * header/index pairs, SQL dropdown templates and lookup lists. The restore methods
 * (ApplyExpressionSelection, ApplyPresetSelection, LoadOptionsIntoEditors, SelectComplexValueItem,
 * RestoreLookupSelection) read the parameter and set controls. The event handlers read controls
 * and write ValueExpression, Value, Options, the ComplexValue fields or Lookup back to it. Most
 * handlers end with RefreshSource, and the time path first rebuilds Source through MakeSource and
 * ParseSource before reading DateTimeValue. The fields savedValue and cachedExpression keep a
 * literal value or a custom expression across preset switches, so choosing the own or custom entry
 * can bring it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using DevExpress.XtraEditors;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    /// Wizard dla parametrów dynamicznych
    /// </summary>
    public partial class WizardParametrDynamicznyView : OpRibbonForm, IWizardParametrDynamicznyView
    {

        #region Ustawienia

        /// <summary>
        /// Obsługa panel wyrażenie
        /// </summary>
        private void ApplyExpressionSelection()
        {
            // Ustawienie źródła parametru wyrażenie
            if (this.dynamicParameter.ValueType == DynamicParameterValueType.Time)
            {

                // Źródło jest określone
                if (!string.IsNullOrEmpty(this.dynamicParameter.ValueExpression))
                {
                    // Ustaw źródło jako wyrażenie
                    switch (this.dynamicParameter.ValueExpression)
                    {
                        // Only "{Clock()}" maps to a named time preset, at list index 1; the
                        // assignment writes back the same string, so the expression itself is left
                        // unchanged.
                        case "{Clock()}":
                            this.dynamicParameter.ValueExpression = "{Clock()}";

                            // Zaznacz pozycję wyrażenie 1
                            this.timePresetListBox.SelectedIndex = 1;
                            break;

                        // Any other non-empty expression counts as custom and selects index 2; it
                        // is kept in cachedExpression, the same field OnPresetSelectionChanged
                        // reads back when its index 6 is chosen.
                        default:
                            // Zapisz wyrażenie kliknięcia dla możliwości powrotu
                            this.cachedExpression = this.dynamicParameter.ValueExpression;

                            // Zaznacz pozycję wyrażenie własne
                            this.timePresetListBox.SelectedIndex = 2;
                            break;
                    }
                }

                // Nie określone - pusta wartość
                if (this.dynamicParameter.ValueType == DynamicParameterValueType.Time && string.IsNullOrEmpty(this.dynamicParameter.ValueExpression))
                {
                    // An empty expression means the parameter holds a literal value, which goes to
                    // savedValue. The null check keeps an earlier saved value from being
                    // overwritten by null. The switch above never empties the expression, so this
                    // branch and the switch never both run.
                    if (this.dynamicParameter.Value != null) this.savedValue = this.dynamicParameter.Value;
                    this.timePresetListBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Obsługa panel data
        /// </summary>
        private void ApplyPresetSelection()
        {
            // Ustawienie źródła parametru wyrażenie
            if (this.dynamicParameter.ValueType == DynamicParameterValueType.Date && !string.IsNullOrEmpty(this.dynamicParameter.ValueExpression))
            {
                // Ustaw źródło jako wyrażenie
                switch (this.dynamicParameter.ValueExpression)
                {
                    // Each known date expression maps to a fixed list index from 1 to 5. These
                    // strings must match, character for character, the ones
                    // OnPresetSelectionChanged writes; otherwise a reopened parameter falls to
                    // default and shows as custom (index 6).
                    case "{NOW()}":
                        this.dynamicParameter.ValueExpression = "{NOW()}";

                        // Zaznacz pozycję data 1
                        this.extraPresetListBox.SelectedIndex = 1;
                        break;

                    case "{DT({DateClwFirstDay('m')},0,0,0,0,0)}":
                        this.dynamicParameter.ValueExpression = "{DT({DateClwFirstDay('m')},0,0,0,0,0)}";

                        // Zaznacz pozycję data 2
                        this.extraPresetListBox.SelectedIndex = 2;
                        break;
                    case "{DT({DateClwLastDay('m')},0,0,0,0,0)}":
                        this.dynamicParameter.ValueExpression = "{DT({DateClwLastDay('m')},0,0,0,0,0)}";

                        // Zaznacz pozycję data 3
                        this.extraPresetListBox.SelectedIndex = 3;
                        break;
                    case "{DT({DateClwFirstDay('Y')},0,0,0,0,0)}":
                        this.dynamicParameter.ValueExpression = "{DT({DateClwFirstDay('Y')},0,0,0,0,0)}";

                        // Zaznacz pozycję data 4
                        this.extraPresetListBox.SelectedIndex = 4;
                        break;
                    case "{DT({DateClwLastDay('Y')},0,0,0,0,0)}":
                        this.dynamicParameter.ValueExpression = "{DT({DateClwLastDay('Y')},0,0,0,0,0)}";

                        // Zaznacz pozycję data 5
                        this.extraPresetListBox.SelectedIndex = 5;
                        break;
                    // An unrecognised date expression is treated as custom: it is kept in
                    // cachedExpression so that selecting index 6 again restores it instead of
                    // losing it.
                    default:
                        // Zapisz wyrażenie kliknięcia dla możliwości powrotu
                        this.cachedExpression = this.dynamicParameter.ValueExpression;

                        // Zaznacz pozycję data 6
                        this.extraPresetListBox.SelectedIndex = 6;
                        break;
                }
            }

            // Nie określone - pusta wartość
            if (this.dynamicParameter.ValueType == DynamicParameterValueType.Date && string.IsNullOrEmpty(this.dynamicParameter.ValueExpression))
            {
                // The date case mirrors the time case: the literal value is saved only when
                // non-null, and index 0 (own value) is selected.
                if (this.dynamicParameter.Value != null) this.savedValue = this.dynamicParameter.Value;
                this.extraPresetListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Zmiana wybranego szablonu daty
        /// </summary>
        private void OnPresetSelectionChanged(object sender, EventArgs e)
        {
            // The selected index decides ValueExpression; indexes 1 to 5 write the same strings
            // ApplyPresetSelection recognises. For example, index 3 sets ValueExpression to
            // "{DT({DateClwLastDay('m')},0,0,0,0,0)}", and reopening the parameter selects index 3
            // again.
            switch (this.extraPresetListBox.SelectedIndex)
            {
                // 'własne'
                case 0:
                    // Index 0 changes the parameter only when ControlType is Time. The expression
                    // is cleared so the parameter holds a literal, taken from savedValue or, when
                    // nothing was saved, from evaluating "{NOW()}" once.
                    if (dynamicParameter.ControlType == DynamicParameterControlType.Time)
                    {
                        if (this.savedValue == null)
                        {
                            // The expression is evaluated with an empty variable dictionary at
                            // this moment; its result is stored as a fixed string value, not as an
                            // expression, so it does not move with the clock afterwards.
                            DynamicExpression now = new DynamicExpression(null, "{NOW()}", new Dictionary<string, DynamicVariable>());
                            this.dynamicParameter.Value = Convert.ToString(now.Evaluate(false));
                            this.dynamicParameter.ValueExpression = null;
                        }
                        else
                        {
                            // A value saved by ApplyPresetSelection or ApplyExpressionSelection is
                            // restored here, so toggling to a preset and back to index 0 does not
                            // lose the user's literal.
                            this.dynamicParameter.Value = this.savedValue;
                            this.dynamicParameter.ValueExpression = null;
                        }
                    }

                    break;

                // now()
                case 1:
                    this.dynamicParameter.ValueExpression = "{NOW()}";
                    break;

                // pierwszyDzien m
                case 2:
                    this.dynamicParameter.ValueExpression = "{DT({DateClwFirstDay('m')},0,0,0,0,0)}";
                    break;

                // ostatniDzien m
                case 3:
                    this.dynamicParameter.ValueExpression = "{DT({DateClwLastDay('m')},0,0,0,0,0)}";
                    break;

                // pierwszyDzien Y
                case 4:
                    this.dynamicParameter.ValueExpression = "{DT({DateClwFirstDay('Y')},0,0,0,0,0)}";
                    break;

                // ostatniDzien Y
                case 5:
                    this.dynamicParameter.ValueExpression = "{DT({DateClwLastDay('Y')},0,0,0,0,0)}";
                    break;

                // kliknięcie
                case 6:
                    // Index 6 restores the custom expression remembered in cachedExpression. When
                    // none was remembered, the current time becomes a literal value and the
                    // expression is cleared. This value is stored as returned by Evaluate, without
                    // the string conversion used for index 0.
                    if (dynamicParameter.ControlType == DynamicParameterControlType.Time)
                    {
                        // Gdy nie podano wyrażenia kliknięcia - bieżąca data
                        if (string.IsNullOrEmpty(this.cachedExpression))
                        {
                            DynamicExpression now = new DynamicExpression(null, "{NOW()}", new Dictionary<string, DynamicVariable>());
                            this.dynamicParameter.Value = now.Evaluate(false);
                            this.dynamicParameter.ValueExpression = null;
                        }
                        else this.dynamicParameter.ValueExpression = this.cachedExpression;
                    }
                    break;

                default:
                    break;
            }

            // For Time controls the rest of the editor is refreshed in a fixed order. The
            // expression is shown in uxWartoscPoczatkowa, which goes empty for a literal. Source
            // is rebuilt from the parameter fields, then parsed back so DateTimeValue reflects the
            // new choice before it is pushed into the time editor. ParseSource is skipped when
            // MakeSource returns an empty source.
            if (dynamicParameter.ControlType == DynamicParameterControlType.Time)
            {
                this.uxWartoscPoczatkowa.Text = this.dynamicParameter.ValueExpression;
                this.dynamicParameter.Source = this.dynamicParameter.MakeSource();
                if (!string.IsNullOrEmpty(this.dynamicParameter.Source)) this.dynamicParameter.ParseSource();
                ((OpTimeEdit)this.valueEditor).EditValue = this.dynamicParameter.DateTimeValue;

                // RefreshSource runs last, so it sees the Source rebuilt above.
                this.RefreshSource();
            }
        }

        #endregion

        #region Źrodło danych, nagłowek

        /// <summary>
        /// Pobranie wszystkich parametrów ze zmiennej Options
        /// </summary>
        private void LoadOptionsIntoEditors()
        {
            // Null Options leaves all ten option boxes as they are; nothing is cleared.
            if (this.dynamicParameter.Options != null)
            {
                // i numbers the entries from 1 in dictionary enumeration order, and only entries 1
                // to 5 reach a pair of boxes. For example, with seven entries the sixth and
                // seventh are not shown, and a later OnSaveOptionsClick rebuilds Options from the
                // five boxes only, so they drop out.
                int i = 1;
                foreach (KeyValuePair<string, object> entry in this.dynamicParameter.Options)
                {
                    if (i == 1)
                    {
                        this.uxTekstOpcja1.Text = entry.Key;
                        // Convert.ToString turns a null option value into an empty string, so the
                        // value box is cleared rather than failing.
                        this.uxWartoscOpcja1.Text = Convert.ToString(entry.Value);
                    }
                    if (i == 2)
                    {
                        this.uxTekstOpcja2.Text = entry.Key;
                        this.uxWartoscOpcja2.Text = Convert.ToString(entry.Value);
                    }
                    if (i == 3)
                    {
                        this.uxTekstOpcja3.Text = entry.Key;
                        this.uxWartoscOpcja3.Text = Convert.ToString(entry.Value);
                    }
                    if (i == 4)
                    {
                        this.uxTekstOpcja4.Text = entry.Key;
                        this.uxWartoscOpcja4.Text = Convert.ToString(entry.Value);
                    }
                    if (i == 5)
                    {
                        this.uxTekstOpcja5.Text = entry.Key;
                        this.uxWartoscOpcja5.Text = Convert.ToString(entry.Value);
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Zapis nagłówków i indeksów do Options
        /// </summary>
        private void OnSaveOptionsClick(object sender, EventArgs e)
        {
            // Funkcja do pobierania nagłównka i indexu
            Dictionary<string, dynamic> nagl = new Dictionary<string, dynamic>();

            // Nagłówek 1
            this.AddOptionPair(nagl, this.uxTekstOpcja1, this.uxWartoscOpcja1, 1);

            // Nagłówek 2
            this.AddOptionPair(nagl, this.uxTekstOpcja2, this.uxWartoscOpcja2, 2);

            // Nagłówek 3
            this.AddOptionPair(nagl, this.uxTekstOpcja3, this.uxWartoscOpcja3, 3);

            // Nagłówek 4
            this.AddOptionPair(nagl, this.uxTekstOpcja4, this.uxWartoscOpcja4, 4);

            // Nagłówek 5
            this.AddOptionPair(nagl, this.uxTekstOpcja5, this.uxWartoscOpcja5, 5);

            // Options is replaced by a new dictionary, not merged. A pair with an empty header is
            // left out, and a repeated header is rejected inside AddOptionPair, so the result
            // holds at most five distinct headers.
            this.dynamicParameter.Options = nagl;

            // The preview source is refreshed, then the radio group items are rebuilt, so the
            // value editor offers the new options.
            this.RefreshSource();
            this.FillRadioGroupItems();
        }

        /// <summary>
        /// Dodanie pary nagłówek - indeks
        /// </summary>
        private void AddOptionPair(Dictionary<string, dynamic> struchura, OpTextBox nagowek, OpTextBox index, int k)
        {
            // Dictionary.Add throws on a header already present, and the catch turns that into a
            // warning. The catch takes any exception, not only the duplicate-key one.
            try
            {
                // An empty header skips the whole pair, even when its index box holds text.
                if (!string.IsNullOrEmpty(nagowek.Text))
                {
                    // An empty index defaults to the slot number k, stored as an int and written
                    // back to the box. A typed index is stored as its string, so Options can hold
                    // int and string values side by side. For example, header "A" in slot 3 with
                    // an empty index gives ("A", 3), and the box then shows "3".
                    if (string.IsNullOrEmpty(index.Text))
                    {
                        // Domyślny indeks
                        struchura.Add(nagowek.Text, k);

                        // Nie moze byc pusty
                        index.Text = Convert.ToString(k);
                    }
                    else
                    {
                        // Podany indeks
                        struchura.Add(nagowek.Text, index.Text);
                    }
                }
            }
            catch
            {
                // Powtórzony nagłówek
                nagowek.EditValue = nagowek.OldEditValue;
                // Both boxes return to the values they held before the current edit, so the
                // rejected header is no longer shown.
                index.EditValue = index.OldEditValue;
                // A warning is shown and the method returns normally; the caller still stores the
                // dictionary without the rejected pair.
                this.Context.ViewManager.ShowMessage(global::Optima.Common.Messages.MessageType.Warning, Properties.Analizy_Resources.WizardParametrDynamicznyView_Elementy_nie_moga_sie_powtarzac);
            }
        }

        /// <summary>
        /// Słownik Netto, Brutto
        /// </summary>
        private void FillNettoBruttoOptions(object sender, EventArgs e)
        {
            // Only template index 1 acts; any other selection leaves the boxes and Options
            // untouched.
            if (this.uxWzorzecOpcje.SelectedIndex == 1)
            {
                // A new dictionary is built here instead of going through OnSaveOptionsClick, so
                // FillRadioGroupItems is not called by this path.
                Dictionary<string, dynamic> netto = new Dictionary<string, dynamic>();

                this.uxTekstOpcja1.Text = Properties.Analizy_Resources.WizardParametrDynamicznyView__Netto;
                this.uxWartoscOpcja1.Text = "1";

                this.uxTekstOpcja2.Text = Properties.Analizy_Resources.WizardParametrDynamicznyView__Brutto;
                this.uxWartoscOpcja2.Text = "2";

                // Slots 3 to 5 are cleared so the boxes show exactly the two template options and
                // a later save does not pick up old entries.
                this.uxTekstOpcja3.Text = "";
                this.uxWartoscOpcja3.Text = "";

                this.uxTekstOpcja4.Text = "";
                this.uxWartoscOpcja4.Text = "";

                this.uxTekstOpcja5.Text = "";
                this.uxWartoscOpcja5.Text = "";

                // Ustawiam dwa elementy
                this.AddOptionPair(netto, this.uxTekstOpcja1, this.uxWartoscOpcja1, 1);
                // Both index boxes were filled above, so these pairs store the strings "1" and
                // "2", not the int default from AddOptionPair.
                this.AddOptionPair(netto, this.uxTekstOpcja2, this.uxWartoscOpcja2, 2);

                // The two-entry dictionary replaces any existing Options.
                this.dynamicParameter.Options = netto;

                this.RefreshSource();
            }
        }

        #endregion

        #region Slowniki kombo i interfejsy

        /// <summary>
        /// Zaznaczenie pozycji listy odpowiadającej ComplexValueID
        /// </summary>
        private void SelectComplexValueItem()
        {
            // Null DropItems leaves the dropdown selection as it is.
            if (this.dynamicParameter.DropItems != null)
            {
                // index counts positions in DropItems, so the match relies on the dropdown listing
                // its items in the same order as DropItems.
                int index = 0;

                foreach (KeyValuePair<object, string> item in this.dynamicParameter.DropItems)
                {

                    // Each key must convert to an int, or Convert.ToInt32 throws; the first
                    // matching key wins. For example, ComplexValueID 7 with keys 3, 7 and 9
                    // selects index 1.
                    if (this.dynamicParameter.ComplexValueID == Convert.ToInt32(item.Key))
                    {
                        (this.valueEditor as OpDropDown).SelectedIndex = index;
                        break;
                    }

                    index++;
                }
            }
        }

        /// <summary>
        /// Wyczyszczenie wybranej wartości
        /// </summary>
        private void ResetComplexValue(object sender, EventArgs e)
        {
            // Czysczenie z danycxh potrzebnych dla lokalnych List
            (this.valueEditor as OpDropDown).SelectedIndex = -1;
            // The selection is cleared in both the editor and the parameter before Source is
            // rebuilt, so the rebuilt source carries the empty code and zero ID.
            this.dynamicParameter.ComplexValueCode = "";
            this.dynamicParameter.ComplexValueID = 0;

            // Rebuild expression - ponowne zaladowanie slownika
            this.dynamicParameter.Source = this.dynamicParameter.MakeSource();
            // Parsing follows the rebuild so the parameter's fields match the new Source before
            // the dropdown is bound.
            this.dynamicParameter.ParseSource();

            // The dropdown items are bound after parsing, then the preview is refreshed to match.
            this.BindDropDownItems();
            this.RefreshSource();
        }

        /// <summary>
        /// Mamy liste słowników lacznika,banku, magazynów itd
        /// </summary>
        private void OnSourceTypeChanged(object sender, EventArgs e)
        {
            // Each template writes its query into uxSQLDropDown. Index 0 and any index above 5
            // leave the query text as it is, but every path still ends in ResetComplexValue.
            switch (this.uxWzorzecSQLDropDown.SelectedIndex)
            {
                case 0: // Komponent nie wybrany

                    break;

                case 1: // Miesiące
                    // The month list is built from UNION selects with Id and Kod columns, Id
                    // running from 1 to 12.
                    this.uxSQLDropDown.Text = @"SELECT Id = 1, Kod = 'styczeń' UNION 
SELECT Id = 2, Kod = 'luty' UNION 
SELECT Id = 3, Kod = 'marzec' UNION 
SELECT Id = 4, Kod = 'kwiecień' UNION 
SELECT Id = 5, Kod = 'maj' UNION 
SELECT Id = 6, Kod = 'czerwiec' UNION 
SELECT Id = 7, Kod = 'lipiec' UNION 
SELECT Id = 8, Kod = 'sierpień' UNION 
SELECT Id = 9, Kod = 'wrzesień' UNION 
SELECT Id = 10, Kod = 'październik' UNION 
SELECT Id = 11, Kod = 'listopad' UNION 
SELECT Id = 12, Kod = 'grudzień'";


                    break;

                case 2: // Rejestry

                    // Each template query returns an ID column followed by a display column, the
                    // same two-column shape as the month list.
                    this.uxSQLDropDown.Text = "SELECT BRa_BRaID, BRa_Symbol FROM cdn.BnkRachunki WHERE IsNull(BRa_Nieaktywny, 0)=0";
                    break;

                case 3: // Grupy

                    this.uxSQLDropDown.Text = "SELECT Gru_GruID, Gru_Nazwa FROM cdn.Grupy WHERE Gru_Typ=31";
                    break;

                case 4: // Magazyny

                    this.uxSQLDropDown.Text = "SELECT Mag_MagID, Mag_Symbol FROM cdn.Magazyny WHERE Mag_NieAktywny=0";
                    break;

                case 5: // Limit nieobecności

                    this.uxSQLDropDown.Text = "SELECT LNB_LNBID, LNB_Nazwa FROM cdn.LimitNieobec";
                    break;
            }

            // Changing the template resets the selected item, so an ID chosen from the previous
            // list is not kept against the new query.
            this.ResetComplexValue(sender, e);
        }

        /// <summary>
        /// Komponent inne 
        /// </summary>
        [Localizable(false)]
        private void BuildLookupFromSelection(object sender, EventArgs e)
        {
            // Przypisujemy lookup - przypadku dostepnorych gotowych List
            string immodule = "";
            // immodule and method become the "(immodule|method())" lookup string for the built-in
            // lists. They stay empty for indexes 0 and 1 and for any index not listed.
            string method = "";

            // prezentowanie panelu
            bool generic = false;
            // These flags choose which of the three lookup forms is built below and which panel is
            // shown.
            bool komponent = false;

            // The indexes must match the item order of uxListaLookUp and the cases in
            // RestoreLookupSelection: 0 is the generic SQL list, 1 is the COM component, and 2 to
            // 21 are built-in lists.
            switch (this.uxListaLookUp.SelectedIndex)
            {
                // Komponent nie wybrany
                case 0:
                    // Index 0 selects the generic SQL list, whose lookup is built from the generic
                    // panel fields below.
                    immodule = "";
                    method = "";
                    generic = true;
                    break;

                // Komponent COM
                case 1:
                    // Index 1 selects a COM component, built from the CLSID and three parameter
                    // boxes below.
                    immodule = "";
                    method = "";
                    komponent = true;
                    break;

                // Kontrahenci OP_LIST
                case 2:
                    // For example, index 2 produces the lookup "(OP_LIST|CALLLOOKUPKNTLISTA())".
                    immodule = "OP_LIST";
                    method = "CALLLOOKUPKNTLISTA";
                    break;

                // Kategorie OP_LIST
                case 3:
                    immodule = "OP_LIST";
                    method = "CALLLOOKUPKATLISTA";
                    break;

                // Grupy klientow OP_LIST
                case 4:
                    immodule = "OP_LIST";
                    method = "CALLLOOKUPGRULISTA";
                    break;

                // Towary OP_TWR
                case 5:
                    immodule = "OP_TWR";
                    method = "CALLLOOKUPTWRLISTA";
                    break;

                // Grupy towarow OP_LIST
                case 6:
                    immodule = "OP_LIST";
                    method = "CALLLOOKUPTWGLISTA";
                    break;

                // Magazyny OP_TWR
                case 7:
                    immodule = "OP_TWR";
                    method = "CALLLOOKUPMAGLISTA";
                    break;

                // Atrybuty twr OP_TWR
                case 8:
                    immodule = "OP_TWR";
                    method = "CALLLOOKUPATRLISTATWR";
                    break;

                // Atrybuty Kontrahentow OP_TWR
                case 9:
                    immodule = "OP_TWR";
                    method = "CALLLOOKUPATRLISTAKNT";
                    break;

                // Atrybuty Średstw Trwałych OP_TWR
                case 10:
                    immodule = "OP_TWR";
                    method = "CALLLOOKUPATRLISTASRT";
                    break;

                // Atrybuty dokumentów OP_TWR
                case 11:
                    immodule = "OP_TWR";
                    method = "CALLLOOKUPATRLISTADOK";
                    break;

                // Banki OP_KASAI
                case 12:
                    immodule = "OP_KASAI";
                    method = "CALLLOOKUPBNALISTA";
                    break;

                // Rachunki bankowe OP_KASAI
                case 13:
                    immodule = "OP_KASAI";
                    method = "CALLLOOKUPBRALISTA";
                    break;

                // Bankowe rachunki konatrhentów OP_KASAI
                case 14:
                    immodule = "OP_KASAI";
                    method = "CALLLOOKUPBRPLISTA";
                    break;

                // Projekty OP_PLKUI
                case 15:
                    immodule = "OP_PLKUI";
                    method = "CALLLOOKUPLISTAKONT";
                    break;

                // Średki Trwałe OP_SRT
                case 16:
                    immodule = "OP_SRT";
                    method = "CALLLOOKUPSRTLISTA";
                    break;

                // Oparacje procesow wdrozeniowych OP_PROC
                case 17:
                    immodule = "OP_PROC";
                    method = "CALLLOOKUPOPELISTA";
                    break;

                // Procesy wdrozeniowe OP_PRCW
                case 18:
                    immodule = "OP_PRCW";
                    method = "CALLLOOKUPPRILISTA";
                    break;

                // Grupy procesow wdrozeniowych OP_PRCW
                case 19:
                    immodule = "OP_PRCW";
                    method = "CALLLOOKUPTWPLISTA";
                    break;

                // Blok exp  OP_KALUI
                case 20:
                    immodule = "OP_KALUI";
                    method = "CALLLOOKUPTNBLISTA";
                    break;

                // Generator FORMULAROW WYDRUKU 
                case 21:
                    immodule = "OP_TWR";
                    method = "CALLLOOKUPIGALERIAKATEGORIELISTA";
                    break;

                // No selection (-1) or an index above 21 leaves both flags false and both names
                // empty, so the lookup becomes "(|())".
                default:
                    break;
            }

            // Panel visibility is set before the lookup is built; for any built-in list both
            // panels are hidden.
            this.SetGenericLookupVisibility(generic);
            this.SetComDllLookupVisibility(komponent);

            if (generic)
            {
                // The two check boxes are encoded as "1" or "0" for the GENERICLOOKUP argument
                // list.
                string immoduleacces = (this.uxListaGenerycznaCheckKonfiguracyjna.Checked ? "1" : "0");
                string immodulebroswer = (this.uxListaGenerycznaCheckUkryjKol.Checked ? "1" : "0");

                // Any exception thrown while building the generic lookup becomes a warning instead
                // of propagating: DbException gets its own message, and any other exception gets
                // the general one.
                try
                {
                    // For example, query "SELECT Id, Kod FROM T", title "X", first box checked and
                    // second not gives "(SELECT Id, Kod FROM T|GENERICLOOKUP(X,1,0))". An empty
                    // query leaves the existing Lookup unchanged.
                    string query = this.uxListaGenerycznaTekstSQL.Text;
                    string nameLookup = this.uxListaGenerycznaTytulTekst.Text;

                    // Ustawiamy Lookupa z generic
                    if (!string.IsNullOrEmpty(query))
                        dynamicParameter.Lookup = new DynamicParameterLookup('('+ query +'|' + @"GENERICLOOKUP(" + nameLookup + "," + immoduleacces + "," + immodulebroswer + "))");
                }
                catch (System.Data.Common.DbException dbex)
                {
                    this.Context.ViewManager.ShowMessage(global::Optima.Common.Messages.MessageType.Warning, String.Format(Optima.Common.View.WinForms.Properties.Analizy_Resources.Nie_można_utworzyć_generycznej_listy_LookU_Błąd_SQL, dbex.Message));
                }
                catch (Exception ex)
                {
                    this.Context.ViewManager.ShowMessage(global::Optima.Common.Messages.MessageType.Warning, String.Format(Optima.Common.View.WinForms.Properties.Analizy_Resources.Nie_można_utworzyć_generycznej_listy_LookUp_Błąd, ex.Message));
                }
            }
            else if (komponent)
            {
                // The COM texts are inserted as typed. For example, CLSID "C" with parameters "a",
                // "" and "b" gives "(*COM*|C(a,,b))".
                dynamicParameter.Lookup = new DynamicParameterLookup('(' + @"*COM*|" + this.uxListaCOMclsidTekst.Text + "(" + this.uxListaCOMParametr1Tekst.Text + "," + this.uxListaCOMParametr2Tekst.Text + "," + this.uxListaCOMParametr3Tekst.Text + "))");
            }
            else
            {
                // The built-in lookup carries only the module and method names, with an empty
                // argument list.
                dynamicParameter.Lookup = new DynamicParameterLookup('(' + immodule + "|" + method + "())");

            }
            // The preview is refreshed on every path, including a generic list whose empty query
            // left Lookup as it was.
            this.RefreshSource();

        }

        /// <summary>
        /// Rozpoznajemy  Generic Lookup
        /// </summary>
        [Localizable(false)]
        private void RestoreLookupSelection()
        {
            // Both flags start false, so a built-in ProcName hides both panels.
            bool generic=false;
            bool komponent = false;
            string immodule = string.Empty;
            string method = string.Empty;

            // A null Lookup leaves the list selection and both panels untouched.
            if (this.dynamicParameter.Lookup != null)
            {
                // A ProcName not listed here leaves uxListaLookUp at its current index, so the generic
                // and COM flags below follow that index.
                switch (this.dynamicParameter.Lookup.ProcName)
                {
                    // 2
                    case "CALLLOOKUPKNTLISTA":
                        // Each known ProcName selects the same index BuildLookupFromSelection maps
                        // to that method. For example, "CALLLOOKUPKNTLISTA" selects index 2.
                        this.uxListaLookUp.SelectedIndex = 2;
                        immodule = "OP_LIST";
                        method = "CALLLOOKUPKNTLISTA";
                        break;

                    // 3
                    case "CALLLOOKUPKATLISTA":
                        this.uxListaLookUp.SelectedIndex = 3;
                        immodule = "OP_LIST";
                        method = "CALLLOOKUPKATLISTA";
                        break;

                    // 4
                    case "CALLLOOKUPGRULISTA":
                        this.uxListaLookUp.SelectedIndex = 4;
                        immodule = "OP_LIST";
                        method = "CALLLOOKUPGRULISTA";
                        break;

                    // 5
                    case "CALLLOOKUPTWRLISTA":
                        this.uxListaLookUp.SelectedIndex = 5;
                        immodule = "OP_TWR";
                        method = "CALLLOOKUPTWRLISTA";
                        break;

                    // 6
                    case "CALLLOOKUPTWGLISTA":
                        this.uxListaLookUp.SelectedIndex = 6;
                        immodule = "OP_LIST";
                        method = "CALLLOOKUPTWGLISTA";
                        break;

                    // 7
                    case "CALLLOOKUPMAGLISTA":
                        this.uxListaLookUp.SelectedIndex = 7;
                        immodule = "OP_TWR";
                        method = "CALLLOOKUPMAGLISTA";
                        break;

                    // 8
                    case "CALLLOOKUPATRLISTATWR":
                        this.uxListaLookUp.SelectedIndex = 8;
                        immodule = "OP_TWR";
                        method = "CALLLOOKUPATRLISTATWR";
                        break;

                    // 9
                    case "CALLLOOKUPATRLISTAKNT":
                        this.uxListaLookUp.SelectedIndex = 9;
                        immodule = "OP_TWR";
                        method = "CALLLOOKUPATRLISTAKNT";
                        break;

                    // 10
                    case "CALLLOOKUPATRLISTASRT":
                        this.uxListaLookUp.SelectedIndex = 10;
                        immodule = "OP_TWR";
                        method = "CALLLOOKUPATRLISTASRT";
                        break;

                    // 11
                    case "CALLLOOKUPATRLISTADOK":
                        this.uxListaLookUp.SelectedIndex = 11;
                        immodule = "OP_TWR";
                        method = "CALLLOOKUPATRLISTADOK";
                        break;

                    // 12
                    case "CALLLOOKUPBNALISTA":
                        this.uxListaLookUp.SelectedIndex = 12;
                        immodule = "OP_KASAI";
                        method = "CALLLOOKUPBNALISTA";
                        break;

                    // 13
                    case "CALLLOOKUPBRALISTA":
                        this.uxListaLookUp.SelectedIndex = 13;
                        immodule = "OP_KASAI";
                        method = "CALLLOOKUPBRALISTA";
                        break;

                    // 14
                    case "CALLLOOKUPBRPLISTA":
                        this.uxListaLookUp.SelectedIndex = 14;
                        immodule = "OP_KASAI";
                        method = "CALLLOOKUPBRPLISTA";
                        break;

                    // 15
                    case "CALLLOOKUPLISTAKONT":
                        this.uxListaLookUp.SelectedIndex = 15;
                        immodule = "OP_PLKUI";
                        method = "CALLLOOKUPLISTAKONT";
                        break;

                    // 16
                    case "CALLLOOKUPSRTLISTA":
                        this.uxListaLookUp.SelectedIndex = 16;
                        immodule = "OP_SRT";
                        method = "CALLLOOKUPSRTLISTA";
                        break;

                    // 17
                    case "CALLLOOKUPOPELISTA":
                        this.uxListaLookUp.SelectedIndex = 17;
                        immodule = "OP_PROC";
                        method = "CALLLOOKUPOPELISTA";
                        break;

                    // 18
                    case "CALLLOOKUPPRILISTA":
                        this.uxListaLookUp.SelectedIndex = 18;
                        immodule = "OP_PRCW";
                        method = "CALLLOOKUPPRILISTA";
                        break;

                    // 19
                    case "CALLLOOKUPTWPLISTA":
                        this.uxListaLookUp.SelectedIndex = 19;
                        immodule = "OP_PRCW";
                        method = "CALLLOOKUPTWPLISTA";
                        break;

                    // 20
                    case "CALLLOOKUPTNBLISTA":
                        this.uxListaLookUp.SelectedIndex = 20;
                        immodule = "OP_KALUI";
                        method = "CALLLOOKUPTNBLISTA";
                        break;

                    // 21
                    case "CALLLOOKUPIGALERIAKATEGORIELISTA":
                        this.uxListaLookUp.SelectedIndex = 21;
                        immodule = "OP_TWR";
                        method = "CALLLOOKUPIGALERIAKATEGORIELISTA";
                        break;
                }

                // Generic and COM lookups are told apart only by the index already selected in
                // uxListaLookUp, not by ProcName.
                if (this.uxListaLookUp.SelectedIndex == 0)
                    generic = true;
                // Index 1 shows the COM panel. When the list stays at 0 or 1 from before, the
                // generic or COM panel reappears with whatever text its boxes still hold.
                if (this.uxListaLookUp.SelectedIndex == 1)
                    komponent = true;
                // Showing one panel hides the other, since each call receives its own flag.
                this.SetGenericLookupVisibility(generic);
                this.SetComDllLookupVisibility(komponent);
            }
        }

        /// <summary>
        /// Panel generycznej listy
        /// </summary>
        private void SetGenericLookupVisibility(bool cash)
        {
            // All six generic-list controls follow the one flag, so they are shown or hidden
            // together.
            this.uxListaGenerycznaCheckKonfiguracyjna.Visible = cash;
            this.uxListaGenerycznaCheckUkryjKol.Visible = cash;
            this.uxListaGenerycznaTytulLabel.Visible = cash;
            this.uxListaGenerycznaTekstSQL.Visible = cash;
            this.uxListaGenerycznaLabelSQL.Visible = cash;
            this.uxListaGenerycznaTytulTekst.Visible = cash;
        }

        /// <summary>
        /// Panel komponet
        /// </summary>
        private void SetComDllLookupVisibility(bool component)
        {
            // All eight COM controls, labels and text boxes alike, follow the one flag.
            this.uxListaCOMclsidLabel.Visible = component;
            this.uxListaCOMclsidTekst.Visible = component;
            this.uxListaCOMParametr3Label.Visible = component;
            this.uxListaCOMParametr1Tekst.Visible = component;
            this.uxListaCOMParametr1Label.Visible = component;
            this.uxListaCOMParametr2Tekst.Visible = component;
            this.uxListaCOMParametr2Label.Visible = component;
            this.uxListaCOMParametr3Tekst.Visible = component;
        }

        /// <summary>
        /// The parameter's Value takes the Value of the radio item at SelectedIndex, so it stores
        /// the option's index value, not its header text, and the preview is refreshed.
        /// </summary>
        private void OnRadioValueChanged(Object sender, EventArgs e)
        {
            Optima.Common.View.WinForms.Controls.OpRadioGroup rGroup = (this.valueEditor as OpRadioGroup);
            // The item's Value is the one set when the radio items were filled from Options, so it
            // can be an int or a string depending on how that option was entered.
            this.dynamicParameter.Value = rGroup.Properties.Items[rGroup.SelectedIndex].Value;
            this.RefreshSource();
        }

        #endregion

    }
}
