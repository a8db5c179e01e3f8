namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Defines how items are layouted.
	/// </summary>
	public enum RadioGroupLayout
	{
        /// <summary>
        /// Custom leaves item positions to the caller.
        /// </summary>
        Custom,
        ByRows,
        ByColumns
	}
}
