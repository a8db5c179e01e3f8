/*
 * Immutable print-job settings for PrintToDevice, with two enums whose extra names alias their
 * first four values.
 */
namespace Dalnerix.BI.sPrint.Integration.Models
{
    public class PrintingSettings
    {
        /// <summary>
        /// Every value is stored as given; page bounds, copies and printer name are not checked
        /// against one another or against PrintRange.
        /// </summary>
        public PrintingSettings(string printerName, MarginInfo margins, bool? landscape, DuplexTypeInfo duplex, PrintRangeTypeInfo printRange, int fromPage, int toPage, bool collate, int copies, string paperSourceName)
        {
            PrinterName = printerName;
            Margins = margins;
            Landscape = landscape;
            Duplex = duplex;
            PrintRange = printRange;
            FromPage = fromPage;
            ToPage = toPage;
            Collate = collate;
            Copies = copies;
            PaperSourceName = paperSourceName;
        }

        public string PrinterName { get; }
        public MarginInfo Margins { get; }
        /// <summary>Null leaves the orientation saved in the report.</summary>
        public bool? Landscape { get; }
        public DuplexTypeInfo Duplex { get; }
        public PrintRangeTypeInfo PrintRange { get; }
        public int FromPage { get; }
        public int ToPage { get; }
        public bool Collate { get; }
        public int Copies { get; }
        public string PaperSourceName { get; }
    }

    public enum DuplexTypeInfo
    {
        /// <summary>
        /// Default is 0, so a DuplexTypeInfo left at its default value means Default.
        /// </summary>
        Default,
        Simplex,
        Vertical,
        Horizontal,

        // Names 012's DuplexConversions uses for the same settings.
        Normal = Default,
        SimplexWithTwoFacesInOnePage = Simplex,
        DuplexFlipLongEdge = Vertical,
        DuplexFlipShortEdge = Horizontal
    }

    public enum PrintRangeTypeInfo
    {
        /// <summary>
        /// AllPages is 0, so default(PrintRangeTypeInfo) is AllPages.
        /// </summary>
        AllPages,
        Selection,
        SomePages,
        CurrentPage,

        // Names 012's DevicePrintingMappings uses for the same ranges.
        All = AllPages,
        /// <summary>
        /// Each alias shares its value with a name above, so Enum.Parse of either name gives the
        /// same value, while ToString on that value may print either name.
        /// </summary>
        Range = SomePages
    }
}
