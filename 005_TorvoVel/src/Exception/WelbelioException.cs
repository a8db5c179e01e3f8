using System;

namespace TorvoVel.Exception
{
    /// <summary>
    /// Base exception type for the interface.
    /// </summary>
    public class WelbelioException : System.Exception
    {
        /// <summary>
        /// Stays 0 unless set through a constructor taking errorId.
        /// </summary>
        public int ErrorId;

        /// <summary>
        /// Returns ResponseObject as a string, so it can be shown in the log in a predictable way.
        /// </summary>
        public string GetResponseObjectString
        {
            // Null when there is no response; strings are returned as they are, other objects
            // through ToString.
            get
            {
                if (ResponseObject == null)
                {
                    return null;
                }

                if (ResponseObject is string objectString)
                {
                    return objectString;
                }

                return ResponseObject.ToString();
            }
        }

        /// <summary>
        /// Raw response object related to the error.
        /// </summary>
        public object ResponseObject;

        /// <summary>
        /// Marks the exception as a system error.
        /// </summary>
        public bool IsSystemError;

        /// <summary>
        /// Base type for the integration's own errors, holding error id, system flag and raw
        /// response.
        /// </summary>
        public WelbelioException()
        {
        }

        public WelbelioException(string message)
            : base(message)
        {
        }

        public WelbelioException(string message, System.Exception inner)
            : base(message, inner)
        {
        }

        public WelbelioException(string message, System.Exception inner, bool isSystemError)
            : base(message, inner)
        {
            IsSystemError = isSystemError;
        }

        public WelbelioException(string message, int errorId, bool isSystemError)
            : base(message)
        {
            ErrorId = errorId;
            IsSystemError = isSystemError;
        }
        
        public WelbelioException(string message, int errorId, bool isSystemError, System.Exception inner)
            : base(message, inner)
        {
            ErrorId = errorId;
            IsSystemError = isSystemError;
        }

        /// <summary>
        /// Returns rather than throws; the message refers to saving a shop order to the ERP.
        /// </summary>
        public static WelbelioException ThrowSystemException(System.Exception inner)
        {
            // Marked as a system error via the isSystemError argument.
            return new WelbelioException("Błąd systemowy podczas zapisu zamówienia pobranego ze sklepu do ERP.", inner, true);
        }
    }
}
