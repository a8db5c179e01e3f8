/*
 * Presents an OpDateEdit to accessibility clients as a tree in which each editor button becomes a
 * child. The button at the repository item's spin index appears as a spin box with two arrow
 * children, and the other buttons appear as named buttons. Each arrow reads its own button and
 * drawing info from the spin box's current info whenever it is queried. Activating an arrow calls
 * the edit's spin method, so the tree holds no date state of its own.
 */
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System.Drawing;
using System.Windows.Forms;

namespace DateEditAccessibility
{
    #region OpDateEditAccessible
    internal class OpDateEditAccessible : ButtonEditAccessible
    {
        private OpDateEdit dateEdit;

        public OpDateEditAccessible(OpDateEdit dateEdit)
            : base(dateEdit.Properties)
        {
            this.dateEdit = dateEdit;
        }

        /// <summary>
        /// Reinterprets the base item with a cast that yields null when the editor's properties are
        /// not an OpDateEditRepositoryItem; AddButton relies on it being non-null.
        /// </summary>
        protected new OpDateEditRepositoryItem Item
        {
            get { return base.Item as OpDateEditRepositoryItem; }
        }

        /// <summary>
        /// The spin check comes first, so if SpinButtonIndex is 0 that button becomes a spin box
        /// and does not get the localized generic name. Any other index is named by position, for
        /// example index 2 yields "Button 2".
        /// </summary>
        protected override void AddButton(EditorButton button)
        {
            if (button.Index == this.Item.SpinButtonIndex)
                base.AddChild(new SpinButtonAccessible(this.Item, button));
            else if (button.Index == 0)
                this.AddChild(new NamedButtonAccessible(Item, button, base.GetString(AccStringId.Button)));
            else
                this.AddChild(new NamedButtonAccessible(Item, button));
        }
        protected class NamedButtonAccessible : ButtonEditAccessible.ButtonAccessible
        {
            private string name;
            public NamedButtonAccessible(OpDateEditRepositoryItem item, EditorButton button) : this(item, button, "") { }
            public NamedButtonAccessible(OpDateEditRepositoryItem item, EditorButton button, string name) : base(item, button)
            {
                // A null or empty name falls back to the position-based label, which the
                // two-argument constructor always triggers by passing an empty string.
                if(string.IsNullOrEmpty(name))
                    this.name = "Button " + button.Index.ToString();
                else
                    this.name = name;
            }
            protected override string GetName()
            {
                return this.name;
            }
        }
        protected class SpinButtonAccessible : ButtonEditAccessible.ButtonAccessible
        {
            public SpinButtonAccessible(OpDateEditRepositoryItem item, EditorButton button) : base(item, button) { }
            public new OpDateEdit Edit
            {
                get { return base.Edit as OpDateEdit; }
            }
            public new OpDateEditRepositoryItem Item
            {
                get { return base.Item as OpDateEditRepositoryItem; }
            }

            protected override AccessibleRole GetRole()
            {
                return AccessibleRole.SpinButton;
            }

            /// <summary>
            /// The spin box has no action of its own and reports none; activation is handled by its
            /// arrow children.
            /// </summary>
            protected override void DoDefaultAction()
            {

            }
            protected override string GetDefaultAction()
            {
                return null;
            }

            /// <summary>
            /// Declares two children, matching the two arrows that OnChildrenCountChanged adds.
            /// </summary>
            protected override ChildrenInfo GetChildrenInfo()
            {
                return new ChildrenInfo("spin", 2);
            }

            protected override void OnChildrenCountChanged()
            {
                // The up arrow is added first, so it is the first child.
                AddChild(new SpinArrowAccessible(this, Item, base.Button, true));
                AddChild(new SpinArrowAccessible(this, Item, base.Button, false));
            }

            public override Rectangle ClientBounds
            {
                get
                {
                    return base.ClientBounds;
                }
            }

            protected override string GetName()
            {
                return base.GetString(AccStringId.SpinBox);
            }
        }

        protected class SpinArrowAccessible : ButtonEditAccessible.ButtonAccessible
        {
            private SpinButtonAccessible owner;
            private bool up;

            public SpinArrowAccessible(SpinButtonAccessible owner, OpDateEditRepositoryItem item, EditorButton button, bool up) : base(item, button)
            {
                this.owner = owner;
                this.up = up;
            }
            
            /// <summary>
            /// Resolves the concrete arrow from the owner's current spin info, so up=true gives
            /// UpButton. If the owner's info is not spin info, it falls back to the whole spin
            /// button.
            /// </summary>
            public override EditorButton Button
            {
                get
                {
                    if (this.GetSpinInfo() != null)
                        return (this.up) ? this.GetSpinInfo().UpButton : this.GetSpinInfo().DownButton;

                    return base.Button;
                }
            }

            /// <summary>
            /// Returns null instead of the base info when spin info is absent, and GetName then
            /// reports no name.
            /// </summary>
            public override EditorButtonObjectInfoArgs GetInfo()
            {
                if (this.GetSpinInfo() != null)
                    return (this.up) ? this.GetSpinInfo().UpButtonInfo : this.GetSpinInfo().DownButtonInfo;

                return null;
            }

            /// <summary>
            /// Read again on every call, so the arrow follows the owner's latest info instead of
            /// caching it.
            /// </summary>
            protected SpinButtonObjectInfoArgs GetSpinInfo()
            {
                return this.owner.GetInfo() as SpinButtonObjectInfoArgs;
            }

            protected override string GetName()
            {
                if (GetInfo() == null)
                    return null;
                // The name depends on the drawn button's kind, not on the up flag, so horizontal
                // spin kinds get left and right names. Any other kind yields null.
                ButtonPredefines kind = GetInfo().Button.Kind;
                switch (kind)
                {
                    case ButtonPredefines.SpinUp:
                        return base.GetString(AccStringId.SpinUpButton);
                    case ButtonPredefines.SpinDown:
                        return base.GetString(AccStringId.SpinDownButton);
                    case ButtonPredefines.SpinRight:
                        return base.GetString(AccStringId.SpinRightButton);
                    case ButtonPredefines.SpinLeft:
                        return base.GetString(AccStringId.SpinLeftButton);
                }
                return null;
            }
                        
            protected override void DoDefaultAction()
            {
                // Edit is null when the owner's edit is not an OpDateEdit, and the action is then
                // ignored.
                if (this.owner.Edit == null)
                    return;

                if (this.up)
                    this.owner.Edit.DoSpinPublic(true);
                else
                    this.owner.Edit.DoSpinPublic(false);
            }
        }

    }
    #endregion

}
