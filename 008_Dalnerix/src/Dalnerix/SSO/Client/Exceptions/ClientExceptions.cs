namespace Dalnerix.SSO.Client.Exceptions
{
    using AutoLogonTokens;
    using Dalnerix.SSO.Client.Communication.Responses;
    using System;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception thrown when there is a problem with communication with the server.
    /// </summary>
    [Serializable]
    public class ConnectionException : ClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionException" /> class.
        /// </summary>
        /// <param name="message">The error message.</param>
        public ConnectionException(string message)
            : base(message, COMErrorCodes.ConnectionError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionException" /> class.
        /// </summary>
        public ConnectionException()
            : base(Messages.ConnectionErrorText(), COMErrorCodes.ConnectionError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionException" /> class.
        /// </summary>
        /// <param name="status">
        /// The web exception status indicating reason of this exception.
        /// </param>
        public ConnectionException(WebExceptionStatus status)
            : base(string.Format(Messages.ConnectionFailedFormat(), status), COMErrorCodes.ConnectionError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionException" /> class.
        /// </summary>
        /// <param name="status">
        /// The web exception status indicating reason of this exception.
        /// </param>
        /// <param name="innerException">
        /// The inner exception.
        /// </param>
        public ConnectionException(WebExceptionStatus status, Exception innerException)
            : base(string.Format(Messages.ConnectionFailedFormat(), status), COMErrorCodes.ConnectionError, innerException) {}
    }

    /// <summary>
    /// Serializable base exception for the client library.
    /// </summary>
    [Serializable]
    public abstract class ClientException : COMException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected ClientException(SerializationInfo info, StreamingContext context)
            : base(info, context) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        protected ClientException(string message)
            : base(message, COMErrorCodes.GeneralError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="errCode">
        /// The error code.
        /// </param>
        protected ClientException(string message, int errCode)
            : base(message, errCode) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="innnerException">
        /// The inner exception.
        /// </param>
        protected ClientException(string message, Exception innnerException)
            : base(message, innnerException) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="errCode">
        /// The HRESULT.
        /// </param>
        /// <param name="error">
        /// The inner exception.
        /// </param>
        protected ClientException(string message, int errCode, Exception error)
            : base(message, error)
        {
            // Sets the HRESULT after construction, since the base constructor with an inner
            // exception takes no code.
            this.HResult = errCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientException"/> class.
        /// </summary>
        protected ClientException()
            : base(Messages.GeneralErrorText(), COMErrorCodes.GeneralError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="errCode">
        /// The HRESULT.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        protected ClientException(string message, int errCode, Error error)
            : base(message, errCode)
        {
            // Carries the response error object to callers; other constructors leave it null.
            this.Error = error;
        }

        /// <summary>
        /// Gets the error.
        /// </summary>
        public Error Error { get; private set; }
    }

    

    /// <summary>
    /// Exception thrown when operation in client library is performed on expired session.
    /// </summary>
    [Serializable]
    public class SessionExpiredException : ClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SessionExpiredException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected SessionExpiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionExpiredException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        public SessionExpiredException(string message)
            : base(message, COMErrorCodes.SessionExpiredError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionExpiredException"/> class.
        /// </summary>
        public SessionExpiredException()
            : base(Messages.SessionExpiredText(), COMErrorCodes.SessionExpiredError) {}
    }
}
