using System;

namespace LumiSoft.Net
{
    /// <summary>
    /// This interface represents asynchronous operation.
    /// </summary>
    public interface IAsyncOP
    {        
        /// <summary>
        /// Gets operation state.
        /// </summary>
        AsyncOP_State State { get; }

        /// <summary>
        /// Gets exception that happened during operation. Returns null if no exception.
        /// </summary>
        Exception Error { get; }
    }
}
