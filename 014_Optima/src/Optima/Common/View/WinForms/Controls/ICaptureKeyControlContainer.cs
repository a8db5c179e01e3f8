namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Marks a key-capturing control that holds other capturing controls: when it declines a key,
    /// ProcessKeyHelper searches its children instead of its parents.
    /// </summary>
    public interface ICaptureKeyControlContainer
    {
    }
}
