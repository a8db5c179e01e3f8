/*
 * Converts list-control event arguments into the AddCause and EditCause values used elsewhere.
 * Each static method stands alone: it either switches on a cause carried by the arguments or
 * returns a fixed cause without reading them.
 */
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Controls;

using ListControlAddNewItemArgs = Priteno.Common.View.WinForms.Controls.ListControlAddNewItemArgs;
using ListControlEditItemArgs = Priteno.Common.View.WinForms.Controls.ListControlEditItemArgs;
using ListControlItemAcceptedEventArgs = Priteno.Common.View.WinForms.Controls.ListControlItemAcceptedEventArgs;
namespace ListCauseMapping
{
    class CauseMapper
    {
        /// <summary>
        /// Each listed add cause maps to the AddCause of the same name; any other value yields
        /// AddCause.Unknown.
        /// </summary>
        public static AddCause ConvertToAddCause(ListControlAddNewItemArgs args)
        {
            switch(args.AddCause)
            {
                case ListControlAddCause.EnterKey :
                    return AddCause.EnterKey;

                case ListControlAddCause.DoubleClick :
                    return AddCause.DoubleClick;

                case ListControlAddCause.InsertKey :
                    return AddCause.InsertKey;

                case ListControlAddCause.InsertShiftKey:
                    return AddCause.InsertShiftKey;

                case ListControlAddCause.MenuItem:
                    return AddCause.MenuItem;

                default : return AddCause.Unknown;

            }
        }

        /// <summary>
        /// The arguments are ignored, so every clone is reported as InsertKey and the receiver
        /// cannot tell a clone from an Insert-key add.
        /// </summary>
        public static AddCause MapCloneCause(ListControlCloneItemArgs args)
        {
            return AddCause.InsertKey;
        }

        /// <summary>
        /// Unlike ConvertToAddCause, an unlisted accept cause falls back to EditCause.EnterKey
        /// rather than an unknown value, so the result is always one of the five named causes.
        /// </summary>
        public static EditCause MapAcceptCause(ListControlItemAcceptedEventArgs args)
        {
            switch(args.AcceptCause)
            {
                case ListControlAcceptCause.ControlEnterKey :
                    return EditCause.ControlEnterKey;

                case ListControlAcceptCause.DoubleClick :
                    return EditCause.DoubleClick;

                case ListControlAcceptCause.EnterKey:
                    return EditCause.EnterKey;

                case ListControlAcceptCause.MenuItem:
                    return EditCause.MenuItem;

                case ListControlAcceptCause.ShiftEnterKey :
                    return EditCause.ShiftEnterKey;

                default : return EditCause.EnterKey;

            }
        }

        /// <summary>
        /// Ignores its arguments and always reports the edit as coming from a menu item.
        /// </summary>
        public static EditCause MapEditItemCause(ListControlEditItemArgs args)
        {
            return EditCause.MenuItem;
        }

    }
}
