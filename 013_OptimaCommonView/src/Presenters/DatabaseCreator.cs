using CDNBase;
using CDNLib;
using Optima.Common.Logic.Log;
using System;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Registers a company and then either creates a new database for it or attaches an existing
	/// one.
	/// </summary>
	public class DatabaseCreator
	{
		#region Properties

		/// <summary>
		/// Prezenter powiązany
		/// </summary>
		private ConnectSheetPresenter presenter;
		/// <summary>
		/// Prezenter powiązany
		/// </summary>
		public ConnectSheetPresenter Presenter { get { return presenter; } set { presenter = value; } }

		/// <summary>
		/// Logowanie
		/// </summary>
		protected IProgressEvents progressLog = null;
		#endregion

		/// <summary>
		/// Tworzy bazę
		/// </summary>
		public void Create()
		{
			progressLog = presenter.Context.LogManager.StartProgressEvents();
			if (progressLog != null)
			{
				// The company is registered before creation, so OnError must unregister it.
				presenter.Firma = presenter.Application.RegisterFirm(presenter.FirmName, 0);
				progressLog.Advise((o) => { presenter.Firma.AdviseProgress(o); CreateBase(); });
				presenter.Context.LogManager.OpenProgress(progressLog);
			}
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
				if (presenter.CreateBase)
				{
					// tworzy bazę
					presenter.Firma.Create();
				}
				// nie tworzy
				else
				{
					// jeśli zaznaczono odłączanie bazy od serwera i bazę podłączono
					if (presenter.Disconnect)
					{
						// Runs only when Disconnect is set, before the database name is assigned.
						presenter.Firma.DisconnectDatabase(presenter.FirmBaseName, presenter.ConfigBaseServer, presenter.ConfigBaseName);
					}
					// określa nazwę bazy na serwerze
					presenter.Firma.Database = presenter.FirmBaseName;

					// nadaje prawa logowi
					GrandExecuteRightsToOptimo();

					// aktualizacja bazy
					presenter.Firma.UpdateDatabase();

					// jeżeli baza jest nieaktualna
					if (presenter.Firma.State == FirmStateEnum.FS_OutOfData)
					{
						presenter.Firma.InstallUpdates();
					}
				}

				FinalizeFirmaCreation();

				presenter.Firma.DestroyConnection();

				// ustawia identyfikator
				presenter.NewDatabaseID = presenter.Firma.ID;
			}
			catch (Exception e)
			{
				// dopisuje do Error Logu
				if (progressLog != null)
				{
					// Errors are reported to the progress log and not rethrown, so the caller sees
					// no exception.
					progressLog.SendMessage(ProgressMessageFlagsEnum.MF_ERROR, e.Message);
				}
				// w razie niepowodzenia utworzenia lub aktualizacji bazy usuwa pozostałości po tym
				OnError();
			}
			finally
			{
				presenter.Firma.UnAdviseProgress();
			}
		}

		private void GrandExecuteRightsToOptimo() {

			string strSQL = "IF EXISTS (SELECT * FROM sysusers WHERE name = 'CDNOperator') DROP USER [CDNOperator] " +
				"DECLARE @sql NVARCHAR(MAX) SET @sql = N'ALTER AUTHORIZATION ON DATABASE::'+db_name()+N' TO CDNOperator' EXEC sp_executesql @sql ";
			
			object records;
			int options = 129; //adCmdText + adExecuteNoRecords = 129

			ADODB.Connection connection = presenter.OpenADOConnection(false, true);
			connection.Execute(strSQL, out records, options);
			connection.Close();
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
			// A database is removed only if this run created it. An attached database is kept.
			if (presenter.CreateBase)
			{
				try
				{
					presenter.Firma.Remove();
				}
				catch { }
			}
			// w razie niepowodzenia podpięcia firmy eliminuje
			try
			{
				presenter.Application.UnregisterFirm(presenter.FirmName);
			}
			catch { }
		}

		/// <summary>
		/// Wykonuje operacje finalizujące tworzenie firmy
		/// </summary>
		private void FinalizeFirmaCreation()
		{
			// ustawia „Domyślna firma”
			presenter.Firma.Active = (presenter.Active ? 1 : 0);

			// dezaktywuje firmę dla innych operatorów
			if (presenter.DisableAnotherOperator && presenter.OperatorID != 0)
			{
				string database = presenter.Configuration.Database ?? string.Empty;
				// Brackets the configuration database name so it can follow USE. A closing bracket
				// inside the name is doubled. A name already starting with "[" is used as it is.
				if (!database.StartsWith("["))
					database = "[" + database.Replace("]", "]]") + "]";

				// Blocks the new company for every operator except the current one. Operator ID 0
				// skips the block altogether.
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
