namespace Optima.Common.DataAccess.Querying
{
    /// <summary>
    /// The server kinds as the configuration database's SQLType() reports them.
    /// </summary>
    internal static class DatabaseKind
    {
        public const int MsSql = 0;
        public const int PostgreSql = 1;
    }
}
