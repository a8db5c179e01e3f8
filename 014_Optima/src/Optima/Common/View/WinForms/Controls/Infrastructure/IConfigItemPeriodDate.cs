using DevExpress.XtraEditors.Controls;
using System;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// Interfejs dla wyboru daty w filterData RCContainera.
	/// </summary>
	public interface IConfigItemPeriodDate
	{
		/// <summary>
		/// Write-only; the current state cannot be read back through this interface.
		/// </summary>
		bool ReadOnly
		{
			set;
		}

		/// <summary>
		/// Lets the host replace the text shown for DateTime.
		/// </summary>
		event CustomDisplayTextEventHandler CustomDisplayText;

		DateTime DateTime
		{
			get; set;
		}
	}
}
