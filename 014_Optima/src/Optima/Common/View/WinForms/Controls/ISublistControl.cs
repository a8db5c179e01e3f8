using System;

namespace Optima.Common.View.WinForms.Controls
{
	public interface ISublistControl : IListControl
	{
		/// <summary>
		/// IsDirty reports changes not yet saved; DataChanged signals each edit.
		/// </summary>
		event EventHandler DataChanged;
		
		bool IsDirty { get; }
		
		/// <summary>
		/// Determines if it's possible to sort the list (2015-02-23).
		/// </summary>
		bool SortingEnabled { get; set; }
	}
}
