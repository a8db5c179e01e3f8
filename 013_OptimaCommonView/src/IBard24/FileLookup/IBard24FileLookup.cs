/*
 * Supplies folder and file lists from IBard24FileService to a remote-file browsing view. The
 * presenter lazily creates one IBard24FileLookupItems holder and runs each fetch inside
 * LogManager.StartOpenWait, with a wait message chosen by mode. A missing result becomes an empty
 * list. ItemWasChoosen maps the item picked in the view to the string handed back.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.Logic.IBard24;
using Optima.Common.View.IBard24.Login;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.IBard24.FileLookup
{
    public class IBard24FileLookupItems
    {
        /// <summary>
        /// Passed by ref to every service call, so the value a call leaves here is what the next
        /// call receives. This field is the only state shared between calls.
        /// </summary>
        private long _parentId;

        public IList<IBard24ItemInfo> PrepareFoldersList(string parentFolder, long parentId, bool openExistingFileMode)
        {
            // A new service object is created for each call, so nothing but _parentId carries over
            // between calls.
            return new IBard24FileService().GetFolders(parentFolder, parentId, ref _parentId, openExistingFileMode);
        }

        public IList<IBard24ItemInfo> PrepareItemsList(string parentFolder, long parentId, bool openExistingFileMode)
        {
            return new IBard24FileService().GetItems(parentFolder, parentId, ref _parentId, openExistingFileMode);
        }

        /// <summary>
        /// Does not read or change _parentId.
        /// </summary>
        public IList<IBard24ItemInfo> Files(string parentFolder)
        {
            return new IBard24FileService().GetFilesForTree(parentFolder);
        }
    }

    public class IBard24FileLookupPresenter : Presenter<IIBard24FileLookupView>
    {
        /// <summary>
        /// Created on first use by GetItems or GetItemsWithChildrenOf, so both methods share one
        /// _parentId.
        /// </summary>
        private IBard24FileLookupItems _ibardFileLookupItems;

        public IBard24FileLookupPresenter(IIBard24FileLookupView view)
            : base(view)
        { }

        /// <summary>
        /// Returns an empty string for anything that is not an IBard24ItemInfo, and, in file mode,
        /// for any item that is not a file. Otherwise it returns the item's FullPath, except that a
        /// root item yields its Description.
        /// </summary>
        public string ItemWasChoosen(object currentItem, bool fileMode)
        {
            var currentFolderInfo = currentItem as IBard24ItemInfo;
            if (currentFolderInfo == null)
                return string.Empty;
            if (fileMode && currentFolderInfo.Type != IBard24ItemType.File) // chcemy wybrać tylko plik
                return string.Empty;

            return (currentFolderInfo.Type != IBard24ItemType.Root) ? currentFolderInfo.FullPath : currentFolderInfo.Description;
        }

        public IList<IBard24ItemInfo> GetItems(string rootFolderName, bool openExistingFileMode)
        {
            string message = GetMessageForGetItems(openExistingFileMode);
            IList<IBard24ItemInfo> folders = null;
            // folders stays null if the delegate never assigns it, and that null is replaced with
            // an empty list on return.
            Context.LogManager.StartOpenWait(message,
                                () =>
                                  {
                                      if (_ibardFileLookupItems == null)
                                          _ibardFileLookupItems = new IBard24FileLookupItems();

                                      // The top-level request passes -1 as parentId, whereas child
                                      // requests pass the selected item's ID.
                                      folders = _ibardFileLookupItems.PrepareItemsList(rootFolderName, -1,
                                                                                 openExistingFileMode);
                                  });
            return folders ?? new List<IBard24ItemInfo>();
        }

        public IList<IBard24ItemInfo> GetItemsWithChildrenOf(object currentItem, bool openExistingFileMode)
        {
            if (_ibardFileLookupItems == null)
                _ibardFileLookupItems = new IBard24FileLookupItems();

            var folder = currentItem as IBard24ItemInfo;
            // A null or non-item selection falls back to the top-level listing with an empty
            // folder name.
            if (folder == null)
                return GetItems(string.Empty, openExistingFileMode);

            string message = GetMessageForGetItems(openExistingFileMode);
            IList<IBard24ItemInfo> folders = null;
            Context.LogManager.StartOpenWait(message,
                                () => folders = _ibardFileLookupItems.PrepareItemsList(folder.FullPath, folder.ID, openExistingFileMode));
            return folders ?? new List<IBard24ItemInfo>();
        }

        /// <summary>
        /// Receives the same open-existing-file flag as the other methods: false selects the
        /// folder-list message and true the file-list message.
        /// </summary>
        public string GetMessageForGetItems(bool fileMode)
        {
            if (!fileMode)
                return Optima.Common.View.Properties.Resources.IBard24FileLookupPresenter_Pobieranie_listy_folderow_z_serwera_IBARD;
            else
                return Optima.Common.View.Properties.Resources.IBard24FileLookupPresenter_Pobieranie_listy_plikow_z_serwera_IBARD;
        }
    }
}
