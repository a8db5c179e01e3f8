/*
 * Loadable, identified view with a ViewMode and editing toggles; DisableEditing can also lock the
 * form.
 */
namespace Optima.Common.View
{
    public interface IComplexView : IAfterLoadView, IIdentifiedView
    {
        ViewMode ViewMode { get; }

        void DisableEditing();
        void DisableEditing(bool lockForm);

        void EnableEditing();
    }
}
