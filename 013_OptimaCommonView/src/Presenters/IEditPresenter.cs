/*
 * Edit presenter contract: sub-edit view registration, bool-returning Save with an optional close
 * request, Cancel, and its IEditView.
 */
namespace Optima.Common.View.Presenters {
	public interface IEditPresenter : IPresenter {
		void RegisterSubEditView(IChangeableSessionView sessionView);

		bool Save();
		bool Save(bool requestClose);
		bool Cancel();

		IEditView EditView { get; }
	}
}
