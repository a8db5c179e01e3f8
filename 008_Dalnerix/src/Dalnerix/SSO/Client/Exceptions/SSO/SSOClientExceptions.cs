namespace Dalnerix.SSO.Client.Exceptions.SSO
{
    using AutoLogonTokens;
    using Dalnerix.SSO.Client.Communication.Responses;
    using System;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Runtime.Serialization;

    /// <summary>
    /// Thrown when authorization is neccessary.
    /// </summary>
    [Serializable]
    public class UnauthorizedOperationException : SSOClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnauthorizedOperationException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected UnauthorizedOperationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnauthorizedOperationException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        public UnauthorizedOperationException(string message)
            : base(message, COMErrorCodes.UnauthorizedOperationError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="UnauthorizedOperationException"/> class.
        /// </summary>
        public UnauthorizedOperationException()
            : base(Messages.UnauthorizedOperationText(), COMErrorCodes.UnauthorizedOperationError) {}
    }

    /// <summary>
    /// Thrown when given account is blocked.
    /// </summary>
    [Serializable]
    public class AccountTemporaryBlockedException : SSOClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountTemporaryBlockedException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected AccountTemporaryBlockedException(SerializationInfo info, StreamingContext context)
            : base(info, context) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountTemporaryBlockedException" /> class.
        /// </summary>
        public AccountTemporaryBlockedException()
            : base(Messages.AccountTemporaryBlockedText(), COMErrorCodes.AccountTemporaryBlockedError) {}
    }

    /// <summary>
    /// Thrown when signature verification of server response fails or certificates are not valid.
    /// </summary>
    [Serializable]
    public class CertificateConfigurationException : SSOClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateConfigurationException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected CertificateConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateConfigurationException"/> class.
        /// </summary>
        public CertificateConfigurationException() : base(Messages.CertificateConfigurationText(), COMErrorCodes.CertificateConfigurationError) {}
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateConfigurationException"/> class.
        /// </summary>
        /// <param name="message">The error message</param>
        public CertificateConfigurationException(string message)
            : base(message, COMErrorCodes.CertificateConfigurationError) {}
    }

    /// <summary>
    /// Thrown when rid is expired.
    /// </summary>
    [Serializable]
    public class RidExpiredException : SSOClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RidExpiredException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected RidExpiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="RidExpiredException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        public RidExpiredException(string message)
            : base(message, COMErrorCodes.RidExpiredError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="RidExpiredException"/> class.
        /// </summary>
        public RidExpiredException()
            : base(Messages.RidExpiredText(), COMErrorCodes.RidExpiredError) {}
    }

    /// <summary>
    /// Thrown when unexpected server error has occurred.
    /// </summary>
    [Serializable]
    public class SSOUnexpectedErrorException : SSOClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SSOUnexpectedErrorException"/> class.
        /// </summary>
        public SSOUnexpectedErrorException()
            : base(Messages.UnexpectedErrorText(), COMErrorCodes.SSOUnexpectedError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOUnexpectedErrorException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        public SSOUnexpectedErrorException(string message)
            : base(message, COMErrorCodes.SSOUnexpectedError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOUnexpectedErrorException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="innnerException">
        /// The inner exception.
        /// </param>
        public SSOUnexpectedErrorException(string message, Exception innnerException)
            : base(message, innnerException) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOUnexpectedErrorException"/> class.
        /// </summary>
        /// <param name="innnerException">
        /// The inner Exception.
        /// </param>
        public SSOUnexpectedErrorException(Exception innnerException)
            : base(Messages.UnexpectedErrorText(), innnerException) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOUnexpectedErrorException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        public SSOUnexpectedErrorException(string message, Error error)
            : base(message, COMErrorCodes.SSOUnexpectedError, error)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOUnexpectedErrorException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected SSOUnexpectedErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when login or password is wrong.
    /// </summary>
    [Serializable]
    public class InvalidCredentialsException : SSOClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCredentialsException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected InvalidCredentialsException(SerializationInfo info, StreamingContext context)
            : base(info, context) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCredentialsException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        public InvalidCredentialsException(string message)
            : base(message, COMErrorCodes.InvalidCredentialsError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidCredentialsException"/> class.
        /// </summary>
        public InvalidCredentialsException()
            : base(Messages.InvalidCredentialsText(), COMErrorCodes.InvalidCredentialsError) {}
    }

    /// <summary>
    ///     Exception base for SSO client library.
    /// </summary>
    [Serializable]
    public abstract class SSOClientException : ClientException 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SSOClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="errCode">
        /// The error code.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        protected SSOClientException(string message, int errCode, Error error)
            : base(message, errCode, error)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="SSOClientException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected SSOClientException(SerializationInfo info, StreamingContext context) : base(info, context) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        protected SSOClientException(string message)
            : base(message, COMErrorCodes.SSOGeneralError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="innnerException">
        /// The inner exception.
        /// </param>
        protected SSOClientException(string message, Exception innnerException)
            : base(message, innnerException) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="errCode">
        /// The error code.
        /// </param>
        protected SSOClientException(string message, int errCode)
            : base(message, errCode) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOClientException"/> class.
        /// </summary>
        protected SSOClientException()
            : base(Messages.GeneralErrorText(), COMErrorCodes.SSOGeneralError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="SSOClientException"/> class.
        /// </summary>
        /// <param name="errCode">
        /// The error code.
        /// </param>
        protected SSOClientException(int errCode)
            : base(Messages.GeneralErrorText(), errCode) {}
    }

}
