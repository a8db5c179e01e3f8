/*
 * Event data that gives a handler the appointments being considered for copying and lets it answer
 * through Allow. The array is stored as passed, not copied.
 */
using DevExpress.XtraScheduler;
using System;

namespace Optima.Common.View.WinForms.Scheduler.Events
{
	public class AllowCopyAppointmentsDataEventArgs : EventArgs
	{
		public AllowCopyAppointmentsDataEventArgs(Appointment[] appointments)
		{
			// Starts as permitted, so the answer stays true unless a handler sets it to false.
			_allow = true;
			_appointments = appointments;
		}

		private readonly Appointment[] _appointments;

		private bool _allow;

		public Appointment[] Appointments
		{
			get	
			{ 	
				return _appointments; 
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
