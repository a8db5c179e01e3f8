using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Interfejs dla kontenera, w którym mogą być przenoszone kontrolki (np. między PopupPanel i kontenerem docelowym).
	/// </summary>
	public interface IMoveContainer
	{
		/// <summary>
		/// Controls moved into this container from another one, such as a popup panel, so they can
		/// be returned or processed.
		/// </summary>
		IEnumerable<Control> MovedControls { get; }
	}
}
