// ControlSettingContextMode: declared nowhere in the first commit; AllBaseSheet's designer gives its file pickers this
// context (OpMultiSourceFilePicker.ContextMode, an int: 0 where no context is set, as in ConfigSheet).
namespace Optima.Common.View.WinForms.Settings.View
{
    public enum ControlSettingContextMode
    {
        MultipleConnections = 1
    }
}
