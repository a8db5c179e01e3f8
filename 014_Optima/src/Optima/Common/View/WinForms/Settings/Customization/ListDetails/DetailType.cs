/*
 * Marks a list detail as a field (0) or a list (1).
 */
namespace Optima.Common.View.WinForms.Settings.Customization.ListDetails
{
    public enum DetailType
    {
        Field = 0,
        List = 1
    }
}
