using System;
using ADODB;

namespace Optima.Common.View.Presenters
{
    /// <summary>
    /// What a company database (the ADO connection's current database) tells of itself: its server, its name and the
    /// configuration database on the same server that registers it (CDN.Bazy.Baz_NazwaBazy). Disposing closes the connection.
    /// </summary>
    public class SystemCDN : IDisposable
    {
        // Every database of the server holding CDN.Bazy is asked whether it registers the current one.
        private const string Query = @"SET NOCOUNT ON;
DECLARE @firm sysname = DB_NAME(), @cfg sysname = NULL, @db sysname, @sql nvarchar(max);
DECLARE dbs CURSOR LOCAL FAST_FORWARD FOR SELECT name FROM sys.databases WHERE database_id > 4 AND HAS_DBACCESS(name) = 1 ORDER BY name;
OPEN dbs;
FETCH NEXT FROM dbs INTO @db;
WHILE @@FETCH_STATUS = 0 AND @cfg IS NULL
BEGIN
    IF OBJECT_ID(QUOTENAME(@db) + N'.CDN.Bazy') IS NOT NULL
    BEGIN
        SET @sql = N'IF EXISTS(SELECT 1 FROM ' + QUOTENAME(@db) + N'.CDN.Bazy WHERE Baz_NazwaBazy = @f) SET @r = @d';
        EXEC sp_executesql @sql, N'@f sysname, @d sysname, @r sysname OUTPUT', @firm, @db, @cfg OUTPUT;
    END
    FETCH NEXT FROM dbs INTO @db;
END
CLOSE dbs;
DEALLOCATE dbs;
SELECT CAST(@@SERVERNAME AS nvarchar(128)) AS SqlServer, @firm AS FirmDatabaseName, @cfg AS ConfigDatabaseName;";

        private Connection connection;

        public SystemCDN(Connection connection)
        {
            this.connection = connection;
            object affected;
            Recordset rs = connection.Execute(Query, out affected);
            if (!rs.EOF)
            {
                SqlServer = Text(rs.Fields["SqlServer"].Value);
                FirmDatabaseName = Text(rs.Fields["FirmDatabaseName"].Value);
                ConfigDatabaseName = Text(rs.Fields["ConfigDatabaseName"].Value);
            }
            rs.Close();
        }

        public string SqlServer { get; private set; }
        public string FirmDatabaseName { get; private set; }
        public string ConfigDatabaseName { get; private set; }

        private static string Text(object value)
        {
            return value == null || value is DBNull ? "" : Convert.ToString(value);
        }

        public void Dispose()
        {
            if (connection != null)
                connection.Close();
            connection = null;
        }
    }
}
