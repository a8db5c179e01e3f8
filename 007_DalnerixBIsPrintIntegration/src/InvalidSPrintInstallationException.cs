/*
 * Exception offering the four usual constructors, including the protected SerializationInfo one
 * that the [Serializable] attribute relies on when an instance is deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace Dalnerix.BI.sPrint.Integration
{
    [Serializable]
    public class InvalidSPrintInstallationException : Exception
    {
        public InvalidSPrintInstallationException()
        {
        }

        public InvalidSPrintInstallationException(string message) : base(message)
        {
        }

        public InvalidSPrintInstallationException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The runtime calls this to rebuild a serialized instance from its stored fields.
        /// </summary>
        protected InvalidSPrintInstallationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
