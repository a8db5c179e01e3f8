/*
 * Holds an ADODB COM connection and, on Dispose, releases the COM reference through the interop
 * marshaller and clears the field, so Connection returns null afterwards.
 */
using System;
using System.Runtime.InteropServices;
using ADODB;

namespace Optima.Common.DataAccess.SqlClient.ADO
{
    public class ADODBConnectionWrapper : IDisposable
    {
        private Connection _connection;

        public ADODBConnectionWrapper(Connection connection)
        {
            _connection = connection;
        }

        public Connection Connection => _connection;

        public void Dispose()
        {
            Marshal.ReleaseComObject(_connection);
            _connection = null;
        }
    }
}
