namespace Optima.Common.View.WinForms
{
    public enum DisplayFormatTypeExtended
    {
        /// <summary>
        /// Each of these four members takes the DevExpress FormatType value, so they convert
        /// directly to and from it.
        /// </summary>
        None = DevExpress.Utils.FormatType.None, //SimpleComboBox (null -Lookup)
        Numeric = DevExpress.Utils.FormatType.Numeric, //TextEditHelper (Decimal)
        DateTime = DevExpress.Utils.FormatType.DateTime, // TextEditHelper (DateTime)
        Custom = DevExpress.Utils.FormatType.Custom, // linia grida (0,0000)

        /// <summary>
        /// Set to 101, outside the FormatType range, so it does not clash with a DevExpress value.
        /// </summary>
        Hyperlink = 101
    }
}
