namespace Optima.Common.View.Common
{
    public enum FilePickerMode
    {
        /// <summary>
        /// Mode of the file picker: open, save or choose a folder.
        /// </summary>
        OpenFile,
        SaveFile,
        ChooseDirectory
    }
}
