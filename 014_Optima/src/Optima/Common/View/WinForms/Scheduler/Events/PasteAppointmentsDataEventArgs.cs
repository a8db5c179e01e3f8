/*
 * Read-only event data for a paste step, pairing an appointment array with an untyped payload
 * object. Unlike the Allow and copy variants, neither value can change after construction.
 */
using DevExpress.XtraScheduler;
using System;

namespace Optima.Common.View.WinForms.Scheduler.Events
{
	public class PasteAppointmentsDataEventArgs : EventArgs
	{
		public PasteAppointmentsDataEventArgs(Appointment[] appointments, object appointmentsData)
		{
			_appointments = appointments;
			_appointmentsData = appointmentsData;
		}

		private readonly Appointment[] _appointments;

		/// <summary>
		/// Typed as object, so a handler must cast it before use.
		/// </summary>
		private readonly object _appointmentsData;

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
	}
}
