/*
 * Wraps an ADO connection so that SQL Server's xp_cmdshell option is on for the object's lifetime.
 * The constructor reads the current setting and turns the option on only if it was off; Dispose
 * turns it back off only in that case and then optionally closes the connection. Every change goes
 * through sp_configure with RECONFIGURE, briefly enabling 'show advanced options' and then
 * returning that option to the state it was found in.
 */
using System;
using ADODB;

namespace Optima.Common.View.Helpers
{
    /// <summary>
    /// Represents a temporary helper class which can be used
    /// to enable xp_cmdshell stored procedure for the specified
    /// database connection for the time of its lifetime.
    /// When context is being disposed the procedure gets disabled.
    /// </summary>
    public class XpCmdShellUnlocker : IDisposable
    {
        private readonly Connection _connection;
        private bool _dispose;
        private bool _prevEnabled;

        public XpCmdShellUnlocker(Connection connection, bool closeConnectionOnDispose = true)
        {
            _dispose = true;
            _connection = connection;
            _dispose = closeConnectionOnDispose;
            // Records the state seen at construction. Dispose relies on it so that an option that
            // was already on is left on.
            _prevEnabled = GetXpCmdShellStatus();
            if (!_prevEnabled)
                EnableXpCmdShell();
        }

        public static bool IsXpCmdShellProcedureAvailable(Connection connection)
        {
            // ISNULL(value, value_in_use) prefers the configured value and falls back to the value
            // in use only when the configured one is null.
            const string retrieveConfigValueStatement = @"SELECT CONVERT(INT, ISNULL(value, value_in_use))
FROM sys.configurations 
WHERE name = 'xp_cmdshell';";

            Recordset recordSet = ExecuteSql(connection, retrieveConfigValueStatement);
            // A null recordset or zero rows are reported as not available.
            if (recordSet != null && recordSet.RecordCount != 0)
            {
                recordSet.MoveFirst();
                return (int)recordSet.Fields[0].Value != 0;
            }
            return false;
        }

        private bool GetXpCmdShellStatus()
        {
            return IsXpCmdShellProcedureAvailable(_connection);
        }

        private void EnableXpCmdShell()
        {
            // Passes false because UpdateXpCmdShellEnabled writes 1 for false and 0 for true. So
            // this call turns xp_cmdshell on, and RestoreXpCmdShell, which passes true, turns it
            // off.
            UpdateXpCmdShellEnabled(false);
        }

        private void RestoreXpCmdShell()
        {
            UpdateXpCmdShellEnabled(true);
        }

        private void UpdateXpCmdShellEnabled(bool enabled)
        {
            // Read before the batch runs, because the batch always ends by setting 'show advanced
            // options' to 0. Without this value, a server that had advanced options on would be
            // left with them off.
            bool prevAdvancedOptionsEnabled = GetAdvancedOptionsStatus();

            // Example: enabled=false gives val "1", so the batch executes sp_configure
            // 'xp_cmdshell', 1.
            string val = enabled ? "0" : "1";
            string toggleXpCmdShellStatement = @"
EXECUTE sp_configure 'show advanced options', 1;
RECONFIGURE;
EXECUTE sp_configure 'xp_cmdshell', " + val + @";
RECONFIGURE;
EXECUTE sp_configure 'show advanced options', 0;
RECONFIGURE;";
            ExecuteSql(toggleXpCmdShellStatement);

            // The value 1 is written back in a separate batch, and only when advanced options were
            // on before the toggle.
            if (prevAdvancedOptionsEnabled)
            {
                string recoverAdvancedOptionsStatement = "EXECUTE sp_configure 'show advanced options', 1; RECONFIGURE;";
                ExecuteSql(recoverAdvancedOptionsStatement);
            }
        }

        private bool GetAdvancedOptionsStatus()
        {
            const string retrieveConfigValueStatement = @"SELECT CONVERT(INT, ISNULL(value, value_in_use))
FROM sys.configurations 
WHERE name = 'show advanced options';";

            Recordset recordSet = ExecuteSql(retrieveConfigValueStatement);
            if (recordSet != null && recordSet.RecordCount != 0)
            {
                recordSet.MoveFirst();
                return (int)recordSet.Fields[0].Value != 0;
            }
            return false;
        }

        private static Recordset ExecuteSql(Connection connection, string sql, int executionOptions = (int)CommandTypeEnum.adCmdText)
        {
            object recordsAffected;
            // recordsAffected only satisfies the out parameter of Connection.Execute and is
            // discarded. The default option runs the text as a plain SQL command.
            return connection.Execute(sql, out recordsAffected, executionOptions);
        }

        private Recordset ExecuteSql(string sql, int executionOptions = (int)CommandTypeEnum.adCmdText)
        {
            return ExecuteSql(_connection, sql, executionOptions);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Restores the option only when the constructor had to enable it. The connection is
            // closed after the restore because the restore needs it open.
            if (!_prevEnabled)
                RestoreXpCmdShell();
            if (_dispose)
                _connection.Close();
        }

        #endregion
    }
}
