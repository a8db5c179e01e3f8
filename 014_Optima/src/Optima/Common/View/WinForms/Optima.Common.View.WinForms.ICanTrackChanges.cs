/*
 * Holds a registrar, extending ICanTrackSession, that accepts change trackers, and the tracker
 * contract itself, which reports whether it is dirty and can end, cancel or reset edits.
 */
namespace Optima.Common.View.WinForms
{
    public interface ICanTrackChanges : ICanTrackSession
    {
        void Register(IChangeTracker tracker);
    }

    public interface IChangeTracker
    {
        bool IsDirty { get; }
        void Reset();
        void EndEdit();
        void CancelEdit();
        bool TrackChangesOnList { get; }
    }
}
