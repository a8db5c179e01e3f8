/*
 * Runs an action over a form and every form reachable from it through MDI children and owned
 * forms, depth first, handling each form before its children. The parent is fixed at construction,
 * and ForEach starts the walk from it.
 */
using System;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Common
{
    public class FormRecursiveTraverser
    {
        private readonly Form parentForm;

        public FormRecursiveTraverser(Form parent)
        {
            parentForm = parent;
        }

        /// <summary>
        /// Wywołuje podaną metodę
        /// dla formy ojca i formy dzieci, do nieskończoności
        /// </summary>
        public void ForEach(Predicate<Form> predicate, Action<Form> action)
        {
            TraverseForm(parentForm, predicate, action);
        }

        private void TraverseForm(Form frm, Predicate<Form> predicate, Action<Form> action)
        {
            if(frm != null)
                {
                // A null predicate selects every form, so the action must be non-null whenever any
                // form is selected.
                if (predicate == null || predicate(frm))
                {
                    action(frm);
                }
                // MDI children are walked before owned forms, and each branch is finished before
                // the next sibling starts.
                foreach (Form item in frm.MdiChildren)
                {
                    TraverseForm(item, predicate, action);
                }
                foreach (Form item in frm.OwnedForms)
                {
                    TraverseForm(item, predicate, action);
                }
            }
        }
    }
}
