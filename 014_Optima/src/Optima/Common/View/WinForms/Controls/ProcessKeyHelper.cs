using System;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Settings.Common;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Routes a key to the nearest ICaptureKeyControl at or above the control. It then routes it to
    /// every ICaptureKeyControl under a chosen root, stopping at the first one that marks the key
    /// handled.
    /// </summary>
    public class ProcessKeyHelper
    {
        public static void ProcessKey(KeyEventArgs e, Control control)
        {
            ICaptureKeyControl captureKeyControl = GetCaptureKeyControl(control);

            Control captureKeyControlByForm = null;
            
            if (captureKeyControl != null)
            {
                if (captureKeyControl.SupportProcessKey(e))
                {
                    try
                    {
                        captureKeyControl.ProcessKey(e);
                    }
                    catch (Exception)
                    {
                        // Marked handled before rethrowing, so a caller that catches the exception
                        // still sees the key as consumed.
                        e.Handled = true;
                        throw;
                    }
                    if (e.Handled)
                    {
                        // Obsłużona?
                        return;
                    }
                }
                else if (captureKeyControl is ICaptureKeyControlContainer)
                {
                    // A declining container becomes the root of the wider search.
                    captureKeyControlByForm = captureKeyControl as Control;
                }
                else
                {
                    var ctrl = (Control)captureKeyControl;
                    // A declining plain control passes the search root to the next capturing
                    // ancestor.
                    captureKeyControl = GetCaptureKeyControl(ctrl.Parent);
                    if (captureKeyControl != null)
                    {
                        captureKeyControlByForm = captureKeyControl as Control;
                    }
                }
            }

            // With no root chosen the whole form is searched. That search can include the control
            // already tried, which then gets the key a second time.
            if (captureKeyControlByForm == null)
            {
                // cała forma
                captureKeyControlByForm = control.FindForm();
            }
            if (captureKeyControlByForm != null)
            {
                // potraktuj go ogólnie jak Control, i wyszukaj te kontrolki na formie którte mogą zainteresować się `zakodowanym key`
                // np to zostało wywołane z posta forma i jej kontrolka -> forma szuka swoich kontrolek -> wpis mogą skorzystać 
                var control2 = captureKeyControlByForm as Control;
                ControlRecursiveTraverser finder = new ControlRecursiveTraverser(control2);
                var ctrls = finder.FindAll(o => o is ICaptureKeyControl, true);

                foreach (Control ctrl in ctrls)
                {
                    var c = (ICaptureKeyControl)ctrl;
                    // to mogą byc wszystkie kontrolki dostepne (ale sprawdzmy jeszcze raz), 
                    // wez od pod uwage teraz tylko te które moga zainteresowac sie przycisnietymi klawiszami
                    // np CommandButton typu NextPage gdy user naciska Alt+Down
                    if (c.SupportProcessKey(e))
                    {
                        try
                        {
                            c.ProcessKey(e);
                        }
                        catch (Exception)
                        {
                            e.Handled = true;
                            throw;
                        }
                        if (e.Handled)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the parents. Returns null for a null control or when no ancestor implements the
        /// interface.
        /// </summary>
        private static ICaptureKeyControl GetCaptureKeyControl(Control control)
        {
            if (control != null)
            {
                var captureKeyControl = control as ICaptureKeyControl;
                if (captureKeyControl == null && control.Parent != null)
                {
                    return GetCaptureKeyControl(control.Parent);
                }

                return captureKeyControl;
            }

            return null;
        }
    }
}
