/*
 * Runs a wizard that connects a company to an existing database or creates one. The wizard's state
 * lives in the presenter, which this sheet holds. For each page, SetPageData copies presenter
 * values into the controls, and UpdatePageData copies the user's edits back. ValidatePage,
 * AllowNext and AllowFinish check the firm name and the database name through the presenter before
 * the wizard moves on. Clicking Finish saves the current page and sets Finished, so a later
 * DoAction call can ask the presenter to create the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.View.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using DevExpress.XtraWizard;
using Optima.Common.View.WinForms.Properties;

using Wizardy = Priteno.Common.View.WinForms.Properties.Wizardy;
namespace Optima.Common.View.WinForms
{
    [View(ViewId.ConnectSheet)]
    public class ConnectSheet : BaseSheet, IConnectSheet
    {
        /// <summary>
        /// Builds only the controls and attaches no presenter, so members that read Presenter or
        /// presenter cannot be used on an instance made this way.
        /// </summary>
        public ConnectSheet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the presenter right after the controls exist and checks the licence permission
        /// with the Raise action, so a missing permission stops the sheet in its constructor.
        /// </summary>
        public ConnectSheet(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            Presenter = new ConnectSheetPresenter(this);
            Presenter.HasParmission(Licensing.NoPermissionAction.Raise);
        }

        /// <summary>
        /// Hooks the Finish button and the edit and validation events of the firm name box and the
        /// database drop-down, then sets the window title and the caption of the test page's third
        /// label.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            this.Text = Wizardy.AddNewFirm;
            mainWizard.FinishClick += new System.ComponentModel.CancelEventHandler(mainWizard_FinishClick);

            text_cnNazwaFirmy.EditValueChanged += OnWizardControls_EditValueChanged;
            text_cnNazwaFirmy.Validating += text_cnNazwaFirmy_Validating;

            drop_ConnectBaseDatabaseName.EditValueChanged += OnWizardControls_EditValueChanged;
            drop_ConnectBaseDatabaseName.Validated += drop_ConnectBaseDatabaseName_Validated;

            label_ctBackapFileName.Text = Wizardy.Label_ComapanyName;
        }

        /// <summary>
        /// Runs after the drop-down loses focus. It passes the negated result of the presenter's
        /// name check as the flag for the prohibited-characters message.
        /// </summary>
        private void drop_ConnectBaseDatabaseName_Validated(object sender, EventArgs e)
        {
            var hasError = !presenter.DatabaseNameIsOk(drop_ConnectBaseDatabaseName.Text);
            SetTextError(drop_ConnectBaseDatabaseName, Wizardy.DatabaseNameProhibitedChars, hasError);
        }

        /// <summary>
        /// FirmNameIsOk fills bool_isOk through its ref parameter, and that filled value is the
        /// flag given to SetTextError for the already-exists message; the method's return value is
        /// ignored here.
        /// </summary>
        private void text_cnNazwaFirmy_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var bool_isOk = false;
            presenter.FirmNameIsOk(text_cnNazwaFirmy.Text, ref bool_isOk);
            SetTextError(text_cnNazwaFirmy, Wizardy.CompanyNameAlreadyExists, bool_isOk);
        }


        /// <summary>
        /// Shows the operator-lock checkbox on the name page only when the presenter is in Simple
        /// mode.
        /// </summary>
        protected override void UpdateCtrls()
        {
            base.UpdateCtrls();
            check_zablokujDostepOperatorom.Visible = Simple;
        }



        /// <summary>
        /// Saves the visible page into the presenter before setting Finished and closing. Without
        /// that first step, edits on the last page would be lost, because DoAction only acts when
        /// Finished is set.
        /// </summary>
        private void mainWizard_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UpdatePageData(PageIndex);
            Finished = true;
            Close();
        }

        /// <summary>
        /// Hides the base property with a typed view of the same presenter field, so both names
        /// always refer to one object.
        /// </summary>
        protected new ConnectSheetPresenter Presenter
        {
            get { return (ConnectSheetPresenter)presenter; }
            set { presenter = value; }
        }


        /// <summary>
        /// Pass-through to the presenter; SetPageData reads it to choose between the create and
        /// connect captions on the name page.
        /// </summary>
        public bool CreateBase
        {
            get { return Presenter.CreateBase; }
            set { Presenter.CreateBase = value; }
        }

        public bool Simple
        {
            get { return Presenter.Simple; }
            set { Presenter.Simple = value; }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ConnectSheet));
            this.pageCreateInfo = new DevExpress.XtraWizard.WizardPage();
            this.opLabel3 = new OpLabel();
            this.opLabel2 = new OpLabel();
            this.opLabel1 = new OpLabel();
            this.label_createInfo1 = new OpLabel();
            this.pageConnectName = new DevExpress.XtraWizard.WizardPage();
            this.check_zablokujDostepOperatorom = new OpCheckBox();
            this.text_cnOpisFirmy = new OpTextArea();
            this.text_cnNazwaFirmy = new OpTextBox();
            this.label_cnNazwaFirmy = new OpLabel();
            this.label_cnOpis = new OpLabel();
            this.label_cnInfo2 = new OpLabel();
            this.label_cnInfo1 = new OpLabel();
            this.pageConnectBase = new DevExpress.XtraWizard.WizardPage();
            this.drop_ConnectBaseDatabaseName = new OpDropDown();
            this.label_cbDatabaseName = new OpLabel();
            this.label_connectBaseInfo = new OpLabel();
            this.pageConnectTest = new DevExpress.XtraWizard.WizardPage();
            this.check_ctBlokadaInnymOperatorom = new OpCheckBox();
            this.check_ctFirmaAktywna = new OpCheckBox();
            this.lapel_ctInfo2 = new OpLabel();
            this.lapel_ctInfo1 = new OpLabel();
            this.group_ctSqlServerInfo = new OpGroup();
            this.label_backapFileNameValue = new OpLabel();
            this.label_databaseNameValue = new OpLabel();
            this.label_serverSqlNameValue = new OpLabel();
            this.label_ctBackapFileName = new OpLabel();
            this.label_ctDaatabaseName = new OpLabel();
            this.label_ctServerSql = new OpLabel();
            this.pageConnectInfo = new DevExpress.XtraWizard.WizardPage();
            this.label_connectInfoInfo4 = new OpLabel();
            this.label_connectInfoInfo3 = new OpLabel();
            this.label_connectInfoInfo2 = new OpLabel();
            this.label_connectInfoInfo1 = new OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.mainWizard)).BeginInit();
            this.mainWizard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            this.pageCreateInfo.SuspendLayout();
            this.pageConnectName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_zablokujDostepOperatorom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_zablokujDostepOperatorom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_cnOpisFirmy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_cnNazwaFirmy.Properties)).BeginInit();
            this.pageConnectBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drop_ConnectBaseDatabaseName.Properties)).BeginInit();
            this.pageConnectTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_ctBlokadaInnymOperatorom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ctBlokadaInnymOperatorom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ctFirmaAktywna)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ctFirmaAktywna.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_ctSqlServerInfo)).BeginInit();
            this.group_ctSqlServerInfo.SuspendLayout();
            this.pageConnectInfo.SuspendLayout();
            this.SuspendLayout();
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
            this.mainWizard.Controls.Add(this.pageCreateInfo);
            this.mainWizard.Controls.Add(this.pageConnectName);
            this.mainWizard.Controls.Add(this.pageConnectBase);
            this.mainWizard.Controls.Add(this.pageConnectTest);
            this.mainWizard.Controls.Add(this.pageConnectInfo);
            this.mainWizard.HelpVisible = false;
            this.mainWizard.ImageOptions.Layout = System.Windows.Forms.ImageLayout.None;
            this.mainWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.pageConnectInfo,
            this.pageCreateInfo,
            this.pageConnectName,
            this.pageConnectBase,
            this.pageConnectTest});
            this.mainWizard.Controls.SetChildIndex(this.pageConnectInfo, 0);
            this.mainWizard.Controls.SetChildIndex(this.pageConnectTest, 0);
            this.mainWizard.Controls.SetChildIndex(this.pageConnectBase, 0);
            this.mainWizard.Controls.SetChildIndex(this.pageConnectName, 0);
            this.mainWizard.Controls.SetChildIndex(this.pageCreateInfo, 0);
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
            this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
            this.uxRibbon.SearchEditItem.Id = -5000;
            this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            // 
            // pageCreateInfo
            // 
            this.pageCreateInfo.Controls.Add(this.opLabel3);
            this.pageCreateInfo.Controls.Add(this.opLabel2);
            this.pageCreateInfo.Controls.Add(this.opLabel1);
            this.pageCreateInfo.Controls.Add(this.label_createInfo1);
            resources.ApplyResources(this.pageCreateInfo, "pageCreateInfo");
            this.pageCreateInfo.Name = "pageCreateInfo";
            // 
            // opLabel3
            // 
            resources.ApplyResources(this.opLabel3, "opLabel3");
            this.opLabel3.Name = "opLabel3";
            // 
            // opLabel2
            // 
            resources.ApplyResources(this.opLabel2, "opLabel2");
            this.opLabel2.Name = "opLabel2";
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // label_createInfo1
            // 
            resources.ApplyResources(this.label_createInfo1, "label_createInfo1");
            this.label_createInfo1.Name = "label_createInfo1";
            // 
            // pageConnectName
            // 
            this.pageConnectName.Controls.Add(this.check_zablokujDostepOperatorom);
            this.pageConnectName.Controls.Add(this.text_cnOpisFirmy);
            this.pageConnectName.Controls.Add(this.text_cnNazwaFirmy);
            this.pageConnectName.Controls.Add(this.label_cnNazwaFirmy);
            this.pageConnectName.Controls.Add(this.label_cnOpis);
            this.pageConnectName.Controls.Add(this.label_cnInfo2);
            this.pageConnectName.Controls.Add(this.label_cnInfo1);
            resources.ApplyResources(this.pageConnectName, "pageConnectName");
            this.pageConnectName.Name = "pageConnectName";
            // 
            // check_zablokujDostepOperatorom
            // 
            resources.ApplyResources(this.check_zablokujDostepOperatorom, "check_zablokujDostepOperatorom");
            this.check_zablokujDostepOperatorom.MenuManager = this.uxRibbon;
            this.check_zablokujDostepOperatorom.Name = "check_zablokujDostepOperatorom";
            this.check_zablokujDostepOperatorom.Properties.Caption = resources.GetString("check_zablokujDostepOperatorom.Properties.Caption");
            // 
            // text_cnOpisFirmy
            // 
            resources.ApplyResources(this.text_cnOpisFirmy, "text_cnOpisFirmy");
            this.text_cnOpisFirmy.MenuManager = this.uxRibbon;
            this.text_cnOpisFirmy.Name = "text_cnOpisFirmy";
            // 
            // text_cnNazwaFirmy
            // 
            resources.ApplyResources(this.text_cnNazwaFirmy, "text_cnNazwaFirmy");
            this.text_cnNazwaFirmy.MenuManager = this.uxRibbon;
            this.text_cnNazwaFirmy.Name = "text_cnNazwaFirmy";
            this.text_cnNazwaFirmy.Properties.MaxLength = 100;
            // 
            // label_cnNazwaFirmy
            // 
            resources.ApplyResources(this.label_cnNazwaFirmy, "label_cnNazwaFirmy");
            this.label_cnNazwaFirmy.Name = "label_cnNazwaFirmy";
            // 
            // label_cnOpis
            // 
            resources.ApplyResources(this.label_cnOpis, "label_cnOpis");
            this.label_cnOpis.Name = "label_cnOpis";
            // 
            // label_cnInfo2
            // 
            this.label_cnInfo2.AllowHtmlString = true;
            this.label_cnInfo2.Appearance.Options.UseTextOptions = true;
            this.label_cnInfo2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.label_cnInfo2, "label_cnInfo2");
            this.label_cnInfo2.Name = "label_cnInfo2";
            // 
            // label_cnInfo1
            // 
            this.label_cnInfo1.AllowHtmlString = true;
            this.label_cnInfo1.Appearance.Options.UseTextOptions = true;
            this.label_cnInfo1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.label_cnInfo1, "label_cnInfo1");
            this.label_cnInfo1.Name = "label_cnInfo1";
            // 
            // pageConnectBase
            // 
            this.pageConnectBase.Controls.Add(this.drop_ConnectBaseDatabaseName);
            this.pageConnectBase.Controls.Add(this.label_cbDatabaseName);
            this.pageConnectBase.Controls.Add(this.label_connectBaseInfo);
            resources.ApplyResources(this.pageConnectBase, "pageConnectBase");
            this.pageConnectBase.Name = "pageConnectBase";
            // 
            // drop_ConnectBaseDatabaseName
            // 
            resources.ApplyResources(this.drop_ConnectBaseDatabaseName, "drop_ConnectBaseDatabaseName");
            this.drop_ConnectBaseDatabaseName.MenuManager = this.uxRibbon;
            this.drop_ConnectBaseDatabaseName.Name = "drop_ConnectBaseDatabaseName";
            this.drop_ConnectBaseDatabaseName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("drop_ConnectBaseDatabaseName.Properties.Buttons"))))});
            // 
            // label_cbDatabaseName
            // 
            resources.ApplyResources(this.label_cbDatabaseName, "label_cbDatabaseName");
            this.label_cbDatabaseName.Name = "label_cbDatabaseName";
            // 
            // label_connectBaseInfo
            // 
            resources.ApplyResources(this.label_connectBaseInfo, "label_connectBaseInfo");
            this.label_connectBaseInfo.Name = "label_connectBaseInfo";
            // 
            // pageConnectTest
            // 
            this.pageConnectTest.Controls.Add(this.check_ctBlokadaInnymOperatorom);
            this.pageConnectTest.Controls.Add(this.check_ctFirmaAktywna);
            this.pageConnectTest.Controls.Add(this.lapel_ctInfo2);
            this.pageConnectTest.Controls.Add(this.lapel_ctInfo1);
            this.pageConnectTest.Controls.Add(this.group_ctSqlServerInfo);
            resources.ApplyResources(this.pageConnectTest, "pageConnectTest");
            this.pageConnectTest.Name = "pageConnectTest";
            // 
            // check_ctBlokadaInnymOperatorom
            // 
            resources.ApplyResources(this.check_ctBlokadaInnymOperatorom, "check_ctBlokadaInnymOperatorom");
            this.check_ctBlokadaInnymOperatorom.MenuManager = this.uxRibbon;
            this.check_ctBlokadaInnymOperatorom.Name = "check_ctBlokadaInnymOperatorom";
            this.check_ctBlokadaInnymOperatorom.Properties.Caption = resources.GetString("check_ctBlokadaInnymOperatorom.Properties.Caption");
            // 
            // check_ctFirmaAktywna
            // 
            resources.ApplyResources(this.check_ctFirmaAktywna, "check_ctFirmaAktywna");
            this.check_ctFirmaAktywna.MenuManager = this.uxRibbon;
            this.check_ctFirmaAktywna.Name = "check_ctFirmaAktywna";
            this.check_ctFirmaAktywna.Properties.Caption = resources.GetString("check_ctFirmaAktywna.Properties.Caption");
            // 
            // lapel_ctInfo2
            // 
            resources.ApplyResources(this.lapel_ctInfo2, "lapel_ctInfo2");
            this.lapel_ctInfo2.Name = "lapel_ctInfo2";
            // 
            // lapel_ctInfo1
            // 
            resources.ApplyResources(this.lapel_ctInfo1, "lapel_ctInfo1");
            this.lapel_ctInfo1.Name = "lapel_ctInfo1";
            // 
            // group_ctSqlServerInfo
            // 
            resources.ApplyResources(this.group_ctSqlServerInfo, "group_ctSqlServerInfo");
            this.group_ctSqlServerInfo.CollapsingEnabled = false;
            this.group_ctSqlServerInfo.Controls.Add(this.label_backapFileNameValue);
            this.group_ctSqlServerInfo.Controls.Add(this.label_databaseNameValue);
            this.group_ctSqlServerInfo.Controls.Add(this.label_serverSqlNameValue);
            this.group_ctSqlServerInfo.Controls.Add(this.label_ctBackapFileName);
            this.group_ctSqlServerInfo.Controls.Add(this.label_ctDaatabaseName);
            this.group_ctSqlServerInfo.Controls.Add(this.label_ctServerSql);
            this.group_ctSqlServerInfo.Name = "group_ctSqlServerInfo";
            // 
            // label_backapFileNameValue
            // 
            this.label_backapFileNameValue.AutoEllipsis = true;
            resources.ApplyResources(this.label_backapFileNameValue, "label_backapFileNameValue");
            this.label_backapFileNameValue.Name = "label_backapFileNameValue";
            // 
            // label_databaseNameValue
            // 
            this.label_databaseNameValue.AutoEllipsis = true;
            resources.ApplyResources(this.label_databaseNameValue, "label_databaseNameValue");
            this.label_databaseNameValue.Name = "label_databaseNameValue";
            // 
            // label_serverSqlNameValue
            // 
            this.label_serverSqlNameValue.AutoEllipsis = true;
            resources.ApplyResources(this.label_serverSqlNameValue, "label_serverSqlNameValue");
            this.label_serverSqlNameValue.Name = "label_serverSqlNameValue";
            // 
            // label_ctBackapFileName
            // 
            resources.ApplyResources(this.label_ctBackapFileName, "label_ctBackapFileName");
            this.label_ctBackapFileName.Name = "label_ctBackapFileName";
            // 
            // label_ctDaatabaseName
            // 
            resources.ApplyResources(this.label_ctDaatabaseName, "label_ctDaatabaseName");
            this.label_ctDaatabaseName.Name = "label_ctDaatabaseName";
            // 
            // label_ctServerSql
            // 
            resources.ApplyResources(this.label_ctServerSql, "label_ctServerSql");
            this.label_ctServerSql.Name = "label_ctServerSql";
            // 
            // pageConnectInfo
            // 
            this.pageConnectInfo.Controls.Add(this.label_connectInfoInfo4);
            this.pageConnectInfo.Controls.Add(this.label_connectInfoInfo3);
            this.pageConnectInfo.Controls.Add(this.label_connectInfoInfo2);
            this.pageConnectInfo.Controls.Add(this.label_connectInfoInfo1);
            resources.ApplyResources(this.pageConnectInfo, "pageConnectInfo");
            this.pageConnectInfo.Name = "pageConnectInfo";
            this.pageConnectInfo.Click += new System.EventHandler(this.pageConnectInfo_Click);
            // 
            // label_connectInfoInfo4
            // 
            resources.ApplyResources(this.label_connectInfoInfo4, "label_connectInfoInfo4");
            this.label_connectInfoInfo4.Name = "label_connectInfoInfo4";
            // 
            // label_connectInfoInfo3
            // 
            resources.ApplyResources(this.label_connectInfoInfo3, "label_connectInfoInfo3");
            this.label_connectInfoInfo3.Name = "label_connectInfoInfo3";
            // 
            // label_connectInfoInfo2
            // 
            resources.ApplyResources(this.label_connectInfoInfo2, "label_connectInfoInfo2");
            this.label_connectInfoInfo2.Name = "label_connectInfoInfo2";
            // 
            // label_connectInfoInfo1
            // 
            resources.ApplyResources(this.label_connectInfoInfo1, "label_connectInfoInfo1");
            this.label_connectInfoInfo1.Name = "label_connectInfoInfo1";
            // 
            // ConnectSheet
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "ConnectSheet";
            ((System.ComponentModel.ISupportInitialize)(this.mainWizard)).EndInit();
            this.mainWizard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            this.pageCreateInfo.ResumeLayout(false);
            this.pageConnectName.ResumeLayout(false);
            this.pageConnectName.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.check_zablokujDostepOperatorom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_zablokujDostepOperatorom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_cnOpisFirmy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.text_cnNazwaFirmy.Properties)).EndInit();
            this.pageConnectBase.ResumeLayout(false);
            this.pageConnectBase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drop_ConnectBaseDatabaseName.Properties)).EndInit();
            this.pageConnectTest.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.check_ctBlokadaInnymOperatorom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ctBlokadaInnymOperatorom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ctFirmaAktywna.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.check_ctFirmaAktywna)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.group_ctSqlServerInfo)).EndInit();
            this.group_ctSqlServerInfo.ResumeLayout(false);
            this.group_ctSqlServerInfo.PerformLayout();
            this.pageConnectInfo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Read straight from the presenter; this sheet never assigns it.
        /// </summary>
        public int NewDatabaseID
        {
            get { return presenter.NewDatabaseID; }
        }

        /// <summary>
        /// Appends the page matching the enum value to activePages, so the order of AddPage calls
        /// sets the order in which pages are shown. A value with no case here adds only what the
        /// base adds.
        /// </summary>
        public override void AddPage(WizardPagesEnum page)
        {
            base.AddPage(page);
            switch (page)
            {
                case WizardPagesEnum.ConnectName:
                    activePages.Add(pageConnectName);
                    break;
                case WizardPagesEnum.ConnectBase:
                    activePages.Add(pageConnectBase);
                    break;
                case WizardPagesEnum.ConnectInfo:
                    activePages.Add(pageConnectInfo);
                    break;
                case WizardPagesEnum.ConnectTest:
                    activePages.Add(pageConnectTest);
                    break;
                case WizardPagesEnum.CreateInfo:
                    activePages.Add(pageCreateInfo);
                    break;
            }
        }



        /// <summary>
        /// Copies the controls of the page at this index into the presenter. DisableAnotherOperator
        /// is written both from the name page's checkbox and from the test page's checkbox, so
        /// whichever page is saved last decides its value.
        /// </summary>
        protected override void UpdatePageData(Int32 page)
        {
            Write2Log($"UpdatePageData({page}({activePages[page].Name}))");
            base.UpdatePageData(page);
            if (pageConnectName == activePages[page])
            {
                presenter.DisableAnotherOperator = check_zablokujDostepOperatorom.Checked;
                presenter.FirmName = text_cnNazwaFirmy.Text;
                presenter.Comment = text_cnOpisFirmy.Text;
            }

            else if (pageConnectBase == activePages[page])
            {
                presenter.FirmBaseName = drop_ConnectBaseDatabaseName.Text;
            }

            else if (pageConnectInfo == activePages[page])
            {
            }

            else if (pageConnectTest == activePages[page])
            {
                presenter.Active = check_ctFirmaAktywna.Checked;
                presenter.DisableAnotherOperator = check_ctBlokadaInnymOperatorom.Checked;
             }

            else if (pageCreateInfo == activePages[page])
            {
            }
        }



        /// <summary>
        /// Fills the page at this index from the presenter, the reverse of UpdatePageData.
        /// </summary>
        protected override void SetPageData(Int32 page)
        {
            Write2Log($"SetPageData({page}({activePages[page].Name}))");
            base.SetPageData(page);

            if (pageConnectName == activePages[page])
            {
                if (presenter.CreateBase)
                {
                    // CreateBase true gives the create texts for the title and the first info
                    // label; false gives the connect texts.
                    pageConnectName.Text = Wizardy.CreateDatabaseInfo;
                    label_cnInfo1.Text = Wizardy.CreateDatabaseInto2;
                }
                else
                {
                    pageConnectName.Text = Wizardy.ConnectDatabaseInfo;
                    label_cnInfo1.Text = Wizardy.ConnectDatabaseInfo2;
                }

                check_zablokujDostepOperatorom.Checked = presenter.DisableAnotherOperator;
            }

            else if (pageConnectBase == activePages[page])
            {
                // The ERP name is put into a format string, e.g. a format with {0} and the
                // presenter's ERP name gives that string with the name in place of {0}.
                label_connectBaseInfo.Text = string.Format(Wizardy.EnterDatabaseNameToConnect, presenter.ErpName);
                drop_ConnectBaseDatabaseName.EditValue = presenter.FirmBaseName;
            }

            else if (pageConnectInfo == activePages[page])
            {
                pageConnectInfo.Text = string.Format(Wizardy.ConnectDatabaseToSystem, presenter.ErpName);
            }

            else if (pageCreateInfo == activePages[page])
            {
            }

            else if (pageConnectTest == activePages[page])
            {
                // The test page only shows a summary of server, database and firm name; its two
                // checkboxes are the only editable values.
                label_serverSqlNameValue.Text = presenter.FirmBaseServer;
                label_databaseNameValue.Text = presenter.FirmBaseName;
                label_backapFileNameValue.Text = presenter.FirmName;
                check_ctFirmaAktywna.Checked = presenter.Active;
                check_ctBlokadaInnymOperatorom.Checked = presenter.DisableAnotherOperator;
            }
        }

        /// <summary>
        /// Gives the base a first say and returns at once if it rejects the page, so the per-page
        /// checks below run only on pages the base accepted.
        /// </summary>
        protected override Boolean ValidatePage(Int32 page)
        {
            Boolean result = base.ValidatePage(page);
            Write2Log($"A ValidatePage({page}): {activePages[page].Name} = {result}");
            if (!result) return result;

            if (pageConnectName == activePages[page])
            {
                var bool_isOk = false;
                result = presenter.FirmNameIsOk(text_cnNazwaFirmy.Text, ref bool_isOk);
                SetTextError(text_cnNazwaFirmy, Wizardy.CompanyNameAlreadyExists, bool_isOk);
            }

            else if (pageConnectBase == activePages[page])
            {
                // OpenBase runs only for a non-blank name that the presenter accepts, and its
                // result then decides the page. On success the firm name it loaded is written into
                // the name box, so the name page shows it.
                if (drop_ConnectBaseDatabaseName.Text.Trim() != string.Empty && presenter.DatabaseNameIsOk(drop_ConnectBaseDatabaseName.Text))
                {
                    result = presenter.OpenBase();
                    if (result) text_cnNazwaFirmy.Text = presenter.FirmName;
                }
            }


            else if (pageConnectInfo == activePages[page])
            {
            }


            else if (pageConnectTest == activePages[page])
            {
            }


            else if (pageCreateInfo == activePages[page])
            {
            }

            Write2Log($"B ValidatePage({page})({activePages[page].Name}) = {result}");
            return result;
        }

        /// <summary>
        /// Uses the same checks as AllowNext, but for the current PageIndex. On the database page
        /// bool_isOk holds the error state, not success, so the result is true only when the
        /// trimmed name is not empty and the check passed. For example, "   " trims to empty and
        /// gives false even if the presenter accepts it.
        /// </summary>
        protected override Boolean AllowFinish()
        {
            Boolean result = base.AllowFinish();

            if (!result) return false;

            if (pageConnectName == activePages[PageIndex])
            {
                var bool_isOk = false;
                result = presenter.FirmNameIsOk(text_cnNazwaFirmy.Text, ref bool_isOk);
                SetTextError(text_cnNazwaFirmy, Wizardy.CompanyNameAlreadyExists, bool_isOk);
            }

            else if (pageConnectBase == activePages[PageIndex])
            {
                var bool_isOk = !presenter.DatabaseNameIsOk(drop_ConnectBaseDatabaseName.Text);
                SetTextError(drop_ConnectBaseDatabaseName, Wizardy.DatabaseNameProhibitedChars, bool_isOk);
                result = drop_ConnectBaseDatabaseName.Text.Trim() != string.Empty && !bool_isOk;
            }

            return result;
        }


        /// <summary>
        /// Awaits the base check first. The checks that follow are synchronous and mirror
        /// AllowFinish, so a change to one usually belongs in the other too.
        /// </summary>
        protected override async Task<Boolean> AllowNext()
        {
            Boolean result = await base.AllowNext();
            if (!result) return false;


            if (pageConnectName == activePages[PageIndex])
            {
                var bool_isOk = false;
                result = presenter.FirmNameIsOk(text_cnNazwaFirmy.Text, ref bool_isOk);
                SetTextError(text_cnNazwaFirmy, Wizardy.CompanyNameAlreadyExists, bool_isOk);
            }

            else if (pageConnectBase == activePages[PageIndex])
            {
                var bool_isOk = !presenter.DatabaseNameIsOk(drop_ConnectBaseDatabaseName.Text);
                SetTextError(drop_ConnectBaseDatabaseName, Wizardy.DatabaseNameProhibitedChars, bool_isOk);
                result = drop_ConnectBaseDatabaseName.Text.Trim() != string.Empty && !bool_isOk;
            }

            return result;
        }



        /// <summary>
        /// Creates the database only after the Finish button has set Finished; closing the sheet
        /// any other way leaves Finished unset here, so nothing is created.
        /// </summary>
        public override void DoAction()
        {
            if (Finished)
                Presenter.CreateDatatabase();
        }

        /// <summary>
        /// Moves focus to the firm name box only when the name page is reached going forward, with
        /// a delay of 400 passed to the helper.
        /// </summary>
        public override void OnPageChanged(WizardPage page, Direction direction)
        {
            base.OnPageChanged(page, direction);
            if (pageConnectName == page)
            {
                if (direction == Direction.Forward)
                {
                    DelayedFocus.SetDelayedFocus(text_cnNazwaFirmy, 400);
                }
            }
        }



        #region GetPageIndex

        /// <summary>
        /// If the current page is named pageConfigBase_rem and FirstRun is not 2, the move jumps to
        /// the index of the page named pageConfigTest, and LINQ First throws if no page has that
        /// name. Otherwise the requested index is clamped into the list. With 5 active pages, 7
        /// becomes 4 and -1 becomes 0.
        /// </summary>
        private Int32 GetPageIndex_Forward(Int32 result)
        {
            Int32 newIndex = pageIndex;
            if (activePages[newIndex].Name == "pageConfigBase_rem" && presenter.FirstRun != 2)
            {
                newIndex = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == "pageConfigTest").Index;
            }

            else
            {
                newIndex = result;
                if (newIndex < 0)
                    newIndex = 0;
                else if (newIndex >= activePages.Count)
                    newIndex = activePages.Count - 1;
            }

            return newIndex;
        }

        /// <summary>
        /// IsForwardMove compares the current index with the requested one to choose the forward
        /// rule above or the base's backward rule.
        /// </summary>
        protected override Int32 GetPageIndex(Int32 value)
        {
            Int32 newIndex = pageIndex;
            if (IsForwardMove(pageIndex, value))
                newIndex = GetPageIndex_Forward(value);
            else
                newIndex = GetPageIndex_Backward(value);

            return newIndex;
        }

        /// <summary>
        /// Reloads the database list each time the database page is about to show. The data source
        /// is set before EditValue so the presenter's current name can match an item in the fresh
        /// list.
        /// </summary>
        public override void OnBeforeShowPage()
        {
            base.OnBeforeShowPage();
            if (pageConnectBase == activePages[PageIndex])
            {
                presenter.LoadFirmDatatabaseList();
                drop_ConnectBaseDatabaseName.DataSource = presenter.Bases;
                drop_ConnectBaseDatabaseName.EditValue = presenter.FirmBaseName;
            }
        }

        #endregion GetPageIndex

        private void pageConnectInfo_Click(object sender, EventArgs e)
        {

        }

        private DevExpress.XtraWizard.WizardPage pageConnectName;
        private DevExpress.XtraWizard.WizardPage pageConnectBase;
        private DevExpress.XtraWizard.WizardPage pageConnectTest;
        private OpGroup group_ctSqlServerInfo;
        private OpLabel label_ctBackapFileName;
        private OpLabel label_ctDaatabaseName;
        private OpLabel label_ctServerSql;
        private OpLabel lapel_ctInfo1;
        private OpCheckBox check_ctBlokadaInnymOperatorom;
        private OpCheckBox check_ctFirmaAktywna;
        private OpLabel lapel_ctInfo2;
        private OpTextArea text_cnOpisFirmy;
        private OpTextBox text_cnNazwaFirmy;
        private OpLabel label_cnNazwaFirmy;
        private OpLabel label_cnOpis;
        private OpLabel label_cnInfo2;
        private OpLabel label_cnInfo1;
        private OpLabel label_cbDatabaseName;
        private OpLabel label_connectBaseInfo;
        private OpDropDown drop_ConnectBaseDatabaseName;
        private DevExpress.XtraWizard.WizardPage pageConnectInfo;
        private OpLabel label_databaseNameValue;
        private OpLabel label_serverSqlNameValue;
        /// <summary>
        /// Shows the firm name, not a file name, under the caption Initialize sets to the
        /// company-name label.
        /// </summary>
        private OpLabel label_backapFileNameValue;
        private OpLabel label_connectInfoInfo4;
        private OpLabel label_connectInfoInfo3;
        private OpLabel label_connectInfoInfo2;
        private OpLabel label_connectInfoInfo1;
        private OpLabel opLabel3;
        private OpLabel opLabel2;
        private OpLabel opLabel1;
        private OpLabel label_createInfo1;
        /// <summary>
        /// Sets the same presenter flag as check_ctBlokadaInnymOperatorom on the test page, and is
        /// hidden unless Simple is true.
        /// </summary>
        private OpCheckBox check_zablokujDostepOperatorom;
        private DevExpress.XtraWizard.WizardPage pageCreateInfo;
    }
}
