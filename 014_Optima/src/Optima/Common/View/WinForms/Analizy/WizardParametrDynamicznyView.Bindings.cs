/*
 * Event handlers and Binding converters for the wizard that defines a dynamic parameter. They fill
 * the shared valueEditor (radio group, drop-down or spin) from the edited dynamicParameter, and
 * they translate between stored values and editor indexes or culture-specific text in Format and
 * Parse events. They also write drop-down and lookup selections back into ComplexValueID and
 * ComplexValueCode. Most handlers cast valueEditor to the one editor type they expect and then
 * call RefreshSource after changing dynamicParameter or the spin settings. Key and page-change
 * handlers drive wizard navigation and focus, and closing the form disposes callManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.Messages;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.Logic.DynamicParametersLanguage;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using DevExpress.XtraBars;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.Logic;
using System.Globalization;

namespace Optima.Common.View.WinForms.Analizy
{
    //**********************************************************************************
    public partial class WizardParametrDynamicznyView : OpRibbonForm, IWizardParametrDynamicznyView
    {
        #region Funkcje i Procedury *********************
        //******************************************************************************
        private void FillRadioGroupItems()
        {
            // Does nothing unless valueEditor is a radio group and the parameter has options, so
            // it is safe to call for other parameter types.
            OpRadioGroup RG = (valueEditor as OpRadioGroup);
            if ((RG != null) && (dynamicParameter.Options != null))
            {
                // Clearing first lets the method run again after the options change without
                // duplicating items.
                RG.Properties.Items.Clear();
                // Each option's key becomes the caption and its value becomes the stored item
                // value, so item order follows the Options enumeration order that the index
                // converters below rely on.
                foreach (KeyValuePair<string, object> item in dynamicParameter.Options)
                {
                    OpRadioGroupItem newOpRadioGroupItem = new OpRadioGroupItem();
                    newOpRadioGroupItem.Value = item.Value;
                    newOpRadioGroupItem.Description = item.Key;
                    RG.Properties.Items.Add(newOpRadioGroupItem);
                }
                // One column per option lays all buttons out in a single row, and the control is
                // then resized to the best size for that layout.
                RG.Properties.Columns = dynamicParameter.Options.Count;
                Size newSize = RG.CalcBestSize();
                RG.Height = newSize.Height;
                RG.Width = newSize.Width;
            }
        }
        //******************************************************************************
        private void OnDropDownSelectionChanged(object sender, EventArgs e)
        {
            // The DynamicParameter comes from the control's Tag, not the shared field, so the Tag
            // must be set before this handler is attached.
            OpDropDown OpDropDown = sender as OpDropDown;
            DynamicParameter dynamicParameter = OpDropDown.Tag as DynamicParameter;
            if (OpDropDown.SelectedItem != null)
            {
                // The selected item is taken as the numeric ID, and the matching code is then
                // looked up in DropItems.
                dynamicParameter.ComplexValueID = Convert.ToInt32(OpDropDown.SelectedItem);
                foreach (KeyValuePair<object, string> item in dynamicParameter.DropItems)
                {
                    // Keys are compared as strings so that, for example, a boxed int 5 matches a
                    // selected item "5"; the first match wins, and with no match the previous code
                    // stays.
                    if (Convert.ToString(item.Key) == Convert.ToString(OpDropDown.SelectedItem))
                    {
                        dynamicParameter.ComplexValueCode = item.Value.ToString();
                        break;
                    }
                }
            }
        }
        //******************************************************************************
        private void BindDropDownItems()
        {
            OpDropDown DD = valueEditor as OpDropDown;
            // Items are copied into a fresh dictionary, which becomes the DataSource only when
            // DropItems is non-empty; with an empty list the editor keeps whatever source it had.
            if ((DD != null) && (dynamicParameter.DropItems != null))
            {
                Dictionary<object, string> tmpDictionary = new Dictionary<object, string>();     
                foreach (KeyValuePair<object, string> item in dynamicParameter.DropItems)
                {
                    tmpDictionary.Add(item.Key, item.Value);
                }
                if (dynamicParameter.DropItems.Count > 0) DD.DataSource = tmpDictionary;
            }
        }
        //******************************************************************************
        private void ParseRadioGroupValue(object parametr1, ConvertEventArgs parametr2)
        {
            // Parse handler: turns the radio group's selected index back into the stored option
            // value, e.g. index 1 yields the value of the second item added by
            // FillRadioGroupItems.
            Binding currentBinding = (Binding)parametr1;
            OpRadioGroup RG = (OpRadioGroup)currentBinding.BindableComponent;
            parametr2.Value = RG.Properties.Items[Convert.ToInt32(parametr2.Value)].Value;
        }
        //******************************************************************************
        private void FormatRadioGroupIndex(object parametr1, ConvertEventArgs parametr2)
        {
            // Format handler and inverse of ParseRadioGroupValue: replaces the stored value with
            // the index of the first item whose value is equal; with no match the value passes
            // through unchanged.
            Binding currentBinding = (Binding)parametr1;
            OpRadioGroup RG = (OpRadioGroup)currentBinding.BindableComponent;
            for (int i = 0; i < RG.Properties.Items.Count; i++)
            {
                if (parametr2.Value.Equals(RG.Properties.Items[i].Value))
                {
                    parametr2.Value = i;
                    return;
                }
            }
        }
        //******************************************************************************
        private void FormatComboIndex(object parametr1, ConvertEventArgs parametr2)
        {
            // Format handler for a combo box: converts the bound value into an item index, in the
            // same way FormatComboIndex's loop below matches items.
            Binding currentBinding = parametr1 as Binding;
            DynamicParameter tmpDynamicParameter = currentBinding.DataSource as DynamicParameter;
            ComboBoxEdit tmpComboBoxEdit = currentBinding.BindableComponent as ComboBoxEdit;
            for (int i = 0; i < tmpComboBoxEdit.Properties.Items.Count; i++)
            {
                object Item = tmpComboBoxEdit.Properties.Items[i];
                // Items are matched by value equality, so an equal boxed number or string
                // matches. With no match, the value is left as it was.
                if (object.Equals(parametr2.Value, Item))
                {
                    parametr2.Value = i;
                    return;
                }
            }
        }
        //******************************************************************************
        private void ParseDropDownValue(object parametr1, ConvertEventArgs parametr2)
        {
            // Parse handler: with an item selected, the bound value becomes that item and, as a
            // side effect, ComplexValueCode is updated with the same string-key match as
            // OnDropDownSelectionChanged; with no selection the value is left as parsed.
            Binding currentBinding = parametr1 as Binding;
            DynamicParameter tmpDynamicParameter = currentBinding.DataSource as DynamicParameter;
            OpDropDown tmpComboBoxEdit = currentBinding.BindableComponent as OpDropDown;
            if (tmpComboBoxEdit.SelectedItem != null)
            {
                parametr2.Value = tmpComboBoxEdit.SelectedItem;
                foreach (KeyValuePair<object, string> item in tmpDynamicParameter.DropItems)
                {
                    if (Convert.ToString(item.Key) == Convert.ToString(tmpComboBoxEdit.SelectedItem))
                    {
                        tmpDynamicParameter.ComplexValueCode = item.Value.ToString();
                        break;
                    }
                }
            }
        }
        //******************************************************************************
        private void ValidateLookupCode(object sender, System.EventArgs e)
        {
            try
            {
                OpTextBox newLookUpOpTextBox = (OpTextBox)sender;
                // An empty code is not validated, so clearing the box leaves the stored code and
                // ID as they were.
                if (newLookUpOpTextBox.Text != string.Empty)
                {
                    // The call manager is attached before each lookup action so that the lookup
                    // can use it.
                    dynamicParameter.Lookup.AttatchManager(callManager);
                    // On acceptance the lookup's resolved Code and ID are copied into the
                    // parameter; on rejection the text box reverts to its previous edit value.
                    if (dynamicParameter.Lookup.ActionAcceptCode(newLookUpOpTextBox.Text))
                    {
                        dynamicParameter.ComplexValueCode = dynamicParameter.Lookup.Code;
                        dynamicParameter.ComplexValueID = dynamicParameter.Lookup.ID;
                        RefreshSource();
                    }
                    else newLookUpOpTextBox.Text = (string)newLookUpOpTextBox.OldEditValue;
                }
            }
            catch (Exception ex)
            {
                // Any failure during validation is shown to the user instead of propagating out of
                // the event.
                Context.ViewManager.ShowMessage(ex);
            }
        }
        //******************************************************************************
        private void SelectLookupItem(object sender, EventArgs e)
        {
            try
            {
                if (dynamicParameter.Lookup != null)
                {
                    dynamicParameter.Lookup.AttatchManager(callManager);
                    // The current code and ID are passed in as the starting selection, and the
                    // parameter is updated only when the selection is confirmed.
                    if (dynamicParameter.Lookup.ActionSelectItem(dynamicParameter.Lookup.Code, dynamicParameter.Lookup.ID))
                    {
                        dynamicParameter.ComplexValueCode = dynamicParameter.Lookup.Code;
                        dynamicParameter.ComplexValueID = dynamicParameter.Lookup.ID;
                        RefreshSource();
                    }
                }
                else Context.ViewManager.ShowMessage(MessageType.Warning, Analizy_Resources.Nie_podpięto_żadnej_listy_LookUp);
            }
            catch(Exception ex)
            {
                Context.ViewManager.ShowMessage(ex);
            }
        }
        //******************************************************************************
        private void FormatValueAsInvariant(object sender, ConvertEventArgs e)
        {
            // A null value is shown as "0".
            if (e.Value == null) e.Value = "0"; 
            // Formatting with en-US always uses a dot as the decimal separator, e.g. 1.5m becomes
            // "1.5" whatever the UI culture is.
            CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");
            e.Value = Convert.ToString(e.Value, cultureInfo); 
        }
        //******************************************************************************
        private void ParseDecimalValue(object sender, ConvertEventArgs e)
        {
            try
            {
                // Null parses to 0, and values for any target type other than decimal pass through
                // untouched.
                if (e.Value == null)
                {
                    e.Value = 0;
                    return;
                }
                if (e.DesiredType == typeof(decimal))
                {
                    string value = e.Value.ToString();
                    double d_value = 0;
                    int i_value = 0;

                    // The separator picks the culture: "1,5" is parsed with pl-PL (comma decimal)
                    // and "1.5" with en-US, both giving 1.5; text with neither is parsed as an
                    // integer, so "12" gives 12.0.
                    if (value.Contains(","))
                    {
                        if (Double.TryParse(value, NumberStyles.Any, CultureInfo.GetCultureInfo("pl-PL"), out d_value))
                        {
                        }
                        else
                        {
                            // Unparseable text such as "abc" becomes 0 rather than failing the
                            // binding.
                            d_value = 0;
                        }
                    }
                    else if (value.Contains("."))
                    {
                        if (Double.TryParse(value, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out d_value))
                        {
                        }
                        else
                        {
                            d_value = 0;
                        }
                    }
                    else
                    {
                        if (Int32.TryParse(value, out i_value))
                            d_value = Convert.ToDouble(i_value);
                        else
                            d_value = 0;
                    }
                    // The result is stored as a double even though decimal was requested.
                    e.Value = d_value;
                }
            }
            catch { };
        }
        //******************************************************************************
        private void ApplySpinLimits(object sender, System.EventArgs e)
        {
            OpSpin myspin = valueEditor as OpSpin;
            // The limits are read from the text of the settings editors with Convert.ToDecimal,
            // which uses the current culture.
            myspin.Properties.MinValue = Convert.ToDecimal(uxMinimalna.Text);
            myspin.Properties.MaxValue = Convert.ToDecimal(uxMaksymalna.Text);
            myspin.Properties.Increment = Convert.ToDecimal(uxKrok.Text);
            RefreshSource();
        }
        //******************************************************************************
        private void ApplyPresetValues(object sender, System.EventArgs e)
        {
            OpDropDown dd = sender as OpDropDown;
            // Index 0 keeps the current settings. Index 1 sets 7 digits, no decimals, range 0 to
            // 999999. Index 2 sets 14 digits, 4 decimals, range 0 to 99999999. Index 3 allows
            // negatives with 14 digits, 2 decimals, range -99999999 to 99999999. All three use
            // step 1.
            switch (dd.SelectedIndex)
            {
                case 0: 
                    break;
                case 1:
                    uxRozmiarLiczba.Value = 7;
                    uxPrecyzja.Value = 0;
                    uxUjemneWartosci.Checked = false;
                    uxOgraniczZakres.Checked = true;
                    uxMinimalna.Value = 0;
                    uxMaksymalna.Value = 999999;
                    uxKrok.Value = 1;
                    break;
                case 2:
                    uxRozmiarLiczba.Value = 14;
                    uxPrecyzja.Value = 4;
                    uxUjemneWartosci.Checked = false;
                    uxOgraniczZakres.Checked = true;
                    uxMinimalna.Value = 0;
                    uxMaksymalna.Value = 99999999;
                    uxKrok.Value = 1;
                    break;
                case 3:
                    uxRozmiarLiczba.Value = 14;
                    uxPrecyzja.Value = 2;
                    uxUjemneWartosci.Checked = true;
                    uxOgraniczZakres.Checked = true;
                    uxMinimalna.Value = -99999999;
                    uxMaksymalna.Value = 99999999;
                    uxKrok.Value = 1;
                    break;
            }
            // Runs for every index, including 0 and any index outside the switch.
            RefreshSource();
        }
        //******************************************************************************
        private void UpdateEditMask(object sender, System.EventArgs e)
        {
            OpSpin spin = (OpSpin)valueEditor;
            if (spin == null) return;
            // Precision 0 turns the parameter into an integer type, and any other precision makes
            // it a decimal type; this choice decides below whether the mask gets a fractional
            // part.
            decimal i = uxPrecyzja.Value;
            dynamicParameter.DecimalPrecision = Convert.ToInt32(i);
            if (i == 0) dynamicParameter.ValueType = (DynamicParameterValueType)DynamicParameterValueType.IntegerNumber;
            else dynamicParameter.ValueType = (DynamicParameterValueType)DynamicParameterValueType.DecimalNumber;
            // Without a positive Size the mask is left as it was, although precision and type have
            // already been updated.
            if (dynamicParameter.Size > 0)
            {
                string mask = "";
                // Size counts all digits: Size 7 with precision 2 gives 7-2-1 = 4 '#' plus "0"
                // plus ".00", i.e. "####0.00"; Size 7 with precision 0 gives "######0" with
                // IsFloatValue false.
                for (int count = 0; count < dynamicParameter.Size - dynamicParameter.DecimalPrecision - 1; count++) mask += "#";
                mask += "0";
                if (dynamicParameter.ValueType != DynamicParameterValueType.IntegerNumber)
                {
                    mask += ".";
                    for (int c = 0; c < dynamicParameter.DecimalPrecision; c++) mask += "0";
                    spin.Properties.IsFloatValue = true;
                }
                else spin.Properties.IsFloatValue = false;
                spin.Properties.EditMask = mask;
            }
        }
        //*********************************************************************************
        private void OnWizardKeyDown(object sender, KeyEventArgs e)
        {
            // Enter acts as Finish on the completion page and as Next on every other page.
            if (e.KeyCode == Keys.Enter)
            {
                // Enter is ignored while the wizard is busy or locked, and while the text area
                // flag is set.
                if(isBusy || isLocked) return;
                if (textAreaFocused) return;
                if (uxWizardControl1.SelectedPage == completionWizardPage1) OnCompletePageFinish(null, null);
                else OnNextClick(null, null);
            }
        }
        //******************************************************************************
        private void OnWizardPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            // Each settings page puts focus on its first editor, so typing can start as soon as
            // the page is shown.
            if (e.Page == uxWizardPageNazwa) uxNazwaParametru.Focus();
            if (e.Page == uxWizardPageTekst) uxPromptParametru.Focus();
            if (e.Page == uxWizardPageTyp) uxTypParametruRadio.Focus();
            if (e.Page == uxWizardPageUstawieniaText) maxLengthSpin.Focus();
            if (e.Page == uxWizardPageUstawieniaSpin) uxRozmiarLiczba.Focus();
            if (e.Page == uxWizardPageUstawieniaData) datePresetListBox.Focus();
            if (e.Page == uxWizardPageUstawieniaOpcje) uxTekstOpcja1.Focus();
            if (e.Page == uxWizardPageUstawieniaDropDown) uxSQLDropDown.Focus();
            if (e.Page == uxWizardPageUstawieniaLookUp) uxListaLookUp.Focus();
            if (e.Page == uxWizardPageUstawieniaCzas) timePresetListBox.Focus();
            if (e.Page == uxWizardPageUstawieniaDataCzas) extraPresetListBox.Focus();
            if (e.Page == uxWizardPageUstawieniaWspolne) uxUkryjParametr.Focus();
            if (e.Page == uxWizardPageWartoscPoczatkowa) uxWartoscPoczatkowa.Focus();
            if (e.Page == completionWizardPage1)
            {
                uxZrodloParametru.Focus();
                // Setting the selection length to 0 keeps the focused source text from being shown
                // fully selected.
                uxZrodloParametru.SelectionLength = 0;
            }
        }
        //******************************************************************************
        protected override void OnClosed(EventArgs e)
        {
            // callManager is the manager attached to lookups in ValidateLookupCode and
            // SelectLookupItem; it is disposed before the base close logic runs.
            if (callManager != null) callManager.Dispose();
            base.OnClosed(e);
        }
        //******************************************************************************
        #endregion
        //******************************************************************************
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
