using System;
using System.Data.Common;

namespace Optima.Common.DataAccess.Exceptions
{
    /// <summary>
    /// Raised when a list query built with the user's customised columns or queries fails; the
    /// database error is the inner exception.
    /// </summary>
    public class CustomizedQueryException : Exception
    {
        public CustomizedQueryException(DbException innerException)
            : base(innerException?.Message, innerException)
        {
        }
    }
}
