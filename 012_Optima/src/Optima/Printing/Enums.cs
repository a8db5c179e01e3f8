// Optima.Printing.Enums: kinds used by the web printing engine (the Optima.Printing library is not
// in this repository). Written from the callers in Wydruki/Web and FileFormatConversions.
namespace Optima.Printing.Enums
{
    /// <summary>
    /// Silnik wydruku. PrintoutParametersProvider czyta go wprost z CDN.Wydruki.Wdr_Typ, więc
    /// wartości są te same co TypWydruku.sPrint (4) i TypWydruku.Zlozony (7, wydruk złożony
    /// obsługiwany przez silnik kaskadowy).
    /// </summary>
    public enum PrintoutEngineType
    {
        SPrintDesktop = 4,
        COM = 7
    }

    /// <summary>Format pliku wynikowego wydruku (PDF pod obiema pisowniami, jak w wywołaniach).</summary>
    public enum PrintoutFileFormat
    {
        Pdf = 0,
        PDF = Pdf
    }
}
