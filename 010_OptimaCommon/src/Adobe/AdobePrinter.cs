/*
 * Prints PDF files by starting the Acrobat Reader executable directly and silently with
 * command-line switches. Both print methods get the executable path from GetAcroRd32Directory,
 * which reads the registry and caches the result in a field. File and printer names pass through
 * QuoteArgument first. Each method waits at most ten seconds for the reader to exit, then releases
 * the process handle without ending the reader.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using Optima.Common.ViewResources;

namespace Optima.Common.Adobe
{
    public class AdobePrinter
    {
        /// <summary>
        /// Cached reader executable path. It stays empty until a lookup returns a non-empty value,
        /// so a missing or empty registry value makes the next call read the registry again.
        /// </summary>
        private string _acroRd32Directory = string.Empty;

        /// <summary>
        /// Sends the file to the default printer with the /p /h switches. The 10000 ms wait ends
        /// early if the reader exits; otherwise printing may still be running when the method
        /// returns.
        /// </summary>
        public void PrintPdf(string pdfFileName)
        {
            Process process = new Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.Verb = "Drukuj";

            process.StartInfo.FileName = GetAcroRd32Directory();
            process.StartInfo.Arguments = string.Format("/p /h {0}", QuoteArgument(pdfFileName));
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.Start();

            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            if (!process.HasExited)
                process.WaitForExit(10000);

            process.EnableRaisingEvents = true;
            process.Close();
        }

        /// <summary>
        /// Same flow as PrintPdf, but /t takes the file and then the printer. For example,
        /// pdfFileName a.pdf and printerName P 1 give the arguments /h /t "a.pdf" "P 1".
        /// </summary>
        public void PrintPdf2(string pdfFileName, string printerName)
        {
            Process process = new Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.Verb = "Drukuj";

            process.StartInfo.FileName = GetAcroRd32Directory();
            process.StartInfo.Arguments = string.Format("/h /t {0}", QuoteArgument(pdfFileName) + " " + QuoteArgument(printerName));
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.Start();

            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            if (!process.HasExited)
                process.WaitForExit(10000);

            process.EnableRaisingEvents = true;
            process.Close();
        }

        /// <summary>
        /// Deletes any quotes inside the value and wraps it in double quotes, so a name with spaces
        /// stays one argument. For example, a"b c.pdf becomes "ab c.pdf", and null becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }

        private string GetAcroRd32Directory()
        {
            //   [HKEY_CLASSES_ROOT\CLSID\{B801CA65-A1FC-11D0-85AD-444553540000}\LocalServer32]

            if (string.IsNullOrEmpty(_acroRd32Directory))
            {
                // The 64-bit choice rests only on PROCESSOR_ARCHITECTURE containing "64". AMD64
                // selects the Wow6432Node path, and a missing variable counts as 32-bit.
                string processorArchitecture = Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");
                bool isOs64Bit = processorArchitecture != null && processorArchitecture.Contains("64");
                string directoryPath =
                    isOs64Bit
                    ? @"Wow6432Node\CLSID\{B801CA65-A1FC-11D0-85AD-444553540000}\LocalServer32"
                    : @"\CLSID\{B801CA65-A1FC-11D0-85AD-444553540000}\LocalServer32";

                RegistryKey registry = Registry.ClassesRoot.OpenSubKey(directoryPath);
                // A missing key throws InvalidOperationException with the resource message, so the
                // print methods fail before any process starts.
                if (registry == null)
                    throw new InvalidOperationException(CommonResources.AdobePrinter_GetAcroRd32Directory_Error);

                // The key's default value is taken as the executable path, which both print
                // methods use as the process file name.
                _acroRd32Directory = (string)registry.GetValue("");
            }
            return _acroRd32Directory;
        }

    }
}
