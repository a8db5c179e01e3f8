namespace Dalnerix.SSO.Client.Exceptions.CSM
{
    using App.Strings;
    using AutoLogonTokens;
    using Dalnerix.SSO.Client.Communication.Responses;
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    ///     The wrong avatar size exception.
    /// </summary>
    [Serializable]
    public class InvalidAvatarSizeException : CSMClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidAvatarSizeException"/> class.
        /// </summary>
        public InvalidAvatarSizeException() : base(string.Format(StringDecoder.GetString143(), string.Join(StringDecoder.GetString144(), AvatarSizes.AllowedAvatarSizes.Select(b=>b.ToString()).ToArray())), COMErrorCodes.CSMInvalidAvatarSizeError) {}
        
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidAvatarSizeException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        public InvalidAvatarSizeException(string message)
            : base(message, COMErrorCodes.CSMInvalidAvatarSizeError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidAvatarSizeException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        public InvalidAvatarSizeException(string message, Error error)
            : base(message, COMErrorCodes.CSMInvalidAvatarSizeError, error) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidAvatarSizeException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        public InvalidAvatarSizeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    ///     The CSM unexpected error exception.
    /// </summary>
    [Serializable]
    public class CSMUnexpectedErrorException : CSMClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSMUnexpectedErrorException"/> class.
        /// </summary>
        public CSMUnexpectedErrorException()
            : base(Messages.UnexpectedErrorText(), COMErrorCodes.CSMUnexpectedError) {}
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CSMUnexpectedErrorException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        public CSMUnexpectedErrorException(string message)
            : base(message, COMErrorCodes.CSMUnexpectedError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSMUnexpectedErrorException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="innerException">
        /// The inner exception.
        /// </param>
        public CSMUnexpectedErrorException(string message, Exception innerException)
            : base(message, innerException) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="CSMUnexpectedErrorException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        public CSMUnexpectedErrorException(string message, Error error)
            : base(message, COMErrorCodes.CSMUnexpectedError, error) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="CSMUnexpectedErrorException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        public CSMUnexpectedErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Thrown when image is too large or its format or resolution are wrong.
    /// </summary>
    [Serializable]
    public class InvalidAvatarException : CSMClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidAvatarException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        public InvalidAvatarException(string message)
            : base(message, COMErrorCodes.CSMInvalidAvatarError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidAvatarException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        public InvalidAvatarException(string message, Error error) : base(message, COMErrorCodes.CSMInvalidAvatarError, error) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidAvatarException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        public InvalidAvatarException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    }

    /// <summary>
    /// Thrown when user for given login is not found.
    /// </summary>
    [Serializable]
    public class UserNotFoundException : CSMClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserNotFoundException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="error">
        /// The error.
        /// </param>
        public UserNotFoundException(string message, Error error)
            : base(message, COMErrorCodes.CSMUserNotFoundError, error) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="UserNotFoundException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        public UserNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context) {}
    }

    /// <summary>
    ///     Base exception for client library handling CSM module.
    /// </summary>
    [Serializable]
    public abstract class CSMClientException : ClientException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSMClientException"/> class.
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
        protected CSMClientException(string message, int errCode, Error error)
            : base(message, errCode, error)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CSMClientException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected CSMClientException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSMClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        protected CSMClientException(string message)
            : base(message, COMErrorCodes.CSMGeneralError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="CSMClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="innerException">
        /// The inner exception.
        /// </param>
        protected CSMClientException(string message, Exception innerException)
            : base(message, innerException) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="CSMClientException"/> class.
        /// </summary>
        /// <param name="message">
        /// The error message.
        /// </param>
        /// <param name="errCode">
        /// The error code.
        /// </param>
        protected CSMClientException(string message, int errCode)
            : base(message, errCode) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="CSMClientException"/> class.
        /// </summary>
        protected CSMClientException()
            : base(Messages.CSMGeneralErrorText(), COMErrorCodes.CSMGeneralError) {}

        /// <summary>
        /// Initializes a new instance of the <see cref="CSMClientException"/> class.
        /// </summary>
        /// <param name="errCode">
        /// The error code.
        /// </param>
        protected CSMClientException(int errCode)
            : base(Messages.CSMGeneralErrorText(), errCode) {}
    }
}
