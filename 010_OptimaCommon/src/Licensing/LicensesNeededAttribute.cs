using System;

namespace Optima.Common.Licensing
{
	/// <summary>
	/// Adds information about needed licenses for a command.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class LicensesNeededAttribute : Attribute
	{
		private readonly License[] _licenses;

		/// <summary>
		/// Creates a new LicensesNeededAttribute instance.
		/// </summary>
		/// <param name="licenses">any combination of required licences.</param>
		public LicensesNeededAttribute(params License[] licenses)
		{
			_licenses = licenses;
		}

		/// <summary>
		/// List of required licenses.
		/// </summary>
		public License[] Licenses
		{
			get { return _licenses; }
		}
	}
}
