/*
 * Converts device printing settings into the PrintingSettings the printer expects. Margins and
 * duplex go through their own extension converters, and the page-range choice becomes a range type
 * plus a first and last page. CreatePrintRange holds the only branching logic: any range mode
 * other than Range becomes All, with pages 1 and 0.
 */
using Optima.Printing.DevicePrinting;
using Dalnerix.BI.sPrint.Integration.Models;
using DuplexConversions;
using MarginConversions;

namespace DevicePrintingMappings
{
    internal static class PrintingSettingsMapper
    {
        public static PrintingSettings ToPrintingSettings(this DevicePrintingSettings devicePrintingSettings)
        {
            var marginInfo = MarginInfoExtensions.ToMarginInfo(devicePrintingSettings.MarginInfo);
            var duplexTypeInfo = DuplexTypeExtensions.ToDuplexTypeInfo(devicePrintingSettings.DuplexInfo);
            var printRange = CreatePrintRange(devicePrintingSettings);
            var printRangeInfo = printRange.printRangeInfo;
            var fromPage = printRange.fromPage;
            var toPage = printRange.toPage;

            return new PrintingSettings(
                printerName: devicePrintingSettings.DeviceName,
                margins: marginInfo,
                landscape: devicePrintingSettings.Landscape,
                duplex: duplexTypeInfo,
                printRange: printRangeInfo,
                fromPage: fromPage,
                toPage: toPage,
                collate: devicePrintingSettings.Collate,
                copies: devicePrintingSettings.Copies,
                paperSourceName: devicePrintingSettings.PaperSourceName);
        }

        /// <summary>
        /// Defaults are All, from 1, to 0. Only Range mode reads FromPage and ToPage, and each
        /// replaces its default only when above zero. For example, Range with FromPage 0 and ToPage
        /// 5 gives (Range, 1, 5), while Range with ToPage -2 keeps ToPage at 0.
        /// </summary>
        private static (PrintRangeTypeInfo printRangeInfo, int fromPage, int toPage) CreatePrintRange(DevicePrintingSettings devicePrintingSettings)
        {
            PrintRangeTypeInfo printRangeInfo = PrintRangeTypeInfo.All;
            int fromPage = 1;
            int toPage = 0;

            if (devicePrintingSettings.PrintRangeInfo == PrintRangeInfo.Range)
            {
                printRangeInfo = PrintRangeTypeInfo.Range;
                if (devicePrintingSettings.FromPage > 0)
                {
                    fromPage = devicePrintingSettings.FromPage;
                }

                if (devicePrintingSettings.ToPage > 0)
                {
                    toPage = devicePrintingSettings.ToPage;
                }
            }
            return (printRangeInfo, fromPage, toPage);
        }
    }
}
