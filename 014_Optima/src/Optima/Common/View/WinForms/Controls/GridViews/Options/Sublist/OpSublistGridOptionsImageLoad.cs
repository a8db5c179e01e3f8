/*
 * Image-load options for the sublist, leaving every setting to the base.
 */
namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
	public class OpSublistGridOptionsImageLoad : OpGridOptionsImageLoadBase {

		/// <summary>
		/// Constructor.
		/// </summary>
		public OpSublistGridOptionsImageLoad() { }

	}

}
