/*
 * Accessibility object for a drop-down button. The button itself reports the PushButton role, and
 * when its drop-down style is split or default it exposes one child fragment for the arrow part.
 * That child takes its bounds from the arrow button info in the view info and toggles the
 * drop-down as its default action. GetChildrenInfo and OnChildrenCountChanged test the same
 * condition, so the declared child count matches the child actually added.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraEditors.Drawing;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace DropDownButtonAccessibility
{
    internal class DropDownButtonAccessible : BaseControlAccessible
    {
        private OpDropDownButton button;
        /// <summary>
        /// Kept so the arrow child can be built from the current arrow button info whenever
        /// children are rebuilt.
        /// </summary>
        private OpDropDownButtonViewInfo viewInfo;

        public DropDownButtonAccessible(OpDropDownButton button, OpDropDownButtonViewInfo viewInfo)
        : base(button)
        {
            this.button = button;
            this.viewInfo = viewInfo;
        }

        protected override ChildrenInfo GetChildrenInfo()
        {
            if (this.button.DropDownStyle.IsSplitOrDefault())
                return new ChildrenInfo(ChildType.Fragment, 1);
            return new ChildrenInfo(ChildType.Fragment, 0);
        }

        protected override void OnChildrenCountChanged()
        {
            base.OnChildrenCountChanged();
            if (this.button.DropDownStyle.IsSplitOrDefault())
                this.AddChild(new ArrowButtonAccessible(this.button, this.viewInfo.ButtonInfo.ArrowButtonInfo));
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.PushButton;
        }

        private class ArrowButtonAccessible : ButtonAccessible
        {
            private OpDropDownButton owner;
            /// <summary>
            /// Bounds are read from this object on each request rather than copied into a rectangle
            /// at construction.
            /// </summary>
            private EditorButtonObjectInfoArgs arrowInfo;

            public ArrowButtonAccessible(OpDropDownButton owner, EditorButtonObjectInfoArgs arrowInfo)
            {
                this.owner = owner;
                this.arrowInfo = arrowInfo;
            }

            protected override string GetName()
            {
                return this.GetString(AccStringId.DropDownButton);
            }

            public override Rectangle ClientBounds
            {
                get
                {
                    return this.arrowInfo.Bounds;
                }
            }

            protected override AccessibleRole GetRole()
            {
                return AccessibleRole.ButtonDropDown;
            }

            protected override void DoDefaultAction()
            {
                // Toggles the drop-down: an open one is hidden, a closed one is shown.
                if (this.owner.IsOpened)
                    this.owner.HideDropDown();
                else
                    this.owner.ShowDropDown();
            }
        }
    }
}
