// The part of FormFrameExtensions holding WindowLongIndex, missing from the first commit: the GetWindowLong
// index its callers pass, with the Win32 value.
namespace FormFrameMetrics
{
    internal static partial class FormFrameExtensions
    {
        public enum WindowLongIndex
        {
            GWL_STYLE = -16
        }
    }
}
