namespace Optima.Common.View.Common
{
    public enum FilePickerMode
    {
        /// <summary>
        /// Mode of the file picker: open, save or choose a folder.
        /// </summary>
        OpenFile,
        SaveFile,
        ChooseDirectory,
        Both // open or save (a dynamic parameter's FileDialog, 014 PrezentacjaKontrolkiAnaliz)
    }
}
