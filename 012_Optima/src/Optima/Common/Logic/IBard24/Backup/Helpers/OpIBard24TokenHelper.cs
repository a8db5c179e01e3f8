using Optima.Common.DataAccess;
using Optima.Common.Logic.Helpers;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Collections.Generic;
using static Optima.Common.Helpers.CommonExtensions;

namespace Optima.Common.Logic.IBard24.Backup.Helpers;

/// <summary>
/// Provides iBard24 backup token management functionality.
/// </summary>
[Localizable(false)]
public class OpIBard24TokenHelper
{
    private readonly IOptimaDataContext _context;
    /// <summary>
    /// Keyed by the name passed in, not by the server name stored in the row, so different aliases
    /// of one host are cached separately.
    /// </summary>
    private readonly IDictionary<string, Data.OpIBard24ConnectionData> _tokenDictionary;

    /// <summary>
    /// Initializes a new instance of the <see cref="OpIBard24TokenHelper"/> class.
    /// </summary>
    /// <param name="context">Optima data context</param>
    public OpIBard24TokenHelper(IOptimaDataContext context)
    {
        // The cache lives for the lifetime of this helper and is never cleared, so saved changes
        // are not seen through an entry cached earlier.
        _tokenDictionary = new Dictionary<string, Data.OpIBard24ConnectionData>();
        _context = context;
    }

    /// <summary>
    /// Gets the backup token and API URL from database for the given SQL Server alias (or network address).
    /// </summary>
    /// <param name="sqlServerName">SQL Server alias (or network address)</param>
    /// <param name="cacheResult">Specifies whether result should be stored in cache</param>
    public Data.OpIBard24ConnectionData GetIBardConnectionDataForSqlServer(string sqlServerName, bool cacheResult = true)
    {
        // The alias is reduced to a host name first, so rows are looked up by host name rather
        // than by the alias as typed.
        var serverName = ServerNameHelper.GetHostNameFromSqlAlias(sqlServerName);
        return GetIBardConnectionDataForServer(serverName, cacheResult);
    }

    /// <summary>
    /// Gets the backup token and API URL from database for the given server name.
    /// </summary>
    /// <param name="serverName">Server name</param>
    /// <param name="cacheResult">Specifies whether result should be stored in cache</param>
    public Data.OpIBard24ConnectionData GetIBardConnectionDataForServer(string serverName, bool cacheResult = true)
    {
        var connectionData = getIBardConnectionDataFromDatabase(serverName, false, cacheResult);
        return connectionData;
    }

    /// <summary>
    /// Gets the backup token and API URL from database.
    /// First it returns the local server setting (if it exists).
    /// Otherwise, it returns the first setting found with a non-empty API URL and a token.
    /// </summary>
    public Data.OpIBard24ConnectionData GetIBardConnectionDataForAnyServer()
    {
        // The local machine name is only the preferred row; if it has no row, any row with a URL
        // and a token is returned instead. The result is never cached.
        var connectionData = getIBardConnectionDataFromDatabase(Environment.MachineName, true, false);
        return connectionData;
    }

    private Data.OpIBard24ConnectionData getIBardConnectionDataFromDatabase(string serverName, bool anyServer, bool cacheResult)
    {
        // The cache is checked before the anyServer flag, so a cached entry for the machine name
        // wins even when a fallback row was asked for.
        if (_tokenDictionary.TryGetValue(serverName, out var cachedConnectionData))
        {
            return cachedConnectionData;
        }
        var query = anyServer ? getAnyServerConnectionDataQuery(serverName) : getServerConnectionDataQuery(serverName);
        var values = query;
        
        Data.OpIBard24ConnectionData connectionData;
        // A missing row, or a null server or URL column, yields the shared Empty instance. Callers
        // then see HasData as false instead of getting null.
        if (values == null || values[0].IsNullOrDBNull() || values[1].IsNullOrDBNull())
        {
            connectionData = Data.OpIBard24ConnectionData.Empty;
        }
        else
        {
            var tempServerName = (string)values[0];
            var connectionString = (string)values[1];
            var apiUrl = string.Empty;
            if (!connectionString.IsNullOrDBNull())
            {
                apiUrl = (string)values[1];
            }
            var token = String.Empty;
            if (!values[2].IsNullOrDBNull())
            {
                // A null token column leaves the token empty, so the row counts as having no data
                // even when the URL is set.
                token = OpIBard24EncryptionHelper.Decrypt((byte[])values[2]);
            }

            connectionData = new Data.OpIBard24ConnectionData(tempServerName, apiUrl, token);
        }

        // Empty results are cached too, so a server that has no row yet stays empty until a new
        // helper is created.
        if (cacheResult)
        {
            _tokenDictionary[serverName] = connectionData;
        }
        return connectionData;
    }

    private object[] getServerConnectionDataQuery(string serverName)
    {
        var query = "SELECT [BIB_Serwer], [BIB_ConnectionString], [BIB_Token] FROM [CDN].[BackupIBard] WHERE [BIB_Serwer] = @server";
        var values = _context.Data.SqlUtils.GetSqlValues(query, true, createTextParameter("@server", serverName));
        return values;
    }

    private object[] getAnyServerConnectionDataQuery(string serverName)
    {
        // Both branches return the same three columns in the same order, because the caller reads
        // them by position.
        var query =
            @"IF EXISTS (SELECT * FROM [CDN].[BackupIBard] WHERE [BIB_Serwer] = @server)
    SELECT [BIB_Serwer], [BIB_ConnectionString], [BIB_Token] FROM [CDN].[BackupIBard]
    WHERE [BIB_Serwer] = @server
ELSE
    SELECT TOP 1 [BIB_Serwer], [BIB_ConnectionString], [BIB_Token] FROM [CDN].[BackupIBard]
    WHERE LEN([BIB_ConnectionString]) > 0 AND [BIB_Token] IS NOT NULL";
        var values = _context.Data.SqlUtils.GetSqlValues(query, true, createTextParameter("@server", serverName));
        return values;
    }

    /// <summary>
    /// Saves new API URL for the given server in database. 
    /// </summary>
    /// <param name="serverName">Server name</param>
    /// <param name="apiAddress">API address</param>
    public void SaveApiAddress(string serverName, string apiAddress)
    {
        // Also removes any other server's row that already uses this URL, so one URL maps to at
        // most one server.
        var deleteQuery = "DELETE FROM [CDN].[BackupIBard] WHERE [BIB_Serwer] = @server OR [BIB_ConnectionString] = @url";
        _context.Data.SqlUtils.ExecuteSqlQuery(deleteQuery, true,
            createTextParameter("@server", serverName), createTextParameter("@url", apiAddress));
        
        // The new row has no token, so SaveToken must follow, or the row reads back as having no
        // data.
        var query = "INSERT INTO [CDN].[BackupIBard] ([BIB_ConnectionString], [BIB_Serwer]) VALUES (@url, @server)";
        _context.Data.SqlUtils.ExecuteSqlQuery(query, true,
            createTextParameter("@url", apiAddress), createTextParameter("@server", serverName));
    }

    /// <summary>
    /// Saves new token for the given server in database. 
    /// </summary>
    /// <param name="serverName">Server name</param>
    /// <param name="token">Token</param>
    public void SaveToken(string serverName, string token)
    {
        var dbToken = OpIBard24EncryptionHelper.Encrypt(token);
        // Only updates an existing row; if SaveApiAddress was not called for this server first, no
        // row is changed.
        var query = "UPDATE [CDN].[BackupIBard] SET [BIB_Token] = @token WHERE [BIB_Serwer] = @server";
        var parameters = new SqlParameter("@token", System.Data.SqlDbType.VarBinary)
        {
            Value = dbToken
        };
        _context.Data.SqlUtils.ExecuteSqlQuery(query, true, parameters, createTextParameter("@server", serverName));
    }

    private static SqlParameter createTextParameter(string name, string value)
    {
        return new SqlParameter(name, System.Data.SqlDbType.NVarChar)
        {
            Value = (object)value ?? DBNull.Value
        };
    }
}
