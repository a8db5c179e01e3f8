/*
 * Event data for deciding on a paste. It pairs an appointment array with an untyped payload
 * object, both fixed at construction, and carries a writable Allow answer for handlers to set.
 */
using DevExpress.XtraScheduler;
using System;

namespace Optima.Common.View.WinForms.Scheduler.Events
{
	public class AllowPasteAppointmentsDataEventArgs : EventArgs
	{
		public AllowPasteAppointmentsDataEventArgs(Appointment[] appointments, object appointmentsData)
		{
			// Starts true, so only a handler that explicitly sets it to false changes the value
			// read back from Allow.
			_allow = true;
			_appointments = appointments;
			_appointmentsData = appointmentsData;
		}

		private readonly Appointment[] _appointments;

		private readonly object _appointmentsData;

		private bool _allow;

		public Appointment[] Appointments
		{
			get
			{
				return _appointments;
			}
		}

		public object AppointmentsData
		{
			get
			{
				return _appointmentsData;
			}
		}

		public bool Allow
		{
			get
			{
				return _allow;
			}
			set
			{
				_allow = value;
			}
		}
	}
}
