using DevExpress.XtraEditors;
using System;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public interface IFilterElementControl : IEditValueControl, IEditValueView, Optima.Common.INamedValue
	{
		/// <summary>
		/// Raised to ask the owner to apply the filter again.
		/// </summary>
		event EventHandler<RefreshFilteringEventArgs> RefreshFiltering;
	}
}
