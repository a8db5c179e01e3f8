using System;

namespace Optima.Common.View
{
	[Flags]
	public enum ValidationOptions
	{
		None = 0,
		/// <summary>
		/// Flags; the two options may be combined.
		/// </summary>
		WhenShouldSave = 1, // Zapisuj kiedy tylko walidacja zakończyła się powodzeniem
		ShowInvalid = 2 // Podświetl obiekty, które nie są właściwie zmodyfikowane
	}
}
