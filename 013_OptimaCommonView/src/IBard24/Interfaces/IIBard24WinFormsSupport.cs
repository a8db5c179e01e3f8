using System;

namespace Optima.Common.View.IBard24.Interfaces
{
    public interface IIBard24WinFormsSupport : IIBard24Initializable
    {
        /// <summary>
        /// Pobranie pliku z iBard24 do katalogu tymczasowego użytkownika.
        /// </summary>
        /// <param name="iBardId">ID pliku w iBard24</param>
        /// <param name="iBardPath">Ścieżka pliku w iBard24</param>
        /// <returns>Ścieżka pliku na dysku lokalnym</returns>
        string DownloadFile(long iBardId, string iBardPath);

        /// <summary>
        /// Overloads look a file up by name in a folder, by full path or by id.
        /// </summary>
        bool FileExists(string fileName, string currentFolderName);
        bool FileExists(string iBard24Path);
        bool FileExists(Int64 iBard24Id);

        /// <summary>
        /// Returns a file name that does not clash with files in the folder.
        /// </summary>
        string CheckFileNameDuplicate(string fileName, string currentFolderName);

        string CurrentFolderName { get; }
        IView ParentView { get; }
        /// <summary>
        /// Checks write rights to the folder; viewMessage controls whether the user is told when it
        /// fails.
        /// </summary>
        bool CheckFolderWritePrivilage(string folderName, bool viewMessage = true);

        /// <summary>
        /// Unlike the saving interface, this deletes the local file by default.
        /// </summary>
        void SaveFile(string localPath, string destinationPath, bool deleteLocalFile = true);
        string CurrentFolderNameETeczka(string _sPath);
        string FindUniqueFileName(string ocrFolder, string fileName, string fileExt);
        string GetSelectedPath(Common.FilePickerMode pickerMode, string fileName = "");
        /// <summary>
        /// Maps a selected path to its iBard24 id.
        /// </summary>
        long GetIbardId(string selectedPath);
    }
}
