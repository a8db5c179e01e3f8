using Dalnerix.SSO.Client.Communication;
using Dalnerix.SSO.Client.Communication.Responses;
using Dalnerix.SSO.Client.Exceptions;
using Dalnerix.SSO.Client.Exceptions.CSM;
using Dalnerix.SSO.Client.Exceptions.SSO;
using Common.Logging;
using System;

namespace AutoLogonTokens
{
    /// <summary>
    /// Runs client operations and handles client exceptions.
    /// </summary>
    /// <typeparam name="T0">Base client exception type.</typeparam>
    /// <typeparam name="T1">Client exception type with a parameterless constructor.</typeparam>
    internal partial class ExceptionRunner<T0, T1>
        where T0 : ClientException
        where T1 : ClientException, new()
    {
        /// <summary>
        /// Initializes a new instance with the given log.
        /// </summary>
        public ExceptionRunner(ILog log)
        {
            // The log is kept for use by the operations that run through this instance.
            this.log = log;
        }

        /// <summary>
        /// Runs an action that returns no value.
        /// </summary>
        /// <param name="action">The action to run.</param>
        public void Run(Action action)
        {
            // Wraps the action so the value-returning Run overload handles both cases the same
            // way.
            this.Run(() =>
            {
                action.Invoke();
                // No result exists, so a null object stands in for the return value.
                return default(object);
            });
        }

        /// <summary>
        /// The log.
        /// </summary>
        private readonly ILog log;

        /// <summary>
        /// The member error code.
        /// </summary>
        private int count;

        /// <summary>
        /// The member error message.
        /// </summary>
        private string label;

        /// <summary>
        /// Gets the member error code.
        /// </summary>
        public int GetCount()
        {
            return this.count;
        }

        /// <summary>
        /// Sets the member error code.
        /// </summary>
        private void SetCount(int value)
        {
            this.count = value;
        }

        /// <summary>
        /// Gets the member error message.
        /// </summary>
        public string GetLabel()
        {
            return this.label;
        }

        /// <summary>
        /// Sets the member error message.
        /// </summary>
        private void SetLabel(string value)
        {
            this.label = value;
        }
    }
}
