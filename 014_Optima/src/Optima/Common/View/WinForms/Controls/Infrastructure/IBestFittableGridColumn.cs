/*
 * Supplies the image and prefix widths and margins that grid best-fit sizing takes into account.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public interface IBestFittableGridColumn
	{
		int CustomImageWidth { get; }

		int CustomImageMargin { get; }

		int PrefixWidth { get; }

		int PrefixMargin { get; }
	}
}
