/*
 * Tests whether a DbException carries the "UnableToOpenConnectionMessage" key in its Data
 * dictionary; if so it logs it as an error and returns true, otherwise, including for a null
 * exception, it returns false.
 */
using System.Data.Common;
using log4net;
using Optima.Common.log4netExtensions;

namespace Optima.Common.DataAccess.SqlClient
{
    public static class DbExceptionExtensions
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DbExceptionExtensions));

        public static bool HandleSqlOpenConnectionException(this DbException exception)
        {
            if (exception != null && exception.Data.Contains("UnableToOpenConnectionMessage"))
            {
                Logger.ErrorSpec("Nie można otworzyć połączenia z bazą danych.", exception);
                // True tells the caller the exception was recognised and already logged.
                return true;
            }

            return false;
        }
    }
}
