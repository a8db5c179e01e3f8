// Stands in for more DevExpress.XtraEditors members the 014 editors use: a button's properties-changed refresh and pressed
// look, the text menu of an editor filled and placed (UpdateMenu/UpdateMenuCoords), a combo box stepping through its items,
// a look-up editor offering a typed text as a new value, a typed char going through the auto search, a link editor's
// check before it opens a link, a time editor's standard mask expanded by the culture, the hook a button state change
// passes through, a popup sizing itself to its content, and a form's Close-box setting.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;

namespace DevExpress.XtraEditors
{
    public partial class BaseButton
    {
        /// <summary>A property of the button changed: it is laid out and drawn again.</summary>
        protected virtual void OnPropertiesChanged() => LayoutChanged();
    }

    public partial class DropDownButton
    {
        /// <summary>Shows the button pressed (a key holds it down) or released.</summary>
        protected void UpdatePressedState(bool pressed)
        {
            InnerButton.FlatStyle = pressed ? FlatStyle.Flat : FlatStyle.Standard;
            InnerButton.Invalidate();
        }
    }

    public partial class TextEdit
    {
        /// <summary>Fills Menu with the editor's text commands (Undo ... Select All) in front of the items others added to it.</summary>
        protected void UpdateMenu()
        {
            var menu = Menu;
            for (int i = menu.Items.Count - 1; i >= 0; i--) if (menu.Items[i] is DXMenuItemTextEdit) menu.Items.RemoveAt(i);
            var fresh = CreateMenu();
            if (fresh == null) return;
            for (int i = 0; i < fresh.Items.Count; i++) menu.Items.Insert(i, fresh.Items[i]);
        }

        /// <summary>Where the menu opens when no position was given ((-1,-1)): under the editor's left edge.</summary>
        protected Point UpdateMenuCoords(Point pt) => pt == new Point(-1, -1) ? new Point(0, Height) : pt;
    }

    public partial class ComboBoxEdit
    {
        /// <summary>Moves the value delta items on (wrapping round when cycle is set, else stopping at the ends).</summary>
        protected void ScrollValue(int delta, bool cycle)
        {
            int count = Properties.Items.Count;
            if (count == 0 || Properties.ReadOnly) return;
            int index = SelectedIndex < 0 ? (delta > 0 ? -1 : count) : SelectedIndex;
            index += delta;
            if (cycle) index = ((index % count) + count) % count;
            else index = Math.Max(0, Math.Min(count - 1, index));
            if (index == SelectedIndex) return;
            SelectedIndex = index;
            IsModified = true;
        }
    }

    public partial class PopupBaseAutoSearchEdit
    {
        /// <summary>Takes a typed char as the editor does: through the auto search when it is on, else as plain typing.</summary>
        protected void ProcessChar(KeyPressEventArgs e)
        {
            if (AutoSearchEnabled && (e.KeyChar == '\b' || !char.IsControl(e.KeyChar))) ProcessAutoSearchChar(e);
            if (!e.Handled) base.OnKeyPress(e);
        }
    }

    public partial class LookUpEditBase
    {
        /// <summary>
        /// A typed text that no row shows is offered to the ProcessNewValue handlers (not while it is only a typed prefix);
        /// a handled one becomes the value.
        /// </summary>
        protected virtual void CheckInputNewValue(bool partialText)
        {
            if (partialText) return;
            var text = MaskBox.Text;
            if (text.Length == 0 || Properties.GetKeyValueByDisplayText(text) != null || text == Properties.GetDisplayText(Properties.DisplayFormat, EditValue)) return;
            var e = new ProcessNewValueEventArgs(text);
            Properties.RaiseProcessNewValue(e);
            if (e.Handled) EditValue = Properties.GetKeyValueByDisplayText(Convert.ToString(e.DisplayValue)) ?? e.DisplayValue;
        }
    }

    public partial class HyperLinkEdit
    {
        /// <summary>Whether the link may be opened after the OpenLink handlers ran: not handled by them, a value to open, browsing not switched off.</summary>
        protected virtual bool CanShowBrowser(OpenLinkEventArgs e) =>
            e != null && !e.Handled && e.EditValue != null && Properties.ShowBrowser != DefaultBoolean.False;
    }

    public partial class XtraForm
    {
        /// <summary>Whether the caption shows its Close button (kept: the system frame draws the caption).</summary>
        [DefaultValue(true)] public virtual bool CloseBox { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTimeEdit
    {
        /// <summary>The mask the editor works with: a standard time format (t, T) becomes the culture's pattern.</summary>
        protected string GetFormatMask(string editMask, CultureInfo culture)
        {
            var format = (culture ?? CultureInfo.CurrentCulture).DateTimeFormat;
            switch (editMask)
            {
                case "t": return format.ShortTimePattern;
                case "T": case null: case "": return format.LongTimePattern;
                default: return editMask;
            }
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public partial class ButtonEditViewInfo
    {
        /// <summary>Runs before a button's draw state changes (the hook an animated state change starts from; the stand-in draws states without animation).</summary>
        protected virtual void OnBeforeButtonStateChanged(EditorButtonObjectInfoArgs info, ObjectState newState, object animationId) { }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    public partial class PopupBaseForm
    {
        /// <summary>Sizes the popup to its content again (the first child's preferred size, never narrower than the editor).</summary>
        public void CalcFormSize()
        {
            if (Controls.Count == 0) return;
            var size = CalcFormSize(Controls[0].PreferredSize);
            if (OwnerEdit != null && size.Width < OwnerEdit.Width) size.Width = OwnerEdit.Width;
            Size = size;
        }
    }
}
