/*
 * Drives the wizard that restores a firm from a backup. On initialisation it creates the
 * application and configuration objects, derives defaults from the application's first-run value
 * and registers the wizard pages. Create hands this presenter to a new DatabaseRestore, which
 * performs the restore.
 */
using Optima.Common.Logic;
using Optima.Common.Logic.Services;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Prezenter kreatora przywracania firmy z archiwum
	/// </summary>
	public class RestoreFirmSheetPresenter : BaseSheetPresenter
	{
		public RestoreFirmSheetPresenter(IRestoreFirmSheet view) : base(view)
		{
			WizzardMode = BaseSheetPresenter.WizzardModeEnum.RestoreFirm;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			CreateApplication(Context.OptimaAccess.Application);
			CreateConfiguration();

			FirstRun = Application.FirstRun;

			// domyślna nazwa bazy konfiguracji
			if (ConfigBaseName == string.Empty)
			{
				// An empty name gets this default; a name already set is kept.
				ConfigBaseName = "CDN_KNF_Konfiguracja";
			}

			if (!NoTrustedConnection)
			{
				this.SAOperator = false;
			}

			// FirstRun 1 makes the server remote and 2 makes it local; any other value keeps
			// ServerIsLocal as it was.
			if (FirstRun == 1)
			{
				ServerIsLocal = false;
			}
			else if (FirstRun == 2)
			{
				ServerIsLocal = true;
			}

			AddWizardPages();
		}

		/// <summary>
		/// Dodaje strony kreatora
		/// </summary>
		private void AddWizardPages()
		{
			// Pages are added in display order, and EndAddPage closes the list.
			this.View.AddPage(WizardPagesEnum.pageRestoreFirmStartPage);
			this.View.AddPage(WizardPagesEnum.pageConfigServer);
			this.View.AddPage(WizardPagesEnum.pageSourceFileName);
			this.View.AddPage(WizardPagesEnum.pageNoErpBaseRestoreConfirmation);
			this.View.AddPage(WizardPagesEnum.pageDatabaseName);
			this.View.AddPage(WizardPagesEnum.pageRestoreConfirmation);
			this.View.AddPage(WizardPagesEnum.pageSummary);
			this.View.EndAddPage();
		}

		/// <summary>
		/// Przygotowuje kontekst danych
		/// </summary>
		public void SetupDataContext(bool needReload)
		{
			if (Context.Data != null)
				return;

			// The login data is rebuilt when none exists or the caller asks for it. Default login
			// properties are then read only in that case, after the data context exists.
			bool reload = Context.LoginData == null | needReload;
			if (reload)
			{
				Context.LoginData = new LoginData(Context);
			}

			LoginService loginService = new LoginService(Context.OptimaAccess, Context.LoginData);
			Context.Data = loginService.CreateDataContext((string)null);

			if (reload)
			{
				loginService.GetDefaultLoginProperties();
			}
		}

		public void CheckDatabase()
		{
		}

		/// <summary>
		/// Przywraca firmę z archiwum
		/// </summary>
		public void Create()
		{
			try
			{
				// Any restore exception is passed on, so the wizard gets the error from this
				// call.
				new DatabaseRestore() { Presenter = this }.Create();
			}
			catch
			{
				throw;
			}
		}

		public bool CheckBackUpFile()
		{
			return false;
		}
	}
}
