/*
 * Session view with dirty tracking through IsDirty, MakeDirty and Reset, plus save and
 * object-state modes.
 */
namespace Optima.Common.View
{
    public interface IChangeableSessionView : ISessionView
    {
        bool IsDirty { get; }
        void MakeDirty();
        void Reset();
        SaveSessionMode SaveSession { get; set; }
        ManageSessionObjectStateMode ManageSessionObjectState { get; set; }
    }
}
