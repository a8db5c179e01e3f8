namespace Optima.Common.View.WinForms
{
    partial class ApfinoInvoicesCreateAccountWizardView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoInvoicesCreateAccountWizardView));
            this.uxWizard = new Optima.Common.View.WinForms.Controls.OpWizard();
            this.uxWizardPageRegistrationData1 = new DevExpress.XtraWizard.WizardPage();
            this.uxConsentsLinePanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxCompanyDataLinePanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxDataHeaderLinePanel = new Optima.Common.View.WinForms.Controls.OpPanel();
            this.uxCompanyRegistrationTypeDropDown = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxCompanyTaxIdLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent4_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent4Req = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent3 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxConsentsHeaderLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyNameLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyRegistrationTypeRequiredLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUserEMailRequiredLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUserSurnameRequiredLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUserPhoneTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxUserEMailTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxConsent3Req = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent4 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxConsent2Req = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent2 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxConsent1Req = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxConsent1 = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.uxUserDataHeaderLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxUserSurnameTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxUserNameTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxUserNameRequiredLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyAddressLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyRegistrationTypeDropDownLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxCompanyDataHeaderLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageTimeout = new DevExpress.XtraWizard.WizardPage();
            this.uxTimeoutApfinoDoesNotRespondLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxTimeoutImage = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxTimeoutNoConnectionLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageSuccess = new DevExpress.XtraWizard.WizardPage();
            this.uxSuccessEMailLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSuccessImage = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxSuccessLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageError = new DevExpress.XtraWizard.WizardPage();
            this.uxErrorContactLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxErrorImage = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxErrorLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageRegistrationCode = new DevExpress.XtraWizard.WizardPage();
            this.uxEMailCodeInvaildCodeLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRegistrationCodeBottomLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRegistrationCodeSendNewMailLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxRegistrationCodeTextBox = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxEMailCodeTitleLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageStart = new DevExpress.XtraWizard.WizardPage();
            this.opLabel32 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel29 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel23 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel22 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxGoToConfigLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel13 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel14 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel24 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel25 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxGoToDalnerixLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel28 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoAuth_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.opLabel5 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage4 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel7 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).BeginInit();
            this.uxWizard.SuspendLayout();
            this.uxWizardPageRegistrationData1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsentsLinePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyDataLinePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataHeaderLinePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyRegistrationTypeDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserPhoneTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserEMailTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserSurnameTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserNameTextBox.Properties)).BeginInit();
            this.uxWizardPageTimeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeoutImage)).BeginInit();
            this.uxWizardPageSuccess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSuccessImage)).BeginInit();
            this.uxWizardPageError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorImage)).BeginInit();
            this.uxWizardPageRegistrationCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRegistrationCodeTextBox.Properties)).BeginInit();
            this.uxWizardPageStart.SuspendLayout();
            this.uxWizardPageNoAuth_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCompanyRegistrationTypeDropDown, resources.GetString("uxCompanyRegistrationTypeDropDown.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(26, 24, 26, 24);
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            this.uxRibbon.OptionsMenuMinWidth = 283;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            // 
            // uxWizard
            // 
            this.uxWizard.AllowHtmlText = true;
            this.uxWizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("uxWizard.Appearance.PageTitle.Font")));
            this.uxWizard.Appearance.PageTitle.Options.UseFont = true;
            resources.ApplyResources(this.uxWizard, "uxWizard");
            this.uxWizard.Controls.Add(this.uxWizardPageRegistrationData1);
            this.uxWizard.Controls.Add(this.uxWizardPageTimeout);
            this.uxWizard.Controls.Add(this.uxWizardPageSuccess);
            this.uxWizard.Controls.Add(this.uxWizardPageError);
            this.uxWizard.Controls.Add(this.uxWizardPageRegistrationCode);
            this.uxWizard.Controls.Add(this.uxWizardPageStart);
            this.uxWizard.Controls.Add(this.uxWizardPageNoAuth_BROnClientDB);
            this.uxWizard.HelpVisible = true;
            this.uxWizard.Name = "uxWizard";
            this.uxWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.uxWizardPageStart,
            this.uxWizardPageRegistrationData1,
            this.uxWizardPageNoAuth_BROnClientDB,
            this.uxWizardPageTimeout,
            this.uxWizardPageRegistrationCode,
            this.uxWizardPageError,
            this.uxWizardPageSuccess});
            this.uxWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.uxWizard_SelectedPageChanged);
            this.uxWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.uxWizard_SelectedPageChanging);
            this.uxWizard.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.uxWizard_HelpClick);
            this.uxWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.uxWizard_CustomizeCommandButtons);
            // 
            // uxWizardPageRegistrationData1
            // 
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsentsLinePanel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyDataLinePanel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxDataHeaderLinePanel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyRegistrationTypeDropDown);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyTaxIdLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent4_Label);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent4Req);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent3);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsentsHeaderLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyNameLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyRegistrationTypeRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserEMailRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserSurnameRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserPhoneTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserEMailTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent3Req);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent4);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent2Req);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent2);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent1Req);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxConsent1);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserDataHeaderLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserSurnameTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserNameTextBox);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxUserNameRequiredLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyAddressLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyRegistrationTypeDropDownLabel);
            this.uxWizardPageRegistrationData1.Controls.Add(this.uxCompanyDataHeaderLabel);
            resources.ApplyResources(this.uxWizardPageRegistrationData1, "uxWizardPageRegistrationData1");
            this.uxWizardPageRegistrationData1.Name = "uxWizardPageRegistrationData1";
            // 
            // uxConsentsLinePanel
            // 
            resources.ApplyResources(this.uxConsentsLinePanel, "uxConsentsLinePanel");
            this.uxConsentsLinePanel.Name = "uxConsentsLinePanel";
            // 
            // uxCompanyDataLinePanel
            // 
            resources.ApplyResources(this.uxCompanyDataLinePanel, "uxCompanyDataLinePanel");
            this.uxCompanyDataLinePanel.Name = "uxCompanyDataLinePanel";
            // 
            // uxDataHeaderLinePanel
            // 
            resources.ApplyResources(this.uxDataHeaderLinePanel, "uxDataHeaderLinePanel");
            this.uxDataHeaderLinePanel.Name = "uxDataHeaderLinePanel";
            // 
            // uxCompanyRegistrationTypeDropDown
            // 
            resources.ApplyResources(this.uxCompanyRegistrationTypeDropDown, "uxCompanyRegistrationTypeDropDown");
            this.uxCompanyRegistrationTypeDropDown.MenuManager = this.uxRibbon;
            this.uxCompanyRegistrationTypeDropDown.Name = "uxCompanyRegistrationTypeDropDown";
            this.uxCompanyRegistrationTypeDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxCompanyRegistrationTypeDropDown.Properties.Buttons"))))});
            // 
            // uxCompanyTaxIdLabel
            // 
            resources.ApplyResources(this.uxCompanyTaxIdLabel, "uxCompanyTaxIdLabel");
            this.uxCompanyTaxIdLabel.Name = "uxCompanyTaxIdLabel";
            // 
            // uxConsent4_Label
            // 
            this.uxConsent4_Label.AllowHtmlString = true;
            this.uxConsent4_Label.Appearance.Options.UseTextOptions = true;
            this.uxConsent4_Label.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxConsent4_Label, "uxConsent4_Label");
            this.uxConsent4_Label.Name = "uxConsent4_Label";
            this.uxConsent4_Label.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.opLabel8_HyperlinkClick);
            // 
            // uxConsent4Req
            // 
            this.uxConsent4Req.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsent4Req.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsent4Req, "uxConsent4Req");
            this.uxConsent4Req.Name = "uxConsent4Req";
            // 
            // uxConsent3
            // 
            resources.ApplyResources(this.uxConsent3, "uxConsent3");
            this.uxConsent3.MenuManager = this.uxRibbon;
            this.uxConsent3.Name = "uxConsent3";
            this.uxConsent3.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxConsent3.Properties.Appearance.Options.UseTextOptions = true;
            this.uxConsent3.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.uxConsent3.Properties.Caption = resources.GetString("uxConsent3.Properties.Caption");
            // 
            // uxConsentsHeaderLabel
            // 
            this.uxConsentsHeaderLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxConsentsHeaderLabel.Appearance.Font")));
            this.uxConsentsHeaderLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxConsentsHeaderLabel, "uxConsentsHeaderLabel");
            this.uxConsentsHeaderLabel.Name = "uxConsentsHeaderLabel";
            // 
            // uxCompanyNameLabel
            // 
            this.uxCompanyNameLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxCompanyNameLabel.Appearance.Font")));
            this.uxCompanyNameLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxCompanyNameLabel, "uxCompanyNameLabel");
            this.uxCompanyNameLabel.Name = "uxCompanyNameLabel";
            // 
            // uxCompanyRegistrationTypeRequiredLabel
            // 
            this.uxCompanyRegistrationTypeRequiredLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxCompanyRegistrationTypeRequiredLabel.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxCompanyRegistrationTypeRequiredLabel, "uxCompanyRegistrationTypeRequiredLabel");
            this.uxCompanyRegistrationTypeRequiredLabel.Name = "uxCompanyRegistrationTypeRequiredLabel";
            // 
            // uxUserEMailRequiredLabel
            // 
            resources.ApplyResources(this.uxUserEMailRequiredLabel, "uxUserEMailRequiredLabel");
            this.uxUserEMailRequiredLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxUserEMailRequiredLabel.Appearance.Options.UseForeColor = true;
            this.uxUserEMailRequiredLabel.Name = "uxUserEMailRequiredLabel";
            // 
            // uxUserSurnameRequiredLabel
            // 
            resources.ApplyResources(this.uxUserSurnameRequiredLabel, "uxUserSurnameRequiredLabel");
            this.uxUserSurnameRequiredLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxUserSurnameRequiredLabel.Appearance.Options.UseForeColor = true;
            this.uxUserSurnameRequiredLabel.Name = "uxUserSurnameRequiredLabel";
            // 
            // uxUserPhoneTextBox
            // 
            resources.ApplyResources(this.uxUserPhoneTextBox, "uxUserPhoneTextBox");
            this.uxUserPhoneTextBox.MenuManager = this.uxRibbon;
            this.uxUserPhoneTextBox.Name = "uxUserPhoneTextBox";
            this.uxUserPhoneTextBox.Properties.NullValuePrompt = resources.GetString("uxUserPhoneTextBox.Properties.NullValuePrompt");
            // 
            // uxUserEMailTextBox
            // 
            resources.ApplyResources(this.uxUserEMailTextBox, "uxUserEMailTextBox");
            this.uxUserEMailTextBox.MenuManager = this.uxRibbon;
            this.uxUserEMailTextBox.Name = "uxUserEMailTextBox";
            this.uxUserEMailTextBox.Properties.NullValuePrompt = resources.GetString("uxUserEMailTextBox.Properties.NullValuePrompt");
            // 
            // uxConsent3Req
            // 
            this.uxConsent3Req.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsent3Req.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsent3Req, "uxConsent3Req");
            this.uxConsent3Req.Name = "uxConsent3Req";
            // 
            // uxConsent4
            // 
            resources.ApplyResources(this.uxConsent4, "uxConsent4");
            this.uxConsent4.MenuManager = this.uxRibbon;
            this.uxConsent4.Name = "uxConsent4";
            this.uxConsent4.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxConsent4.Properties.AutoWidth = true;
            this.uxConsent4.Properties.Caption = resources.GetString("uxConsent4.Properties.Caption");
            // 
            // uxConsent2Req
            // 
            this.uxConsent2Req.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsent2Req.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsent2Req, "uxConsent2Req");
            this.uxConsent2Req.Name = "uxConsent2Req";
            // 
            // uxConsent2
            // 
            resources.ApplyResources(this.uxConsent2, "uxConsent2");
            this.uxConsent2.MenuManager = this.uxRibbon;
            this.uxConsent2.Name = "uxConsent2";
            this.uxConsent2.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxConsent2.Properties.AutoWidth = true;
            this.uxConsent2.Properties.Caption = resources.GetString("uxConsent2.Properties.Caption");
            // 
            // uxConsent1Req
            // 
            this.uxConsent1Req.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxConsent1Req.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.uxConsent1Req, "uxConsent1Req");
            this.uxConsent1Req.Name = "uxConsent1Req";
            // 
            // uxConsent1
            // 
            resources.ApplyResources(this.uxConsent1, "uxConsent1");
            this.uxConsent1.MenuManager = this.uxRibbon;
            this.uxConsent1.Name = "uxConsent1";
            this.uxConsent1.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.uxConsent1.Properties.Appearance.Options.UseTextOptions = true;
            this.uxConsent1.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.uxConsent1.Properties.Caption = resources.GetString("uxConsent1.Properties.Caption");
            // 
            // uxUserDataHeaderLabel
            // 
            resources.ApplyResources(this.uxUserDataHeaderLabel, "uxUserDataHeaderLabel");
            this.uxUserDataHeaderLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxUserDataHeaderLabel.Appearance.Font")));
            this.uxUserDataHeaderLabel.Appearance.Options.UseFont = true;
            this.uxUserDataHeaderLabel.Name = "uxUserDataHeaderLabel";
            // 
            // uxUserSurnameTextBox
            // 
            resources.ApplyResources(this.uxUserSurnameTextBox, "uxUserSurnameTextBox");
            this.uxUserSurnameTextBox.MenuManager = this.uxRibbon;
            this.uxUserSurnameTextBox.Name = "uxUserSurnameTextBox";
            this.uxUserSurnameTextBox.Properties.NullValuePrompt = resources.GetString("uxUserSurnameTextBox.Properties.NullValuePrompt");
            // 
            // uxUserNameTextBox
            // 
            resources.ApplyResources(this.uxUserNameTextBox, "uxUserNameTextBox");
            this.uxUserNameTextBox.MenuManager = this.uxRibbon;
            this.uxUserNameTextBox.Name = "uxUserNameTextBox";
            this.uxUserNameTextBox.Properties.NullValuePrompt = resources.GetString("uxUserNameTextBox.Properties.NullValuePrompt");
            // 
            // uxUserNameRequiredLabel
            // 
            resources.ApplyResources(this.uxUserNameRequiredLabel, "uxUserNameRequiredLabel");
            this.uxUserNameRequiredLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxUserNameRequiredLabel.Appearance.Options.UseForeColor = true;
            this.uxUserNameRequiredLabel.Name = "uxUserNameRequiredLabel";
            // 
            // uxCompanyAddressLabel
            // 
            resources.ApplyResources(this.uxCompanyAddressLabel, "uxCompanyAddressLabel");
            this.uxCompanyAddressLabel.Name = "uxCompanyAddressLabel";
            // 
            // uxCompanyRegistrationTypeDropDownLabel
            // 
            resources.ApplyResources(this.uxCompanyRegistrationTypeDropDownLabel, "uxCompanyRegistrationTypeDropDownLabel");
            this.uxCompanyRegistrationTypeDropDownLabel.Name = "uxCompanyRegistrationTypeDropDownLabel";
            // 
            // uxCompanyDataHeaderLabel
            // 
            this.uxCompanyDataHeaderLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxCompanyDataHeaderLabel.Appearance.Font")));
            this.uxCompanyDataHeaderLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.uxCompanyDataHeaderLabel, "uxCompanyDataHeaderLabel");
            this.uxCompanyDataHeaderLabel.Name = "uxCompanyDataHeaderLabel";
            // 
            // uxWizardPageTimeout
            // 
            this.uxWizardPageTimeout.Controls.Add(this.uxTimeoutApfinoDoesNotRespondLabel);
            this.uxWizardPageTimeout.Controls.Add(this.uxTimeoutImage);
            this.uxWizardPageTimeout.Controls.Add(this.uxTimeoutNoConnectionLabel);
            resources.ApplyResources(this.uxWizardPageTimeout, "uxWizardPageTimeout");
            this.uxWizardPageTimeout.Name = "uxWizardPageTimeout";
            // 
            // uxTimeoutApfinoDoesNotRespondLabel
            // 
            this.uxTimeoutApfinoDoesNotRespondLabel.Appearance.Options.UseTextOptions = true;
            this.uxTimeoutApfinoDoesNotRespondLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxTimeoutApfinoDoesNotRespondLabel, "uxTimeoutApfinoDoesNotRespondLabel");
            this.uxTimeoutApfinoDoesNotRespondLabel.Name = "uxTimeoutApfinoDoesNotRespondLabel";
            // 
            // uxTimeoutImage
            // 
            resources.ApplyResources(this.uxTimeoutImage, "uxTimeoutImage");
            this.uxTimeoutImage.Name = "uxTimeoutImage";
            this.uxTimeoutImage.TabStop = false;
            // 
            // uxTimeoutNoConnectionLabel
            // 
            this.uxTimeoutNoConnectionLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxTimeoutNoConnectionLabel.Appearance.Font")));
            this.uxTimeoutNoConnectionLabel.Appearance.Options.UseFont = true;
            this.uxTimeoutNoConnectionLabel.Appearance.Options.UseTextOptions = true;
            this.uxTimeoutNoConnectionLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxTimeoutNoConnectionLabel, "uxTimeoutNoConnectionLabel");
            this.uxTimeoutNoConnectionLabel.Name = "uxTimeoutNoConnectionLabel";
            // 
            // uxWizardPageSuccess
            // 
            this.uxWizardPageSuccess.Controls.Add(this.uxSuccessEMailLabel);
            this.uxWizardPageSuccess.Controls.Add(this.uxSuccessImage);
            this.uxWizardPageSuccess.Controls.Add(this.uxSuccessLabel);
            resources.ApplyResources(this.uxWizardPageSuccess, "uxWizardPageSuccess");
            this.uxWizardPageSuccess.Name = "uxWizardPageSuccess";
            // 
            // uxSuccessEMailLabel
            // 
            this.uxSuccessEMailLabel.AllowHtmlString = true;
            this.uxSuccessEMailLabel.Appearance.Options.UseTextOptions = true;
            this.uxSuccessEMailLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxSuccessEMailLabel, "uxSuccessEMailLabel");
            this.uxSuccessEMailLabel.Name = "uxSuccessEMailLabel";
            // 
            // uxSuccessImage
            // 
            resources.ApplyResources(this.uxSuccessImage, "uxSuccessImage");
            this.uxSuccessImage.Name = "uxSuccessImage";
            this.uxSuccessImage.TabStop = false;
            // 
            // uxSuccessLabel
            // 
            this.uxSuccessLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxSuccessLabel.Appearance.Font")));
            this.uxSuccessLabel.Appearance.Options.UseFont = true;
            this.uxSuccessLabel.Appearance.Options.UseTextOptions = true;
            this.uxSuccessLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxSuccessLabel, "uxSuccessLabel");
            this.uxSuccessLabel.Name = "uxSuccessLabel";
            // 
            // uxWizardPageError
            // 
            this.uxWizardPageError.Controls.Add(this.uxErrorContactLabel);
            this.uxWizardPageError.Controls.Add(this.uxErrorImage);
            this.uxWizardPageError.Controls.Add(this.uxErrorLabel);
            resources.ApplyResources(this.uxWizardPageError, "uxWizardPageError");
            this.uxWizardPageError.Name = "uxWizardPageError";
            // 
            // uxErrorContactLabel
            // 
            this.uxErrorContactLabel.AllowHtmlString = true;
            this.uxErrorContactLabel.Appearance.Options.UseTextOptions = true;
            this.uxErrorContactLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxErrorContactLabel, "uxErrorContactLabel");
            this.uxErrorContactLabel.Name = "uxErrorContactLabel";
            this.uxErrorContactLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.opLabel2_HyperlinkClick);
            // 
            // uxErrorImage
            // 
            resources.ApplyResources(this.uxErrorImage, "uxErrorImage");
            this.uxErrorImage.Name = "uxErrorImage";
            this.uxErrorImage.TabStop = false;
            // 
            // uxErrorLabel
            // 
            this.uxErrorLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxErrorLabel.Appearance.Font")));
            this.uxErrorLabel.Appearance.Options.UseFont = true;
            this.uxErrorLabel.Appearance.Options.UseTextOptions = true;
            this.uxErrorLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxErrorLabel, "uxErrorLabel");
            this.uxErrorLabel.Name = "uxErrorLabel";
            // 
            // uxWizardPageRegistrationCode
            // 
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxEMailCodeInvaildCodeLabel);
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxRegistrationCodeBottomLabel1);
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxRegistrationCodeSendNewMailLabel);
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxRegistrationCodeTextBox);
            this.uxWizardPageRegistrationCode.Controls.Add(this.uxEMailCodeTitleLabel);
            resources.ApplyResources(this.uxWizardPageRegistrationCode, "uxWizardPageRegistrationCode");
            this.uxWizardPageRegistrationCode.Name = "uxWizardPageRegistrationCode";
            // 
            // uxEMailCodeInvaildCodeLabel
            // 
            this.uxEMailCodeInvaildCodeLabel.AllowHtmlString = true;
            this.uxEMailCodeInvaildCodeLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.uxEMailCodeInvaildCodeLabel.Appearance.Options.UseForeColor = true;
            this.uxEMailCodeInvaildCodeLabel.Appearance.Options.UseTextOptions = true;
            this.uxEMailCodeInvaildCodeLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxEMailCodeInvaildCodeLabel, "uxEMailCodeInvaildCodeLabel");
            this.uxEMailCodeInvaildCodeLabel.Name = "uxEMailCodeInvaildCodeLabel";
            // 
            // uxRegistrationCodeBottomLabel1
            // 
            this.uxRegistrationCodeBottomLabel1.AllowHtmlString = true;
            this.uxRegistrationCodeBottomLabel1.Appearance.Options.UseTextOptions = true;
            this.uxRegistrationCodeBottomLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRegistrationCodeBottomLabel1, "uxRegistrationCodeBottomLabel1");
            this.uxRegistrationCodeBottomLabel1.Name = "uxRegistrationCodeBottomLabel1";
            // 
            // uxRegistrationCodeSendNewMailLabel
            // 
            this.uxRegistrationCodeSendNewMailLabel.AllowHtmlString = true;
            this.uxRegistrationCodeSendNewMailLabel.Appearance.Options.UseTextOptions = true;
            this.uxRegistrationCodeSendNewMailLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxRegistrationCodeSendNewMailLabel, "uxRegistrationCodeSendNewMailLabel");
            this.uxRegistrationCodeSendNewMailLabel.Name = "uxRegistrationCodeSendNewMailLabel";
            this.uxRegistrationCodeSendNewMailLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxRegistrationCodeSendNewMailLabel_HyperlinkClick);
            // 
            // uxRegistrationCodeTextBox
            // 
            resources.ApplyResources(this.uxRegistrationCodeTextBox, "uxRegistrationCodeTextBox");
            this.uxRegistrationCodeTextBox.MenuManager = this.uxRibbon;
            this.uxRegistrationCodeTextBox.Name = "uxRegistrationCodeTextBox";
            this.uxValidationProvider.SetRequired(this.uxRegistrationCodeTextBox, true);
            // 
            // uxEMailCodeTitleLabel
            // 
            this.uxEMailCodeTitleLabel.AllowHtmlString = true;
            this.uxEMailCodeTitleLabel.Appearance.Options.UseTextOptions = true;
            this.uxEMailCodeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxEMailCodeTitleLabel, "uxEMailCodeTitleLabel");
            this.uxEMailCodeTitleLabel.Name = "uxEMailCodeTitleLabel";
            // 
            // uxWizardPageStart
            // 
            this.uxWizardPageStart.Controls.Add(this.opLabel32);
            this.uxWizardPageStart.Controls.Add(this.opLabel29);
            this.uxWizardPageStart.Controls.Add(this.opLabel23);
            this.uxWizardPageStart.Controls.Add(this.opLabel22);
            this.uxWizardPageStart.Controls.Add(this.uxGoToConfigLabel);
            this.uxWizardPageStart.Controls.Add(this.opLabel13);
            this.uxWizardPageStart.Controls.Add(this.opLabel14);
            this.uxWizardPageStart.Controls.Add(this.opLabel24);
            this.uxWizardPageStart.Controls.Add(this.opLabel25);
            this.uxWizardPageStart.Controls.Add(this.uxGoToDalnerixLabel);
            this.uxWizardPageStart.Controls.Add(this.opLabel28);
            resources.ApplyResources(this.uxWizardPageStart, "uxWizardPageStart");
            this.uxWizardPageStart.Name = "uxWizardPageStart";
            // 
            // opLabel32
            // 
            this.opLabel32.Appearance.Options.UseTextOptions = true;
            this.opLabel32.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel32, "opLabel32");
            this.opLabel32.Name = "opLabel32";
            // 
            // opLabel29
            // 
            this.opLabel29.Appearance.Options.UseTextOptions = true;
            this.opLabel29.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel29, "opLabel29");
            this.opLabel29.Name = "opLabel29";
            // 
            // opLabel23
            // 
            this.opLabel23.Appearance.Options.UseTextOptions = true;
            this.opLabel23.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel23, "opLabel23");
            this.opLabel23.Name = "opLabel23";
            // 
            // opLabel22
            // 
            this.opLabel22.Appearance.Options.UseTextOptions = true;
            this.opLabel22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel22, "opLabel22");
            this.opLabel22.Name = "opLabel22";
            // 
            // uxGoToConfigLabel
            // 
            this.uxGoToConfigLabel.AllowHtmlString = true;
            this.uxGoToConfigLabel.Appearance.Options.UseTextOptions = true;
            this.uxGoToConfigLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToConfigLabel, "uxGoToConfigLabel");
            this.uxGoToConfigLabel.Name = "uxGoToConfigLabel";
            this.uxGoToConfigLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToConfigLabel_HyperlinkClick);
            // 
            // opLabel13
            // 
            this.opLabel13.Appearance.Options.UseTextOptions = true;
            this.opLabel13.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel13, "opLabel13");
            this.opLabel13.Name = "opLabel13";
            // 
            // opLabel14
            // 
            this.opLabel14.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel14.Appearance.Font")));
            this.opLabel14.Appearance.Options.UseFont = true;
            this.opLabel14.Appearance.Options.UseTextOptions = true;
            this.opLabel14.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel14, "opLabel14");
            this.opLabel14.Name = "opLabel14";
            // 
            // opLabel24
            // 
            this.opLabel24.Appearance.Options.UseTextOptions = true;
            this.opLabel24.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel24, "opLabel24");
            this.opLabel24.Name = "opLabel24";
            // 
            // opLabel25
            // 
            this.opLabel25.AllowHtmlString = true;
            this.opLabel25.Appearance.Options.UseTextOptions = true;
            this.opLabel25.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel25, "opLabel25");
            this.opLabel25.Name = "opLabel25";
            // 
            // uxGoToDalnerixLabel
            // 
            this.uxGoToDalnerixLabel.AllowHtmlString = true;
            this.uxGoToDalnerixLabel.Appearance.Options.UseTextOptions = true;
            this.uxGoToDalnerixLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxGoToDalnerixLabel, "uxGoToDalnerixLabel");
            this.uxGoToDalnerixLabel.Name = "uxGoToDalnerixLabel";
            this.uxGoToDalnerixLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxGoToApfino_HyperlinkClick);
            // 
            // opLabel28
            // 
            this.opLabel28.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel28.Appearance.Font")));
            this.opLabel28.Appearance.Options.UseFont = true;
            this.opLabel28.Appearance.Options.UseTextOptions = true;
            this.opLabel28.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel28, "opLabel28");
            this.opLabel28.Name = "opLabel28";
            // 
            // uxWizardPageNoAuth_BROnClientDB
            // 
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel5);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opImage4);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel2);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel7);
            resources.ApplyResources(this.uxWizardPageNoAuth_BROnClientDB, "uxWizardPageNoAuth_BROnClientDB");
            this.uxWizardPageNoAuth_BROnClientDB.Name = "uxWizardPageNoAuth_BROnClientDB";
            // 
            // opLabel5
            // 
            this.opLabel5.AllowHtmlString = true;
            this.opLabel5.Appearance.Options.UseTextOptions = true;
            this.opLabel5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // opImage4
            // 
            resources.ApplyResources(this.opImage4, "opImage4");
            this.opImage4.Name = "opImage4";
            this.opImage4.TabStop = false;
            // 
            // opLabel2
            // 
            this.opLabel2.AllowHtmlString = true;
            this.opLabel2.Appearance.Options.UseTextOptions = true;
            this.opLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            this.opLabel2.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.opLabel31_HyperlinkClick);
            // 
            // opLabel7
            // 
            this.opLabel7.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel7.Appearance.Font")));
            this.opLabel7.Appearance.Options.UseFont = true;
            this.opLabel7.Appearance.Options.UseTextOptions = true;
            this.opLabel7.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // ApfinoInvoicesCreateAccountWizardView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoInvoicesCreateAccountWizardView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoInvoicesCreateAccountWizardView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ApfinoInvoicesCreateAccountWizardView_FormClosing);
            this.Controls.SetChildIndex(this.uxWizard, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).EndInit();
            this.uxWizard.ResumeLayout(false);
            this.uxWizardPageRegistrationData1.ResumeLayout(false);
            this.uxWizardPageRegistrationData1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsentsLinePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyDataLinePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataHeaderLinePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxCompanyRegistrationTypeDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserPhoneTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserEMailTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxConsent1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserSurnameTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxUserNameTextBox.Properties)).EndInit();
            this.uxWizardPageTimeout.ResumeLayout(false);
            this.uxWizardPageTimeout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTimeoutImage)).EndInit();
            this.uxWizardPageSuccess.ResumeLayout(false);
            this.uxWizardPageSuccess.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSuccessImage)).EndInit();
            this.uxWizardPageError.ResumeLayout(false);
            this.uxWizardPageError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxErrorImage)).EndInit();
            this.uxWizardPageRegistrationCode.ResumeLayout(false);
            this.uxWizardPageRegistrationCode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxRegistrationCodeTextBox.Properties)).EndInit();
            this.uxWizardPageStart.ResumeLayout(false);
            this.uxWizardPageStart.PerformLayout();
            this.uxWizardPageNoAuth_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoAuth_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Optima.Common.View.WinForms.Controls.OpWizard uxWizard;
        private DevExpress.XtraWizard.WizardPage uxWizardPageRegistrationData1;
        private DevExpress.XtraWizard.WizardPage uxWizardPageTimeout;
        private DevExpress.XtraWizard.WizardPage uxWizardPageSuccess;
        private Optima.Common.View.WinForms.Components.OpValidationProvider uxValidationProvider;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent3Req;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxConsent4;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent2Req;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxConsent2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent1Req;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxConsent1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUserDataHeaderLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxUserSurnameTextBox;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxUserNameTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUserNameRequiredLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyAddressLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyRegistrationTypeDropDownLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyDataHeaderLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxTimeoutApfinoDoesNotRespondLabel;
        private Optima.Common.View.WinForms.Controls.OpImage uxTimeoutImage;
        private Optima.Common.View.WinForms.Controls.OpLabel uxTimeoutNoConnectionLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSuccessEMailLabel;
        private Optima.Common.View.WinForms.Controls.OpImage uxSuccessImage;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSuccessLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxUserPhoneTextBox;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxUserEMailTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUserEMailRequiredLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxUserSurnameRequiredLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyNameLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyRegistrationTypeRequiredLabel;
        private Optima.Common.View.WinForms.Controls.OpCheckBox uxConsent3;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsentsHeaderLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent4Req;
        private DevExpress.XtraWizard.WizardPage uxWizardPageError;
        private Optima.Common.View.WinForms.Controls.OpLabel uxErrorContactLabel;
        private Optima.Common.View.WinForms.Controls.OpImage uxErrorImage;
        private Optima.Common.View.WinForms.Controls.OpLabel uxErrorLabel;
        private DevExpress.XtraWizard.WizardPage uxWizardPageRegistrationCode;
        private Optima.Common.View.WinForms.Controls.OpLabel uxEMailCodeTitleLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxRegistrationCodeTextBox;
        private Optima.Common.View.WinForms.Controls.OpLabel uxRegistrationCodeSendNewMailLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxRegistrationCodeBottomLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxEMailCodeInvaildCodeLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxConsent4_Label;
        private Optima.Common.View.WinForms.Controls.OpLabel uxCompanyTaxIdLabel;
        private Optima.Common.View.WinForms.Controls.OpDropDown uxCompanyRegistrationTypeDropDown;
        private Optima.Common.View.WinForms.Controls.OpPanel uxDataHeaderLinePanel;
        private Optima.Common.View.WinForms.Controls.OpPanel uxConsentsLinePanel;
        private Optima.Common.View.WinForms.Controls.OpPanel uxCompanyDataLinePanel;
        private DevExpress.XtraWizard.WizardPage uxWizardPageStart;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel29;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel23;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel22;
        private Optima.Common.View.WinForms.Controls.OpLabel uxGoToConfigLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel13;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel14;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel24;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel25;
        private Optima.Common.View.WinForms.Controls.OpLabel uxGoToDalnerixLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel28;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel32;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoAuth_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel5;
        private Optima.Common.View.WinForms.Controls.OpImage opImage4;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel7;
    }
}
