// PickerContextMode: declared nowhere in the first commit; KSeFCerificateOfflineView's designer gives its two file pickers
// this context (OpMultiSourceFilePicker.ContextMode, an int that no code reads). Only the member the designer names.
namespace Optima.Common.View.WinForms.Controls
{
    public enum PickerContextMode
    {
        Private
    }
}
