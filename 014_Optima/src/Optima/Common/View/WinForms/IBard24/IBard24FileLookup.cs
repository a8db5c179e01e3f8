using System;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.Common;
using Optima.Common.View.IBard24.FileLookup;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.Logic.IBard24;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Optima.Common.View.WinForms.IBard24
{
    /// <summary>
    /// Udostępnia metodę do pobrania ścieżki pliku/folderu poprzez wybór w widoku
    /// </summary>
    public class IBard24FileLookup
    {
        /// <summary>
        /// Pozwala na wybór ścieżki do pliku/katalogu. Jeśli podobrany element jest pustym stringiem lub
        /// nie jest plikiem/katalogiem lub użytkownik zrezygnował, funkcja zwraca <see cref="String.Empty" />
        /// </summary>
        /// <param name="parentForm">Kontrolka nadrzędna</param>
        /// <param name="fileViewer">Wskazuje, czy będzie prezentowany podgląd plików, czy odpowiednio tylko katalogów</param>
        public string GetSelectedPath(IOpForm parentForm, bool fileViewer)
        {
            // fileViewer true maps to OpenFile and false to ChooseDirectory; neither case passes a
            // default file name.
            return GetSelectedPath(parentForm, string.Empty, fileViewer ? FilePickerMode.OpenFile : FilePickerMode.ChooseDirectory);
        }

        /// <summary>
        /// Pozwala na wybór ścieżki do pliku/katalogu. Jeśli podobrany element jest pustym stringiem lub
        /// nie jest plikiem/katalogiem lub użytkownik zrezygnował, funkcja zwraca <see cref="String.Empty" />
        /// </summary>
        /// <param name="parentForm">Kontrolka nadrzędna</param>
        /// <param name="fileName">Ustawia domyślną nazwę pliku</param>
        /// <param name="mode">Ustawia tryb wyświetlania i wyboru plików</param>
        public string GetSelectedPath(IOpForm parentForm, string fileName, FilePickerMode mode)
        {
            // If the starter fails to initialize, no dialog is shown and the empty string comes
            // back, just as on cancel.
            if (!new IBard24Starter(parentForm).Initialize(string.Empty, string.Empty))
                return string.Empty;

            string result;
            // The view is disposed at the end of this block, so SelectedPath is read inside it.
            using (var lookupForm = new IBard24FileLookupView(parentForm.Context, Optima.Common.Logic.IBard24.IBard24.RootFolderPath, mode))
            {
                lookupForm.FileName = fileName;

                // When parentForm is not a Form the cast gives null and the dialog opens without
                // an owner.
                var form = parentForm as Form;
                result = lookupForm.ShowDialog(form) == DialogResult.OK
                         ? lookupForm.SelectedPath
                         : string.Empty;
            }

            return result;
        }
    }
}
