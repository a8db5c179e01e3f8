namespace Optima.Common.View.WinForms
{
	partial class ConfigSheet
	{
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ConfigSheet));
			this.pageConfigInfo = new DevExpress.XtraWizard.WizardPage();
			this.label_configInfo2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_configInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConfigBase = new DevExpress.XtraWizard.WizardPage();
			this.drop_ConfigDataBaseName = new Optima.Common.View.WinForms.Controls.OpDropDown();
			this.label_configDataBaseName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_configBase_ErpName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConfigTest = new DevExpress.XtraWizard.WizardPage();
			this.label_testInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.group_configSqlServerInfo = new Optima.Common.View.WinForms.Controls.OpGroup();
			this.label_configBackapFileName_Value = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_configDatabaseName_Value = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_configServerSql_value = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_configBackapFileName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_configDaatabaseName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_configServerSql = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_configInfo_Value = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_testInfo2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConfigChoice = new DevExpress.XtraWizard.WizardPage();
			this.label_configDatabaseConnectionInfo2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_configDatabaseConnectionInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.radioGroup_ConfigDatabase = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
			this.radio_NewOrExists = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
			this.radio_fromFile = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
			this.pageConfigFile = new DevExpress.XtraWizard.WizardPage();
			this.label_enterBackupFileName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.filePicker_configFile = new Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker();
			this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_backupFileInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConfigRestoreName = new DevExpress.XtraWizard.WizardPage();
			this.label_databaseName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.text_configRestoreName_databaseName = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.label_databaseInfo3 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConfigAdmin = new DevExpress.XtraWizard.WizardPage();
			this.text_configAdmin_operatorCode = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.text_configAdmin_operatorFullName = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.label_operatorLoginName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_operatorName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.opLabel4 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConfigDemo = new DevExpress.XtraWizard.WizardPage();
			this.CONFIGdEMO_dABASEnAME_gROUP = new Optima.Common.View.WinForms.Controls.OpGroup();
			this.configDemo_DatabaseName_Label = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.text_configDemo_DatabaseName = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.label_firmaInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.opRadioGroup1 = new Optima.Common.View.WinForms.Controls.OpRadioGroup();
			this.group_tylkoDemo = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
			this.group_nowaFirma = new Optima.Common.View.WinForms.Controls.OpRadioGroupItem();
			this.pageConfigReplace = new DevExpress.XtraWizard.WizardPage();
			this.check_configReplaceOverwriteDatabase = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.label_restroDatabaseInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_restoreDatabaseInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.check_YesRestoreBackup = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.opTextBox1 = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.opAnalyses1 = new Optima.Common.View.WinForms.Components.OpAnalyses();
			((System.ComponentModel.ISupportInitialize)(this.mainWizard)).BeginInit();
			this.mainWizard.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			this.pageConfigInfo.SuspendLayout();
			this.pageConfigBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.drop_ConfigDataBaseName.Properties)).BeginInit();
			this.pageConfigTest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.group_configSqlServerInfo)).BeginInit();
			this.group_configSqlServerInfo.SuspendLayout();
			this.pageConfigChoice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioGroup_ConfigDatabase.Properties)).BeginInit();
			this.pageConfigFile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.filePicker_configFile)).BeginInit();
			this.pageConfigRestoreName.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_configRestoreName_databaseName.Properties)).BeginInit();
			this.pageConfigAdmin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_configAdmin_operatorCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.text_configAdmin_operatorFullName.Properties)).BeginInit();
			this.pageConfigDemo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CONFIGdEMO_dABASEnAME_gROUP)).BeginInit();
			this.CONFIGdEMO_dABASEnAME_gROUP.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_configDemo_DatabaseName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opRadioGroup1.Properties)).BeginInit();
			this.pageConfigReplace.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.check_configReplaceOverwriteDatabase)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.check_configReplaceOverwriteDatabase.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opTextBox1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// mainWizard
			// 
			this.mainWizard.Appearance.ExteriorPageTitle.Options.UseTextOptions = true;
			this.mainWizard.Appearance.ExteriorPageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.mainWizard.Appearance.PageTitle.Font = ((System.Drawing.Font)(resources.GetObject("mainWizard.Appearance.PageTitle.Font")));
			this.mainWizard.Appearance.PageTitle.Options.UseFont = true;
			this.mainWizard.Appearance.PageTitle.Options.UseTextOptions = true;
			this.mainWizard.Appearance.PageTitle.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.mainWizard.Appearance.PageTitle.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.mainWizard.Controls.Add(this.pageConfigInfo);
			this.mainWizard.Controls.Add(this.pageConfigBase);
			this.mainWizard.Controls.Add(this.pageConfigTest);
			this.mainWizard.Controls.Add(this.pageConfigChoice);
			this.mainWizard.Controls.Add(this.pageConfigFile);
			this.mainWizard.Controls.Add(this.pageConfigRestoreName);
			this.mainWizard.Controls.Add(this.pageConfigAdmin);
			this.mainWizard.Controls.Add(this.pageConfigDemo);
			this.mainWizard.Controls.Add(this.pageConfigReplace);
			this.mainWizard.ImageOptions.Layout = System.Windows.Forms.ImageLayout.None;
			this.mainWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
			this.pageConfigInfo,
			this.pageConfigBase,
			this.pageConfigChoice,
			this.pageConfigFile,
			this.pageConfigRestoreName,
			this.pageConfigAdmin,
			this.pageConfigDemo,
			this.pageConfigReplace,
			this.pageConfigTest});
			this.mainWizard.DoubleClick += new System.EventHandler(this.mainWizard_DoubleClick);
			this.mainWizard.Controls.SetChildIndex(this.pageConfigReplace, 0);
			this.mainWizard.Controls.SetChildIndex(this.pageConfigDemo, 0);
			this.mainWizard.Controls.SetChildIndex(this.pageConfigAdmin, 0);
			this.mainWizard.Controls.SetChildIndex(this.pageConfigRestoreName, 0);
			this.mainWizard.Controls.SetChildIndex(this.pageConfigFile, 0);
			this.mainWizard.Controls.SetChildIndex(this.pageConfigChoice, 0);
			this.mainWizard.Controls.SetChildIndex(this.pageConfigTest, 0);
			this.mainWizard.Controls.SetChildIndex(this.pageConfigBase, 0);
			this.mainWizard.Controls.SetChildIndex(this.pageConfigInfo, 0);
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
			this.uxRibbon.SearchEditItem.Id = -5000;
			this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
			// 
			// pageConfigInfo
			// 
			this.pageConfigInfo.Controls.Add(this.label_configInfo2);
			this.pageConfigInfo.Controls.Add(this.label_configInfo1);
			resources.ApplyResources(this.pageConfigInfo, "pageConfigInfo");
			this.pageConfigInfo.Name = "pageConfigInfo";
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
			// pageConfigBase
			// 
			this.pageConfigBase.Controls.Add(this.drop_ConfigDataBaseName);
			this.pageConfigBase.Controls.Add(this.label_configDataBaseName);
			this.pageConfigBase.Controls.Add(this.label_configBase_ErpName);
			resources.ApplyResources(this.pageConfigBase, "pageConfigBase");
			this.pageConfigBase.Name = "pageConfigBase";
			// 
			// drop_ConfigDataBaseName
			// 
			resources.ApplyResources(this.drop_ConfigDataBaseName, "drop_ConfigDataBaseName");
			this.drop_ConfigDataBaseName.MenuManager = this.uxRibbon;
			this.drop_ConfigDataBaseName.Name = "drop_ConfigDataBaseName";
			this.drop_ConfigDataBaseName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("drop_ConfigDataBaseName.Properties.Buttons"))))});
			this.drop_ConfigDataBaseName.Properties.MaxLength = 100;
			this.drop_ConfigDataBaseName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			// 
			// label_configDataBaseName
			// 
			resources.ApplyResources(this.label_configDataBaseName, "label_configDataBaseName");
			this.label_configDataBaseName.Name = "label_configDataBaseName";
			// 
			// label_configBase_ErpName
			// 
			resources.ApplyResources(this.label_configBase_ErpName, "label_configBase_ErpName");
			this.label_configBase_ErpName.Name = "label_configBase_ErpName";
			// 
			// pageConfigTest
			// 
			this.pageConfigTest.Controls.Add(this.label_testInfo1);
			this.pageConfigTest.Controls.Add(this.group_configSqlServerInfo);
			this.pageConfigTest.Controls.Add(this.label_testInfo2);
			resources.ApplyResources(this.pageConfigTest, "pageConfigTest");
			this.pageConfigTest.Name = "pageConfigTest";
			// 
			// label_testInfo1
			// 
			resources.ApplyResources(this.label_testInfo1, "label_testInfo1");
			this.label_testInfo1.Name = "label_testInfo1";
			// 
			// group_configSqlServerInfo
			// 
			this.group_configSqlServerInfo.CollapsingEnabled = false;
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
			// label_configBackapFileName_Value
			// 
			this.label_configBackapFileName_Value.AutoEllipsis = true;
			resources.ApplyResources(this.label_configBackapFileName_Value, "label_configBackapFileName_Value");
			this.label_configBackapFileName_Value.Name = "label_configBackapFileName_Value";
			// 
			// label_configDatabaseName_Value
			// 
			this.label_configDatabaseName_Value.AutoEllipsis = true;
			resources.ApplyResources(this.label_configDatabaseName_Value, "label_configDatabaseName_Value");
			this.label_configDatabaseName_Value.Name = "label_configDatabaseName_Value";
			// 
			// label_configServerSql_value
			// 
			this.label_configServerSql_value.AutoEllipsis = true;
			resources.ApplyResources(this.label_configServerSql_value, "label_configServerSql_value");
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
			this.label_configInfo_Value.AutoEllipsis = true;
			resources.ApplyResources(this.label_configInfo_Value, "label_configInfo_Value");
			this.label_configInfo_Value.Name = "label_configInfo_Value";
			// 
			// label_testInfo2
			// 
			this.label_testInfo2.AllowHtmlString = true;
			this.label_testInfo2.Appearance.Options.UseTextOptions = true;
			this.label_testInfo2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			resources.ApplyResources(this.label_testInfo2, "label_testInfo2");
			this.label_testInfo2.Name = "label_testInfo2";
			// 
			// opLabel1
			// 
			resources.ApplyResources(this.opLabel1, "opLabel1");
			this.opLabel1.Name = "opLabel1";
			// 
			// pageConfigChoice
			// 
			this.pageConfigChoice.Controls.Add(this.label_configDatabaseConnectionInfo2);
			this.pageConfigChoice.Controls.Add(this.label_configDatabaseConnectionInfo1);
			this.pageConfigChoice.Controls.Add(this.radioGroup_ConfigDatabase);
			resources.ApplyResources(this.pageConfigChoice, "pageConfigChoice");
			this.pageConfigChoice.Name = "pageConfigChoice";
			// 
			// label_configDatabaseConnectionInfo2
			// 
			resources.ApplyResources(this.label_configDatabaseConnectionInfo2, "label_configDatabaseConnectionInfo2");
			this.label_configDatabaseConnectionInfo2.Name = "label_configDatabaseConnectionInfo2";
			// 
			// label_configDatabaseConnectionInfo1
			// 
			resources.ApplyResources(this.label_configDatabaseConnectionInfo1, "label_configDatabaseConnectionInfo1");
			this.label_configDatabaseConnectionInfo1.Name = "label_configDatabaseConnectionInfo1";
			// 
			// radioGroup_ConfigDatabase
			// 
			resources.ApplyResources(this.radioGroup_ConfigDatabase, "radioGroup_ConfigDatabase");
			this.radioGroup_ConfigDatabase.Name = "radioGroup_ConfigDatabase";
			this.radioGroup_ConfigDatabase.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.radioGroup_ConfigDatabase.Properties.Appearance.Options.UseBackColor = true;
			this.radioGroup_ConfigDatabase.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.radioGroup_ConfigDatabase.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			this.radio_NewOrExists,
			this.radio_fromFile});
			// 
			// radio_NewOrExists
			// 
			resources.ApplyResources(this.radio_NewOrExists, "radio_NewOrExists");
			this.radio_NewOrExists.Value = 0;
			// 
			// radio_fromFile
			// 
			resources.ApplyResources(this.radio_fromFile, "radio_fromFile");
			this.radio_fromFile.Value = 1;
			// 
			// pageConfigFile
			// 
			this.pageConfigFile.Controls.Add(this.label_enterBackupFileName);
			this.pageConfigFile.Controls.Add(this.filePicker_configFile);
			this.pageConfigFile.Controls.Add(this.opLabel3);
			this.pageConfigFile.Controls.Add(this.label_backupFileInfo1);
			resources.ApplyResources(this.pageConfigFile, "pageConfigFile");
			this.pageConfigFile.Name = "pageConfigFile";
			// 
			// label_enterBackupFileName
			// 
			resources.ApplyResources(this.label_enterBackupFileName, "label_enterBackupFileName");
			this.label_enterBackupFileName.Name = "label_enterBackupFileName";
			// 
			// filePicker_configFile
			// 
			this.filePicker_configFile.Appearance.Options.UseBackColor = true;
			this.filePicker_configFile.ContainerControl = this;
			this.filePicker_configFile.ContextMode = 0;
			this.filePicker_configFile.DefaultPath = "";
			resources.ApplyResources(this.filePicker_configFile, "filePicker_configFile");
			this.filePicker_configFile.Name = "filePicker_configFile";
			this.filePicker_configFile.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Always;
			this.filePicker_configFile.UseDataFromTerminalClient = false;
			this.filePicker_configFile.ValidatePathExists = Optima.Common.View.WinForms.Controls.PathValidation.TrueIgnoreSettings;
			this.filePicker_configFile.ValidateSelectedPath = true;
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
			// pageConfigRestoreName
			// 
			this.pageConfigRestoreName.Controls.Add(this.label_databaseName);
			this.pageConfigRestoreName.Controls.Add(this.text_configRestoreName_databaseName);
			this.pageConfigRestoreName.Controls.Add(this.label_databaseInfo3);
			resources.ApplyResources(this.pageConfigRestoreName, "pageConfigRestoreName");
			this.pageConfigRestoreName.Name = "pageConfigRestoreName";
			// 
			// label_databaseName
			// 
			resources.ApplyResources(this.label_databaseName, "label_databaseName");
			this.label_databaseName.Name = "label_databaseName";
			// 
			// text_configRestoreName_databaseName
			// 
			resources.ApplyResources(this.text_configRestoreName_databaseName, "text_configRestoreName_databaseName");
			this.text_configRestoreName_databaseName.MenuManager = this.uxRibbon;
			this.text_configRestoreName_databaseName.Name = "text_configRestoreName_databaseName";
			this.text_configRestoreName_databaseName.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
			this.text_configRestoreName_databaseName.Properties.MaskSettings.Set("allowBlankInput", true);
			this.text_configRestoreName_databaseName.Properties.MaskSettings.Set("mask", "\\S*");
			this.text_configRestoreName_databaseName.Properties.MaxLength = 100;
			// 
			// label_databaseInfo3
			// 
			resources.ApplyResources(this.label_databaseInfo3, "label_databaseInfo3");
			this.label_databaseInfo3.Name = "label_databaseInfo3";
			// 
			// pageConfigAdmin
			// 
			this.pageConfigAdmin.Controls.Add(this.text_configAdmin_operatorCode);
			this.pageConfigAdmin.Controls.Add(this.text_configAdmin_operatorFullName);
			this.pageConfigAdmin.Controls.Add(this.label_operatorLoginName);
			this.pageConfigAdmin.Controls.Add(this.label_operatorName);
			this.pageConfigAdmin.Controls.Add(this.opLabel4);
			resources.ApplyResources(this.pageConfigAdmin, "pageConfigAdmin");
			this.pageConfigAdmin.Name = "pageConfigAdmin";
			// 
			// text_configAdmin_operatorCode
			// 
			resources.ApplyResources(this.text_configAdmin_operatorCode, "text_configAdmin_operatorCode");
			this.text_configAdmin_operatorCode.MenuManager = this.uxRibbon;
			this.text_configAdmin_operatorCode.Name = "text_configAdmin_operatorCode";
			this.text_configAdmin_operatorCode.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			// 
			// text_configAdmin_operatorFullName
			// 
			resources.ApplyResources(this.text_configAdmin_operatorFullName, "text_configAdmin_operatorFullName");
			this.text_configAdmin_operatorFullName.MenuManager = this.uxRibbon;
			this.text_configAdmin_operatorFullName.Name = "text_configAdmin_operatorFullName";
			// 
			// label_operatorLoginName
			// 
			resources.ApplyResources(this.label_operatorLoginName, "label_operatorLoginName");
			this.label_operatorLoginName.Name = "label_operatorLoginName";
			// 
			// label_operatorName
			// 
			resources.ApplyResources(this.label_operatorName, "label_operatorName");
			this.label_operatorName.Name = "label_operatorName";
			// 
			// opLabel4
			// 
			resources.ApplyResources(this.opLabel4, "opLabel4");
			this.opLabel4.Name = "opLabel4";
			// 
			// pageConfigDemo
			// 
			this.pageConfigDemo.Controls.Add(this.CONFIGdEMO_dABASEnAME_gROUP);
			this.pageConfigDemo.Controls.Add(this.label_firmaInfo);
			this.pageConfigDemo.Controls.Add(this.opRadioGroup1);
			resources.ApplyResources(this.pageConfigDemo, "pageConfigDemo");
			this.pageConfigDemo.Name = "pageConfigDemo";
			// 
			// CONFIGdEMO_dABASEnAME_gROUP
			// 
			this.CONFIGdEMO_dABASEnAME_gROUP.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.CONFIGdEMO_dABASEnAME_gROUP.Controls.Add(this.configDemo_DatabaseName_Label);
			this.CONFIGdEMO_dABASEnAME_gROUP.Controls.Add(this.text_configDemo_DatabaseName);
			resources.ApplyResources(this.CONFIGdEMO_dABASEnAME_gROUP, "CONFIGdEMO_dABASEnAME_gROUP");
			this.CONFIGdEMO_dABASEnAME_gROUP.Name = "CONFIGdEMO_dABASEnAME_gROUP";
			this.CONFIGdEMO_dABASEnAME_gROUP.ShowCaption = false;
			// 
			// configDemo_DatabaseName_Label
			// 
			resources.ApplyResources(this.configDemo_DatabaseName_Label, "configDemo_DatabaseName_Label");
			this.configDemo_DatabaseName_Label.Name = "configDemo_DatabaseName_Label";
			// 
			// text_configDemo_DatabaseName
			// 
			resources.ApplyResources(this.text_configDemo_DatabaseName, "text_configDemo_DatabaseName");
			this.text_configDemo_DatabaseName.MenuManager = this.uxRibbon;
			this.text_configDemo_DatabaseName.Name = "text_configDemo_DatabaseName";
			this.text_configDemo_DatabaseName.Properties.MaxLength = 100;
			// 
			// label_firmaInfo
			// 
			resources.ApplyResources(this.label_firmaInfo, "label_firmaInfo");
			this.label_firmaInfo.Name = "label_firmaInfo";
			// 
			// opRadioGroup1
			// 
			resources.ApplyResources(this.opRadioGroup1, "opRadioGroup1");
			this.opRadioGroup1.Name = "opRadioGroup1";
			this.opRadioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.opRadioGroup1.Properties.Appearance.Options.UseBackColor = true;
			this.opRadioGroup1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.opRadioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			this.group_tylkoDemo,
			this.group_nowaFirma});
			// 
			// group_tylkoDemo
			// 
			resources.ApplyResources(this.group_tylkoDemo, "group_tylkoDemo");
			// 
			// group_nowaFirma
			// 
			resources.ApplyResources(this.group_nowaFirma, "group_nowaFirma");
			// 
			// pageConfigReplace
			// 
			this.pageConfigReplace.Controls.Add(this.check_configReplaceOverwriteDatabase);
			this.pageConfigReplace.Controls.Add(this.label_restroDatabaseInfo);
			resources.ApplyResources(this.pageConfigReplace, "pageConfigReplace");
			this.pageConfigReplace.Name = "pageConfigReplace";
			// 
			// check_configReplaceOverwriteDatabase
			// 
			resources.ApplyResources(this.check_configReplaceOverwriteDatabase, "check_configReplaceOverwriteDatabase");
			this.check_configReplaceOverwriteDatabase.MenuManager = this.uxRibbon;
			this.check_configReplaceOverwriteDatabase.Name = "check_configReplaceOverwriteDatabase";
			this.check_configReplaceOverwriteDatabase.Properties.Caption = resources.GetString("check_configReplaceOverwriteDatabase.Properties.Caption");
			// 
			// label_restroDatabaseInfo
			// 
			resources.ApplyResources(this.label_restroDatabaseInfo, "label_restroDatabaseInfo");
			this.label_restroDatabaseInfo.Name = "label_restroDatabaseInfo";
			// 
			// label_restoreDatabaseInfo
			// 
			resources.ApplyResources(this.label_restoreDatabaseInfo, "label_restoreDatabaseInfo");
			this.label_restoreDatabaseInfo.Name = "label_restoreDatabaseInfo";
			// 
			// check_YesRestoreBackup
			// 
			resources.ApplyResources(this.check_YesRestoreBackup, "check_YesRestoreBackup");
			this.check_YesRestoreBackup.MenuManager = this.uxRibbon;
			this.check_YesRestoreBackup.Name = "check_YesRestoreBackup";
			this.check_YesRestoreBackup.Properties.Caption = resources.GetString("check_YesRestoreBackup.Properties.Caption");
			// 
			// opTextBox1
			// 
			resources.ApplyResources(this.opTextBox1, "opTextBox1");
			this.opTextBox1.MenuManager = this.uxRibbon;
			this.opTextBox1.Name = "opTextBox1";
			// 
			// opAnalyses1
			// 
			this.opAnalyses1.ContainerControl = this;
			// 
			// ConfigSheet
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "ConfigSheet";
			((System.ComponentModel.ISupportInitialize)(this.mainWizard)).EndInit();
			this.mainWizard.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			this.pageConfigInfo.ResumeLayout(false);
			this.pageConfigBase.ResumeLayout(false);
			this.pageConfigBase.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.drop_ConfigDataBaseName.Properties)).EndInit();
			this.pageConfigTest.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.group_configSqlServerInfo)).EndInit();
			this.group_configSqlServerInfo.ResumeLayout(false);
			this.group_configSqlServerInfo.PerformLayout();
			this.pageConfigChoice.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioGroup_ConfigDatabase.Properties)).EndInit();
			this.pageConfigFile.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.filePicker_configFile)).EndInit();
			this.pageConfigRestoreName.ResumeLayout(false);
			this.pageConfigRestoreName.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_configRestoreName_databaseName.Properties)).EndInit();
			this.pageConfigAdmin.ResumeLayout(false);
			this.pageConfigAdmin.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_configAdmin_operatorCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.text_configAdmin_operatorFullName.Properties)).EndInit();
			this.pageConfigDemo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CONFIGdEMO_dABASEnAME_gROUP)).EndInit();
			this.CONFIGdEMO_dABASEnAME_gROUP.ResumeLayout(false);
			this.CONFIGdEMO_dABASEnAME_gROUP.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_configDemo_DatabaseName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opRadioGroup1.Properties)).EndInit();
			this.pageConfigReplace.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.check_configReplaceOverwriteDatabase.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.check_configReplaceOverwriteDatabase)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opTextBox1.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private DevExpress.XtraWizard.WizardPage pageConfigBase;
		private DevExpress.XtraWizard.WizardPage pageConfigTest;
		private DevExpress.XtraWizard.WizardPage pageConfigChoice;
		private DevExpress.XtraWizard.WizardPage pageConfigFile;
		private DevExpress.XtraWizard.WizardPage pageConfigRestoreName;
		private DevExpress.XtraWizard.WizardPage pageConfigAdmin;
		private DevExpress.XtraWizard.WizardPage pageConfigDemo;
		private DevExpress.XtraWizard.WizardPage pageConfigReplace;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configBase_ErpName;
		private Optima.Common.View.WinForms.Controls.OpDropDown drop_ConfigDataBaseName;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configDataBaseName;
		private Optima.Common.View.WinForms.Controls.OpGroup group_configSqlServerInfo;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configBackapFileName;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configDaatabaseName;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configServerSql;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configInfo_Value;
		private Optima.Common.View.WinForms.Controls.OpLabel label_testInfo2;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configDatabaseConnectionInfo2;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configDatabaseConnectionInfo1;
		private Optima.Common.View.WinForms.Controls.OpRadioGroup radioGroup_ConfigDatabase;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem radio_NewOrExists;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem radio_fromFile;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel3;
		private Optima.Common.View.WinForms.Controls.OpLabel label_backupFileInfo1;
		private Optima.Common.View.WinForms.Controls.OpLabel label_enterBackupFileName;
		private Optima.Common.View.WinForms.Controls.OpMultiSourceFilePicker filePicker_configFile;
		private Optima.Common.View.WinForms.Controls.OpLabel label_databaseInfo3;
		private Optima.Common.View.WinForms.Controls.OpLabel label_databaseName;
		private Optima.Common.View.WinForms.Controls.OpTextBox text_configRestoreName_databaseName;
		private Optima.Common.View.WinForms.Controls.OpTextBox text_configAdmin_operatorCode;
		private Optima.Common.View.WinForms.Controls.OpTextBox text_configAdmin_operatorFullName;
		private Optima.Common.View.WinForms.Controls.OpLabel label_operatorLoginName;
		private Optima.Common.View.WinForms.Controls.OpLabel label_operatorName;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel4;
		private Optima.Common.View.WinForms.Controls.OpLabel label_firmaInfo;
		private Optima.Common.View.WinForms.Controls.OpRadioGroup opRadioGroup1;
		private Optima.Common.View.WinForms.Controls.OpTextBox opTextBox1;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem group_tylkoDemo;
		private Optima.Common.View.WinForms.Controls.OpRadioGroupItem group_nowaFirma;
		private Optima.Common.View.WinForms.Controls.OpCheckBox check_YesRestoreBackup;
		private Optima.Common.View.WinForms.Controls.OpLabel label_restoreDatabaseInfo;
		private Optima.Common.View.WinForms.Controls.OpLabel label_restroDatabaseInfo;
		private Optima.Common.View.WinForms.Controls.OpCheckBox check_configReplaceOverwriteDatabase;
		private Optima.Common.View.WinForms.Controls.OpLabel label_testInfo1;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configInfo1;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configInfo2;
		private Optima.Common.View.WinForms.Components.OpAnalyses opAnalyses1;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configBackapFileName_Value;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configDatabaseName_Value;
		private Optima.Common.View.WinForms.Controls.OpLabel label_configServerSql_value;
		private Optima.Common.View.WinForms.Controls.OpLabel configDemo_DatabaseName_Label;
		private Optima.Common.View.WinForms.Controls.OpTextBox text_configDemo_DatabaseName;
		private Optima.Common.View.WinForms.Controls.OpGroup CONFIGdEMO_dABASEnAME_gROUP;
		private DevExpress.XtraWizard.WizardPage pageConfigInfo;
	}
}
