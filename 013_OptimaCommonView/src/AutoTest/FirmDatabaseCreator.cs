using CDNBase;

namespace Optima.Common.View.AutoTest
{
	/// <summary>
	/// Creates or attaches a company database without any UI. It mirrors DatabaseCreator but does
	/// not report errors to a log.
	/// </summary>
	internal class FirmDatabaseCreator
	{
		#region Presenter

		private Optima.Common.View.Presenters.ConnectSheetPresenter presenter;

		public Optima.Common.View.Presenters.ConnectSheetPresenter Presenter { get { return presenter; } set { presenter = value; } }

		#endregion

		public void Create()
		{
			Optima.Common.Logic.Log.IProgressEvents progressLog = presenter.Context.LogManager.StartProgressEvents();

			// jeśli trzeba stworzyć, asynchronicznie
			if(progressLog != null)
			{
				presenter.Firma = presenter.Application.RegisterFirm(presenter.FirmName, 0);
				
				// The work runs inside the progress callback once the progress window opens.
				progressLog.Advise((o) => { presenter.Firma.AdviseProgress(o); CreateBase(); });

				presenter.Context.LogManager.OpenProgress(progressLog);
			}
			// jeśli to jest autotest, synchronicznie
			else
			{
				presenter.Firma = presenter.Application.RegisterFirm(presenter.FirmName, 0);

				CreateBase();
			}
		}

		/// <summary>
		/// Tworzy bazę lub uaktualnia ją
		/// </summary>
		private void CreateBase()
		{
			try
			{
				// określa parametry połączenia
				FirmaSetupConnectionProperties();

				// jeżeli zaznaczono stworzenie bazy
				if(presenter.CreateBase)
				{
					// tworzy bazę
					presenter.Firma.Create();
				}
				// nie tworzy
				else
				{
					// jeśli zaznaczono odłączanie bazy od serwera i bazę podłączono
					if( presenter.Disconnect)
					{
						presenter.Firma.DisconnectDatabase( presenter.FirmBaseName, presenter.ConfigBaseServer, presenter.ConfigBaseName);
					}
					// określa nazwę bazy na serwerze
					presenter.Firma.Database = presenter.FirmBaseName;

					// nadaje prawa logowi
					GrandExecuteRightsToOptimo();

					// aktualizacja bazy
					presenter.Firma.UpdateDatabase();

					// jeżeli baza jest nieaktualna
					if( presenter.Firma.State == FirmStateEnum.FS_OutOfData)
					{
						presenter.Firma.InstallUpdates();
					}
				}

				FinalizeFirmaCreation();

				presenter.Firma.DestroyConnection();

				// ustawia identyfikator
				presenter.NewDatabaseID = presenter.Firma.ID;
			}
			catch
			{
				// w razie niepowodzenia utworzenia lub aktualizacji bazy usuwa pozostałości po tym
				OnError();
			}
			finally
			{
				presenter.Firma.UnAdviseProgress();
			}
		}

		private void GrandExecuteRightsToOptimo()
		{

			string strSQL = "IF EXISTS (SELECT * FROM sysusers WHERE name = 'CDNOperator') DROP USER [CDNOperator] " +
				"DECLARE @sql NVARCHAR(MAX) SET @sql = N'ALTER AUTHORIZATION ON DATABASE::'+db_name()+N' TO CDNOperator' EXEC sp_executesql @sql ";

			object records;
			int options = 129; //adCmdText + adExecuteNoRecords = 129

			presenter.Firma.Connection.Execute(strSQL, out records, options);

		}

		/// <summary>
		/// Ustawia odpowiednie parametry połączenia
		/// </summary>
		private void FirmaSetupConnectionProperties()
		{
			presenter.Firma.Server = presenter.FirmBaseServer;
			presenter.Firma.Trusted_Connection = (presenter.NoTrustedConnection ? 0 : 1);
			presenter.Firma.User = presenter.GetUserName();
			presenter.Firma.Password = presenter.GetPassword();
			presenter.Firma.Comment = presenter.Comment;
		}

		/// <summary>
		/// Usuwa stworzoną bazę oraz dezinstaluje firmę na stanowisku, w razie niepowodzenia
		/// </summary>
		private void OnError()
		{
			// Only a database created by this run is removed. The registration is always dropped.
			if(presenter.CreateBase)
			{
				try
				{
					presenter.Firma.Remove();
				}
				catch {}
			}
			// w razie niepowodzenia podpięcia firmy eliminuje
			try
			{
				presenter.Application.UnregisterFirm(presenter.FirmName);
			}
			catch {}
		}

		/// <summary>
		/// Wykonuje operacje finalizujące tworzenie firmy
		/// </summary>
		private void FinalizeFirmaCreation()
		{
			// ustawia „Domyślna firma”
			presenter.Firma.Active = (presenter.Active ? 1 : 0);

			// dezaktywuje firmę dla innych operatorów
			if( presenter.DisableAnotherOperator && presenter.OperatorID != 0 )
			{
				string database = presenter.Configuration.Database ?? string.Empty;
				// Doubling "]" keeps the name valid inside the brackets after USE.
				if (!database.StartsWith("["))
					database = "[" + database.Replace("]", "]]") + "]";

				string query =
					string.Format("USE {0}; INSERT cdn.BazZakazy SELECT Ope_OpeID, Baz_BazID FROM cdn.Operatorzy JOIN cdn.Bazy ON 1=1 WHERE Baz_BazID={1} AND Ope_OpeID<>{2}", database, presenter.Firma.ID, presenter.OperatorID);

				string connectionString = presenter.SQLBuilderConnectionString(presenter.FirmBaseServer, presenter.TrustedConnection(), 0);
				ADODB.Connection connection = presenter.OpenADOConnection(connectionString, presenter.GetUserName(), presenter.GetPassword());
				object records;
				int options = 1;
				connection.Execute(query, out records, options);
			}


		}
	}
}
