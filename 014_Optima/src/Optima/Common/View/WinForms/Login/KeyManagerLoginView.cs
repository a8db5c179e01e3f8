/*
 * Collects a key-server login and password and passes them to a presenter, or lets the user go on
 * without them by ticking a checkbox. On load, the server name is put into two description labels,
 * and the checkbox is hidden unless the constructor received ServerConnectionLost. Save runs both
 * text boxes' Validating handlers, which require text only while the checkbox is clear. It then
 * calls the presenter's Login and keeps the dialog open on either rejection status; otherwise it
 * closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using Optima.Common.View.Login;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.ViewResources;
using SmartAssembly.Attributes;
using KeyManagerLoginViewResources = Priteno.Common.View.WinForms.ViewResources.KeyManagerLoginViewResources;

namespace Optima.Common.View.WinForms.Login
{
    [SmartAssembly.Attributes.DoNotPruneAttribute]
    [SmartAssembly.Attributes.DoNotPruneTypeAttribute]
    [ViewAttribute(ViewId.KeyManagerLoginView)]
    public class KeyManagerLoginView : OpFormWithHeader, IKeyManagerLoginView
    {
        #region Formatka

        /// <summary>
        /// Only the three-argument constructor assigns this, so the click handlers that call it
        /// depend on that constructor.
        /// </summary>
        readonly KeyManagerLoginPresenter myPresenter;

        /// <summary>
        /// Key server name, inserted into the label texts and sent to Login.
        /// </summary>
        readonly string myKeyServer;

        /// <summary>
        /// Read once on load to decide whether the checkbox stays visible.
        /// </summary>
        readonly CDNBase.KeyManagerConnectionStatus myConnectionStatus;

        private IContainer components;
        private OpPanel uxMainPanel;
        private OpLabel uxDescriptionLabel1;
        private OpLabel uxPasswordLabel;
        private OpLabel uxLoginLabel;
        private OpTextBox uxPasswordTextBox;
        private OpTextBox uxLoginTextBox;
        private OpCheckBox uxUseCdnHaspCheckbox;
        private OpButton uxSaveButton;
        private OpButton uxHelpButton;
        private OpLabel uxSubDescriptionLabel;
        private DevExpress.XtraEditors.SeparatorControl separatorControl1;
        private OpLabel uxDescriptionLabel3;
        private OpLabel uxDescriptionLabel2;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // These run after base.OnLoad raises Load, so Load subscribers still see the
            // unformatted label texts.
            SetKeyServerInfoInView();
            HasUseCdnLoginsAccess();
        }

        private void uxUseCdnHaspCheckbox_CheckedChanged(object a, EventArgs b)
        {

            // Ticking locks both fields, and ForceValidate is called on each so their validation
            // reflects the new checkbox state.
            uxLoginTextBox.ReadOnly = uxUseCdnHaspCheckbox.Checked;
            uxPasswordTextBox.ReadOnly = uxUseCdnHaspCheckbox.Checked;
            uxLoginTextBox.ForceValidate();
            uxPasswordTextBox.ForceValidate();

        }

        private void SetKeyServerInfoInView()
        {
            // The resource text is a format string whose {0} becomes the server, e.g. "Server {0}"
            // with "SRV1" gives "Server SRV1"; the Text is overwritten, so a second call finds no
            // placeholder.
            uxDescriptionLabel1.Text = string.Format(uxDescriptionLabel1.Text, myKeyServer);
            uxDescriptionLabel2.Text = string.Format(uxDescriptionLabel2.Text, myKeyServer);
        }

        private void HasUseCdnLoginsAccess()
        {
            // For every status except ServerConnectionLost the checkbox is hidden and stays
            // unchecked, so credentials are always required.
            if(myConnectionStatus != CDNBase.KeyManagerConnectionStatus.ServerConnectionLost)
            {
                uxUseCdnHaspCheckbox.Visible = false;
            }
        }

        #endregion

        #region Implementacja IView

        /// <summary>
        /// Explicit interface members forward to the form's own Load, Visible and Close, letting
        /// the presenter drive the form through IView.
        /// </summary>
        event EventHandler IView.Load
        {
            add
            {
                Load += value;
            }
            remove
            {
                Load -= value;
            }
        }

        bool IView.Visible
        {
            get
            {
                return Visible;
            }
        }

        void IView.Close()
        {
            Close();
        }

        #endregion

        #region Zdarzenia formatki

        private void uxHelpButton_Click(object a, EventArgs b)
        {
            myPresenter.RunHelpUrl();
        }
        private void uxSaveButton_Click(object a, EventArgs b)
        {
            // If either Validating handler cancels, this returns false and Save stops before the
            // presenter is contacted.
            if (!ValidateChildren(ValidationConstraints.Selectable | ValidationConstraints.Enabled))
                return;

            // When checked, Login is skipped and the dialog closes with OK straight away.
            if(!uxUseCdnHaspCheckbox.Checked)
            {
                CDNBase.KeyManagerSaveCredentialStatus actionResult = myPresenter.Login(myKeyServer, uxLoginTextBox.Text, uxPasswordTextBox.Text);

                // Only these two statuses keep the dialog open, with a critical icon on the login
                // box; any other status falls through to OK.
                if (actionResult == CDNBase.KeyManagerSaveCredentialStatus.WrongLoginOrPassword)
                {
                    uxLoginTextBox.SetErrorMessage(KeyManagerLoginViewResources.WrongLoginOrPassword);
                    uxLoginTextBox.ErrorIcon = DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIconInternal(DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    return;
                }
                else if (actionResult == CDNBase.KeyManagerSaveCredentialStatus.UserHasNoAccess)
                {
                    uxLoginTextBox.SetErrorMessage(KeyManagerLoginViewResources.UserDoesntHaveAccess);
                    uxLoginTextBox.ErrorIcon = DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIconInternal(DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    return;
                }
            }

            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        private void uxLoginTextBox_Validating(object a, CancelEventArgs b)
        {
            // Whitespace-only text passes because only null or empty is rejected.
            if(!uxUseCdnHaspCheckbox.Checked && string.IsNullOrEmpty(uxLoginTextBox.Text))
            {
                uxLoginTextBox.SetErrorMessage(KeyManagerLoginViewResources.LoginCannotBeEmpty);
                b.Cancel = true;
            }
        }
        private void uxPasswordTextBox_Validating(object a, CancelEventArgs b)
        {
            if(!uxUseCdnHaspCheckbox.Checked && string.IsNullOrEmpty(uxPasswordTextBox.Text))
            {
                uxPasswordTextBox.SetErrorMessage(KeyManagerLoginViewResources.PasswordCannotBeEmpty);
                b.Cancel = true;
            }
        }
        private void uxDescriptionLabel3_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            myPresenter.RunSqlLoginAccessPrivilegesUrl();
        }
        #endregion

        public KeyManagerLoginView()
        {
            // No context is passed to the base here, and the presenter stays null.
            components = null;
            InitializeComponent();
        }

        public KeyManagerLoginView(ViewContext context, CDNBase.KeyManagerConnectionStatus connectionStatus, string keyServer) 
            : base (context)
        {
            components = null;
            InitializeComponent();
            // Created after InitializeComponent, so the presenter receives a view whose controls
            // already exist.
            myPresenter = new KeyManagerLoginPresenter(this);
            myConnectionStatus = connectionStatus;
            myKeyServer = keyServer;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only when it exists, before the base form
            // releases its own resources.
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and nests the controls and wires every handler; AcceptButton makes Enter run the
        /// same validated save as clicking the button.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(KeyManagerLoginView));
            uxMainPanel = new OpPanel();
            uxDescriptionLabel3 = new OpLabel();
            uxDescriptionLabel2 = new OpLabel();
            uxSubDescriptionLabel = new OpLabel();
            uxHelpButton = new OpButton();
            uxSaveButton = new OpButton();
            uxUseCdnHaspCheckbox = new OpCheckBox();
            uxDescriptionLabel1 = new OpLabel();
            uxPasswordLabel = new OpLabel();
            uxLoginLabel = new OpLabel();
            uxPasswordTextBox = new OpTextBox();
            uxLoginTextBox = new OpTextBox();
            separatorControl1 = new DevExpress.XtraEditors.SeparatorControl();
            ((ISupportInitialize)uxStatusMessageProvider).BeginInit();
            ((ISupportInitialize)uxHotKeyProvider).BeginInit();
            ((ISupportInitialize)uxRibbon).BeginInit();
            ((ISupportInitialize)uxMainPanel).BeginInit();
            uxMainPanel.SuspendLayout();
            ((ISupportInitialize)uxUseCdnHaspCheckbox).BeginInit();
            ((ISupportInitialize)uxUseCdnHaspCheckbox.Properties).BeginInit();
            ((ISupportInitialize)uxPasswordTextBox.Properties).BeginInit();
            ((ISupportInitialize)uxLoginTextBox.Properties).BeginInit();
            ((ISupportInitialize)separatorControl1).BeginInit();
            SuspendLayout();
            // 
            // uxRibbon
            // 
            uxRibbon.ExpandCollapseItem.Id = 0;
            uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            uxRibbon.SearchEditItem.EditWidth = (int)resources.GetObject("uxRibbon.SearchEditItem.EditWidth");
            uxRibbon.SearchEditItem.Id = -5000;
            uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
            resources.ApplyResources(uxRibbon, "uxRibbon");
            // 
            // uxMainPanel
            // 
            resources.ApplyResources(uxMainPanel, "uxMainPanel");
            uxMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            uxMainPanel.Controls.Add(uxDescriptionLabel3);
            uxMainPanel.Controls.Add(uxDescriptionLabel2);
            uxMainPanel.Controls.Add(uxSubDescriptionLabel);
            uxMainPanel.Controls.Add(uxHelpButton);
            uxMainPanel.Controls.Add(uxSaveButton);
            uxMainPanel.Controls.Add(uxUseCdnHaspCheckbox);
            uxMainPanel.Controls.Add(uxDescriptionLabel1);
            uxMainPanel.Controls.Add(uxPasswordLabel);
            uxMainPanel.Controls.Add(uxLoginLabel);
            uxMainPanel.Controls.Add(uxPasswordTextBox);
            uxMainPanel.Controls.Add(uxLoginTextBox);
            uxMainPanel.Name = "uxMainPanel";
            // 
            // uxDescriptionLabel3
            // 
            uxDescriptionLabel3.AllowHtmlString = true;
            resources.ApplyResources(uxDescriptionLabel3, "uxDescriptionLabel3");
            uxDescriptionLabel3.Name = "uxDescriptionLabel3";
            uxDescriptionLabel3.HyperlinkClick += new HyperlinkClickEventHandler(uxDescriptionLabel3_HyperlinkClick);
            // 
            // uxDescriptionLabel2
            // 
            uxDescriptionLabel2.AllowHtmlString = true;
            resources.ApplyResources(uxDescriptionLabel2, "uxDescriptionLabel2");
            uxDescriptionLabel2.Name = "uxDescriptionLabel2";
            // 
            // uxSubDescriptionLabel
            // 
            resources.ApplyResources(uxSubDescriptionLabel, "uxSubDescriptionLabel");
            uxSubDescriptionLabel.Name = "uxSubDescriptionLabel";
            // 
            // uxHelpButton
            // 
            resources.ApplyResources(uxHelpButton, "uxHelpButton");
            uxHelpButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            uxHelpButton.Name = "uxHelpButton";
            uxHelpButton.Click += new EventHandler(uxHelpButton_Click);
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(uxSaveButton, "uxSaveButton");
            uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            uxSaveButton.Name = "uxSaveButton";
            uxSaveButton.Click += new EventHandler(uxSaveButton_Click);
            // 
            // uxUseCdnHaspCheckbox
            // 
            resources.ApplyResources(uxUseCdnHaspCheckbox, "uxUseCdnHaspCheckbox");
            uxUseCdnHaspCheckbox.MenuManager = uxRibbon;
            uxUseCdnHaspCheckbox.Name = "uxUseCdnHaspCheckbox";
            uxUseCdnHaspCheckbox.Properties.Caption = resources.GetString("uxUseCdnHaspCheckbox.Properties.Caption");
            uxUseCdnHaspCheckbox.CheckedChanged += new EventHandler(uxUseCdnHaspCheckbox_CheckedChanged);
            // 
            // uxDescriptionLabel1
            // 
            uxDescriptionLabel1.AllowHtmlString = true;
            resources.ApplyResources(uxDescriptionLabel1, "uxDescriptionLabel1");
            uxDescriptionLabel1.Name = "uxDescriptionLabel1";
            // 
            // uxPasswordLabel
            // 
            resources.ApplyResources(uxPasswordLabel, "uxPasswordLabel");
            uxPasswordLabel.Name = "uxPasswordLabel";
            // 
            // uxLoginLabel
            // 
            resources.ApplyResources(uxLoginLabel, "uxLoginLabel");
            uxLoginLabel.Name = "uxLoginLabel";
            // 
            // uxPasswordTextBox
            // 
            resources.ApplyResources(uxPasswordTextBox, "uxPasswordTextBox");
            uxPasswordTextBox.MenuManager = uxRibbon;
            uxPasswordTextBox.Name = "uxPasswordTextBox";
            uxPasswordTextBox.Properties.UseSystemPasswordChar = true;
            uxPasswordTextBox.Validating += new CancelEventHandler(uxPasswordTextBox_Validating);
            // 
            // uxLoginTextBox
            // 
            resources.ApplyResources(uxLoginTextBox, "uxLoginTextBox");
            uxLoginTextBox.MenuManager = uxRibbon;
            uxLoginTextBox.Name = "uxLoginTextBox";
            uxLoginTextBox.Validating += new CancelEventHandler(uxLoginTextBox_Validating);
            // 
            // separatorControl1
            // 
            resources.ApplyResources(separatorControl1, "separatorControl1");
            separatorControl1.Name = "separatorControl1";
            // 
            // KeyManagerLoginView
            // 
            AcceptButton = uxSaveButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(separatorControl1);
            Controls.Add(uxMainPanel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            IconOptions.Image = Properties.Resources.Login32;
            MaximizeBox = false;
            Name = "KeyManagerLoginView";
            Controls.SetChildIndex(uxRibbon, 0);
            Controls.SetChildIndex(uxMainPanel, 0);
            Controls.SetChildIndex(separatorControl1, 0);
            ((ISupportInitialize)uxStatusMessageProvider).EndInit();
            ((ISupportInitialize)uxHotKeyProvider).EndInit();
            ((ISupportInitialize)uxRibbon).EndInit();
            ((ISupportInitialize)uxMainPanel).EndInit();
            uxMainPanel.ResumeLayout(false);
            uxMainPanel.PerformLayout();
            ((ISupportInitialize)uxUseCdnHaspCheckbox.Properties).EndInit();
            ((ISupportInitialize)uxUseCdnHaspCheckbox).EndInit();
            ((ISupportInitialize)uxPasswordTextBox.Properties).EndInit();
            ((ISupportInitialize)uxLoginTextBox.Properties).EndInit();
            ((ISupportInitialize)separatorControl1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
