// LayoutRestoreException: declared nowhere in the first commit; LayoutHelper shows it when a saved layout cannot be
// restored (its text is LayoutRestoreExceptionResources.LayoutExceptionMessage, the cause is kept as the inner exception).
using System;

namespace Optima.Common.View.WinForms.Settings.Common
{
    public class LayoutRestoreException : Exception
    {
        public LayoutRestoreException(Exception innerException)
            : base(Priteno.Common.View.WinForms.ViewResources.LayoutRestoreExceptionResources.LayoutExceptionMessage, innerException)
        {
        }
    }
}
