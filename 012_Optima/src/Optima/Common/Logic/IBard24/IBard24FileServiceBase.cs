using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using log4net;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using IBARDConnector;
using static System.Environment;

namespace Optima.Common.Logic.IBard24
{
    /// <summary>
    /// Builds flat and tree item lists and wraps file operations; each public call creates its own
    /// IBard24 connector.
    /// </summary>
    public class IBard24FileServiceBase
    {
        private readonly ILog Log;

        public IBard24FileServiceBase()
        {
            Log = LogManager.GetLogger(typeof(IBard24FileServiceBase));
        }

        /// <summary>
        /// Pobiera kolekcję IBard24ItemInfo na podstawie zadanej ścieżki
        /// </summary>
        /// <param name="exploredFolderFullPath">pelna sciezka do folderu</param>
        /// <param name="exploredFolderID">id wybranegho folderu</param>
        /// <param name="id"> // Pozycja id - modyfikowany parametr </param>
        /// <param name="openExistingFileMode">Tryb przeglądania otwierania istniejącego pliku. True - tryb otwierania. False - wybór plików.</param>
        /// <returns>Kolekcja IBard24ItemInfo</returns>
        public List<IBard24ItemInfo> GetItems(string exploredFolderFullPath, long exploredFolderID, ref long id,
            bool openExistingFileMode)
        {
            var result = new List<IBard24ItemInfo>();

            // Mechanizm pobierania informacji o plikach i folderach w formie płaskiej
            if (exploredFolderFullPath.IsNullOrBlank())
            {
                return result;
            }

            IBard24 iBard24 = new IBard24();

            int depth = 0;

            // -1 means "start at the root": the root entry is added first, and the returned id
            // becomes the parent of the folders listed next.
            if (exploredFolderID == -1)
            {
                exploredFolderID = GetRootFolder(result, ref id, depth, exploredFolderFullPath, iBard24, false);
            }

            // After a root entry is added, id holds RootFolderID; if that is greater than 0 the
            // children sit one level deeper, so they come at depth 2.
            if (id > 0)
            {
                depth++;
            }

            var folders = iBard24.GetFolders(exploredFolderID, exploredFolderFullPath);

            if (folders == null)
            {
                return result;
            }

            depth++;

            for (var i = 0; i < folders.Length; i++)
            {
                IBardFolderInfo folder = folders[i];

                // Dodajemy foldery tylko do których mamy prawo zapisu jeżeli nie otwieramy
                if (openExistingFileMode || folder.HasWritePrivilege)
                {
                    // Folders keep their server Id here, but the files added after them get ids
                    // counted up from the ref id, so the two id ranges can overlap.
                    result.Add(new IBard24ItemInfo(folder.IsRoot, folder.Id, exploredFolderID,
                        depth, IBard24ItemType.Folder, folder.Path, true));
                }
            }

            // dodajemy pliki jeżeli otwieranie otwarcie istniejącego pliku
            if (openExistingFileMode)
            {
                // The ref id advances by the number of files, so a later call continues numbering
                // where this one stopped.
                id = GetFilesInPath(result, exploredFolderID, id, depth, iBard24, exploredFolderFullPath);
            }

            return result;
        }

        private long GetFilesInPath(List<IBard24ItemInfo> result, long exploredFolderID, long id, int depth, IBard24 iBard24, string exploredFolderFullPath)
        {
            var files = iBard24.GetFiles(exploredFolderID, exploredFolderFullPath);
            var newDepth = depth + 1;

            for (int i = 0; i < files.Length; i++)
            {
                // The ids are assigned in sequence, not taken from the server: with id=5 and 3
                // files they are 6, 7 and 8.
                result.Add(new IBard24ItemInfo(false, ++id, exploredFolderID,
                    newDepth, IBard24ItemType.File, files[i].Path, false));
            }

            return id;
        }

        private long GetFilesInPath(List<IBard24ItemInfo> result, long exploredFolderID, long id, int depth, IBard24 iBard24, IBardFolderInfo folder)
        {
            var files = iBard24.GetFiles(folder);
            var newDepth = depth + 1;

            for (int i = 0; i < files.Length; i++)
            {
                result.Add(new IBard24ItemInfo(false, ++id, exploredFolderID,
                    newDepth, IBard24ItemType.File, files[i].Path, false));
            }

            return id;
        }

        public List<IBard24ItemInfo> GetFolders(string rootFolder, long parentId, ref long id, bool openExistingFileMode)
        {
            var result = new List<IBard24ItemInfo>();

            // Mechanizm pobierania informacji o plikach i folderach w formie płaskiej
            if (rootFolder.IsNullOrBlank())
                return result;

            IBard24 iBard24 = new IBard24();

            int depth = 0;

            if (parentId == -1)
                parentId = GetRootFolder(result, ref id, depth, rootFolder, iBard24, false);

            if (id > 0)
                depth++;

            FillResult(ref result, parentId, ref id, depth, rootFolder, iBard24, openExistingFileMode);

            return result;
        }

        private void FillResult(ref List<IBard24ItemInfo> result, long parentId, ref long id, int depth, string rootFolder, IBard24 iBard24, bool openExistingFileMode)
        {
            // A null path lists the session root, but the public callers already return early on a
            // blank path, so from them this branch is not reached.
            IBardFolderInfo[] folders = rootFolder == null ? iBard24.GetRootSubfolders() : iBard24.GetFolders(rootFolder);

            // Foldery nie zostały odczytane - nic nie wyświetlaj
            if (folders == null)
                return;

            depth++;

            for (int i = 0; i < folders.Length; i++)
            {
                IBardFolderInfo info = folders[i];
                // Dodajemy foldery tylko do których mamy prawo zapisu
                if (info.HasWritePrivilege)
                    result.Add(new IBard24ItemInfo(false, ++id, parentId, depth,
                                                     IBard24ItemType.Folder, info.Path, true));
            }
        }

        #region Tree data

        /// <summary>
        /// Pobiera kolekcję IBard24ItemInfo, tylko dla mechanizmu drzewa (bez plików), podane punktu głównego. Uwzględnia poziom głębokość katalogów
        /// </summary>
        /// <param name="rootFolder">pelna ścieżka do katalogu głównego, jeżeli null to głównym katalogiem jest root sesji iBard</param>
        /// <returns>Kolekcja IBard24ItemInfo IList</returns>
        public IList<IBard24ItemInfo> GetFoldersForTree(string rootFolder)
        {
            var result = new List<IBard24ItemInfo>();

            if (rootFolder.IsNullOrBlank())
                return result;

            IBard24 iBard24 = new IBard24();
            long id = 0;
            int depth = 0;
            long parentId = GetRootFolder(result, ref id, depth, rootFolder, iBard24, false);

            if (id > 0)
                depth++;

            ExtendTreeData(ref result, parentId, ref id, depth, rootFolder, iBard24, false);
            return result;
        }

        /// <summary>
        /// Metoda obsługująca rekurencję dla mechanizmu drzewa
        /// </summary>
        /// <param name="result">Tablica wyników</param>
        /// <param name="parentId">Identyfikator rodzica</param>
        /// <param name="id">Identyfikator elementu</param>
        /// <param name="depth">Głębokość katalogów</param>
        /// <param name="rootFolder">Główny katalog / null</param>
        /// <param name="iBard24">iBard24 dostęp do iBard24</param>
        private void ExtendTreeData(ref List<IBard24ItemInfo> result,
                                    long parentId, ref long id,
                                    int depth, string rootFolder, IBard24 iBard24, bool asFile)
        {
            // A null result means the folders could not be read; the subtree is then left out and
            // no error is raised.
            IBardFolderInfo[] folders = rootFolder == null ? iBard24.GetRootSubfolders() : iBard24.GetFolders(rootFolder);

            // Foldery nie zostały odczytane - nic nie wyświetlaj
            if (folders == null)
                return;

            depth++;

            for (int i = 0; i < folders.Length; i++)
            {
                IBardFolderInfo info = folders[i];
                // Dodajemy foldery tylko do których mamy prawo zapisu
                if (info.HasWritePrivilege)
                {
                    // ++id before the recursion: this folder's id becomes the parent of its
                    // children.
                    result.Add(new IBard24ItemInfo(false, ++id, parentId, depth,
                                                    IBard24ItemType.Folder, info.Path, true));
                    var folderId = id;

                    if (asFile)
                    {
                        var files = iBard24.GetFiles(info);
                        // The folder's id is captured before the file ids advance id, so the files
                        // point to the folder and not to one another.
                        var currParentId = id;
                        var newDepth = depth + 1;
                        for (var j = 0; j < files.Length; j++)
                        {
                            result.Add(new IBard24ItemInfo(false, ++id, currParentId,
                                newDepth, IBard24ItemType.File, files[j].Path, false));
                        }
                    }

                    // After any files have been added, id holds the last file id, so the folder
                    // id captured earlier is passed as the parent of the subfolders.
                    ExtendTreeData(ref result, folderId, ref id, depth, info.Path, iBard24, asFile);
                }
            }
        }

        /// <summary>
        /// Pobiera kolekcję IBard24ItemInfo, tylko dla mechanizmu drzewa. Uwzględnia poziom głębokość katalogów
        /// </summary>
        /// <param name="rootFolder">pelna ścieżka do katalogu głównego, jeżeli null to głównym katalogiem jest root sesji iBard</param>
        /// <returns>Kolekcja IBard24ItemInfo IList</returns>
        public IList<IBard24ItemInfo> GetFilesForTree(string rootFolder)
        {
            var result = new List<IBard24ItemInfo>();

            if (rootFolder.IsNullOrBlank())
                return result;

            IBard24 iBard24 = new IBard24();
            long id = 0;
            int depth = 0;
            long parentId = GetRootFolder(result, ref id, depth, rootFolder, iBard24, true);

            // Jeżeli nie root to zwiększ głębokość
            if (id > 0)
                depth++;

            ExtendTreeData(ref result, parentId, ref id, depth, rootFolder, iBard24, true);
            return result;
        }
        #endregion

        private long GetRootFolder(ICollection<IBard24ItemInfo> result, ref long id,
                            int depth, string rootFolder, IBard24 iBard24, bool asFile)
        {
            long rootFolderID = 0;
            // Only an empty list receives the root entry; on a non-empty list this returns 0 and
            // id is left unchanged.
            if (result.Count == 0)
            {
                id = IBard24.RootFolderID;
                rootFolderID = id;
                result.Add(new IBard24ItemInfo(true, id, 0, 0,
                                                IBard24ItemType.Root, string.IsNullOrEmpty(rootFolder) ? "iBard24" : rootFolder, false));

                if (asFile)
                {
                    var files = iBard24.GetFiles(rootFolder);
                    var newDepth = depth + 1;
                    for (var j = 0; j < files.Length; j++)
                    {
                        // Root files keep their server Ids, unlike the counted ids given to files
                        // deeper down, so they can clash with folder ids.
                        result.Add(new IBard24ItemInfo(false, files[j].Id, rootFolderID,
                            newDepth, IBard24ItemType.File, files[j].Path, false));
                    }
                }
            }
            return rootFolderID;
        }        

        /// <summary>
        /// Pobiera plik z iBard'a.
        /// </summary>
        public string DownloadToTarget(long iBardId, string iBardPath, string localFileName = "", string _sTargetPath = "")
        {
            string sTargetPath = _sTargetPath;
            if (sTargetPath.IsNullOrEmpty())
            {
                sTargetPath = PathHelper.GetTempPathWithCreateIfDoesNotExist();
            }
            string fileName = IBard24Path.FileName(iBardPath);
            if (localFileName.IsNullOrEmpty())
                localFileName = Path.Combine(sTargetPath, fileName);
            try
            {
                // Any old local copy is removed first; if it is locked, the download goes to a
                // unique name in the temp folder, even when a target path was given.
                FileHelper.DeleteFile(localFileName, false);
            }
            catch (IOException )
            {
                localFileName = FileHelper.UniqueFileName(PathHelper.GetTempPathWithCreateIfDoesNotExist(), fileName, Path.GetExtension(fileName));
            }

            IBard24 iBard24 = new IBard24();
            try
            {
                // An id of 0 means "look it up by path", which costs one extra server call.
                if (iBardId == 0)
                    iBardId = iBard24.GetFileId(iBardPath);
                iBard24.DownloadEx(iBardId, localFileName);
            }
            catch (FileNotFoundException ex)
            {
                // FileNotFoundException is caught before IOException because it derives from it;
                // in the other order this branch would never be reached.
                throw new OptimaMessageException(OptimaMessageId.IBardDocumentNotPresent, ex);
            }
            catch (IOException ex)
            {
                throw new OptimaMessageException(OptimaMessageId.IBardDocumentNotRead, ex);
            }
            return localFileName;
        }

        /// <summary>
        /// Pobiera plik z iBard'a. 
        /// Jeżeli localFileName jest puste to plik zostanie pobrany do PathHelper.GetTempPathWithCreateIfDoesNotExist() z nazwą pliku z iBard'a
        /// </summary>
        public string Download(long iBardId, string iBardPath, string localFileName = "")
        {
            string fileName = IBard24Path.FileName(iBardPath);
            if (localFileName.IsNullOrEmpty())
                localFileName = Path.Combine(PathHelper.GetTempPathWithCreateIfDoesNotExist(), fileName);
            try
            {
                // The same replace-or-rename rule as in DownloadToTarget, but always in the temp
                // folder.
                FileHelper.DeleteFile(localFileName, false);
            }
            catch (IOException )
            {
                localFileName = FileHelper.UniqueFileName(PathHelper.GetTempPathWithCreateIfDoesNotExist(), fileName, Path.GetExtension(fileName));
            }

            IBard24 iBard24 = new IBard24();
            try
            {
                if (iBardId == 0)
                    iBardId = iBard24.GetFileId(iBardPath);
                iBard24.DownloadEx(iBardId, localFileName);
            }
            catch (FileNotFoundException ex)
            {
                throw new OptimaMessageException(OptimaMessageId.IBardDocumentNotPresent, ex);
            }
            catch (IOException ex)
            {
                throw new OptimaMessageException(OptimaMessageId.IBardDocumentNotRead, ex);
            }

            return localFileName;
        }

        /// <summary>
        /// Sprawdza czy dany plik w iBard'zie
        /// </summary>        
        public bool FileExists(long iBard24Id)
        {
            return new IBard24().FileExists(iBard24Id);
        }

        /// <summary>
        /// Sprawdza czy dany plik w iBard'zie
        /// </summary>        
        public bool FileExists(string iBard24Path)
        {
            return new IBard24().FileExists(iBard24Path);
        }

        /// <summary>
        /// Sprawdza czy dany folder w iBard'zie
        /// </summary>
        /// <param name="iBard24Path">Ścieżka folderu</param>        
        public bool FolderExists(string iBard24Path)
        {
            return new IBard24().FolderExists(iBard24Path);
        }

        /// <summary>
        /// Pobiera informacje o folderze
        /// </summary>
        /// <param name="iBard24Path">Ścieżka folderu</param>
        /// <returns>Informacje o folderze</returns>
        public IBardFolderInfo FolderInfo(string iBard24Path)
        {
            if (iBard24Path.IsNullOrEmpty())
            {
                // An empty path gives a default struct with a null Path, not an exception.
                return new IBardFolderInfo();
            }

            var iBard24 = new IBard24();
            try
            {
                return iBard24.GetFolderInfo(iBard24Path);
            }
            catch (Exception ex)
            {
                // Every failure is logged and then returned as a default struct, so callers cannot
                // tell "missing" apart from a connection error.
                LogInfo("iBard24 folder nie istnieje: " + iBard24Path + NewLine + ex.FullDescription());
                return new IBardFolderInfo();
            }
        }

        private void LogInfo([Localizable(false)]string message)
        {
            Log.Info(message);
        }

        /// <summary>
        /// Kasuje liste plikow w iBard'zie
        /// </summary>        
        public void DeleteFiles(Dictionary<long, string> iBard24FilesToDrop)
        {
            var iBard24 = new IBard24();

            // The deletes run one by one with no rollback; an exception stops the loop, and files
            // already deleted stay deleted.
            foreach (KeyValuePair<long, string> keyValuePair in iBard24FilesToDrop)
            {
                iBard24.DeleteFile(keyValuePair.Key, keyValuePair.Value);
            }
        }


        /// <summary>
        /// Kasuje plik w iBard'zie
        /// </summary>
        /// <param name="iBard24Path">Ścieżka w iBard'zie</param>
        public void DeleteFile(string iBard24Path)
        {
            var iBard24 = new IBard24();
            iBard24.DeleteFile(iBard24Path);
        }

        /// <summary>
        /// Wysyła na serwer iBard24
        /// </summary>
        /// <param name="localPath">Ścieżka do pliku do wysłania</param>
        /// <param name="iBard24Path">Docelowa ścieżka iBard24</param>
        /// <returns>Id wysłanego pliku w iBard24</returns>
        public Int64 UploadFileEx(String localPath, String iBard24Path)
        {
            var iBard24 = new IBard24();
            return iBard24.UploadEx(localPath, iBard24Path);            
        }

        /// <summary>
        /// Udostępnia plik o podanym id wskazanemu odbiorcy.
        /// </summary>
        /// <param name="iBard24Id">Id pliku iBard24</param>
        /// <param name="shareToLogin">Login odbiorcy udostępnienia</param>
        /// <param name="sendEmail">Czy wysłać na skrzynkę </param>
        ///<returns>Link do udostępnionego pliku</returns>
        public String ShareFileTo(Int64 iBard24Id, String shareToLogin, bool sendEmail = false)
        {
            var iBard24 = new IBard24();
            return iBard24.ShareFileTo(iBard24Id, shareToLogin, sendEmail);
        }

        /// <summary>
        /// Zwraca link do pliku o podanym id pliku.
        /// </summary>
        /// <param name="iBard24Id">Id pliku iBard24</param>
        /// <returns>Link do udostępnionego pliku</returns>
        public string ShareFileOutside(long iBard24Id)
        {
            var iBard24 = new IBard24();
            return iBard24.ShareFileOutside(iBard24Id);
        }

        /// <summary>
        /// Sprawdza czy istnieje folder w iBard'zie o zadanej ścieżce - jeżeli nie istnieje to go tworzy, rekurencyjnie schodzi na dół
        /// i tworzy brakujące katalogi.
        /// </summary>
        /// <param name="iBard24Path">Ścieżka do folderu</param>
        public void CreateFolderIfNotExists(string iBard24Path)
        {
            if (FolderExists(iBard24Path))
                return;
            // forceCreate skips a second existence check, since it was just made.
            CreateNeededFolders(iBard24Path, true);
        }

        private void CreateNeededFolders(String iBard24Path, bool forceCreate = false)
        {
            // An empty path ends the recursion at the top of the path.
            if (iBard24Path.IsNullOrEmpty())
            {
                return;
            }

            if ((!forceCreate) && (FolderExists(iBard24Path)))
            {
                return;
            }

            var iBard24 = new IBard24();
            string relativeURL = iBard24Path;
            var parentFolderPath = IBard24Path.GetParentFolderName(relativeURL);

            // The parents are built from the top down through recursion before the leaf is
            // created.
            var parentFolderExists = FolderExists(parentFolderPath);
            if (!parentFolderExists)
                CreateNeededFolders(parentFolderPath, true);

            string newFolderName = IBard24Path.GetFileName(relativeURL);

            var parentFolder = FolderInfo(parentFolderPath);
            // A failed FolderInfo gives a null Path, so this check fails and the parent is created
            // again and read once more.
            if (!FolderExists(parentFolder.Path))
            {
                CreateNeededFolders(parentFolderPath, true);
                parentFolder = FolderInfo(parentFolderPath);
            }

            // If the parent still cannot be read, a default folder info is passed here.
            iBard24.CreateFolder(parentFolder, newFolderName);
        }
    }


}
