/*
 * Parses a stored database connection setting into a provider-specific connection string builder,
 * on first use. The raw string can also be read from the application's registry under Login. Both
 * DbConnectionStringBuilder and SqlConnectionString run the same lazy parse, so the first of them
 * to be read creates the builder.
 */
using System.ComponentModel;
using Microsoft.Win32;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess.SqlClient.MsSql;
using Optima.Common.DataAccess.SqlClient.PgSql;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess
{
	[Localizable(false)]
	public class CalrebexConnectionString
	{
		/// <summary>
		/// Creates instance and determines the object returned by its 
		/// DbConnectionStringBuilder and SqlConnectionString properties based on the input string.
		/// Recognizes formats: "NET:&lt;DBName&gt;,&lt;ServerName&gt;,&lt;IntegratedSecurity&gt;"
		/// or "NETPGSQL:&lt;DBName&gt;,&lt;ServerName&gt;,&lt;IntegratedSecurity&gt;"
		/// </summary>
		/// <param name="connectionString"></param>
		public CalrebexConnectionString(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public static CalrebexConnectionString ConfigurationDbFromRegistry()
		{
			// Returns null when the Login subkey or its KonfigConnectStr value is missing.
			RegistryKey registryKey = new RegistryHelper().OpenApplicationRegistryRootSubKey(@"Login");

			if (registryKey != null)
			{
				string connectionString = (string) registryKey.GetValue("KonfigConnectStr");
				registryKey.Close();

				if (connectionString != null)
					return new CalrebexConnectionString(connectionString);
			}

			return null;
		}

		public string ConnectionString
		{
			get { return connectionString; }
		}

		public OpDbConnectionStringBuilder DbConnectionStringBuilder
		{
			get
			{
				ParseConnectionStringIfNeeded();
				return dbConnectionStringBuilder;
			}
		}

		public string SqlConnectionString
		{
			get
			{
				ParseConnectionStringIfNeeded();
				return dbConnectionStringBuilder == null ? null : dbConnectionStringBuilder.ConnectionString;
			}
		}

		private void ParseConnectionStringIfNeeded()
		{
			// Once a builder exists it is never parsed again.
			if (ConnectionString != null && dbConnectionStringBuilder == null)
			{
				string[] parts = null;
				// "NETPGSQL:" does not match "NET:" because its fifth character is 'P', so the
				// order of the two checks does not matter. With any other prefix the builder stays
				// null.
				if (ConnectionString.StartsWith("NET:"))
				{
					parts = ConnectionString.Remove(0, 4)
						.Split(',');
					dbConnectionStringBuilder = new OpMsSqlConnectionStringBuilder();
				}
				else if (ConnectionString.StartsWith("NETPGSQL:"))
				{
					parts = ConnectionString.Remove(0, 9)
						.Split(',');
					dbConnectionStringBuilder = new OpPgSqlConnectionStringBuilder();
				}

				// If the prefix matched but the rest is not three parts with NT=0 or NT=1, the
				// builder is kept but none of its values are set. Example: "NET:Db1,Srv1,NT=1"
				// sets catalog Db1 and server Srv1, and turns on integrated security because
				// auth[3] is '1'.
				if (parts != null && parts.Length == 3)
				{
					string auth = parts[2];
					if (auth == "NT=0" || auth == "NT=1")
					{
						dbConnectionStringBuilder.InitialCatalog = parts[0];
						dbConnectionStringBuilder.DataSource = parts[1];
						dbConnectionStringBuilder.IntegratedSecurity = auth[3] == '1';
					}
				}
			}
		}

		private OpDbConnectionStringBuilder dbConnectionStringBuilder;
		private readonly string connectionString;
	}
}
