using Optima.Common.Helpers;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Globalization;

namespace Optima.Common.DataAccess.DataBase.Helpers
{
  /// <summary>
  /// Central MSSql database size info helper retrieve helper.
  /// </summary>
  public class DatabaseSizeHelper
  {
    /// <summary>
    /// Tables summed for binary data size when configDb is true.
    /// </summary>
    private readonly string[] binaryDataTableList = new string[] {
      "CDN.DaneBinarne",
      "CDN.MailWiadomosci"
    };

    /// <summary>
    /// Tables summed when configDb is false.
    /// </summary>
    private readonly string[] binaryDataDMSTableList = new string[] {
      "CDN.DaneBinarne",
      "CDN.WdrKopieElektroniczne"
    };

    private readonly IDataContext dataContext;

    /// <summary>
    /// Central database size info helper retrieve helper.
    /// </summary>
    /// <param name="dataContext">Central database data context</param>
    public DatabaseSizeHelper(IDataContext dataContext)
    {
      this.dataContext = dataContext;
    }

    /// <summary>
    /// Retrieves central database size.
    /// </summary>
    /// <param name="configDb">Determines if config (true) or central (false) database info should be retrieved.</param>
    /// <returns></returns>
    public DatabaseSizeInfo GetDatabaseSizeInfo(bool configDb)
    {
      var databaseSizeInfo = new DatabaseSizeInfo();
      try
      {
        databaseSizeInfo.DatabaseSize = GetDatabaseSize(configDb);
      }
      catch (DbException e)
      {
      }

      try
      {
        databaseSizeInfo.BinaryDataSize = GetDatabaseBinaryDataSize(configDb);
      }
      catch (DbException e)
      {
      }

      return databaseSizeInfo;
    }

    /// <summary>
    /// Retrieves <paramref name="dbName"/> database size.
    /// </summary>
    /// <param name="dbName">Database name</param>
    /// <param name="dbServerName">Database server name/</param>
    /// <returns></returns>
    public DatabaseSizeInfo GetDatabaseSizeInfo(string dbName, string dbServerName = "")
    {
      var databaseSizeInfo = new DatabaseSizeInfo();
      try
      {
        databaseSizeInfo.DatabaseSize = GetDatabaseSize(dbName, dbServerName);
      }
      catch (DbException e)
      {
      }

      try
      {
        databaseSizeInfo.BinaryDataSize = GetDatabaseBinaryDataSize(dbName, dbServerName);
      }
      catch (DbException e)
      {
      }

      return databaseSizeInfo;
    }

    /// <summary>
    /// Retrieves central database size.
    /// </summary>
    /// <param name="configDb">Determines if config (true) or central (false) database info should be retrieved.</param>
    /// <returns></returns>
    public decimal? GetDatabaseSize(bool configDb)
    {
      // Empty name and server run sp_spaceused on the connection's current database.
      return GetDatabaseSize(String.Empty, String.Empty, configDb);
    }

    /// <summary>
    /// Retrieves <paramref name="dbName"/> database size.
    /// </summary>
    /// <param name="dbName">Database name</param>
    /// <param name="dbServerName">Database server name/</param>
    /// <returns></returns>
    public decimal? GetDatabaseSize(string dbName, string dbServerName = "")
    {
      // Always queries through the non-config connection, with the name and server prefixing the
      // procedure call.
      return GetDatabaseSize(dbName, dbServerName, false);
    }

    /// <summary>
    /// Retrieves central database binary data size
    /// </summary>
    /// <param name="configDb">Determines if config (true) or central (false) database binary data info should be retrieved.</param>
    /// <returns></returns>
    public decimal? GetDatabaseBinaryDataSize(bool configDb)
    {
      return GetDatabaseBinaryDataSize(String.Empty, String.Empty, configDb);
    }

    /// <summary>
    /// Retrieves central <paramref name="dbName"/> database binary data size
    /// </summary>
    /// <param name="dbName">Database name</param>
    /// <param name="dbServerName">Database server name/</param>
    /// <returns></returns>
    public decimal? GetDatabaseBinaryDataSize(string dbName, string dbServerName = "")
    {
      // Always uses the non-config connection and its binary table list.
      return GetDatabaseBinaryDataSize(dbName, dbServerName, false);
    }

    private decimal? GetDatabaseSize(string dbName, string dbServerName, bool configDb)
    {
      decimal? databaseSize = null;

      var sql = GetUsageSql(dbName, dbServerName);
      DataSet data = dataContext.SqlUtils.GetSqlDataSet(sql, configDb);
      if (data.Tables.Count > 0)
      {
        var table = data.Tables[0];
        if (table.Rows.Count > 0 && table.Columns.Contains("database_size"))
        {
          // sp_spaceused returns text such as "123.45 MB". The number before the first space is
          // taken as is, so a value in other units is not converted.
          var databaseSizeField = table.Rows[0]["database_size"] as string;
          decimal databaseSizeNumericValue;
          if (!string.IsNullOrEmpty(databaseSizeField)
            && decimal.TryParse(databaseSizeField.Split(' ')[0], NumberStyles.Number, CultureInfo.InvariantCulture, out databaseSizeNumericValue))
          {
            databaseSize = databaseSizeNumericValue;
          }
        }
      }

      return databaseSize;
    }

    private decimal? GetDatabaseBinaryDataSize(string dbName, string dbServerName, bool configDb)
    {
      // A table whose size cannot be read counts as 0. If every table gives 0, the result is null,
      // so "no data" and "empty" look the same.
      var sum = (configDb ? binaryDataTableList : binaryDataDMSTableList)
        .Sum(table => GetDatabaseTableSize(dbName, dbServerName, table, configDb) ?? 0M);

      return sum == 0M ? null : (decimal?)sum;
    }

    private decimal? GetDatabaseTableSize(string dbName, string dbServerName, string table, bool configDb)
    {
      // Appends the table name as the objname argument of sp_spaceused. The name is inserted
      // without any quote escaping.
      var sql = GetUsageSql(dbName, dbServerName) + " '" + table + "'";
      DataTable data = dataContext.SqlUtils.GetSqlDataTable(sql, configDb);
      if (data.Rows.Count > 0 && data.Columns.Contains("reserved"))
      {
        var databaseSizeField = data.Rows[0]["reserved"] as string;
        decimal databaseSizeNumericValue;
        if (!string.IsNullOrEmpty(databaseSizeField)
          && decimal.TryParse(databaseSizeField.Split(' ')[0], NumberStyles.Number, CultureInfo.InvariantCulture, out databaseSizeNumericValue))
        {
          // "reserved" is reported like "2048 KB", and dividing by 1024 gives MB. For example,
          // 2048 gives 2.
          return databaseSizeNumericValue / 1024;
        }
      }

      return null;
    }

    [Localizable(false)]
    private static string GetUsageSql(string dbName, string dbServerName)
    {
      // Brackets are escaped by doubling "]" inside the identifier. A server name of "." means
      // local and adds no prefix.
      string dbServer = string.IsNullOrEmpty(dbServerName) || dbServerName == "." ? string.Empty : "[" + dbServerName.Replace("]", "]]") + "].";
      string dbNamePart = string.IsNullOrEmpty(dbName) ? string.Empty : "[" + dbName.Replace("]", "]]") + "].";

      return "exec " + dbServer + dbNamePart + "[sys].[sp_spaceused]";
    }
  }

  /// <summary>
  /// Either value may be null when the query failed or could not be parsed.
  /// </summary>
  public class DatabaseSizeInfo
  {
    public decimal? DatabaseSize { get; set; }
    public decimal? BinaryDataSize { get; set; }

    public bool HasInfo
    {
      get
      {
        return DatabaseSize.HasValue || BinaryDataSize.HasValue;
      }
    }
  }
}
