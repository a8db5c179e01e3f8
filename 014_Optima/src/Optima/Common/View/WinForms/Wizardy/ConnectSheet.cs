/*
 * A multi-page wizard form that collects a firm name, description and database name, and on finish
 * asks its presenter to create the database. When a page is shown, SetPageData copies presenter
 * values into the controls. When a page is left, UpdatePageData copies control values back to the
 * presenter. ValidatePage, AllowNext and AllowFinish check the firm name and database name through
 * the presenter, and ValidatePage opens the chosen database. The finish click saves the current
 * page, sets Finished and closes the form, and DoAction later acts only if Finished is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.ViewInfo;
using Optima.Common;
using Optima.Common.Licensing;
using Optima.Common.View;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Core;
using DevExpress.Data.Mask;
namespace Optima.Common.View.WinForms.Wizardy
{
	[View(ViewId.ConnectSheet)]
	public class ConnectSheet : BaseSheet, IConnectSheet
	{
		#region Constructors
		/// <summary>
		/// Builds the controls only; unlike the context constructor it assigns no presenter.
		/// </summary>
		public ConnectSheet()
		{
			InitializeComponent();
		}

		public ConnectSheet(ViewContext context)
			: base(context)
		{
			InitializeComponent();
			// The presenter has to exist before the permission check, which passes CloseView as
			// the action to take when the permission is missing.
			Presenter = new ConnectSheetPresenter(this);
			Presenter.HasParmission(NoPermissionAction.CloseView);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Wires the finish click, the shared value-changed handler and the two validation
		/// handlers, so it relies on the controls built by InitializeComponent.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			this.Text = global::Optima.Common.View.WinForms.Properties.Wizardy.AddNewFirm;
			mainWizard.FinishClick += new CancelEventHandler(mainWizard_FinishClick);
			text_cnNazwaFirmy.EditValueChanged += new EventHandler(OnWizardControls_EditValueChanged);
			text_cnNazwaFirmy.Validating += new CancelEventHandler(text_cnNazwaFirmy_Validating);
			drop_ConnectBaseDatabaseName.EditValueChanged += new EventHandler(OnWizardControls_EditValueChanged);
			drop_ConnectBaseDatabaseName.Validated += new EventHandler(drop_ConnectBaseDatabaseName_Validated);
			label_ctBackapFileName.Text = global::Optima.Common.View.WinForms.Properties.Wizardy.Label_ComapanyName;
		}

		/// <summary>
		/// Runs after the dropdown has validated and passes the presenter's rejection flag, so the
		/// same call marks or unmarks the prohibited-characters message.
		/// </summary>
		void drop_ConnectBaseDatabaseName_Validated(object sender, EventArgs e)
		{
			bool error = (!Presenter.DatabaseNameIsOk(drop_ConnectBaseDatabaseName.Text));
			SetTextError(drop_ConnectBaseDatabaseName, global::Optima.Common.View.WinForms.Properties.Wizardy.DatabaseNameProhibitedChars, error);
		}

		/// <summary>
		/// The return value of FirmNameIsOk is ignored and only the out flag drives the message;
		/// e.Cancel is never set, so focus can still leave the box with a bad name.
		/// </summary>
		void text_cnNazwaFirmy_Validating(object sender, CancelEventArgs e)
		{
			bool Error = false;
			this.presenter.FirmNameIsOk(text_cnNazwaFirmy.Text, out Error);
			SetTextError(text_cnNazwaFirmy, global::Optima.Common.View.WinForms.Properties.Wizardy.CompanyNameAlreadyExists, Error);
		}

		protected override void UpdateCtrls()
		{
			base.UpdateCtrls();
			// The operator-lock checkbox on the name page is visible only when the presenter is in
			// Simple mode.
			check_zablokujDostepOperatorom.Visible = Simple;
		}

		#endregion

		#region Event Methods

		/// <summary>
		/// Saves the current page before setting Finished, so edits made on the last page reach the
		/// presenter before DoAction reads it.
		/// </summary>
		void mainWizard_FinishClick(object sender, CancelEventArgs e)
		{
			this.UpdatePageData(this.PageIndex);
			Finished = true;
			this.Close();
		}

		#endregion

		#region Protected Properties

		/// <summary>
		/// Casts the shared base presenter field; a presenter of any other type stored there makes
		/// the getter throw InvalidCastException.
		/// </summary>
		protected ConnectSheetPresenter Presenter
		{
			get
			{
				return (ConnectSheetPresenter)this.presenter;
			}
			set
			{
				this.presenter = value;
			}
		}

		#endregion

		#region Public Propeties

		public bool CreateBase
		{
			get
			{
				return Presenter.CreateBase;
			}
			set
			{
				Presenter.CreateBase = value;
			}
		}

		/// <summary>
		/// Declared with new, so code that reads Simple through a base-class reference gets the
		/// base member instead of the presenter value.
		/// </summary>
		public new bool Simple
		{
			get
			{
				return Presenter.Simple;
			}
			set
			{
				Presenter.Simple = value;
			}
		}

		#endregion
		public int NewDatabaseID
		{
			get { return presenter.NewDatabaseID; }
		}

		#region Overrides

			/// <summary>
			/// Appends the page object that matches the enum value to activePages in call order; a
			/// value with no case adds nothing beyond the base call, and calling twice with the
			/// same value adds the page twice.
			/// </summary>
			public override void AddPage(WizardPagesEnum page)
			{

				base.AddPage(page);
				switch(page)
				{
					#region RegistryConfig
					case WizardPagesEnum.pageConnectName:
						activePages.Add(pageConnectName);
						break;
					#endregion
					#region BaseConfig
					case WizardPagesEnum.pageConnectBase:
						activePages.Add(pageConnectBase);
						break;
					#endregion
					#region ConnectInfo
					case WizardPagesEnum.pageConnectInfo:
						activePages.Add(pageConnectInfo);
						break;
					#endregion
					#region ConnectTest
					case WizardPagesEnum.pageConnectTest:
						activePages.Add(pageConnectTest);
						break;
					#endregion
					#region CreateInfo
					case WizardPagesEnum.pageCreateInfo:
						activePages.Add(pageCreateInfo);
						break;
					#endregion
				}
			}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Copies control values into the presenter for the page at this index.
		/// DisableAnotherOperator is written from both the name page and the test page, so the page
		/// saved last decides its value.
		/// </summary>
		protected override void UpdatePageData(int page)
		{
			Write2Log(String.Format("UpdatePageData({0}({1}))", page, activePages[page].Name));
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
			{ }
			else if (pageConnectTest == activePages[page])
			{
				presenter.Active = check_ctFirmaAktywna.Checked;
				presenter.DisableAnotherOperator = check_ctBlokadaInnymOperatorom.Checked;
			}
			else if (pageCreateInfo == activePages[page])
			{ }
		}

		protected override void SetPageData(int page)
		{
			Write2Log(String.Format("SetPageData({0}({1}))", page, activePages[page].Name));
			base.SetPageData(page);
			if (pageConnectName == activePages[page])
			{ 
				// CreateBase selects between the create and the connect wording for the page title
				// and its intro label.
				if (presenter.CreateBase)
				{ 
					pageConnectName.Text = global::Optima.Common.View.WinForms.Properties.Wizardy.CreateDatabaseInfo;
					label_cnInfo1.Text = global::Optima.Common.View.WinForms.Properties.Wizardy.CreateDatabaseInto2;
				}
				else
				{
					pageConnectName.Text = global::Optima.Common.View.WinForms.Properties.Wizardy.ConnectDatabaseInfo;
					label_cnInfo1.Text = global::Optima.Common.View.WinForms.Properties.Wizardy.ConnectDatabaseInfo2;
				}
				check_zablokujDostepOperatorom.Checked = presenter.DisableAnotherOperator;
			}
			else if (pageConnectBase == activePages[page])
			{
				// ErpName is formatted into the resource text, so the text has to contain a {0}
				// placeholder or the name will not appear.
				label_connectBaseInfo.Text = String.Format(global::Optima.Common.View.WinForms.Properties.Wizardy.EnterDatabaseNameToConnect, presenter.ErpName);
				drop_ConnectBaseDatabaseName.EditValue = presenter.FirmBaseName;
			}
			else if (pageConnectInfo == activePages[page])
			{
				pageConnectInfo.Text = String.Format(global::Optima.Common.View.WinForms.Properties.Wizardy.ConnectDatabaseToSystem, presenter.ErpName);
			}
			else if (pageConnectTest == activePages[page])
			{
				// The summary page shows the server, the database and the firm name. The firm-name
				// label uses the company-name caption set in Initialize.
				label_serverSqlNameValue.Text = presenter.FirmBaseServer;
				label_databaseNameValue.Text = presenter.FirmBaseName;
				label_backapFileNameValue.Text = presenter.FirmName;
				check_ctFirmaAktywna.Checked = presenter.Active;
				check_ctBlokadaInnymOperatorom.Checked = presenter.DisableAnotherOperator;
			}
			else if (pageCreateInfo == activePages[page])
			{ }
		}

		/// <summary>
		/// A base failure returns at once without the page checks. On the database page a blank or
		/// rejected name leaves the base result unchanged, so "   " trims to empty, skips OpenBase
		/// and still returns true. When OpenBase succeeds, the name box is prefilled with the firm
		/// name the presenter read.
		/// </summary>
		protected override bool ValidatePage(int page)
		{
			bool result = base.ValidatePage(page);
			Write2Log(String.Format("A ValidatePage({0}): {1} = {2}", page, activePages[page].Name,result));
			if (!result)
			{
				return result;
			}

			if (pageConnectName == activePages[page])
			{
				bool Error = false;
				result = presenter.FirmNameIsOk(text_cnNazwaFirmy.Text, out Error);
				SetTextError(text_cnNazwaFirmy, global::Optima.Common.View.WinForms.Properties.Wizardy.CompanyNameAlreadyExists, Error);
			}
			else if (pageConnectBase == activePages[page])
			{
				if (drop_ConnectBaseDatabaseName.Text.Trim() != String.Empty)
				{
					if (presenter.DatabaseNameIsOk(drop_ConnectBaseDatabaseName.Text))
					{		  
						result = presenter.OpenBase();
						if (result)
						{
							text_cnNazwaFirmy.Text = presenter.FirmName;
						}
					}
				}
			}
			else if (pageConnectInfo == activePages[page])
			{ }
			else if (pageConnectTest == activePages[page])
			{ }
			else if (pageCreateInfo == activePages[page])
			{ }
			Write2Log(String.Format("B ValidatePage({0})({1}) = {2}", page, activePages[page].Name, result));
			return result;
		}

		/// <summary>
		/// On the database page, finishing needs a name that is both non-blank and accepted, so "
		/// " returns false even if DatabaseNameIsOk accepts it. Other pages return the base result.
		/// </summary>
		protected override bool AllowFinish()
		{
			bool result = base.AllowFinish();
			if (!result)
			{
				return false;
			}

			if (pageConnectName == activePages[PageIndex])
			{
				bool Error = false;			   
				result = presenter.FirmNameIsOk(text_cnNazwaFirmy.Text, out Error);
				SetTextError(text_cnNazwaFirmy, global::Optima.Common.View.WinForms.Properties.Wizardy.CompanyNameAlreadyExists, Error);
			}
			else if (pageConnectBase == activePages[PageIndex])
			{
				bool error = (!presenter.DatabaseNameIsOk(drop_ConnectBaseDatabaseName.Text));
				SetTextError(drop_ConnectBaseDatabaseName, global::Optima.Common.View.WinForms.Properties.Wizardy.DatabaseNameProhibitedChars, error);
				result = (drop_ConnectBaseDatabaseName.Text.Trim() != String.Empty) && (!error);
			}

			return result;
		}

		/// <summary>
		/// Uses the same checks as AllowFinish but awaits the base first; it never calls OpenBase,
		/// which happens only in ValidatePage.
		/// </summary>
		protected override async Task<bool> AllowNext()
		{
			var result = await base.AllowNext();
			if (!result)
			{
				return false;
			}

			if (pageConnectName == activePages[PageIndex])
			{
				bool Error = false;
				result = presenter.FirmNameIsOk(text_cnNazwaFirmy.Text, out Error);
				SetTextError(text_cnNazwaFirmy, global::Optima.Common.View.WinForms.Properties.Wizardy.CompanyNameAlreadyExists, Error);
			}
			else if (pageConnectBase == activePages[PageIndex])
			{
				bool error = (!presenter.DatabaseNameIsOk(drop_ConnectBaseDatabaseName.Text));
				SetTextError(drop_ConnectBaseDatabaseName, global::Optima.Common.View.WinForms.Properties.Wizardy.DatabaseNameProhibitedChars, error);
				result = (drop_ConnectBaseDatabaseName.Text.Trim() != String.Empty) && (!error);
			}

			return result;
		}

		/// <summary>
		/// Creates the database only after the finish click has set Finished; closing the form any
		/// other way does nothing here.
		/// </summary>
		public override void DoAction()
		{
			if (Finished)
			{
				Presenter.CreateDatatabase();
			}
		}

		public override void OnPageChanged(DevExpress.XtraWizard.WizardPage page, DevExpress.XtraWizard.Direction direction)
		{
			base.OnPageChanged(page, direction);
			// Focus is set after a 400 ms delay and only when moving forward onto the name page.
			if (pageConnectName == page && (direction == DevExpress.XtraWizard.Direction.Forward))
			{
				DelayedFocus.SetDelayedFocus(text_cnNazwaFirmy, 400);
			}
		}

		/// <summary>
		/// If the current page is named pageConfigBase_rem and FirstRun is not 2, the requested
		/// index is ignored and the index of the page named pageConfigTest is returned; First
		/// throws InvalidOperationException if no such page exists. Otherwise the index is clamped
		/// to 0..Count-1: with 5 pages, 7 becomes 4 and -1 becomes 0.
		/// </summary>
		private int Result_FormwardMove(int value)
		{
			int result = pageIndex;
			if (activePages[result].Name == "pageConfigBase_rem" && presenter.FirstRun != 2)
			{
				string pageName = "pageConfigTest";
				result = activePages
					.Select((item, i) => new PageIndexPair<DevExpress.XtraWizard.WizardPage, int>(item, i))
					.First(x => x.Item.Name == pageName)
					.Index;
			}
			else
			{
				result = value;
				if (result < 0)
				{
					result = 0;
				}
				else if (result >= activePages.Count)
				{
					result = activePages.Count - 1;
				}
			}

			return result;
		}

		protected override int GetPageIndex(int value)
		{
			int result = this.pageIndex;
			// IsForwardMove compares the current index with the requested one to choose the
			// forward rule or the backward rule.
			if (this.IsForwardMove(pageIndex, value))
			{
				result = Result_FormwardMove(value);
			}
			else
			{				
				result = GetPageIndex_Backward(value);
			}

			return result;
		}

		public override void OnBeforeShowPage()
		{
			base.OnBeforeShowPage();
			// Reloads the database list on every visit, then binds it, then reselects the stored
			// name; EditValue is set after DataSource so the selection is applied against the
			// fresh list.
			if (pageConnectBase == activePages[PageIndex])
			{
				presenter.LoadFirmDatatabaseList();
				drop_ConnectBaseDatabaseName.DataSource = presenter.Bases;
				drop_ConnectBaseDatabaseName.EditValue = presenter.FirmBaseName;
			}
		}

		#region EventHandlers

		private void pageConnectInfo_Click(object sender, EventArgs e)
		{

		}

		#endregion

		#region Interfaces
		#region IView
		/// <summary>
		/// These explicit IView members forward to the form's own Load event, Visible property and
		/// Close method.
		/// </summary>
		event EventHandler IView.Load
		{
			add { base.Load += value; }
			remove { base.Load -= value; }
		}
		bool IView.Visible
		{
			get
			{
				return base.Visible;
			}
		}
		void IView.Close()
		{
			base.Close();
		}
		#endregion
		#endregion

		#endregion

		#region Designer

		/// <summary>
		/// Builds every page and control and adds the pages to mainWizard, taking text, fonts and
		/// layout from the resource manager; the firm-name box is limited to 100 characters.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(ConnectSheet));
			this.pageCreateInfo = new DevExpress.XtraWizard.WizardPage();
			this.opLabel3 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.opLabel2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_createInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConnectName = new DevExpress.XtraWizard.WizardPage();
			this.check_zablokujDostepOperatorom = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.text_cnOpisFirmy = new Optima.Common.View.WinForms.Controls.OpTextArea();
			this.text_cnNazwaFirmy = new Optima.Common.View.WinForms.Controls.OpTextBox();
			this.label_cnNazwaFirmy = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_cnOpis = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_cnInfo2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_cnInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConnectBase = new DevExpress.XtraWizard.WizardPage();
			this.drop_ConnectBaseDatabaseName = new Optima.Common.View.WinForms.Controls.OpDropDown();
			this.label_cbDatabaseName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_connectBaseInfo = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConnectTest = new DevExpress.XtraWizard.WizardPage();
			this.check_ctBlokadaInnymOperatorom = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.check_ctFirmaAktywna = new Optima.Common.View.WinForms.Controls.OpCheckBox();
			this.lapel_ctInfo2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.lapel_ctInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.group_ctSqlServerInfo = new Optima.Common.View.WinForms.Controls.OpGroup();
			this.label_backapFileNameValue = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_databaseNameValue = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_serverSqlNameValue = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_ctBackapFileName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_ctDaatabaseName = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_ctServerSql = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.pageConnectInfo = new DevExpress.XtraWizard.WizardPage();
			this.label_connectInfoInfo4 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_connectInfoInfo3 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_connectInfoInfo2 = new Optima.Common.View.WinForms.Controls.OpLabel();
			this.label_connectInfoInfo1 = new Optima.Common.View.WinForms.Controls.OpLabel();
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
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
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
		/// The page methods compare these page objects by reference against entries in activePages
		/// to decide which branch runs.
		/// </summary>
		private DevExpress.XtraWizard.WizardPage pageConnectName;
		private DevExpress.XtraWizard.WizardPage pageConnectBase;
		private DevExpress.XtraWizard.WizardPage pageConnectTest;
		private Optima.Common.View.WinForms.Controls.OpGroup group_ctSqlServerInfo;
		private Optima.Common.View.WinForms.Controls.OpLabel label_ctBackapFileName;
		private Optima.Common.View.WinForms.Controls.OpLabel label_ctDaatabaseName;
		private Optima.Common.View.WinForms.Controls.OpLabel label_ctServerSql;
		private Optima.Common.View.WinForms.Controls.OpLabel lapel_ctInfo1;
		private Optima.Common.View.WinForms.Controls.OpCheckBox check_ctBlokadaInnymOperatorom;
		private Optima.Common.View.WinForms.Controls.OpCheckBox check_ctFirmaAktywna;
		private Optima.Common.View.WinForms.Controls.OpLabel lapel_ctInfo2;
		private Optima.Common.View.WinForms.Controls.OpTextArea text_cnOpisFirmy;
		private Optima.Common.View.WinForms.Controls.OpTextBox text_cnNazwaFirmy;
		private Optima.Common.View.WinForms.Controls.OpLabel label_cnNazwaFirmy;
		private Optima.Common.View.WinForms.Controls.OpLabel label_cnOpis;
		private Optima.Common.View.WinForms.Controls.OpLabel label_cnInfo2;
		private Optima.Common.View.WinForms.Controls.OpLabel label_cnInfo1;
		private Optima.Common.View.WinForms.Controls.OpLabel label_cbDatabaseName;
		private Optima.Common.View.WinForms.Controls.OpLabel label_connectBaseInfo;
		private Optima.Common.View.WinForms.Controls.OpDropDown drop_ConnectBaseDatabaseName;
		private DevExpress.XtraWizard.WizardPage pageConnectInfo;
		private Optima.Common.View.WinForms.Controls.OpLabel label_databaseNameValue;
		private Optima.Common.View.WinForms.Controls.OpLabel label_serverSqlNameValue;
		private Optima.Common.View.WinForms.Controls.OpLabel label_backapFileNameValue;
		private Optima.Common.View.WinForms.Controls.OpLabel label_connectInfoInfo4;
		private Optima.Common.View.WinForms.Controls.OpLabel label_connectInfoInfo3;
		private Optima.Common.View.WinForms.Controls.OpLabel label_connectInfoInfo2;
		private Optima.Common.View.WinForms.Controls.OpLabel label_connectInfoInfo1;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel3;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel2;
		private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;
		private Optima.Common.View.WinForms.Controls.OpLabel label_createInfo1;
		private Optima.Common.View.WinForms.Controls.OpCheckBox check_zablokujDostepOperatorom;
		private DevExpress.XtraWizard.WizardPage pageCreateInfo;

		#endregion
	}
}
