namespace LumiSoft.Net.DNS.Client
{
    /// <summary>
    /// DNS client transaction state.
    /// </summary>
    public enum DNS_ClientTransactionState
    {
        /// <summary>
        /// Waiting for start.
        /// </summary>
        WaitingForStart,

        /// <summary>
        /// Active.
        /// </summary>
        Active,

        /// <summary>
        /// Completed.
        /// </summary>
        Completed,

        /// <summary>
        /// Disposed.
        /// </summary>
        Disposed,
    }
}
