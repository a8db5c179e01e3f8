/*
 * Writes a KSeF XML message to disk under a per-company exchange folder. SaveXmlToExchangeFolder
 * takes a file name prefix from the P_2 element of the content and builds a dated subfolder under
 * the directory from GetKSeFDirectory. It creates any missing folders and writes the content as
 * UTF-8.
 */
using System.IO;

namespace KSeFExportFiles
{
    using System;
    using System.Linq;
    using Optima.Common.Logic;

    /// <summary>
    /// Zapis komunikatów KSeF do plików XML w katalogu wymiany.
    /// </summary>
    internal class KSeFXmlExporter
    {
        private readonly OptimaContext _context;

        public KSeFXmlExporter(OptimaContext context)
        {
            _context = context;
        }

#region Public Methods

        public void SaveXmlToExchangeFolder(string content)
        {
            var prefix = GetFileNamePrefix(content);
            var katalogRoboczyKSeF = Path.Combine(GetKSeFDirectory(), DateTime.Now.ToString("yyyy_MM_dd"));

            if (!Directory.Exists(katalogRoboczyKSeF))
                Directory.CreateDirectory(katalogRoboczyKSeF);

            // Names are unique only to the second, so FileMode.Create overwrites a file with the
            // same prefix saved within the same second.
            var filePath = Path.Combine(katalogRoboczyKSeF, prefix + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".xml");

            using (var fileStream = File.Open(filePath, FileMode.Create, FileAccess.Write))
            {
                var buffer = System.Text.Encoding.UTF8.GetBytes(content);
                fileStream.Write(buffer, 0, buffer.Length);
            }
        }

        #endregion Public Methods

        #region Private Methods

        private string GetKSeFDirectory()
        {
            string katalogBazowy;

            // In CIV mode the base is fixed to z:\ and the configured exchange folder is ignored.
            if (_context.LoginData.CIV)
            {
                katalogBazowy = "z:\\";
            }
            else
            {
                // Without a configured folder the base falls back to c:\; otherwise a trailing
                // separator is added when it is missing.
                katalogBazowy = _context.ConfigAccess.GetValue("eDeklaracjeKatalogWymiany")?.ToString();

                if (string.IsNullOrEmpty(katalogBazowy))
                    katalogBazowy = "c:\\";
                else if (!katalogBazowy.EndsWith("\\") && !katalogBazowy.EndsWith("/"))
                    katalogBazowy += "\\";
            }

            // Characters not allowed in file names are replaced by underscores, so a company named
            // A/B gets the folder A_B.
            var nazwaFirmyKatalog = string.Concat(_context.LoginData.CompanyName.Select(c => InvalidFileNameChars.Contains(c) ? '_' : c));
            var sciezkaKSeF = Path.Combine(katalogBazowy, nazwaFirmyKatalog, "KSeF");

            if (!Directory.Exists(sciezkaKSeF))
                Directory.CreateDirectory(sciezkaKSeF);

            return sciezkaKSeF;
        }

        /// <summary>
        /// Wydobywa prefiks nazwy pliku ze specyfikacji faktury (znacznik P_2).
        /// </summary>
        private string GetFileNamePrefix(string content)
        {
            var startIndex = content.IndexOf("<P_2>");
            var endIndex = content.IndexOf("</P_2>");

            // Content without both tags is saved with the prefix Unknown.
            var nazwaPliku = "Unknown";

            if (startIndex > -1 && endIndex > -1)
            {
                // The 5 skips the opening tag <P_2>; for example, <P_2>FV/7</P_2> yields FV/7,
                // which becomes FV_7 after sanitising.
                nazwaPliku = content.Substring(startIndex + 5, endIndex - startIndex - 5);
                nazwaPliku = string.Concat(nazwaPliku.Select(c => InvalidFileNameChars.Contains(c) ? '_' : c));
            }

            return nazwaPliku;
        }

#endregion Private Methods

#region Private Fields

        private static readonly char[] InvalidFileNameChars = Path.GetInvalidFileNameChars();

#endregion Private Fields
    }
}
