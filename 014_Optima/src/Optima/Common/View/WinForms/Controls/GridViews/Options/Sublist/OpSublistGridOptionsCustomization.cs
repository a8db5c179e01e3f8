/*
 * Customization options for the sublist, unchanged from the common base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsCustomization : OpGridOptionsCustomizationBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsCustomization() { }

	}

}
