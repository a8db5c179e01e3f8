/*
 * Column-layout options for the lookup list, derived straight from DevExpress OptionsColumnLayout
 * with nothing added.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
	public class OpLookupListGridOptionsColumnLayout : DevExpress.Utils.OptionsColumnLayout {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpLookupListGridOptionsColumnLayout() { }

	}

}
