/*
 * Derives an ActionMode from the state of a lookup list view or of an edit view, through two
 * extension overloads that share no state.
 */
using System;
using Optima.Common;

namespace Optima.Common.View.Presenters.Helpers
{
    public static class ActionModeExtensions
    {
        /// <summary>
        /// Outside lookup mode the result is always Change. In lookup mode, a list that accepts
        /// only one item gives Single and one that accepts many gives Catalogue.
        /// </summary>
        internal static ActionMode GetActionMode(this ILookupListView listView)
        {
            if (!listView.LookupMode)
            {
                return ActionMode.Change;
            }
            else
            {
                if (!listView.CanAcceptManyItems)
                {
                    return ActionMode.Single;
                }
                else
                {
                    return ActionMode.Catalogue;
                }
            }
        }

        /// <summary>
        /// Only normal (editable) views map their edit mode; read-only and locked views open as preview.
        /// </summary>
        internal static ActionMode GetActionMode(this IEditView editView)
        {
            switch (editView.ViewMode)
            {
                case ViewMode.Normal:
                    switch (editView.EditMode)
                    {
                        case EditMode.Add:
                            return ActionMode.Add;
                        case EditMode.Preview:
                            return ActionMode.Preview;
                        // Any edit mode of a normal view other than Add or Preview falls back to
                        // Change.
                        default:
                            return ActionMode.Change;
                    }
                default:
                    return ActionMode.Preview;
            }
        }
    }
}
