namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Marks a control that is not a DevExpress editor but takes the first focus of a form
    /// (see FocusHelper).
    /// </summary>
    public interface IFocusable
    {
    }
}
