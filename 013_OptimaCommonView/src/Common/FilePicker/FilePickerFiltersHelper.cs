/*
 * Builds the filter string for a file picker from a list of description/pattern entries chosen by
 * mode, with FileFilterMode.Default used at construction. InitializeFilters replaces the whole
 * list on each call, and FileFilter joins the current entries into one pipe-separated string.
 */
using System.Collections.Generic;
using System.Text;

namespace Optima.Common.View.Common.FilePicker
{
    public class FilePickerFiltersHelper
    {
        private IList<string> _fileFilters;

        public FilePickerFiltersHelper()
        {
            // Fills the list at construction so FileFilter has entries to read; the default mode
            // gives the PDF, graphics and all-files entries.
            InitializeFilters(FileFilterMode.Default);
        }

        public void InitializeFilters(FileFilterMode filterMode)
        {
            // OcrFiles and Teczki have their own lists and return early; every other mode takes
            // the general list below, where only AddOfficeFiles puts the Word and Excel entries
            // first.
            if (filterMode == FileFilterMode.OcrFiles)
            {
                SetOcrFilters();
                return;
            }
            if (filterMode == FileFilterMode.Teczki)
            {
                SetTeczkiFilters();
                return;
            }
            bool withOfficeFiles = filterMode == FileFilterMode.AddOfficeFiles;

            _fileFilters = new List<string>();
            if (withOfficeFiles)
            {
                // Each entry is a label followed by its patterns, with '|' between the label and
                // the patterns and ';' between individual patterns.
                _fileFilters.Add(Properties.Resources.FilePickerFiltersHelper_Dokumenty_programu_Word + " (*.doc, *.docm, *.docx)|*.doc;*.docm;*.docx");
                _fileFilters.Add(Properties.Resources.FilePickerFiltersHelper_Dokumenty_programu_Excel + " (*.xls, *.xlsm, *.xlsx, *.xlsb)|*.xls;*.xlsm;*.xlsx;*.xlsb");
            }
            _fileFilters.Add(Properties.Resources.FilePickerFiltersHelper_Pliki_PDF + " (*.pdf)|*.pdf");
            _fileFilters.Add(Properties.Resources.FilePickerFiltersHelper_Pliki_graficzne + " (*.bmp, *.gif, *.png, *.jpg)|*.bmp;*.gif;*.png;*.jpg;*.jpeg");
            _fileFilters.Add(Properties.Resources.FilePickerFiltersHelper_Wszystkie_pliki + " (*.*)|*.*");
        }

        private void SetTeczkiFilters()
        {
            _fileFilters = new List<string>
            {
                Properties.Resources.FilePickerFiltersHelper_Pliki_PDF + " (*.pdf)|*.pdf"
            };
        }

        private void SetOcrFilters()
        {
            _fileFilters = new List<string>
            {
                Properties.Resources.FilePickerFiltersHelper_Pliki_PDF + " (*.pdf)|*.pdf",
                Properties.Resources.FilePickerFiltersHelper_Pliki_jpg + " (*.jpg)|*.jpg;*.jpeg",
                Properties.Resources.FilePickerFiltersHelper_Pliki_pdf_i_jpg + " (*.pdf, *.jpg)|*.pdf;*.jpg;*.jpeg",
                Properties.Resources.FilePickerFiltersHelper_Pliki_TIFF + " (*.tiff)|*.tiff",
                Properties.Resources.FilePickerFiltersHelper_Pliki_PNG + "  (*.png)|*.png",
                Properties.Resources.FilePickerFiltersHelper_Wszystkie_pliki + " (*.*)|*.*",
            };
        }

        public string FileFilter
        {
            get
            {
                StringBuilder sBuilder = new StringBuilder();
                string separator = "";

                // A '|' goes between entries but not before the first; for example, entries
                // "A|*.a" and "B|*.b" give "A|*.a|B|*.b", and the single Teczki entry comes back
                // unchanged.
                for (int i = 0; i < _fileFilters.Count; i++)
                {
                    var f = _fileFilters[i];

                    sBuilder.AppendFormat("{0}{1}", separator, f);
                    separator = "|";
                }
                return sBuilder.ToString();
            }
        }
    }
}
