/*
 * Triggers garbage collections as MDI child forms are disposed, and tracks forms that stay alive
 * afterwards. Each child form is registered on its first activation with a memory monitor and a
 * surviving-forms tracker, and its Disposed event is hooked. On disposal the form is unregistered,
 * and a collection is due when ten forms have been disposed since the last one or the monitor
 * reports growth over its threshold. Suspend and Resume nest, and a collection requested while
 * suspended waits until the last Resume.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;

using ISurvivingFormsTracker = SurvivingForms.ISurvivingFormsTracker;
namespace Optima.Common.View.WinForms.GCHelpers {
    public class GCCollectHelper {
        /// <summary>
        /// Subscriptions are forwarded to the leak detector created in the constructor, so warnings
        /// are raised by that tracker.
        /// </summary>
        public event EventHandler<SurvivingFormsWarningEventArgs> SurvivingFormsWarning
        {
            add { survivingFormsMonitor.AddSurvivingFormsWarning(value); }
            remove { survivingFormsMonitor.RemoveSurvivingFormsWarning(value); }
        }

        private readonly IMdiParentView mainView;
        private readonly MemorySizeMonitor formsMonitor = new MemorySizeMonitor (150);
        /// <summary>
        /// Decremented once per disposed child form; when it reaches zero a collection is forced
        /// and the value goes back to 10.
        /// </summary>
        private byte collectCountDown = 10;
        private readonly ISurvivingFormsTracker survivingFormsMonitor;
        /// <summary>
        /// Nesting depth of Suspend calls; while above zero, a due collection only sets
        /// collectPending.
        /// </summary>
        private int suspendCount;
        private bool collectPending;

        public GCCollectHelper(IMdiParentView mainView, ViewManager viewManager) {
            this.mainView = mainView;
            mainView.MdiChildActivate += MainView_MdiChildActivate;
            survivingFormsMonitor = new FormLeakDetector(mainView, viewManager);
        }

        private void MainView_MdiChildActivate(object sender, EventArgs e) {
            var childForm = mainView.ActiveMdiChild as Form;
            if (childForm == null) {
                return;
            }
            var formKey = GetFormKey(childForm);
            var opForm = childForm as OpForm;
            // Registers a form only on its first activation, when its key is not yet monitored,
            // and skips closed OpForm instances, disposed forms and sticky notes.
            if (formsMonitor.ContainsKey(formKey) == false && (opForm == null || opForm.IsClosed == false) && childForm.IsDisposed == false && !(childForm is OpStickyNote))
            {
                formsMonitor.BeginMonit(formKey);
                survivingFormsMonitor.Add(childForm);
                childForm.Disposed += ChildForm_Disposed;
            }
        }

        private void ChildForm_Disposed(object sender, EventArgs e) {
            // Decremented before the null check, so every Disposed notification counts toward the
            // countdown.
            collectCountDown--;
            var childForm = sender as Form;
            if (childForm == null)
            {
                return;
            }

            if (childForm.IsDisposed || childForm.Disposing)
            {
                childForm.Disposed -= ChildForm_Disposed;
            }

            var formKey = GetFormKey(childForm);
            // Evaluated before EndMonit, while the form's key is still monitored. Example: on the
            // tenth disposal since the last reset the countdown is 0, so a collection is due
            // whatever the memory check says.
            var shouldCollect = collectCountDown <= 0 || formsMonitor.IncreasedOverThreshold(formKey);
            formsMonitor.EndMonit(formKey);
            survivingFormsMonitor.Remove(childForm);
            if (shouldCollect)
            {
                collectCountDown = 10;
                // Clears the main view's reference to this form as the formerly active child
                // before collecting.
                mainView.ClearFormerlyActiveMdiChild(childForm as IView);
                if (suspendCount == 0)
                {
                    collectPending = false;
                    Optima.Common.GCHelper.Collect();
                    if (survivingFormsMonitor.HasSurvivingForms())
                    {
                        // Finalizers are waited for only when the tracker still reports surviving
                        // forms.
                        GC.WaitForPendingFinalizers();
                    }
                    survivingFormsMonitor.Release(childForm);
                }
                else
                {
                    collectPending = true;
                }
            }
        }

        public void Suspend() {
            suspendCount++;
        }

        public void Resume() {
            suspendCount--;
            // Extra Resume calls are clamped, so a later Suspend still counts from zero.
            if (suspendCount < 0) {
                suspendCount = 0;
            }
            if (suspendCount == 0 && collectPending)
            {
                collectPending = false;
                Optima.Common.GCHelper.Collect();
                // Passes null because a deferred collection is not tied to the one form whose
                // disposal requested it.
                survivingFormsMonitor.Release(null);
            }
        }

        /// <summary>
        /// OpForm instances are keyed by their Guid and other forms by their boxed hash code; a
        /// null form gives a null key.
        /// </summary>
        private static object GetFormKey(Form form) {
            var optimaForm = form as OpForm;
            return optimaForm != null ? (object)optimaForm.Guid : form?.GetHashCode();
        }
    }
}
