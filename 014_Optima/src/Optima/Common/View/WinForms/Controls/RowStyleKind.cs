namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Which predefined ListRowStyle a style is (set by its factory properties).
    /// </summary>
    internal enum RowStyleKind
    {
        NormalStyle,
        BoldStyle,
        ItalicStyle,
        StrikeoutStyle,
        DisabledStyle,
        InactiveStyle,
        InactiveBoldStyle,
        ActiveStyle,
        ActiveBoldStyle,
        BookedStyle,
        BookedBoldStyle,
        ExecutedStyle,
        ExecutedBoldStyle,
        InBufferStyle,
        InBufferBoldStyle,
        IncompleteStyle,
        IncompleteBoldStyle,
        Alert,
        AlerttBoldStyle,
    }
}
