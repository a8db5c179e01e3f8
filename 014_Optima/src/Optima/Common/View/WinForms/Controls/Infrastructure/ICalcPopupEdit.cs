/*
 * Lets a calculator popup editor handle a Tab key pressed inside its popup.
 */
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public interface ICalcPopupEdit
	{
		void ProcessPopupTabKey(KeyEventArgs e);
	}
}
