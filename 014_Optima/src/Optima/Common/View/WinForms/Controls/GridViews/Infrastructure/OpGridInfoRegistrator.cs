/*
 * An abstract grid registrator base that registers eight Op paint styles in a fixed order. Derived
 * registrators inherit this list of styles.
 */
using DevExpress.XtraGrid.Registrator;

namespace Optima.Common.View.WinForms.Controls.GridViews.Infrastructure
{
	public abstract class OpGridInfoRegistrator : GridInfoRegistrator
	{
		/// <summary>
		/// This override does not call the base method, so this method registers only these eight
		/// styles.
		/// </summary>
		protected override void RegisterViewPaintStyles()
		{
			PaintStyles.Add(new OpGridPaintStyle());
			PaintStyles.Add(new OpGridWindowsXPPaintStyle());
			PaintStyles.Add(new OpGrid3DPaintStyle());
			PaintStyles.Add(new OpGridUltraFlatPaintStyle());
			PaintStyles.Add(new OpGridOffice2003PaintStyle());
			PaintStyles.Add(new OpGridMixedXPPaintStyle());
			PaintStyles.Add(new OpGridWebPaintStyle());
			PaintStyles.Add(new OpGridSkinPaintStyle());
		}

		protected OpGridInfoRegistrator()
		{
		}
	}
}
