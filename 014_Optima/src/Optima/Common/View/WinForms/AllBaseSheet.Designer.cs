using DevExpress.XtraWizard;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;

namespace Optima.Common.View.WinForms
{
    partial class AllBaseSheet
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(Optima.Common.View.WinForms.AllBaseSheet));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxPopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
            this.opRibbonSubItem1 = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem();
            this.uxZestawienie = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton();
            this.opRibbonSubItem2 = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem();
            this.opRibbonSubItem3 = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem();
            this.opRibbonSubItem4 = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem();
            this.mainWizard = new Optima.Common.View.WinForms.Controls.OpWizard();
            this.page_ConfigServer = new DevExpress.XtraWizard.WizardPage();
            this.group_Uprawnienia = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.label_userPass = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_userName = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.text_serverPassword = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.text_serverUserName = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.group_pageConfigServer_autentication = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.radio_AutoryzacjaNT = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.radio_AutoryzacjaSQL = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.label_uprawnieni = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.drop_configServerServerNames = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.label_serverSql = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configServerErpName = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_ServerAutenticationMethod = new DevExpress.XtraWizard.WizardPage();
            this.group_userPermission = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.text_Server_Password = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.text_Server_UserName = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.label_rcPassword = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_rcUserName = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.group_Server_Autentication = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.radio_DomainNT = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.radio_serverSQL = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.label_rcInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_RestoreConfirmation = new DevExpress.XtraWizard.WizardPage();
            this.check_YesRestoreBackup = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.label_restoreDatabaseInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_firstFakePage = new DevExpress.XtraWizard.WizardPage();
            this.page_RestoreFirmStartPage = new DevExpress.XtraWizard.WizardPage();
            this.label_configInfo3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configInfo2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_SourceFileName = new DevExpress.XtraWizard.WizardPage();
            this.sourceFilePicker = new Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker();
            this.label_enterBackupFileName = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_backupFileInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_DatabaseName = new DevExpress.XtraWizard.WizardPage();
            this.text_databaseDescription = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.opLabel19 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.text_databaseName = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.label_databaseName = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_databaseInfo3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_Summary = new DevExpress.XtraWizard.WizardPage();
            this.check_disableAnotherOperator = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.group_configSqlServerInfo = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.opLabel18 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configBackapFileName_Value = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configDatabaseName_Value = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configServerSql_value = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configBackapFileName = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configDaatabaseName = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configServerSql = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_configInfo_Value = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_testInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_backupFirmStartPage = new DevExpress.XtraWizard.WizardPage();
            this.label_backupInfo3 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_backupInfo2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_backupInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_backupVerify = new DevExpress.XtraWizard.WizardPage();
            this.opTextArea1 = new Optima.Common.View.WinForms.Controls.OpTextArea();
            this.opLabel10 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.checkBackUpVerify = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.opLabel9 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_backupSummary = new DevExpress.XtraWizard.WizardPage();
            this.group_BackupSummary = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.label_BackupSummary_Configuration_FileName = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupSummary_Configuration = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupSummary_FileName = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupSummary_Database = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupSummary_Info = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupTestPage_07 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupTestPage_06 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupTestPage_05 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupTestPage_04 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupTestPage_03 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.label_BackupTestPage_02 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_backupContent = new DevExpress.XtraWizard.WizardPage();
            this.radioBackupMode = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.backupModeMainAndConfig = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.backupModeOnlyMain = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.backupModeOnlyConfig = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opLabel4 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_backupLocalOrIBard = new DevExpress.XtraWizard.WizardPage();
            this.opRadioGroup1 = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.opRadioGroupItem1 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem2 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opLabel8 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel7 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_FirmDestinationFileName = new DevExpress.XtraWizard.WizardPage();
            this.ibardLink1 = new System.Windows.Forms.LinkLabel();
            this.ibardImage1 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.firmDestinationFilePicker = new Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker();
            this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel5 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel11 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_ConfigDestinationFileName = new DevExpress.XtraWizard.WizardPage();
            this.ibardLink2 = new System.Windows.Forms.LinkLabel();
            this.ibardImage2 = new Optima.Common.View.WinForms.Controls.OpImage();
            this.configDestinationFilePicker = new Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker();
            this.opLabel12 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel13 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel14 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_ServerConfigAutenticationMethod = new DevExpress.XtraWizard.WizardPage();
            this.group_userConfigPermission = new Optima.Common.View.WinForms.Controls.OpGroup();
            this.text_ServerConfig_Password = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.text_ServerConfig_UserName = new Optima.Common.View.WinForms.Controls.OpTextBox();
            this.opLabel15 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.opLabel16 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.group_ServerConfig_Autentication = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
            this.opRadioGroupItem3 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opRadioGroupItem4 = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
            this.opLabel17 = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.page_NoErpBaseRestoreConfirmation = new DevExpress.XtraWizard.WizardPage();
            this.label_NoErpBaseInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.check_NoErpBaseYesRestoreBackup = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            this.opBindingSource = new Optima.Common.View.WinForms.Components.OpBindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainWizard)).BeginInit();
            this.mainWizard.SuspendLayout();
            this.page_ConfigServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_Uprawnienia)).BeginInit();
            this.group_Uprawnienia.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_serverPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_serverUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_pageConfigServer_autentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.drop_configServerServerNames.Properties)).BeginInit();
            this.page_ServerAutenticationMethod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_userPermission)).BeginInit();
            this.group_userPermission.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_Server_Password.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_Server_UserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_Server_Autentication.Properties)).BeginInit();
            this.page_RestoreConfirmation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup.Properties)).BeginInit();
            this.page_RestoreFirmStartPage.SuspendLayout();
            this.page_SourceFileName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sourceFilePicker)).BeginInit();
            this.page_DatabaseName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_databaseDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_databaseName.Properties)).BeginInit();
            this.page_Summary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_disableAnotherOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_disableAnotherOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_configSqlServerInfo)).BeginInit();
            this.group_configSqlServerInfo.SuspendLayout();
            this.page_backupFirmStartPage.SuspendLayout();
            this.page_backupVerify.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opTextArea1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBackUpVerify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBackUpVerify.Properties)).BeginInit();
            this.page_backupSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_BackupSummary)).BeginInit();
            this.group_BackupSummary.SuspendLayout();
            this.page_backupContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioBackupMode.Properties)).BeginInit();
            this.page_backupLocalOrIBard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.opRadioGroup1.Properties)).BeginInit();
            this.page_FirmDestinationFileName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ibardImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firmDestinationFilePicker)).BeginInit();
            this.page_ConfigDestinationFileName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ibardImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configDestinationFilePicker)).BeginInit();
            this.page_ServerConfigAutenticationMethod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_userConfigPermission)).BeginInit();
            this.group_userConfigPermission.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_ServerConfig_Password.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_ServerConfig_UserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_ServerConfig_Autentication.Properties)).BeginInit();
            this.page_NoErpBaseRestoreConfirmation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_NoErpBaseYesRestoreBackup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_NoErpBaseYesRestoreBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.opRibbonSubItem1,
            this.uxZestawienie,
            this.opRibbonSubItem2,
            this.opRibbonSubItem3,
            this.opRibbonSubItem4});
            this.uxRibbon.MaxItemId = 11;
            this.uxRibbon.PageAnimationLength = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxPopupMenu
            // 
            this.uxPopupMenu.Name = "uxPopupMenu";
            this.uxPopupMenu.Ribbon = this.uxRibbon;
            // 
            // opRibbonSubItem1
            // 
            resources.ApplyResources(this.opRibbonSubItem1, "opRibbonSubItem1");
            this.opRibbonSubItem1.Id = 6;
            this.opRibbonSubItem1.Name = "opRibbonSubItem1";
            // 
            // uxZestawienie
            // 
            resources.ApplyResources(this.uxZestawienie, "uxZestawienie");
            this.uxZestawienie.Id = 7;
            this.uxZestawienie.Name = "uxZestawienie";
            // 
            // opRibbonSubItem2
            // 
            resources.ApplyResources(this.opRibbonSubItem2, "opRibbonSubItem2");
            this.opRibbonSubItem2.Id = 8;
            this.opRibbonSubItem2.Name = "opRibbonSubItem2";
            // 
            // opRibbonSubItem3
            // 
            resources.ApplyResources(this.opRibbonSubItem3, "opRibbonSubItem3");
            this.opRibbonSubItem3.Id = 9;
            this.opRibbonSubItem3.Name = "opRibbonSubItem3";
            // 
            // opRibbonSubItem4
            // 
            resources.ApplyResources(this.opRibbonSubItem4, "opRibbonSubItem4");
            this.opRibbonSubItem4.Id = 10;
            this.opRibbonSubItem4.Name = "opRibbonSubItem4";
            // 
            // mainWizard
            // 
            this.mainWizard.Appearance.ExteriorPageTitle.Options.UseTextOptions = true;
            this.mainWizard.Appearance.ExteriorPageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.mainWizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("mainWizard.Appearance.PageTitle.Font")));
            this.mainWizard.Appearance.PageTitle.Options.UseFont = true;
            this.mainWizard.Appearance.PageTitle.Options.UseTextOptions = true;
            this.mainWizard.Appearance.PageTitle.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.mainWizard.Appearance.PageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.mainWizard, "mainWizard");
            this.mainWizard.Controls.Add(this.page_ConfigServer);
            this.mainWizard.Controls.Add(this.page_ServerAutenticationMethod);
            this.mainWizard.Controls.Add(this.page_RestoreConfirmation);
            this.mainWizard.Controls.Add(this.page_firstFakePage);
            this.mainWizard.Controls.Add(this.page_RestoreFirmStartPage);
            this.mainWizard.Controls.Add(this.page_SourceFileName);
            this.mainWizard.Controls.Add(this.page_DatabaseName);
            this.mainWizard.Controls.Add(this.page_Summary);
            this.mainWizard.Controls.Add(this.page_backupFirmStartPage);
            this.mainWizard.Controls.Add(this.page_backupVerify);
            this.mainWizard.Controls.Add(this.page_backupSummary);
            this.mainWizard.Controls.Add(this.page_backupContent);
            this.mainWizard.Controls.Add(this.page_backupLocalOrIBard);
            this.mainWizard.Controls.Add(this.page_FirmDestinationFileName);
            this.mainWizard.Controls.Add(this.page_ConfigDestinationFileName);
            this.mainWizard.Controls.Add(this.page_ServerConfigAutenticationMethod);
            this.mainWizard.Controls.Add(this.page_NoErpBaseRestoreConfirmation);
            this.mainWizard.HelpVisible = true;
            this.uxHotKeyProvider.SetHotKey(this.mainWizard, System.Windows.Forms.Keys.F1);
            this.mainWizard.ImageOptions.Layout = System.Windows.Forms.ImageLayout.None;
            this.mainWizard.Name = "mainWizard";
            this.mainWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.page_firstFakePage,
            this.page_RestoreFirmStartPage,
            this.page_ConfigServer,
            this.page_SourceFileName,
            this.page_ServerAutenticationMethod,
            this.page_ServerConfigAutenticationMethod,
            this.page_RestoreConfirmation,
            this.page_NoErpBaseRestoreConfirmation,
            this.page_DatabaseName,
            this.page_Summary,
            this.page_backupFirmStartPage,
            this.page_backupVerify,
            this.page_backupContent,
            this.page_backupLocalOrIBard,
            this.page_FirmDestinationFileName,
            this.page_ConfigDestinationFileName,
            this.page_backupSummary});
            this.mainWizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.OnWizardCancelClick);
            this.mainWizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.OnWizardFinishClick);
            this.mainWizard.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.OnWizardButtonClicked);
            this.mainWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.OnCustomizeButtons);
            // 
            // page_ConfigServer
            // 
            this.page_ConfigServer.CausesValidation = true;
            this.page_ConfigServer.Controls.Add(this.group_Uprawnienia);
            this.page_ConfigServer.Controls.Add(this.label_uprawnieni);
            this.page_ConfigServer.Controls.Add(this.drop_configServerServerNames);
            this.page_ConfigServer.Controls.Add(this.label_serverSql);
            this.page_ConfigServer.Controls.Add(this.label_configServerErpName);
            resources.ApplyResources(this.page_ConfigServer, "page_ConfigServer");
            this.page_ConfigServer.Name = "page_ConfigServer";
            // 
            // group_Uprawnienia
            // 
            this.group_Uprawnienia.CollapsingEnabled = false;
            this.group_Uprawnienia.Controls.Add(this.label_userPass);
            this.group_Uprawnienia.Controls.Add(this.label_userName);
            this.group_Uprawnienia.Controls.Add(this.text_serverPassword);
            this.group_Uprawnienia.Controls.Add(this.text_serverUserName);
            this.group_Uprawnienia.Controls.Add(this.group_pageConfigServer_autentication);
            resources.ApplyResources(this.group_Uprawnienia, "group_Uprawnienia");
            this.group_Uprawnienia.Name = "group_Uprawnienia";
            this.group_Uprawnienia.TopDownCollapse = false;
            // 
            // label_userPass
            // 
            resources.ApplyResources(this.label_userPass, "label_userPass");
            this.label_userPass.Name = "label_userPass";
            // 
            // label_userName
            // 
            resources.ApplyResources(this.label_userName, "label_userName");
            this.label_userName.Name = "label_userName";
            // 
            // text_serverPassword
            // 
            resources.ApplyResources(this.text_serverPassword, "text_serverPassword");
            this.text_serverPassword.MenuManager = this.uxRibbon;
            this.text_serverPassword.Name = "text_serverPassword";
            this.text_serverPassword.Properties.UseSystemPasswordChar = true;
            // 
            // text_serverUserName
            // 
            resources.ApplyResources(this.text_serverUserName, "text_serverUserName");
            this.text_serverUserName.MenuManager = this.uxRibbon;
            this.text_serverUserName.Name = "text_serverUserName";
            // 
            // group_pageConfigServer_autentication
            // 
            resources.ApplyResources(this.group_pageConfigServer_autentication, "group_pageConfigServer_autentication");
            this.group_pageConfigServer_autentication.Name = "group_pageConfigServer_autentication";
            this.group_pageConfigServer_autentication.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.group_pageConfigServer_autentication.Properties.Appearance.Options.UseBackColor = true;
            this.group_pageConfigServer_autentication.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.group_pageConfigServer_autentication.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.radio_AutoryzacjaNT,
            this.radio_AutoryzacjaSQL});
            // 
            // radio_AutoryzacjaNT
            // 
            resources.ApplyResources(this.radio_AutoryzacjaNT, "radio_AutoryzacjaNT");
            this.radio_AutoryzacjaNT.Value = 1;
            // 
            // radio_AutoryzacjaSQL
            // 
            resources.ApplyResources(this.radio_AutoryzacjaSQL, "radio_AutoryzacjaSQL");
            this.radio_AutoryzacjaSQL.Value = 2;
            // 
            // label_uprawnieni
            // 
            resources.ApplyResources(this.label_uprawnieni, "label_uprawnieni");
            this.label_uprawnieni.Name = "label_uprawnieni";
            // 
            // drop_configServerServerNames
            // 
            this.drop_configServerServerNames.EnterMoveNextControl = true;
            resources.ApplyResources(this.drop_configServerServerNames, "drop_configServerServerNames");
            this.drop_configServerServerNames.MenuManager = this.uxRibbon;
            this.drop_configServerServerNames.Name = "drop_configServerServerNames";
            this.drop_configServerServerNames.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("drop_configServerServerNames.Properties.Buttons"))))});
            this.drop_configServerServerNames.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.drop_configServerServerNames.Properties.ValidateOnEnterKey = false;
            this.drop_configServerServerNames.ToolTipController = this.toolTipController;
            this.toolTipController.AutoPopDelay = 10000;
            // 
            // label_serverSql
            // 
            resources.ApplyResources(this.label_serverSql, "label_serverSql");
            this.label_serverSql.Name = "label_serverSql";
            // 
            // label_configServerErpName
            // 
            resources.ApplyResources(this.label_configServerErpName, "label_configServerErpName");
            this.label_configServerErpName.Name = "label_configServerErpName";
            // 
            // page_ServerAutenticationMethod
            // 
            this.page_ServerAutenticationMethod.Controls.Add(this.group_userPermission);
            this.page_ServerAutenticationMethod.Controls.Add(this.label_rcInfo1);
            resources.ApplyResources(this.page_ServerAutenticationMethod, "page_ServerAutenticationMethod");
            this.page_ServerAutenticationMethod.Name = "page_ServerAutenticationMethod";
            // 
            // group_userPermission
            // 
            this.group_userPermission.Controls.Add(this.text_Server_Password);
            this.group_userPermission.Controls.Add(this.text_Server_UserName);
            this.group_userPermission.Controls.Add(this.label_rcPassword);
            this.group_userPermission.Controls.Add(this.label_rcUserName);
            this.group_userPermission.Controls.Add(this.group_Server_Autentication);
            resources.ApplyResources(this.group_userPermission, "group_userPermission");
            this.group_userPermission.Name = "group_userPermission";
            // 
            // text_Server_Password
            // 
            resources.ApplyResources(this.text_Server_Password, "text_Server_Password");
            this.text_Server_Password.MenuManager = this.uxRibbon;
            this.text_Server_Password.Name = "text_Server_Password";
            this.text_Server_Password.Properties.UseSystemPasswordChar = true;
            // 
            // text_Server_UserName
            // 
            resources.ApplyResources(this.text_Server_UserName, "text_Server_UserName");
            this.text_Server_UserName.MenuManager = this.uxRibbon;
            this.text_Server_UserName.Name = "text_Server_UserName";
            // 
            // label_rcPassword
            // 
            resources.ApplyResources(this.label_rcPassword, "label_rcPassword");
            this.label_rcPassword.Name = "label_rcPassword";
            // 
            // label_rcUserName
            // 
            resources.ApplyResources(this.label_rcUserName, "label_rcUserName");
            this.label_rcUserName.Name = "label_rcUserName";
            // 
            // group_Server_Autentication
            // 
            resources.ApplyResources(this.group_Server_Autentication, "group_Server_Autentication");
            this.group_Server_Autentication.Name = "group_Server_Autentication";
            this.group_Server_Autentication.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.group_Server_Autentication.Properties.Appearance.Options.UseBackColor = true;
            this.group_Server_Autentication.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.group_Server_Autentication.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.radio_DomainNT,
            this.radio_serverSQL});
            // 
            // radio_DomainNT
            // 
            resources.ApplyResources(this.radio_DomainNT, "radio_DomainNT");
            this.radio_DomainNT.Value = 1;
            // 
            // radio_serverSQL
            // 
            resources.ApplyResources(this.radio_serverSQL, "radio_serverSQL");
            this.radio_serverSQL.Value = 2;
            // 
            // label_rcInfo1
            // 
            resources.ApplyResources(this.label_rcInfo1, "label_rcInfo1");
            this.label_rcInfo1.Name = "label_rcInfo1";
            // 
            // page_RestoreConfirmation
            // 
            this.page_RestoreConfirmation.Controls.Add(this.check_YesRestoreBackup);
            this.page_RestoreConfirmation.Controls.Add(this.label_restoreDatabaseInfo);
            resources.ApplyResources(this.page_RestoreConfirmation, "page_RestoreConfirmation");
            this.page_RestoreConfirmation.Name = "page_RestoreConfirmation";
            // 
            // check_YesRestoreBackup
            // 
            resources.ApplyResources(this.check_YesRestoreBackup, "check_YesRestoreBackup");
            this.check_YesRestoreBackup.MenuManager = this.uxRibbon;
            this.check_YesRestoreBackup.Name = "check_YesRestoreBackup";
            this.check_YesRestoreBackup.Properties.Caption = resources.GetString("check_YesRestoreBackup.Properties.Caption");
            // 
            // label_restoreDatabaseInfo
            // 
            resources.ApplyResources(this.label_restoreDatabaseInfo, "label_restoreDatabaseInfo");
            this.label_restoreDatabaseInfo.Name = "label_restoreDatabaseInfo";
            // 
            // page_firstFakePage
            // 
            resources.ApplyResources(this.page_firstFakePage, "page_firstFakePage");
            this.page_firstFakePage.Name = "page_firstFakePage";
            // 
            // page_RestoreFirmStartPage
            // 
            this.page_RestoreFirmStartPage.Controls.Add(this.label_configInfo3);
            this.page_RestoreFirmStartPage.Controls.Add(this.label_configInfo2);
            this.page_RestoreFirmStartPage.Controls.Add(this.label_configInfo1);
            resources.ApplyResources(this.page_RestoreFirmStartPage, "page_RestoreFirmStartPage");
            this.page_RestoreFirmStartPage.Name = "page_RestoreFirmStartPage";
            // 
            // label_configInfo3
            // 
            resources.ApplyResources(this.label_configInfo3, "label_configInfo3");
            this.label_configInfo3.Name = "label_configInfo3";
            // 
            // label_configInfo2
            // 
            resources.ApplyResources(this.label_configInfo2, "label_configInfo2");
            this.label_configInfo2.Name = "label_configInfo2";
            // 
            // label_configInfo1
            // 
            resources.ApplyResources(this.label_configInfo1, "label_configInfo1");
            this.label_configInfo1.Name = "label_configInfo1";
            // 
            // page_SourceFileName
            // 
            this.page_SourceFileName.Controls.Add(this.sourceFilePicker);
            this.page_SourceFileName.Controls.Add(this.label_enterBackupFileName);
            this.page_SourceFileName.Controls.Add(this.opLabel3);
            this.page_SourceFileName.Controls.Add(this.label_backupFileInfo1);
            resources.ApplyResources(this.page_SourceFileName, "page_SourceFileName");
            this.page_SourceFileName.Name = "page_SourceFileName";
            // 
            // sourceFilePicker
            // 
            this.sourceFilePicker.Appearance.Options.UseBackColor = true;
            this.sourceFilePicker.ContainerControl = this;
            this.sourceFilePicker.ContextMode = (int)Optima.Common.View.WinForms.Settings.View.ControlSettingContextMode.MultipleConnections;
            this.sourceFilePicker.DefaultPath = "";
            resources.ApplyResources(this.sourceFilePicker, "sourceFilePicker");
            this.sourceFilePicker.Name = "sourceFilePicker";
            this.sourceFilePicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
            this.sourceFilePicker.UseDataFromTerminalClient = false;
            this.sourceFilePicker.ValidatePathExists = Optima.Common.View.WinForms.Controls.PathValidation.TrueIgnoreSettings;
            this.sourceFilePicker.ValidateSelectedPath = true;
            // 
            // label_enterBackupFileName
            // 
            resources.ApplyResources(this.label_enterBackupFileName, "label_enterBackupFileName");
            this.label_enterBackupFileName.Name = "label_enterBackupFileName";
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // label_backupFileInfo1
            // 
            resources.ApplyResources(this.label_backupFileInfo1, "label_backupFileInfo1");
            this.label_backupFileInfo1.Name = "label_backupFileInfo1";
            // 
            // page_DatabaseName
            // 
            this.page_DatabaseName.Controls.Add(this.text_databaseDescription);
            this.page_DatabaseName.Controls.Add(this.opLabel19);
            this.page_DatabaseName.Controls.Add(this.opLabel1);
            this.page_DatabaseName.Controls.Add(this.text_databaseName);
            this.page_DatabaseName.Controls.Add(this.label_databaseName);
            this.page_DatabaseName.Controls.Add(this.label_databaseInfo3);
            resources.ApplyResources(this.page_DatabaseName, "page_DatabaseName");
            this.page_DatabaseName.Name = "page_DatabaseName";
            // 
            // text_databaseDescription
            // 
            resources.ApplyResources(this.text_databaseDescription, "text_databaseDescription");
            this.text_databaseDescription.MenuManager = this.uxRibbon;
            this.text_databaseDescription.Name = "text_databaseDescription";
            this.text_databaseDescription.Properties.MaxLength = 100;
            // 
            // opLabel19
            // 
            resources.ApplyResources(this.opLabel19, "opLabel19");
            this.opLabel19.Name = "opLabel19";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // text_databaseName
            // 
            resources.ApplyResources(this.text_databaseName, "text_databaseName");
            this.text_databaseName.MenuManager = this.uxRibbon;
            this.text_databaseName.Name = "text_databaseName";
            this.text_databaseName.Properties.MaskSettings.Set("placeholder", '\0');
            this.text_databaseName.Properties.MaxLength = 100;
            // 
            // label_databaseName
            // 
            resources.ApplyResources(this.label_databaseName, "label_databaseName");
            this.label_databaseName.Name = "label_databaseName";
            // 
            // label_databaseInfo3
            // 
            resources.ApplyResources(this.label_databaseInfo3, "label_databaseInfo3");
            this.label_databaseInfo3.Name = "label_databaseInfo3";
            // 
            // page_Summary
            // 
            this.page_Summary.Controls.Add(this.check_disableAnotherOperator);
            this.page_Summary.Controls.Add(this.group_configSqlServerInfo);
            this.page_Summary.Controls.Add(this.label_testInfo1);
            resources.ApplyResources(this.page_Summary, "page_Summary");
            this.page_Summary.Name = "page_Summary";
            // 
            // check_disableAnotherOperator
            // 
            resources.ApplyResources(this.check_disableAnotherOperator, "check_disableAnotherOperator");
            this.check_disableAnotherOperator.MenuManager = this.uxRibbon;
            this.check_disableAnotherOperator.Name = "check_disableAnotherOperator";
            this.check_disableAnotherOperator.Properties.AutoWidth = true;
            this.check_disableAnotherOperator.Properties.Caption = resources.GetString("check_disableAnotherOperator.Properties.Caption");
            // 
            // group_configSqlServerInfo
            // 
            this.group_configSqlServerInfo.CollapsingEnabled = false;
            this.group_configSqlServerInfo.Controls.Add(this.opLabel18);
            this.group_configSqlServerInfo.Controls.Add(this.label_configBackapFileName_Value);
            this.group_configSqlServerInfo.Controls.Add(this.label_configDatabaseName_Value);
            this.group_configSqlServerInfo.Controls.Add(this.label_configServerSql_value);
            this.group_configSqlServerInfo.Controls.Add(this.label_configBackapFileName);
            this.group_configSqlServerInfo.Controls.Add(this.label_configDaatabaseName);
            this.group_configSqlServerInfo.Controls.Add(this.label_configServerSql);
            this.group_configSqlServerInfo.Controls.Add(this.label_configInfo_Value);
            resources.ApplyResources(this.group_configSqlServerInfo, "group_configSqlServerInfo");
            this.group_configSqlServerInfo.Name = "group_configSqlServerInfo";
            // 
            // opLabel18
            // 
            resources.ApplyResources(this.opLabel18, "opLabel18");
            this.opLabel18.Name = "opLabel18";
            // 
            // label_configBackapFileName_Value
            // 
            resources.ApplyResources(this.label_configBackapFileName_Value, "label_configBackapFileName_Value");
            this.label_configBackapFileName_Value.AutoEllipsis = true;
            this.label_configBackapFileName_Value.Name = "label_configBackapFileName_Value";
            // 
            // label_configDatabaseName_Value
            // 
            resources.ApplyResources(this.label_configDatabaseName_Value, "label_configDatabaseName_Value");
            this.label_configDatabaseName_Value.AutoEllipsis = true;
            this.label_configDatabaseName_Value.Name = "label_configDatabaseName_Value";
            // 
            // label_configServerSql_value
            // 
            resources.ApplyResources(this.label_configServerSql_value, "label_configServerSql_value");
            this.label_configServerSql_value.AutoEllipsis = true;
            this.label_configServerSql_value.Name = "label_configServerSql_value";
            // 
            // label_configBackapFileName
            // 
            resources.ApplyResources(this.label_configBackapFileName, "label_configBackapFileName");
            this.label_configBackapFileName.Name = "label_configBackapFileName";
            // 
            // label_configDaatabaseName
            // 
            resources.ApplyResources(this.label_configDaatabaseName, "label_configDaatabaseName");
            this.label_configDaatabaseName.Name = "label_configDaatabaseName";
            // 
            // label_configServerSql
            // 
            resources.ApplyResources(this.label_configServerSql, "label_configServerSql");
            this.label_configServerSql.Name = "label_configServerSql";
            // 
            // label_configInfo_Value
            // 
            resources.ApplyResources(this.label_configInfo_Value, "label_configInfo_Value");
            this.label_configInfo_Value.AutoEllipsis = true;
            this.label_configInfo_Value.Name = "label_configInfo_Value";
            // 
            // label_testInfo1
            // 
            resources.ApplyResources(this.label_testInfo1, "label_testInfo1");
            this.label_testInfo1.Name = "label_testInfo1";
            // 
            // page_backupFirmStartPage
            // 
            this.page_backupFirmStartPage.Controls.Add(this.label_backupInfo3);
            this.page_backupFirmStartPage.Controls.Add(this.label_backupInfo2);
            this.page_backupFirmStartPage.Controls.Add(this.label_backupInfo1);
            resources.ApplyResources(this.page_backupFirmStartPage, "page_backupFirmStartPage");
            this.page_backupFirmStartPage.Name = "page_backupFirmStartPage";
            // 
            // label_backupInfo3
            // 
            resources.ApplyResources(this.label_backupInfo3, "label_backupInfo3");
            this.label_backupInfo3.Name = "label_backupInfo3";
            // 
            // label_backupInfo2
            // 
            resources.ApplyResources(this.label_backupInfo2, "label_backupInfo2");
            this.label_backupInfo2.Name = "label_backupInfo2";
            // 
            // label_backupInfo1
            // 
            resources.ApplyResources(this.label_backupInfo1, "label_backupInfo1");
            this.label_backupInfo1.Name = "label_backupInfo1";
            // 
            // page_backupVerify
            // 
            this.page_backupVerify.Controls.Add(this.opTextArea1);
            this.page_backupVerify.Controls.Add(this.opLabel10);
            this.page_backupVerify.Controls.Add(this.checkBackUpVerify);
            this.page_backupVerify.Controls.Add(this.opLabel9);
            resources.ApplyResources(this.page_backupVerify, "page_backupVerify");
            this.page_backupVerify.Name = "page_backupVerify";
            // 
            // opTextArea1
            // 
            resources.ApplyResources(this.opTextArea1, "opTextArea1");
            this.opTextArea1.MenuManager = this.uxRibbon;
            this.opTextArea1.Name = "opTextArea1";
            // 
            // opLabel10
            // 
            this.opLabel10.AllowHtmlString = true;
            this.opLabel10.Appearance.Options.UseTextOptions = true;
            this.opLabel10.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel10, "opLabel10");
            this.opLabel10.Name = "opLabel10";
            // 
            // checkBackUpVerify
            // 
            resources.ApplyResources(this.checkBackUpVerify, "checkBackUpVerify");
            this.checkBackUpVerify.MenuManager = this.uxRibbon;
            this.checkBackUpVerify.Name = "checkBackUpVerify";
            this.checkBackUpVerify.Properties.Caption = resources.GetString("checkBackUpVerify.Properties.Caption");
            // 
            // opLabel9
            // 
            this.opLabel9.AllowHtmlString = true;
            this.opLabel9.Appearance.Options.UseTextOptions = true;
            this.opLabel9.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel9, "opLabel9");
            this.opLabel9.Name = "opLabel9";
            // 
            // page_backupSummary
            // 
            this.page_backupSummary.Controls.Add(this.group_BackupSummary);
            this.page_backupSummary.Controls.Add(this.label_BackupTestPage_03);
            this.page_backupSummary.Controls.Add(this.label_BackupTestPage_02);
            resources.ApplyResources(this.page_backupSummary, "page_backupSummary");
            this.page_backupSummary.Name = "page_backupSummary";
            // 
            // group_BackupSummary
            // 
            this.group_BackupSummary.CollapsingEnabled = false;
            this.group_BackupSummary.Controls.Add(this.label_BackupSummary_Configuration_FileName);
            this.group_BackupSummary.Controls.Add(this.label_BackupSummary_Configuration);
            this.group_BackupSummary.Controls.Add(this.label_BackupSummary_FileName);
            this.group_BackupSummary.Controls.Add(this.label_BackupSummary_Database);
            this.group_BackupSummary.Controls.Add(this.label_BackupSummary_Info);
            this.group_BackupSummary.Controls.Add(this.label_BackupTestPage_07);
            this.group_BackupSummary.Controls.Add(this.label_BackupTestPage_06);
            this.group_BackupSummary.Controls.Add(this.label_BackupTestPage_05);
            this.group_BackupSummary.Controls.Add(this.label_BackupTestPage_04);
            resources.ApplyResources(this.group_BackupSummary, "group_BackupSummary");
            this.group_BackupSummary.Name = "group_BackupSummary";
            // 
            // label_BackupSummary_Configuration_FileName
            // 
            resources.ApplyResources(this.label_BackupSummary_Configuration_FileName, "label_BackupSummary_Configuration_FileName");
            this.label_BackupSummary_Configuration_FileName.AutoEllipsis = true;
            this.label_BackupSummary_Configuration_FileName.Name = "label_BackupSummary_Configuration_FileName";
            // 
            // label_BackupSummary_Configuration
            // 
            resources.ApplyResources(this.label_BackupSummary_Configuration, "label_BackupSummary_Configuration");
            this.label_BackupSummary_Configuration.AutoEllipsis = true;
            this.label_BackupSummary_Configuration.Name = "label_BackupSummary_Configuration";
            // 
            // label_BackupSummary_FileName
            // 
            resources.ApplyResources(this.label_BackupSummary_FileName, "label_BackupSummary_FileName");
            this.label_BackupSummary_FileName.AutoEllipsis = true;
            this.label_BackupSummary_FileName.Name = "label_BackupSummary_FileName";
            // 
            // label_BackupSummary_Database
            // 
            resources.ApplyResources(this.label_BackupSummary_Database, "label_BackupSummary_Database");
            this.label_BackupSummary_Database.AutoEllipsis = true;
            this.label_BackupSummary_Database.Name = "label_BackupSummary_Database";
            // 
            // label_BackupSummary_Info
            // 
            resources.ApplyResources(this.label_BackupSummary_Info, "label_BackupSummary_Info");
            this.label_BackupSummary_Info.AutoEllipsis = true;
            this.label_BackupSummary_Info.Name = "label_BackupSummary_Info";
            // 
            // label_BackupTestPage_07
            // 
            resources.ApplyResources(this.label_BackupTestPage_07, "label_BackupTestPage_07");
            this.label_BackupTestPage_07.Name = "label_BackupTestPage_07";
            // 
            // label_BackupTestPage_06
            // 
            resources.ApplyResources(this.label_BackupTestPage_06, "label_BackupTestPage_06");
            this.label_BackupTestPage_06.Name = "label_BackupTestPage_06";
            // 
            // label_BackupTestPage_05
            // 
            resources.ApplyResources(this.label_BackupTestPage_05, "label_BackupTestPage_05");
            this.label_BackupTestPage_05.Name = "label_BackupTestPage_05";
            // 
            // label_BackupTestPage_04
            // 
            resources.ApplyResources(this.label_BackupTestPage_04, "label_BackupTestPage_04");
            this.label_BackupTestPage_04.Name = "label_BackupTestPage_04";
            // 
            // label_BackupTestPage_03
            // 
            this.label_BackupTestPage_03.AllowHtmlString = true;
            this.label_BackupTestPage_03.Appearance.Options.UseTextOptions = true;
            this.label_BackupTestPage_03.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.label_BackupTestPage_03, "label_BackupTestPage_03");
            this.label_BackupTestPage_03.Name = "label_BackupTestPage_03";
            // 
            // label_BackupTestPage_02
            // 
            this.label_BackupTestPage_02.AllowHtmlString = true;
            this.label_BackupTestPage_02.Appearance.Options.UseTextOptions = true;
            this.label_BackupTestPage_02.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.label_BackupTestPage_02, "label_BackupTestPage_02");
            this.label_BackupTestPage_02.Name = "label_BackupTestPage_02";
            // 
            // page_backupContent
            // 
            this.page_backupContent.Controls.Add(this.radioBackupMode);
            this.page_backupContent.Controls.Add(this.opLabel4);
            resources.ApplyResources(this.page_backupContent, "page_backupContent");
            this.page_backupContent.Name = "page_backupContent";
            // 
            // radioBackupMode
            // 
            resources.ApplyResources(this.radioBackupMode, "radioBackupMode");
            this.radioBackupMode.Name = "radioBackupMode";
            this.radioBackupMode.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioBackupMode.Properties.Appearance.Options.UseBackColor = true;
            this.radioBackupMode.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioBackupMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.backupModeMainAndConfig,
            this.backupModeOnlyMain,
            this.backupModeOnlyConfig});
            // 
            // backupModeMainAndConfig
            // 
            resources.ApplyResources(this.backupModeMainAndConfig, "backupModeMainAndConfig");
            this.backupModeMainAndConfig.Value = 0;
            // 
            // backupModeOnlyMain
            // 
            resources.ApplyResources(this.backupModeOnlyMain, "backupModeOnlyMain");
            this.backupModeOnlyMain.Value = 1;
            // 
            // backupModeOnlyConfig
            // 
            resources.ApplyResources(this.backupModeOnlyConfig, "backupModeOnlyConfig");
            this.backupModeOnlyConfig.Value = 2;
            // 
            // opLabel4
            // 
            this.opLabel4.AllowHtmlString = true;
            this.opLabel4.Appearance.Options.UseTextOptions = true;
            this.opLabel4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.opLabel4, "opLabel4");
            this.opLabel4.Name = "opLabel4";
            // 
            // page_backupLocalOrIBard
            // 
            this.page_backupLocalOrIBard.Controls.Add(this.opRadioGroup1);
            this.page_backupLocalOrIBard.Controls.Add(this.opLabel8);
            this.page_backupLocalOrIBard.Controls.Add(this.opLabel7);
            resources.ApplyResources(this.page_backupLocalOrIBard, "page_backupLocalOrIBard");
            this.page_backupLocalOrIBard.Name = "page_backupLocalOrIBard";
            // 
            // opRadioGroup1
            // 
            resources.ApplyResources(this.opRadioGroup1, "opRadioGroup1");
            this.opRadioGroup1.Name = "opRadioGroup1";
            this.opRadioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.opRadioGroup1.Properties.Appearance.Options.UseBackColor = true;
            this.opRadioGroup1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.opRadioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItem1,
            this.opRadioGroupItem2});
            // 
            // opRadioGroupItem1
            // 
            resources.ApplyResources(this.opRadioGroupItem1, "opRadioGroupItem1");
            // 
            // opRadioGroupItem2
            // 
            resources.ApplyResources(this.opRadioGroupItem2, "opRadioGroupItem2");
            // 
            // opLabel8
            // 
            resources.ApplyResources(this.opLabel8, "opLabel8");
            this.opLabel8.Name = "opLabel8";
            // 
            // opLabel7
            // 
            resources.ApplyResources(this.opLabel7, "opLabel7");
            this.opLabel7.Name = "opLabel7";
            // 
            // page_FirmDestinationFileName
            // 
            this.page_FirmDestinationFileName.Controls.Add(this.ibardLink1);
            this.page_FirmDestinationFileName.Controls.Add(this.ibardImage1);
            this.page_FirmDestinationFileName.Controls.Add(this.firmDestinationFilePicker);
            this.page_FirmDestinationFileName.Controls.Add(this.opLabel2);
            this.page_FirmDestinationFileName.Controls.Add(this.opLabel5);
            this.page_FirmDestinationFileName.Controls.Add(this.opLabel11);
            resources.ApplyResources(this.page_FirmDestinationFileName, "page_FirmDestinationFileName");
            this.page_FirmDestinationFileName.Name = "page_FirmDestinationFileName";
            // 
            // ibardLink1
            // 
            resources.ApplyResources(this.ibardLink1, "ibardLink1");
            this.ibardLink1.Name = "ibardLink1";
            this.ibardLink1.TabStop = true;
            // 
            // ibardImage1
            // 
            resources.ApplyResources(this.ibardImage1, "ibardImage1");
            this.ibardImage1.Name = "ibardImage1";
            this.ibardImage1.TabStop = false;
            // 
            // firmDestinationFilePicker
            // 
            this.firmDestinationFilePicker.Appearance.Options.UseBackColor = true;
            this.firmDestinationFilePicker.CheckFileExists = DevExpress.Utils.DefaultBoolean.False;
            this.firmDestinationFilePicker.ContainerControl = this;
            this.firmDestinationFilePicker.ContextMode = (int)Optima.Common.View.WinForms.Settings.View.ControlSettingContextMode.MultipleConnections;
            this.firmDestinationFilePicker.DefaultPath = "";
            resources.ApplyResources(this.firmDestinationFilePicker, "firmDestinationFilePicker");
            this.firmDestinationFilePicker.Name = "firmDestinationFilePicker";
            this.firmDestinationFilePicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
            this.firmDestinationFilePicker.UseDataFromTerminalClient = false;
            this.firmDestinationFilePicker.ValidatePathExists = Optima.Common.View.WinForms.Controls.PathValidation.TrueIgnoreSettings;
            this.firmDestinationFilePicker.ValidateSelectedPath = true;
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.opLabel2.Name = "opLabel2";
            // 
            // opLabel5
            // 
            resources.ApplyResources(this.opLabel5, "opLabel5");
            this.opLabel5.Name = "opLabel5";
            // 
            // opLabel11
            // 
            resources.ApplyResources(this.opLabel11, "opLabel11");
            this.opLabel11.Name = "opLabel11";
            // 
            // page_ConfigDestinationFileName
            // 
            this.page_ConfigDestinationFileName.Controls.Add(this.ibardLink2);
            this.page_ConfigDestinationFileName.Controls.Add(this.ibardImage2);
            this.page_ConfigDestinationFileName.Controls.Add(this.configDestinationFilePicker);
            this.page_ConfigDestinationFileName.Controls.Add(this.opLabel12);
            this.page_ConfigDestinationFileName.Controls.Add(this.opLabel13);
            this.page_ConfigDestinationFileName.Controls.Add(this.opLabel14);
            resources.ApplyResources(this.page_ConfigDestinationFileName, "page_ConfigDestinationFileName");
            this.page_ConfigDestinationFileName.Name = "page_ConfigDestinationFileName";
            // 
            // ibardLink2
            // 
            resources.ApplyResources(this.ibardLink2, "ibardLink2");
            this.ibardLink2.Name = "ibardLink2";
            this.ibardLink2.TabStop = true;
            // 
            // ibardImage2
            // 
            resources.ApplyResources(this.ibardImage2, "ibardImage2");
            this.ibardImage2.Name = "ibardImage2";
            this.ibardImage2.TabStop = false;
            // 
            // configDestinationFilePicker
            // 
            this.configDestinationFilePicker.Appearance.Options.UseBackColor = true;
            this.configDestinationFilePicker.CheckFileExists = DevExpress.Utils.DefaultBoolean.False;
            this.configDestinationFilePicker.ContainerControl = this;
            this.configDestinationFilePicker.ContextMode = (int)Optima.Common.View.WinForms.Settings.View.ControlSettingContextMode.MultipleConnections;
            this.configDestinationFilePicker.DefaultPath = "";
            resources.ApplyResources(this.configDestinationFilePicker, "configDestinationFilePicker");
            this.configDestinationFilePicker.Name = "configDestinationFilePicker";
            this.configDestinationFilePicker.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
            this.configDestinationFilePicker.UseDataFromTerminalClient = false;
            this.configDestinationFilePicker.ValidatePathExists = Optima.Common.View.WinForms.Controls.PathValidation.TrueIgnoreSettings;
            this.configDestinationFilePicker.ValidateSelectedPath = true;
            // 
            // opLabel12
            // 
            resources.ApplyResources(this.opLabel12, "opLabel12");
            this.opLabel12.Name = "opLabel12";
            // 
            // opLabel13
            // 
            resources.ApplyResources(this.opLabel13, "opLabel13");
            this.opLabel13.Name = "opLabel13";
            // 
            // opLabel14
            // 
            resources.ApplyResources(this.opLabel14, "opLabel14");
            this.opLabel14.Name = "opLabel14";
            // 
            // page_ServerConfigAutenticationMethod
            // 
            this.page_ServerConfigAutenticationMethod.Controls.Add(this.group_userConfigPermission);
            this.page_ServerConfigAutenticationMethod.Controls.Add(this.opLabel17);
            resources.ApplyResources(this.page_ServerConfigAutenticationMethod, "page_ServerConfigAutenticationMethod");
            this.page_ServerConfigAutenticationMethod.Name = "page_ServerConfigAutenticationMethod";
            // 
            // group_userConfigPermission
            // 
            this.group_userConfigPermission.Controls.Add(this.text_ServerConfig_Password);
            this.group_userConfigPermission.Controls.Add(this.text_ServerConfig_UserName);
            this.group_userConfigPermission.Controls.Add(this.opLabel15);
            this.group_userConfigPermission.Controls.Add(this.opLabel16);
            this.group_userConfigPermission.Controls.Add(this.group_ServerConfig_Autentication);
            resources.ApplyResources(this.group_userConfigPermission, "group_userConfigPermission");
            this.group_userConfigPermission.Name = "group_userConfigPermission";
            // 
            // text_ServerConfig_Password
            // 
            resources.ApplyResources(this.text_ServerConfig_Password, "text_ServerConfig_Password");
            this.text_ServerConfig_Password.MenuManager = this.uxRibbon;
            this.text_ServerConfig_Password.Name = "text_ServerConfig_Password";
            this.text_ServerConfig_Password.Properties.UseSystemPasswordChar = true;
            // 
            // text_ServerConfig_UserName
            // 
            resources.ApplyResources(this.text_ServerConfig_UserName, "text_ServerConfig_UserName");
            this.text_ServerConfig_UserName.MenuManager = this.uxRibbon;
            this.text_ServerConfig_UserName.Name = "text_ServerConfig_UserName";
            // 
            // opLabel15
            // 
            resources.ApplyResources(this.opLabel15, "opLabel15");
            this.opLabel15.Name = "opLabel15";
            // 
            // opLabel16
            // 
            resources.ApplyResources(this.opLabel16, "opLabel16");
            this.opLabel16.Name = "opLabel16";
            // 
            // group_ServerConfig_Autentication
            // 
            resources.ApplyResources(this.group_ServerConfig_Autentication, "group_ServerConfig_Autentication");
            this.group_ServerConfig_Autentication.Name = "group_ServerConfig_Autentication";
            this.group_ServerConfig_Autentication.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.group_ServerConfig_Autentication.Properties.Appearance.Options.UseBackColor = true;
            this.group_ServerConfig_Autentication.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.group_ServerConfig_Autentication.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.opRadioGroupItem3,
            this.opRadioGroupItem4});
            // 
            // opRadioGroupItem3
            // 
            resources.ApplyResources(this.opRadioGroupItem3, "opRadioGroupItem3");
            this.opRadioGroupItem3.Value = 1;
            // 
            // opRadioGroupItem4
            // 
            resources.ApplyResources(this.opRadioGroupItem4, "opRadioGroupItem4");
            this.opRadioGroupItem4.Value = 2;
            // 
            // opLabel17
            // 
            resources.ApplyResources(this.opLabel17, "opLabel17");
            this.opLabel17.Name = "opLabel17";
            // 
            // page_NoErpBaseRestoreConfirmation
            // 
            this.page_NoErpBaseRestoreConfirmation.Controls.Add(this.label_NoErpBaseInfo);
            this.page_NoErpBaseRestoreConfirmation.Controls.Add(this.check_NoErpBaseYesRestoreBackup);
            resources.ApplyResources(this.page_NoErpBaseRestoreConfirmation, "page_NoErpBaseRestoreConfirmation");
            this.page_NoErpBaseRestoreConfirmation.Name = "page_NoErpBaseRestoreConfirmation";
            // 
            // label_NoErpBaseInfo
            // 
            this.label_NoErpBaseInfo.Appearance.Options.UseTextOptions = true;
            this.label_NoErpBaseInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.label_NoErpBaseInfo, "label_NoErpBaseInfo");
            this.label_NoErpBaseInfo.Name = "label_NoErpBaseInfo";
            // 
            // check_NoErpBaseYesRestoreBackup
            // 
            resources.ApplyResources(this.check_NoErpBaseYesRestoreBackup, "check_NoErpBaseYesRestoreBackup");
            this.check_NoErpBaseYesRestoreBackup.MenuManager = this.uxRibbon;
            this.check_NoErpBaseYesRestoreBackup.Name = "check_NoErpBaseYesRestoreBackup";
            this.check_NoErpBaseYesRestoreBackup.Properties.Caption = resources.GetString("check_NoErpBaseYesRestoreBackup.Properties.Caption");
            // 
            // opBindingSource
            // 
            this.opBindingSource.ContainerControl = this;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.mainWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "AllBaseSheet";
            this.Leave += new System.EventHandler(this.OnDatabaseNewCustomChoice);
            this.Controls.SetChildIndex(this.mainWizard, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainWizard)).EndInit();
            this.mainWizard.ResumeLayout(false);
            this.page_ConfigServer.ResumeLayout(false);
            this.page_ConfigServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.group_Uprawnienia)).EndInit();
            this.group_Uprawnienia.ResumeLayout(false);
            this.group_Uprawnienia.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_serverPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_serverUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_pageConfigServer_autentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.drop_configServerServerNames.Properties)).EndInit();
            this.page_ServerAutenticationMethod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.group_userPermission)).EndInit();
            this.group_userPermission.ResumeLayout(false);
            this.group_userPermission.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_Server_Password.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_Server_UserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_Server_Autentication.Properties)).EndInit();
            this.page_RestoreConfirmation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup)).EndInit();
            this.page_RestoreFirmStartPage.ResumeLayout(false);
            this.page_SourceFileName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sourceFilePicker)).EndInit();
            this.page_DatabaseName.ResumeLayout(false);
            this.page_DatabaseName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_databaseDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_databaseName.Properties)).EndInit();
            this.page_Summary.ResumeLayout(false);
            this.page_Summary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_disableAnotherOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_disableAnotherOperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_configSqlServerInfo)).EndInit();
            this.group_configSqlServerInfo.ResumeLayout(false);
            this.group_configSqlServerInfo.PerformLayout();
            this.page_backupFirmStartPage.ResumeLayout(false);
            this.page_backupVerify.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opTextArea1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBackUpVerify.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBackUpVerify)).EndInit();
            this.page_backupSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.group_BackupSummary)).EndInit();
            this.group_BackupSummary.ResumeLayout(false);
            this.group_BackupSummary.PerformLayout();
            this.page_backupContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioBackupMode.Properties)).EndInit();
            this.page_backupLocalOrIBard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.opRadioGroup1.Properties)).EndInit();
            this.page_FirmDestinationFileName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ibardImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firmDestinationFilePicker)).EndInit();
            this.page_ConfigDestinationFileName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ibardImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configDestinationFilePicker)).EndInit();
            this.page_ServerConfigAutenticationMethod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.group_userConfigPermission)).EndInit();
            this.group_userConfigPermission.ResumeLayout(false);
            this.group_userConfigPermission.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.text_ServerConfig_Password.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_ServerConfig_UserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_ServerConfig_Autentication.Properties)).EndInit();
            this.page_NoErpBaseRestoreConfirmation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.check_NoErpBaseYesRestoreBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_NoErpBaseYesRestoreBackup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private OpRibbonPageGroup uxRibbonPageGroup;
        private OpPopupMenu uxPopupMenu;
        private OpRibbonSubItem opRibbonSubItem1;
        private OpRibbonButton uxZestawienie;
        private OpRibbonSubItem opRibbonSubItem2;
        private OpRibbonSubItem opRibbonSubItem3;
        private OpRibbonSubItem opRibbonSubItem4;
        private WizardPage page_ConfigServer;
        private OpBindingSource opBindingSource;
        private WizardPage page_ServerAutenticationMethod;
        private WizardPage page_RestoreConfirmation;
        private OpLabel label_configServerErpName;
        private OpGroup group_Uprawnienia;
        private OpLabel label_userPass;
        private OpLabel label_userName;
        private OpTextBox text_serverPassword;
        private OpTextBox text_serverUserName;
        private OpRadioGroup group_pageConfigServer_autentication;
        private OpRadioGroupItem radio_AutoryzacjaNT;
        private OpRadioGroupItem radio_AutoryzacjaSQL;
        private OpLabel label_uprawnieni;
        private OpDropDown drop_configServerServerNames;
        private OpLabel label_serverSql;
        private OpLabel label_restoreDatabaseInfo;
        private OpCheckBox check_YesRestoreBackup;
        private OpGroup group_userPermission;
        private OpTextBox text_Server_Password;
        private OpTextBox text_Server_UserName;
        private OpLabel label_rcPassword;
        private OpLabel label_rcUserName;
        private OpRadioGroup group_Server_Autentication;
        private OpRadioGroupItem radio_DomainNT;
        private OpRadioGroupItem radio_serverSQL;
        private OpLabel label_rcInfo1;
        private WizardPage page_firstFakePage;
        private DevExpress.Utils.ToolTipController toolTipController;
        private WizardPage page_RestoreFirmStartPage;
        private OpLabel label_configInfo2;
        private OpLabel label_configInfo1;
        private WizardPage page_SourceFileName;
        private OpLabel label_backupFileInfo1;
        private OpLabel opLabel3;
        private OpLabel label_enterBackupFileName;
        private OpMultiSourceFilePicker sourceFilePicker;
        private WizardPage page_DatabaseName;
        private OpLabel label_databaseInfo3;
        private OpLabel label_databaseName;       
        private OpTextBox text_databaseName;
        private WizardPage page_Summary;
        private OpLabel label_testInfo1;
        private OpCheckBox check_disableAnotherOperator;
        private OpGroup group_configSqlServerInfo;
        private OpLabel label_configBackapFileName_Value;
        private OpLabel label_configDatabaseName_Value;
        private OpLabel label_configServerSql_value;
        private OpLabel label_configBackapFileName;
        private OpLabel label_configDaatabaseName;
        private OpLabel label_configServerSql;
        private OpLabel label_configInfo_Value;
        public OpWizard mainWizard;
        private OpLabel opLabel1;
        private OpLabel label_configInfo3;
        private WizardPage page_backupFirmStartPage;
        private OpLabel label_backupInfo3;
        private OpLabel label_backupInfo2;
        private OpLabel label_backupInfo1;
        private WizardPage page_backupVerify;
        private WizardPage page_backupSummary;
        private OpTextArea opTextArea1;
        private OpLabel opLabel10;
        private OpCheckBox checkBackUpVerify;
        private OpLabel opLabel9;
        private OpGroup group_BackupSummary;
        private OpLabel label_BackupSummary_Configuration_FileName;
        private OpLabel label_BackupSummary_Configuration;
        private OpLabel label_BackupSummary_FileName;
        private OpLabel label_BackupSummary_Database;
        private OpLabel label_BackupSummary_Info;
        private OpLabel label_BackupTestPage_07;
        private OpLabel label_BackupTestPage_06;
        private OpLabel label_BackupTestPage_05;
        private OpLabel label_BackupTestPage_04;
        private OpLabel label_BackupTestPage_03;
        private OpLabel label_BackupTestPage_02;
        private WizardPage page_backupContent;
        private OpRadioGroup radioBackupMode;
        private OpRadioGroupItem backupModeMainAndConfig;
        private OpRadioGroupItem backupModeOnlyMain;
        private OpRadioGroupItem backupModeOnlyConfig;
        private OpLabel opLabel4;
        private WizardPage page_backupLocalOrIBard;
        private OpRadioGroup opRadioGroup1;
        private OpRadioGroupItem opRadioGroupItem1;
        private OpRadioGroupItem opRadioGroupItem2;
        private OpLabel opLabel8;
        private OpLabel opLabel7;
        private WizardPage page_FirmDestinationFileName;
        private OpMultiSourceFilePicker firmDestinationFilePicker;
        private OpLabel opLabel2;
        private OpLabel opLabel5;
        private OpLabel opLabel11;
        private WizardPage page_ConfigDestinationFileName;
        private OpMultiSourceFilePicker configDestinationFilePicker;
        private OpLabel opLabel12;
        private OpLabel opLabel13;
        private OpLabel opLabel14;
        private WizardPage page_ServerConfigAutenticationMethod;
        private OpGroup group_userConfigPermission;
        private OpTextBox text_ServerConfig_Password;
        private OpTextBox text_ServerConfig_UserName;
        private OpLabel opLabel15;
        private OpLabel opLabel16;
        private OpRadioGroup group_ServerConfig_Autentication;
        private OpRadioGroupItem opRadioGroupItem3;
        private OpRadioGroupItem opRadioGroupItem4;
        private OpLabel opLabel17;
        private OpLabel opLabel18;
        private OpLabel opLabel19;
        private WizardPage page_NoErpBaseRestoreConfirmation;
        private OpLabel label_NoErpBaseInfo;
        private OpCheckBox check_NoErpBaseYesRestoreBackup;
        private OpImage ibardImage1;
        private OpImage ibardImage2;
        private System.Windows.Forms.LinkLabel ibardLink1;
        private System.Windows.Forms.LinkLabel ibardLink2;
        private OpTextArea text_databaseDescription;
    }
}
