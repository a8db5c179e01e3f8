/*
 * Named element whose Visible state can be read, set and observed through VisibleChanged.
 */
using System;

namespace Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure
{
	public interface IVisibleSupport
	{
		bool Visible { get; set; }

		string Name { get; set; }

		event EventHandler VisibleChanged;
	}
}
