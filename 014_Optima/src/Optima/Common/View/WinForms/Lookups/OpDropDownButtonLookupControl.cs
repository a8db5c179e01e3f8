/*
 * Wraps the option-switching lookup component in a WinForms control, laid out as a drop-down
 * button followed by the lookup grid. Events, options and pending-option calls are forwarded to
 * the inner OpDropDownButtonLookup. The base control also uses that component as its grid lookup,
 * through GridLookupComponent. When the component raises SelectedOptionChanged, the control copies
 * the selected option's caption, tooltips and status messages onto the button and the grid. For
 * any of these that the option leaves empty, it falls back to the texts captured in Initialize.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Optima.Common.View.Lookups;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Inner;
using DropDownButtonLookupDesigners;
namespace Optima.Common.View.WinForms.Lookups
{
    [Designer(typeof(DropDownButtonLookupControlDesigner))]
    public class OpDropDownButtonLookupControl : OpGridLookupControl, IMultiOptionLookupView
    {
        public OpDropDownButtonLookupControl()
            : base(false)
        {
            InitializeComponent();
            // In design mode the plain lookup button is removed from the layout, leaving only the
            // drop-down button.
            if (DesignModeCheck.DesignMode)
                uxLookupButton.Parent = null;
        }

        #region Events
        [Description("Zachodzi gdy wybrana opcja jest zmieniana.")]
        public event EventHandler<LookupOptionChangingEventArgs> SelectedOptionChanging
        { 
            // Handlers are attached directly to the inner component, which is the one raising both
            // events.
            add { this.DropDownButtonLookupComponent.SelectedOptionChanging += value; }
            remove { this.DropDownButtonLookupComponent.SelectedOptionChanging -= value; }
        }

        [Description("Zachodzi gdy wybrana opcja została zmieniona.")]
        public event EventHandler SelectedOptionChanged
        {
            add { this.DropDownButtonLookupComponent.SelectedOptionChanged += value; }
            remove { this.DropDownButtonLookupComponent.SelectedOptionChanged -= value; }
        }
        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public LookupOption[] LookupOptions
        {
            set
            {
                // Write-only; setting it rebuilds the component's menu and may change the selected
                // option.
                DropDownButtonLookupComponent.LookupOptions = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public LookupOption SelectedLookupOption
        {
            get { return DropDownButtonLookupComponent.SelectedLookupOption; }
            set { DropDownButtonLookupComponent.SelectedLookupOption = value; }
        }

        [DefaultValue(true)]
        [Description("Określa, czy po wyborze przez użytkownika innej opcji z rozwijanego menu będzie automatycznie podnoszona lista lookupu.")]
        [Category("Lookup")]
        public bool PerformLookupOnSelectedOptionChange
        {
            get { return DropDownButtonLookupComponent.PerformLookupOnSelectedOptionChange; }
            set { DropDownButtonLookupComponent.PerformLookupOnSelectedOptionChange = value; }
        }

        #region Public Methods
        public void ApplyPendingOption()
        {
            DropDownButtonLookupComponent.ApplyPendingOption();
        }

        public void CancelPendingOption()
        {
            DropDownButtonLookupComponent.CancelPendingOption();
        }
        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override OpInnerButton Button
        {
            get
            {
                return base.Button;
            }
        }

        public override ContainerControl ContainerControl
        {
            get
            {
                return base.ContainerControl;
            }
            set
            {
                // GridLookupComponent is the drop-down component here, so its container is reset
                // to null before the base setter assigns the new one.
                base.GridLookupComponent.ContainerControl = null;
                base.ContainerControl = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OpInnerDropDownButton DropDownButton
        {
            get
            {
                return uxDropDownButton;
            }
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                // The button is updated only on a real change, and receives the value read back
                // from base rather than the argument.
                if (ReadOnly != value)
                {
                    base.ReadOnly = value;
                    uxDropDownButton.ReadOnly = ReadOnly;
                }
            }
        }

        public LookupOption GetPendingOrSelectedLookupOption()
        {
            // While a change is pending, callers get the new option rather than the one still in
            // effect.
            return DropDownButtonLookupComponent.PendingLookupOption ?? SelectedLookupOption;
        }

        public override void Initialize()
        {
            // Defaults are captured before the option handler is attached, so they hold the
            // control's own texts and never an option's.
            uxDefaultButtonToolTip = this.LookupButton.ToolTip;
            uxDefaultButtonStatusMessage = this.uxStatusMessageProvider.GetStatusMessage(LookupButton);
            uxDefaultValueToolTip = this.DropDownGrid.ToolTip;
            uxDefaultValueStatusMessage = this.uxStatusMessageProvider.GetStatusMessage(DropDownGrid);
            base.Initialize();
            // Texts refresh only after an option is applied, not while it is merely pending.
            DropDownButtonLookupComponent.SelectedOptionChanged += delegate { RefreshOptionTexts(); };
        }

        protected void RefreshOptionTexts()
        {
            // With no selected option, the existing texts are left untouched.
            if (SelectedLookupOption == null)
                return;

            if (LookupButton != null)
            {
                LookupButton.Text = SelectedLookupOption.Caption;
                // A null or empty option text falls back to the default. Example: an option with
                // an empty ButtonToolTip restores the original tooltip after a previous option
                // replaced it.
                LookupButton.ToolTip = string.IsNullOrEmpty(SelectedLookupOption.ButtonToolTip) ?
                                uxDefaultButtonToolTip : SelectedLookupOption.ButtonToolTip;
                string statusMessage = string.IsNullOrEmpty(SelectedLookupOption.ButtonStatusMessage) ?
                                uxDefaultButtonStatusMessage : SelectedLookupOption.ButtonStatusMessage;
                uxStatusMessageProvider.SetStatusMessage(LookupButton, statusMessage);
            }

            if (DropDownGrid != null)
            {
                this.DropDownGrid.ToolTip = string.IsNullOrEmpty(SelectedLookupOption.ValueToolTip) ?
                                    uxDefaultValueToolTip : SelectedLookupOption.ValueToolTip;
                string statusMessage = string.IsNullOrEmpty(SelectedLookupOption.ValueStatusMessage) ?
                                    uxDefaultValueStatusMessage : SelectedLookupOption.ValueStatusMessage;
                uxStatusMessageProvider.SetStatusMessage(DropDownGrid, statusMessage);
            }
        }

        #region Protected Properties
        protected override OpGridLookup GridLookupComponent
        {
            // The base grid-lookup logic thus drives the same object whose options this control
            // manages.
            get { return DropDownButtonLookupComponent; }
        }

        protected virtual OpDropDownButtonLookup DropDownButtonLookupComponent
        {
            get
            {
                return uxDropDownButtonLookup;
            }
        }

        protected override BaseButton LookupButton
        {
            get
            {
                // The base control's lookup button is the drop-down button, so caption and tooltip
                // changes land on it.
                return DropDownButton;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);            
        }

        private System.ComponentModel.IContainer components = null;
        private OpDropDownButtonLookup uxDropDownButtonLookup;
        protected OpInnerDropDownButton uxDropDownButton;
        /// <summary>
        /// Filled in Initialize; empty strings until then.
        /// </summary>
        string uxDefaultButtonToolTip = string.Empty, uxDefaultButtonStatusMessage = string.Empty,
                uxDefaultValueToolTip = string.Empty, uxDefaultValueStatusMessage = string.Empty;
        /// <summary>
        /// The drop-down button is moved to index 0 after the grid, so it sits first in the flow
        /// panel with the grid next to it, and the component gets this control as its container.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = (new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(Optima.Common.View.WinForms.Lookups.OpDropDownButtonLookupControl)));
            this.uxDropDownButtonLookup = new Optima.Common.View.WinForms.Lookups.OpDropDownButtonLookup();
            this.uxDropDownButton = new Optima.Common.View.WinForms.Controls.Inner.OpInnerDropDownButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxDropDownGrid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor2.Properties)).BeginInit();
            this.uxFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.uxFlowLayoutPanel.Controls.Add(this.uxDropDownButton);
            // 
            // uxFlowLayoutPanel
            // 
            this.uxFlowLayoutPanel.Controls.SetChildIndex(this.uxDropDownGrid, 0);
            this.uxFlowLayoutPanel.Controls.SetChildIndex(this.uxDropDownButton, 0);
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDescriptionEditor, resources.GetString("uxDescriptionEditor.StatusMessage"));
            this.uxDropDownButtonLookup.ContainerControl = this;
            // 
            // uxDropDownButton
            // 
            resources.ApplyResources(this.uxDropDownButton, "uxDropDownButton");
            this.uxDropDownButton.Name = "uxDropDownButton";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OpDropDownButtonLookupControl";
            ((System.ComponentModel.ISupportInitialize)(this.uxDropDownGrid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDescriptionEditor2.Properties)).EndInit();
            this.uxFlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #region IView Members

        event EventHandler IView.Load
        {
            // IView.Load is the control's own Load event.
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        bool IView.Visible
        {
            get { return base.Visible; }
        }

        #endregion

    }
}
