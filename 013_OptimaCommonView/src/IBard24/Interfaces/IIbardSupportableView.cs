namespace Optima.Common.View.IBard24.Interfaces
{
    /// <summary>
    /// Interfejs widoku, który wspiera iBard24.
    /// </summary>
    public interface IIbardSupportableView
    {
        /// <summary>
        /// Właściwość przechowuje obiekt wsparcia dla widoków Windows Forms
        /// </summary>
        IIBard24WinFormsSupport IBard24Support { get; }
    }
}
