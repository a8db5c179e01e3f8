using System;

namespace Optima.Common.View
{
	[Flags]
	public enum ValidationOptions
	{
		None = 0,
		/// <summary>
		/// Flags; the options may be combined.
		/// </summary>
		WhenShouldSave = 1, // Zapisuj kiedy tylko walidacja zakończyła się powodzeniem
		ShowInvalid = 2, // Podświetl obiekty, które nie są właściwie zmodyfikowane
		Forced = 4 // Waliduj także wtedy, gdy nie ma nic do zapisu (OpEditForm, OpConfigEditControl)
	}
}
