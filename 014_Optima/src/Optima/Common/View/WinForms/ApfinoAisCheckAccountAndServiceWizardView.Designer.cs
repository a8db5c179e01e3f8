namespace Optima.Common.View.WinForms
{
    partial class ApfinoAisCheckAccountAndServiceWizardView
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
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ApfinoAisCheckAccountAndServiceWizardView));
            this.uxWizard = new Optima.Common.View.WinForms.Controls.OpWizard();
            this.uxWizardPageSetExchangeKey = new DevExpress.XtraWizard.WizardPage();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSetExchangeKey_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel8 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxExchangeKey = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel9 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageInvalidExchangeKey = new DevExpress.XtraWizard.WizardPage();
            this.uxKonakt_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxInvalidExchangeKey_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage2 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxArtykulHyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxExchangeKey2 = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.uxLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoContract = new DevExpress.XtraWizard.WizardPage();
            this.uxNoAccountLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage1 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxNoContract_HyperLinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxNoContractLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageTimeout = new DevExpress.XtraWizard.WizardPage();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage3 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel26 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageOK = new DevExpress.XtraWizard.WizardPage();
            this.opImage6 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel31 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageOtherError = new DevExpress.XtraWizard.WizardPage();
            this.opLabel36 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage9 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxOtherError_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel38 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoAccount_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage4 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxNoAccount_BROnClientDB_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel5 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoContract_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.opLabel6 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage5 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxNoContract_BROnClientDB_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel10 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoAuth_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.uxNoAuth_BROnClientDB_HypelinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage7 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel15 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageNoContractClient_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.opImage8 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxNoContractClient_BROnClientDB_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel16 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageImportGo = new DevExpress.XtraWizard.WizardPage();
            this.uxTransactions = new Optima.Common.View.WinForms.Controls.OpSublistGrid();
            this.uxGridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView();
            this.uxList_Lp = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_Nazwa = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_Data = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_Przychod = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_Rozchod = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_NumerRachunku = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_IBAN_TN = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_Opis = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxWizardPageAccountNotAdded = new DevExpress.XtraWizard.WizardPage();
            this.opLabel17 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage10 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxAccountNotAdded_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel19 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageAccountExpired = new DevExpress.XtraWizard.WizardPage();
            this.opLabel20 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage11 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxAccountExpired_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel22 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageAccountNotAdded_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.opImage12 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.uxAccountNotAdded_BROnClientDB_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel25 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxWizardPageAccountExpired_BROnClientDB = new DevExpress.XtraWizard.WizardPage();
            this.uxAccountExpired_BROnClientDB_HyperlinkLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opImage13 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.opLabel28 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxBehaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.uxValidationProvider = new Optima.Common.View.WinForms.Components.OpValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).BeginInit();
            this.uxWizard.SuspendLayout();
            this.uxWizardPageSetExchangeKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey.Properties)).BeginInit();
            this.uxWizardPageInvalidExchangeKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey2.Properties)).BeginInit();
            this.uxWizardPageNoContract.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).BeginInit();
            this.uxWizardPageTimeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage3)).BeginInit();
            this.uxWizardPageOK.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).BeginInit();
            this.uxWizardPageOtherError.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage9)).BeginInit();
            this.uxWizardPageNoAccount_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).BeginInit();
            this.uxWizardPageNoContract_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).BeginInit();
            this.uxWizardPageNoAuth_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).BeginInit();
            this.uxWizardPageNoContractClient_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).BeginInit();
            this.uxWizardPageImportGo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxTransactions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridView)).BeginInit();
            this.uxWizardPageAccountNotAdded.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).BeginInit();
            this.uxWizardPageAccountExpired.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage11)).BeginInit();
            this.uxWizardPageAccountNotAdded_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage12)).BeginInit();
            this.uxWizardPageAccountExpired_BROnClientDB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBehaviorManager)).BeginInit();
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
            // uxWizard
            // 
            this.uxWizard.AllowHtmlText = true;
            this.uxWizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("uxWizard.Appearance.PageTitle.Font")));
            this.uxWizard.Appearance.PageTitle.Options.UseFont = true;
            resources.ApplyResources(this.uxWizard, "uxWizard");
            this.uxWizard.Controls.Add(this.uxWizardPageSetExchangeKey);
            this.uxWizard.Controls.Add(this.uxWizardPageInvalidExchangeKey);
            this.uxWizard.Controls.Add(this.uxWizardPageNoContract);
            this.uxWizard.Controls.Add(this.uxWizardPageTimeout);
            this.uxWizard.Controls.Add(this.uxWizardPageOK);
            this.uxWizard.Controls.Add(this.uxWizardPageOtherError);
            this.uxWizard.Controls.Add(this.uxWizardPageNoAccount_BROnClientDB);
            this.uxWizard.Controls.Add(this.uxWizardPageNoContract_BROnClientDB);
            this.uxWizard.Controls.Add(this.uxWizardPageNoAuth_BROnClientDB);
            this.uxWizard.Controls.Add(this.uxWizardPageNoContractClient_BROnClientDB);
            this.uxWizard.Controls.Add(this.uxWizardPageImportGo);
            this.uxWizard.Controls.Add(this.uxWizardPageAccountNotAdded);
            this.uxWizard.Controls.Add(this.uxWizardPageAccountExpired);
            this.uxWizard.Controls.Add(this.uxWizardPageAccountNotAdded_BROnClientDB);
            this.uxWizard.Controls.Add(this.uxWizardPageAccountExpired_BROnClientDB);
            this.uxWizard.HelpVisible = true;
            this.uxWizard.Name = "uxWizard";
            this.uxWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.uxWizardPageSetExchangeKey,
            this.uxWizardPageInvalidExchangeKey,
            this.uxWizardPageNoAccount_BROnClientDB,
            this.uxWizardPageNoContract,
            this.uxWizardPageNoContract_BROnClientDB,
            this.uxWizardPageNoAuth_BROnClientDB,
            this.uxWizardPageNoContractClient_BROnClientDB,
            this.uxWizardPageTimeout,
            this.uxWizardPageOtherError,
            this.uxWizardPageAccountNotAdded,
            this.uxWizardPageAccountExpired,
            this.uxWizardPageAccountNotAdded_BROnClientDB,
            this.uxWizardPageAccountExpired_BROnClientDB,
            this.uxWizardPageImportGo,
            this.uxWizardPageOK});
            this.uxWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.uxWizard_SelectedPageChanged);
            this.uxWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.uxWizard_SelectedPageChanging);
            this.uxWizard.HelpClick += new DevExpress.XtraWizard.WizardButtonClickEventHandler(this.uxWizard_HelpClick);
            this.uxWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.uxWizard_CustomizeCommandButtons);
            // 
            // uxWizardPageSetExchangeKey
            // 
            this.uxWizardPageSetExchangeKey.Controls.Add(this.opLabel1);
            this.uxWizardPageSetExchangeKey.Controls.Add(this.uxSetExchangeKey_HyperlinkLabel);
            this.uxWizardPageSetExchangeKey.Controls.Add(this.opLabel8);
            this.uxWizardPageSetExchangeKey.Controls.Add(this.uxExchangeKey);
            this.uxWizardPageSetExchangeKey.Controls.Add(this.opLabel9);
            resources.ApplyResources(this.uxWizardPageSetExchangeKey, "uxWizardPageSetExchangeKey");
            this.uxWizardPageSetExchangeKey.Name = "uxWizardPageSetExchangeKey";
            // 
            // opLabel1
            // 
            this.opLabel1.Appearance.Options.UseTextOptions = true;
            this.opLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // uxSetExchangeKey_HyperlinkLabel
            // 
            this.uxSetExchangeKey_HyperlinkLabel.AllowHtmlString = true;
            this.uxSetExchangeKey_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxSetExchangeKey_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxSetExchangeKey_HyperlinkLabel, "uxSetExchangeKey_HyperlinkLabel");
            this.uxSetExchangeKey_HyperlinkLabel.Name = "uxSetExchangeKey_HyperlinkLabel";
            this.uxSetExchangeKey_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // opLabel8
            // 
            this.opLabel8.Appearance.Options.UseTextOptions = true;
            this.opLabel8.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel8, "opLabel8");
            this.opLabel8.Name = "opLabel8";
            // 
            // uxExchangeKey
            // 
            resources.ApplyResources(this.uxExchangeKey, "uxExchangeKey");
            this.uxExchangeKey.MenuManager = this.uxRibbon;
            this.uxExchangeKey.Name = "uxExchangeKey";
            this.uxExchangeKey.Properties.NullValuePrompt = resources.GetString("uxExchangeKey.Properties.NullValuePrompt");
            this.uxExchangeKey.Properties.PasswordChar = '*';
            this.uxValidationProvider.SetRequired(this.uxExchangeKey, true);
            // 
            // opLabel9
            // 
            this.opLabel9.Appearance.Options.UseTextOptions = true;
            this.opLabel9.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel9, "opLabel9");
            this.opLabel9.Name = "opLabel9";
            // 
            // uxWizardPageInvalidExchangeKey
            // 
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxKonakt_HyperlinkLabel);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxInvalidExchangeKey_HyperlinkLabel);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.opImage2);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxArtykulHyperlinkLabel);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxExchangeKey2);
            this.uxWizardPageInvalidExchangeKey.Controls.Add(this.uxLabel1);
            resources.ApplyResources(this.uxWizardPageInvalidExchangeKey, "uxWizardPageInvalidExchangeKey");
            this.uxWizardPageInvalidExchangeKey.Name = "uxWizardPageInvalidExchangeKey";
            // 
            // uxKonakt_HyperlinkLabel
            // 
            this.uxKonakt_HyperlinkLabel.AllowHtmlString = true;
            this.uxKonakt_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxKonakt_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxKonakt_HyperlinkLabel, "uxKonakt_HyperlinkLabel");
            this.uxKonakt_HyperlinkLabel.Name = "uxKonakt_HyperlinkLabel";
            this.uxKonakt_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxKonakt_HyperlinkLabel_HyperlinkClick);
            // 
            // uxInvalidExchangeKey_HyperlinkLabel
            // 
            this.uxInvalidExchangeKey_HyperlinkLabel.AllowHtmlString = true;
            this.uxInvalidExchangeKey_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxInvalidExchangeKey_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxInvalidExchangeKey_HyperlinkLabel, "uxInvalidExchangeKey_HyperlinkLabel");
            this.uxInvalidExchangeKey_HyperlinkLabel.Name = "uxInvalidExchangeKey_HyperlinkLabel";
            this.uxInvalidExchangeKey_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // opImage2
            // 
            this.opImage2.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            resources.ApplyResources(this.opImage2, "opImage2");
            this.opImage2.Name = "opImage2";
            this.opImage2.TabStop = false;
            // 
            // uxArtykulHyperlinkLabel
            // 
            this.uxArtykulHyperlinkLabel.AllowHtmlString = true;
            this.uxArtykulHyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxArtykulHyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxArtykulHyperlinkLabel, "uxArtykulHyperlinkLabel");
            this.uxArtykulHyperlinkLabel.Name = "uxArtykulHyperlinkLabel";
            this.uxArtykulHyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxArtykulHyperlinkLabel_HyperlinkClick);
            // 
            // uxExchangeKey2
            // 
            resources.ApplyResources(this.uxExchangeKey2, "uxExchangeKey2");
            this.uxExchangeKey2.MenuManager = this.uxRibbon;
            this.uxExchangeKey2.Name = "uxExchangeKey2";
            this.uxExchangeKey2.Properties.NullValuePrompt = resources.GetString("uxExchangeKey2.Properties.NullValuePrompt");
            this.uxExchangeKey2.Properties.PasswordChar = '*';
            this.uxValidationProvider.SetRequired(this.uxExchangeKey2, true);
            // 
            // uxLabel1
            // 
            this.uxLabel1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxLabel1.Appearance.Font")));
            this.uxLabel1.Appearance.Options.UseFont = true;
            this.uxLabel1.Appearance.Options.UseTextOptions = true;
            this.uxLabel1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxLabel1, "uxLabel1");
            this.uxLabel1.Name = "uxLabel1";
            // 
            // uxWizardPageNoContract
            // 
            this.uxWizardPageNoContract.Controls.Add(this.uxNoAccountLabel2);
            this.uxWizardPageNoContract.Controls.Add(this.opImage1);
            this.uxWizardPageNoContract.Controls.Add(this.uxNoContract_HyperLinkLabel);
            this.uxWizardPageNoContract.Controls.Add(this.uxNoContractLabel);
            resources.ApplyResources(this.uxWizardPageNoContract, "uxWizardPageNoContract");
            this.uxWizardPageNoContract.Name = "uxWizardPageNoContract";
            // 
            // uxNoAccountLabel2
            // 
            this.uxNoAccountLabel2.AllowHtmlString = true;
            this.uxNoAccountLabel2.Appearance.Options.UseTextOptions = true;
            this.uxNoAccountLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNoAccountLabel2, "uxNoAccountLabel2");
            this.uxNoAccountLabel2.Name = "uxNoAccountLabel2";
            // 
            // opImage1
            // 
            resources.ApplyResources(this.opImage1, "opImage1");
            this.opImage1.Name = "opImage1";
            this.opImage1.TabStop = false;
            // 
            // uxNoContract_HyperLinkLabel
            // 
            this.uxNoContract_HyperLinkLabel.AllowHtmlString = true;
            this.uxNoContract_HyperLinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxNoContract_HyperLinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNoContract_HyperLinkLabel, "uxNoContract_HyperLinkLabel");
            this.uxNoContract_HyperLinkLabel.Name = "uxNoContract_HyperLinkLabel";
            this.uxNoContract_HyperLinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // uxNoContractLabel
            // 
            this.uxNoContractLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("uxNoContractLabel.Appearance.Font")));
            this.uxNoContractLabel.Appearance.Options.UseFont = true;
            this.uxNoContractLabel.Appearance.Options.UseTextOptions = true;
            this.uxNoContractLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNoContractLabel, "uxNoContractLabel");
            this.uxNoContractLabel.Name = "uxNoContractLabel";
            // 
            // uxWizardPageTimeout
            // 
            this.uxWizardPageTimeout.Controls.Add(this.opLabel2);
            this.uxWizardPageTimeout.Controls.Add(this.opImage3);
            this.uxWizardPageTimeout.Controls.Add(this.opLabel26);
            resources.ApplyResources(this.uxWizardPageTimeout, "uxWizardPageTimeout");
            this.uxWizardPageTimeout.Name = "uxWizardPageTimeout";
            // 
            // opLabel2
            // 
            this.opLabel2.Appearance.Options.UseTextOptions = true;
            this.opLabel2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // opImage3
            // 
            resources.ApplyResources(this.opImage3, "opImage3");
            this.opImage3.Name = "opImage3";
            this.opImage3.TabStop = false;
            // 
            // opLabel26
            // 
            this.opLabel26.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel26.Appearance.Font")));
            this.opLabel26.Appearance.Options.UseFont = true;
            this.opLabel26.Appearance.Options.UseTextOptions = true;
            this.opLabel26.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel26, "opLabel26");
            this.opLabel26.Name = "opLabel26";
            // 
            // uxWizardPageOK
            // 
            this.uxWizardPageOK.Controls.Add(this.opImage6);
            this.uxWizardPageOK.Controls.Add(this.opLabel31);
            resources.ApplyResources(this.uxWizardPageOK, "uxWizardPageOK");
            this.uxWizardPageOK.Name = "uxWizardPageOK";
            // 
            // opImage6
            // 
            resources.ApplyResources(this.opImage6, "opImage6");
            this.opImage6.Name = "opImage6";
            this.opImage6.TabStop = false;
            // 
            // opLabel31
            // 
            this.opLabel31.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel31.Appearance.Font")));
            this.opLabel31.Appearance.Options.UseFont = true;
            this.opLabel31.Appearance.Options.UseTextOptions = true;
            this.opLabel31.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel31, "opLabel31");
            this.opLabel31.Name = "opLabel31";
            // 
            // uxWizardPageOtherError
            // 
            this.uxWizardPageOtherError.Controls.Add(this.opLabel36);
            this.uxWizardPageOtherError.Controls.Add(this.opImage9);
            this.uxWizardPageOtherError.Controls.Add(this.uxOtherError_HyperlinkLabel);
            this.uxWizardPageOtherError.Controls.Add(this.opLabel38);
            resources.ApplyResources(this.uxWizardPageOtherError, "uxWizardPageOtherError");
            this.uxWizardPageOtherError.Name = "uxWizardPageOtherError";
            // 
            // opLabel36
            // 
            this.opLabel36.AllowHtmlString = true;
            this.opLabel36.Appearance.Options.UseTextOptions = true;
            this.opLabel36.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel36, "opLabel36");
            this.opLabel36.Name = "opLabel36";
            // 
            // opImage9
            // 
            resources.ApplyResources(this.opImage9, "opImage9");
            this.opImage9.Name = "opImage9";
            this.opImage9.TabStop = false;
            // 
            // uxOtherError_HyperlinkLabel
            // 
            this.uxOtherError_HyperlinkLabel.AllowHtmlString = true;
            this.uxOtherError_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxOtherError_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxOtherError_HyperlinkLabel, "uxOtherError_HyperlinkLabel");
            this.uxOtherError_HyperlinkLabel.Name = "uxOtherError_HyperlinkLabel";
            this.uxOtherError_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // opLabel38
            // 
            this.opLabel38.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel38.Appearance.Font")));
            this.opLabel38.Appearance.Options.UseFont = true;
            this.opLabel38.Appearance.Options.UseTextOptions = true;
            this.opLabel38.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel38, "opLabel38");
            this.opLabel38.Name = "opLabel38";
            // 
            // uxWizardPageNoAccount_BROnClientDB
            // 
            this.uxWizardPageNoAccount_BROnClientDB.Controls.Add(this.opLabel3);
            this.uxWizardPageNoAccount_BROnClientDB.Controls.Add(this.opImage4);
            this.uxWizardPageNoAccount_BROnClientDB.Controls.Add(this.uxNoAccount_BROnClientDB_HyperlinkLabel);
            this.uxWizardPageNoAccount_BROnClientDB.Controls.Add(this.opLabel5);
            resources.ApplyResources(this.uxWizardPageNoAccount_BROnClientDB, "uxWizardPageNoAccount_BROnClientDB");
            this.uxWizardPageNoAccount_BROnClientDB.Name = "uxWizardPageNoAccount_BROnClientDB";
            // 
            // opLabel3
            // 
            this.opLabel3.AllowHtmlString = true;
            this.opLabel3.Appearance.Options.UseTextOptions = true;
            this.opLabel3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // opImage4
            // 
            resources.ApplyResources(this.opImage4, "opImage4");
            this.opImage4.Name = "opImage4";
            this.opImage4.TabStop = false;
            // 
            // uxNoAccount_BROnClientDB_HyperlinkLabel
            // 
            this.uxNoAccount_BROnClientDB_HyperlinkLabel.AllowHtmlString = true;
            this.uxNoAccount_BROnClientDB_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxNoAccount_BROnClientDB_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNoAccount_BROnClientDB_HyperlinkLabel, "uxNoAccount_BROnClientDB_HyperlinkLabel");
            this.uxNoAccount_BROnClientDB_HyperlinkLabel.Name = "uxNoAccount_BROnClientDB_HyperlinkLabel";
            this.uxNoAccount_BROnClientDB_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // opLabel5
            // 
            this.opLabel5.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel5.Appearance.Font")));
            this.opLabel5.Appearance.Options.UseFont = true;
            this.opLabel5.Appearance.Options.UseTextOptions = true;
            this.opLabel5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // uxWizardPageNoContract_BROnClientDB
            // 
            this.uxWizardPageNoContract_BROnClientDB.Controls.Add(this.opLabel6);
            this.uxWizardPageNoContract_BROnClientDB.Controls.Add(this.opImage5);
            this.uxWizardPageNoContract_BROnClientDB.Controls.Add(this.uxNoContract_BROnClientDB_HyperlinkLabel);
            this.uxWizardPageNoContract_BROnClientDB.Controls.Add(this.opLabel10);
            resources.ApplyResources(this.uxWizardPageNoContract_BROnClientDB, "uxWizardPageNoContract_BROnClientDB");
            this.uxWizardPageNoContract_BROnClientDB.Name = "uxWizardPageNoContract_BROnClientDB";
            // 
            // opLabel6
            // 
            this.opLabel6.AllowHtmlString = true;
            this.opLabel6.Appearance.Options.UseTextOptions = true;
            this.opLabel6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel6, "opLabel6");
            this.opLabel6.Name = "opLabel6";
            // 
            // opImage5
            // 
            resources.ApplyResources(this.opImage5, "opImage5");
            this.opImage5.Name = "opImage5";
            this.opImage5.TabStop = false;
            // 
            // uxNoContract_BROnClientDB_HyperlinkLabel
            // 
            this.uxNoContract_BROnClientDB_HyperlinkLabel.AllowHtmlString = true;
            this.uxNoContract_BROnClientDB_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxNoContract_BROnClientDB_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNoContract_BROnClientDB_HyperlinkLabel, "uxNoContract_BROnClientDB_HyperlinkLabel");
            this.uxNoContract_BROnClientDB_HyperlinkLabel.Name = "uxNoContract_BROnClientDB_HyperlinkLabel";
            this.uxNoContract_BROnClientDB_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxExchangeKeyHelp_HyperlinkClick);
            // 
            // opLabel10
            // 
            this.opLabel10.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel10.Appearance.Font")));
            this.opLabel10.Appearance.Options.UseFont = true;
            this.opLabel10.Appearance.Options.UseTextOptions = true;
            this.opLabel10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel10, "opLabel10");
            this.opLabel10.Name = "opLabel10";
            // 
            // uxWizardPageNoAuth_BROnClientDB
            // 
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.uxNoAuth_BROnClientDB_HypelinkLabel);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opImage7);
            this.uxWizardPageNoAuth_BROnClientDB.Controls.Add(this.opLabel15);
            resources.ApplyResources(this.uxWizardPageNoAuth_BROnClientDB, "uxWizardPageNoAuth_BROnClientDB");
            this.uxWizardPageNoAuth_BROnClientDB.Name = "uxWizardPageNoAuth_BROnClientDB";
            // 
            // uxNoAuth_BROnClientDB_HypelinkLabel
            // 
            this.uxNoAuth_BROnClientDB_HypelinkLabel.AllowHtmlString = true;
            this.uxNoAuth_BROnClientDB_HypelinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxNoAuth_BROnClientDB_HypelinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNoAuth_BROnClientDB_HypelinkLabel, "uxNoAuth_BROnClientDB_HypelinkLabel");
            this.uxNoAuth_BROnClientDB_HypelinkLabel.Name = "uxNoAuth_BROnClientDB_HypelinkLabel";
            this.uxNoAuth_BROnClientDB_HypelinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxExchangeKeyHelp_HyperlinkClick);
            // 
            // opImage7
            // 
            resources.ApplyResources(this.opImage7, "opImage7");
            this.opImage7.Name = "opImage7";
            this.opImage7.TabStop = false;
            // 
            // opLabel15
            // 
            this.opLabel15.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel15.Appearance.Font")));
            this.opLabel15.Appearance.Options.UseFont = true;
            this.opLabel15.Appearance.Options.UseTextOptions = true;
            this.opLabel15.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel15, "opLabel15");
            this.opLabel15.Name = "opLabel15";
            // 
            // uxWizardPageNoContractClient_BROnClientDB
            // 
            this.uxWizardPageNoContractClient_BROnClientDB.Controls.Add(this.opImage8);
            this.uxWizardPageNoContractClient_BROnClientDB.Controls.Add(this.uxNoContractClient_BROnClientDB_HyperlinkLabel);
            this.uxWizardPageNoContractClient_BROnClientDB.Controls.Add(this.opLabel16);
            resources.ApplyResources(this.uxWizardPageNoContractClient_BROnClientDB, "uxWizardPageNoContractClient_BROnClientDB");
            this.uxWizardPageNoContractClient_BROnClientDB.Name = "uxWizardPageNoContractClient_BROnClientDB";
            // 
            // opImage8
            // 
            resources.ApplyResources(this.opImage8, "opImage8");
            this.opImage8.Name = "opImage8";
            this.opImage8.TabStop = false;
            // 
            // uxNoContractClient_BROnClientDB_HyperlinkLabel
            // 
            this.uxNoContractClient_BROnClientDB_HyperlinkLabel.AllowHtmlString = true;
            this.uxNoContractClient_BROnClientDB_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxNoContractClient_BROnClientDB_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxNoContractClient_BROnClientDB_HyperlinkLabel, "uxNoContractClient_BROnClientDB_HyperlinkLabel");
            this.uxNoContractClient_BROnClientDB_HyperlinkLabel.Name = "uxNoContractClient_BROnClientDB_HyperlinkLabel";
            this.uxNoContractClient_BROnClientDB_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // opLabel16
            // 
            this.opLabel16.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel16.Appearance.Font")));
            this.opLabel16.Appearance.Options.UseFont = true;
            this.opLabel16.Appearance.Options.UseTextOptions = true;
            this.opLabel16.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel16, "opLabel16");
            this.opLabel16.Name = "opLabel16";
            // 
            // uxWizardPageImportGo
            // 
            this.uxWizardPageImportGo.Controls.Add(this.uxTransactions);
            resources.ApplyResources(this.uxWizardPageImportGo, "uxWizardPageImportGo");
            this.uxWizardPageImportGo.Name = "uxWizardPageImportGo";
            // 
            // uxTransactions
            // 
            resources.ApplyResources(this.uxTransactions, "uxTransactions");
            this.uxTransactions.ContainerControl = this;
            this.uxTransactions.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxTransactions.MainView = this.uxGridView;
            this.uxTransactions.Name = "uxTransactions";
            this.uxTransactions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxGridView});
            // 
            // uxGridView
            // 
            this.uxGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxList_Lp,
            this.uxList_Nazwa,
            this.uxList_Data,
            this.uxList_Przychod,
            this.uxList_Rozchod,
            this.uxList_NumerRachunku,
            this.uxList_IBAN_TN,
            this.uxList_Opis});
            this.uxGridView.GridControl = this.uxTransactions;
            this.uxGridView.Name = "uxGridView";
            this.uxGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.uxGridView.OptionsBehavior.AllowEditRows = false;
            // 
            // uxList_Lp
            // 
            this.uxList_Lp.AppearanceCell.Options.UseTextOptions = true;
            this.uxList_Lp.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxList_Lp.AppearanceHeader.Options.UseTextOptions = true;
            this.uxList_Lp.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.uxList_Lp, "uxList_Lp");
            this.uxList_Lp.DisplayFormat.FormatString = "g";
            this.uxList_Lp.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.uxList_Lp.FieldName = "Lp";
            this.uxList_Lp.Name = "uxList_Lp";
            // 
            // uxList_Nazwa
            // 
            resources.ApplyResources(this.uxList_Nazwa, "uxList_Nazwa");
            this.uxList_Nazwa.FieldName = "Nazwa";
            this.uxList_Nazwa.Name = "uxList_Nazwa";
            // 
            // uxList_Data
            // 
            this.uxList_Data.AppearanceCell.Options.UseTextOptions = true;
            this.uxList_Data.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxList_Data.AppearanceHeader.Options.UseTextOptions = true;
            this.uxList_Data.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.uxList_Data, "uxList_Data");
            this.uxList_Data.FieldName = "DataDok";
            this.uxList_Data.Name = "uxList_Data";
            // 
            // uxList_Przychod
            // 
            this.uxList_Przychod.AppearanceCell.Options.UseTextOptions = true;
            this.uxList_Przychod.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxList_Przychod.AppearanceHeader.Options.UseTextOptions = true;
            this.uxList_Przychod.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.uxList_Przychod, "uxList_Przychod");
            this.uxList_Przychod.DisplayFormat.FormatString = "n2";
            this.uxList_Przychod.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.uxList_Przychod.FieldName = "Przychod";
            this.uxList_Przychod.Name = "uxList_Przychod";
            // 
            // uxList_Rozchod
            // 
            this.uxList_Rozchod.AppearanceCell.Options.UseTextOptions = true;
            this.uxList_Rozchod.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.uxList_Rozchod.AppearanceHeader.Options.UseTextOptions = true;
            this.uxList_Rozchod.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.uxList_Rozchod, "uxList_Rozchod");
            this.uxList_Rozchod.DisplayFormat.FormatString = "n2";
            this.uxList_Rozchod.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.uxList_Rozchod.FieldName = "Rozchod";
            this.uxList_Rozchod.Name = "uxList_Rozchod";
            // 
            // uxList_NumerRachunku
            // 
            resources.ApplyResources(this.uxList_NumerRachunku, "uxList_NumerRachunku");
            this.uxList_NumerRachunku.FieldName = "NumerRachunku";
            this.uxList_NumerRachunku.Name = "uxList_NumerRachunku";
            // 
            // uxList_IBAN_TN
            // 
            this.uxList_IBAN_TN.AppearanceCell.Options.UseTextOptions = true;
            this.uxList_IBAN_TN.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.uxList_IBAN_TN.AppearanceHeader.Options.UseTextOptions = true;
            this.uxList_IBAN_TN.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.uxList_IBAN_TN, "uxList_IBAN_TN");
            this.uxList_IBAN_TN.FieldName = "IBAN_TN";
            this.uxList_IBAN_TN.Name = "uxList_IBAN_TN";
            // 
            // uxList_Opis
            // 
            resources.ApplyResources(this.uxList_Opis, "uxList_Opis");
            this.uxList_Opis.FieldName = "Opis";
            this.uxList_Opis.Name = "uxList_Opis";
            // 
            // uxWizardPageAccountNotAdded
            // 
            this.uxWizardPageAccountNotAdded.Controls.Add(this.opLabel17);
            this.uxWizardPageAccountNotAdded.Controls.Add(this.opImage10);
            this.uxWizardPageAccountNotAdded.Controls.Add(this.uxAccountNotAdded_HyperlinkLabel);
            this.uxWizardPageAccountNotAdded.Controls.Add(this.opLabel19);
            resources.ApplyResources(this.uxWizardPageAccountNotAdded, "uxWizardPageAccountNotAdded");
            this.uxWizardPageAccountNotAdded.Name = "uxWizardPageAccountNotAdded";
            // 
            // opLabel17
            // 
            this.opLabel17.AllowHtmlString = true;
            this.opLabel17.Appearance.Options.UseTextOptions = true;
            this.opLabel17.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel17, "opLabel17");
            this.opLabel17.Name = "opLabel17";
            // 
            // opImage10
            // 
            resources.ApplyResources(this.opImage10, "opImage10");
            this.opImage10.Name = "opImage10";
            this.opImage10.TabStop = false;
            // 
            // uxAccountNotAdded_HyperlinkLabel
            // 
            this.uxAccountNotAdded_HyperlinkLabel.AllowHtmlString = true;
            this.uxAccountNotAdded_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxAccountNotAdded_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxAccountNotAdded_HyperlinkLabel, "uxAccountNotAdded_HyperlinkLabel");
            this.uxAccountNotAdded_HyperlinkLabel.Name = "uxAccountNotAdded_HyperlinkLabel";
            this.uxAccountNotAdded_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // opLabel19
            // 
            this.opLabel19.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel19.Appearance.Font")));
            this.opLabel19.Appearance.Options.UseFont = true;
            this.opLabel19.Appearance.Options.UseTextOptions = true;
            this.opLabel19.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel19, "opLabel19");
            this.opLabel19.Name = "opLabel19";
            // 
            // uxWizardPageAccountExpired
            // 
            this.uxWizardPageAccountExpired.Controls.Add(this.opLabel20);
            this.uxWizardPageAccountExpired.Controls.Add(this.opImage11);
            this.uxWizardPageAccountExpired.Controls.Add(this.uxAccountExpired_HyperlinkLabel);
            this.uxWizardPageAccountExpired.Controls.Add(this.opLabel22);
            resources.ApplyResources(this.uxWizardPageAccountExpired, "uxWizardPageAccountExpired");
            this.uxWizardPageAccountExpired.Name = "uxWizardPageAccountExpired";
            // 
            // opLabel20
            // 
            this.opLabel20.AllowHtmlString = true;
            this.opLabel20.Appearance.Options.UseTextOptions = true;
            this.opLabel20.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel20, "opLabel20");
            this.opLabel20.Name = "opLabel20";
            // 
            // opImage11
            // 
            resources.ApplyResources(this.opImage11, "opImage11");
            this.opImage11.Name = "opImage11";
            this.opImage11.TabStop = false;
            // 
            // uxAccountExpired_HyperlinkLabel
            // 
            this.uxAccountExpired_HyperlinkLabel.AllowHtmlString = true;
            this.uxAccountExpired_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxAccountExpired_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxAccountExpired_HyperlinkLabel, "uxAccountExpired_HyperlinkLabel");
            this.uxAccountExpired_HyperlinkLabel.Name = "uxAccountExpired_HyperlinkLabel";
            this.uxAccountExpired_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // opLabel22
            // 
            this.opLabel22.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel22.Appearance.Font")));
            this.opLabel22.Appearance.Options.UseFont = true;
            this.opLabel22.Appearance.Options.UseTextOptions = true;
            this.opLabel22.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel22, "opLabel22");
            this.opLabel22.Name = "opLabel22";
            // 
            // uxWizardPageAccountNotAdded_BROnClientDB
            // 
            this.uxWizardPageAccountNotAdded_BROnClientDB.Controls.Add(this.opImage12);
            this.uxWizardPageAccountNotAdded_BROnClientDB.Controls.Add(this.uxAccountNotAdded_BROnClientDB_HyperlinkLabel);
            this.uxWizardPageAccountNotAdded_BROnClientDB.Controls.Add(this.opLabel25);
            resources.ApplyResources(this.uxWizardPageAccountNotAdded_BROnClientDB, "uxWizardPageAccountNotAdded_BROnClientDB");
            this.uxWizardPageAccountNotAdded_BROnClientDB.Name = "uxWizardPageAccountNotAdded_BROnClientDB";
            // 
            // opImage12
            // 
            resources.ApplyResources(this.opImage12, "opImage12");
            this.opImage12.Name = "opImage12";
            this.opImage12.TabStop = false;
            // 
            // uxAccountNotAdded_BROnClientDB_HyperlinkLabel
            // 
            this.uxAccountNotAdded_BROnClientDB_HyperlinkLabel.AllowHtmlString = true;
            this.uxAccountNotAdded_BROnClientDB_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxAccountNotAdded_BROnClientDB_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxAccountNotAdded_BROnClientDB_HyperlinkLabel, "uxAccountNotAdded_BROnClientDB_HyperlinkLabel");
            this.uxAccountNotAdded_BROnClientDB_HyperlinkLabel.Name = "uxAccountNotAdded_BROnClientDB_HyperlinkLabel";
            this.uxAccountNotAdded_BROnClientDB_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // opLabel25
            // 
            this.opLabel25.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("opLabel25.Appearance.Font")));
            this.opLabel25.Appearance.Options.UseFont = true;
            this.opLabel25.Appearance.Options.UseTextOptions = true;
            this.opLabel25.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel25, "opLabel25");
            this.opLabel25.Name = "opLabel25";
            // 
            // uxWizardPageAccountExpired_BROnClientDB
            // 
            this.uxWizardPageAccountExpired_BROnClientDB.Controls.Add(this.uxAccountExpired_BROnClientDB_HyperlinkLabel);
            this.uxWizardPageAccountExpired_BROnClientDB.Controls.Add(this.opImage13);
            this.uxWizardPageAccountExpired_BROnClientDB.Controls.Add(this.opLabel28);
            resources.ApplyResources(this.uxWizardPageAccountExpired_BROnClientDB, "uxWizardPageAccountExpired_BROnClientDB");
            this.uxWizardPageAccountExpired_BROnClientDB.Name = "uxWizardPageAccountExpired_BROnClientDB";
            // 
            // uxAccountExpired_BROnClientDB_HyperlinkLabel
            // 
            this.uxAccountExpired_BROnClientDB_HyperlinkLabel.AllowHtmlString = true;
            this.uxAccountExpired_BROnClientDB_HyperlinkLabel.Appearance.Options.UseTextOptions = true;
            this.uxAccountExpired_BROnClientDB_HyperlinkLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxAccountExpired_BROnClientDB_HyperlinkLabel, "uxAccountExpired_BROnClientDB_HyperlinkLabel");
            this.uxAccountExpired_BROnClientDB_HyperlinkLabel.Name = "uxAccountExpired_BROnClientDB_HyperlinkLabel";
            this.uxAccountExpired_BROnClientDB_HyperlinkLabel.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.uxSetExchangeKey_HyperlinkLabel_HyperlinkClick);
            // 
            // opImage13
            // 
            resources.ApplyResources(this.opImage13, "opImage13");
            this.opImage13.Name = "opImage13";
            this.opImage13.TabStop = false;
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
            // ApfinoAisCheckAccountAndServiceWizardView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("ApfinoAisCheckAccountAndServiceWizardView.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "ApfinoAisCheckAccountAndServiceWizardView";
            this.Controls.SetChildIndex(this.uxWizard, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxWizard)).EndInit();
            this.uxWizard.ResumeLayout(false);
            this.uxWizardPageSetExchangeKey.ResumeLayout(false);
            this.uxWizardPageSetExchangeKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey.Properties)).EndInit();
            this.uxWizardPageInvalidExchangeKey.ResumeLayout(false);
            this.uxWizardPageInvalidExchangeKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxExchangeKey2.Properties)).EndInit();
            this.uxWizardPageNoContract.ResumeLayout(false);
            this.uxWizardPageNoContract.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage1)).EndInit();
            this.uxWizardPageTimeout.ResumeLayout(false);
            this.uxWizardPageTimeout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage3)).EndInit();
            this.uxWizardPageOK.ResumeLayout(false);
            this.uxWizardPageOK.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage6)).EndInit();
            this.uxWizardPageOtherError.ResumeLayout(false);
            this.uxWizardPageOtherError.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage9)).EndInit();
            this.uxWizardPageNoAccount_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoAccount_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage4)).EndInit();
            this.uxWizardPageNoContract_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoContract_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage5)).EndInit();
            this.uxWizardPageNoAuth_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoAuth_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage7)).EndInit();
            this.uxWizardPageNoContractClient_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageNoContractClient_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage8)).EndInit();
            this.uxWizardPageImportGo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxTransactions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridView)).EndInit();
            this.uxWizardPageAccountNotAdded.ResumeLayout(false);
            this.uxWizardPageAccountNotAdded.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage10)).EndInit();
            this.uxWizardPageAccountExpired.ResumeLayout(false);
            this.uxWizardPageAccountExpired.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage11)).EndInit();
            this.uxWizardPageAccountNotAdded_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageAccountNotAdded_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage12)).EndInit();
            this.uxWizardPageAccountExpired_BROnClientDB.ResumeLayout(false);
            this.uxWizardPageAccountExpired_BROnClientDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opImage13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxBehaviorManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Optima.Common.View.WinForms.Controls.OpWizard uxWizard;
        private DevExpress.XtraWizard.WizardPage uxWizardPageSetExchangeKey;
        private DevExpress.XtraWizard.WizardPage uxWizardPageInvalidExchangeKey;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoContract;
        private DevExpress.XtraWizard.WizardPage uxWizardPageTimeout;
        private Optima.Common.View.WinForms.Components.OpValidationProvider uxValidationProvider;
        private DevExpress.Utils.Behaviors.BehaviorManager uxBehaviorManager;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxSetExchangeKey_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel8;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxExchangeKey;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel9;
        private Optima.Common.View.WinForms.Controls.OpLabel uxKonakt_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxInvalidExchangeKey_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpImage opImage2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxArtykulHyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpTextBox uxExchangeKey2;
        private Optima.Common.View.WinForms.Controls.OpLabel uxLabel1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNoAccountLabel2;
        private Optima.Common.View.WinForms.Controls.OpImage opImage1;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNoContract_HyperLinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNoContractLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
        private Optima.Common.View.WinForms.Controls.OpImage opImage3;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel26;
        private DevExpress.XtraWizard.WizardPage uxWizardPageOK;
        private Optima.Common.View.WinForms.Controls.OpImage opImage6;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel31;
        private DevExpress.XtraWizard.WizardPage uxWizardPageOtherError;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel36;
        private Optima.Common.View.WinForms.Controls.OpImage opImage9;
        private Optima.Common.View.WinForms.Controls.OpLabel uxOtherError_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel38;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoAccount_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel3;
        private Optima.Common.View.WinForms.Controls.OpImage opImage4;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNoAccount_BROnClientDB_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel5;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoContract_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel6;
        private Optima.Common.View.WinForms.Controls.OpImage opImage5;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNoContract_BROnClientDB_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel10;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoAuth_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpImage opImage7;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel15;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNoAuth_BROnClientDB_HypelinkLabel;
        private DevExpress.XtraWizard.WizardPage uxWizardPageNoContractClient_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpImage opImage8;
        private Optima.Common.View.WinForms.Controls.OpLabel uxNoContractClient_BROnClientDB_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel16;
        private DevExpress.XtraWizard.WizardPage uxWizardPageImportGo;
        private DevExpress.XtraWizard.WizardPage uxWizardPageAccountNotAdded;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel17;
        private Optima.Common.View.WinForms.Controls.OpImage opImage10;
        private Optima.Common.View.WinForms.Controls.OpLabel uxAccountNotAdded_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel19;
        private DevExpress.XtraWizard.WizardPage uxWizardPageAccountExpired;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel20;
        private Optima.Common.View.WinForms.Controls.OpImage opImage11;
        private Optima.Common.View.WinForms.Controls.OpLabel uxAccountExpired_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel22;
        private DevExpress.XtraWizard.WizardPage uxWizardPageAccountNotAdded_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpImage opImage12;
        private Optima.Common.View.WinForms.Controls.OpLabel uxAccountNotAdded_BROnClientDB_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel25;
        private DevExpress.XtraWizard.WizardPage uxWizardPageAccountExpired_BROnClientDB;
        private Optima.Common.View.WinForms.Controls.OpLabel uxAccountExpired_BROnClientDB_HyperlinkLabel;
        private Optima.Common.View.WinForms.Controls.OpImage opImage13;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel28;
        private Optima.Common.View.WinForms.Controls.OpSublistGrid uxTransactions;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView uxGridView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Lp;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Nazwa;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Data;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Przychod;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Rozchod;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_NumerRachunku;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_IBAN_TN;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Opis;
    }
}
