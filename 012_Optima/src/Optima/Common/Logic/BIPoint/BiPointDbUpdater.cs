/*
 * Writes one row per database into the UserData table of a separate BI database, matched on
 * DataSource. If a row with that DataSource exists, its user name, enabled flag and timestamp are
 * updated; otherwise a new row is inserted with a random off-peak synchronization time. The target
 * connection comes from app settings, or is built from the server of the config connection.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.SqlClient;

namespace Optima.Common.Logic.BIPoint;

public class BiPointDbUpdater
{
	private readonly IDataContext dataContext;

	public BiPointDbUpdater(IDataContext dataContext)
	{
		this.dataContext = dataContext;
	}

	public void Update(string serverName, string dbName, string userName)
	{
		string biPointConnectionString = GetBiPointConnectionString();
		// The enabled flag is 1 when userName is non-empty and 0 otherwise. Values are inlined
		// into the SQL text with quotes doubled by EscapeSqlLiteral. The WHERE matches DataSource
		// against dbName, the same column the insert fills with dbName.
		string sql = $"IF EXISTS (SELECT 1 FROM [dbo].[UserData] WHERE [DataSource] = '{EscapeSqlLiteral(dbName)}')\r\nUPDATE [dbo].[UserData]\r\nSET [UserName] = '{EscapeSqlLiteral(userName)}', [BiPointWlaczony] = {(!string.IsNullOrEmpty(userName) ? 1 : 0)}, [BiPointWlaczonyTS] = GETDATE()\r\nWHERE [DataSource] = '{EscapeSqlLiteral(dbName)}'\r\nELSE\r\nINSERT INTO [dbo].[UserData]\r\n([SynchronizationHour], [UserName], [InitialCatalog], [DataSource], [ModelName], [RefreshDay], [SourceSystemName], [BiPointWlaczony], [BiPointWlaczonyTS])\r\nVALUES ('{GetRandomBackupValuesInOffPeakHours()}', '{EscapeSqlLiteral(userName)}', '{EscapeSqlLiteral(serverName)}', '{EscapeSqlLiteral(dbName)}', '256~Model_Optima_BR.xml', 0, 'Optima', {(!string.IsNullOrEmpty(userName) ? 1 : 0)}, GETDATE())";
		OpDbSecureConnectionInfo connectionInfo = new OpDbSecureConnectionInfo(biPointConnectionString);
		using OpDbConnection opDbConnection = dataContext.CreateConnection(connectionInfo);
		IDbConnection connection = opDbConnection;
		dataContext.SqlUtils.ExecuteSqlQuery(sql, true, dataContext.CommandTimeout, ref connection);
		opDbConnection.Close();
	}

	/// <summary>
	/// Doubles each single quote so the value stays inside a quoted SQL literal. A null input stays
	/// null and interpolates as empty text.
	/// </summary>
	private static string EscapeSqlLiteral(string value)
	{
		return value?.Replace("'", "''");
	}

	private string GetBiPointConnectionString()
	{
		string text = ConfigurationManager.AppSettings.Get("BIPointDBConnectionString");
		// Without an app setting, it keeps the server from the config connection and uses a fixed
		// database with integrated security.
		if (string.IsNullOrEmpty(text))
		{
			using OpDbConnection opDbConnection = dataContext.CreateConfigConnection();
			SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(opDbConnection.ConnectionString);
			text = $"Server={sqlConnectionStringBuilder.DataSource}; Database=CDN__BIPoint; Integrated Security=SSPI;";
		}
		return text;
	}

	/// <summary>
	/// Picks a random time in the seven hours (25200 s) after 22:00 today, then moves anything past
	/// midnight back one day so the date stays today. Example: 22:00 + 10000 s = 00:46:40 tomorrow,
	/// which becomes 00:46:40 today.
	/// </summary>
	private string GetRandomBackupValuesInOffPeakHours()
	{
		DateTime today = DateTime.Today;
		DateTime dateTime = today.AddHours(22.0);
		Random random = new Random();
		dateTime = dateTime.AddSeconds(random.Next(25200));
		if ((dateTime - today).TotalDays >= 1.0)
		{
			dateTime = dateTime.AddDays(-1.0);
		}
		return dateTime.ToString(CultureInfo.InvariantCulture);
	}
}
