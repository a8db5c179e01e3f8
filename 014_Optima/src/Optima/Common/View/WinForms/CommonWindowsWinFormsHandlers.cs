using RDPFileLib;
using System;
using System.Windows.Forms;
using Common;
using Optima.Common.Logic;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms
{
    public class CommonWindowsWinFormsHandlers
    {
        /// <summary>
        /// Returns the chosen file path, or null when the user cancels either dialog.
        /// </summary>
        public static string SelectCertificateFilePathHandler(OptimaContext context, string windowTitle, string fileFilter)
        {
            String fileName = null;

            // The application's flag is a COM BOOL: only 0 (false) takes the local dialog path.
            if (context.OptimaAccess.Application.UseDataFromTerminalClient.Condition())
            {
                RDPFile rdpFile = new RDPFile();
                var dialogResult = rdpFile.ShowOpenFileDialogWithTitle(out fileName, fileFilter, "", windowTitle);

                // Any result other than OK or Yes, including Cancel, yields null rather than a
                // partial path.
                if (dialogResult.In(DialogResult.OK, DialogResult.Yes) == false)
                    return null;
            }
            else
            {
                OpenFileDialog openDlg = new OpenFileDialog();
                openDlg.Title = windowTitle;

                openDlg.Filter = fileFilter;

                openDlg.RestoreDirectory = true; // do not change operation dir for .dll-s (reflection path fix for cert. library)
                var dialogResult = openDlg.ShowDialog();

                if (dialogResult.In(DialogResult.OK, DialogResult.Yes) == false)
                    return null;

                fileName = openDlg.FileName;
            }

            return fileName;
        }
    }
}
