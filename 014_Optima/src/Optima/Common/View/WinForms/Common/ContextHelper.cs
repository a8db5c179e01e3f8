/*
 * Resolves a context id: an explicit tab control's id, else that of the nearest IContextualTab
 * above the control, else the local context.
 */
using Optima.Common.View.WinForms.Controls;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Common
{
    public class ContextHelper
    {
        private int c_localContext;
        /// <summary>
        /// Starts the search from the focused control.
        /// </summary>
        public int CalcLocalContextId(OpTabControl tabControl, Control owner)
        {
            return CalcLocalContextId(tabControl, owner, ControlManager.GetFocusControl());
        }
        public int CalcLocalContextId(OpTabControl tabControl, Control owner, Control control)
        {
            if (tabControl != null)            
                return tabControl.TabContextId;

            var pControl = control;
            // Climbs the Parent chain until null, owner or the first IContextualTab.
            while (!IsOwnerOrTabControlFound(owner, pControl))
                pControl = pControl.Parent;

            // Reaching owner yields the local context even if owner is itself an IContextualTab.
            return pControl == null || pControl == owner ? c_localContext : ((IContextualTab)pControl).TabContextId;
        }

        private static bool IsOwnerOrTabControlFound(Control owner, Control control)
        {
            // True when control is null, an IContextualTab, or owner.
            return !(!(control is IContextualTab) && control != null) || control == owner;
        }

        public ContextHelper()
        {
            // The form's own (local) context: 0, as OpForm.ContextId gives for a form with one context.
            c_localContext = 0;
        }
    }

}
