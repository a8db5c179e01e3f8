/*
 * Carries the license plan before and after a change to event handlers; both values are fixed at
 * construction and only read afterwards.
 */
using System;
using Optima.Base.Abstractions.License;

namespace Optima.Common.Licensing
{
	public class LicensePlanChangedEventArgs : EventArgs
	{
		private readonly LicensePlan _old;
		private readonly LicensePlan _new;

		public LicensePlanChangedEventArgs(LicensePlan oldLicensePlan, LicensePlan newLicensePlan)
		{
			_old = oldLicensePlan;
			_new = newLicensePlan;
		}

		public LicensePlan OldLicensePlan
		{
			get { return _old; }
		}

		public LicensePlan NewLicensePlan
		{
			get { return _new; }
		}
	}
}
