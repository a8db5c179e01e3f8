// Optima.Printing.DevicePrinting: the device-neutral printing settings of the ERP's web printing
// engine (the Optima.Printing library is not in this repository). Written from the callers in
// Wydruki/Web, DevicePrintingMappings, MarginConversions and DuplexConversions.
namespace Optima.Printing.DevicePrinting
{
    /// <summary>
    /// Marginesy wydruku. Kolejność argumentów: górny, dolny, lewy, prawy
    /// (wydruk złożony podaje tylko górny i lewy: new MarginInfo(MarginesG, 0, MarginesL, 0)).
    /// </summary>
    public class MarginInfo
    {
        public MarginInfo(int top, int bottom, int left, int right)
        {
            Top = top;
            Bottom = bottom;
            Left = left;
            Right = right;
        }

        public int Top { get; }
        public int Bottom { get; }
        public int Left { get; }
        public int Right { get; }
    }

    /// <summary>
    /// Druk dwustronny. PrinterSettingsExtensions przenosi System.Drawing.Printing.Duplex po nazwie
    /// (Default, Simplex, Vertical, Horizontal), a DuplexTypeExtensions czyta nazwy silnika sPrint;
    /// obie nazwy jednego trybu mają tę samą wartość.
    /// </summary>
    public enum DuplexInfo
    {
        Normal = 0,
        Default = Normal,
        SimplexWithTwoFacesInOnePage = 1,
        Simplex = SimplexWithTwoFacesInOnePage,
        DuplexFlipLongEdge = 2,
        Vertical = DuplexFlipLongEdge,
        DuplexFlipShortEdge = 3,
        Horizontal = DuplexFlipShortEdge
    }

    /// <summary>
    /// Zakres stron; nazwy jak System.Drawing.Printing.PrintRange (przenoszone po nazwie),
    /// Range to wybrane strony (FromPage..ToPage).
    /// </summary>
    public enum PrintRangeInfo
    {
        AllPages = 0,
        Selection = 1,
        SomePages = 2,
        Range = SomePages,
        CurrentPage = 4194304
    }

    /// <summary>Ustawienia wydruku na drukarce.</summary>
    public class DevicePrintingSettings
    {
        public DevicePrintingSettings(string deviceName, MarginInfo marginInfo, DuplexInfo duplexInfo, PrintRangeInfo printRangeInfo,
            int fromPage, int toPage, short copies, bool collate, string paperSourceName, bool? landscape)
        {
            DeviceName = deviceName;
            MarginInfo = marginInfo;
            DuplexInfo = duplexInfo;
            PrintRangeInfo = printRangeInfo;
            FromPage = fromPage;
            ToPage = toPage;
            Copies = copies;
            Collate = collate;
            PaperSourceName = paperSourceName;
            Landscape = landscape;
        }

        public string DeviceName { get; }
        public MarginInfo MarginInfo { get; }
        public DuplexInfo DuplexInfo { get; }
        public PrintRangeInfo PrintRangeInfo { get; }
        public int FromPage { get; }
        public int ToPage { get; }
        public short Copies { get; }
        public bool Collate { get; }
        public string PaperSourceName { get; }
        /// <summary>Null zostawia orientację zapisaną w wydruku.</summary>
        public bool? Landscape { get; }
    }
}
