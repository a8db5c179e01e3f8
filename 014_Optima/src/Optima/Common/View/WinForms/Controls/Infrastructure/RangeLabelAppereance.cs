/*
 * Flag set for range label styling; UpperCase | WithoutColon combine to 3, and Default is 0.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// RangeLabel apperance.
	/// </summary>
	[System.Flags]
	public enum RangeLabelAppereance
	{
		Default = 0x0,
		UpperCase = 0x1,
		WithoutColon = 0x2
	}
}
