/*
 * How a control's settings are persisted. SameAsParentView is the zero default.
 */
namespace Optima.Common.View.WinForms.Settings.View
{
    public enum ControlSettingPersistenceMode
    {
        SameAsParentView,
        Never,
        Always,
        PersistSameValueAsWasRestored,
        Ignore
    }
}
