namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// The type of selection change.
    /// </summary>
    public enum ListControlMultiSelectionChangeType
    {
        /// <summary>
        /// Select and Unselect apply to individual items. The other members apply to the whole list
        /// at once.
        /// </summary>
        Select, Unselect, SelectAll, InvertAll, ClearAll
    }
}
