/*
 * Event data for a copy step. The appointments are fixed at construction, while AppointmentsData
 * stays writable so a handler can supply the payload.
 */
using DevExpress.XtraScheduler;
using System;

namespace Optima.Common.View.WinForms.Scheduler.Events
{
	public class CopyAppointmentsDataEventArgs : EventArgs
	{
		public CopyAppointmentsDataEventArgs(Appointment[] appointments)
		{
			// Null until a handler assigns a payload, so readers must handle an unset value.
			_appointmentsData = null;
			_appointments = appointments;
		}

		private readonly Appointment[] _appointments;

		private object _appointmentsData;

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
			set 
			{ 
				_appointmentsData = value; 
			}
		}

	}
}
