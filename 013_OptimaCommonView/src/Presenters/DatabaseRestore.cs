using CDNBase;
using CDNLib;
using Optima.Common.Logic;
using Optima.Common.Logic.Log;
using Optima.Common.Messages;
using ADODB;
using System;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Klasa obsługujca przywracanie firmy z archiwum bazy danych
	/// </summary>
	public class DatabaseRestore
	{
		#region Properties

		/// <summary>
		/// Restores a company from a backup file and then updates or converts the restored
		/// database.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DatabaseRestore));

		/// <summary>
		/// Prezenter powiązany
		/// </summary>
		private RestoreFirmSheetPresenter presenter;
		/// <summary>
		/// Prezenter powiązany
		/// </summary>
		public RestoreFirmSheetPresenter Presenter { get { return presenter; } set { presenter = value; } }

		private bool converted = false;
		/// <summary>
		/// Czy bazę trzeba było konwertować (aktywny jest status „konwersja danych”)
		/// </summary>
		public bool Converted { get { return converted; } set { converted = value; } }

		private decimal version = 0;

		private bool isOptimaDatabase = true;

		/// <summary>
		/// Status bazy danych
		/// </summary>
		public bool IsOptimaDatabase
		{
			get { return isOptimaDatabase; }
			set { isOptimaDatabase = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Przywraca lub dodaje bazę firmy, odtwarza ją na serwerze oraz tworzy nowy rekord w tabeli baz
		/// </summary>
		public void Create()
		{
			ILogManager logManager = presenter.Context.LogManager;
			IProgressEvents progressLog = logManager.StartProgressEvents();

			// jeżeli trzeba stworzyć, asynchronicznie
			if (progressLog != null)
			{
				// The ReplaceDatabase flag is passed both when registering the company and when
				// restoring.
				presenter.Firma = presenter.Application.RegisterFirm(presenter.FirmBaseName, (presenter.ReplaceDatabase ? 1 : 0));

				progressLog.Advise((o) => { presenter.Firma.AdviseProgress(o); CreateBase(o); });
				
				presenter.Context.LogManager.OpenProgress(progressLog);
			}
			// jeśli to jest autotest, synchronicznie
			else
			{
				presenter.Firma = presenter.Application.RegisterFirm(presenter.FirmBaseName, (presenter.ReplaceDatabase ? 1 : 0));

				CreateBase(null);
			}
		}

		/// <summary>
		/// Tworzy bazę firmy
		/// </summary>
		private void CreateBase(IProgressEvents progressLog = null)
		{
			try
			{
				// określa parametry połączenia
				FirmaSetupConnectionProperties();

				// odtwarza archiwum bazy
				presenter.Firma.Restore(presenter.FirmFileName, (presenter.ReplaceDatabase ? 1 : 0));

				// wykonuje operacje finalizujące przywracanie firmy
				UpdateOrConvertFirma();

				// zwalnia połączenie
				DestroyConnectionsFirma();

				// ustawia zależności
				FinalizeFirmaCreation();

				// ustawia identyfikator
				presenter.NewDatabaseID = presenter.Firma.ID;
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				if (progressLog != null)
				{
					progressLog.SendMessage(ProgressMessageFlagsEnum.MF_ERROR, ex.Message);
				}

				// A COM failure is taken to mean that the file is not a database of this system.
				IsOptimaDatabase = false;

				// w razie niepowodzenia aktualizacji lub tworzenia bazy usuwa ją
				OnError();
			}
			catch (Exception ex)
			{
				if (progressLog != null)
				{
					progressLog.SendMessage(ProgressMessageFlagsEnum.MF_ERROR, ex.Message);
				}

				// w razie niepowodzenia aktualizacji lub tworzenia bazy usuwa ją
				OnError();
			}
			finally
			{
				presenter.Firma.UnAdviseProgress();
			}
		}

		/// <summary>
		/// Wykonuje operacje finalizujące przywracanie firmy - instaluje aktualizację bazy lub konwertuje bazę
		/// </summary>
		private void UpdateOrConvertFirma()
		{
			Converted = false;

			// jeżeli baza wymaga konwersji
			if (presenter.Firma.State == FirmStateEnum.FS_BeginConvert)
			{
				version = Convert.ToDecimal(presenter.Firma.Version);

				presenter.Firma.Convert();
				Converted = true;
			}
			else
				presenter.Firma.InstallUpdates();
		}

		/// <summary>
		/// Zwalnia połączenie z obiektem BAZAFIRM
		/// </summary>
		private void DestroyConnectionsFirma()
		{
			if (presenter.Firma != null)
				presenter.Firma.DestroyConnection();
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
		/// Ustawia odpowiednie parametry dla połączenia z obiektem BAZAFIRM
		/// </summary>
		private void FirmaSetupConnectionProperties()
		{
			presenter.Firma.Server = presenter.FirmBaseServer;
			presenter.Firma.Trusted_Connection = (presenter.NoTrustedConnection ? 0 : 1);
			presenter.Firma.User = presenter.GetUserName();
			presenter.Firma.Password = presenter.GetPassword();
			presenter.Firma.Comment = Comment;
		}

		protected string Comment
		{
			get
			{
				// An empty comment falls back to the database description. A null comment is
				// returned as null.
				if (presenter.Comment != string.Empty)
					return presenter.Comment;
				else
					return presenter.DatabaseDescription;
			}
		}

		/// <summary>
		/// Usuwa wszystkie stworzone rekordy, w razie niepowodzenia
		/// </summary>
		private void OnError()
		{
			// When replacing an existing company, its database and registration are left alone on
			// failure.
			if (presenter.ReplaceDatabase == false)
			{
				try
				{
					presenter.Firma.Remove();
				}
				catch
				{
				}
			}

			// w razie niepowodzenia podpięcia firmy eliminuje
			if (presenter.ReplaceDatabase == false)
			{
				try
				{
					presenter.Application.UnregisterFirm(presenter.FirmBaseName);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Wykonuje operacje finalizujące przywracanie firmy
		/// </summary>
		private void FinalizeFirmaCreation()
		{
			// ustawia „Domyślna firma”
			presenter.Firma.Active = (presenter.Active ? 1 : 0);

			// dezaktywuje firmę dla innych operatorów
			if (presenter.DisableAnotherOperator && presenter.OperatorID != 0)
			{
				string database = presenter.Configuration.Database ?? string.Empty;
				if (!database.StartsWith("["))
					database = "[" + database.Replace("]", "]]") + "]";

				// The company ID comes from Firma after the restore, so this must run after
				// registration and restore.
				string query =
					string.Format("USE {0}; INSERT cdn.BazZakazy SELECT Ope_OpeID, Baz_BazID FROM cdn.Operatorzy JOIN cdn.Bazy ON 1=1 WHERE Baz_BazID={1} AND Ope_OpeID<>{2}", database, presenter.Firma.ID, presenter.OperatorID);

				string connectionString = presenter.SQLBuilderConnectionString(presenter.FirmBaseServer, presenter.TrustedConnection(), 0);
				ADODB.Connection connection = presenter.OpenADOConnection(connectionString, presenter.GetUserName(), presenter.GetPassword());
				object records;
				int options = 1;
				connection.Execute(query, out records, options);
			}
		}

		#endregion
	}
}
