// ListCustomizationInfoFormatException: missing from the first commit; written from its one caller,
// ListCustomizationInfo.FromXml, which wraps the InvalidOperationException of a stored list
// customization that cannot be read back.
using System;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public class ListCustomizationInfoFormatException : Exception
    {
        public ListCustomizationInfoFormatException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }
    }
}
