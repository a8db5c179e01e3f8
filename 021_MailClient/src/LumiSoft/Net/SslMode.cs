namespace LumiSoft.Net
{
    /// <summary>
    /// SSL mode what connection uses.
    /// </summary>
    /// <example>
    /// <code>
    /// SslMode mode = SslMode.SSL;
    /// </code>
    /// </example>
    public enum SslMode
    {
        /// <summary>
        /// No SSL used.
        /// </summary>
        None,

        /// <summary>
        /// SSL is used immediatly when connecting server.
        /// </summary>
        SSL,

        /// <summary>
        /// TLS is started in connection.
        /// </summary>
        TLS,
    }
}
