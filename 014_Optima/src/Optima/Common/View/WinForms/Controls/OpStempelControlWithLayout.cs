/*
 * Extends OpStempelControl so its Insert and Modify sections stretch across the control's width
 * and their labels keep fixed widths. Inner panels, labels, text boxes and date editors are looked
 * up by name through Controls.Find on every property read, so none of them is stored. The
 * label-width setters and handle creation call UpdateLabelWidths, which ends by calling
 * AdjustToParentWidth. Size changes and the AutoFullWidth setter call AdjustToParentWidth
 * directly. That method gives both section panels the usable width, then sizes each text box to
 * fill the space left beside its label and date editor.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using Optima.Common.View.WinForms.Controls.Inner;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// OpStempelControl with extended layout capabilities
    /// </summary>
    [ToolboxItem(true)]
    [Description("OpStempelControl with extended layout capabilities")]
    public partial class OpStempelControlWithLayout : OpStempelControl
    {
        /// <summary>
        /// Static, so it is shared by every instance: it is created on the first read of
        /// CustomAppearance, and any change made through it shows in all instances.
        /// </summary>
        private static AppearanceDefault _appearance;
        /// <summary>
        /// Consulted only in OnSizeChanged; true by default, matching the DefaultValue attribute.
        /// </summary>
        private bool _autoFullWidth = true;
        /// <summary>
        /// Width in pixels that UpdateLabelWidths applies to the Insert label; 85 matches the
        /// DefaultValue attribute on InsertLabelWidth.
        /// </summary>
        private int _insertLabelWidth = 85;
        private int _modifyLabelWidth = 85;
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components;

        public OpStempelControlWithLayout()
        {
            InitializeComponent();
        }
        
        public override bool ExtraHandlingOnControlAddedEnabled => true;
        
        /// <summary>
        /// Gets or sets whether sections should automatically fill the control's width
        /// </summary>
        [DefaultValue(true)]
        [Category("Layout")]
        [Description("Jeśli true, sekcje wewnętrzne będą automatycznie rozciągane do pełnej szerokości kontrolki")]
        public bool AutoFullWidth
        {
            get { return _autoFullWidth; }
            set 
            { 
                _autoFullWidth = value;
                // The layout is rerun on every assignment, whether the new value is true or false;
                // only later size changes check the flag.
                AdjustToParentWidth();
            }
        }

        /// <summary>
        /// Gets the custom appearance settings used by this control
        /// </summary>
        public AppearanceDefault CustomAppearance
        {
            get
            {
                if (_appearance == null)
                {
                    _appearance = new AppearanceDefault();

                    // Check if Options property exists
                    if (_appearance.GetType().GetProperty("Options") != null)
                    {
                        dynamic options = _appearance.GetType().GetProperty("Options").GetValue(_appearance);
                        options.UseBorderColor = true;
                    }
                }
                return _appearance;
            }
        }

        public OpPanel MainPanelAsOpPanel => GetMainPanel();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpInnerFlowLayoutPanelAdjustable FlowLayoutPanel
        {
            get
            {
                // Searches all descendants of the main panel and takes the first match. If no
                // control has that name, indexing the empty array throws IndexOutOfRangeException.
                // If the match is of another type, the as cast yields null.
                return MainPanelAsOpPanel.Controls.Find("uxFlowLayoutPanel", true)[0] as OpInnerFlowLayoutPanelAdjustable;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpInnerFlowLayoutPanel InsertSectionPanel
        {
            get
            {
                // Get the panel that contains Wprowadził label and textbox
                return FlowLayoutPanel.Controls.Find("uxWprowFlowLayoutPanel", true)[0] as OpInnerFlowLayoutPanel;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpInnerFlowLayoutPanel ModifySectionPanel
        {
            get
            {
                // Get the panel that contains Zmodyfikował label and textbox
                return FlowLayoutPanel.Controls.Find("uxZmodFlowLayoutPanel", true)[0] as OpInnerFlowLayoutPanel;
            }
        }
        
        [DefaultValue(FlowDirection.LeftToRight)]
        [Category("Layout")]
        [Description("Direction in which the Insert and Modify sections are arranged")]
        public FlowDirection SectionLayoutDirection
        {
            // Pure pass-through to the flow panel: nothing is stored here, and every read or write
            // triggers the name lookups.
            get { return FlowLayoutPanel.FlowDirection; }
            set { FlowLayoutPanel.FlowDirection = value; }
        }
        
        [DefaultValue(true)]
        [Category("Layout")]
        [Description("Whether sections wrap to new lines when they reach the edge")]
        public bool WrapSections
        {
            get { return FlowLayoutPanel.WrapContents; }
            set { FlowLayoutPanel.WrapContents = value; }
        }
        
        /// <summary>
        /// Determines if the Insert section (Wprowadził) is visible
        /// </summary>
        [Category("Layout")]
        [Description("Whether the Insert (Wprowadził) section is visible")]
        [DefaultValue(true)]
        public bool ShowInsertSection
        {
            // WinForms Visible reads false whenever the panel or any ancestor is hidden, so this
            // getter can return false even after being set to true.
            get { return InsertSectionPanel.Visible; }
            set { InsertSectionPanel.Visible = value; }
        }
        
        /// <summary>
        /// Determines if the Modify section (Zmodyfikował) is visible
        /// </summary>
        [Category("Layout")]
        [Description("Whether the Modify (Zmodyfikował) section is visible")]
        [DefaultValue(true)]
        public bool ShowModifySection
        {
            get { return ModifySectionPanel.Visible; }
            set { ModifySectionPanel.Visible = value; }
        }
        
        /// <summary>
        /// Gets or sets the flow direction within the Insert section
        /// </summary>
        [Category("Layout")]
        [DefaultValue(FlowDirection.LeftToRight)]
        [Description("Direction in which controls within the Insert section are arranged")]
        public FlowDirection InsertSectionFlowDirection
        {
            get { return InsertSectionPanel.FlowDirection; }
            set { InsertSectionPanel.FlowDirection = value; }
        }
        
        /// <summary>
        /// Gets or sets the flow direction within the Modify section
        /// </summary>
        [Category("Layout")]
        [Description("Direction in which controls within the Modify section are arranged")]
        [DefaultValue(FlowDirection.LeftToRight)]
        public FlowDirection ModifySectionFlowDirection
        {
            get { return ModifySectionPanel.FlowDirection; }
            set { ModifySectionPanel.FlowDirection = value; }
        }
        
        [Category("Inner Controls")]
        public OpLabel ModifyLabelAsOpLabel
        {
            get
            {
                // Unlike the section and text box getters, this returns null instead of throwing
                // when the main panel or the label is missing; UpdateLabelWidths relies on that.
                var mainPanel = GetMainPanel();
                if (mainPanel == null) return null;
                
                var controls = mainPanel.Controls.Find("uxZmodLabel", true);
                if (controls.Length == 0) return null;

                return controls[0] as OpLabel;
            }
        }
        
        [Category("Inner Controls")]
        public OpLabel InsertLabelAsOpLabel
        {
            get
            {
                var mainPanel = GetMainPanel();
                if (mainPanel == null) return null;
                
                // The label is searched across the whole main panel, not only inside
                // InsertSectionPanel.
                var controls = mainPanel.Controls.Find("uxWprLabel", true);
                if (controls.Length == 0) return null;

                return controls[0] as OpLabel;
            }
        }
        
        /// <summary>
        /// Gets or sets the width of the Insert section label
        /// </summary>
        [DefaultValue(85)]
        [Category("Layout")]
        [Description("Szerokość etykiety sekcji Wprowadził")]
        public int InsertLabelWidth
        {
            get { return _insertLabelWidth; }
            set 
            { 
                // The value is stored before UpdateLabelWidths runs so that it reads the new
                // width. If the label does not exist yet, only the field keeps the value until
                // OnHandleCreated applies it.
                _insertLabelWidth = value;
                UpdateLabelWidths();
            }
        }
        
        /// <summary>
        /// Gets or sets the width of the Modify section label
        /// </summary>
        [Category("Layout")]
        [Description("Szerokość etykiety sekcji Zmodyfikował")]
        [DefaultValue(85)]
        public int ModifyLabelWidth
        {
            get { return _modifyLabelWidth; }
            set 
            { 
                _modifyLabelWidth = value;
                UpdateLabelWidths();
            }
        }        
        
        /// <summary>
        /// Gets the textbox for the Modify section
        /// </summary>
        [Category("Inner Controls")]
        public OpInnerTextBox ModifyTextBoxAsOpInnerTextBox
        {
            get
            {
                // Takes the first match in the section panel and throws IndexOutOfRangeException
                // if no control has that name.
                return ModifySectionPanel.Controls.Find("uxZmodTextBox", true)[0] as OpInnerTextBox;
            }
        }
        
        /// <summary>
        /// Gets the textbox for the Insert section
        /// </summary>
        [Category("Inner Controls")]
        public OpInnerTextBox InsertTextBoxAsOpInnerTextBox
        {
            get
            {
                return InsertSectionPanel.Controls.Find("uxWprTextBox", true)[0] as OpInnerTextBox;
            }
        }

        /// <summary>
        /// Gets the date editor for the Modify section
        /// </summary>
        [Category("Inner Controls")]
        public OpInnerDateEdit ModifyDateEditAsOpInnerDateEdit
        {
            get
            {
                return ModifySectionPanel.Controls.Find("uxZmodDateEdit", true)[0] as OpInnerDateEdit;
            }
        }
        
        /// <summary>
        /// Gets the date editor for the Insert section
        /// </summary>
        [Category("Inner Controls")]
        public OpInnerDateEdit InsertDateEditAsOpInnerDateEdit
        {
            get
            {
                return InsertSectionPanel.Controls.Find("uxWprDateEdit", true)[0] as OpInnerDateEdit;
            }
        }
        
        /// <summary>
        /// Force layout update when control size changes
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            
            // Only size changes honour AutoFullWidth; the explicit callers of AdjustToParentWidth
            // ignore it.
            if (_autoFullWidth)
            {
                AdjustToParentWidth();
            }
        }
        
        /// <summary>
        /// Update label widths to ensure consistent appearance
        /// </summary>
        private void UpdateLabelWidths()
        {
            var insertLabel = InsertLabelAsOpLabel;
            if (insertLabel != null)
            {
                // AutoSize is turned off first; otherwise the label would size itself to its text
                // and ignore Width.
                insertLabel.AutoSize = false;
                insertLabel.Width = _insertLabelWidth;
            }

            var modifyLabel = ModifyLabelAsOpLabel;
            if (modifyLabel != null)
            {
                modifyLabel.AutoSize = false;
                modifyLabel.Width = _modifyLabelWidth;
            }

            // New label widths change the space left for the text boxes, so the fit is recomputed.
            AdjustToParentWidth();
        }
        
        /// <summary>
        /// Adjust internal controls to fill control's width
        /// </summary>
        private void AdjustToParentWidth()
        {
            var flowPanel = FlowLayoutPanel;

            // Catches only a found control of the wrong type; a missing name has already thrown
            // inside the FlowLayoutPanel getter.
            if (flowPanel == null)
                return;
            
            // Example: a DisplayRectangle width of 600, control padding of 3+3 and a flow panel
            // margin of 3+3 give 600 − 6 − 6 = 588.
            var useableWidth = DisplayRectangle.Width - Padding.Horizontal - flowPanel.Margin.Horizontal;
            var insertPanel = InsertSectionPanel;
            var modifyPanel = ModifySectionPanel;

            // Set internal panels to use all available width
            if (insertPanel != null)
            {
                // Both sections get the full usable width, so in a wrapping flow each section
                // takes a row of its own.
                insertPanel.Width = useableWidth;
            }
            
            if (modifyPanel != null)
            {
                modifyPanel.Width = useableWidth;
            }

            // Runs after the panel widths are set, because the text box width is derived from
            // panel.Width.
            FitPanelControlWithTextBox(insertPanel, InsertTextBoxAsOpInnerTextBox, InsertLabelAsOpLabel, InsertDateEditAsOpInnerDateEdit);
            FitPanelControlWithTextBox(modifyPanel, ModifyTextBoxAsOpInnerTextBox, ModifyLabelAsOpLabel, ModifyDateEditAsOpInnerDateEdit);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Reapplies the stored label widths and the layout once the handle exists, so values
            // set earlier through the properties also reach the inner labels.
            UpdateLabelWidths();
        }

        /// <summary>
        /// Gives the text box the panel width left after the label, the date editor, the margins of
        /// all three controls, the panel padding and a fixed 10 px. For example, with a panel of
        /// 588, a label of 85, a date editor of 100, margins of 6 each and no padding: 588 − (85 +
        /// 100 + 18 + 0 + 10) = 375. It returns without changes if any of the four controls is
        /// null.
        /// </summary>
        private void FitPanelControlWithTextBox(Control panel, Control textBox, Control label, Control dateEdit)
        {
            if (panel == null || textBox == null || label == null || dateEdit == null)
                return;

            var distanceBetweenFlowPanelControls = label.Width + dateEdit.Width + label.Margin.Horizontal + dateEdit.Margin.Horizontal + textBox.Margin.Horizontal + panel.Padding.Horizontal + 10;
            var availableWidth = panel.Width - distanceBetweenFlowPanelControls;

            // If 50 px or less would remain, the text box keeps its current width rather than
            // being shrunk below that floor.
            if (availableWidth > 50) // minimalna szerokość
            {
                textBox.Width = availableWidth;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed before the base class releases its own
            // resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the components container; the inner sections come from the base control.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
