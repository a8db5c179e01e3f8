/*
 * Parent control designer that remembers the first parent its control gets and only allows the
 * control to be dropped back into that parent. If the control has no parent at Initialize, the
 * parent is captured from the first ParentChanged event that has a non-null parent.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using System.Diagnostics.CodeAnalysis;

namespace Optima.Common.View.WinForms.Design.Designers
{
    public class UnreparentableParentControlDesigner : ParentControlDesigner
    {
        /// <summary>
        /// Stays null until the control gets its first parent.
        /// </summary>
        private Control _originalParent;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            this.EnableStatusMessages();

            var control = component as Control;

            // Waits for ParentChanged when there is no parent yet.
            if (control.Parent == null)
                control.ParentChanged += Control_ParentChanged;
            else
                _originalParent = (component as Control).Parent;
        }

        void Control_ParentChanged(object sender, EventArgs e)
        {
            var control = sender as Control;

            if (control.Parent != null)
            {
                _originalParent = control.Parent;
                // Unsubscribes after the first real parent, so later moves do not replace the
                // recorded one.
                control.ParentChanged -= Control_ParentChanged;
            }
        }

        public override bool CanBeParentedTo(IDesigner parentDesigner)
        {
            bool designerCanBeParented = base.CanBeParentedTo(parentDesigner);
            // The result depends only on this comparison. While _originalParent is null, it is
            // true only for a target designer whose component is null.
            bool parenttypeCanBeParented = parentDesigner.Component == _originalParent;

            return parenttypeCanBeParented;
        }

        /// <summary>
        /// Gives an editor with no buttons a single default button, leaving existing buttons as
        /// they are.
        /// </summary>
        protected virtual void AdjustButton(ButtonEdit buttonEdit)
        {
            if (buttonEdit.Properties.Buttons.Count == 0)
                buttonEdit.Properties.CreateDefaultButton();
        }
    }
}
