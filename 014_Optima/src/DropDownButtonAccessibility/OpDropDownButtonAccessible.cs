/*
 * Presents a drop-down button to accessibility clients as a push button. For split or default
 * drop-down styles it also has a single child for its arrow part. The arrow child is built from
 * the arrow info in the view info captured at construction and takes its bounds from that info.
 * Activating the arrow opens or closes the drop-down.
 */
using DevExpress.Accessibility;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace DropDownButtonAccessibility
{
    internal class OpDropDownButtonAccessible : DevExpress.Accessibility.BaseControlAccessible
    {
        private OpDropDownButton owner;

        private OpDropDownButtonViewInfo viewInfo;

        public OpDropDownButtonAccessible(OpDropDownButton owner, OpDropDownButtonViewInfo viewInfo) : base(owner)
        {
            this.owner = null;
            this.viewInfo = null;
            this.owner = owner;
            this.viewInfo = viewInfo;
        }

        /// <summary>
        /// This condition must match the one in OnChildrenCountChanged, so the declared count of
        /// one agrees with the single arrow added there. Other styles expose no children.
        /// </summary>
        protected override ChildrenInfo GetChildrenInfo()
        {
            if (this.owner.DropDownStyle.IsSplitOrDefault())
            {
                return new ChildrenInfo(ChildType.Button, 1);
            }
            return new ChildrenInfo(ChildType.Button, 0);
        }

        protected override void OnChildrenCountChanged()
        {
            base.OnChildrenCountChanged();

            if (this.owner.DropDownStyle.IsSplitOrDefault())
            {
                // The arrow info is read from the view info when children are rebuilt, not when
                // this accessible is created.
                this.AddChild(new DropDownArrowAccessible(this.owner, this.viewInfo.ButtonInfo.ArrowButtonInfo));
            }
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.PushButton;
        }

        private class DropDownArrowAccessible : ButtonAccessible
        {
            private OpDropDownButton owner;

            private EditorButtonObjectInfoArgs buttonInfo;

            public DropDownArrowAccessible(OpDropDownButton owner, EditorButtonObjectInfoArgs buttonInfo)
            {
                this.owner = null;
                this.buttonInfo = null;
                this.owner = owner;
                this.buttonInfo = buttonInfo;
            }

            protected override string GetName()
            {
                return base.GetString(AccStringId.Button);
            }

            public override Rectangle ClientBounds
            {
                get
                {
                    // Bounds come straight from the arrow's drawing info, so they reflect whatever
                    // layout that object currently holds.
                    return ((GraphicsInfoArgs)this.buttonInfo).Bounds;
                }
            }

            protected override AccessibleRole GetRole()
            {
                return AccessibleRole.ButtonDropDown;
            }

            protected override void DoDefaultAction()
            {
                // Toggles the drop-down: an open one is hidden and a closed one is shown.
                if (this.owner.IsOpened)
                {
                    this.owner.HideDropDown();
                }
                else
                {
                    this.owner.ShowDropDown();
                }
            }
        }
    }
}
