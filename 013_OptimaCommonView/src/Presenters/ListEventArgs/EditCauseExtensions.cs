/*
 * Adds two membership tests on EditCause, using the In helper with fixed sets of causes.
 */
using Optima.Common.Helpers;

namespace Optima.Common.View.Presenters.ListEventArgs
{
    public static class EditCauseExtensions
    {
        #region Methods
        /// <summary>
        /// Matches MenuItem, EnterKey, ControlEnterKey or DoubleClick.
        /// </summary>
        public static bool FromListControl(this EditCause cause)
        {
            return cause.In(new[] { EditCause.MenuItem, EditCause.EnterKey, EditCause.ControlEnterKey, EditCause.DoubleClick });
        }
        /// <summary>
        /// Uses the same set minus ControlEnterKey, so a Ctrl+Enter cause passes FromListControl
        /// but not this test.
        /// </summary>
        public static bool LookupAcceptCause(this EditCause cause)
        {
            return cause.In(new[] { EditCause.EnterKey, EditCause.DoubleClick, EditCause.MenuItem });
        }
        #endregion
    }
}
