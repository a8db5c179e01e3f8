/*
 * Extends the scheduler's date navigator so its visible date range becomes a SQL condition
 * matching rows whose from/to period overlaps that range. Init and DateMinMaxFilter both store the
 * range they used, and DateRangeIsChanged compares that stored range with the navigator's current
 * start and end dates. Scaling is skipped when KeepSize is set, and otherwise happens only when a
 * form or config user-control parent is found.
 */
using System;
using System.Diagnostics;
using DevExpress.LookAndFeel;
using DevExpress.XtraScheduler;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.Enums;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Scheduler
{
	public class OpDateNavigator : DateNavigator
	{
		private DateTime _dateStart, _dateEnd;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _keepSize;

		public OpDateNavigator()
		{
			KeepSize = false;
		}

		protected override void Init()
		{
			base.Init();

			BoldAppointmentDates = false;

			_dateStart = GetStartDate();
			_dateEnd = GetEndDate();
		}

		public void SetStartAndEndDates(DateTime dateStart, DateTime dateEnd)
		{
		}

		public string DateMinMaxFilter(string fromColumnName, string toColumnName, DateTime minDate, DateTime maxDate)
		{
			_dateStart = GetStartDate();
			_dateEnd = GetEndDate();

			// DateTime.MinValue means no bound; a real bound can only widen the range, so a
			// visible start later than minDate is pulled back to minDate.
			if (minDate != DateTime.MinValue && _dateStart > minDate) _dateStart = minDate;
			if (maxDate != DateTime.MinValue && _dateEnd < maxDate) _dateEnd = maxDate;

			DbServerType serverType = OptimaContext.Instance.Data.ServerType;

			// Overlap test: a row matches when it starts on or before the end of the last day and
			// ends on or after the start date.
			return fromColumnName + " <= " + _dateEnd.ToSqlEndOfDay(serverType) + " AND " + toColumnName + " >= " + _dateStart.ToSql(serverType);
		}

		public bool DateRangeIsChanged
		{
			get
			{
				return _dateStart != GetStartDate() || _dateEnd != GetEndDate();
			}
		}

		public void ChangeLookAndFeel(LookAndFeelStyle style, string styleName)
		{
			LookAndFeel.UseDefaultLookAndFeel = false;
			LookAndFeel.Style = style;
			LookAndFeel.SkinName = styleName;
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if (KeepSize) return;

			if (this.HasFormOrConfigUserControlParent())
			{
				base.ScaleControl(factor, specified);
			}
		}

		public bool KeepSize
		{
			get { return _keepSize; }
			set { _keepSize = value; }
		}
	}
}
