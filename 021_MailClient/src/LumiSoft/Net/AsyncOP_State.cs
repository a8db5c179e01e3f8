namespace LumiSoft.Net
{
    /// <summary>
    /// Asynchronous operation state.
    /// </summary>
    public enum AsyncOP_State
    {
        /// <summary>
        /// Operation state is WaitingForStart.
        /// </summary>
        WaitingForStart,

        /// <summary>
        /// Operation state is Active.
        /// </summary>
        Active,

        /// <summary>
        /// Operation state is Completed.
        /// </summary>
        Completed,

        /// <summary>
        /// Operation is disposed.
        /// </summary>
        Disposed,
    }
}
