/*
 * Image file formats handled: raster PNG or vector SVG.
 */
namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
	public enum ImageFileType
	{
		PNG, SVG
	}
}
