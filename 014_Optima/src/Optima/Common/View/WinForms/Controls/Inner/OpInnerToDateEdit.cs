/*
 * A date edit whose type registers DateTimeExtensions.ToRangeNullDateTime, otherwise unchanged
 * from OpInnerDateEdit.
 */
using System.Windows.Forms;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    public class OpInnerToDateEdit : OpInnerDateEdit
    {
        /// <summary>
        /// Runs once, before first use of the type, so registration precedes any instance.
        /// </summary>
        static OpInnerToDateEdit()
        {
            Optima.Common.View.WinForms.Controls.Infrastructure.DefaultRegistrationInfo<Control, object>
                .Register(typeof(OpInnerToDateEdit), DateTimeExtensions.ToRangeNullDateTime);
        }

        public OpInnerToDateEdit()
        {
        }
    }
}
