using Optima.Common.Licensing;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Prezenter kreatora dodawania firmy: tworzy nową bazę firmy (CreateBase) albo podłącza istniejącą.
	/// </summary>
	public class ConnectSheetPresenter : BaseSheetPresenter
	{
		public ConnectSheetPresenter(IConnectSheet view) : base(view)
		{
			WizzardMode = BaseSheetPresenter.WizzardModeEnum.Connect;
		}

		/// <summary>
		/// Uproszczony kreator (z listy firm): pokazuje blokadę dostępu innym operatorom na stronie nazwy.
		/// </summary>
		public bool Simple { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();

			if (OptimaAccess == null)
				OptimaAccess = Context.OptimaAccess;
			CreateApplication(OptimaAccess.Application);
			CreateConfiguration();

			FirstRun = Application.FirstRun;

			AddWizardPages();
		}

		/// <summary>
		/// Dodaje strony kreatora: nowa baza pyta tylko o nazwę firmy, podłączenie najpierw o bazę,
		/// z której nazwa firmy jest odczytywana.
		/// </summary>
		private void AddWizardPages()
		{
			if (CreateBase)
			{
				this.View.AddPage(WizardPagesEnum.pageCreateInfo);
			}
			else
			{
				this.View.AddPage(WizardPagesEnum.pageConnectInfo);
				this.View.AddPage(WizardPagesEnum.pageConnectBase);
			}
			this.View.AddPage(WizardPagesEnum.pageConnectName);
			this.View.AddPage(WizardPagesEnum.pageConnectTest);
			this.View.EndAddPage();
		}

		/// <summary>
		/// Sprawdza prawo operatora do procedury kreatora; brak prawa obsługuje wskazana akcja.
		/// </summary>
		public bool HasParmission(NoPermissionAction noPermissionAction)
		{
			return Context.LoginData.HasPermission(ProcedureId, ActionMode.ChangeRecord, noPermissionAction);
		}

		/// <summary>
		/// Rejestruje firmę i tworzy lub podłącza jej bazę.
		/// </summary>
		public void CreateDatatabase()
		{
			new DatabaseCreator() { Presenter = this }.Create();
		}
	}
}
