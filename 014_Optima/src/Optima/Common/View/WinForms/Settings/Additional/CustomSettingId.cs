/*
 * Identifies each kind of per-view custom setting, from control availability to list
 * customization. Values start at 1 and follow declaration order, so inserting a member renumbers
 * every member after it.
 */
namespace Optima.Common.View.WinForms.Settings.Additional
{
    public enum CustomSettingId
    {
        Availability = 1,
        Visibility,
        ServerMode,
        MaxLen,
        RexExp,
        TabPageAccesibility,
        ToolTip,
        Requirement,
        ColumnChoice,
        AllowShowColumn,
        ColumnVisibility,
        ColumnRequirement,
        ColumnVisibilityChanged,
        RibbonItemAvailability,
        RibbonItemVisibility,
        Tabulator,
        ListCustomization,
        ListCustomizationAvailability
    }
}
