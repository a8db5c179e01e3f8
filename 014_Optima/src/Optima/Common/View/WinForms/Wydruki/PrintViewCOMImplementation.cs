/*
 * Implements IPrintView by opening modal Crystal Reports preview windows and by blocking the
 * calling thread while a GenRap report is edited or viewed. GenRap progress is tracked by polling
 * the report's progress flags once a second. XML previews open in Notepad, and the call returns
 * only after Notepad exits.
 */
using Optima.Common.Logic.Wydruki;
using System.Diagnostics;


namespace Optima.Common.View.WinForms.Wydruki
{
    public class PrintViewCOMImplementation : IPrintView
    {
        #region IPrintView Members

        public void ShowCrystalEditor(string fSpec)
        {
        }

        public void ShowCrystalPreview_COM(Wydruk printOut, CRAXDRT.Report report)
        {
            using (var preview = new PrzegladarkaCrystalReportsCOMView(report))
            {
                // The window title joins set and print names, e.g. "Faktury / Faktura VAT"; the
                // using block disposes the window once ShowDialog returns.
                preview.Nazwa = printOut.NazwaZestawu + " / " + printOut.Nazwa;
                preview.ShowDialog();
            }
        }

        public void ShowCrystalPreview_NET(Wydruk printOut, object report)
        {
            using (var preview = new PrzegladarkaCrystalReportsNETView(report))
            {
                preview.Nazwa = printOut.NazwaZestawu + " / " + printOut.Nazwa;
                preview.ShowDialog();
            }
        }

        public void ShowGenRapEditor(Wydruk printOut, genrap.ccw.server.GenRapMainImpl reportDocument)
        {
            reportDocument.Edit();
            // First waits for EditInProgress to become non-zero, giving up after the counter
            // passes 5, which is seven one-second sleeps at most. It then polls once a second
            // until the flag drops back to 0.
            int probyOcz = 0;

            while (reportDocument.EditInProgress == 0)
            {
                System.Threading.Thread.Sleep(1000);
                if (reportDocument.EditInProgress == 1)
                {
                    break;
                }
                if (probyOcz > 5)
                {
                    break;
                }
                probyOcz++;
            }
            while (reportDocument.EditInProgress > 0)
            {
                System.Threading.Thread.Sleep(1000);
                if (reportDocument.EditInProgress == 0)
                    break;
            }
        }

        public void ShowGenRapPreview(Wydruk printOut, genrap.ccw.server.GenRapMainImpl reportDocument)
        {
            reportDocument.View();
            // Sleeps one second before the first check, so the viewer has time to report
            // ViewInProgress.
            System.Threading.Thread.Sleep(1000);

            while (reportDocument.ViewInProgress > 0)
            {
                System.Threading.Thread.Sleep(1000);
                if (reportDocument.ViewInProgress == 0)
                    break;
            }

        }

        public void ShowXMLEditor(string fSpec)
        {
        }

        public void ShowXMLPreview(string fSpec)
        {
            // Quotes keep a path containing spaces as a single argument.
            RunProcess("notepad.exe", "\"" + fSpec + "\"");
        }

        private void RunProcess(string fName, string fArguments)
        {
            ProcessStartInfo startInfo = !string.IsNullOrEmpty(fArguments) ? new ProcessStartInfo(fName, fArguments) : new ProcessStartInfo(fName);
            startInfo.WindowStyle = ProcessWindowStyle.Normal;
            // With UseShellExecute false, fName is started as an executable rather than through a
            // file association, and WaitForExit blocks until it closes.
            startInfo.UseShellExecute = false;
            Process process = Process.Start(startInfo);
            process.WaitForExit();
        }

        #endregion

    }
}
