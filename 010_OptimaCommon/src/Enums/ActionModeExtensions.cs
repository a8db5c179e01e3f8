/*
 * Picks the Prohibitions value for an action mode: the insert, change and delete modes map to
 * their own value, and any other mode to Change.
 */
namespace Optima.Common.Enums
{
    public static class ActionModeExtensions
    {
        public static Prohibitions ToProhibitions(this ActionMode actionMode, ProcedureInfo procedureInfo)
        {
            switch (actionMode)
            {
                case ActionMode.InsertRecord:
                case ActionMode.InsertPatternRecord:
                case ActionMode.InsertMultiRecord:
                    return Prohibitions.Insert;

                case ActionMode.ChangeRecord:
                    return Prohibitions.Change;

                case ActionMode.DeleteRecord:
                case ActionMode.DeleteMultiRecord:
                    return Prohibitions.Delete;

                case ActionMode.ViewRecord:
                    // procedureInfo is read only in this case, so for other modes it may be null;
                    // viewing a form maps to View, any other view to Change.
                    return procedureInfo.IsForm ? Prohibitions.View : Prohibitions.Change;
                default:
                    return Prohibitions.Change;
            }
        }
    }
}
