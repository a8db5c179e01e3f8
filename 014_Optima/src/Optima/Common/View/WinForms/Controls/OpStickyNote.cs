using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// The sticky-note window the shell can show as an MDI child (declared nowhere in the sources; written from its one
	/// caller: GCCollectHelper leaves these out of its leak monitoring). Nothing in the sources opens one yet.
	/// </summary>
	public class OpStickyNote : XtraForm
	{
	}
}
