/*
 * Builds a dialog where the user enters a filter's parameters, in one of two forms: plain filter
 * operands (a label and a masked editor per operand) or dynamic parameters (one row per parameter,
 * with a control chosen by its control type). The presenter supplies data through the
 * ParameterList, Filter, DynamicParameterList and DynamicExpressionManager setters, and the list
 * setters build the table rows at once. Dynamic controls are two-way bound to their parameters.
 * Any user change writes the value back and calls RefreshParameters, which asks the
 * DynamicExpressionManager to recompute every parameter and then pushes each validation message
 * into its control. Saving goes through OnSave, which refuses while an operand editor is empty or
 * a dynamic parameter fails validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic;
using Optima.Common.Logic.Filters;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.ViewResources;
using RDPFileLib;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Filters.Parser;

namespace Optima.Common.View.WinForms.Filters
{
    [View((ViewId)20)]
    [Procedure((ProcedureId)4703)]
    public partial class UstalParametryFiltraView : OpEditForm, IUstalParametryFiltraView
    {
        /// <summary>
        /// Shared by all instances of the form and keyed by the mask type name that
        /// MaskNamesMap.GetName returns. BuildView calls CreateEditor on the matching item, so each
        /// operand gets its own new editor while the repository items stay shared. "DateTime" and
        /// "DateTimeAdvancingCaret" give date editors, "Numeric" gives a spin editor, and every
        /// other key gives a button edit. A mask type whose name is not a key here makes the
        /// dictionary lookup throw KeyNotFoundException.
        /// </summary>
        [Localizable(false)]
        static Dictionary<string, RepositoryItemButtonEdit> repositoryItems =
            new Dictionary<string, RepositoryItemButtonEdit>()
                {
                    { "None", new OpButtonEditRepositoryItem() },
                    { "DateTime", new OpDateEditRepositoryItem() },
                    { "Numeric", new OpSpinRepositoryItem() },
                    { "Regular", new OpButtonEditRepositoryItem() },
                    { "DateTimeAdvancingCaret", new OpDateEditRepositoryItem() },
                    { "Custom", new OpButtonEditRepositoryItem() },
                    { "RegEx", new OpButtonEditRepositoryItem()},
                    { "Simple", new OpButtonEditRepositoryItem() }
                };

        /// <summary>
        /// One editor per filter operand. BuildView fills it; ParameterValues and ValidateChildren
        /// read it. Only the context constructor creates it.
        /// </summary>
        private Dictionary<FilterOperand, ButtonEdit> operandEditors;
        private UstalParametryFiltraPresenter presenter;
        private IList<FilterOperand> parameterList;
        private IList<DynamicParameter> dynamicParameterList;
        /// <summary>
        /// Maps each dynamic parameter to the control that holds its value. For lookup and file
        /// rows that is the text box, not the button. RefreshParameters uses it to find where to
        /// show validation errors. Add throws if the same parameter appears twice.
        /// </summary>
        private Dictionary<DynamicParameter, Control> parameterElements;
        /// <summary>
        /// Created in the context constructor and disposed in Dispose. It is attached to a
        /// parameter's lookup before each lookup call.
        /// </summary>
        private CallManager callManager;
        private DynamicExpressionManager dynamicExpressionManager;
        private IFilter filter;

        /// <summary>
        /// Set by ScaleControl together with previous, so that controls created after the form has
        /// already been scaled can be scaled the same way in PerformScaling.
        /// </summary>
        private bool autoscale = false;
        /// <summary>
        /// Holds only the factor from the latest ScaleControl call, not a product of all earlier
        /// calls.
        /// </summary>
        private SizeF previous = new SizeF();

        /// <summary>
        /// The first non-label control placed by PutControl. It is focused at the end of BuildView
        /// and again in OnShown.
        /// </summary>
        private Control _setFocusOnControl = null;

        /// <summary>
        /// Leaves the presenter, both dictionaries and callManager unset. Building parameter rows
        /// needs the state that only the ViewContext constructor creates.
        /// </summary>
        public UstalParametryFiltraView()
        {            
            presenter = null;
            parameterList = null;
            dynamicParameterList = null;
            parameterElements = null;
            dynamicExpressionManager = null;
            filter = null;
            autoscale = false;
            blockServerCalculation = 0;
            _setFocusOnControl = null;
            // InitializeComponent then assigns a new container to this field.
            components = null;
            InitializeComponent();
        }

        /// <summary>
        /// Used at run time. It creates the designer controls first, then attaches the presenter
        /// and creates the per-instance state.
        /// </summary>
        public UstalParametryFiltraView(ViewContext context)
            : base(context)
        {
            presenter = null;
            parameterList = null;
            dynamicParameterList = null;
            parameterElements = null;
            dynamicExpressionManager = null;
            filter = null;
            autoscale = false;
            blockServerCalculation = 0;
            _setFocusOnControl = null;
            components = null;
            InitializeComponent();

            // The presenter gets this form as its view, so its calls to the setters below need
            // InitializeComponent to have run already.
            this.presenter = new UstalParametryFiltraPresenter(this);
            this.AttachPresenter(presenter);

            // The form offers neither analyses nor printing.
            SupportAnalyses = false;
            SupportPrinting = PrintingModes.None;
            this.operandEditors = new Dictionary<FilterOperand, ButtonEdit>();
            this.parameterElements = new Dictionary<DynamicParameter, Control>();

            // No validation when the form is shown. Validation happens only in OnSave.
            this.ValidateOnShow = false;

            this.callManager = new CallManager(this.ViewManager, this);
        }

        #region IUstalParametryFiltraView Members

        /// <summary>
        /// Lista parametrów filtra
        /// </summary>
        public IList<FilterOperand> ParameterList
        {
            // No getter. Each assignment stores the list and builds rows for it right away, adding
            // one editor per operand to operandEditors.
            set
            {
                this.parameterList = value;
                BuildView( value );
            }
        }

        public IFilter Filter
        {
            set 
            {
                // The filter is kept for RefreshParameters, which passes its IsStandard and
                // GeneratedId to the recompute.
                this.filter = value;
                // The window title is the resource format string filled in with the filter's Name.
                this.Text = string.Format( WinForms.Properties.Resources.UstalParametryFiltraView_Ustawienie_parametrow_filtra_0, this.filter.Name );
            }
        }

        public IList<DynamicParameter> DynamicParameterList
        {
            get
            {
                return this.dynamicParameterList;
            }
            set
            {
                // As with ParameterList, assigning builds the rows at once, here through the
                // DynamicParameter overload of BuildView.
                this.dynamicParameterList = value;
                BuildView(value);
            }
        }

        /// <summary>
        /// Must be set before the user changes any dynamic control, because every RefreshParameters
        /// call goes through this manager.
        /// </summary>
        public DynamicExpressionManager DynamicExpressionManager
        {
            get
            {
                return this.dynamicExpressionManager;
            }
            set
            {
                this.dynamicExpressionManager = value;
            }
        }
        
        /// <summary>
        /// Builds a new snapshot on each read: each operand mapped to its editor's current
        /// EditValue, which may be null. It is empty when only dynamic parameters were built.
        /// </summary>
        public IDictionary<FilterOperand, object> ParameterValues
        {
            get
            {
                var result = new Dictionary<FilterOperand, object>();
                foreach (var operandEditor in this.operandEditors)
                {
                    result.Add(operandEditor.Key, operandEditor.Value.EditValue);   
                }
                return result;
            }
        }
        
        #endregion

        /// <summary>
        /// Po wyświetleniu ustawiamy focus na pierwszej kontrolce
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            // Runs after base.OnShown because Focus only has effect once the form is visible.
            base.OnShown(e);
            if (_setFocusOnControl != null)
            {
                _setFocusOnControl.Focus();
            }
        }

        /// <summary>
        /// Zapis filtra
        /// </summary>
        /// <returns></returns>
        protected override bool OnSave(bool requestClose)
        {
            // Returns false, which keeps the form open, unless every operand has a value and every
            // dynamic parameter passes validation. Only then does the base save run.
            if (this.ValidateChildren())
            {
                return base.OnSave(requestClose);
            }
            return false;
        }

        /// <summary>
        /// Zapamiętuje skale przy zmianie DPI
        /// </summary>
        /// <param name="factor"></param>
        /// <param name="specified"></param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // For example, with a factor of 1.5 x 1.5, a 100-pixel-wide editor that BuildView adds
            // later is scaled to 150 pixels by PerformScaling.
            autoscale = true;
            previous = factor;
            base.ScaleControl(factor, specified);
        }


        /// <summary>
        /// Walidacja danch
        /// </summary>
        /// <returns></returns>
        private bool ValidateChildren()
        {
            // Checks stored values only and raises no Validating events. Any operand editor with a
            // null EditValue fails the check. An empty operandEditors together with a null dynamic
            // list passes.
            if (this.operandEditors.Any(pair => pair.Value.EditValue == null))
            {
                return false;
            }
            else if (this.dynamicParameterList != null && this.dynamicParameterList.Any(p => p.ValidationResult == false))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each operand gets a row: a label "Name :" in column 0 and its editor in column 1. The
        /// layout is suspended so all rows are added before one layout pass.
        /// </summary>
        private void BuildView( IList<FilterOperand> filterParameterList)
        {
            this.opTableLayoutPanelPrincipal.SuspendLayout();
            PrepareLayout(filterParameterList.Count);
            int row = 0;
            foreach (var filterOperand in filterParameterList)
            {
                var opLabel = new OpLabel();
                opLabel.Text = string.Format("{0} :", filterOperand.ParameterName);
                opLabel.Margin = new Padding(3);

                LabelParameterizeSize(opLabel);

                PutControl(opLabel, 0, row);

                ButtonEdit editor;
                // The mask string "@TS" skips the picture parser and gets a whole-number spin from
                // 0 up to decimal.MaxValue that steps by 600.
                if (filterOperand.ParameterMask == "@TS")
                {
                    var opSpin = new OpSpin();
                    editor = opSpin;
                    opSpin.Properties.IsFloatValue = false;
                    opSpin.Properties.MinValue = 0;
                    opSpin.Properties.MaxValue = decimal.MaxValue;
                    opSpin.Properties.Increment = 600;
                    opSpin.EditValue = filterOperand.Value;
                }
                else
                {   
                    PictureParser pictureParser = new PictureParser();
                    Mask mask = pictureParser.Parse(filterOperand.ParameterMask);
                    // The parsed mask type is turned into a name, that name picks the repository
                    // item, and CreateEditor makes the editor. The cast needs every repository
                    // item to produce a ButtonEdit.
                    editor = (ButtonEdit)repositoryItems[MaskNamesMap.GetName(mask.MaskType).ToString()].CreateEditor();
                    // Applies the parsed mask's formatting to the new editor's properties.
                    FormatTypeHelper.Apply(mask, editor.Properties);
                    editor.EditValue = filterOperand.Value;
                }
                PutControl(editor, 1, row);
                row++;
                // Plain button editors lose all their buttons, which leaves only the text field.
                if (editor.EditorTypeName == "OpButtonEdit")
                {                   
                    editor.Properties.Buttons.Clear();
                }               
                // Add throws if the same operand appears twice in the list.
                this.operandEditors.Add(filterOperand, editor);
            }
            // Runs after all controls are placed, so that column widths can be measured from the
            // real control widths.
            ResizeTable();
            opTableLayoutPanelPrincipal.ResumeLayout();

            if (_setFocusOnControl != null)
            {
                _setFocusOnControl.Focus();
            }
        }

        /// <summary>
        /// Each parameter takes exactly one row. EOL and LookupNum add no controls, so their rows
        /// stay empty. Every input control is tagged with its parameter, bound both ways with
        /// OnPropertyChanged, tied to Disabled and Hidden through BindEnabled, and calls
        /// RefreshParameters after a user edit.
        /// </summary>
        private void BuildView(IList<DynamicParameter> filterParameterList)
        {

            opTableLayoutPanelPrincipal.SuspendLayout();
            PrepareLayout(filterParameterList.Count);
            int row = 0;

            foreach (var parameter in filterParameterList)
            {
                switch (parameter.ControlType)
                {
                    case DynamicParameterControlType.Label:
                        // A label row shows the parameter's Value as its text, so Value must be
                        // non-null for this control type.
                        LabelParameter(parameter, parameter.Value.ToString(), row);
                        break;
                    case DynamicParameterControlType.EOL:
                        break;
                    case DynamicParameterControlType.TextBox:
                        LabelParameter(parameter, parameter.Prompt, row);
                        var textbox = new OpTextBox() { ToolTip = parameter.Tip }; 
                        // Size sets the maximum number of characters.
                        textbox.Properties.MaxLength = parameter.Size;
                        if (parameter.UpperCase)
                        {
                            textbox.Properties.CharacterCasing = CharacterCasing.Upper;
                        }
                        // The lambda captures this text box. RefreshParameters(BaseEdit) does
                        // nothing unless the user modified the box.
                        textbox.AfterEditValueChanged += (o, e) => RefreshParameters(textbox);
                        textbox.Tag = parameter;
                        textbox.Validating += ControlValidating;
                        
                        parameterElements.Add(parameter, textbox);
                        // Text is written to the parameter's Value on every change, not only when
                        // focus leaves.
                        var binding = new Binding("Text", parameter, "Value") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        textbox.DataBindings.Add(binding);
                        BindEnabled(textbox, parameter);
                        PutControl(textbox, 1, row);
                        break;
                    case DynamicParameterControlType.TextBoxM:
                        LabelParameter(parameter, parameter.Prompt, row);
                        var textarea = new OpTextArea() { ToolTip = parameter.Tip };
                        textarea.Properties.MaxLength = parameter.Size;
                        if (parameter.UpperCase)
                        {
                            textarea.Properties.CharacterCasing = CharacterCasing.Upper;
                        }
                        textarea.AfterEditValueChanged += (o, e) => RefreshParameters(textarea);
                        textarea.Tag = parameter;
                        textarea.Validating += ControlValidating;

                        parameterElements.Add(parameter, textarea);
                        var binding2 = new Binding("Text", parameter, "Value") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        textarea.DataBindings.Add(binding2);
                        BindEnabled(textarea, parameter);
                        PutControl(textarea, 1, row);
                        break;
                    case DynamicParameterControlType.Spin:
                        LabelParameter(parameter, parameter.Prompt, row);
                        var spin = new OpSpin() { ToolTip = parameter.Tip };
                        if (parameter.ValueType == DynamicParameterValueType.IntegerNumber)
                        {
                            spin.Properties.IsFloatValue = false;
                        }
                        // The parameter's range and step carry over to the spin.
                        spin.Properties.MinValue = parameter.ValueRangeMin;
                        spin.Properties.MaxValue = parameter.ValueRangeMax;
                        spin.Properties.Increment = parameter.ValueStep;
                        // Builds a numeric edit mask from Size and DecimalPrecision. Example: Size
                        // 8, precision 2, not an integer: 8-2-1=5 '#' characters, then "0", then
                        // ".00", giving "#####0.00". Integer with Size 4 and precision 0 gives
                        // "###0". When Size - precision - 1 is 0 or less, no '#' is added.
                        if (parameter.Size > 0)
                        {
                            string _editMask = "";
                            for (int s = 0; s < parameter.Size - parameter.DecimalPrecision - 1; s++) _editMask += "#";
                            _editMask += "0";
                            if (parameter.ValueType != DynamicParameterValueType.IntegerNumber)
                            {
                                _editMask += ".";
                                for (int d = 0; d < parameter.DecimalPrecision; d++) _editMask += "0";
                                // Inside this block IsFloatValue follows the value type,
                                // overriding the earlier integer check.
                                spin.Properties.IsFloatValue = true;
                            }
                            else
                            {
                                spin.Properties.IsFloatValue = false;
                            }
                            spin.Properties.EditMask = _editMask;
                        }
                        spin.AfterEditValueChanged += (o, e) => RefreshParameters(spin);
                        spin.Tag = parameter;
                        spin.Validating += ControlValidating;

                        parameterElements.Add(parameter, spin);
                        // The binding is on the spin's Value, not its Text, so the parameter gets
                        // a number.
                        var binding3 = new Binding("Value", parameter, "Value") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        spin.DataBindings.Add(binding3);
                        BindEnabled(spin, parameter);
                        PutControl(spin, 1, row);
                        break;
                    case DynamicParameterControlType.Date:
                        LabelParameter(parameter, parameter.Prompt, row);
                        var dateEdit = new OpDateEdit { ToolTip = parameter.Tip };
                        // With the clear button hidden, the date can be changed but not emptied.
                        dateEdit.Properties.ShowClear = false;
                        // Set before the binding is added so the editor starts with the
                        // parameter's date.
                        dateEdit.DateTime = parameter.DateTimeValue;
                        dateEdit.AfterEditValueChanged += (o, e) => RefreshParameters(dateEdit);
                        dateEdit.Tag = parameter;
                        dateEdit.Validating += ControlValidating;

                        parameterElements.Add(parameter, dateEdit);
                        var binding4 = new Binding("DateTime", parameter, "DateTimeValue") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        dateEdit.DataBindings.Add(binding4);
                        BindEnabled(dateEdit, parameter);
                        PutControl(dateEdit, 1, row);
                        break;
                    case DynamicParameterControlType.Time:
                        LabelParameter(parameter, parameter.Prompt, row);
                        var timeedit = new OpTimeEdit() { ToolTip = parameter.Tip };                        
                        timeedit.EditValue = parameter.DateTimeValue;
                        // Enter also validates the value, not only leaving the field.
                        timeedit.Properties.ValidateOnEnterKey = true;
                        timeedit.AfterEditValueChanged += (o, e) => RefreshParameters(timeedit);  
                        parameterElements.Add(parameter, timeedit);
                        timeedit.Tag = parameter;
                        timeedit.Validating += ControlValidating;

                        var binding5 = new Binding("EditValue", parameter, "DateTimeValue") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        timeedit.DataBindings.Add(binding5);
                        BindEnabled( timeedit , parameter);
                        PutControl(timeedit, 1, row);
                        break;
                    case DynamicParameterControlType.DateTime:
                        LabelParameter(parameter, parameter.Prompt, row);
                        // A time editor configured to show and edit dates. Display and edit format
                        // "d" is the short date pattern; mask "G" is the general date and time
                        // pattern.
                        var timeedit2 = new OpTimeEdit() { ToolTip = parameter.Tip };                        
                        timeedit2.EditValue = parameter.DateTimeValue;
                        timeedit2.Properties.ValidateOnEnterKey = true;

                        timeedit2.Properties.DisplayFormat.FormatString = "d";
                        timeedit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        timeedit2.Properties.EditFormat.FormatString = "d";
                        timeedit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                        timeedit2.Properties.Mask.EditMask = "G";
                        timeedit2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;

                        timeedit2.AfterEditValueChanged += (o, e) => RefreshParameters(timeedit2);
                        parameterElements.Add(parameter, timeedit2);
                        timeedit2.Tag = parameter;
                        timeedit2.Validating += ControlValidating;

                        var binding6 = new Binding("EditValue", parameter, "DateTimeValue") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        timeedit2.DataBindings.Add(binding6);
                        BindEnabled( timeedit2, parameter );
                        PutControl(timeedit2, 1, row);
                        break;
                    case DynamicParameterControlType.CheckBox:
                        // No separate label: the prompt is the check box text, placed in column 0.
                        // Column 1 stays empty, so ResizeTable treats the row as spanning both
                        // columns.
                        var checkbox = new OpCheckBox() { ToolTip = parameter.Tip };
                        checkbox.Text = parameter.Prompt;
                        checkbox.Size = checkbox.CalcBestSize();
                        // Prompts wider than 500 pixels are limited to 500 and wrap over more
                        // lines; shorter ones size to their text.
                        if (checkbox.Width > 500)
                        {
                            checkbox.Width = 500;
                            checkbox.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                            checkbox.Properties.Appearance.Options.UseTextOptions = true;
                            checkbox.Properties.AutoHeight = true;
                        }
                        else
                        {
                            checkbox.Properties.AutoWidth = true;
                        }
                        checkbox.AfterEditValueChanged += (o, e) => RefreshParameters(checkbox);
                        parameterElements.Add(parameter, checkbox);
                        checkbox.Tag = parameter;
                        checkbox.Validating += ControlValidating;

                        var binding7 = new Binding("Checked", parameter, "BooleanValue") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        checkbox.DataBindings.Add(binding7);
                        BindEnabled(checkbox, parameter);
                        PutControl(checkbox, 0, row);
                        break;
                    case DynamicParameterControlType.Option:
                        LabelParameter(parameter, parameter.Prompt, row);
                        var radioGroup = new OpRadioGroup() { ToolTip = parameter.Tip };
                        // Each option's key becomes the visible description and its value the item
                        // value.
                        foreach (var _pair in parameter.Options)
                        {
                            OpRadioGroupItem _item = new OpRadioGroupItem();
                            _item.Value = _pair.Value;
                            _item.Description = _pair.Key;
                            radioGroup.Properties.Items.Add(_item);
                        }
                        // One column per option puts all the choices on a single line. The group
                        // is then sized to fit them.
                        radioGroup.Properties.Columns = parameter.Options.Count;
                        var bestSize = radioGroup.CalcBestSize();
                        radioGroup.Height = bestSize.Height;
                        radioGroup.Width = bestSize.Width;
                        // Reacts on EditValueChanged rather than AfterEditValueChanged, still
                        // through the IsModified check in RefreshParameters.
                        radioGroup.EditValueChanged += (o, e) => RefreshParameters(radioGroup);

                        parameterElements.Add(parameter, radioGroup);
                        radioGroup.Tag = parameter;
                        radioGroup.Validating += ControlValidating;
                        var binding8 = new Binding("EditValue", parameter, "Value") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        radioGroup.DataBindings.Add(binding8);
                        BindEnabled(radioGroup, parameter);
                        PutControl(radioGroup, 1, row);
                        break;
                    case DynamicParameterControlType.DropDown:
                        LabelParameter(parameter, parameter.Prompt, row);
                        var dropdown = new OpDropDown() { ToolTip = parameter.Tip };
                        // The data source is a new dictionary copied from DropItems. The shown
                        // text defaults to CommonResources.Brak.
                        if (parameter.DropItems != null)
                        {
                            dropdown.DataSource = new Dictionary<Object, String>(parameter.DropItems);
                        }

                        dropdown.Text = CommonResources.Brak;
                        bool Founded = false;
                        // Finds the item whose key matches ComplexValueID as a string and selects
                        // it by position. This relies on the drop-down listing items in the same
                        // order as DropItems. Example: DropItems {1:"A", 2:"B"} with
                        // ComplexValueID 2 selects index 1 and sets ComplexValueCode to "B".
                        if (parameter.DropItems != null && dropdown.Properties.Items != null)
                        {
                            int i = 0;
                            foreach (var pair in parameter.DropItems)
                            {
                                if (pair.Key.ToString() == parameter.ComplexValueID.ToString())
                                {
                                    dropdown.SelectedIndex = i;
                                    parameter.ComplexValueCode = pair.Value;
                                    Founded = true;
                                    break;
                                }
                                ++i;
                            }
                        }
                        // When no key matches, ComplexValueID is shown as the value paired with
                        // empty text.
                        if (!Founded)
                        {
                            dropdown.Properties.ValueWithEmptyText = parameter.ComplexValueID;
                        }
                        // Uses a named handler that also syncs ComplexValueCode, unlike the
                        // lambdas of the other editors.
                        dropdown.AfterEditValueChanged += DropDownAfterEditValueChanged;
                        parameterElements.Add(parameter, dropdown);
                        dropdown.Tag = parameter;
                        dropdown.Validating += ControlValidating;
                        var binding9 = new Binding("EditValue", parameter, "ComplexValueID") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        dropdown.DataBindings.Add(binding9);
                        BindEnabled(dropdown, parameter);
                        PutControl(dropdown, 1, row);
                        break;
                    case DynamicParameterControlType.LookupText:
                        // The column 0 element is a button showing the prompt. Clicking it opens
                        // the lookup's selection. The upper-case text box in column 1 holds the
                        // code, bound to ComplexValueCode.
                        var lkptLabel = new OpButton();
                        var lkptTextbox = new OpTextBox();
                        lkptLabel.Text = parameter.Prompt;
                        lkptTextbox.Properties.CharacterCasing = CharacterCasing.Upper;
                        lkptLabel.ToolTip = parameter.Tip;
                        lkptTextbox.ToolTip = parameter.Tip;

                        // The button starts at the text box's size and is widened, never narrowed,
                        // to its best width; its height always follows the best size.
                        lkptLabel.Size = new Size(lkptTextbox.Width, lkptTextbox.Height);
                        var bestSizeLbl = lkptLabel.CalcBestSize();
                        if (lkptLabel.Width < bestSizeLbl.Width)
                        {
                            lkptLabel.Width = bestSizeLbl.Width;
                        }
                        lkptLabel.Height = bestSizeLbl.Height;
                        lkptLabel.Margin = new Padding(1);

                        lkptLabel.Tag = parameter;
                        lkptTextbox.Tag = parameter;
                        parameterElements.Add(parameter, lkptTextbox);
                        var binding10 = new Binding("Text", parameter, "ComplexValueCode") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        lkptTextbox.DataBindings.Add(binding10);
                        BindEnabled(lkptLabel, parameter);
                        BindEnabled(lkptTextbox, parameter);
                        PutControl(lkptLabel, 0, row);
                        PutControl(lkptTextbox, 1, row);
                        lkptLabel.Click += LookupLabelClick;
                        // Handlers run in the order they were added. The lookup check updates the
                        // parameter first, then ControlValidating shows the resulting error text.
                        lkptTextbox.Validating += LookupTextboxValidating;
                        lkptTextbox.Validating += ControlValidating;
                        break;
                    case DynamicParameterControlType.FileDialog:
                    case DynamicParameterControlType.DirDialog:
                    case DynamicParameterControlType.DirDialogClient:
                    case DynamicParameterControlType.FileDialogClient:
                        // All four dialog types share a button in column 0 that opens a file or
                        // folder dialog and a text box in column 1 bound to Value.
                        // _buttonFile_Click picks the dialog from the control type.
                        var _buttonFile = new OpButton();
                        var _textboxFile = new OpTextBox();
                        _textboxFile.ToolTip = parameter.Tip;

                        _buttonFile.Size = new Size(_textboxFile.Width, _textboxFile.Height);
                        var bestSize2 = _buttonFile.CalcBestSize();
                        if (_buttonFile.Width < bestSize2.Width)
                        {
                            _buttonFile.Width = bestSize2.Width;
                        }
                        _buttonFile.Height = bestSize2.Height;
                        _buttonFile.Margin = new Padding(1);
                        _buttonFile.Text = parameter.Prompt;
                        _buttonFile.ToolTip = parameter.Tip;
                        _buttonFile.Tag = parameter;
                        _textboxFile.Tag = parameter;
                        parameterElements.Add(parameter, _textboxFile);
                        var binding12 = new Binding("Text", parameter, "Value") { DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged };
                        _textboxFile.DataBindings.Add(binding12);
                        BindEnabled(_buttonFile, parameter);
                        BindEnabled(_textboxFile, parameter);
                        _buttonFile.Click += _buttonFile_Click;
                        _textboxFile.Validating += _textboxFile_Validating;
                        // A typed path triggers a recompute first, then the error text is shown.
                        _textboxFile.Validating += ControlValidating;
                        PutControl(_buttonFile, 0, row);
                        PutControl(_textboxFile, 1, row);
                        break;
                    case DynamicParameterControlType.LookupNum:
                        break;
                }
                // Incremented for every parameter, including the empty EOL and LookupNum rows.
                row++;
            }
            ResizeTable();
            opTableLayoutPanelPrincipal.ResumeLayout();
            
            if (_setFocusOnControl != null)
            {
                _setFocusOnControl.Focus();
            }
        }

        #region Easy Validation
        /// <summary>
        /// Never sets e.Cancel, so focus can always leave. It only shows the parameter's
        /// ValidationErrorMessage, or clears it when ValidationResult is true. Controls without a
        /// DynamicParameter tag or without IErrorControl are ignored.
        /// </summary>
        private void ControlValidating(object control, CancelEventArgs e)
        {
            Control _control = control as Control;
            if (_control != null)
            {
                DynamicParameter _param = _control.Tag as DynamicParameter;
                if (_param != null)
                {
                    Optima.Common.View.WinForms.Controls.IErrorControl _errorControl = _control as Optima.Common.View.WinForms.Controls.IErrorControl;
                    if (_errorControl != null)
                    {
                        _errorControl.ErrorText = _param.ValidationResult ? string.Empty : _param.ValidationErrorMessage;
                    }
                }
            }
        }
        #endregion


        #region Layout Managment        
        /// <summary>
        ///  Prepares the layout of the controls in the form.
        /// </summary>
        /// <param name="initializationAmount">How many item wil be displayed.</param>
        private void PrepareLayout(int initializationAmount)
        {            
            // Clears old row styles and adds one auto-sized row per item plus one more at the end.
            // Example: 3 items give RowCount 4 and 4 row styles.
            this.opTableLayoutPanelPrincipal.RowStyles.Clear();
            this.opTableLayoutPanelPrincipal.RowCount = initializationAmount;
            for (int i = 0; i < initializationAmount; i++)
            {
                this.opTableLayoutPanelPrincipal.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            }

            this.opTableLayoutPanelPrincipal.RowCount++;
            this.opTableLayoutPanelPrincipal.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        }        

        /// <summary>
        /// Resizes elements inside the table to present the whole content. 
        /// </summary>
        private void ResizeTable()
        {
            // Column index 1 is the one used for the input fields.
            int column0Max = 0;
            // Widest control in column 1, across all rows.
            int column1Max = 0;            
            // Widest column 0 control in a row whose column 1 is empty, such as a check box.
            int doubleColMax = 0;
            for (int i = 0; i < this.opTableLayoutPanelPrincipal.RowCount; i++)
            {
                var controlInColumn0 = opTableLayoutPanelPrincipal.GetControlFromPosition(0, i);
                var controlInColumn1 = opTableLayoutPanelPrincipal.GetControlFromPosition(1, i);
                // A row with nothing in column 1 counts toward the spanning width, not toward
                // column 0.
                if (controlInColumn1 == null)
                {
                    doubleColMax = Math.Max(controlInColumn0 == null ? 0 : controlInColumn0.Width, doubleColMax);
                }
                else
                {
                    column0Max = Math.Max(controlInColumn0 == null ? 0 : controlInColumn0.Width, column0Max);
                }                    

                column1Max = Math.Max(controlInColumn1 == null ? 0 : controlInColumn1.Width, column1Max);
            }

            // A spanning control wider than the table counts only as the table width.
            if (doubleColMax > this.opTableLayoutPanelPrincipal.Width)
            {
                doubleColMax = this.opTableLayoutPanelPrincipal.Width;
            }

            // Column 1 is widened so the two columns together fit the widest spanning row.
            // Example: labels 80, editors 150, a check box 300, table 400: 300 > 230, so
            // column1Max becomes 220; column 0 gets 90 and column 1 gets 230.
            if (doubleColMax > column0Max + column1Max)
            {
                column1Max = doubleColMax - column0Max;
            }
                        
            // Column 0 gets a fixed width with 10 pixels of padding; column 1 is auto-sized.
            this.opTableLayoutPanelPrincipal.ColumnStyles[0].SizeType = SizeType.Absolute;
            this.opTableLayoutPanelPrincipal.ColumnStyles[0].Width = column0Max + 10;
            this.opTableLayoutPanelPrincipal.ColumnStyles[1].SizeType = SizeType.AutoSize;
            this.opTableLayoutPanelPrincipal.ColumnStyles[1].Width = column1Max + 10;            
        }    
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Needed height: the table's height as HeightIncludingMargin reports it, plus the
            // table's top offset inside the panel, but at least 120 pixels.
            var height = (this.opTableLayoutPanelPrincipal.HeightIncludingMargin() + this.opTableLayoutPanelPrincipal.Location.Y);
            if (height < 120)
            {
                height = 120;
            }

            // Height taken by everything outside the panel; it is kept unchanged when the form
            // height is recalculated.
            var bottomPanelHeight = this.Height - this.oxPanelPar.HeightIncludingMargin();

            this.oxPanelPar.Height = height;
            // Example: needed height 210, form 400, panel with margins 150: the rest is 250, the
            // panel becomes 210, and the form becomes the panel's new height with margins plus
            // 250.
            this.Height = this.oxPanelPar.HeightIncludingMargin() + bottomPanelHeight;
               
            // The anchors are set only after sizing, so from now on the panel and table stretch
            // with the form. Turning off AutoSize stops the table from resizing to its content.
            this.oxPanelPar.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;            
            this.opTableLayoutPanelPrincipal.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.opTableLayoutPanelPrincipal.AutoSize = false; 
        }

        /// <summary>
        /// Obsluga zdarzenia po zmianie RueadOnlyCombobox-a
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DropDownAfterEditValueChanged(object sender, EventArgs e)
        {
            // By now the binding has written the new ComplexValueID. The handler finds the
            // matching item, keeps the selection in step, and updates ComplexValueCode. It
            // recomputes only when the code actually changed.
            var control = (OpDropDown)sender;
            var _param = (DynamicParameter)control.Tag;
            if (_param != null && _param.DropItems != null && control.Properties.Items != null)
            {
                int iter = 0;
                foreach (var pair in _param.DropItems)
                {
                    if (pair.Key.ToString() == _param.ComplexValueID.ToString())
                    {
                        control.SelectedIndex = iter;
                        var prev = _param.ComplexValueCode != pair.Value;
                        _param.ComplexValueCode = pair.Value;
                        if (prev)
                        {
                            RefreshParameters();
                        }
                        break;
                    }
                    ++iter;
                }
            }
        }
        
        /// <summary>
        /// Nonzero only while RecomputeDynamicParameters runs. Control changes caused by the
        /// recompute, through bindings, then do not start another recompute, and
        /// LookupTextboxValidating skips its lookup.
        /// </summary>
        private int blockServerCalculation = 0;

        private bool BlockServerCalculation
        {
            get
            {
                return blockServerCalculation != 0;
            }
        }

        /// <summary>
        /// Does nothing while a recompute is running. Otherwise it recomputes all dynamic
        /// parameters with the filter's IsStandard and GeneratedId, then copies each parameter's
        /// validation result into its control's error text. Parameters without a control are
        /// skipped.
        /// </summary>
        private void RefreshParameters()
        {
            if(blockServerCalculation == 0)
            {
                ++blockServerCalculation;
                dynamicExpressionManager.RecomputeDynamicParameters(false, "Filtry", filter.IsStandard, false, filter.GeneratedId);
                --blockServerCalculation;
                foreach(var _param in dynamicExpressionManager.DynamicParameters.Values)
                {
                    if (parameterElements.ContainsKey(_param))
                    {
                        Control _control = parameterElements[_param];
                        Optima.Common.View.WinForms.Controls.IErrorControl _errorControl = _control as Optima.Common.View.WinForms.Controls.IErrorControl;
                        if (_errorControl != null)
                        {
                            _errorControl.ErrorText = _param.ValidationResult ? string.Empty : _param.ValidationErrorMessage;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignores changes the user did not make. WriteDataBindingValue pushes the control's value
        /// into the parameter first, so the recompute sees the new value.
        /// </summary>
        private void RefreshParameters(BaseEdit control)
        {
            if (control.IsModified)
            {
                control.WriteDataBindingValue();
                RefreshParameters();
            }            
        }

        /// <summary>
        /// Skipped for hidden parameters and during a recompute. A code other than Brak (compared
        /// in upper case) is passed to the lookup: if accepted, its Code and ID are copied back and
        /// parameters recompute; if rejected, the text reverts to its previous value. Empty text or
        /// Brak resets the code to Brak and the ID to 0. Focus is never blocked.
        /// </summary>
        private void LookupTextboxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var _sender = (OpTextBox)sender;
            var _param = (DynamicParameter)_sender.Tag;
            if (!_param.Hidden && !BlockServerCalculation)
            {
                if (_sender.Text != String.Empty && _sender.Text.ToUpper() != CommonResources.Brak)
                {
                    // The lookup needs this form's call manager attached before each action.
                    _param.Lookup.AttatchManager(callManager);

                    if (_param.Lookup.ActionAcceptCode(_sender.Text))
                    {
                        _param.ComplexValueCode = _param.Lookup.Code;
                        _param.ComplexValueID = _param.Lookup.ID;
                        RefreshParameters();
                    }
                    else
                    {
                        _sender.Text = (String)_sender.OldEditValue;
                    }
                }
                else
                {
                    _param.ComplexValueCode = CommonResources.Brak;
                    _param.ComplexValueID = 0;
                    RefreshParameters();
                }
            }
        }

        /// <summary>
        /// Opens the lookup's selection, starting from the current code and ID. Only a positive
        /// result updates the parameter and triggers a recompute.
        /// </summary>
        private void LookupLabelClick(object sender, EventArgs e)
        {
            var _sender = (OpButton)sender;
            var _param = (DynamicParameter)_sender.Tag;
            _param.Lookup.AttatchManager(callManager);
            if (_param.Lookup.ActionSelectItem(_param.ComplexValueCode, _param.ComplexValueID))
            {
                _param.ComplexValueCode = _param.Lookup.Code;
                _param.ComplexValueID = _param.Lookup.ID;
                RefreshParameters();
            }
        }

        /// <summary>
        /// Recomputes on every validation of a path box, with no IsModified check.
        /// </summary>
        private void _textboxFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            RefreshParameters();
        }

        /// <summary>
        /// The branches are tested in order. Client types use the terminal-client dialogs only when
        /// UseDataFromTerminalClient is nonzero; otherwise they fall through to the local dialogs,
        /// as FileDialog and DirDialog always do. Each confirmed choice is written to Value and
        /// then parameters recompute.
        /// </summary>
        private void _buttonFile_Click(object sender, EventArgs e)
        {
            var _sender = (OpButton)sender;
            var _param = (DynamicParameter)_sender.Tag;
            if (_param.ControlType == DynamicParameterControlType.FileDialogClient &&
                OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                var path = string.Empty;
                var fm = new RDPFile();
                // The terminal-client file dialog offers only an all-files filter.
                var res = fm.ShowOpenFileDialog(out path, Optima.Common.View.ViewResources.CommonViewResources.allFiles + " (*.*)|*.*", string.Empty);
                if (res.IsPositive())
                {
                    _param.Value = path;
                    RefreshParameters();
                }
            }
            else if (_param.ControlType == DynamicParameterControlType.FileDialog ||
                     _param.ControlType == DynamicParameterControlType.FileDialogClient)
            {
                using (var op = new OpenFileDialog())
                {
                    op.Title = WinForms.Properties.Resources.Wybierz_plik;
                    op.Filter = _param.FileDirFilters;
                    // Only Open mode requires an existing file, so other modes can name a new one.
                    op.CheckFileExists = _param.FileDirDialogMode == DynamicParameterFileDirDialogMode.Open;
                    op.RestoreDirectory = true;
                    if (op.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        _param.Value = op.FileName;
                        RefreshParameters();
                    }
                }
            }
            else if (_param.ControlType == DynamicParameterControlType.DirDialogClient &&
                     OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
            {
                var path = string.Empty;
                var fm = new RDPFile();
                var res = fm.FolderBrowserDialog(ref path);
                if (res.IsPositive())
                {
                    // Terminal-client folder paths always get a trailing backslash, for example
                    // "D:\Out" becomes "D:\Out\"; the local folder browser's path is stored as
                    // returned.
                    if (!path.EndsWith("\\")) path += "\\";
                    _param.Value = path;
                    RefreshParameters();
                }
            }
            else if (_param.ControlType == DynamicParameterControlType.DirDialog ||
                     _param.ControlType == DynamicParameterControlType.DirDialogClient)
            {
                using (var fbd = new FolderBrowserDialog())
                {
                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        _param.Value = fbd.SelectedPath;
                        RefreshParameters();
                    }
                }
            }
        }

        /// <summary>
        /// Ulatwienia w tworzeniu layoutu
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="text"></param>
        /// <param name="row"></param>
        private void LabelParameter(DynamicParameter parameter, String text, int row)
        {
            // Puts the prompt label in column 0 and binds it to the parameter's Disabled and
            // Hidden flags, so it hides and disables together with its input.
            var label = new OpLabel();
            label.Text = text;
            LabelParameterizeSize(label);
            BindEnabled(label, parameter);
            PutControl(label, 0, row);
        }

        /// <summary>
        /// A label wider than the table is fixed to the table width and wraps, growing only in
        /// height; otherwise it takes its best size.
        /// </summary>
        private void LabelParameterizeSize(OpLabel label)
        {
            var size = label.CalcBestSize();
            if (size.Width > this.opTableLayoutPanelPrincipal.Width)
            {
                label.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                label.Appearance.Options.UseTextOptions = true;
                label.Width = this.opTableLayoutPanelPrincipal.Width;
                label.AutoSizeMode = LabelAutoSizeMode.Vertical;
            }
            else
            {
                label.Size = size;
            }
        }

        /// <summary>
        /// One-way bindings: Enabled shows the opposite of Disabled and Visible the opposite of
        /// Hidden. With DataSourceUpdateMode.Never, the control never writes back; it is refreshed
        /// whenever the parameter's property changes.
        /// </summary>
        private void BindEnabled(Control control, DynamicParameter parameter)
        {
            Binding binding1 = new Binding("Enabled", parameter, "Disabled") { DataSourceUpdateMode = DataSourceUpdateMode.Never, ControlUpdateMode = ControlUpdateMode.OnPropertyChanged };
            binding1.Parse += new ConvertEventHandler(Binding_Not);
            binding1.Format += new ConvertEventHandler(Binding_Not);
            Binding binding2 = new Binding("Visible", parameter, "Hidden") { DataSourceUpdateMode = DataSourceUpdateMode.Never, ControlUpdateMode = ControlUpdateMode.OnPropertyChanged };
            binding2.Parse += new ConvertEventHandler(Binding_Not);
            binding2.Format += new ConvertEventHandler(Binding_Not);
            control.DataBindings.Add(binding1);
            control.DataBindings.Add(binding2);
        }

        /// <summary>
        /// Used for both Format and Parse. Convert.ToBoolean turns null into false, so a null flag
        /// gives true.
        /// </summary>
        private void Binding_Not(object sender, ConvertEventArgs e)
        {
            bool value = Convert.ToBoolean(e.Value);
            e.Value = !value;
        }
        
        /// <summary>
        /// Column 0 controls stay left-anchored at their own size. Other columns are first scaled
        /// by the saved DPI factor, then stretched to fill their cell. The first control that is
        /// not a label becomes the initial focus target, which can be a column 0 button or check
        /// box.
        /// </summary>
        private void PutControl(Control control, int column, int row)
        {
            control.Anchor = AnchorStyles.Left;
            if (column != 0) // Second column of panel (right)
            {
                PerformScaling(control);
                control.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            }

            this.opTableLayoutPanelPrincipal.Controls.Add(control, column, row);
            if (_setFocusOnControl == null && !(control is OpLabel) && !(control is Label))
            {
                _setFocusOnControl = control;
            }
        }

        /// <summary>
        /// Places the control as usual, then lets it span columnSpan columns starting at column.
        /// </summary>
        private void PutControl(Control control, int column, int row, int columnSpan)
        {
            PutControl(control, column, row);
            this.opTableLayoutPanelPrincipal.SetColumnSpan(control, columnSpan);
        }

        private void PerformScaling(Control control)
        {
            // Before any ScaleControl call, controls keep their designed size.
            if (autoscale)
            {
                control.Scale(previous);
            }            
        }
    }
}
