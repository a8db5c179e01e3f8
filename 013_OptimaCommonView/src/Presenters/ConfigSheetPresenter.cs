namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Prezenter kreatora bazy konfiguracyjnej: nowa lub istniejąca baza (ConfigModeEnum.Base) albo
	/// odtworzenie z kopii zapasowej (ConfigModeEnum.File).
	/// </summary>
	public class ConfigSheetPresenter : BaseSheetPresenter
	{
		public ConfigSheetPresenter(IConfigSheet view) : base(view)
		{
			WizzardMode = BaseSheetPresenter.WizzardModeEnum.Config;
			ConfigMode = ConfigModeEnum.Base;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			CreateApplication(Application ?? Context.OptimaAccess?.Application);
			ReadConfigConnection();

			FirstRun = Application.FirstRun;

			if (ConfigBaseName == string.Empty)
				ConfigBaseName = CDN_KNF_Konfiguracja;

			// FirstRun 1 oznacza serwer zdalny, 2 lokalny (szybki start).
			if (FirstRun == 1)
				ServerIsLocal = false;
			else if (FirstRun == 2)
				ServerIsLocal = true;

			AddWizardPages();
		}

		/// <summary>
		/// Dodaje strony kreatora. Przy szybkim starcie (FirstRun 2) po wyborze bazy są strony
		/// administratora i danych demo; inaczej wybór trybu prowadzi do bazy albo do pliku kopii.
		/// </summary>
		private void AddWizardPages()
		{
			this.View.AddPage(WizardPagesEnum.pageConfigInfo);
			if (FirstRun == 2)
			{
				this.View.AddPage(WizardPagesEnum.pageConfigBase);
				this.View.AddPage(WizardPagesEnum.pageConfigAdmin);
				this.View.AddPage(WizardPagesEnum.pageConfigDemo);
			}
			else
			{
				this.View.AddPage(WizardPagesEnum.pageConfigChoice);
				this.View.AddPage(WizardPagesEnum.pageConfigBase);
				this.View.AddPage(WizardPagesEnum.pageConfigFile);
				this.View.AddPage(WizardPagesEnum.pageConfigRestoreName);
				this.View.AddPage(WizardPagesEnum.pageConfigReplace);
			}
			this.View.AddPage(WizardPagesEnum.pageConfigTest);
			this.View.EndAddPage();
		}

		/// <summary>
		/// Odczytuje listę baz serwera: istniejąca baza o podanej nazwie jest podłączana, inna tworzona.
		/// </summary>
		public void CheckDatabase()
		{
			LoadFirmDatatabaseList();
			CreateBase = !ConfigDatabaseExists;
		}

		/// <summary>
		/// Sprawdza, czy wskazany plik jest kopią bazy konfiguracyjnej.
		/// </summary>
		public bool CheckBackUpFile()
		{
			return new DatabaseBackupper() { Presenter = this }.CheckBackUpFile(ConfigFileName, true);
		}

		/// <summary>
		/// Ustawia połączenie konfiguracji i tworzy bazę, podłącza istniejącą albo odtwarza ją z pliku.
		/// </summary>
		public void Create()
		{
			Configuration = Application.Configuration;
			Configuration.Server = ConfigBaseServer;
			Configuration.Database = ConfigBaseName;
			Configuration.Trusted_Connection = NoTrustedConnectionConfig ? 0 : 1;
			Configuration.User = GetUserNameConfig();
			Configuration.Password = GetPasswordConfig();

			if (ConfigMode == ConfigModeEnum.File)
				Configuration.Restore(ConfigFileName, ReplaceDatabase ? 1 : 0);
			else if (CreateBase)
				Configuration.Create();
		}
	}
}
