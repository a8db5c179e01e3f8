using System;
using System.ComponentModel;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;

namespace ConnectionStrings
{
	/// <summary>
	/// Base of the connection string providers of one prefix ("NET:" for MS SQL, "NETPGSQL:" for PostgreSQL):
	/// turns a string of that prefix ("&lt;prefix&gt;&lt;DBName&gt;,&lt;ServerName&gt;,NT=0|1") into its builder and
	/// connection info. The string carries no user or password, so the connection info has no credential.
	/// </summary>
	[Localizable(false)]
	public abstract class ConnectionStringProviderBase<T> where T : OpDbConnectionStringBuilder
	{
		protected abstract string GetPrefix();

		/// <summary>
		/// The given configuration connection string, or with null the one of the setting Login\KonfigConnectStr.
		/// </summary>
		public (T, OpDbSecureConnectionInfo) GetConnection(string connectionString)
		{
			if (connectionString == null)
			{
				CalrebexConnectionString configuration = CalrebexConnectionString.ConfigurationDbFromRegistry();
				if (configuration == null)
					throw new InvalidOperationException(@"The configuration database is not set (Login\KonfigConnectStr).");
				connectionString = configuration.ConnectionString;
			}
			return ParseConnectionString(connectionString);
		}

		public (T, OpDbSecureConnectionInfo) ParseConnectionString(string connectionString)
		{
			T builder = connectionString != null && connectionString.StartsWith(GetPrefix())
				? new CalrebexConnectionString(connectionString).DbConnectionStringBuilder as T
				: null;
			if (builder == null)
				throw new ArgumentException("The connection string does not start with " + GetPrefix(), "connectionString");
			return (builder, new OpDbSecureConnectionInfo(builder.ConnectionString));
		}
	}
}
