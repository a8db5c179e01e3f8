// Stands in for the DevExpress rich editor's context menu: a right click builds the menu (cut, copy, paste, select all),
// PopupMenuShowing handlers may change or cancel it, then it is shown as a context menu.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraRichEdit
{
    public class PopupMenuShowingEventArgs : CancelEventArgs
    {
        public PopupMenuShowingEventArgs(DXPopupMenu menu, Point location) { Menu = menu; Location = location; }
        /// <summary>The menu about to be shown (handlers may add, remove or reorder items).</summary>
        public DXPopupMenu Menu { get; set; }
        public Point Location { get; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public partial class RichEditControl
    {
        private static readonly object popupMenuShowing = new object();
        public event PopupMenuShowingEventHandler PopupMenuShowing { add => Events.AddHandler(popupMenuShowing, value); remove => Events.RemoveHandler(popupMenuShowing, value); }
        protected virtual void RaisePopupMenuShowing(PopupMenuShowingEventArgs e) => (Events[popupMenuShowing] as PopupMenuShowingEventHandler)?.Invoke(this, e);

        /// <summary>The editor's own commands for the context menu.</summary>
        protected virtual DXPopupMenu CreatePopupMenu()
        {
            var menu = new DXPopupMenu();
            menu.Items.Add(new DXMenuItem("Cut", (s, e) => Cut()) { Enabled = !ReadOnly && SelectionLength > 0 });
            menu.Items.Add(new DXMenuItem("Copy", (s, e) => Copy()) { Enabled = SelectionLength > 0 });
            menu.Items.Add(new DXMenuItem("Paste", (s, e) => Paste()) { Enabled = !ReadOnly && Clipboard.ContainsText() });
            menu.Items.Add(new DXMenuItem("Select All", (s, e) => SelectAll()) { BeginGroup = true });
            return menu;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right || Options.Behavior.ShowPopupMenu == DocumentCapability.Disabled || Options.Behavior.ShowPopupMenu == DocumentCapability.Hidden) return;
            var args = new PopupMenuShowingEventArgs(CreatePopupMenu(), e.Location);
            RaisePopupMenuShowing(args);
            if (!args.Cancel && args.Menu != null) args.Menu.ShowPopup(this, e.Location);
        }
    }
}
