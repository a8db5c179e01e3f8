namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// The cause of invocation of the AddNewItem handler.
    /// </summary>
    public enum ListControlAddCause
    {
        /// <summary>
        /// Numbering starts at 1, so 0 matches no member. Keep the values stable if they are
        /// compared or stored as integers.
        /// </summary>
        MenuItem = 1,
        InsertKey = 2,
        DoubleClick = 3,
        EnterKey = 4,
		InsertShiftKey = 5
	}
}
