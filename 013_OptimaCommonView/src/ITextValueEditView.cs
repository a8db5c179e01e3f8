namespace Optima.Common.View
{
    /// <summary>
    /// Interfejs służący do edytowania tekstu.
    /// </summary>
    public interface ITextValueEditView : IEditView
    {
        /// <summary>
        /// Właściwość służy do odczytania/ustawienia edytowanego tekstu.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Właściwość służy do przechowywania maksymalnej długości edytowanego tekstu.
        /// </summary>
        int MaxLength { get; set; }

        /// <summary>
        /// Właściwość służy do przechowywania linku do obiektu tagowanego z właściwością typu object.
        /// </summary>
        object Tag { get; set; }
    }
}
