namespace Optima.Common.View.WinForms.Controls.GridViews.Options.Sublist {
  /// <summary>
  /// Sublist preset for scroll annotations; it must be bound to a sublist view, so it cannot be
  /// created without one.
  /// </summary>
  public class OpSublistGridOptionsScrollAnnotations : OpGridOptionsScrollAnnotationsBase {

	  /// <summary>
	  /// Constructor.
	  /// </summary>
	  /// <param name="view">Link to view.</param>
	  public OpSublistGridOptionsScrollAnnotations(OpGridSublistView view) : base(view) { }

  }

}
