using DevExpress.XtraBars.Docking.Helpers;

namespace Optima.Common.View.WinForms.Components.Infrastructure
{
	/// <summary>
	/// The VS2005 docking state OpDockPanelMouseHandler hands out in place of the base one (declared nowhere in the
	/// sources; written from its one caller: built from the handler, nothing more is asked of it).
	/// </summary>
	public class OpDockingHandlerStateVS2005 : DockingHandlerStateVS2005
	{
		public OpDockingHandlerStateVS2005(DockPanelMouseHandler handler) : base(handler)
		{
		}
	}
}
