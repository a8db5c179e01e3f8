/*
 * Scroll-annotation options for the list grid; the constructor only hands the OpGridListView on to
 * the common base.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Controls.GridViews.Options.List {
  public class OpListGridOptionsScrollAnnotations : OpGridOptionsScrollAnnotationsBase {

	  /// <summary>
	  /// Constructor.
	  /// </summary>
	  /// <param name="view">Link to view.</param>
	  public OpListGridOptionsScrollAnnotations(OpGridListView view) : base(view) { }

  }

}
