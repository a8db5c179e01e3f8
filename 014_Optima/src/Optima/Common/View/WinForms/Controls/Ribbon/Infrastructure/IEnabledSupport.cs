/*
 * Named element whose Enabled state can be read, set and observed through EnabledChanged.
 */
using System;

namespace Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure
{
	public interface IEnabledSupport
	{
		bool Enabled { get; set; }

		string Name { get; set; }

		event EventHandler EnabledChanged;
	}
}
