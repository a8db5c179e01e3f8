/*
 * Asks the user for an XML file to open or save and returns its path, or null on cancel. The
 * RDPFile dialogs are used when Optima access is available with a nonzero
 * UseDataFromTerminalClient, and either AlwaysLocalForNonCiv is off or CIV is set. Otherwise a
 * WinForms OpenFileDialog or SaveFileDialog is set up with the XML filter, a title and an initial
 * directory. SaveOpenFileChooser fixes the open or save direction and a resource title at
 * construction.
 */
using DevExpress.XtraEditors.DXErrorProvider;


using Optima.Common.Logic;

using RDPFileLib;

using System;
using System.IO;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public class FileChooser
    {
        #region Fields

        FileChooserMode mode;
        bool alwaysLocalForNonCiv = false;
        protected string title;

        #endregion

        #region Constructors

        public FileChooser()
        {
            Mode = FileChooserMode.Open;
        }

        public FileChooser(string title)
        {
            Mode = FileChooserMode.Open;
            this.title = title;
        }

        #endregion

        #region Properties

        public FileChooserMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public bool AlwaysLocalForNonCiv
        {
            get { return alwaysLocalForNonCiv; }
            set { alwaysLocalForNonCiv = value; }
        }

        #endregion

        public String GetXmlFileName(bool open)
        {
            IOptimaAccess opAccess = OptimaContext.Instance.OptimaAccess;

            // Example: with CIV false, UseDataFromTerminalClient 1 and AlwaysLocalForNonCiv true,
            // the condition fails and the local dialog opens.
            if ((opAccess != null) && (opAccess.Application.UseDataFromTerminalClient != 0) && (!AlwaysLocalForNonCiv || opAccess.CIV))
            {
                RDPFile rdp = new RDPFile();

                String filename = "";
                DialogResult res = DialogResult.Cancel;

                if (open)
                    res = rdp.ShowOpenFileDialog(out filename, String.Format(ViewResources.FileChooserResources.FileFilter, "(*.xml)|*.xml|", "(*.*)|*.*"), "");
                else
                    res = rdp.ShowSaveFileDialog(ref filename, String.Format(ViewResources.FileChooserResources.FileFilter, "(*.xml)|*.xml|", "(*.*)|*.*"));

                if (res == DialogResult.OK)
                    return filename;
                else
                    return null;
            }
            else
            {
                using (FileDialog fileChooser = open ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
                {
                    SetDefaultSettings(fileChooser);
                    // FileName is read before the using block disposes the dialog.
                    return fileChooser.ShowDialog() == DialogResult.OK ? fileChooser.FileName : null;
                }
            }
        }

        void SetDefaultSettings(FileDialog fileChooser)
        {
            fileChooser.Filter = String.Format(ViewResources.FileChooserResources.FileFilter, "(*.xml)|*.xml|", "(*.*)|*.*"); ;
            fileChooser.InitialDirectory = GetInitialDirectory();
            fileChooser.Title = title == null || title.Length <= 0 ? ViewResources.FileChooserResources.FileFilterTitle : title;
            fileChooser.DefaultExt = "xml";
        }

        String GetInitialDirectory()
        {
            IOptimaAccess opAccess = OptimaContext.Instance.OptimaAccess;
            if (opAccess != null)
            {
                // CIV takes precedence over the terminal-session rule below and returns the Z:
                // root.
                if (opAccess.CIV)
                {
                    return "Z:\\";
                }

                // For a local dialog inside a terminal session with AlwaysLocalForNonCiv set, the
                // initial directory is left empty, so the dialog picks its own start folder.
                if (AlwaysLocalForNonCiv && SystemInformation.TerminalServerSession)
                {
                    return String.Empty;
                }
            }

            // This is also the result when no Optima access exists.
            return Directory.GetCurrentDirectory();
        }
    }

    public class SaveOpenFileChooser : FileChooser
    {
        #region Fields

        readonly bool open;

        #endregion

        #region Constructors

        public SaveOpenFileChooser(bool open) : base()
        {
            this.open = open;
            // Picks ChooseImportFile for opening and ChooseExportFile for saving as the local
            // dialog's title.
            title = open ? View.WinForms.Properties.Resources.ChooseImportFile : View.WinForms.Properties.Resources.ChooseExportFile;

            if (open)
                Mode = FileChooserMode.Open;
        }

        #endregion

        public String GetXmlFileName()
        {
            return GetXmlFileName(open);
        }
    }
}
