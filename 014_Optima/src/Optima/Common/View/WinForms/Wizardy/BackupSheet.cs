/*
 * Runs a wizard that backs up a firm database, the configuration database or both, and converts a
 * firm database to the current version. The public entry points set the window title and load the
 * presenter with the name, tax number, key number and firm. They then call Open(MainView) and
 * DoAction. DoAction asks the presenter to create the backup only when the FinishClick handler has
 * set Finished. Forward page moves either clamp the requested index or, depending on the
 * presenter's BackupMode, jump along fixed chains of named pages. The mail sender/receiver thread
 * is stopped before each backup started from ConvertDatabase or BackupConfig(object), and
 * restarted after it.
 */
using DevExpress.XtraWizard;
using Optima.Common;
using Optima.Common.Logic;
using Optima.Common.Logic.ExceptionSupport;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.View.Elements;
using Optima.Common.View.Presenters;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Wizardy
{
	[Procedure(ProcedureId.Backup)]
	[View(ViewId.BackupSheet)]
	public class BackupSheet : AllBaseSheet, IBackupSheet
	{
		#region Ctor

		public BackupSheet()
		{
			InitializeComponent();
			#region Custom init

			// False sends forward navigation through the BackupMode-based chains instead of plain
			// clamping.
			WizardBackupConfig = false;

			#endregion
		}

		public BackupSheet(ViewContext context)
			: base(context)
		{
			InitializeComponent();
			#region Custom init

			WizardBackupConfig = false;
			// Only this constructor assigns a BackupSheetPresenter here, and every public method
			// reads Presenter.
			Presenter = new BackupSheetPresenter(this);

			#endregion
		}

		#endregion

		#region public

		/// <summary>
		/// The two title arguments are replaced by resource strings before use, so the values
		/// passed in have no effect.
		/// </summary>
		public void ConvertDatabase(object _mainView, CDNBase.IFirm firm, string _title, string _mailReceivingCloseTitle)
		{
			Text = String.Format(Properties.Wizardy.Tworzenie_kopii_bezpieczenstwa, firm.Name);
			_title = Properties.Wizardy.Aktualizowanie_bazy_danych_do_najnowszej_wersji;
			_mailReceivingCloseTitle = Properties.Wizardy.Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail;
			this.MainView = _mainView;

			// In CIV mode the database is converted directly under a wait window, with no
			// confirmation or backup.
			if (Presenter.Context.OptimaAccess.CIV)
			{
				Presenter.Context.LogManager.StartOpenWait(_title, () =>
				{
					Presenter.Context.OptimaAccess.DoConvertCiv((CDNBase.IDatabase)firm);
				}, LogAdviseThreading.Short);
			}
			else
			{
				AuthorizationManager.CheckPermission(ProcedureId.ShowSupport, true);
				ViewResult vr = Presenter.Context.MessageShower.ShowMessage(OptimaMessageId.ConvertFirmDialogQuestion, firm.Name);
				if (vr == ViewResult.OK)
				{
					// The firm's connection is dropped and mail traffic paused before the backup
					// wizard opens. Mail restarts after BackupFirm returns, whether or not the
					// wizard finished.
					firm.DestroyConnection();
					StartStopMailThread?.Stop_MailSenderReciverThread(_mailReceivingCloseTitle);
					string nip = "";
					string HASPKeyNumberEx = "";
					// Tax number and key number stay empty strings unless a logged-in firm is
					// present.
					if (Presenter.Context.LoginData != null && Presenter.Context.LoginData.Login != null
						&& Presenter.Context.LoginData.Login.Firm != null)
					{
						if (Presenter.Context.OptimaAccess != null && Presenter.Context.OptimaAccess.Application != null)
						{
							HASPKeyNumberEx = Presenter.Context.OptimaAccess.Application.HASPKeyNumberEx;
						}
						if (Presenter.Context.ConfigAccess != null)
						{
							nip = Presenter.Context.ConfigAccess.GetValue("NIP");
						}
					}
					// The name passed on is a WHERE fragment filtering on Baz_Nazwa, with the firm
					// name run through FieldValueConverter. BackupFirm uses that same string as
					// the key into Presenter.Application.
					this.BackupFirm(String.Format("WHERE Baz_Nazwa = {0}", Presenter.Context.Data.FieldValueConverter.ConvertValue(firm.Name, false)), nip, HASPKeyNumberEx, 1);
					StartStopMailThread?.Start_MailSenderReciverThread();
				}
			}
		}

		public void BackupFirm(string _name, string _nip, string _HASPKeyNumberEx, int _convertFirm)
		{
			// The config-only backup option is hidden here, unlike in the BackupFirm(object,
			// string) overload.
			BackupModeOnlyConfig.Visible = false;
			Presenter.Name = _name;
			Presenter.Nip = _nip;
			Presenter.HaspKeyNumber = _HASPKeyNumberEx;
			// The title uses the looked-up firm's Name, not the string passed in.
			Presenter.Firma = Presenter.Application[_name];
			Text = String.Format(Properties.Wizardy.Tworzenie_kopii_bezpieczenstwa, Presenter.Firma.Name);
			this.Open(MainView);
			if (Finished)
				DoAction();
		}

		public void BackupConfig(string _nip, string _HASPKeyNumberEx, int _convertFirm)
		{
			// An empty Name marks a configuration-only backup. Firma is not assigned on this path.
			Presenter.Name = "";
			Presenter.Nip = _nip;
			Presenter.HaspKeyNumber = _HASPKeyNumberEx;
			Text = Properties.Wizardy.Tworzenie_kopii_bezpieczenstwa_config;
			this.Open(MainView);
			if (Finished)
				DoAction();
		}
		
		public void BackupConfig(object _mainView)
		{
				// True makes every forward move use simple clamping instead of the firm/config
				// page chains.
				WizardBackupConfig = true;
				this.MainView = _mainView;
				StartStopMailThread?.Stop_MailSenderReciverThread(Properties.Wizardy.Zamykanie_procesu_wysylania_odbierania_wiadomosci_e_mail);
				string nip = "";
				string HASPKeyNumberEx = "";
				if (Presenter.Context.OptimaAccess != null && Presenter.Context.OptimaAccess.Application != null)
				{
					HASPKeyNumberEx = Presenter.Context.OptimaAccess.Application.HASPKeyNumberEx;
				}
				if (Presenter.Context.ConfigAccess != null)
				{
					nip = Presenter.Context.ConfigAccess.GetValue("NIP");
				}
				this.BackupConfig(nip, HASPKeyNumberEx, 1);
				StartStopMailThread?.Start_MailSenderReciverThread();
		}

		/// <summary>
		/// Nip and HaspKeyNumber are not set here, so the presenter keeps whatever values it
		/// already holds.
		/// </summary>
		public void BackupFirm(object _mainView, string _name)
		{
			Text = String.Format(Properties.Wizardy.Tworzenie_kopii_bezpieczenstwa, _name);
			this.MainView = _mainView;
			Presenter.Name = _name;
			BackupModeOnlyConfig.Visible = true;
			Presenter.Firma = Presenter.Application[_name];			
			this.Open(MainView);
			if (Finished)
				DoAction();
		}
		
		#endregion
		
		#region Protected Members
		
		protected BackupSheetPresenter Presenter
		{
			// The base presenter field is cast on each access. A presenter of another type would
			// throw InvalidCastException here.
			get { return (BackupSheetPresenter)presenter; }
			set { presenter = value; }
		}
		
		#endregion
		
		#region IBaseSheet
		
		public override void Initialize()
		{
			base.Initialize();
			// OnFinished is the only place in this class that sets Finished, so DoAction depends
			// on this subscription.
			this.mainWizard.FinishClick +=  new System.ComponentModel.CancelEventHandler(this.OnFinished);
		}
		
		/// <summary>
		/// Server names chosen before loading are saved and written back after base.OnLoad, so
		/// anything the base load does to them is undone.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
				string firmBaseServer = Presenter.FirmBaseServer;
				string configBaseServer = Presenter.ConfigBaseServer;

				base.OnLoad(e);

				Presenter.FirmBaseServer = firmBaseServer;
				Presenter.ConfigBaseServer = configBaseServer;
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(BackupSheet));
		}
		
		#endregion
		
		#region Public Properties
		
		public CDNBase.IApplication Application
		{
			get { return Presenter.Application; }
			set { Presenter.Application = value; }
		}
		
		#endregion
		
		#region Protected Methods
		public override void AddPage(WizardPagesEnum page)
		{
			base.AddPage(page);
		}
		
		public override void OnBeforeShowPage()
		{
			base.OnBeforeShowPage();
		}
		
		protected override void OnNextPage(int page)
		{
			base.OnNextPage(page);
		}
		
		protected override async Task<bool> AllowNext()
		{
			if (!await base.AllowNext())
				return false;
			return true;
		}
		
		protected override bool AllowFinish()
		{
			bool IsFinishClick = base.AllowFinish();
			if (!IsFinishClick)
			{
				return false;
			}
			return true;
		}
		
		#endregion
		
		#region Private Members
		
		private void OnFinished(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Current page input is stored before closing, so Presenter.Create sees the last
			// page's values.
			UpdatePageData(PageIndex);
			Finished = true;		
			this.Close();
		}

		/// <summary>
		/// Backward moves go to GetPageIndex_Backward, and forward moves pick a route based on
		/// WizardBackupConfig.
		/// </summary>
		protected override int GetPageIndex(int value)
		{
			int newPageIndex = pageIndex;
			if (IsForwardMove(pageIndex, value))
			{
				newPageIndex = GetPageIndex_Forward(value);
			}
			else 
			{
				newPageIndex = GetPageIndex_Backward(value);
			}
			
			return newPageIndex;
		}

		private int GetPageIndex_Forward(int value) //nastepny krok przekazany jest w (value)
		{
			int newPageIndex = WizardBackupConfig ? GetPageIndex_Forward_Config(value) : GetPageIndex_Forward_Part(value);
			return newPageIndex;
		}
		
		/// <summary>
		/// The requested index is clamped into range. With 5 active pages, 7 becomes 4 and -1
		/// becomes 0.
		/// </summary>
		private int GetPageIndex_Forward_Config(int value)
		{
			int newPageIndex = pageIndex;
			newPageIndex = value;
			if (newPageIndex < 0)
				newPageIndex = 0;
			else if (newPageIndex >= activePages.Count)
				newPageIndex = activePages.Count - 1;
			return newPageIndex;
		}
		
		
		private int GetPageIndex_Forward_Part(int value)
		{
			int newPageIndex = pageIndex;
			BaseSheetPresenter.BackupModeEnum backupMode = Presenter.BackupMode;
			
			// Firm and FirmAndConfig follow fixed page chains. Any other mode clamps the requested
			// index.
			switch (backupMode)
			{
				case BackupSheetPresenter.BackupModeEnum.Firm:
					newPageIndex = GetPageIndex_Forward_FirmMode(value);
					break;
				case BackupSheetPresenter.BackupModeEnum.FirmAndConfig:
					newPageIndex = GetPageIndex_Forward_ConfigMode(value);
					break;
					
				default:
					newPageIndex = value;
					if (newPageIndex < 0)
						newPageIndex = 0;
					else if (newPageIndex >= activePages.Count)
						newPageIndex = activePages.Count - 1;
					break;
			}
			
			return newPageIndex;
		}
		
		/// <summary>
		/// Chain: page_backupContent, then page_ServerAutenticationMethod, then
		/// page_FirmDestinationFileName, then page_backupVerify. Each target must be in
		/// activePages, or First throws InvalidOperationException. Other pages fall back to
		/// clamping.
		/// </summary>
		private int GetPageIndex_Forward_FirmMode(int value)
		{
			int newPageIndex = pageIndex;
			if (activePages[newPageIndex].Name == "page_backupContent")
			{
				newPageIndex = activePages.Select((item, i) => new { item, i }).First(x => x.item.Name == "page_ServerAutenticationMethod").i;
			}
			else if (activePages[newPageIndex].Name == "page_ServerAutenticationMethod")
			{
				newPageIndex = activePages.Select((item, i) => new { item, i }).First(x => x.item.Name == "page_FirmDestinationFileName").i;
			}
			else if (activePages[newPageIndex].Name == "page_FirmDestinationFileName")
			{
				newPageIndex = activePages.Select((item, i) => new { item, i }).First(x => x.item.Name == "page_backupVerify").i;
			}
			else
			{
				newPageIndex = value;
				if (newPageIndex < 0)
					newPageIndex = 0;
				else if (newPageIndex >= activePages.Count)
					newPageIndex = activePages.Count - 1;
			}
			
			return newPageIndex;
		}
		
		
		/// <summary>
		/// Chain for firm plus configuration. From page_backupContent the next page comes from
		/// GetPageIndexFromName with three candidate names. Both authentication pages lead to
		/// page_ConfigDestinationFileName, then to page_backupVerify. page_FirmDestinationFileName
		/// is not on this chain.
		/// </summary>
		private int GetPageIndex_Forward_ConfigMode(int value)
		{
			int newPageIndex = pageIndex;
			
			if ((Presenter.BackupMode == BackupSheetPresenter.BackupModeEnum.FirmAndConfig) 
				&& (activePages[newPageIndex].Name == "page_backupContent"))
			{
				string[] WizardPages =
				{
					"page_ServerConfigAutenticationMethod",
					"page_ServerAutenticationMethod",
					"page_ConfigDestinationFileName"
				};
				// The candidate names are passed in order together with the current index.
				newPageIndex = GetPageIndexFromName(WizardPages, newPageIndex);
			}
			else if ((Presenter.BackupMode == BackupSheetPresenter.BackupModeEnum.FirmAndConfig) 
					 && (activePages[newPageIndex].Name == "page_ServerAutenticationMethod"))
			{
				// Jumps over any pages between the authentication page and the configuration file
				// name page.
				newPageIndex = activePages.Select((item, i) => new { item, i }).First(x => x.item.Name == "page_ConfigDestinationFileName").i;
			}
			else if ((Presenter.BackupMode == BackupSheetPresenter.BackupModeEnum.FirmAndConfig) 
					 && (activePages[newPageIndex].Name == "page_ServerConfigAutenticationMethod"))
			{
				newPageIndex = activePages.Select((item, i) => new { item, i }).First(x => x.item.Name == "page_ConfigDestinationFileName").i;
			}
			else if ((Presenter.BackupMode == BackupSheetPresenter.BackupModeEnum.FirmAndConfig) 
					 && (activePages[newPageIndex].Name == "page_ConfigDestinationFileName"))
			{
				newPageIndex = activePages.Select((item, i) => new { item, i }).First(x => x.item.Name == "page_backupVerify").i;
			}
			else
			{
				newPageIndex = value;
				if (newPageIndex < 0)
					newPageIndex = 0;
				else if (newPageIndex >= activePages.Count)
					newPageIndex = activePages.Count - 1;
			}
			return newPageIndex;
		}
		
		#endregion
		
		/// <summary>
		/// Set only by BackupConfig(object). It stays true for later navigation on the same
		/// instance.
		/// </summary>
		public bool WizardBackupConfig { get; set; }
		
		/// <summary>
		/// Calls Presenter.Create only after a Finish click, so a cancelled wizard creates nothing.
		/// </summary>
		public override void DoAction()
		{
			if (Finished)
			{
				Presenter.Create();
			}
		}

		/// <summary>
		/// The explicit IView members forward to the form's own Load event, Visible and Close.
		/// </summary>
		event EventHandler IView.Load
		{
			add
			{
				this.Load += value;
			}
			remove
			{
				this.Load -= value;
			}
		}

		bool IView.Visible
		{
			get
			{
				return this.Visible;
			}
		}

		void IView.Close()
		{
			this.Close();
		}
	}
}
