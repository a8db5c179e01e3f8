using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls {
	/// <summary>
	/// Kontrolka z zaznaczaniem pojedynczych elementów.
	/// </summary>
	[ToolboxItem(true)]
	public class OpCheckedListBoxControl : CheckedListBoxControl {
	}
}
