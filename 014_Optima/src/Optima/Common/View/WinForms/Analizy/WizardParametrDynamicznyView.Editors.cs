/*
 * Builds the one value editor that lets the user enter a dynamic parameter's value, and handles
 * the definition controls that reshape it. BuildEditor picks a control by the parameter's
 * ControlType, binds it to the parameter's Prompt, Tip and value properties, and places it in
 * editorGroup beside promptLabel or a lookup button. The other handlers react to the length spin,
 * the uppercase checkbox, the length presets, the expression box and the date and time preset
 * lists: each writes into the dynamicParameter field and most then call OnControlTypeChanged.
 * SyncPresetSelection turns an existing date ValueExpression into a preset index and fills
 * cachedExpression or savedValue, which the date and time preset handlers read for their custom
 * and empty entries.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    ///     Dynamic generator form
    /// </summary>
    public partial class WizardParametrDynamicznyView : OpRibbonForm, IWizardParametrDynamicznyView
    {
        #region Methods
        /// <summary>
        ///     Generates control
        /// </summary>
        /// <param name="parametrDynamiczny">dynamic parameter</param>
        private void BuildEditor(global::Optima.Common.Logic.DynamicParametersLanguage.DynamicParameter parametrDynamiczny)
        {
            // The previous editor is removed and disposed first, so each call leaves at most one
            // value editor in editorGroup and the old bindings and handlers go with it.
            if (valueEditor != null)
            {
                editorGroup.Controls.Remove(valueEditor);
                valueEditor.Dispose();
                valueEditor = null;
            }

            // The lookup button exists only for the lookup types (LookupText, LookupNum). It is cleared here as well, so
            // switching to another type drops it together with its Click handler.
            if (generateButton != null)
            {
                editorGroup.Controls.Remove(generateButton);
                generateButton.Dispose();
                generateButton = null;
            }

            // Each case sets promptLabel visibility, which later decides the editor's x position,
            // creates the control and stores it in valueEditor. Bindings using OnPropertyChanged
            // write back to the parameter on every change rather than on validation. A ControlType
            // with no case leaves valueEditor null, so the layout block below adds nothing.
            switch (parametrDynamiczny.ControlType)
            {
                //Wygenerowanie kontrolki - Checkbox logiczny
                case DynamicParameterControlType.CheckBox:
                    // The label is hidden because the checkbox shows Prompt as its own caption
                    // through the Text binding below.
                    promptLabel.Visible = false;
                    var Checkbox = new Optima.Common.View.WinForms.Controls.OpCheckBox();
                    valueEditor = Checkbox;

                    Checkbox.DataBindings.Add(new System.Windows.Forms.Binding("Text", parametrDynamiczny, "Prompt") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    Checkbox.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    Checkbox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", parametrDynamiczny, "BooleanValue") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    // OnSourceRefresh is hooked to CheckStateChanged, so each toggle refreshes at
                    // once instead of waiting for the control to lose focus.
                    Checkbox.Properties.CheckStateChanged += new EventHandler(OnSourceRefresh);
                    break;

                //Wygenerowanie kontrolki - radioboton
                case DynamicParameterControlType.Option:

                    promptLabel.Visible = true;
                    var radioButton = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
                    valueEditor = radioButton;

                    radioButton.DataBindings.Add(new System.Windows.Forms.Binding("Text", parametrDynamiczny, "Prompt") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    radioButton.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    // The items are filled before the SelectedIndex binding is added, so they
                    // exist when the binding first applies Value as an index.
                    FillRadioGroupItems();
                    // Value is forced to an integer index: null or text that does not parse
                    // becomes 0. For example, Value "abc" fails TryParse and becomes 0, selecting
                    // the first option, while "2" is kept.
                    if (parametrDynamiczny.Value == null)
                        parametrDynamiczny.Value = 0;
                    int result;
                    if (!Int32.TryParse(parametrDynamiczny.Value.ToString(), out result))
                    {
                        parametrDynamiczny.Value = 0;
                    }

                    // Format and Parse convert between the stored Value and the radio group's
                    // SelectedIndex in both directions.
                    Binding b = new System.Windows.Forms.Binding("SelectedIndex", parametrDynamiczny, "Value") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                    b.Format += FormatRadioGroupIndex;
                    b.Parse += ParseRadioGroupValue;
                    radioButton.DataBindings.Add(b);
                    radioButton.SelectedIndexChanged += new EventHandler(OnRadioValueChanged);
                    break;

                //Wygenerowanie kontrolki - lista
                case DynamicParameterControlType.DropDown:
                    promptLabel.Visible = true;
                    var comboBox = new Optima.Common.View.WinForms.Controls.OpDropDown();
                    valueEditor = comboBox;

                    // The drop-down shows no Prompt text of its own; the visible promptLabel
                    // carries it.
                    comboBox.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    comboBox.SelectedIndexChanged += new EventHandler(OnDropDownSelectionChanged);
                    // The Tag holds the form's dynamicParameter field, not the method argument.
                    comboBox.Tag = dynamicParameter;

                    // OnSourceRefresh is attached only after BindDropDownItems, so a selection
                    // change raised while the items are filled reaches OnDropDownSelectionChanged
                    // but not OnSourceRefresh.
                    BindDropDownItems();
                    comboBox.SelectedIndexChanged += new EventHandler(OnSourceRefresh);
                    break;

                //Wygenerowanie kontrolki - edycja ciągu znaków
                case DynamicParameterControlType.TextBox:
                    promptLabel.Visible = true;
                    var txtBoxEdit = new Optima.Common.View.WinForms.Controls.OpTextBox();
                    valueEditor = txtBoxEdit;

                    txtBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    txtBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", parametrDynamiczny, "Value") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    // MaxLength comes from Size here; OnMaxLengthChanged changes it later without
                    // rebuilding the control.
                    txtBoxEdit.Properties.MaxLength = parametrDynamiczny.Size;
                    if (parametrDynamiczny.UpperCase)
                        txtBoxEdit.Properties.CharacterCasing = CharacterCasing.Upper;
                    // Validated is used instead of a text change, so the refresh runs once when
                    // the user leaves the box, not on each keystroke.
                    txtBoxEdit.Validated += new EventHandler(OnSourceRefresh);
                    break;

                //Wygenerowanie kontrolki - edycja tekstowa, edit wielowierszowy
                case DynamicParameterControlType.TextBoxM:
                    promptLabel.Visible = true;
                    var txtMemoEdit = new Optima.Common.View.WinForms.Controls.OpTextArea();
                    valueEditor = txtMemoEdit;

                    // Dane kontrolki
                    txtMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    txtMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("Text", parametrDynamiczny, "Value") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });

                    // funkcjonalność 
                    txtMemoEdit.Properties.MaxLength = parametrDynamiczny.Size;
                    if (parametrDynamiczny.UpperCase)
                        txtMemoEdit.Properties.CharacterCasing = CharacterCasing.Upper;
                    // The memo gets a fixed size of 400 by 75 instead of the default single-line
                    // height.
                    txtMemoEdit.Height = 75;
                    txtMemoEdit.Width = 400;
                    txtMemoEdit.Validated += new EventHandler(OnSourceRefresh);
                    // These two handlers keep textAreaFocused true exactly while the memo has
                    // focus.
                    txtMemoEdit.GotFocus += OnTextAreaGotFocus;
                    txtMemoEdit.LostFocus += OnTextAreaLostFocus;
                    break;

                //Wygenerowanie kontrolki - Callab
                case DynamicParameterControlType.LookupText:
                case DynamicParameterControlType.LookupNum:
                    promptLabel.Visible = false;
                    // The previous CallManager is disposed before a new one is made for this form,
                    // so each rebuild keeps one.
                    if (callManager != null) callManager.Dispose();
                    callManager = new CallManager(ViewManager, this);
                    var callButton = new Optima.Common.View.WinForms.Controls.OpButton();
                    var callTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
                    valueEditor = callTextBox;
                    // generateButton is set only here, and the layout block uses it to tell lookup
                    // editors apart from the rest.
                    generateButton = callButton;

                    callButton.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });

                    callTextBox.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    // This binding keeps the default update mode, so ComplexValueCode is written
                    // only when the box validates; ValidateLookupCode also runs on Validated.
                    callTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", parametrDynamiczny, "ComplexValueCode"));

                    callButton.DataBindings.Add(new System.Windows.Forms.Binding("Text", parametrDynamiczny, "Prompt") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });


                    // Lookup codes are always upper-cased, whatever the parameter's UpperCase
                    // setting.
                    callTextBox.Properties.CharacterCasing = CharacterCasing.Upper;
                    callButton.Click += new EventHandler(SelectLookupItem);
                    callTextBox.Validated += new EventHandler(ValidateLookupCode);
                    break;
                //Wygenerowanie kontrolki - SpinEdit - Number
                case DynamicParameterControlType.Spin:
                    promptLabel.Visible = true;
                    var txtSpinEdit = new Optima.Common.View.WinForms.Controls.OpSpin();
                    valueEditor = txtSpinEdit;

                    txtSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    // FormatValueAsInvariant and ParseDecimalValue convert between the stored
                    // Value and the spin's value.
                    Binding d = new System.Windows.Forms.Binding("Value", parametrDynamiczny, "Value") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                    d.Format += FormatValueAsInvariant;
                    d.Parse += ParseDecimalValue;
                    txtSpinEdit.DataBindings.Add(d);

                    // For IntegerNumber parameters the spin accepts whole numbers only; other
                    // value types keep the control's default.
                    if (parametrDynamiczny.ValueType == DynamicParameterValueType.IntegerNumber)
                        txtSpinEdit.Properties.IsFloatValue = false;

                    txtSpinEdit.Validated += new EventHandler(OnSourceRefresh);
                    break;
                case DynamicParameterControlType.Date:
                    promptLabel.Visible = true;
                    var dateEdit = new Optima.Common.View.WinForms.Controls.OpDateEdit();
                    valueEditor = dateEdit;

                    dateEdit.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    dateEdit.DataBindings.Add(new System.Windows.Forms.Binding("DateTime", parametrDynamiczny, "DateTimeValue") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    // ValidateOnEnterKey makes Enter validate the date, so Validated fires and
                    // OnSourceRefresh runs without leaving the field.
                    dateEdit.Properties.ValidateOnEnterKey = true;
                    dateEdit.Validated += new EventHandler(OnSourceRefresh);
                    break;
                case DynamicParameterControlType.Time:
                    promptLabel.Visible = true;
                    var timeEdit = new Optima.Common.View.WinForms.Controls.OpTimeEdit();
                    valueEditor = timeEdit;

                    timeEdit.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    // The time editor binds EditValue, not DateTime, to the same DateTimeValue
                    // property that the date editor uses.
                    timeEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", parametrDynamiczny, "DateTimeValue") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    timeEdit.Properties.ValidateOnEnterKey = true;
                    timeEdit.Validated += new EventHandler(OnSourceRefresh);
                    break;
                case DynamicParameterControlType.DateTime:
                    promptLabel.Visible = true;
                    // DateTime reuses OpTimeEdit; the formats set below make it show a date while
                    // the mask takes a full date and time.
                    var dateTimeEdit = new Optima.Common.View.WinForms.Controls.OpTimeEdit();
                    valueEditor = dateTimeEdit;

                    dateTimeEdit.DataBindings.Add(new System.Windows.Forms.Binding("ToolTip", parametrDynamiczny, "Tip") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    dateTimeEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", parametrDynamiczny, "DateTimeValue") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged });
                    dateTimeEdit.Properties.ValidateOnEnterKey = true;
                    dateTimeEdit.Validated += new EventHandler(OnSourceRefresh);

                    // "d" is the standard short-date pattern for display and editing, and the "G"
                    // mask is the general date with long time, so editing shows a date and time
                    // but the display shows the date only.
                    dateTimeEdit.Properties.DisplayFormat.FormatString = "d";
                    dateTimeEdit.Properties.DisplayFormat.FormatType = FormatType.DateTime;
                    dateTimeEdit.Properties.EditFormat.FormatString = "d";
                    dateTimeEdit.Properties.EditFormat.FormatType = FormatType.DateTime;
                    dateTimeEdit.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Default;
                    dateTimeEdit.Properties.Mask.EditMask = "G";
                    dateTimeEdit.Properties.Mask.MaskType = MaskType.DateTime;
                    break;
            }

            // Layout puts everything at y = 30. A lookup button sits at x = 5 and is
            // promptLabel.Width + 20 wide. For example, a label 100 wide gives a 120-wide button
            // and the text box at x = 140. With the label visible the editor starts at 120, and
            // otherwise at 5.
            if (valueEditor != null)
            {
                this.editorGroup.Controls.Add(valueEditor);

                if (generateButton != null)
                {
                    this.editorGroup.Controls.Add(generateButton);
                    generateButton.Location = new System.Drawing.Point(5, 30);
                    generateButton.Height = valueEditor.Height;
                    generateButton.Name = "genButtonControl";
                    generateButton.TabIndex = 23;
                    generateButton.Width = promptLabel.Width + 20;
                }

                if (promptLabel.Visible == true)
                {
                    valueEditor.Location = new System.Drawing.Point((promptLabel.Size.Width) + 20, 30);
                }
                else if(parametrDynamiczny.ControlType == DynamicParameterControlType.LookupText || parametrDynamiczny.ControlType == DynamicParameterControlType.LookupNum)
                {
                    // Only lookup types reach this branch, and for them generateButton was created
                    // above, so its width is available.
                    valueEditor.Location = new System.Drawing.Point(generateButton.Width + 20, 30);
                }
                else valueEditor.Location = new System.Drawing.Point(5, 30);

                // The checkbox is given the label's width plus 20, since it shows the prompt as
                // its own caption.
                if (parametrDynamiczny.ControlType == DynamicParameterControlType.CheckBox)
                    valueEditor.Width = promptLabel.Width + 20;
                valueEditor.Name = "genControl";
                valueEditor.TabIndex = 22;
                // The radio group is fixed at 22 high, so its options must fit in that height.
                if (parametrDynamiczny.ControlType == DynamicParameterControlType.Option)
                    valueEditor.Height = 22;
            }
        }

        private void OnTextAreaLostFocus(object sender, EventArgs e)
        {
            textAreaFocused = false;
        }

        /// <summary>
        /// Together with OnTextAreaLostFocus this is the only place in this code that writes
        /// textAreaFocused.
        /// </summary>
        private void OnTextAreaGotFocus(object sender, EventArgs e)
        {
            textAreaFocused = true;
        }

        /// <summary>
        ///     Changing the size
        /// </summary>
        /// <param name="sender"> spin </param>
        /// <param name="e"> event handler </param>
        private void OnMaxLengthChanged(object sender, EventArgs e)
        {
            // Applies the spin's value as MaxLength to whichever text editor is current and cuts
            // text that is already longer. For example, a length of 5 turns "ABCDEFG" into
            // "ABCDE". The spin's decimal value is cast to int, and other editor types are left
            // alone.
            var txtEdit = valueEditor as OpTextBox;
            if (txtEdit != null)
            {
                txtEdit.Properties.MaxLength = (int)maxLengthSpin.Value;
                if (txtEdit.Text.Length > maxLengthSpin.Value)
                    txtEdit.Text = txtEdit.Text.Substring(0, (int)maxLengthSpin.Value);
            }

            var txtMemoEdit = valueEditor as OpTextArea;
            if (txtMemoEdit != null)
            {
                txtMemoEdit.Properties.MaxLength = (int)maxLengthSpin.Value;
                if (txtMemoEdit.Text.Length > maxLengthSpin.Value)
                    txtMemoEdit.Text = txtMemoEdit.Text.Substring(0, (int)maxLengthSpin.Value);
            }
        }

        /// <summary>
        ///     Changing to uppercase
        /// </summary>
        /// <param name="sender"> checkbox </param>
        /// <param name="e"> event handler </param>
        private void OnUpperCaseCheckedChanged(object sender, EventArgs e)
        {
            // Checking shows the code label, button and box and sets UpperCase. Unchecking hides
            // them, clears the code text and resets UpperCase. The live editor's casing is not
            // changed here; BuildEditor reads UpperCase when it creates the editor.
            if (upperCaseCheckBox.Checked)
            {
                complexValueLabel.Visible = true;
                codeButton.Visible = true;
                codeTextBox.Visible = true;
                this.dynamicParameter.UpperCase = true;
            }
            else
            {
                complexValueLabel.Visible = false;
                codeButton.Visible = false;
                codeTextBox.Visible = false;
                codeTextBox.Text = "";
                this.dynamicParameter.UpperCase = false;
            }
        }

        private void OnLengthPresetSelected(object sender, EventArgs e)
        {
            var comboBoxSender = sender as OpDropDown;

            // Preset 0 changes nothing. Presets 1 and 2 set lengths of 20 and 5 with upper case,
            // and preset 3 sets 50 without it. Every non-zero preset clears the code text.
            switch (comboBoxSender.SelectedIndex)
            {
                case 0:
                    break;
                case 1:
                    maxLengthSpin.Value = 20;
                    upperCaseCheckBox.Checked = true;
                    codeTextBox.Text = "";
                    break;
                case 2:
                    maxLengthSpin.Value = 5;
                    upperCaseCheckBox.Checked = true;
                    codeTextBox.Text = "";
                    break;
                case 3:
                    maxLengthSpin.Value = 50;
                    upperCaseCheckBox.Checked = false;
                    codeTextBox.Text = "";
                    break;
            }

            // Runs for every preset, index 0 included.
            OnControlTypeChanged(this, EventArgs.Empty);
        }

        private void OnExpressionTextChanged(object sender, EventArgs e)
        {
            // The typed text is cached, so the custom date and time presets can restore it after
            // another preset has replaced ValueExpression.
            cachedExpression = uxWartoscPoczatkowa.Text;
            dynamicParameter.ValueExpression = cachedExpression;
            // These indexes select the entries that take the typed expression: 6 is the custom
            // case in OnDatePresetSelected and 2 is the custom case in OnTimePresetSelected.
            datePresetListBox.SelectedIndex = 6;

            timePresetListBox.SelectedIndex = 2;
            extraPresetListBox.SelectedIndex = 6;
            OnControlTypeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Fill date settings
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        private void OnDatePresetSelected(object sender, EventArgs e)
        {
            // Index 0 stores a fixed value, indexes 1 to 5 store a known date expression and index
            // 6 stores a custom one. Only indexes 0 and 6 check the control type themselves; the
            // follow-up block below runs only for Date controls.
            switch (datePresetListBox.SelectedIndex)
            {
                case 0: // empty

                    // A value saved by SyncPresetSelection is restored first. Otherwise today's
                    // date is evaluated once and stored as a fixed Value. In both cases
                    // ValueExpression is cleared, so the date no longer follows the current day.
                    if (dynamicParameter.ControlType == DynamicParameterControlType.Date
                        && savedValue != null)
                    {
                        dynamicParameter.Value = savedValue;
                        dynamicParameter.ValueExpression = null;
                    }
                    else if (dynamicParameter.ControlType == DynamicParameterControlType.Date && savedValue == null)
                    {
                        DynamicExpression dynamicTypeExpression
                         = new DynamicExpression(null, "{Today()}", new System.Collections.Generic.Dictionary<string, DynamicVariable>());
                        dynamicParameter.Value = Convert.ToString(dynamicTypeExpression.Evaluate(false));
                        dynamicParameter.ValueExpression = null;
                    }
                    break;
                case 1: // Dzisiaj
                    // Indexes 1 to 5 store the expression itself, so the date is worked out from
                    // it when Source is rebuilt instead of being fixed now.
                    dynamicParameter.ValueExpression = "{Today()}";
                    break;
                case 2:
                    dynamicParameter.ValueExpression = "{DateClwFirstDay('m')}";
                    break;
                case 3:
                    dynamicParameter.ValueExpression = "{DateClwLastDay('m')}";
                    break;
                case 4:
                    dynamicParameter.ValueExpression = "{DateClwFirstDay('Y', Today())}";
                    break;
                case 5:
                    dynamicParameter.ValueExpression = "{DateClwLastDay('Y', Today())}";
                    break;
                case 6:
                    // The custom entry reuses the cached typed expression. With none cached, it
                    // evaluates Today() now and wraps the result in braces, so it stores a fixed
                    // date written as an expression.
                    if (dynamicParameter.ControlType == DynamicParameterControlType.Date)
                    {
                        if (String.IsNullOrEmpty(cachedExpression))
                        {
                            DynamicExpression dynamicTypeExpression
                                = new DynamicExpression(null, "{Today()}", new System.Collections.Generic.Dictionary<string, DynamicVariable>());
                            dynamicParameter.ValueExpression = "{" + Convert.ToString(dynamicTypeExpression.Evaluate(false)) + "}";
                        }
                        else
                            dynamicParameter.ValueExpression = cachedExpression;
                    }

                    break;
            }
            // For Date controls the chosen expression is echoed into uxWartoscPoczatkowa and
            // Source is rebuilt with MakeSource. ParseSource runs only when Source is non-empty,
            // and then DateTimeValue is pushed into the editor, which BuildEditor created as an
            // OpDateEdit for this type.
            if (dynamicParameter.ControlType == DynamicParameterControlType.Date)
            {
                uxWartoscPoczatkowa.Text = dynamicParameter.ValueExpression;
                dynamicParameter.Source = dynamicParameter.MakeSource();
                if (!string.IsNullOrEmpty(dynamicParameter.Source))
                    dynamicParameter.ParseSource();
                (valueEditor as OpDateEdit).DateTime = dynamicParameter.DateTimeValue;
                OnControlTypeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Maps an existing date expression to its preset index so the list matches the parameter.
        /// The five known strings select indexes 1 to 5, and any other non-empty expression is
        /// cached and selects the custom index 6. Only DateTime value types are handled.
        /// </summary>
        private void SyncPresetSelection()
        {
            if (dynamicParameter.ValueType == DynamicParameterValueType.DateTime && !String.IsNullOrEmpty(dynamicParameter.ValueExpression))
            {
                switch (dynamicParameter.ValueExpression)
                {
                    case "{Today()}":
                        dynamicParameter.ValueExpression = "{Today()}";
                        datePresetListBox.SelectedIndex = 1;
                        break;
                    case "{DateClwFirstDay('m')}":
                        dynamicParameter.ValueExpression = "{DateClwFirstDay('m')}";
                        datePresetListBox.SelectedIndex = 2;
                        break;
                    case "{DateClwLastDay('m')}":
                        dynamicParameter.ValueExpression = "{DateClwLastDay('m')}";
                        datePresetListBox.SelectedIndex = 3;
                        break;
                    case "{DateClwFirstDay('Y', Today())}":
                        dynamicParameter.ValueExpression = "{DateClwFirstDay('Y', Today())}";
                        datePresetListBox.SelectedIndex = 4;
                        break;
                    case "{DateClwLastDay('Y', Today())}":
                        dynamicParameter.ValueExpression = "{DateClwLastDay('Y', Today())}";
                        datePresetListBox.SelectedIndex = 5;
                        break;
                    default:
                        cachedExpression = dynamicParameter.ValueExpression;
                        datePresetListBox.SelectedIndex = 6;
                        break;
                }
            }

            // With no expression, a non-null Value is kept in savedValue for the empty preset to
            // restore later. A null Value leaves savedValue as it was, and the empty preset 0 is
            // selected.
            if (dynamicParameter.ValueType == DynamicParameterValueType.DateTime
                && string.IsNullOrEmpty(dynamicParameter.ValueExpression))
            {
                if (dynamicParameter.Value != null)
                    savedValue = dynamicParameter.Value;

                datePresetListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Time counterpart of OnDatePresetSelected with three entries: 0 for a fixed value, 1 for
        /// the current clock and 2 for a custom expression. Each acts only for Time controls.
        /// </summary>
        private void OnTimePresetSelected(object sender, EventArgs e)
        {
            switch (timePresetListBox.SelectedIndex)
            {
                case 0: // empty

                    // A saved value is restored first. Otherwise the current clock time is
                    // evaluated once and stored as a fixed Value, and the expression is cleared.
                    if (dynamicParameter.ControlType == DynamicParameterControlType.Time
                        && savedValue != null)
                    {
                        dynamicParameter.Value = savedValue;
                        dynamicParameter.ValueExpression = null;
                    }
                    else if (dynamicParameter.ControlType == DynamicParameterControlType.Time && savedValue == null)
                    {
                        DynamicExpression dynamicTypeExpression
                         = new DynamicExpression(null, "{Clock()}", new System.Collections.Generic.Dictionary<string, DynamicVariable>());
                        dynamicParameter.Value = Convert.ToString(dynamicTypeExpression.Evaluate(false));
                        dynamicParameter.ValueExpression = null;
                    }
                    break;
                case 1: // Teraz
                    dynamicParameter.ValueExpression = "{Clock()}";
                    break;
                case 2:
                    // Reuses the cached typed expression, or with none evaluates Clock() now and
                    // wraps the result in braces.
                    if (dynamicParameter.ControlType == DynamicParameterControlType.Time)
                    {
                        if (String.IsNullOrEmpty(cachedExpression))
                        {
                            DynamicExpression dynamicTypeExpression
                                = new DynamicExpression(null, "{Clock()}", new System.Collections.Generic.Dictionary<string, DynamicVariable>());
                            dynamicParameter.ValueExpression = "{" + Convert.ToString(dynamicTypeExpression.Evaluate(false)) + "}";
                        }
                        else
                            dynamicParameter.ValueExpression = cachedExpression;
                    }

                    break;
            }
            // Same follow-up as for dates, but the result goes into the time editor's EditValue,
            // matching the EditValue binding used in BuildEditor.
            if (dynamicParameter.ControlType == DynamicParameterControlType.Time)
            {
                uxWartoscPoczatkowa.Text = dynamicParameter.ValueExpression;
                dynamicParameter.Source = dynamicParameter.MakeSource();
                if (!string.IsNullOrEmpty(dynamicParameter.Source))
                    dynamicParameter.ParseSource();
                (valueEditor as OpTimeEdit).EditValue = dynamicParameter.DateTimeValue;
                OnControlTypeChanged(this, EventArgs.Empty);
            }
        }
        #endregion Methods
    }
}
