/*
 * Customization options for the lookup list, unchanged from the common base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsCustomization : OpGridOptionsCustomizationBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsCustomization() { }

	}

}
