// ValidationCancelException: declared nowhere in the first commit; BindingManager reads it. Thrown from a binding's
// parse/format handler to cancel the value change quietly: the binding manager shows no error for it.
using System;

namespace Optima.Common.View.WinForms
{
    public class ValidationCancelException : Exception
    {
        public ValidationCancelException()
        {
        }

        public ValidationCancelException(string message)
            : base(message)
        {
        }
    }
}
