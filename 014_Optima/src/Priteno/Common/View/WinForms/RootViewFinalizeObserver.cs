/*
 * Runs a caller-supplied action once, when the watched root view is disposed or its session ends,
 * whichever comes first, and then detaches from both events.
 */
using System;
using Optima.Common.View;

namespace Priteno.Common.View.WinForms
{
    public class RootViewFinalizeObserver
    {
        private IRootView rootView;
        private Action finalizeAction;
        /// <summary>
        /// Never reset, so the action fires at most once per observer, even across later Subscribe
        /// calls.
        /// </summary>
        private bool isFinalized;

        public void Subscribe(IRootView rootView, Action finalizeAction)
        {
            // Runs before the null checks, so a call that throws still drops the earlier view's
            // subscription.
            Unsubscribe();
            if (rootView == null)
            {
                throw new ArgumentNullException("rootView");
            }
            if (finalizeAction == null)
            {
                throw new ArgumentNullException("finalizeAction");
            }
            this.rootView = rootView;
            this.finalizeAction = finalizeAction;
            rootView.Disposed += OnRootViewFinalized;
            rootView.SessionEnding += OnRootViewFinalized;
        }

        public void Unsubscribe()
        {
            if (this.rootView != null)
            {
                this.rootView.Disposed -= OnRootViewFinalized;
                this.rootView.SessionEnding -= OnRootViewFinalized;
                this.rootView = null;
            }
            this.finalizeAction = null;
        }

        private void OnRootViewFinalized(object sender, EventArgs e)
        {
            if (!this.isFinalized)
            {
                this.isFinalized = true;
                // The action must run before Unsubscribe, which sets finalizeAction to null.
                finalizeAction();
                Unsubscribe();
            }
        }
    }
}
