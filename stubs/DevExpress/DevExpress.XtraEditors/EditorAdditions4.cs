// Stands in for the DevExpress popup editors' search and close machinery the screens override: the mask box's value-changed
// hook, entering the editor, which close modes accept the popup value, where the popup opens, Tab in an open popup, and the
// look-up editors' auto-complete (typed text finds the first row whose display text starts with it; the rest is selected).
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The text a key press gives in a text box: the selection is replaced by the key (Backspace removes one char).</summary>
    public class KeyPressHelper
    {
        public KeyPressHelper(string text, int selectionStart, int selectionLength, int maxLength)
        {
            Text = text ?? string.Empty;
            SelectionStart = Math.Max(0, Math.Min(selectionStart, Text.Length));
            SelectionLength = Math.Max(0, Math.Min(selectionLength, Text.Length - SelectionStart));
            MaxLength = maxLength;
        }
        public string Text { get; }
        public int SelectionStart { get; }
        public int SelectionLength { get; }
        public int MaxLength { get; }

        /// <summary>The text up to the caret after the key: what the user has typed so far.</summary>
        public string GetCorrectedAutoSearchText(char key)
        {
            var prefix = Text.Substring(0, SelectionStart);
            if (key == '\b') return SelectionLength > 0 || prefix.Length == 0 ? prefix : prefix.Substring(0, prefix.Length - 1);
            if (char.IsControl(key)) return prefix;
            var result = prefix + key;
            return MaxLength > 0 && result.Length > MaxLength ? result.Substring(0, MaxLength) : result;
        }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        /// <summary>The mask box's text changed (typing or pasting): the parsed text becomes the value.</summary>
        protected virtual void OnMaskBox_ValueChanged(object sender, EventArgs e) => OnMaskBoxTextChanged();
        protected bool IsMaskBoxAvailable => maskBox != null && !maskBox.IsDisposed && maskBox.Visible;
        protected override void OnEditorEnter(EventArgs e)
        {
            base.OnEditorEnter(e);
            UpdateDisplayText();
        }
    }

    public partial class PopupBaseEdit
    {
        /// <summary>Whether a close in this mode takes the popup's value (Cancel and outer clicks do not).</summary>
        protected virtual bool IsAcceptCloseMode(PopupCloseMode closeMode) => closeMode != PopupCloseMode.Cancel && closeMode != PopupCloseMode.Immediate;

        /// <summary>A click outside the open popup closes it.</summary>
        protected internal virtual void OnMouseDownClosePopup() => ClosePopup(PopupCloseMode.Immediate);

        /// <summary>The popup's screen bounds: under the editor, above it when there is no room below.</summary>
        protected internal virtual Rectangle CalcPopupFormBounds(Size size)
        {
            var screen = Screen.FromControl(this).WorkingArea;
            var p = PointToScreen(new Point(0, Height));
            if (p.Y + size.Height > screen.Bottom) p.Y = PointToScreen(Point.Empty).Y - size.Height;
            if (p.X + size.Width > screen.Right) p.X = Math.Max(screen.Left, screen.Right - size.Width);
            return new Rectangle(p, size);
        }

        /// <summary>Tab in an open popup takes its value and lets the focus move on.</summary>
        protected virtual void ProcessPopupTabKey(KeyEventArgs e) => ClosePopup(PopupCloseMode.Normal);
    }

    public partial class PopupBaseAutoSearchEdit
    {
        private string autoSearchText = string.Empty;

        /// <summary>The text typed so far in an auto-complete search.</summary>
        [System.ComponentModel.Browsable(false)]
        public string AutoSearchText { get => autoSearchText; set => autoSearchText = value ?? string.Empty; }

        /// <summary>Whether typed text searches the items (look-up editors).</summary>
        protected virtual bool AllowAutoSearch => false;
        private bool AutoSearchEnabled => AllowAutoSearch && Properties != null &&
            !Properties.ReadOnly && Properties.TextEditStyle == TextEditStyles.Standard && Properties.SearchMode != SearchMode.None && Properties.SearchMode != SearchMode.OnlyInPopup;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (AutoSearchEnabled && (e.KeyChar == '\b' || !char.IsControl(e.KeyChar))) ProcessAutoSearchChar(e);
            if (!e.Handled) base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (AutoSearchEnabled && AutoSearchText.Length > 0 && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Home || e.KeyCode == Keys.End))
            {
                ProcessAutoSearchNavKey(e);
                if (e.Handled) return;
            }
            base.OnKeyDown(e);
        }

        /// <summary>A typed char extends the search text; the first matching item becomes the value.</summary>
        protected virtual void ProcessAutoSearchChar(KeyPressEventArgs e)
        {
            ProcessFindItem(new KeyPressHelper(MaskBox.Text, MaskBox.SelectionStart, MaskBox.SelectionLength, Properties.MaxLength), e.KeyChar);
            e.Handled = true;
        }

        protected virtual void ProcessFindItem(KeyPressHelper helper, char pressedKey)
        {
            var search = helper.GetCorrectedAutoSearchText(pressedKey);
            AutoSearchText = search;
            int index = search.Length == 0 ? -1 : FindItem(search, 0);
            if (index >= 0)
            {
                SelectItem(index);
                FindUpdatePopupSelectedItem(index);
                var text = MaskBox.Text;
                MaskBox.SelectionStart = Math.Min(search.Length, text.Length);
                MaskBox.SelectionLength = Math.Max(0, text.Length - MaskBox.SelectionStart);
            }
            else
            {
                SetMaskBoxText(search);
                MaskBox.SelectionStart = search.Length;
                IsModified = true;
            }
        }

        /// <summary>The index of the first item from startIndex whose text starts with the given text (-1: none).</summary>
        protected virtual int FindItem(string text, int startIndex) => -1;
        /// <summary>Makes the item at an index the value.</summary>
        protected virtual void SelectItem(int index) { }
        /// <summary>Shows a found item as the selected one in the open popup.</summary>
        protected virtual void FindUpdatePopupSelectedItem(int itemIndex) { }
        /// <summary>Left/Right/Home/End end the search (the caret then moves as usual).</summary>
        protected virtual void ProcessAutoSearchNavKey(KeyEventArgs e) => AutoSearchText = string.Empty;
    }

    public partial class LookUpEditBase
    {
        protected override bool AllowAutoSearch => true;
        protected override int FindItem(string text, int startIndex)
        {
            var rows = Properties.GetRows();
            for (int i = Math.Max(0, startIndex); i < rows.Count; i++)
            {
                var display = Convert.ToString(RepositoryItemLookUpEditBase.GetMemberValue(rows[i], Properties.DisplayMember));
                if (display.StartsWith(text, StringComparison.CurrentCultureIgnoreCase)) return i;
            }
            return -1;
        }

        protected override void SelectItem(int index)
        {
            var rows = Properties.GetRows();
            if (index < 0 || index >= rows.Count) return;
            EditValue = RepositoryItemLookUpEditBase.GetMemberValue(rows[index], Properties.ValueMember);
            IsModified = true;
            UpdateDisplayText();
        }

        /// <summary>Moves the value by delta rows (the wheel over a focused, closed editor).</summary>
        protected virtual void ScrollEditValue(int delta)
        {
            var rows = Properties.GetRows();
            if (rows.Count == 0 || Properties.ReadOnly) return;
            int current = -1;
            for (int i = 0; i < rows.Count; i++)
                if (Equals(RepositoryItemLookUpEditBase.GetMemberValue(rows[i], Properties.ValueMember), EditValue)) { current = i; break; }
            SelectItem(Math.Max(0, Math.Min(rows.Count - 1, current + delta)));
        }

        protected override void OnMouseWheelCore(MouseEventArgs e)
        {
            base.OnMouseWheelCore(e);
            if (Focused && !IsPopupOpen && e.Delta != 0) ScrollEditValue(e.Delta > 0 ? -1 : 1);
        }
    }
}
