/*
 * Popup calendar that takes today's date from DateTimeExtensions.Today when TodayDate is unset,
 * that is, equal to DateTime.MinValue.
 */
using System;
using DevExpress.XtraEditors.Popup;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpPopupCalendarControl : PopupCalendarControl
    {
        protected override DateTime GetTodayDate()
        {
            if (TodayDate == DateTime.MinValue)
            {
                return DateTimeExtensions.Today;
            }
            return base.GetTodayDate();
        }
    }
}
