/*
 * Builds a two-column DevExpress layout of editors for a set of dynamic parameters and keeps each
 * editor in step with its DynamicParameter. The constructor sets up the LayoutControl, calls
 * DrawControls to create one layout row per visible parameter, then calls SetErrorMessages to mark
 * invalid values. Each editor's Tag holds a dictionary with its layout item, parent group and
 * parameter, and the binding converters and event handlers read that dictionary back. Editor
 * events write into the parameter, then control_ValueChanged asks the presenter which parameters
 * are invalid and refreshes the error marks. Lookup and path rows call the lookup logic, local
 * file dialogs or RDPFile dialogs before they store a value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Properties;
using RDPFileLib;
using Padding = DevExpress.XtraLayout.Utils.Padding;

using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View;
using OpDropDown = Optima.Common.View.WinForms.Controls.OpDropDown;
using OpRadioGroup = Optima.Common.View.WinForms.Controls.OpRadioGroup;
using OpRadioGroupItem = Optima.Common.View.WinForms.Controls.OpRadioGroupItem;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using OpCheckBox = Optima.Common.View.WinForms.Controls.OpCheckBox;
using OpDateEdit = Optima.Common.View.WinForms.Controls.OpDateEdit;
using OpGroup = Optima.Common.View.WinForms.Controls.OpGroup;
using OpMultiSourceFilePicker = Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker;
using OpSpin = Optima.Common.View.WinForms.Controls.OpSpin;
using OpStatusMessageProvider = Optima.Common.View.WinForms.Components.OpStatusMessageProvider;
using OpTextArea = Optima.Common.View.WinForms.Controls.OpTextArea;
using OpTextBox = Optima.Common.View.WinForms.Controls.OpTextBox;
using OpTimeEdit = Optima.Common.View.WinForms.Controls.OpTimeEdit;
using ViewManager = Optima.Common.View.WinForms.ViewManager;
using Analizy_Resources = Optima.Common.View.WinForms.Properties.Analizy_Resources;
using BaseEditExtensions = Optima.Common.View.WinForms.Controls.BaseEditExtensions;
using CommonResources = Optima.Common.ViewResources.CommonResources;
using FilePickerMode = Optima.Common.View.Common.FilePickerMode;
using static Optima.Common.View.WinForms.DialogResultExtensions;
namespace Priteno.Common.View.WinForms.Analizy
{
    /// <summary>
    /// Builds the layout for one parameter set; RozmiarPanelu exposes the height computed by the
    /// last DrawControls so the caller can size the panel.
    /// </summary>
    public class PrezentacjaKontrolkiAnaliz : IDisposable
    {
        private ViewManager viewManager = null;

        /// <summary>
        /// Parameters keyed by name. Enumeration order decides each editor's position and column,
        /// and for labels and dividers the key becomes the layout item's name.
        /// </summary>
        private IDictionary<string, DynamicParameter> DynamicParameters;

        private SplitContainerControl splitContainerControl;

        private LayoutControl layoutControl;

        /// <summary>
        /// Korzeń layoutu
        /// </summary>
        private LayoutControlGroup node;

        /// <summary>
        /// Provider statusu atrybutów kontrolek/pozycji layoutu.
        /// </summary>
        private OpStatusMessageProvider statusMessageProvider;

        /// <summary>
        /// Prezenter kontrolek parametrów
        /// </summary>
        private IKontrolkiParametrowPresenter kontrolkiParamPresenter;
     
        /// <summary>
        /// Attached to each lookup before it runs a code check or a selection, and disposed in
        /// Dispose.
        /// </summary>
        private readonly ICallManager callLookupManager;

        /// <summary>
        /// Drop-downs that get a new DataSource when their parameter raises a DropItems change;
        /// cleared at the start of every DrawControls.
        /// </summary>
        private List<OpDropDown> listOfDropdownsToRedraw = new List<OpDropDown>();

        /// <summary>
        /// Group boxes that wrap radio groups; used to recolor captions under flat styles and to
        /// add extra panel height when any exist.
        /// </summary>
        private List<OpGroup> listOfRadioGroups;

        /// <summary>
        /// Miara skalowania pozycji DPI.
        /// </summary>
        SizeF scaleFactor;

        /// <summary>
        /// Rows counted in the first pass of DrawControls, where an option parameter counts as two.
        /// </summary>
        private int visibleParametersCount;

        /// <summary>
        /// Ustawia ViewManager
        /// </summary>
        public ViewManager ViewManager
        {
            set { viewManager = value; }
        }

        /// <summary>
        /// When true every parameter goes to the left group and the splitter is hidden.
        /// </summary>
        private bool onePanel = false;

        /// <summary>
        /// Height in pixels of the taller column, computed at the end of DrawControls.
        /// </summary>
        private int resultantSize = 0;
        /// <summary>
        /// Width is always 0; only the height carries the computed value.
        /// </summary>
        public Size RozmiarPanelu { get { return new Size(0,resultantSize); } }

        /// <summary>
        /// Cultures used by ParseDecimal: Polish first, so a decimal comma parses, then en-US for a
        /// decimal point.
        /// </summary>
        private CultureInfo provider = System.Globalization.CultureInfo.GetCultureInfo("en-US");
        private CultureInfo providerPl = System.Globalization.CultureInfo.GetCultureInfo("pl-PL");

        /// <summary>
        /// Set while a lookup text box checks its code, so control_ValueChanged ignores any events
        /// raised by the parameter changes made during that check.
        /// </summary>
        private bool lookupValidationInProgress = false;

        /// <summary>
        /// Time of the last lookup selection confirmed through the button; it starts at creation
        /// time.
        /// </summary>
        public System.DateTime LastLookupActionSelectComplete = DateTime.Now;

        /// <summary>
        /// Stores the collaborators, locks the LayoutControl so users cannot customize, load or
        /// save the layout, then builds the editors. SetErrorMessages must run after DrawControls
        /// because it finds each parameter through the editors' Tag dictionaries.
        /// </summary>
        public PrezentacjaKontrolkiAnaliz(IDictionary<string, DynamicParameter> DynamicParameters, SplitContainerControl splitContainerCont, LayoutControl layout, OpStatusMessageProvider status, IKontrolkiParametrowPresenter presenter, ICallManager callLookupManager, bool jedenPanel, SizeF scaleFactor)
        {
            this.scaleFactor = scaleFactor;

            this.DynamicParameters = DynamicParameters;

            this.splitContainerControl = splitContainerCont;

            this.layoutControl = layout;
            // Every column group and item is added under this root; SetErrorMessages and
            // control_ValueChanged walk its direct children.
            this.node = layoutControl.Root;

            this.kontrolkiParamPresenter = presenter;
            this.callLookupManager = callLookupManager;

            this.statusMessageProvider = status;

            this.visibleParametersCount = 0;
            this.onePanel = jedenPanel;

            layoutControl.OptionsItemText.TextAlignMode = TextAlignMode.CustomSize;
            layoutControl.Root.Padding = new Padding(0);
            layoutControl.Root.Spacing = new Padding(0);
            layoutControl.Root.GroupBordersVisible = false;
            layoutControl.OptionsCustomizationForm.AllowHandleDeleteKey = false;
            layoutControl.OptionsCustomizationForm.ShowLoadButton = false;
            layoutControl.OptionsCustomizationForm.ShowSaveButton = false;
            ((ILayoutControl)layoutControl).EnableCustomizationForm = false;
            ((ILayoutControl)layoutControl).EnableCustomizationMode = false;

            DrawControls();
            SetErrorMessages();
        }

        /// <summary>
        /// Tworzy kontrolki parametrów w panelu.
        /// </summary>
        public void DrawControls()
        {
            // Running totals of each column's height; the larger one becomes resultantSize.
            int leftPanelHeight = 0;
            int rightPanelHeight = 0;

            listOfDropdownsToRedraw.Clear();
            listOfRadioGroups = new List<OpGroup>();

            layoutControl.ToolTipController = new
            DevExpress.Utils.ToolTipController();
            layoutControl.ToolTipController.Active = true;
            node.DefaultLayoutType = DevExpress.XtraLayout.Utils.LayoutType.Vertical;
            // lewa strona
            var layoutControlGroupLeft = node.AddGroup();
            layoutControlGroupLeft.GroupBordersVisible = false;
            layoutControlGroupLeft.Name = "1";
            layoutControlGroupLeft.Text = " ";
            // splitter
            SplitterItem splitterItem = new SplitterItem();
            // The splitter is added while the default type is horizontal, so it sits beside the
            // left group; the right group is then inserted to the splitter's right, which gives
            // left, splitter, right.
            node.DefaultLayoutType = DevExpress.XtraLayout.Utils.LayoutType.Horizontal;
            node.AddItem(splitterItem);

            node.DefaultLayoutType = DevExpress.XtraLayout.Utils.LayoutType.Vertical;
            // prawa strona
            var layoutControlGroupRight = node.AddGroup(splitterItem, InsertType.Right);
            layoutControlGroupRight.GroupBordersVisible = false;
            layoutControlGroupRight.Name = "2";
            layoutControlGroupRight.Text = " ";

            layoutControlGroupLeft.Spacing = new Padding(0);
            layoutControlGroupRight.Spacing = new Padding(0);

            // Index 0 is the left column and index 1 the right; the variable panel picks between
            // them.
            LayoutControlGroup[] groups = new LayoutControlGroup[2] { layoutControlGroupLeft, layoutControlGroupRight };

            // The left column starts at half of the root's width.
            layoutControlGroupLeft.Width = (((DevExpress.XtraLayout.BaseLayoutItem)(layoutControlGroupLeft.Parent)).Width) / 2;

            // First pass counts rows. A parameter that is hidden and has either no hide expression
            // or the expression "1=1" is skipped and never gets an editor. An option parameter
            // counts twice, which matches the extra increment it gets in the second loop.
            int allParametersCount = 0;

            int hiddenParametersCount = 0;
            foreach (KeyValuePair<string, DynamicParameter> pair in DynamicParameters)
            {
                if (pair.Value.Hidden && (string.IsNullOrEmpty(pair.Value.HideExpression) || pair.Value.HideExpression == "1=1"))
                {
                    hiddenParametersCount++;
                    continue;
                }
                allParametersCount++;
                if (pair.Value.ControlType == DynamicParameterControlType.Option) allParametersCount++;
            }

            visibleParametersCount = allParametersCount;

            // Rounds half the rows up for the left column, e.g. 7 rows give 3 plus a remainder of
            // 1, so 4 rows go left.
            int halfParametersCount = allParametersCount / 2;
            int remainder = allParametersCount % 2;
            if (remainder > 0) halfParametersCount++;

            // With no visible rows only the first split panel is shown. With exactly one row, or
            // with onePanel set, the splitter is hidden and the left group takes the full width.
            if (visibleParametersCount == 0)
            {
                splitContainerControl.PanelVisibility = SplitPanelVisibility.Panel1;
            }
            else
                if (visibleParametersCount == 1 || onePanel == true)
                {
                    layoutControlGroupRight.GroupBordersVisible = false;

                    splitterItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                    layoutControlGroupLeft.Width = ((DevExpress.XtraLayout.BaseLayoutItem)(layoutControlGroupLeft.Parent)).Width;
                }


            // panel is the current column; allParameters counts the rows placed so far, including
            // the extra count for options.
            int panel = 0, allParameters = 0;

            // Hide and disable bindings are collected here and attached after the loop. The keys
            // are controls, so a control can have only one entry in each dictionary.
            Dictionary<Control, Binding> remainControlsBindings = new Dictionary<Control, Binding>();
            Dictionary<Control, Binding> bindingsDictionary = new Dictionary<Control, Binding>();

            foreach (KeyValuePair<string, DynamicParameter> pair in DynamicParameters)
            {
                // Uses the same skip rule as the first pass, which keeps both counts in step.
                if (pair.Value.Hidden && (string.IsNullOrEmpty(pair.Value.HideExpression) || pair.Value.HideExpression == "1=1")) continue;

                // The column switch is checked before the current row is counted. With rows A, B
                // (option), C, D and E the count is 6 and half is 3: after A the count is 1, after
                // B it is 3, so C, D and E go right. Once panel is 1 it never goes back to 0.
                if (allParameters >= halfParametersCount && !onePanel)
                {
                    panel = 1;
                }

                allParameters += 1;

                // Becomes the editor's Tag: layout item, parent group, parent name and parameter,
                // plus Left, Right and PreviousValue for lookup and path rows.
                Dictionary<string, object> itemData = new Dictionary<string, object>();

                // Enabled i Hidden na podstawie wyrażeń

                Binding bindingEnabled = new Binding("Enabled", pair.Value, "Disabled");

                // Enabled is bound to the parameter's Disabled flag and Visible to its Hidden
                // flag. Values only flow from model to control, and the Format handlers invert the
                // flags and show or hide the layout item.
                bindingEnabled.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                bindingEnabled.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;

                Binding bindingVisible = new Binding("Visible", pair.Value, "Hidden");

                bindingVisible.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                bindingVisible.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;


                // Enabled uses the same inverter for Parse and Format. Visible uses
                // HiddenToVisible on Format, which also toggles the layout item's content.
                bindingEnabled.Parse += new ConvertEventHandler(dynamicParametersLanguage_ToBoolean);
                bindingEnabled.Format += new ConvertEventHandler(dynamicParametersLanguage_ToBoolean);
                bindingVisible.Parse += new ConvertEventHandler(dynamicParametersLanguage_ToBoolean_2);
                bindingVisible.Format += new ConvertEventHandler(dynamicParametersLanguage_HiddenToVisible);

                // Every visible parameter first gets a plain layout item in its column; the label
                // and divider cases later replace it.
                LayoutControlItem item = groups[panel].AddItem();

                item.Name = pair.Value.Name;
                item.Text = pair.Value.Prompt;

                item.TextVisible = false;

                // When a hide expression changes, the Format handlers find the row's layout item
                // and group through these keys.
                itemData.Add("uxLayoutControlItem", item);

                itemData.Add("parent", item.Parent);
                itemData.Add("parentName", item.ParentName);

                itemData.Add("dynamicParameter", pair.Value);

                switch (pair.Value.ControlType)
                {
                    // Checked is two-way bound to BooleanValue and written back on each property
                    // change; CheckStateChanged then triggers revalidation.
                    case DynamicParameterControlType.CheckBox:

                        OpCheckBox uxCheckBox = new OpCheckBox();

                        uxCheckBox.Name = pair.Value.Name + "CheckBox";
                        uxCheckBox.ToolTip = pair.Value.Tip;
                        uxCheckBox.Properties.Caption = pair.Value.Prompt;
                        uxCheckBox.StyleController = this.layoutControl;
                        if (pair.Value.Disabled) uxCheckBox.Enabled = false;

                        item.Control = uxCheckBox;
                        item.Control.Tag = itemData;
                        item.TextVisible = false;

                        // EditValue is cleared first; the Checked binding added next supplies the
                        // shown value.
                        uxCheckBox.EditValue = null;
                        Binding checkBoxBinding = new Binding("Checked", pair.Value, "BooleanValue");
                        checkBoxBinding.DataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;

                        uxCheckBox.DataBindings.Add(checkBoxBinding);

                        uxCheckBox.Properties.CheckStateChanged += new EventHandler(control_ValueChanged);
   
                        break;
                    // Each option key becomes a radio caption and each option value the item
                    // value. The column count equals the option count, so all choices sit in one
                    // row.
                    case DynamicParameterControlType.Option:

                        OpRadioGroup uxRadioGroup = new OpRadioGroup();
                        uxRadioGroup.Name = pair.Value.Name + "RadioGroup";
                        uxRadioGroup.ToolTip = pair.Value.Tip;

                        foreach (KeyValuePair<string, object> radioPair in pair.Value.Options)
                        {
                            OpRadioGroupItem item2 = new OpRadioGroupItem();
                            item2.Value = radioPair.Value;
                            item2.Description = radioPair.Key;

                            uxRadioGroup.Properties.Items.Add(item2);
                        }

                        uxRadioGroup.Properties.Columns = pair.Value.Options.Count;

                        uxRadioGroup.Tag = itemData;

                        // SelectedIndex is bound to Value through radioGroup_Format and
                        // radioGroup_Parse, which translate between item index and option value.
                        Binding bindingControl = new Binding("SelectedIndex", pair.Value, "Value");

                        bindingControl.Format +=new ConvertEventHandler(radioGroup_Format);
                        bindingControl.Parse +=new ConvertEventHandler(radioGroup_Parse);

                        uxRadioGroup.DataBindings.Add(bindingControl);

                        // A user selection also writes Value directly in radioGroup_Click and then
                        // triggers revalidation.
                        uxRadioGroup.SelectedIndexChanged += new EventHandler(radioGroup_Click);

                        // The radio group fills an OpGroup whose caption shows the prompt. The
                        // OpGroup is the layout item's control, so its height is what the column
                        // totals count.
                        OpGroup opGroup = new OpGroup();
                        opGroup.Controls.Add(uxRadioGroup);
                        uxRadioGroup.Dock = DockStyle.Fill;

                        opGroup.EditValue = 0;
                        opGroup.Name = pair.Value.Name + "OpGroup";
                        opGroup.Text = pair.Value.Prompt;
                        opGroup.CollapsingEnabled = false;

                        item.Text = "";

                        if (pair.Value.Disabled) opGroup.Enabled = false;

                        item.Control = opGroup;
                        item.TextVisible = false;

                        // Height is held at about 60 pixels scaled for DPI, e.g. 90 and 88 (cast
                        // down from 88.5) at a scale factor of 1.5.
                        item.Control.MaximumSize = new Size(0, (int)(60 * scaleFactor.Height));
                        item.Control.MinimumSize = new Size(0, (int)(59 * scaleFactor.Height));

                        // Counts the option as a second row, as the first pass does.
                        allParameters += 1;


                        listOfRadioGroups.Add(opGroup);

                        break;
                    case DynamicParameterControlType.DropDown:

                        // Items come from DropItems, pairs of key and display code. The
                        // parameter's PropertyChanged is subscribed so a new DropItems list
                        // rebinds this control; Dispose removes that subscription.
                        OpDropDown uxDropDown = new OpDropDown();
                        uxDropDown.Name = pair.Value.Name + "DropDown";
                        uxDropDown.ToolTip = pair.Value.Tip;

                        listOfDropdownsToRedraw.Add(uxDropDown);

                        uxDropDown.DataSource = pair.Value.DropItems;

                        pair.Value.PropertyChanged += this.dynamicParameter_PropertyChanged;

                        // Initial selection: first match on ComplexValueID (compared as strings),
                        // then on ComplexValueCode, else the first item. The other half of the
                        // matched pair is copied back to the parameter. E.g. items {1:"A", 2:"B"}
                        // with ID 0 and code "B" select index 1 and set ID to 2.
                        if (uxDropDown.Properties.Items != null)
                        {
                            bool found = false;
                            int pozycja = 0;
                            foreach (KeyValuePair<object, string> comboPair in pair.Value.DropItems)
                            {                               
                                if (Convert.ToString(comboPair.Key) == Convert.ToString(pair.Value.ComplexValueID))
                                {
                                    found = true;
                                    uxDropDown.SelectedIndex = pozycja;
                                    pair.Value.ComplexValueCode = comboPair.Value.ToString();

                                    break;
                                }
                                pozycja++;
                            }

                            if (!found)
                            {
                                pozycja = 0;
                                foreach (KeyValuePair<object, string> comboPair in pair.Value.DropItems)
                                {                                    
                                    if (Convert.ToString(comboPair.Value) == Convert.ToString(pair.Value.ComplexValueCode))
                                    {
                                        found = true;
                                        uxDropDown.SelectedIndex = pozycja;
                                        // Convert.ToInt32 is applied to the key, so a key that
                                        // cannot convert to an int throws here.
                                        pair.Value.ComplexValueID = Convert.ToInt32(comboPair.Key);

                                        break;
                                    }
                                    pozycja++;
                                }
                            }

                            // With no match the loop body runs only for the first item, selecting
                            // index 0; with empty DropItems nothing changes.
                            if (!found)
                            {
                                pozycja = 0;
                                foreach (KeyValuePair<object, string> comboPair in pair.Value.DropItems)
                                {
                                    uxDropDown.SelectedIndex = pozycja;
                                    pair.Value.ComplexValueCode = comboPair.Value.ToString();
                                    pair.Value.ComplexValueID = Convert.ToInt32(comboPair.Key);

                                    break;
                                }
                            }
                        }

                        uxDropDown.StyleController = this.layoutControl;
                        if (pair.Value.Disabled) uxDropDown.Enabled = false;

                        item.Control = uxDropDown;
                        item.Control.Tag = itemData;
                        // User changes update the parameter's ID and code through
                        // OpDropDown_CheckedChanged.
                        uxDropDown.SelectedIndexChanged += new EventHandler(OpDropDown_CheckedChanged);
                        break;
                    case DynamicParameterControlType.TextBox:
                        // A text box whose prompt is "EOL" gets no control, so its layout item
                        // stays empty and adds no height.
                        if (pair.Value.Prompt != "EOL")
                        {
                            OpTextBox uxTextBox = new OpTextBox();
                            uxTextBox.Name = pair.Value.Name + "TextBox";
                            uxTextBox.ToolTip = pair.Value.Tip;
                            if (pair.Value.UpperCase) uxTextBox.Properties.CharacterCasing = CharacterCasing.Upper;
                            uxTextBox.StyleController = this.layoutControl;
                            // The parameter's Size limits how many characters can be typed.
                            uxTextBox.Properties.MaxLength = pair.Value.Size;
                            if (pair.Value.Disabled) uxTextBox.Enabled = false;

                            item.Control = uxTextBox;
                            item.Control.Tag = itemData;
                            uxTextBox.EditValue = null;
                            // Text is bound to Value with the default update on validation; the
                            // Validated handler then revalidates all parameters.
                            Binding bindingControlTextBox = new Binding("Text", pair.Value, "Value");
                            
                            uxTextBox.DataBindings.Add(bindingControlTextBox);
                            uxTextBox.Validated += control_ValueChanged;
                        }

                        break;
                    // Same wiring as the single-line text box, using a text area.
                    case DynamicParameterControlType.TextBoxM:
                        if (pair.Value.Prompt != "EOL")
                        {
                            OpTextArea uxTextArea = new OpTextArea();
                            uxTextArea.Name = pair.Value.Name + "TextArea";
                            uxTextArea.ToolTip = pair.Value.Tip;
                            if (pair.Value.UpperCase) uxTextArea.Properties.CharacterCasing = CharacterCasing.Upper;
                            uxTextArea.StyleController = this.layoutControl;
                            uxTextArea.Properties.MaxLength = pair.Value.Size;
                            if (pair.Value.Disabled) uxTextArea.Enabled = false;

                            item.Control = uxTextArea;
                            item.Control.Tag = itemData;
                            uxTextArea.EditValue = null;
                            Binding bindingControlTextArea = new Binding("Text", pair.Value, "Value");

                            uxTextArea.DataBindings.Add(bindingControlTextArea);
                            uxTextArea.Validated += control_ValueChanged;
                        }

                        break;
                    // A label uses a SimpleLabelItem that shows the parameter's Value. It is added
                    // to the same group and the placeholder is removed, so item.Control stays null
                    // and the row adds a fixed 25 scaled pixels.
                    case DynamicParameterControlType.Label:

                        SimpleLabelItem itemLabel = new SimpleLabelItem();

                        itemLabel.Text = (string)pair.Value.Value;
                        itemLabel.Name = pair.Key;
                        itemLabel.Tag = itemData;

                        // With a hide expression the label is blanked to a single space instead of
                        // being hidden. The PropertyChanged handler does the same whenever Hidden
                        // changes and restores the text when it is cleared.
                        if (pair.Value.HasHIDEExpression)
                        {
                            if (pair.Value.Hidden) itemLabel.Text = " ";
                            else
                            itemLabel.Text = (string)pair.Value.Value;
                            pair.Value.PropertyChanged += (sender, e) =>
                            {
                                if (e.PropertyName == "Hidden")
                                {
                                    if (((DynamicParameter)sender).Hidden) itemLabel.Text = " ";
                                    else
                                        itemLabel.Text = (string)((DynamicParameter)sender).Value;
                                }
                            };
                        }

                        item.Parent.AddItem(itemLabel);
                        item.Parent.Remove(item);

                        itemLabel.SizeConstraintsType = SizeConstraintsType.Custom;

                        itemLabel.MaxSize = new Size(0, (int)(25 * scaleFactor.Height));
                        break;
                    // A divider is an empty space item, 25 scaled pixels high, that replaces the
                    // placeholder.
                    case DynamicParameterControlType.EOL:

                        EmptySpaceItem itemDivider = new EmptySpaceItem();

                        itemDivider.Name = pair.Key;
                        itemDivider.Tag = itemData;

                        item.Parent.AddItem(itemDivider);
                        item.Parent.Remove(item);

                        itemDivider.SizeConstraintsType = SizeConstraintsType.Custom;
                        itemDivider.MaxSize = new Size(0, (int)(25 * scaleFactor.Height));
                        break;
                    // Numeric lookups get no control; their placeholder item stays empty and adds
                    // no height.
                    case DynamicParameterControlType.LookupNum:
                        break;
                    // The lookup is initialised from the stored code and ID, and the code and ID
                    // it then reports replace the stored ones before the text box is bound.
                    case DynamicParameterControlType.LookupText:
                        pair.Value.Lookup.ActionInit(pair.Value.ComplexValueCode, pair.Value.ComplexValueID);
                        pair.Value.ComplexValueID = pair.Value.Lookup.ID;
                        pair.Value.ComplexValueCode = pair.Value.Lookup.Code;

                        // A lookup row is two items: the button in the original item and an
                        // upper-case text box in a new item inserted to its right.
                        OpTextBox controlLeftLookup = new OpTextBox();
                        controlLeftLookup.Name = pair.Value.Name + "TextBox";

                        OpButton controlRightLookup = new OpButton();
                        controlRightLookup.Name = pair.Value.Name + "Button";
                        
                        controlRightLookup.Text = pair.Value.Prompt;
                        controlLeftLookup.Properties.CharacterCasing = CharacterCasing.Upper;

                        controlRightLookup.ToolTip = pair.Value.Tip;
                        controlLeftLookup.ToolTip = pair.Value.Tip;
                        if (pair.Value.Disabled) controlRightLookup.Enabled = false;


                        item.Control = controlRightLookup;
                        item.Control.Tag = itemData;

                        item.Tag = pair.Value;

                        item.TextVisible = false;

                        LayoutControlItem lookupTextBoxLayout = new LayoutControlItem();

                        lookupTextBoxLayout.Name = pair.Value.Name + '2';
                        lookupTextBoxLayout.Text = pair.Value.Prompt;
                        lookupTextBoxLayout.TextVisible = false;

                        if (pair.Value.Disabled) controlLeftLookup.Enabled = false;

                        lookupTextBoxLayout.Control = controlLeftLookup;
                        lookupTextBoxLayout.Control.Tag = itemData;


                        item.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;
                        lookupTextBoxLayout.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;

                        item.Parent.AddItem(lookupTextBoxLayout, item, DevExpress.XtraLayout.Utils.InsertType.Right);

                        // Left and Right point to the button item and the text box item;
                        // PreviousValue holds the last accepted code, which
                        // lookupTextBox_OnLeave_2 compares against.
                        itemData.Add("Left", item);
                        itemData.Add("Right", lookupTextBoxLayout);
                        itemData.Add("PreviousValue", pair.Value.ComplexValueCode);
                        // The text box gets its own copy of itemData with uxLayoutControlItem set
                        // to its own item. Hiding through the text box then acts on that item, and
                        // the button's dictionary keeps the original item.
                        lookupTextBoxLayout.Control.Tag = new Dictionary<string, object>(itemData);
                        ((Dictionary<string, object>)lookupTextBoxLayout.Control.Tag).Remove("uxLayoutControlItem");
                        ((Dictionary<string, object>)lookupTextBoxLayout.Control.Tag).Add("uxLayoutControlItem", lookupTextBoxLayout);



                        // Text is bound to ComplexValueCode, so code changes made by the lookup
                        // show up in the box.
                        controlLeftLookup.DataBindings.Add("Text", pair.Value, "ComplexValueCode");
                        
                        controlRightLookup.Click += new EventHandler(lookupButton_Click);

                        controlLeftLookup.Validated += new EventHandler(lookupTextBox_OnLeave_2);

                        lookupTextBoxLayout.Tag = itemData;

                        // The text box always gets its own hide and disable bindings, even without
                        // expressions, because the shared bindings added after the switch go only
                        // to the button.
                        Binding bindingEnabled33 = new Binding("Enabled", pair.Value, "Disabled");
                        Binding bindingVisible33 = new Binding("Visible", pair.Value, "Hidden");

                        bindingEnabled33.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                        bindingEnabled33.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
                        bindingVisible33.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                        bindingVisible33.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;


                        bindingEnabled33.Parse += new ConvertEventHandler(dynamicParametersLanguage_ToBoolean);
                        bindingEnabled33.Format += new ConvertEventHandler(dynamicParametersLanguage_ToBoolean);
                        bindingVisible33.Parse += new ConvertEventHandler(dynamicParametersLanguage_ToBoolean_2);
                        bindingVisible33.Format += new ConvertEventHandler(dynamicParametersLanguage_HiddenToVisible);

                        remainControlsBindings.Add(controlLeftLookup, bindingVisible33);
                        bindingsDictionary.Add(controlLeftLookup, bindingEnabled33);

                        // Both items are held at 30 scaled pixels high. The final two assignments
                        // replace the button's min and max sizes with width 0 and the same height.
                        item.MinSize = new Size(item.MinSize.Width, (int)(30 * scaleFactor.Height));

                        lookupTextBoxLayout.MinSize = new Size(lookupTextBoxLayout.MinSize.Width, (int)(30 * scaleFactor.Height));

                        item.MaxSize = new Size(item.MaxSize.Width, (int)(30 * scaleFactor.Height));

                        lookupTextBoxLayout.MaxSize = new Size(lookupTextBoxLayout.MaxSize.Width, (int)(30 * scaleFactor.Height));

                        item.MaxSize = new Size(0, (int)(30 * scaleFactor.Height));
                        item.MinSize = new Size(0, (int)(30 * scaleFactor.Height));

                        lookupTextBoxLayout.Padding = new Padding(1, 1, 1, 2);
                        item.Padding = new Padding(1, 1, 1, 0);

                        break;
                    // The editor's range and step are copied from the parameter before any
                    // adjustment below.
                    case DynamicParameterControlType.Spin:

                        OpSpin uxSpin = new OpSpin();

                        uxSpin.Name = pair.Value.Name + "Spin";
                        uxSpin.ToolTip = pair.Value.Tip;

                        uxSpin.Properties.MinValue = pair.Value.ValueRangeMin;
                        uxSpin.Properties.MaxValue = pair.Value.ValueRangeMax;

                        uxSpin.Properties.Increment = pair.Value.ValueStep;

                        // Only the parameter's minimum is raised to 0 here. The editor keeps the
                        // minimum set above unless the mask branch below resets it.
                        if (!pair.Value.CanBeNegative && pair.Value.ValueRangeMin < 0) pair.Value.ValueRangeMin = 0;

                        // Digit count of each bound's integer part, e.g. a minimum of -50 and a
                        // maximum of 999 give 2 and 3 digits.
                        var iPlus = pair.Value.ValueRangeMin;
                        var iMinus = pair.Value.ValueRangeMax;

                        iPlus = Math.Truncate(Math.Abs(iPlus));
                        iMinus = Math.Truncate(Math.Abs(iMinus));

                        int iPlusValueSize = 0;
                        bool negMin = false;
                        bool negMax = false;

                        // negMin and negMax become true when the bound is not the decimal extreme.
                        // Each loop divides by 10 until the value drops below 1 and always counts
                        // at least one digit, even for 0.
                        if (pair.Value.ValueRangeMin > decimal.MinValue)
                        {
                            negMin = true;
                            for (; ; )
                            {
                                iPlus /= 10;
                                iPlusValueSize++;
                                if (iPlus < 1) break;
                            }
                        }
                        int iMinusValueSize = 0;
                        if (pair.Value.ValueRangeMax < decimal.MaxValue)
                        {
                            negMax = true;
                            for (; ; )
                            {
                                iMinus /= 10;
                                iMinusValueSize++;
                                if (iMinus < 1) break;
                            }
                        }

                        // When both bounds are finite, Size shrinks to the widest bound plus the
                        // decimals, e.g. 3 digits, precision 2 and Size 10 give Size 5.
                        iPlusValueSize = Math.Max(iPlusValueSize, iMinusValueSize);
                        if (iPlusValueSize > 0 & negMin & negMax)
                        {
                            if (pair.Value.Size - pair.Value.DecimalPrecision > iPlusValueSize)
                            {
                                pair.Value.Size = iPlusValueSize + pair.Value.DecimalPrecision;
                            }
                        }

                        // Non-negative four-digit integers get a regex mask of one to four digits
                        // instead of a numeric mask.
                        if (pair.Value.Size == 4 && pair.Value.DecimalPrecision == 0 && !pair.Value.CanBeNegative)
                        {
                            uxSpin.Properties.Mask.MaskType = MaskType.RegEx;
                            uxSpin.Properties.EditMask = @"\d{1,4}";
                            uxSpin.Properties.Mask.AutoComplete = AutoCompleteType.Strong;
                        }
                        else
                            if (pair.Value.Size > 0)
                            {
                                // Numeric mask: Size minus precision minus 1 '#' characters, a ','
                                // when precision is non-zero, then '0', then '.' and one '0' per
                                // decimal for non-integer types. E.g. Size 5 and precision 2 give
                                // "##,0.00".
                                string spinEditMask = "";

                                for (int i = 0; i < pair.Value.Size - pair.Value.DecimalPrecision - 1; i++)
                                    spinEditMask += "#";

                                if (pair.Value.DecimalPrecision != 0) spinEditMask += ",";

                                spinEditMask += "0";

                                if (pair.Value.ValueType != DynamicParameterValueType.IntegerNumber)
                                {
                                    spinEditMask += ".";
                                    for (int i = 0; i < pair.Value.DecimalPrecision; i++)
                                        spinEditMask += "0";

                                    uxSpin.Properties.IsFloatValue = true;
                                }
                                else
                                {
                                    uxSpin.Properties.IsFloatValue = false;
                                }


                                if (pair.Value.ValueRangeMin >= 0 || pair.Value.CanBeNegative == false)
                                    spinEditMask += ";";

                                if (pair.Value.CanBeNegative == false)
                                    uxSpin.Properties.MinValue = 0;

                                uxSpin.Properties.EditMask = spinEditMask;
                            }

                        uxSpin.StyleController = this.layoutControl;
                        if (pair.Value.Disabled) uxSpin.Enabled = false;

                        item.Control = uxSpin;
                        item.Control.Tag = itemData;
                        // The row height is held at 24 scaled pixels.
                        item.MaxSize = new Size(0, (int)(24 * scaleFactor.Height));
                        item.Control.MaximumSize = new Size(0, (int)(24 * scaleFactor.Height));

                        uxSpin.EditValue = null;

                        // The stored value is clamped into the range before binding, so a saved
                        // value outside it is pulled to the nearest bound. ParseDecimal accepts
                        // strings with either a comma or a point.
                        if (ParseDecimal(pair.Value.Value) > pair.Value.ValueRangeMax) pair.Value.Value = pair.Value.ValueRangeMax;
                        if (ParseDecimal(pair.Value.Value) < pair.Value.ValueRangeMin) pair.Value.Value = pair.Value.ValueRangeMin;

                        // The Value binding converts through spin_ValueParameter_Format toward the
                        // editor and spin_ValueParameter_Format2 back to an en-US string.
                        Binding bindingControlSpin = new Binding("Value", pair.Value, "Value");

                        bindingControlSpin.Format += new ConvertEventHandler(spin_ValueParameter_Format);
                        bindingControlSpin.Parse += new ConvertEventHandler(spin_ValueParameter_Format2);
                        uxSpin.DataBindings.Add(bindingControlSpin);

                        uxSpin.Validated += new EventHandler(control_ValueChanged);
                        // For spins with a numeric mask, each change invalidates the editor, and
                        // the Paint handler clamps the value to the editor's own limits.
                        if (!(pair.Value.Size == 4 && pair.Value.DecimalPrecision == 0 && !pair.Value.CanBeNegative))
                        {
                            uxSpin.EditValueChanging += MyParamEditValueChanging3;
                            uxSpin.Paint += (sender, e) =>
                            {
                                OpSpin uxSpinLocal = (OpSpin)sender;
                                if (uxSpinLocal.Value > uxSpinLocal.Properties.MaxValue) uxSpinLocal.Value = uxSpinLocal.Properties.MaxValue;
                                if (uxSpinLocal.Value < uxSpinLocal.Properties.MinValue) uxSpinLocal.Value = uxSpinLocal.Properties.MinValue;
                            };

                        }

                        break;

                    // The iBard24 kinds use one multi-source picker with its caption to the right;
                    // its mode follows the control type, and Validated triggers revalidation.
                    case DynamicParameterControlType.IBard24SaveFileDialog:
                    case DynamicParameterControlType.IBard24ReadFileDialog:
                    case DynamicParameterControlType.IBard24DirDialog:

                        OpMultiSourceFilePicker uxpf = new OpMultiSourceFilePicker();

                        uxpf.BeginInit();
                        uxpf.Name = pair.Value.Name + "OpMultiSourceFilePicker";
                        uxpf.ToolTip = pair.Value.Tip;
                        uxpf.EndInit();

                        // Mode follows the control type: the iBard24 folder kind allows both, the read kind
                        // opens a file (OpenFile), and the save kind saves one (SaveFile).
                        if (pair.Value.ControlType == DynamicParameterControlType.IBard24DirDialog)
                            uxpf.Mode = FilePickerMode.Both;

                        if (pair.Value.ControlType == DynamicParameterControlType.IBard24ReadFileDialog)
                            uxpf.Mode = FilePickerMode.OpenFile;

                        if (pair.Value.ControlType == DynamicParameterControlType.IBard24SaveFileDialog)
                            uxpf.Mode = FilePickerMode.SaveFile;

                        if (pair.Value.Disabled) uxpf.Enabled = false;

                        item.Control = uxpf;
                        item.Control.Tag = itemData;

                        item.TextLocation = Locations.Right;

                        uxpf.EditValue = null;

                        uxpf.Validated += control_ValueChanged;
                        break;
                    // Path rows mirror lookup rows: a button in the original item and a text box
                    // in a new item to its right, with Text bound to Value.
                    case DynamicParameterControlType.FileDialog:
                    case DynamicParameterControlType.FileDialogClient:
                    case DynamicParameterControlType.DirDialogClient:
                    case DynamicParameterControlType.DirDialog:

                        OpTextBox controlLeftFolderDialog = new OpTextBox();
                        controlLeftFolderDialog.Name = pair.Value.Name + "TextBox";

                        OpButton controlRightFolderDialog = new OpButton();
                        controlRightFolderDialog.Name = pair.Value.Name + "Button";

                        controlRightFolderDialog.Text = pair.Value.Prompt;

                        controlRightFolderDialog.ToolTip = pair.Value.Tip;
                        controlLeftFolderDialog.ToolTip = pair.Value.Tip;
                        if (pair.Value.Disabled) controlRightFolderDialog.Enabled = false;


                        item.Control = controlRightFolderDialog;
                        item.Control.Tag = itemData;
                        item.Tag = pair.Value;


                        item.TextVisible = false;

                        LayoutControlItem pathTextBoxLayout = new LayoutControlItem();
                        pathTextBoxLayout.Name = pair.Value.Name + '2';
                        pathTextBoxLayout.Text = pair.Value.Prompt;
                        pathTextBoxLayout.TextVisible = false;

                        if (pair.Value.Disabled) controlLeftFolderDialog.Enabled = false;

                        pathTextBoxLayout.Control = controlLeftFolderDialog;

                        item.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;
                        pathTextBoxLayout.SizeConstraintsType = SizeConstraintsType.SupportHorzAlignment;


                        item.Parent.AddItem(pathTextBoxLayout, item, DevExpress.XtraLayout.Utils.InsertType.Right);

                        itemData.Add("Left", item);
                        itemData.Add("Right", pathTextBoxLayout);
                        itemData.Add("PreviousValue", pair.Value.ComplexValueCode);
                        // As for lookups, the text box gets its own Tag copy that points to its
                        // own layout item.
                        pathTextBoxLayout.Control.Tag = new Dictionary<string, object>(itemData);
                        ((Dictionary<string, object>)pathTextBoxLayout.Control.Tag).Remove("uxLayoutControlItem");
                        ((Dictionary<string, object>)pathTextBoxLayout.Control.Tag).Add("uxLayoutControlItem", pathTextBoxLayout);

                        controlLeftFolderDialog.DataBindings.Add("Text", pair.Value, "Value");
                        controlRightFolderDialog.Click += new EventHandler(pathButton_Click);
                        controlLeftFolderDialog.Validated += new EventHandler(pathTextBox_OnLeave_2);

                        pathTextBoxLayout.Tag = itemData;


                        // The text box always gets its own hide and disable bindings, because the
                        // shared ones added after the switch go only to the button.
                        Binding bindingEnabled3 = new Binding("Enabled", pair.Value, "Disabled");
                        Binding bindingVisible3 = new Binding("Visible", pair.Value, "Hidden");

                        bindingEnabled3.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                        bindingEnabled3.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
                        bindingVisible3.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                        bindingVisible3.ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;


                        bindingEnabled3.Parse += new ConvertEventHandler(dynamicParametersLanguage_ToBoolean);
                        bindingEnabled3.Format += new ConvertEventHandler(dynamicParametersLanguage_ToBoolean);
                        bindingVisible3.Parse += new ConvertEventHandler(dynamicParametersLanguage_ToBoolean_2);
                        bindingVisible3.Format += new ConvertEventHandler(dynamicParametersLanguage_HiddenToVisible);

                        remainControlsBindings.Add(controlLeftFolderDialog, bindingVisible3);
                        bindingsDictionary.Add(controlLeftFolderDialog, bindingEnabled3);

                        item.MinSize = new Size(item.MinSize.Width, (int)(30 * scaleFactor.Height));

                        pathTextBoxLayout.MinSize = new Size(pathTextBoxLayout.MinSize.Width, (int)(30 * scaleFactor.Height));

                        item.MaxSize = new Size(item.MaxSize.Width, (int)(30 * scaleFactor.Height));

                        pathTextBoxLayout.MaxSize = new Size(pathTextBoxLayout.MaxSize.Width, (int)(30 * scaleFactor.Height));

                        item.MaxSize = new Size(0, (int)(30 * scaleFactor.Height));
                        item.MinSize = new Size(0, (int)(30 * scaleFactor.Height));

                        pathTextBoxLayout.Padding = new Padding(1, 1, 1, 2);
                        item.Padding = new Padding(1, 1, 1, 0);


                        break;
                    // The editor is set to a value one minute later and then to the real value, so
                    // the last assignment is always a change from what the editor holds just
                    // before the binding attaches.
                    case DynamicParameterControlType.Date:
                        OpDateEdit uxDateEdit = new OpDateEdit();
                        uxDateEdit.Name = pair.Value.Name + "DateEdit";
                        uxDateEdit.ToolTip = pair.Value.Tip;
                        uxDateEdit.StyleController = this.layoutControl;
                        if (pair.Value.Disabled) uxDateEdit.Enabled = false;

                        item.Control = uxDateEdit;
                        item.Control.Tag = itemData;

                        uxDateEdit.EditValue = null;
                        uxDateEdit.DateTime = pair.Value.DateTimeValue.AddMinutes(1);
                        uxDateEdit.DateTime = pair.Value.DateTimeValue;

                        uxDateEdit.Validated += control_ValueChanged;
                        // DateTime is two-way bound to DateTimeValue; Validated triggers
                        // revalidation.
                        uxDateEdit.DataBindings.Add("DateTime", pair.Value, "DateTimeValue");

                        uxDateEdit.Properties.ShowSpin = false;
                        uxDateEdit.Properties.ShowSpin = true;
                        uxDateEdit.Properties.ShowClear = false;

                        uxDateEdit.Properties.ShowDropDown = ShowDropDown.SingleClick;

                        break;
                    // Same as the date case, using a time editor bound through EditValue.
                    case DynamicParameterControlType.Time:

                        OpTimeEdit uxTimeEdit = new OpTimeEdit();

                        uxTimeEdit.Name = pair.Value.Name + "TimeEdit";
                        uxTimeEdit.ToolTip = pair.Value.Tip;
                        uxTimeEdit.StyleController = this.layoutControl;
                        if (pair.Value.Disabled) uxTimeEdit.Enabled = false;

                        item.Control = uxTimeEdit;
                        item.Control.Tag = itemData;

                        uxTimeEdit.EditValue = null;
                        uxTimeEdit.EditValue = pair.Value.DateTimeValue.AddMinutes(1);
                        uxTimeEdit.EditValue = pair.Value.DateTimeValue;
                        uxTimeEdit.Properties.ValidateOnEnterKey = true;

                        uxTimeEdit.Validated += control_ValueChanged;
                        uxTimeEdit.DataBindings.Add("EditValue", pair.Value, "DateTimeValue");
                        uxTimeEdit.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Default;
                        break;
                    // Date-and-time parameters reuse a time editor. It displays and edits with the
                    // short date pattern "d", while the mask uses the general "G" pattern, and the
                    // firing mode ends up Buffered.
                    case DynamicParameterControlType.DateTime:

                        OpTimeEdit uxDateAndTimeEdit = new OpTimeEdit();

                        uxDateAndTimeEdit.Name = pair.Value.Name + "TimeEdit";
                        uxDateAndTimeEdit.ToolTip = pair.Value.Tip;
                        uxDateAndTimeEdit.StyleController = this.layoutControl;
                        if (pair.Value.Disabled) uxDateAndTimeEdit.Enabled = false;

                        item.Control = uxDateAndTimeEdit;
                        item.Control.Tag = itemData;

                        uxDateAndTimeEdit.EditValue = null;
                        uxDateAndTimeEdit.EditValue = pair.Value.DateTimeValue.AddMinutes(1);
                        uxDateAndTimeEdit.EditValue = pair.Value.DateTimeValue;
                        uxDateAndTimeEdit.Properties.ValidateOnEnterKey = true;

                        uxDateAndTimeEdit.Validated += control_ValueChanged;
                        uxDateAndTimeEdit.DataBindings.Add("EditValue", pair.Value, "DateTimeValue");
                        uxDateAndTimeEdit.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Default;

                        //Display format setting
                        uxDateAndTimeEdit.Properties.DisplayFormat.FormatString = "d";
                        uxDateAndTimeEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;

                        uxDateAndTimeEdit.Properties.EditFormat.FormatString = "d";
                        uxDateAndTimeEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;

                        uxDateAndTimeEdit.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
                        uxDateAndTimeEdit.Properties.Mask.EditMask = "G";
                        uxDateAndTimeEdit.Properties.Mask.MaskType = MaskType.DateTime;
                        break;
                }


                // Shared finishing step for rows with a control: status message, Tag set to
                // itemData, and expression bindings queued only when the matching expression is
                // non-empty.
                if (item.Control != null)
                {
                    if (pair.Value.Msg != null) statusMessageProvider.SetStatusMessage(item.Control, pair.Value.Msg);
                    item.Control.Tag = itemData;

                    bool bci = item.OptionsToolTip.CanShowToolTip();

                    if (!string.IsNullOrEmpty(pair.Value.HideExpression))
                        remainControlsBindings.Add(item.Control, bindingVisible);
                    if (!string.IsNullOrEmpty(pair.Value.DisableExpression))
                    {
                        bindingsDictionary.Add(item.Control, bindingEnabled);
                    }

                    // Adds the control's height plus 2 and the top padding to the current column,
                    // e.g. a 20-pixel control with top padding 1 adds 23.
                    if (panel == 0) leftPanelHeight += item.Control.Height + 2 + item.Padding.Top;
                    else
                        rightPanelHeight += item.Control.Height + 2 + item.Padding.Top;
                }
                else
                {
                    // Labels and dividers, whose placeholder was removed, add a fixed 25 scaled
                    // pixels; an EOL text box or a numeric lookup adds nothing.
                    if (pair.Value.ControlType == DynamicParameterControlType.Label || pair.Value.ControlType == DynamicParameterControlType.EOL)
                    {
                        if (panel == 0) leftPanelHeight += (int)(25 * scaleFactor.Height);
                        else
                            rightPanelHeight += (int)(25 * scaleFactor.Height);
                    }

                }
            }

            // Wiązania dodawane dopiero na końcu, kiedy już są dodane wszystkie kontrolki do Layout Control.
            foreach (var pair in bindingsDictionary)
            {
                // When these bindings push values, their Format handlers read uxLayoutControlItem
                // from each control's Tag and change that item's ContentVisible.
                pair.Key.DataBindings.Add(pair.Value);
            }
            foreach (var pair in remainControlsBindings)
            {
                pair.Key.DataBindings.Add(pair.Value);
            }

            // The taller column sets the panel height; 10 scaled pixels are added when any radio
            // group exists.
            if (leftPanelHeight > rightPanelHeight) resultantSize = leftPanelHeight;
            else resultantSize = rightPanelHeight;

            if (this.listOfRadioGroups.Count > 0)
                resultantSize += (int)(10* scaleFactor.Height);
        }

        /// <summary>
        /// Ustawia miary SpinEdita jako właściwe.
        /// </summary>
        private void spin_ValueParameter_Format( object sender, ConvertEventArgs e)
        {
            // Acts only when the binding asks for a decimal. A comma means Polish parsing, a point
            // means en-US, otherwise the text is read as an integer: "12,5" and "12.5" both give
            // 12.5, "7" gives 7.0, and unreadable text gives 0. The result is handed back as a
            // double.
            if (e.DesiredType == typeof(decimal))
            {
                // ToString is called on e.Value, so this path expects a non-null value.
                string valueStr = e.Value.ToString();
                double valueF = 0.0;
                int valueI = 0;

                if ((valueStr).Contains(","))
                {
                    if (double.TryParse(valueStr, NumberStyles.Any, System.Globalization.CultureInfo.GetCultureInfo("pl-PL"), out valueF))
                    {
                        valueI = Convert.ToInt32(valueF);
                    }
                    else
                    {
                        valueF = 0;
                        valueI = 0;
                    }
                }
                else if ((valueStr).Contains("."))
                {
                    if (double.TryParse(valueStr, NumberStyles.Any, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out valueF))
                    {
                        valueI = Convert.ToInt32(valueF);
                    }
                    else
                    {
                        valueF = 0;
                        valueI = 0;
                    }
                }
                else
                {
                    if (int.TryParse(valueStr, out valueI))
                    {
                        valueF = Convert.ToDouble(valueI);
                    }
                    else
                    {
                        valueF = 0;
                        valueI = 0;
                    }
                }
                e.Value = valueF;
            }
        }

        /// <summary>
        /// Update statuses of controls and hints in the analysis panel.
        /// </summary>
        /// <returns></returns>
        public string SetErrorMessages()
        {
            // Messages for invalid parameters are joined into this string, each built from a
            // resource format with the parameter name and its validation message.
            var validMessages = "";

            // ZmianaWartosciKontrolki returns the collection that each editor's parameter is
            // checked against.
            var outCollection = kontrolkiParamPresenter.ZmianaWartosciKontrolki();

            // Only the root's direct groups and their direct items are examined, which covers the
            // two columns. A control counts only if it is a BaseEdit whose Tag holds a
            // dynamicParameter entry.
            for (int groupIndex = 0; groupIndex < node.Count; groupIndex++)
            {
                var lcGroup = node[groupIndex] as LayoutControlGroup;
                if (lcGroup == null)
                    continue;

                for (int itemIndex = 0; itemIndex < lcGroup.Count; itemIndex++)
                {
                    var item = lcGroup[itemIndex] as LayoutControlItem;

                    if (item == null || item.Control == null)
                        continue;

                    Dictionary<string, object> itemData = item.Control.Tag as Dictionary<string, object>;

                    var control1 = item.Control as BaseEdit;

                    if (control1 != null && itemData != null && itemData.ContainsKey("dynamicParameter"))
                    {
                        DynamicParameter param = (DynamicParameter)itemData["dynamicParameter"];

                        if (outCollection.Contains(param))
                        {
                            validMessages += string.Format(Analizy_Resources.Nieprawidłowa_wartość_parametru, param.Name, (param.ValidationErrorMessage == null ? "" : param.ValidationErrorMessage));

                            // An empty validation message falls back to a generic resource text; a
                            // valid parameter has its error cleared with an empty string.
                            if (string.IsNullOrEmpty(param.ValidationErrorMessage))
                                BaseEditExtensions.AssignErrorMessage(control1, Analizy_Resources.Nieprawidłowa_wartość);
                            else
                                BaseEditExtensions.AssignErrorMessage(control1, param.ValidationErrorMessage);
                        }
                        else
                        {
                            BaseEditExtensions.AssignErrorMessage(control1, "");
                        }
                    }
                }
            }
            return validMessages;
        }

        /// <summary>
        /// Remove all dynamic controls from the dialog.
        /// </summary>
        public void CzyscPanel()
        {
            // Items moved to the hidden list are restored before Clear empties the layout.
            foreach (BaseLayoutItem bli in layoutControl.Items)
            {
                if (bli.IsHidden) bli.RestoreFromCustomization();

            }


            layoutControl.Clear();
        }

        /// <summary>
        /// Convert bool to bool inverted.
        /// </summary>
        private void dynamicParametersLanguage_ToBoolean(object myObject, ConvertEventArgs e)
        {
            // Serves Parse and Format of the Enabled bindings. A DynamicParameter value is
            // replaced by its Disabled flag, then the flag is inverted, so Disabled true gives
            // Enabled false. Any value that is not a boolean fails the cast.
            if (e.Value is DynamicParameter)
            {
                e.Value = ((DynamicParameter)e.Value).Disabled;
            }

            if ((bool)e.Value) e.Value = false;

            else e.Value = true;
        }

        private void dynamicParametersLanguage_ToBoolean_2(object myObject, ConvertEventArgs e)
        {

            // Inverts the control's Visible into a Hidden value and shows or hides the layout item
            // stored in the control's Tag to match.
            bool valueFromControl = (bool)e.Value;

            bool valueFromModel = !valueFromControl;

            var control = ((Binding)myObject).Control;
            var itemData = (Dictionary<string, object>)control.Tag;

            var item = (LayoutControlItem)itemData["uxLayoutControlItem"];

            if ((bool)e.Value)
            {
                LayoutControlItem_Show(item);
            }
            else
            {
                LayoutControlItem_Hide(item);
            }

            e.Value = valueFromModel;
        }

        private void dynamicParametersLanguage_HiddenToVisible(object myObject, ConvertEventArgs e)
        {
            // Turns Hidden into Visible for the control and also sets ContentVisible on the layout
            // item taken from the Tag, so the whole row appears or disappears, not just the
            // editor.
            if (e.Value is DynamicParameter)
            {
                e.Value = ((DynamicParameter)e.Value).Hidden;
            }

            bool hidden = (bool)e.Value;

            bool visible = !hidden;

            var control = ((Binding)myObject).Control;
            var itemData = (Dictionary<string, object>)control.Tag;

            var item = (LayoutControlItem)itemData["uxLayoutControlItem"];

            if (visible)
            {
                LayoutControlItem_Show(item);
            }
            else
            {
                LayoutControlItem_Hide(item);
            }

            e.Value = visible;
        }

        private void LayoutControlItem_Show(LayoutControlItem item)
        {
            if (item == null || item.Control == null) return;

            var itemData = (Dictionary<string, object>)item.Control.Tag;

            // Acts only when the content is hidden. It reattaches the stored parent group to the
            // layout control if it has no owner and turns the parent's borders on.
            if (!item.ContentVisible)
            {
                LayoutControlGroup parent = (LayoutControlGroup)itemData["parent"];
                if (parent.Owner == null) parent.Owner = layoutControl;

                item.ContentVisible = true;
                if (!parent.GroupBordersVisible) parent.GroupBordersVisible = true;
            }
        }

        private void LayoutControlItem_Hide(LayoutControlItem item)
        {
            // A null item is ignored, and content that is already hidden is left alone.
            if (item != null)
            {
                if (!item.ContentVisible) return;
                item.ContentVisible = false;
            }
        }

        /// <summary>
        /// Additional handling of spin edit chnging/set typed values
        /// </summary>
        private void spin_ValueParameter_Format2(object myObject, ConvertEventArgs e)
        {
            // Converts the editor value to an en-US string, so Value holds a point decimal, e.g.
            // 12.5 becomes "12.5".
            CultureInfo culture = new CultureInfo("en-US");
            e.Value = Convert.ToString(e.Value, culture);
        }

        private void MyParamEditValueChanging3(object sender, ChangingEventArgs e)
        {
            // Invalidating repaints the spin, which runs the Paint handler from DrawControls that
            // clamps the value.
            OpSpin EditedValue = (OpSpin)sender;
            EditedValue.Invalidate();
        }

        private void binding_OnBindingComplete_CleanEditValue(object sender, BindingCompleteEventArgs e)
        {
            Control c = ((Binding)sender).Control;
            Dictionary<string, object> itemData = (Dictionary<string, object>)c.Tag;
            DynamicParameter dynamicParam = (DynamicParameter)itemData["dynamicParameter"];
            LayoutControlItem itemParam = (LayoutControlItem)itemData["uxLayoutControlItem"];
        }

        private void control_ValueChanged(object sender, EventArgs e)
        {
            // Central refresh after an edit; it does nothing while a lookup text box is checking
            // its code.
            if (lookupValidationInProgress) return;

            // Senders that are not BaseEdit only ask the presenter. Editors rerun
            // SetErrorMessages, which asks the presenter and updates every editor's error mark.
            BaseEdit ed = (sender as DevExpress.XtraEditors.BaseEdit);
            if (ed == null)
            {
                kontrolkiParamPresenter.ZmianaWartosciKontrolki();
            }
            else
            {
                SetErrorMessages();

                // Turns borders off on the root's first child on each pass, after
                // LayoutControlItem_Show may have turned on a parent group's borders.
                for (int i = 0; i < node.Count; i++)
                {
                    ((LayoutControlGroup)node[0]).GroupBordersVisible = false;
                }

                // Under Flat or UltraFlat styles every radio group caption is set to black.
                if (layoutControl.LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.UltraFlat || layoutControl.LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Flat)
                {
                    foreach (OpGroup opGroup in listOfRadioGroups)
                        opGroup.AppearanceCaption.ForeColor = Color.Black;
                }
            }
        }

        private void lookupTextBox_OnLeave_2(object sender, EventArgs e)
        {
            // The flag keeps control_ValueChanged quiet while the parameter's code and ID change.
            // The finally block clears it even if the lookup throws, and revalidation then runs
            // once.
            lookupValidationInProgress = true;
            try
            {
                OpTextBox textBox = (OpTextBox)sender;
                Dictionary<string, object> itemData = (Dictionary<string, object>)textBox.Tag;
                DynamicParameter localDynamicParameter = (DynamicParameter)itemData["dynamicParameter"];

                string previousValue = Convert.ToString(itemData["PreviousValue"]);

                // Non-empty text that differs, in lower case, from CommonResources.Brak is checked
                // against the lookup; empty text or that resource resets the lookup through
                // ActionInit.
                if (textBox.Text != string.Empty && textBox.Text.ToLower() != CommonResources.Brak)
                {
                    localDynamicParameter.Lookup.AttatchManager(callLookupManager);
                    // Text equal to the last accepted code, or to its upper-case form, is not sent
                    // again, e.g. previous "abc" and text "ABC" skip the lookup call.
                    if (!(previousValue == textBox.Text || previousValue.ToUpper() == textBox.Text))
                    {
                        // An accepted code copies the lookup's code and ID and becomes
                        // PreviousValue; a rejected one puts the editor's old value back.
                        if (localDynamicParameter.Lookup.ActionAcceptCode(textBox.Text))
                        {
                            localDynamicParameter.ComplexValueCode = localDynamicParameter.Lookup.Code;
                            localDynamicParameter.ComplexValueID = localDynamicParameter.Lookup.ID;

                            itemData["PreviousValue"] = textBox.Text;
                        }
                        else
                            textBox.Text = (string)((BaseEdit)sender).OldEditValue;
                    }
                }
                else
                {
                    // If ActionInit fails, the parameter falls back to Brak and ID 0.
                    if (localDynamicParameter.Lookup.ActionInit(CommonResources.Brak, 0))
                    {
                        localDynamicParameter.ComplexValueCode = localDynamicParameter.Lookup.Code;
                        localDynamicParameter.ComplexValueID = localDynamicParameter.Lookup.ID;
                    }
                    else
                    {
                        localDynamicParameter.ComplexValueCode =CommonResources.Brak;
                        localDynamicParameter.ComplexValueID = 0;
                    }
                    itemData["PreviousValue"] = textBox.Text;

                }
            }
            finally
            {
                lookupValidationInProgress = false;
            }

            control_ValueChanged(sender, e);
        }

        private void lookupButton_Click(object sender, EventArgs e)
        {
            OpButton opButtonCalled = (OpButton)sender;
            Dictionary<string, object> itemData = (Dictionary<string, object>)opButtonCalled.Tag;
            DynamicParameter dynamicParameter = (DynamicParameter)itemData["dynamicParameter"];

            // Opens the lookup's selection with the current code and ID; on success the result is
            // stored and the time recorded.
            dynamicParameter.Lookup.AttatchManager(callLookupManager);

            if (dynamicParameter.Lookup.ActionSelectItem(
               dynamicParameter.ComplexValueCode,
               dynamicParameter.ComplexValueID))
            {
                dynamicParameter.ComplexValueCode = dynamicParameter.Lookup.Code;
                dynamicParameter.ComplexValueID = dynamicParameter.Lookup.ID;

                LastLookupActionSelectComplete =DateTime.Now;
            }

            // Revalidation is sent with the text box from the Right entry as sender rather than
            // the button.
            Control rightControl = ((LayoutControlItem)((Dictionary<string, object>)itemData)["Right"]).Control;

            control_ValueChanged(rightControl, e);
        }

        private void pathTextBox_OnLeave_2(object sender, EventArgs e)
        {
            OpTextBox opTextBoxCalled = (OpTextBox)sender;
            Dictionary<string, object> itemData = (Dictionary<string, object>)opTextBoxCalled.Tag;
            DynamicParameter dynamicParameter = (DynamicParameter)itemData["dynamicParameter"];

            // Folder types always end with a backslash, e.g. "Reports" becomes "Reports\"; the
            // text is then copied to Value.
            if (dynamicParameter.ControlType == DynamicParameterControlType.DirDialog || dynamicParameter.ControlType == DynamicParameterControlType.DirDialogClient)
            {
                if (!opTextBoxCalled.Text.EndsWith(@"\")) opTextBoxCalled.Text += @"\";
            }

            dynamicParameter.Value = opTextBoxCalled.Text;

            control_ValueChanged(sender, e);
        }

        private void pathButton_Click(object sender, EventArgs e)
        {
            OpButton opButtonCalled = (OpButton)sender;
            Dictionary<string, object> itemData = (Dictionary<string, object>)opButtonCalled.Tag;
            DynamicParameter dynamicParameter = (DynamicParameter)itemData["dynamicParameter"];

            // The dialog starts from the current Value, or from an empty path.
            string path = "";

            if (dynamicParameter.Value != null)
            {
                path = dynamicParameter.Value.ToString();
            }

            switch (dynamicParameter.ControlType)
            {
                case DynamicParameterControlType.FileDialogClient:
                case DynamicParameterControlType.FileDialog:

                    // Local dialogs are used for FileDialog, or for FileDialogClient when the
                    // application does not take data from the terminal client; otherwise the
                    // dialog runs through RDPFile on the client.
                    if (dynamicParameter.ControlType == DynamicParameterControlType.FileDialog ||
                        Optima.Common.Logic.OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0)
                    {
                        try
                        {
                            // The dialog opens in the folder of the current file. Failures of
                            // GetDirectoryName are swallowed, and the path is then left as it was.
                            path = Path.GetDirectoryName(path);
                        }
                        catch { }

                        FileDialog fd = null;

                        if (dynamicParameter.FileDirDialogMode == DynamicParameterFileDirDialogMode.Open)
                            fd = new OpenFileDialog();
                        else
                            fd = new SaveFileDialog();

                        fd.Title = Analizy_Resources.Wybierz_plik;

                        fd.Filter = dynamicParameter.FileDirFilters;

                        if (path != null) fd.InitialDirectory = path;

                        // The file must exist only in open mode.
                        fd.CheckFileExists = (dynamicParameter.FileDirDialogMode == DynamicParameterFileDirDialogMode.Open);

                        fd.RestoreDirectory = true;

                        if (fd.ShowDialog() == DialogResult.OK)
                            dynamicParameter.Value = fd.FileName;
                    }
                    else
                    {
                        string fileName = String.Empty;
                        RDPFile remoteDeskopFileManager = new RDPFile();

                        // A remote path gets a trailing backslash when it names an existing
                        // folder.
                        path = CheckAndAjustPath(path, remoteDeskopFileManager);
                        var result = System.Windows.Forms.DialogResult.Cancel;

                        var fileDirFilters = dynamicParameter.FileDirFilters;
                        // Empty filters default to an all-files filter.
                        if (string.IsNullOrWhiteSpace(fileDirFilters))
                            fileDirFilters = Analizy_Resources.Wszystkie_pliki + " (*.*)|*.*";

                        if (dynamicParameter.FileDirDialogMode == DynamicParameterFileDirDialogMode.Open)
                            result = remoteDeskopFileManager.ShowOpenFileDialog(out fileName, fileDirFilters, path);
                        else
                        {
                            // Save mode passes the current path as the initial file name and gets
                            // the chosen one back through ref.
                            fileName = path ?? String.Empty;
                            result = remoteDeskopFileManager.ShowSaveFileDialog(ref fileName, fileDirFilters);
                        }

                        // IsPositive from DialogResultExtensions decides whether the chosen file
                        // is taken.
                        if (result.IsPositive())
                            dynamicParameter.Value = fileName;
                    }
                    break;
                case DynamicParameterControlType.DirDialogClient:
                case DynamicParameterControlType.DirDialog:

                    // Same local or remote choice as for files; a folder confirmed in the remote
                    // dialog is stored with a trailing backslash.
                    if (dynamicParameter.ControlType == DynamicParameterControlType.DirDialog
                        || Optima.Common.Logic.OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient == 0)
                    {
                        FolderBrowserDialog fd2 = new FolderBrowserDialog();

                        if (!String.IsNullOrWhiteSpace(path))
                            fd2.SelectedPath = path;

                        if (fd2.ShowDialog() == DialogResult.OK)
                            dynamicParameter.Value = fd2.SelectedPath;
                        if (!fd2.SelectedPath.EndsWith(@"\")) dynamicParameter.Value = dynamicParameter.Value?.ToString() + @"\";
                    }
                    else
                    {
                        string folderPath = path;

                        RDPFile remoteDeskopFileManager = new RDPFile();

                        var result = remoteDeskopFileManager.FolderBrowserDialog(ref folderPath);
                        if (result.IsPositive())
                        {
                            if (!folderPath.EndsWith(@"\"))
                                folderPath += @"\";

                            dynamicParameter.Value = folderPath;
                        }

                    }
                    break;
            }

            // Revalidates after every dialog, including cancelled ones.
            control_ValueChanged(sender, e);
        }

        // helpers

        private decimal ParseDecimal(object number)
        {
            // Strings try Polish first and then en-US, e.g. "1,5" gives 1.5. Other values and
            // unreadable strings go to Convert.ToDecimal, which gives 0 for null and throws for
            // text it cannot read.
            if (number is string)
            {
                decimal val = 0;

                if (Decimal.TryParse((string)number, NumberStyles.Any, providerPl, out val))
                    return val;

                if (Decimal.TryParse((string)number, NumberStyles.Any, provider, out val))
                    return val;
            }

            return Convert.ToDecimal(number);
        }

        private string CheckAndAjustPath(string path, RDPFile remoteDeskopFileManager)
        {
            // Adds a backslash only when the path is non-empty, has no trailing slash or
            // backslash, and exists as a directory through RDPFile, e.g. an existing "Reports"
            // gives "Reports\"; any other path is returned unchanged.
            if (!string.IsNullOrEmpty(path) && !path.EndsWith(@"\") && !path.EndsWith("/") && remoteDeskopFileManager.DirectoryExist(path))
                return path + @"\";

            return path;
        }

        public void Dispose()
        {
            // Disposes the lookup call manager through a cast to IDisposable and unsubscribes the
            // drop-down handlers attached in DrawControls.
            if (callLookupManager != null)
                ((IDisposable)callLookupManager).Dispose();

            if (DynamicParameters != null)
            {
                foreach (var kv in DynamicParameters)
                {
                    if (kv.Value.ControlType == DynamicParameterControlType.DropDown)
                        kv.Value.PropertyChanged -= dynamicParameter_PropertyChanged;
                }
            }
        }

        #region X3_BINDING_RADIO_GROUP
        
        private void radioGroup_Parse(object sender, ConvertEventArgs e)
        {
            Binding b = (Binding)sender;
            OpRadioGroup uxSpin = (OpRadioGroup)b.BindableComponent;

            // Index to value, e.g. options {"Yes": 1, "No": 0} and index 1 give 0.
            e.Value = uxSpin.Properties.Items[Convert.ToInt32(e.Value)].Value;
        }

        private void radioGroup_Format(object sender, ConvertEventArgs e)
        {
            Binding b = (Binding)sender;
            OpRadioGroup uxSpin = (OpRadioGroup)b.BindableComponent;

            // Value to index by comparing strings; with the options above, value 0 gives index 1.
            // If nothing matches, the value is left unchanged.
            for (int i = 0; i < uxSpin.Properties.Items.Count; i++)
            {
                if (e.Value.ToString() == uxSpin.Properties.Items[i].Value.ToString())
                {
                    e.Value = i;
                    return;
                }
            }
        }

        private void OpDropDown_DECOMPOSED_Format(object sender, ConvertEventArgs e)
        {
            Binding b = sender as Binding;

            DynamicParameter dynamicParameter = b.DataSource as DynamicParameter;
            OpDropDown dropDown = b.BindableComponent as OpDropDown;

            dynamicParameter.ComplexValueCode = dropDown.Text;
        }

        private void radioGroup_Click(object sender, EventArgs e)
        {
            OpRadioGroup localItem = sender as OpRadioGroup;
            Dictionary<string, object> itemData = (Dictionary<string, object>)localItem.Tag;
            DynamicParameter dynamicParameter = (DynamicParameter)itemData["dynamicParameter"];

            // Writes the selected item's value straight into the parameter, then revalidates.
            dynamicParameter.Value = localItem.Properties.Items[localItem.SelectedIndex].Value;

            control_ValueChanged(sender, e);
        }

        #endregion

       
        #region X4_BINDING_DROPDOWN

        private void OpDropDown_CheckedChanged(object myObject, EventArgs e)
        {
            OpDropDown localItem = myObject as OpDropDown;
            Dictionary<string, object> itemData = (Dictionary<string, object>)localItem.Tag;
            DynamicParameter dynamicParameter = (DynamicParameter)itemData["dynamicParameter"];

            // SelectedItem is treated as the item key: it becomes the ID, and the code is found by
            // comparing keys as strings. With nothing selected the parameter is left unchanged,
            // but revalidation still runs.
            if (localItem.SelectedItem != null)
            {
                dynamicParameter.ComplexValueID = Convert.ToInt32(localItem.SelectedItem);

                foreach (KeyValuePair<object, string> comboPair in dynamicParameter.DropItems)
                {
                    if (Convert.ToString(comboPair.Key) == Convert.ToString(localItem.SelectedItem))
                    {
                        dynamicParameter.ComplexValueCode = comboPair.Value.ToString();
                        break;
                    }
                }

            }
            control_ValueChanged(myObject, e);
        }

        /// <summary>
        /// Attach update function on dynamic data change.
        /// </summary>
        private void dynamicParameter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DynamicParameter dynamicParam = sender as DynamicParameter;

            // Reacts only to DropItems changes. The drop-down bound to this parameter gets the new
            // list; if nothing is selected afterwards, the parameter is reset to Brak with ID 0
            // and the control shows Brak. The search stops at the first matching drop-down.
            if (e.PropertyName == "DropItems")
            {
                foreach (OpDropDown dropDown in listOfDropdownsToRedraw)
                {
                    var tagData = ((Dictionary<string, object>)dropDown.Tag);
                    DynamicParameter innerParam = ((DynamicParameter)tagData["dynamicParameter"]);

                    if (dynamicParam == innerParam)
                    {
                        dropDown.DataSource = dynamicParam.DropItems;
                        if (dropDown.SelectedIndex == -1)
                        {
                            dynamicParam.ComplexValueCode = CommonResources.Brak;
                            dynamicParam.ComplexValueID = 0;
                            dropDown.SelectedItem = null;
                            dropDown.Text = CommonResources.Brak;
                        }
                        return;
                    }
                }
            }
        }


        #endregion

    }
}
