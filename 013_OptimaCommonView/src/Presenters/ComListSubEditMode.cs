/*
 * Passed to RegisterSubEditView to mark a sub-edit view as adding, editing or other.
 */
namespace Optima.Common.View.Presenters {
	public enum ComListSubEditMode {
		Add = 0,
		Edit = 1,
		Other = 2
	}
}
