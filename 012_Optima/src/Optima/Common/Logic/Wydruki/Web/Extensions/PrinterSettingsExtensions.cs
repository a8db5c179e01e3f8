/*
 * Converts System.Drawing PrinterSettings into DevicePrintingSettings for device printing. It
 * copies the printer name, page range, copies, collation and paper source, and translates the
 * duplex and print range enums by member name.
 */
using System;
using System.Drawing.Printing;
using Optima.Printing.Abstractions.Printouts;
using Optima.Printing.DevicePrinting;

namespace Optima.Common.Logic.Wydruki.Web.Extensions
{
    public static class PrinterSettingsExtensions
    {
        public static DevicePrintingSettings ToDevicePrintingSettings(this PrinterSettings printerSettings, MarginInfo marginInfo, bool? landscape) =>
            new DevicePrintingSettings(
                printerSettings.PrinterName,
                marginInfo,
                printerSettings.Duplex.MapToDevicePrintingDuplexInfo(),
                printerSettings.PrintRange.MapToDevicePrintingRangeInfo(),
                printerSettings.FromPage,
                printerSettings.ToPage,
                printerSettings.Copies,
                printerSettings.Collate,
                printerSettings.DefaultPageSettings.PaperSource.SourceName,
                landscape
            );


        /// <summary>
        /// Matches the Duplex value to the DuplexInfo member of the same name. A name that
        /// DuplexInfo lacks throws ArgumentOutOfRangeException instead of sending a wrong value.
        /// </summary>
        private static DuplexInfo MapToDevicePrintingDuplexInfo(this Duplex duplex)
        {
            if (!Enum.TryParse(duplex.ToString(), out DuplexInfo result))
                throw new ArgumentOutOfRangeException(nameof(duplex));

            return result;
        }


        /// <summary>
        /// Maps PrintRange to PrintRangeInfo by name in the same way, with the same exception when
        /// no member matches.
        /// </summary>
        private static PrintRangeInfo MapToDevicePrintingRangeInfo(this PrintRange printRange)
        {
            if (!Enum.TryParse(printRange.ToString(), out PrintRangeInfo result))
                throw new ArgumentOutOfRangeException(nameof(printRange));

            return result;
        }
    }
}
