/*
 * Flag a control can read to know whether forced validation is running.
 */
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public interface IForceValidateAware
	{
		bool IsForceValidating { get; set; }
	}
}
