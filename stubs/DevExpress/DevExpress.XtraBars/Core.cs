// Stands in for DevExpress.XtraBars shared enums, shortcuts and event arguments of the bar items.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Plain data, apart from BarShortcut, which builds its text as modifier prefixes plus a key
    /// name taken from its table, or the key's enum name if the table has no entry. It compares by
    /// both keys, so two separately built shortcuts with the same keys are equal. The
    /// event-argument classes only carry the values given to their constructors.
    /// </summary>
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemLinkAlignment { Default, Left, Right, Near = Left, Far = Right }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    [Flags] public enum BarLinkState { Normal = 0, Highlighted = 1, Pressed = 2, Checked = 4, Disabled = 8 }
    public enum BarManagerHookResult { NotProcessed, Processed, ProcessedExit }
    public enum BarLinkAction { MouseClick, MouseDoubleClick, KeyClick, DropDown, PressArrow }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum BarItemBorderStyle { None, Single, Lowered, Raised }
    public enum BarMenuMerge { Add, MergeItems, Remove, Replace }
    public enum BarItemCaptionAlignment { Default, Left, Right, Top, Bottom }
    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, KeyTip = 16 }

    /// <summary>A key combination that clicks a bar item; optionally a second key after the first.</summary>
    [TypeConverter(typeof(BarShortcutConverter))]
    public class BarShortcut
    {
        // Display names for keys; callers may replace entries (by reflection) to localize the shortcut text.
        private static Hashtable keyDisplayText = new Hashtable();

        public static readonly BarShortcut Empty = new BarShortcut();

        public BarShortcut() : this(Keys.None, Keys.None) { }
        public BarShortcut(Keys key) : this(key, Keys.None) { }
        public BarShortcut(Keys key, Keys secondKey) { Key = key; SecondKey = secondKey; }
        public BarShortcut(Shortcut shortcut) : this((Keys)shortcut) { }
        public BarShortcut(BarShortcut shortcut) : this(shortcut?.Key ?? Keys.None, shortcut?.SecondKey ?? Keys.None) { }

        public Keys Key { get; }
        public Keys SecondKey { get; }
        public bool IsExist => Key != Keys.None && (Key & Keys.KeyCode) != Keys.None;
        public bool IsValidShortcut => IsExist;
        public string DisplayString => ToString();
        /// <summary>The menu shortcut of a one-key shortcut (None for a two-key one).</summary>
        public Shortcut ToMenuShortcut() => IsExist && SecondKey == Keys.None ? (Shortcut)Key : Shortcut.None;

        private static string KeyText(Keys k)
        {
            if (k == Keys.None) return string.Empty;
            string text = string.Empty;
            if ((k & Keys.Control) != 0) text += "Ctrl+";
            if ((k & Keys.Shift) != 0) text += "Shift+";
            if ((k & Keys.Alt) != 0) text += "Alt+";
            Keys code = k & Keys.KeyCode;
            object display = keyDisplayText[code];
            return text + (display as string ?? code.ToString());
        }

        public override string ToString()
        {
            if (!IsExist) return string.Empty;
            return SecondKey == Keys.None ? KeyText(Key) : KeyText(Key) + ", " + KeyText(SecondKey);
        }

        public override bool Equals(object obj) => obj is BarShortcut s && s.Key == Key && s.SecondKey == SecondKey;
        public override int GetHashCode() => ((int)Key * 397) ^ (int)SecondKey;
        public static bool operator ==(BarShortcut a, BarShortcut b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        public static bool operator !=(BarShortcut a, BarShortcut b) => !(a == b);
    }

    public class BarShortcutConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) => destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string)) return value?.ToString() ?? string.Empty;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ShortcutItemClickEventHandler(object sender, ShortcutItemClickEventArgs e);
    public class ShortcutItemClickEventArgs : CancelEventArgs
    {
        public ShortcutItemClickEventArgs(BarItem item, BarShortcut shortcut) { Item = item; Shortcut = shortcut; }
        public BarItem Item { get; }
        public BarShortcut Shortcut { get; }
    }

    public delegate void HighlightedLinkChangedEventHandler(object sender, HighlightedLinkChangedEventArgs e);
    public class HighlightedLinkChangedEventArgs : EventArgs
    {
        public HighlightedLinkChangedEventArgs(BarItemLink link, BarItemLink prevLink) { Link = link; PrevLink = prevLink; }
        public BarItemLink Link { get; }
        public BarItemLink PrevLink { get; }
    }

    public delegate void QueryShowPopupMenuEventHandler(object sender, QueryShowPopupMenuEventArgs e);
    public class QueryShowPopupMenuEventArgs : CancelEventArgs
    {
        public QueryShowPopupMenuEventArgs(Control control, System.Drawing.Point position) { Control = control; Position = position; }
        public Control Control { get; }
        public System.Drawing.Point Position { get; }
    }

    public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);
    public class ListItemClickEventArgs : EventArgs
    {
        public ListItemClickEventArgs(BarItem item, int index) { Item = item; Index = index; }
        public BarItem Item { get; }
        public int Index { get; }
    }

    public delegate void ShowingEditorEventHandler(object sender, ItemCancelEventArgs e);
    public class ItemCancelEventArgs : CancelEventArgs
    {
        public ItemCancelEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
}
