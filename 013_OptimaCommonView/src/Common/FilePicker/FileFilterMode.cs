/*
 * Four filter modes: Default, AddOfficeFiles, OcrFiles and Teczki.
 */
namespace Optima.Common.View.Common.FilePicker
{
    public enum FileFilterMode
    {
        Default,
        AddOfficeFiles,
        OcrFiles,
        Teczki
    }
}
