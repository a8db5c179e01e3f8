/*
 * Builds a T-SQL batch that stores four values as the session's CONTEXT_INFO: the log value, the
 * operator name's length, the operator name and the current UI culture's LCID.
 */
using System;
using System.Threading;

namespace Optima.Common.DataAccess.Querying
{
    public static class ContextInfoSetter
    {
        public static string GetQueryText(int log, string opeName = null)
        {
            // A null or empty operator becomes "0", which has length 1. Single quotes are doubled
            // so the name stays inside the N'' literal.
            var user = string.IsNullOrEmpty(opeName) ? "0" : opeName;
            return String.Format(
                "DECLARE @BinVar varbinary(128);" +
                "SET @BinVar=CAST({0} AS VARBINARY(4))+CAST({1} AS VARBINARY(4))+CAST(N'{2}' AS VARBINARY(100))+CAST({3} AS VARBINARY(4));" +
                "SET CONTEXT_INFO @BinVar;",
                log, user.Length, user.Replace("'", "''"), Thread.CurrentThread.CurrentUICulture.LCID);
        }
    }
}
