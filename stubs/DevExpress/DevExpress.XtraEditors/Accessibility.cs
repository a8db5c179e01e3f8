// Stands in for the editors' accessible objects (DevExpress.Accessibility: TextEditAccessible, ButtonEditAccessible, ...): role,
// name and button children of an editor, as screen readers see them.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Accessibility
{
    public class BaseEditAccessible : BaseAccessible
    {
        public BaseEditAccessible(RepositoryItem item) { Item = item; Owner = item?.OwnerEdit; }
        public RepositoryItem Item { get; }
        public BaseEdit Edit => Item?.OwnerEdit;
        protected override string GetValue() => Edit?.Text;
    }

    public class TextEditAccessible : BaseEditAccessible
    {
        public TextEditAccessible(RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() => AccessibleRole.Text;
    }

    /// <summary>A button editor: one child per button.</summary>
    public class ButtonEditAccessible : TextEditAccessible
    {
        public ButtonEditAccessible(RepositoryItem item) : base(item) { }
        public new RepositoryItemButtonEdit Item => base.Item as RepositoryItemButtonEdit;
        protected override ChildrenInfo GetChildrenInfo() => new ChildrenInfo(ChildType.Button, Item?.Buttons.VisibleCount ?? 0);
        protected override void OnChildrenCountChanged()
        {
            if (Item == null) return;
            foreach (EditorButton b in Item.Buttons) if (b.Visible) AddButton(b);
        }
        protected virtual void AddButton(EditorButton button) => AddChild(new ButtonAccessible(Item, button));

        public new class ButtonAccessible : BaseAccessible
        {
            public ButtonAccessible(RepositoryItemButtonEdit item, EditorButton button) { Item = item; Button = button; Owner = item?.OwnerEdit; }
            public RepositoryItemButtonEdit Item { get; }
            public ButtonEdit Edit => Item?.OwnerEdit;
            public virtual EditorButton Button { get; }
            public virtual EditorButtonObjectInfoArgs GetInfo() => Button == null ? null : new EditorButtonObjectInfoArgs(Button, Button.Appearance);
            protected override AccessibleRole GetRole() => AccessibleRole.PushButton;
            protected override string GetName() => string.IsNullOrEmpty(Button?.Caption) ? Button?.Kind.ToString() : Button.Caption;
            protected override string GetDefaultAction() => "Press";
            protected override void DoDefaultAction() => Edit?.PerformClick(Button);
        }
    }

    public class PopupEditAccessible : ButtonEditAccessible
    {
        public PopupEditAccessible(RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() => AccessibleRole.ComboBox;
    }
    public class ComboBoxEditAccessible : PopupEditAccessible { public ComboBoxEditAccessible(RepositoryItem item) : base(item) { } }
    public class BaseSpinEditAccessible : ButtonEditAccessible
    {
        public BaseSpinEditAccessible(RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() => AccessibleRole.SpinButton;
    }
    public class CheckEditAccessible : BaseEditAccessible
    {
        public CheckEditAccessible(RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() => AccessibleRole.CheckButton;
    }
    public class RadioGroupAccessible : BaseEditAccessible
    {
        public RadioGroupAccessible(RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() => AccessibleRole.Grouping;
    }
    public class ProgressBarAccessible : BaseEditAccessible
    {
        public ProgressBarAccessible(RepositoryItem item) : base(item) { }
        protected override AccessibleRole GetRole() => AccessibleRole.ProgressBar;
    }
}
