namespace Optima.Common.View.WinForms.Wizardy
{
	partial class BaseSheet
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(BaseSheet));
			this.uxRibbonPageGroup = new Controls.Ribbon.OpRibbonPageGroup();
			this.uxPopupMenu = new Components.OpPopupMenu(this.components);
			this.opRibbonSubItem1 = new Controls.Ribbon.OpRibbonSubItem();
			this.uxZestawienie = new Controls.Ribbon.OpRibbonButton();
			this.opRibbonSubItem2 = new Controls.Ribbon.OpRibbonSubItem();
			this.opRibbonSubItem3 = new Controls.Ribbon.OpRibbonSubItem();
            this.opRibbonSubItem4 = new Controls.Ribbon.OpRibbonSubItem();
			this.mainWizard = new Controls.OpWizard();
			this.pageConfigServer = new DevExpress.XtraWizard.WizardPage();
			this.group_Uprawnienia = new Controls.OpGroup();
			this.label_userPass = new Controls.OpLabel();
			this.label_userName = new Controls.OpLabel();
			this.text_serverPassword = new Controls.OpTextBox();
			this.text_serverUserName = new Controls.OpTextBox();
			this.group_pageConfigServer_autentication = new Controls.OpRadioGroup();
			this.radio_AutoryzacjaNT = new Controls.OpRadioGroupItem();
			this.radio_AutoryzacjaSQL = new Controls.OpRadioGroupItem();
			this.label_uprawnieni = new Controls.OpLabel();
			this.drop_configServerServerNames = new Controls.OpDropDown();
			this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
			this.label_serverSql = new Controls.OpLabel();
			this.label_configServerErpName = new Controls.OpLabel();
			this.pageServerConnection = new DevExpress.XtraWizard.WizardPage();
			this.group_userPermission = new Controls.OpGroup();
			this.text_ServerConnection_Password = new Controls.OpTextBox();
			this.text_ServerConnection_UserName = new Controls.OpTextBox();
			this.label_rcPassword = new Controls.OpLabel();
			this.label_rcUserName = new Controls.OpLabel();
			this.group_pageServerConnection_autentication = new Controls.OpRadioGroup();
			this.radio_DomainNT = new Controls.OpRadioGroupItem();
			this.radio_serverSQL = new Controls.OpRadioGroupItem();
			this.label_rcInfo1 = new Controls.OpLabel();
			this.pageRestoreConfirmation = new DevExpress.XtraWizard.WizardPage();
			this.check_YesRestoreBackup = new Controls.OpCheckBox();
			this.label_restoreDatabaseInfo = new Controls.OpLabel();
			this.page_firstFakePage = new DevExpress.XtraWizard.WizardPage();
			this.page_NoErpBaseRestoreConfirmation = new DevExpress.XtraWizard.WizardPage();
			this.label_NoErpBaseInfo = new Controls.OpLabel();
			this.check_NoErpBaseYesRestoreBackup = new Controls.OpCheckBox();
			this.opBindingSource = new Components.OpBindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainWizard)).BeginInit();
			this.mainWizard.SuspendLayout();
			this.pageConfigServer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.group_Uprawnienia)).BeginInit();
			this.group_Uprawnienia.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_serverPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.text_serverUserName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.group_pageConfigServer_autentication.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.drop_configServerServerNames.Properties)).BeginInit();
			this.pageServerConnection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.group_userPermission)).BeginInit();
			this.group_userPermission.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_ServerConnection_Password.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.text_ServerConnection_UserName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.group_pageServerConnection_autentication.Properties)).BeginInit();
			this.pageRestoreConfirmation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup.Properties)).BeginInit();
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
            // 
            // uxRibbon.SearchEditItem
            // 
            this.uxRibbon.SearchEditItem.AccessibleName = ((string)(resources.GetObject("uxRibbon.SearchEditItem.AccessibleName")));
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
			this.uxPopupMenu.ItemLinks.Add(this.opRibbonSubItem1);
			this.uxPopupMenu.ItemLinks.Add(this.uxZestawienie);
			this.uxPopupMenu.ItemLinks.Add(this.opRibbonSubItem2);
            this.uxPopupMenu.ItemLinks.Add(this.opRibbonSubItem3);
			this.uxPopupMenu.ItemLinks.Add(this.opRibbonSubItem4);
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
			this.mainWizard.Controls.Add(this.pageConfigServer);
			this.mainWizard.Controls.Add(this.pageServerConnection);
			this.mainWizard.Controls.Add(this.pageRestoreConfirmation);
			this.mainWizard.Controls.Add(this.page_firstFakePage);
			this.mainWizard.Controls.Add(this.page_NoErpBaseRestoreConfirmation);
			this.mainWizard.HelpVisible = true;
			this.uxHotKeyProvider.SetHotKey(this.mainWizard, System.Windows.Forms.Keys.F1);
			this.mainWizard.ImageOptions.Layout = System.Windows.Forms.ImageLayout.None;
            this.mainWizard.Name = "mainWizard";
			this.mainWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.page_firstFakePage,
            this.pageConfigServer,
            this.pageServerConnection,
            this.pageRestoreConfirmation,
            this.page_NoErpBaseRestoreConfirmation});
			this.mainWizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.OnCancelClick);
			this.mainWizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.OnFinishClick);
			this.mainWizard.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.OnNextClick);
			this.mainWizard.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(this.OnCustomizeCommandButtons);
			// 
			// pageConfigServer
			// 
			this.pageConfigServer.CausesValidation = true;
			this.pageConfigServer.Controls.Add(this.group_Uprawnienia);
			this.pageConfigServer.Controls.Add(this.label_uprawnieni);
			this.pageConfigServer.Controls.Add(this.drop_configServerServerNames);
			this.pageConfigServer.Controls.Add(this.label_serverSql);
			this.pageConfigServer.Controls.Add(this.label_configServerErpName);
            resources.ApplyResources(this.pageConfigServer, "pageConfigServer");
            this.pageConfigServer.Name = "pageConfigServer";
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
			// 
			// group_pageConfigServer_autentication.Properties
			// 
			this.group_pageConfigServer_autentication.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.group_pageConfigServer_autentication.Properties.Appearance.Options.UseBackColor = true;
			this.group_pageConfigServer_autentication.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.group_pageConfigServer_autentication.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.radio_AutoryzacjaNT,
            this.radio_AutoryzacjaSQL});
            this.group_pageConfigServer_autentication.Name = "group_pageConfigServer_autentication";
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
			// 
			// drop_configServerServerNames.Properties
			// 
			this.drop_configServerServerNames.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("drop_configServerServerNames.Properties.Buttons"))))});
			this.drop_configServerServerNames.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this.drop_configServerServerNames.Properties.ValidateOnEnterKey = false;
			this.drop_configServerServerNames.ToolTipController = this.toolTipController;			
			// 
			// toolTipController
			// 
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
			// pageServerConnection
			// 
			this.pageServerConnection.Controls.Add(this.group_userPermission);
			this.pageServerConnection.Controls.Add(this.label_rcInfo1);
            resources.ApplyResources(this.pageServerConnection, "pageServerConnection");
            this.pageServerConnection.Name = "pageServerConnection";
			// 
			// group_userPermission
			// 
			this.group_userPermission.Controls.Add(this.text_ServerConnection_Password);
			this.group_userPermission.Controls.Add(this.text_ServerConnection_UserName);
			this.group_userPermission.Controls.Add(this.label_rcPassword);
			this.group_userPermission.Controls.Add(this.label_rcUserName);
			this.group_userPermission.Controls.Add(this.group_pageServerConnection_autentication);
			resources.ApplyResources(this.group_userPermission, "group_userPermission");
			this.group_userPermission.Name = "group_userPermission";
			// 
			// text_ServerConnection_Password
			// 
			resources.ApplyResources(this.text_ServerConnection_Password, "text_ServerConnection_Password");
			this.text_ServerConnection_Password.MenuManager = this.uxRibbon;
			this.text_ServerConnection_Password.Name = "text_ServerConnection_Password";
			this.text_ServerConnection_Password.Properties.UseSystemPasswordChar = true;
			// 
			// text_ServerConnection_UserName
			// 
			resources.ApplyResources(this.text_ServerConnection_UserName, "text_ServerConnection_UserName");
			this.text_ServerConnection_UserName.MenuManager = this.uxRibbon;
			this.text_ServerConnection_UserName.Name = "text_ServerConnection_UserName";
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
			// group_pageServerConnection_autentication
			// 
			resources.ApplyResources(this.group_pageServerConnection_autentication, "group_pageServerConnection_autentication");
			// 
			// group_pageServerConnection_autentication.Properties
			// 
			this.group_pageServerConnection_autentication.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.group_pageServerConnection_autentication.Properties.Appearance.Options.UseBackColor = true;
			this.group_pageServerConnection_autentication.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.group_pageServerConnection_autentication.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.radio_DomainNT,
            this.radio_serverSQL});
			this.group_pageServerConnection_autentication.Name = "group_pageServerConnection_autentication";			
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
			// pageRestoreConfirmation
			// 
			this.pageRestoreConfirmation.Controls.Add(this.check_YesRestoreBackup);
			this.pageRestoreConfirmation.Controls.Add(this.label_restoreDatabaseInfo);
			resources.ApplyResources(this.pageRestoreConfirmation, "pageRestoreConfirmation");
			this.pageRestoreConfirmation.Name = "pageRestoreConfirmation";
			// 
			// check_YesRestoreBackup
			// 
			resources.ApplyResources(this.check_YesRestoreBackup, "check_YesRestoreBackup");
			this.check_YesRestoreBackup.MenuManager = this.uxRibbon;
			this.check_YesRestoreBackup.Name = "check_YesRestoreBackup";
			// 
			// check_YesRestoreBackup.Properties
			// 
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
			// 
			// check_NoErpBaseYesRestoreBackup.Properties
			// 
			this.check_NoErpBaseYesRestoreBackup.Properties.Caption = resources.GetString("check_NoErpBaseYesRestoreBackup.Properties.Caption");
			// 
			// opBindingSource
			// 
			this.opBindingSource.ContainerControl = this;
			// 
			// BaseSheet
			// 
            resources.ApplyResources(this, "$this");
			this.Controls.Add(this.mainWizard);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
            this.Name = "BaseSheet";
			this.Leave += this.OnLeave;
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.mainWizard, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainWizard)).EndInit();
			this.mainWizard.ResumeLayout(false);
			this.pageConfigServer.ResumeLayout(false);
			this.pageConfigServer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.group_Uprawnienia)).EndInit();
			this.group_Uprawnienia.ResumeLayout(false);
			this.group_Uprawnienia.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_serverPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.text_serverUserName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.group_pageConfigServer_autentication.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.drop_configServerServerNames.Properties)).EndInit();
			this.pageServerConnection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.group_userPermission)).EndInit();
			this.group_userPermission.ResumeLayout(false);
			this.group_userPermission.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.text_ServerConnection_Password.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.text_ServerConnection_UserName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.group_pageServerConnection_autentication.Properties)).EndInit();
			this.pageRestoreConfirmation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.check_YesRestoreBackup)).EndInit();
			this.page_NoErpBaseRestoreConfirmation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.check_NoErpBaseYesRestoreBackup.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.check_NoErpBaseYesRestoreBackup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opBindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		Components.OpPopupMenu uxPopupMenu;

		Controls.Ribbon.OpRibbonSubItem opRibbonSubItem1;

		Controls.Ribbon.OpRibbonButton uxZestawienie;

		Controls.Ribbon.OpRibbonSubItem opRibbonSubItem2;

		Controls.Ribbon.OpRibbonSubItem opRibbonSubItem3;

        Controls.Ribbon.OpRibbonSubItem opRibbonSubItem4;

        Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;

        protected Controls.OpWizard mainWizard;

        DevExpress.XtraWizard.WizardPage pageConfigServer;

        Components.OpBindingSource opBindingSource;

        DevExpress.XtraWizard.WizardPage pageServerConnection;

        Controls.OpLabel label_serverSql;

        Controls.OpGroup group_Uprawnienia;

        Controls.OpLabel label_userPass;

        Controls.OpLabel label_userName;

        Controls.OpTextBox text_serverPassword;

        Controls.OpTextBox text_serverUserName;

        Controls.OpRadioGroup group_pageConfigServer_autentication;

        Controls.OpRadioGroupItem radio_AutoryzacjaNT;

        Controls.OpRadioGroupItem radio_AutoryzacjaSQL;

        Controls.OpLabel label_uprawnieni;

        Controls.OpDropDown drop_configServerServerNames;

        Controls.OpLabel label_configServerErpName;

        Controls.OpGroup group_userPermission;

        Controls.OpTextBox text_ServerConnection_Password;

        Controls.OpTextBox text_ServerConnection_UserName;

        Controls.OpLabel label_rcPassword;

        Controls.OpLabel label_rcUserName;

        Controls.OpRadioGroup group_pageServerConnection_autentication;

        Controls.OpRadioGroupItem radio_DomainNT;

        Controls.OpRadioGroupItem radio_serverSQL;

        Controls.OpLabel label_rcInfo1;

        DevExpress.XtraWizard.WizardPage pageRestoreConfirmation;

        DevExpress.Utils.ToolTipController toolTipController;

        Controls.OpCheckBox check_YesRestoreBackup;

        Controls.OpLabel label_restoreDatabaseInfo;

        DevExpress.XtraWizard.WizardPage page_firstFakePage;

        DevExpress.XtraWizard.WizardPage page_NoErpBaseRestoreConfirmation;

        Controls.OpLabel label_NoErpBaseInfo;

        Controls.OpCheckBox check_NoErpBaseYesRestoreBackup;
	}
}
