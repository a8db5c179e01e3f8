/*
 * Adds today, this week, this month and this year shortcut items to the context menus of
 * DevExpress date editors. The single-editor overload sets only the start of the chosen period.
 * The two-editor overload fills a from/to pair with the period's start and the end of its last
 * day. The reference day is taken once, when Add runs, so menus clicked on a later day still use
 * that day.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Properties;
using System;

namespace Optima.Common.View.WinForms.Common
{
    public class DateEditGoToMenu
    {
        public static void Add(DateEdit date)
        {
            var now = DateTimeExtensions.Today;

            var today = new DXMenuItem { Caption = Properties.Resources.Dzisiaj, BeginGroup = true };
            today.Click += delegate { date.DateTime = now; };

            var week = new DXMenuItem { Caption = Properties.Resources.Ten_tydzien };
            week.Click += delegate { date.DateTime = now.ToWeekStart(); };

            var month = new DXMenuItem { Caption = Properties.Resources.Ten_miesiac };
            month.Click += delegate { date.DateTime = new DateTime(now.Year, now.Month, 1, 0, 0, 0); };

            var year = new DXMenuItem { Caption = Properties.Resources.Ten_rok };
            year.Click += delegate { date.DateTime = new DateTime(now.Year, 1, 1, 0, 0, 0); };

            date.Menu.Items.Add(today);
            date.Menu.Items.Add(week);
            date.Menu.Items.Add(month);
            date.Menu.Items.Add(year);
        }

        public static void Add(DateEdit dateOd, DateEdit dateDo)
        {
            var now = DateTimeExtensions.Today;

            var today = new DXMenuItem { Caption = Properties.Resources.Dzisiaj, BeginGroup = true };
            today.Click += delegate
            {
                dateOd.DateTime = now;
                dateDo.DateTime = now.ToDayEnd();
            };

            var week = new DXMenuItem { Caption = Properties.Resources.Ten_tydzien };
            week.Click += delegate
            {
                var weekStart = now.ToWeekStart();
                dateOd.DateTime = weekStart;
                // The week ends six days after its start, so a week starting on the 3rd ends on
                // the 9th, stretched to end of day by ToDayEnd.
                dateDo.DateTime = weekStart.AddDays(6).ToDayEnd();
            };

            var month = new DXMenuItem { Caption = Properties.Resources.Ten_miesiac };
            month.Click += delegate
            {
                var monthStart = new DateTime(now.Year, now.Month, 1, 0, 0, 0);
                dateOd.DateTime = monthStart;
                // One month on, minus one day, is the month's last day: from 1 February, 1 March
                // minus a day gives 28 or 29 February.
                var monthEnd = monthStart.AddMonths(1).AddDays(-1);
                dateDo.DateTime = monthEnd.ToDayEnd();
            };

            var year = new DXMenuItem { Caption = Properties.Resources.Ten_rok };
            year.Click += delegate
            {
                var yearStart = new DateTime(now.Year, 1, 1, 0, 0, 0);
                dateOd.DateTime = yearStart;
                // Likewise 1 January plus a year minus a day gives 31 December.
                var yearEnd = yearStart.AddYears(1).AddDays(-1);
                dateDo.DateTime = yearEnd.ToDayEnd();
            };

            dateOd.Menu.Items.Add(today);
            dateOd.Menu.Items.Add(week);
            dateOd.Menu.Items.Add(month);
            dateOd.Menu.Items.Add(year);

            // The same item objects go into both menus, so choosing a period from either editor
            // sets both fields.
            dateDo.Menu.Items.Add(today);
            dateDo.Menu.Items.Add(week);
            dateDo.Menu.Items.Add(month);
            dateDo.Menu.Items.Add(year);
        }
    }
}
