/*
 * Exception subclass that carries a message and an optional inner exception. Both constructors are
 * internal, so only this assembly and any friend assemblies can create one.
 */
using System;

namespace Optima.Common.Logic.Wydruki.Web.sPrint.Exceptions
{
    public class SPrintOperationFailedException : Exception
    {
        internal SPrintOperationFailedException(string message) : base(message)
        {
        }

        internal SPrintOperationFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
