/*
 * Declares an empty public class with no members or behavior.
 */
namespace Optima.Common.View.WinForms.Settings.Additional
{
    public class ColumnChoiceCustomizationSettingsInfo
    {
    }
}
