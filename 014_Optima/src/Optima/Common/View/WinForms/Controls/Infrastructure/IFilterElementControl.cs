/*
 * Value editor used as a filter element; it raises RefreshFiltering so its owner can apply the
 * filter again.
 */
using DevExpress.XtraEditors;
using System;

using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public interface IFilterElementControl : IEditValueControl, IEditValueView, Optima.Common.INamedValue
	{
		event EventHandler<RefreshFilteringEventArgs> RefreshFiltering;
	}
}
