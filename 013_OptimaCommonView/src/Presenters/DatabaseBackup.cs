/*
 * Backs up the firm database and the configuration database through the presenter's Firma and
 * Configuration objects, then installs updates on the firm or converts either database when its
 * state asks for conversion. Create runs this work inside a progress window when the log manager
 * supplies progress events, and directly otherwise. Each backup applies the credentials chosen in
 * the wizard and, in finally, resets them and restores the saved trusted-connection flag. The firm
 * and configuration steps share the old_trusted field, so they must run one after the other.
 */
using CDNBase;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Log;
using Optima.Common.Messages;
using System;

namespace Optima.Common.View.Presenters
{
	public class DatabaseBackup
	{
		#region Properties

		private BackupSheetPresenter presenter;

		/// <summary>
		/// Prezenter powi¹zany
		/// </summary>
		public BackupSheetPresenter Presenter
		{
			get { return presenter; }
			set { presenter = value; }
		}

		/// <summary>
		/// Only the firm step changes this: it is cleared on each firm update or convert and set
		/// true after Firma.Convert. Configuration conversion leaves it as it is.
		/// </summary>
		private bool converted = false;

		/// <summary>
		/// Czy bazê trzeba by³o konwertowaæ (aktywny jest status „konwersja danych")
		/// </summary>
		public bool Converted
		{
			get { return converted; }
			set { converted = value; }
		}


		/// <summary>
		/// Firm version read just before conversion; left unchanged when the firm only gets
		/// updates.
		/// </summary>
		private decimal version = 0;

		/// <summary>
		/// Trusted_Connection value saved before a backup and written back after it. Both the firm
		/// and the configuration steps use it.
		/// </summary>
		private int old_trusted = 0;

		#endregion

		#region Methods

		/// <summary>
		/// Wykonuje backup bazy firmy
		/// </summary>
		public void Create()
		{
			ILogManager logManager = presenter.Context.LogManager;
			// A null result means no progress window, and the backups run synchronously on this
			// thread.
			IProgressEvents progressLog = logManager.StartProgressEvents();

			// jeœli trzeba stworzyæ, asynchronicznie
			if (progressLog != null)
			{
				// The callback gets the progress sink o, and each selected database is advised on
				// it before its backup. With BackupMode All the firm backup runs first, and a
				// failure there skips the configuration backup.
				progressLog.Advise((o) => { 
					if (presenter.BackupMode == BaseSheetPresenter.BackupModeEnum.All || presenter.BackupMode == BaseSheetPresenter.BackupModeEnum.OnlyMain) {
						presenter.Firma.AdviseProgress(o);
						CreateFirmaBackup();
					}
					if (presenter.BackupMode == BaseSheetPresenter.BackupModeEnum.All || presenter.BackupMode == BaseSheetPresenter.BackupModeEnum.OnlyConfig) {
						presenter.Configuration.AdviseProgress(o);
						CreateConfigurationBackup();
					}
				});
				presenter.Context.LogManager.OpenProgress(progressLog);
			}
			// jeœli to jest autotest, synchronicznie
			else
			{
				// BackupMode is not checked on this path, so both backups run; an exception from
				// the firm backup propagates and skips the configuration one.
				CreateFirmaBackup();
				CreateConfigurationBackup();
			}
		}

		/// <summary>
		/// Tworzy archiwum bazy firmy
		/// </summary>
		private void CreateFirmaBackup()
		{
			try
			{
				// Saved before the credentials change, so finally can restore it even when Backup
				// fails.
				GetOldTrusted_Connection();
				FirmaSetupConnectionProperties();

				presenter.Firma.Backup(presenter.FirmFileName, presenter.VerifyDatabase ? 1 : 0, presenter.Comment);

				InstallUpdatesOrConvertFirma();
			}
			catch
			{
				OnError();
				// Rethrown after OnError so the caller or the progress callback sees the failure.
				throw;
			}
			finally
			{
				// Runs on success and on failure, so Firma goes back to the presenter's own
				// connection settings.
				RestoreOldTrusted_ConnectionFirma();
				DestroyConnectionsFirma();

				presenter.Firma.UnAdviseProgress();
			}
		}


		/// <summary>
		/// Tworzy archiwum bazy konfiguracji
		/// </summary>
		private void CreateConfigurationBackup()
		{
			try
			{
				GetOldTrusted_ConnectionConfiguration();
				ConfigurationSetupConnectionProperties();

				presenter.Configuration.Backup(presenter.ConfigFileName, presenter.VerifyDatabase ? 1 : 0, presenter.Comment);

				// Unlike the firm step, there is no OnError call here and the connection is not
				// destroyed.
				InstallUpdatesOrConvertConfiguration();
			}
			catch
			{
				throw;
			}
			finally
			{
				RestoreOldTrusted_ConnectionConfiguration();

				presenter.Configuration.UnAdviseProgress();
			}
		}

		private void InstallUpdatesOrConvertFirma()
		{
			// Reset first, so a firm that only needs updates reports false even after an earlier
			// conversion on this instance.
			Converted = false;

			// For state FS_BeginConvert, the version is read, the SQL version is checked and the
			// database is converted. Any other state only gets InstallUpdates.
			if (presenter.Firma.State == FirmStateEnum.FS_BeginConvert)
			{
				version = Convert.ToDecimal(presenter.Firma.Version);
				TryCheckSqlVersionFirma();
				presenter.Firma.Convert();
				Converted = true;
			}
			else
				presenter.Firma.InstallUpdates();
		}

		private void TryCheckSqlVersionFirma()
		{
			// The check runs only when Firma implements IDatabase; otherwise it is skipped without
			// error.
			var db = presenter.Firma as IDatabase;
			db?.CheckSqlVersion();
		}

		private void TryCheckSqlVersionConfiguration()
		{
			var db = presenter.Configuration as IDatabase;
			db?.CheckSqlVersion();
		}

		/// <summary>
		/// Aktualizuje bazê konfiguracji
		/// </summary>
		private void InstallUpdatesOrConvertConfiguration()
		{
			// Runs before the state test, so the SQL version is checked on every configuration
			// backup. The configuration is only ever converted, never updated.
			TryCheckSqlVersionConfiguration();

			if (presenter.Configuration.State == FirmStateEnum.FS_BeginConvert)
			{
				presenter.Configuration.Convert();
			};
		}

		/// <summary>
		/// Zwalnia obiekt firmy z klienta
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
		/// Ustawia odpowiednie parametry po³¹czenia firmy
		/// </summary>
		private void FirmaSetupConnectionProperties()
		{
			// Trusted_Connection is 1 unless the wizard chose no trusted connection for the firm.
			presenter.Firma.Trusted_Connection = (presenter.NoTrustedConnectionFirm ? 0 : 1);

			presenter.Firma.Password = presenter.GetPasswordFirm();
			presenter.Firma.User = presenter.GetUserNameFirm();
		}

		/// <summary>
		/// Ustawia odpowiednie parametry po³¹czenia konfiguracji
		/// </summary>
		private void ConfigurationSetupConnectionProperties()
		{
			presenter.Configuration.Trusted_Connection = (presenter.NoTrustedConnectionConfig ? 0 : 1);

			presenter.Configuration.Password = presenter.GetPasswordConfig();
			presenter.Configuration.User = presenter.GetUserNameConfig();
		}

		private void OnError()
		{
		}

		/// <summary>
		/// Okreœla parametry po³¹czenie użyte przy rozpoczêciu backupu
		/// </summary>
		private void GetOldTrusted_Connection()
		{
			old_trusted = presenter.Firma.Trusted_Connection;
		}

		/// <summary>
		/// Przywraca parametry po³¹czenie u¿ytego w prezenterze
		/// </summary>
		private void RestoreOldTrusted_ConnectionFirma()
		{
			presenter.Firma.ResetCredentials();
			presenter.Firma.Trusted_Connection = old_trusted;
		}

		/// <summary>
		/// Okreœla parametry po³¹czenie użyte przy rozpoczêciu backupu
		/// </summary>
		private void GetOldTrusted_ConnectionConfiguration()
		{
			// Overwrites the firm's saved value, which works only because the firm step has
			// already restored it.
			old_trusted = presenter.Configuration.Trusted_Connection;
		}

		/// <summary>
		/// Przywraca parametry po³¹czenie u¿ytego w prezenterze
		/// </summary>
		private void RestoreOldTrusted_ConnectionConfiguration()
		{
			presenter.Configuration.ResetCredentials();
			presenter.Configuration.Trusted_Connection = old_trusted;
		}

		#endregion
	}
}
