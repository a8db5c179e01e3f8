namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Marks a list control that a rolling filter panel (OpFilterPanel.ListControl) moves and
    /// resizes when it rolls up or down.
    /// </summary>
    public interface IManagedByRollableControl
    {
    }
}
