/*
 * Thrown by Installer for an exit code it maps to no other exception, with the code kept in
 * ExceptionCode, or with ExceptionCode left at 0 when no process was started.
 */
using System;

namespace RestApiClient.Exceptions.Installer
{
    /// <summary>
    /// This exception is thrown in case installation failed with uknown exit code
    /// </summary>
    public class InstallationFailedException : Exception
    {
        /// <summary>
        /// Gets the C# exception code.
        /// </summary>
        /// <value>
        /// The exception code.
        /// </value>
        public int ExceptionCode { get; }

        public InstallationFailedException(int exitCodeValue)
            : base()
        {
            this.ExceptionCode = exitCodeValue;
        }

        public InstallationFailedException()
            : base()
        {
        }
    }
}
