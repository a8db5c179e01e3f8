/*
 * Runs a database configuration wizard whose pages gather a database name or backup file, operator
 * details, a firm base name and an overwrite choice, all kept on a ConfigSheetPresenter. AddPage
 * builds activePages, and the overrides below act on the page at a given index. SetPageData fills
 * a page's controls from the presenter and UpdatePageData writes them back. ValidatePage,
 * AllowNext and AllowFinish decide whether the user may move on, and OnNextPage normalizes the
 * name and calls CheckDatabase. GetPageIndex sends forward moves through ForwardMove, which skips
 * pages by mode and presenter state, and DoAction calls Create only once Finish has set Finished.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Security.Permissions;

using DevExpress.XtraWizard;
using DevExpress.XtraEditors;

using Optima.Common.View;
using Optima.Common.View.Helpers;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Controls;

using CDNBase;

using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Properties;

using Wizardy = Priteno.Common.View.WinForms.Properties.Wizardy;
namespace Optima.Common.View.WinForms 
{
	[View(ViewId.ConfigSheet)]
	public partial class ConfigSheet : BaseSheet, IConfigSheet
	{
		/// <summary>
		/// This constructor leaves the presenter unset, so members that read Presenter or presenter
		/// must not run on an instance built this way.
		/// </summary>
		public ConfigSheet() : base() { InitializeComponent(); }

		public ConfigSheet(ViewContext context) : base(context)
		{
			InitializeComponent();

			// The presenter is created only after InitializeComponent, so the controls it may
			// reach through this view already exist.
			Presenter = new ConfigSheetPresenter(this);
		}

		public override void Initialize()
		{
			base.Initialize();								

			// All seven inputs that ValidatePage and AllowNext read are routed to one shared
			// change handler.
			text_configAdmin_operatorFullName.EditValueChanged += OnWizardControls_EditValueChanged;
			text_configAdmin_operatorCode.EditValueChanged += OnWizardControls_EditValueChanged;
			text_configDemo_DatabaseName.EditValueChanged += OnWizardControls_EditValueChanged;
			text_configRestoreName_databaseName.EditValueChanged += OnWizardControls_EditValueChanged;
			drop_ConfigDataBaseName.EditValueChanged += OnWizardControls_EditValueChanged;
			
			filePicker_configFile.EditValueChanged += OnWizardControls_EditValueChanged;
			check_configReplaceOverwriteDatabase.EditValueChanged += OnWizardControls_EditValueChanged;
			
			mainWizard.FinishClick += new CancelEventHandler(WizardControl_FinishClick);

			// DialogShowing lets FilePickerForm_DialogShowing swap in a server-side browser when
			// the SQL server is not local.
			filePicker_configFile.DialogShowing += new CancelEventHandler(FilePickerForm_DialogShowing);
			filePicker_configFile.Filter = Properties.Resources.wizardy_baz_danych_file_filter;
		}

		void FilePickerForm_DialogShowing(object sender, CancelEventArgs e)
		{
			// For a remote server the local file dialog would browse the wrong machine, so it is
			// cancelled and the server's file system is browsed instead.
			if (Presenter.GetServerIsLocal(Presenter.ConfigBaseServer) == false)
			{
				e.Cancel = true;
				// The unlocker is disposed when the dialog closes, so it only spans the browsing;
				// it and the dialog each get their own connection from OpenADOConnection.
				using (var xpCmdShellUnlocker = new XpCmdShellUnlocker(Presenter.OpenADOConnection(true, false), true))
				{					
					var view = Context.ViewManager.CreateView(ViewId.SQLFileServerDialog) as ISqlFileServerDialog;
					view.Connection = Presenter.OpenADOConnection(true, false);
					if (Context.ViewManager.ShowModalDialog(this, (OpForm)view) == DialogResult.OK)
					{
						// The path is taken only on OK; cancelling leaves the picker's previous
						// path unchanged.
						filePicker_configFile.SelectedPath = view.SelectedPath;
					}
				}
			}
			else
			{
				e.Cancel = false;
			}
			
		}

		
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		/// <summary>
		/// Forwards straight to the presenter, so it cannot be used before the context constructor
		/// has set one.
		/// </summary>
		public CDNBase.IApplication Application
		{
			get
			{
				return presenter.Application;
			}
			set
			{
				presenter.Application = value;
			}
		}

		void WizardControl_FinishClick(object sender, CancelEventArgs e)
		{
			// The current page is stored first because Finish does not go through a next move, so
			// its values would otherwise never reach the presenter.
			this.UpdatePageData(this.PageIndex);
			this.Finished = true;

			Close();
		}

		protected ConfigSheetPresenter Presenter
		{
			// The cast assumes the presenter was set by the context constructor; any other
			// presenter type throws here.
			get { return (ConfigSheetPresenter)presenter; }

			set { presenter = value; }
		}

		void mainWizard_DoubleClick(object sender, EventArgs e)
		{
		}
		
		#region WizardsInTeh.Wizard interface
		public override void AddPage(WizardPagesEnum page)
		{
			base.AddPage(page);
			// Pages land in activePages in call order, so the order of AddPage calls fixes the
			// indexes that ForwardMove clamps and searches by name; values not listed add nothing
			// here beyond the base call.
			switch (page)
			{
				case WizardPagesEnum.ConfigInfo:
					activePages.Add(pageConfigInfo);
					break;
				case WizardPagesEnum.ConfigBase:
					activePages.Add(pageConfigBase);
					break;
				case WizardPagesEnum.ConfigTest:
					activePages.Add(pageConfigTest);
					break;
				case WizardPagesEnum.ConfigChoice:
					activePages.Add(pageConfigChoice);
					break;							
				case WizardPagesEnum.ConfigFile:
					activePages.Add(pageConfigFile);
					break;
				case WizardPagesEnum.ConfigRestoreName:
					activePages.Add(pageConfigRestoreName);
					break;					
				case WizardPagesEnum.ConfigAdmin:
					activePages.Add(pageConfigAdmin);
					break;
				case WizardPagesEnum.ConfigDemo:
					activePages.Add(pageConfigDemo);
					break;
				case WizardPagesEnum.ConfigReplace:
					activePages.Add(pageConfigReplace);
					break;				
			}
		}

		protected override void UpdatePageData(int page)
		{
			base.UpdatePageData(page);
			if (pageConfigBase == activePages[page])  // wybrano nazwe bazy danych
			{
				// EditValue is null when the dropdown is left empty, so the typed text is used then;
				// ValidatePage only checks the text.
				presenter.ConfigBaseName = (drop_ConfigDataBaseName.EditValue ?? drop_ConfigDataBaseName.Text).ToString();
			}
			else
			{										
				// The summary page has no inputs, so nothing is written back from it.
				if (pageConfigTest == activePages[page])
				{
				}
				else if (pageConfigChoice == activePages[page])		 // wybrano tryb konfiguracji - tworzenie nowej bazy / wybór pliku kopii zapasowej
				{
					// The radio items carry 0 (radio_NewOrExists) and 1 (radio_fromFile), and the
					// number is cast straight to ConfigModeEnum, so the enum members must use
					// those same numbers.
					presenter.ConfigMode = (BaseSheetPresenter.ConfigModeEnum) Convert.ToInt32(radioGroup_ConfigDatabase.EditValue); 	
				}								
				else if (pageConfigFile == activePages[page])
				{					
					presenter.ConfigFileName = filePicker_configFile.SelectedPath;
				}								
				else if (pageConfigRestoreName == activePages[page])   // wybrano / wpisano nazwe bazy do odtworzenia
				{
					((BaseSheetPresenter)Presenter).ConfigBaseName = (text_configRestoreName_databaseName).Text;
				}				
				else if (pageConfigAdmin == activePages[page])
				{
					// Stored untrimmed; AllowNext only requires both fields to be non-empty.
					presenter.OperatorName = (text_configAdmin_operatorFullName).Text;
					presenter.OperatorCode = (text_configAdmin_operatorCode).Text;					
				}
				else if (pageConfigDemo == activePages[page])
				{
					presenter.FirmBaseName = (text_configDemo_DatabaseName).Text;
				}
				else if (pageConfigReplace == activePages[page])
				{
					presenter.ReplaceDatabase = (check_configReplaceOverwriteDatabase).Checked;
				}
			}
			

		}

		#region SetControlData

		/// <summary>
		/// Picks the procedure text shown on the summary page: Base mode gives NEW_CONFIG when
		/// CreateBase is set and EXISTS_CONFIG when not, and every other mode gives RESTORE_CONFIG.
		/// </summary>
		String GetProcedure()
		{
			String result = "";
			if (Presenter.ConfigMode == BaseSheetPresenter.ConfigModeEnum.Base)
			{
				if (Presenter.CreateBase) result = OptimaWizards.NEW_CONFIG; else result = OptimaWizards.EXISTS_CONFIG;
			}
			else
			{
				result = OptimaWizards.RESTORE_CONFIG;
			}
			return result;
		}

		protected override void SetPageData(int page)
		{
			base.SetPageData(page);
			if (pageConfigBase == activePages[page])
			{
				label_configBase_ErpName.Text = string.Format(Wizardy.EnterDatabaseNameToConnect, presenter.ErpName);				
				drop_ConfigDataBaseName.EditValue = presenter.ConfigBaseName;
			}
			else if (pageConfigTest == activePages[page])
			{
				label_configInfo_Value.Text = GetProcedure();
				label_configServerSql_value.Text = Presenter.ConfigBaseServer;
				label_configDatabaseName_Value.Text = Presenter.ConfigBaseName;

				// The backup file row is shown only in File mode, since a Base configuration has
				// no file.
				label_configBackapFileName.Visible = label_configBackapFileName_Value.Visible = Presenter.ConfigMode == BaseSheetPresenter.ConfigModeEnum.File;
				label_configBackapFileName_Value.Text = Presenter.ConfigFileName;
					
				label_testInfo2.Text = string.Format(Wizardy.DatabaseExistsInfo2, presenter.ConfigBaseName);
				// The existing-database warning depends on ConfigDatabaseExists, which
				// CheckDatabase in OnNextPage updates.
				label_testInfo2.Visible = presenter.ConfigDatabaseExists;				
			}
			else if (pageConfigChoice == activePages[page])
			{
				label_configDatabaseConnectionInfo1.Text = string.Format(Wizardy.ConfigDatabaseConnectionInfo1, presenter.ErpName);
				label_configDatabaseConnectionInfo2.Text = string.Format(Wizardy.ConfigDatabaseConnectionInfo2, presenter.ErpName);

				radioGroup_ConfigDatabase.EditValue = (int)presenter.ConfigMode;
			} else if (pageConfigFile == activePages[page])
			{
				// Path validation stays on only for a local server; a remote path is checked
				// through FileOnServerExists in FileExists instead.
				filePicker_configFile.ValidateSelectedPath = Presenter.GetServerIsLocal(Presenter.ConfigBaseServer);
				filePicker_configFile.SelectedPath = presenter.ConfigFileName;
				
			}
			else if (pageConfigRestoreName == activePages[page])
			{
				text_configRestoreName_databaseName.Text = ((BaseSheetPresenter)Presenter).ConfigBaseName;
			}				
			else if (pageConfigAdmin == activePages[page])
			{
				text_configAdmin_operatorFullName.EditValue = presenter.OperatorName;
				text_configAdmin_operatorCode.EditValue = presenter.OperatorCode;
			}
			else if (pageConfigDemo == activePages[page])
			{
				text_configDemo_DatabaseName.Text = presenter.FirmBaseName;
			}
			else if (pageConfigReplace == activePages[page])
			{
				check_configReplaceOverwriteDatabase.Checked = presenter.ReplaceDatabase;				
			}			
		}

		#endregion

		protected override bool ValidatePage(int page)
		{
			// The base checks run first, and a failure there is returned without the page-specific
			// checks.
			bool result = base.ValidatePage(page);
			if (!result) return result;
			{
				if (pageConfigBase == activePages[page])
				{
					result = (drop_ConfigDataBaseName.Text.Trim() != String.Empty);
				}
				else
				{					
					if (pageConfigChoice == activePages[page])
					{
					}
					else if (pageConfigFile == activePages[page])
					{						
						// The backup file check is delegated to the presenter, which reads the
						// path UpdatePageData stored as ConfigFileName.
						result = Presenter.CheckBackUpFile();
					}
					else if (pageConfigRestoreName == activePages[page])
					{
						result = (text_configRestoreName_databaseName.Text.Trim() != String.Empty);
					}
					else if (pageConfigAdmin == activePages[page])
					{
					}
					else if (pageConfigDemo == activePages[page])
					{
					}
					else if (pageConfigReplace == activePages[page])
					{
					}
				}
			}
			return result;
		}

		protected override void OnNextPage(int page)
		{
			base.OnNextPage(page);
			// The name is passed through NormalizeDatabaseName and then
			// NormalizeConfigDatabaseName before CheckDatabase, so the check uses the normalized
			// name, not the typed one.
			if (pageConfigBase == activePages[page])
			{
				((BaseSheetPresenter)Presenter).ConfigBaseName = presenter.NormalizeConfigDatabaseName(presenter.NormalizeDatabaseName(((BaseSheetPresenter)Presenter).ConfigBaseName));
				Presenter.CheckDatabase();

			}
			else
			{				
				if (pageConfigTest == activePages[page])
				{
				}
				else if (pageConfigInfo == activePages[page])
				{
				}
				else if (pageConfigChoice == activePages[page])
				{					
				}
				else if (pageConfigFile == activePages[page])
				{
				}
				else if (pageConfigRestoreName == activePages[page])
				{
					((BaseSheetPresenter)Presenter).ConfigBaseName = presenter.NormalizeConfigDatabaseName(presenter.NormalizeDatabaseName(((BaseSheetPresenter)Presenter).ConfigBaseName));
					// The restore-name page repeats the base page's normalization and check,
					// because both pages write the same ConfigBaseName.
					Presenter.CheckDatabase();
				}
				else if (pageConfigAdmin == activePages[page])
				{
				}
				else if (pageConfigDemo == activePages[page])
				{
				}
				else if (pageConfigReplace == activePages[page])
				{
				}
				
			}

		}
		public override void OnBeforeShowPage()
		{
			base.OnBeforeShowPage();
			if (pageConfigBase == activePages[PageIndex])
			{
				// With an empty Bases list the dropdown is not rebound, so the user must type a
				// name; the DataSource is set before EditValue so the stored name can match a list
				// item.
				if (presenter.Bases.Count != 0)
				{
					drop_ConfigDataBaseName.DataSource = presenter.Bases;
					drop_ConfigDataBaseName.EditValue = presenter.ConfigBaseName;
				}

			}
			else
			{				
				if (pageConfigTest == activePages[PageIndex])
				{
				}
				else if (pageConfigChoice == activePages[PageIndex])
				{
				}
				else if (pageConfigFile == activePages[PageIndex])
				{
				}

				else if (pageConfigRestoreName == activePages[PageIndex])
				{
				}
				else if (pageConfigAdmin == activePages[PageIndex])
				{
				}
				else if (pageConfigDemo == activePages[PageIndex])
				{
				}
				else if (pageConfigReplace == activePages[PageIndex])
				{
				}
			}

		}
		#endregion	
		
		protected async override Task<bool> AllowNext()
		{
			var result = await base.AllowNext();
			if (!result) return false;
			if (pageConfigAdmin == activePages[this.PageIndex]) 
			{
				// Unlike the other pages these fields are not trimmed, so a name of spaces passes
				// here.
				if (String.IsNullOrEmpty(text_configAdmin_operatorFullName.Text) ||
					String.IsNullOrEmpty(text_configAdmin_operatorCode.Text)) return false;
			}			
			else if (pageConfigDemo == activePages[this.PageIndex])
			{
				if (String.IsNullOrEmpty(text_configDemo_DatabaseName.Text.Trim())) return false;
			}
				
			else if (pageConfigFile == activePages[this.PageIndex])
			{
				// The existence check runs before the empty-path check, so FileExists also sees an
				// empty SelectedPath.
				if (!FileExists()) return false;
				if (string.IsNullOrEmpty(filePicker_configFile.SelectedPath)) return false;
			}
			else if (pageConfigRestoreName == activePages[this.PageIndex])
			{
				if (String.IsNullOrEmpty(text_configRestoreName_databaseName.Text.Trim())) return false;
			}
			else if (pageConfigBase == activePages[this.PageIndex])
			{
				if (drop_ConfigDataBaseName.Text.Trim() == string.Empty) return false;
			}
			else if (pageConfigReplace == activePages[this.PageIndex])
			{
				// Moving on from the replace page needs the overwrite box ticked; unticked, the
				// user cannot go forward.
				result = check_configReplaceOverwriteDatabase.Checked;
			}
			return result;
		}
		
		private bool FileExists()
		{
			bool result = false;
			// A local server checks the file through the picker; a remote one asks the presenter
			// to look on the server, passing the selected path.
			if (Presenter.GetServerIsLocal(Presenter.ConfigBaseServer))
				result = filePicker_configFile.FileExists();
			else
				result = Presenter.FileOnServerExists(filePicker_configFile.SelectedPath, true);
			return result;
		}

		protected override bool AllowFinish()
		{
			var result = base.AllowFinish();
			if (!result) return false;

			// Finish is blocked on the restore-name and firm pages while their name is blank after
			// trimming; other pages rely only on the base check.
			if (pageConfigRestoreName == activePages[PageIndex])
			{
				if (text_configRestoreName_databaseName.Text.Trim() == String.Empty) return false;
			}
			else if (pageConfigDemo == activePages[PageIndex])
			{
				if (text_configDemo_DatabaseName.Text.Trim() == String.Empty) return false;
			}

			return true;
		}

		public override void DoAction()
		{
			// Create runs only after Finish has set Finished; closing the wizard any other way
			// skips it.
			if (Finished)
				Presenter.Create();
		}

		#region Obsluga przycisków next i back
		/// <summary>
		/// Takes the index the wizard would otherwise go to and may replace it by looking up a
		/// named page in activePages; each target page must be in activePages, since First throws
		/// when no page has that name.
		/// </summary>
		private int ForwardMove(int a)
		{
			int result = this.pageIndex;
			// Pages are matched by Name rather than by reference, which also lets the confirmation
			// page be reached by its string name.
			if (activePages[result].Name == pageConfigChoice.Name)   // z pageConfigChoice
			{
				String nextPageName = "";
				// decyzja czy przechodzimy do pageConfigBase czy pageConfigFile
				switch (presenter.ConfigMode) 
				{
					
					case BaseSheetPresenter.ConfigModeEnum.Base: 
						nextPageName = pageConfigBase.Name;
						break;
					case BaseSheetPresenter.ConfigModeEnum.File: 
						nextPageName = pageConfigFile.Name;
						break;
				}
				// From the restore-name page, an existing target database sends the user to the
				// overwrite confirmation, otherwise straight to the summary; ConfigDatabaseExists
				// must already be set, since CheckDatabase runs when leaving the base or restore-name page.
				result = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == nextPageName).Index;
			}
			else if (activePages[result].Name == pageConfigRestoreName.Name)   // z pageConfigRestoreName
			{
				string nextPage = presenter.ConfigDatabaseExists ? pageConfigReplace.Name : pageConfigTest.Name;
				result = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == nextPage).Index;
			}
			else if (activePages[result].Name == pageConfigFile.Name)    // z pageConfigFile
			{
				// When NoErpDatabase is true and FirstRun is not 2, the user passes a confirmation
				// page before naming the restored database.
				var nextPage = ((presenter.NoErpDatabase() && presenter.FirstRun != 2) ? "page_NoErpBaseRestoreConfirmation" : pageConfigRestoreName.Name);
				result = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == nextPage).Index;
			}
			else if (activePages[result].Name == "page_NoErpBaseRestoreConfirmation")
			{
				var nextPage = pageConfigRestoreName.Name;
				result = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == nextPage).Index;
			}			
			else if ((activePages[result].Name == pageConfigBase.Name) && !(presenter.FirstRun == 2))  // z pageConfigBase
			{
				var nextPage = pageConfigTest.Name;
				result = activePages.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.Name == nextPage).Index;
			}
			else
			{
				// Every other page uses the proposed index, clamped to the list: with 9 active
				// pages, 9 becomes 8 and -1 becomes 0.
				result = a;
				if (result < 0) result = 0;
				else
					if (result >= this.activePages.Count) result = this.activePages.Count - 1;
			}
			return result;
		}

		protected override int GetPageIndex(int value)
		{
			int result = this.pageIndex;
			// Only forward moves take the branching route; backward moves go through
			// GetPageIndex_Backward.
			if (IsForwardMove(this.pageIndex, value)) result = ForwardMove(value);
			else
				result = GetPageIndex_Backward(value);

			return result;
		}
		#endregion
	
	}
}
