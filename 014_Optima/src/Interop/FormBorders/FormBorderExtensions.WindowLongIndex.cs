// The part of FormBorderExtensions holding WindowLongIndex, missing from the first commit: the
// GetWindowLongPtr index its callers pass, with the Win32 value.
namespace Interop.FormBorders
{
    internal static partial class FormBorderExtensions
    {
        public enum WindowLongIndex
        {
            GWL_STYLE = -16
        }
    }
}
