using Optima.Common.Exceptions;
using Optima.Common.Messages;
using System;

namespace Optima.Common.View.Presenters
{
	/// <summary>
	/// Checks whether a backup file holds a configuration database before it is restored as one.
	/// </summary>
	public class DatabaseBackupper
	{
		/// <summary>
		/// Returns an empty string when the field is missing or its value is null, because the
		/// exception is swallowed.
		/// </summary>
		private string GetFieldValue(ADODB.Recordset recordset, string fieldName)
		{
			string value = "";
			try
			{
				value = recordset.Fields[fieldName].Value.ToString();
			}
			catch
			{
			}
			return value;
		}

		/// <summary>
		/// Prezenter powi¹zany
		/// </summary>
		private ConfigSheetPresenter presenter;
		/// <summary>
		/// Prezenter powi¹zany
		/// </summary>
		public ConfigSheetPresenter Presenter { get { return presenter; } set { presenter = value; } }

		/// <summary>
		/// Sprawdza czy plik jest archiwum bazy firmy lub konfiguracji
		/// </summary>
		/// <param name="fileName">nazwa pliku</param>
		/// <param name="config">Czy sprawdzac backup konfiguracji?</param>
		public bool CheckBackUpFile(string fileName, bool config)
		{
			bool result = true;
			try
			{
				presenter.Alert = false;

				// okreœla serwer bazy docelowej
				string serverName = config ? presenter.ConfigBaseServer : presenter.FirmBaseServer;

				// otwiera po³¹czenie
				string connectionString = presenter.SQLBuilderConnectionString(serverName, presenter.TrustedConnection(), presenter.ConnectionTimeout);
				ADODB.Connection connection = presenter.OpenADOConnection(connectionString, presenter.GetUserName(), presenter.GetPassword());

				// Single quotes are doubled so that the path stays inside the SQL string literal.
				// A null name becomes an empty path.
				string sqlQuery = string.Format("RESTORE HEADERONLY FROM DISK='{0}'", (fileName ?? string.Empty).Replace("'", "''"));
				object records;
				int options = 1;
				ADODB.Recordset recordset = connection.Execute(sqlQuery, out records, options);
				string nameBackup = "";
				nameBackup = GetFieldValue(recordset, "BackupName");
				string softwareVersion = GetFieldValue(recordset, "SoftwareVersionMajor");
				// The database name stored in the backup header becomes the configuration database
				// name, or an empty string if the header lacks it.
				presenter.ConfigBaseName = GetFieldValue(recordset, "DatabaseName");
				
				// Takes the major part of the server version. For example, 8.00.2039 gives 8.
				string q = "Select SUBSTRING(CAST(serverproperty('ProductVersion') AS nvarchar), 1, CHARINDEX('.', CAST(serverproperty('ProductVersion') AS nvarchar)) - 1) as VersionMajor";
				object records1;
				int options1 = 1;
				ADODB.Recordset recordset1 = connection.Execute(q, out records1, options1);
				string sqlVersion = GetFieldValue(recordset1, "VersionMajor");

				// A backup made on major version 9 cannot be restored onto a server whose major
				// version is 8.
				if (softwareVersion == "9" && sqlVersion == "8")
				{
					throw new OptimaMessageException(OptimaMessageId.Opm0893);
				}

				// jeœli typ bazy w pliku archiwum jest taki sam jak typ bazy,
				// dla której uruchomiony backup
				if (nameBackup == presenter.ERPConfigDBDescription)
				{
					presenter.FirmFile = false;
					presenter.ConfigFile = true;
				}
				else if (nameBackup == presenter.ERPFirmDBDescription)
				{
					presenter.FirmFile = true;
					presenter.ConfigFile = false;
				}
				else
				{
					presenter.ConfigFile = false;
					presenter.FirmFile = false;
				}
				presenter.File = true;

				if (presenter.FirmFile)
				{
					// niedozwolone, archiwum bazy firmy, jako archiwum bazy firmy
					result = false;
					presenter.ShowMessage(OptimaMessageId.Opm0897, "");
				}
				else if (presenter.ConfigFile)
				{
					// dozwolone, archiwum konfiguracji, jako archiwum bazy konfiguracji
				}
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				result = false;
				if (ex.ErrorCode.ToOptimaMessageId() == OptimaMessageId.Opm0893)
					presenter.ShowMessage(OptimaMessageId.Opm0893, "");
				else
					presenter.ShowMessage(OptimaMessageId.Opm0892, "");
			}
			catch
			{
				result = false;
			}

			return result;
		}
	}
}
