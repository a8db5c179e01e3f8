/*
 * Replaces the dock panel's VS2005-style docking mouse state with an OpDockingHandlerStateVS2005
 * bound to this handler, and disposes any disposable state when it is replaced or when the handler
 * is disposed.
 */
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking.Helpers;

namespace Optima.Common.View.WinForms.Components.Infrastructure
{
    public class OpDockPanelMouseHandler : DockPanelMouseHandler, System.IDisposable
	{
		public OpDockPanelMouseHandler(DockPanel owner) : base(owner)
		{
		}

        protected override BaseHandlerState CreateHandlerState(DockPanelState state)
        {
            // The outgoing state is disposed before its replacement is built, so Dispose only has
            // the current state left to release.
            if (MouseHandlerState is System.IDisposable disposableState)
                disposableState.Dispose();

            var newState = base.CreateHandlerState(state);

            return newState is DockingHandlerStateVS2005 ?
                   new OpDockingHandlerStateVS2005(this) :
                   newState;
        }

        public void Dispose()
        {
            if (MouseHandlerState is System.IDisposable disposableState)
                disposableState.Dispose();
        }
    }
}
