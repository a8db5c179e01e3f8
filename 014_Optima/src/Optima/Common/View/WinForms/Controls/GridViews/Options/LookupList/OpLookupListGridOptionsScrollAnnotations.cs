namespace Optima.Common.View.WinForms.Controls.GridViews.Options.LookupList {
  /// <summary>
  /// Lookup preset for scroll annotations; it must be bound to a lookup-list view.
  /// </summary>
  public class OpLookupListGridOptionsScrollAnnotations : OpGridOptionsScrollAnnotationsBase {

	  /// <summary>
	  /// Constructor.
	  /// </summary>
	  /// <param name="view">Link to view.</param>
	  public OpLookupListGridOptionsScrollAnnotations(OpGridLookupListView view) : base(view) { }

  }

}
