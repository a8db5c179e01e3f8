/*
 * Holds two printout caches, one for printouts and one for tools, plus the printer settings used
 * by print preview. Clear and Dispose empty both caches and drop the settings.
 */
using System;

using Optima.Common;

using System.Drawing.Printing;

namespace Optima.Common.Logic.Wydruki
{
    public class PrintoutsCache : IDisposable
    {
        public PrintoutsCache()
        {
            printouts = new CacheWydrukow();
            tools = new CacheWydrukow();
        }

        private readonly CacheWydrukow printouts;
        public CacheWydrukow Printouts
        {
            get { return printouts;  }
        }
        private readonly CacheWydrukow tools;
        public CacheWydrukow Tools
        {
            get { return tools; }
        }

        public void Clear()
        {
            printouts.Clear();
            tools.Clear();

            // Dropping the settings makes the next get create fresh default settings.
            printerSettings = null;
        }

        /* WŁAŚCIWOŚCI UŻYWANE PRZEZ PRINT EDITOR */
        /// <summary>
        /// ustawienia drukarki wykorzystywane w podglądzie wydruków
        /// </summary>
        PrinterSettings printerSettings1;
        public System.Drawing.Printing.PrinterSettings printerSettings
        {
            get
            {
                if (printerSettings1 == null)
                {
                    printerSettings1 = new System.Drawing.Printing.PrinterSettings();
                }

                // Default settings are created lazily, and every get returns a clone, so callers'
                // changes never reach the stored object. Only the setter replaces it, storing the
                // reference it is given.
                return (printerSettings1.Clone() as PrinterSettings);
            }
            set
            {
                printerSettings1 = value;
            }
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
