/*
 * Shows a dialog that asks for a key number, client identifier and PIN, and registers that key
 * with the key server passed to the constructor. Clicking the accept button runs
 * uxSaveButton_Click. It checks all three fields, then asks NowyKluczPresenter.AddNewKey to add
 * the key while a wait cursor is shown. On success it keeps the entered key number in KeyNumber.
 * If the input is invalid or the key is not found, it sets DialogResult back to None so the dialog
 * stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.Login;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.ERP;

namespace Optima.Common.View.WinForms.Login
{
    [Procedure(ProcedureId.NowyKlucz)]
    [View(ViewId.NowyKlucz)]
    public class NowyKluczView : OpFormWithHeader, INowyKluczView
    {
        #region Fields

        private readonly NowyKluczPresenter presenter;
        private readonly string keyServer;

        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the controls. The presenter and keyServer stay null, so the save and
        /// hyperlink handlers depend on the other constructor.
        /// </summary>
        public NowyKluczView()
        {
            InitializeComponent();
        }

        public NowyKluczView(ViewContext viewContext, string keyServer)
            : base(viewContext)
        {
            InitializeComponent();

            // The presenter is created after InitializeComponent, so the controls already exist
            // when it receives this view.
            presenter = new NowyKluczPresenter(this);

            this.keyServer = keyServer;
        }

        #endregion

        #region Properties

        string keyNumber;

        /// <summary>
        /// Set only by a successful save in this class. Until then it holds whatever a caller
        /// assigned, or null.
        /// </summary>
        public string KeyNumber
        {
            get
            {
                return keyNumber;
            }
            set
            {
                keyNumber = value;
            }
        }

        #endregion

        
        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Only in the enterprise edition is the label text replaced. Other editions keep the
            // text loaded from the designer resources.
            if (ErpInfo.IsEnterprise) uxContactPartnerInfoLabel.Text = ViewResources.CommonViewResources.NowyKluczView_ContactPartnerInfoLabel;
            uxContactPartnerInfoLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(uxContactPartnerInfoLabel_HyperlinkClick);
        }

        void uxContactPartnerInfoLabel_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // Passes the clicked link from the HTML label to UrlRunner, with an empty string as
            // the second argument.
            new UrlRunner(presenter.Context).Run(e.Link, "");
        }


        /// <summary>
        /// Handles the uxSaveButton.Click event of the NowyKluczView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void uxSaveButton_Click(object sender, EventArgs e)
        {
            // Uses the non-short-circuit & so that all three validations run and every invalid
            // field gets marked, not just the first one.
            if (uxValidationProvider.Validate(uxClientIdentifierTextBox) & uxValidationProvider.Validate(uxPinNumberTextBox) & uxValidationProvider.Validate(uxKeyNumberTextBox))
            {
                bool isOK;
                // The previous cursor is restored in the finally block, even if AddNewKey throws.
                // The exception then still propagates out of the handler.
                Cursor current = Cursor.Current;

                Cursor = Cursors.WaitCursor;

                try
                {
                    isOK = presenter.AddNewKey(keyServer, uxKeyNumberTextBox.Text, uxClientIdentifierTextBox.Text, uxPinNumberTextBox.Text);
                }
                finally
                {
                    Cursor = current;
                }

                if (isOK)
                {
                    // Zapamiętanie numeru klucza
                    KeyNumber = uxKeyNumberTextBox.Text;
                }
                else
                {
                    ViewManager.ShowMessage(OptimaMessageId.NieMoznaOdnalezcZarejestrowanegoKlucza, uxKeyNumberTextBox.Text, keyServer);
                    // The accept button has DialogResult.OK, which would close the form after the
                    // click. Resetting it to None keeps the dialog open so the user can correct
                    // the data.
                    DialogResult = DialogResult.None;
                }
            }
            else
            {
                DialogResult = DialogResult.None;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(NowyKluczView));
            this.uxInputParametersInfoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxKeyParametersPanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxKeyNumberTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxPinNumberTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxClientIdentifierTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxKeyNumberLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxPinNumberLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxClientIdentifierLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCancelButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxAcceptButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxContactPartnerInfoLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKeyParametersPanel)).BeginInit();
            this.uxKeyParametersPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxKeyNumberTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPinNumberTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxClientIdentifierTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxInputParametersInfoLabel
            // 
            resources.ApplyResources(this.uxInputParametersInfoLabel, "uxInputParametersInfoLabel");
            this.uxInputParametersInfoLabel.Name = "uxInputParametersInfoLabel";
            // 
            // uxKeyParametersPanel
            // 
            resources.ApplyResources(this.uxKeyParametersPanel, "uxKeyParametersPanel");
            this.uxKeyParametersPanel.Controls.Add(this.uxKeyNumberTextBox);
            this.uxKeyParametersPanel.Controls.Add(this.uxPinNumberTextBox);
            this.uxKeyParametersPanel.Controls.Add(this.uxClientIdentifierTextBox);
            this.uxKeyParametersPanel.Controls.Add(this.uxKeyNumberLabel);
            this.uxKeyParametersPanel.Controls.Add(this.uxPinNumberLabel);
            this.uxKeyParametersPanel.Controls.Add(this.uxClientIdentifierLabel);
            this.uxKeyParametersPanel.Name = "uxKeyParametersPanel";
            // 
            // uxKeyNumberTextBox
            // 
            resources.ApplyResources(this.uxKeyNumberTextBox, "uxKeyNumberTextBox");
            this.uxKeyNumberTextBox.MenuManager = this.uxRibbon;
            this.uxKeyNumberTextBox.Name = "uxKeyNumberTextBox";
            this.uxKeyNumberTextBox.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
            this.uxKeyNumberTextBox.Properties.MaskSettings.Set("MaskManagerSignature", "isOptimistic=False");
            this.uxKeyNumberTextBox.Properties.MaskSettings.Set("mask", "\\d+");
            this.uxKeyNumberTextBox.Properties.MaskSettings.Set("allowBlankInput", true);
            this.uxKeyNumberTextBox.Properties.MaskSettings.Set("isAutoComplete", false);
            this.uxKeyNumberTextBox.Properties.MaskSettings.Set("showPlaceholders", false);
            this.uxKeyNumberTextBox.Properties.MaxLength = 10;
            this.uxValidationProvider.SetRequired(this.uxKeyNumberTextBox, true);
            // 
            // uxPinNumberTextBox
            // 
            resources.ApplyResources(this.uxPinNumberTextBox, "uxPinNumberTextBox");
            this.uxPinNumberTextBox.MenuManager = this.uxRibbon;
            this.uxPinNumberTextBox.Name = "uxPinNumberTextBox";
            this.uxPinNumberTextBox.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
            this.uxPinNumberTextBox.Properties.MaskSettings.Set("MaskManagerSignature", "isOptimistic=False");
            this.uxPinNumberTextBox.Properties.MaskSettings.Set("mask", "\\d+");
            this.uxPinNumberTextBox.Properties.MaskSettings.Set("allowBlankInput", true);
            this.uxPinNumberTextBox.Properties.MaskSettings.Set("isAutoComplete", false);
            this.uxPinNumberTextBox.Properties.MaskSettings.Set("showPlaceholders", false);
            this.uxPinNumberTextBox.Properties.MaxLength = 4;
            this.uxPinNumberTextBox.Properties.PasswordChar = '*';
            this.uxPinNumberTextBox.Properties.UseSystemPasswordChar = true;
            this.uxValidationProvider.SetRequired(this.uxPinNumberTextBox, true);
            // 
            // uxClientIdentifierTextBox
            // 
            resources.ApplyResources(this.uxClientIdentifierTextBox, "uxClientIdentifierTextBox");
            this.uxClientIdentifierTextBox.MenuManager = this.uxRibbon;
            this.uxClientIdentifierTextBox.Name = "uxClientIdentifierTextBox";
            this.uxClientIdentifierTextBox.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
            this.uxClientIdentifierTextBox.Properties.MaskSettings.Set("MaskManagerSignature", "isOptimistic=False");
            this.uxClientIdentifierTextBox.Properties.MaskSettings.Set("mask", "\\d+");
            this.uxClientIdentifierTextBox.Properties.MaskSettings.Set("allowBlankInput", true);
            this.uxClientIdentifierTextBox.Properties.MaskSettings.Set("isAutoComplete", false);
            this.uxClientIdentifierTextBox.Properties.MaskSettings.Set("showPlaceholders", false);
            this.uxClientIdentifierTextBox.Properties.MaxLength = 10;
            this.uxValidationProvider.SetRequired(this.uxClientIdentifierTextBox, true);
            // 
            // uxKeyNumberLabel
            // 
            resources.ApplyResources(this.uxKeyNumberLabel, "uxKeyNumberLabel");
            this.uxKeyNumberLabel.Name = "uxKeyNumberLabel";
            // 
            // uxPinNumberLabel
            // 
            resources.ApplyResources(this.uxPinNumberLabel, "uxPinNumberLabel");
            this.uxPinNumberLabel.Name = "uxPinNumberLabel";
            // 
            // uxClientIdentifierLabel
            // 
            resources.ApplyResources(this.uxClientIdentifierLabel, "uxClientIdentifierLabel");
            this.uxClientIdentifierLabel.Name = "uxClientIdentifierLabel";
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancelButton.Image = "Anuluj32";
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxCancelButton.Name = "uxCancelButton";
            // 
            // uxAcceptButton
            // 
            resources.ApplyResources(this.uxAcceptButton, "uxAcceptButton");
            this.uxAcceptButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxAcceptButton.Image = "Wybor32";
            this.uxAcceptButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAcceptButton.ImageOptions.Image")));
            this.uxAcceptButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxAcceptButton.Name = "uxAcceptButton";
            this.uxAcceptButton.Click += new System.EventHandler(this.uxSaveButton_Click);
            // 
            // uxContactPartnerInfoLabel
            // 
            this.uxContactPartnerInfoLabel.AllowHtmlString = true;
            resources.ApplyResources(this.uxContactPartnerInfoLabel, "uxContactPartnerInfoLabel");
            this.uxContactPartnerInfoLabel.Name = "uxContactPartnerInfoLabel";
            // 
            // NowyKluczView
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.uxAcceptButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancelButton;
            this.Controls.Add(this.uxContactPartnerInfoLabel);
            this.Controls.Add(this.uxAcceptButton);
            this.Controls.Add(this.uxCancelButton);
            this.Controls.Add(this.uxKeyParametersPanel);
            this.Controls.Add(this.uxInputParametersInfoLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("NowyKluczView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.Name = "NowyKluczView";
            this.Controls.SetChildIndex(this.uxInputParametersInfoLabel, 0);
            this.Controls.SetChildIndex(this.uxKeyParametersPanel, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxAcceptButton, 0);
            this.Controls.SetChildIndex(this.uxContactPartnerInfoLabel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKeyParametersPanel)).EndInit();
            this.uxKeyParametersPanel.ResumeLayout(false);
            this.uxKeyParametersPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxKeyNumberTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPinNumberTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxClientIdentifierTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        /// <summary>
        /// Owns uxValidationProvider, which the designer creates with this container. Dispose frees
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private OpLabel uxInputParametersInfoLabel;
        private OpPanel uxKeyParametersPanel;
        private OpButton uxCancelButton;
        private OpButton uxAcceptButton;
        private OpLabel uxKeyNumberLabel;
        private OpLabel uxPinNumberLabel;
        private OpLabel uxClientIdentifierLabel;
        private OpTextBox uxKeyNumberTextBox;
        private OpTextBox uxPinNumberTextBox;
        private OpTextBox uxClientIdentifierTextBox;
        private OpValidationProvider uxValidationProvider;
        private OpLabel uxContactPartnerInfoLabel;
        #endregion
        #endregion

        #region INowyKluczView Members

        /// <summary>
        /// Explicit IView members that forward to the form's own Load event, Visible property and
        /// Close method.
        /// </summary>
        event EventHandler IView.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        bool IView.Visible
        {
            get { return Visible; }
        }

        void IView.Close()
        {
            Close();
        }

        #endregion
    }
}
