/*
 * Decides whether a list's session save flags allow saving for a sub-edit mode: Add needs OnAdded,
 * Edit needs OnEdited, and any other mode returns false.
 */
using Optima.Common.Helpers;

namespace Optima.Common.View.Presenters
{
    public static class ComListExtensions
    {
        public static bool CanSave(this ComListSessionSaveMode saveMode, ComListSubEditMode editMode)
        {
            switch (editMode)
            {
                case ComListSubEditMode.Add: return saveMode.ContainsFlag(ComListSessionSaveMode.OnAdded);
                case ComListSubEditMode.Edit: return saveMode.ContainsFlag(ComListSessionSaveMode.OnEdited);
                default: return false;
            }
        }
    }
}
