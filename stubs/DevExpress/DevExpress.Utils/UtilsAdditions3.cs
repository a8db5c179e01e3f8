// Stands in for further DevExpress.Utils / Data / LookAndFeel members the screens use: the mouse arguments of view handlers,
// the editor-menu contract, the row-cache mode, the visible-to-source row mapper, the default look-and-feel, smart-tag attributes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>Mouse arguments a view handler passes on; Handled stops further processing.</summary>
    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public DXMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }
        public bool Handled { get; set; }
        public bool IsHMouseWheel { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) => e as DXMouseEventArgs ?? new DXMouseEventArgs(e);
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>A control that shows a DXPopupMenu of its own (editors' text menu).</summary>
    public interface IDXMenuSupport
    {
        DXPopupMenu Menu { get; }
    }
}

namespace DevExpress.Utils.Design
{
    public enum SmartTagActionType { None, RefreshAfterExecute, CloseAfterExecute, RefreshBoundsAfterExecute }

    /// <summary>The designer's property descriptors; there is no designer here, so the descriptors stay as the base filtering left them.</summary>
    public static class DXPropertyDescriptor
    {
        public static void ConvertDescriptors(System.Collections.IDictionary properties, string[] skipProperties) { }
    }

    /// <summary>Opens the property's type editor for a component from a designer verb and sets the value the editor hands back.</summary>
    public static class EditorContextHelper
    {
        public static object EditValue(System.ComponentModel.Design.ComponentDesigner designer, object component, string propertyName)
        {
            var property = System.ComponentModel.TypeDescriptor.GetProperties(component)[propertyName];
            var editor = property?.GetEditor(typeof(System.Drawing.Design.UITypeEditor)) as System.Drawing.Design.UITypeEditor;
            if (editor == null) return null;
            var value = property.GetValue(component);
            var edited = editor.EditValue(null, designer?.Component?.Site, value);
            if (!property.IsReadOnly && !Equals(edited, value)) property.SetValue(component, edited);
            return edited;
        }
    }

    /// <summary>Marks a property shown in the designer's smart tag (kept; no designer here).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false)]
    public class SmartTagPropertyAttribute : Attribute
    {
        public SmartTagPropertyAttribute(string displayName, string category) : this(displayName, category, SmartTagActionType.None) { }
        public SmartTagPropertyAttribute(string displayName, string category, SmartTagActionType finalAction)
        {
            DisplayName = displayName; Category = category; FinalAction = finalAction;
        }
        public string DisplayName { get; }
        public string Category { get; }
        public SmartTagActionType FinalAction { get; }
    }
}

namespace DevExpress.Data
{
    /// <summary>Whether a view caches the row's values while the row is being updated.</summary>
    public enum CacheRowValuesMode { Disabled, CacheAll }
}

namespace DevExpress.Data.Helpers
{
    public partial class VisibleToSourceRowsMapper
    {
        private readonly List<int> rows = new List<int>();
        public VisibleToSourceRowsMapper() { }
        public VisibleToSourceRowsMapper(IEnumerable<int> visibleToSource) { if (visibleToSource != null) rows.AddRange(visibleToSource); }
        public int Count => rows.Count;
        /// <summary>The list-source row shown at a visible index (-1 past the end).</summary>
        public virtual int GetListSourceIndex(int index) => index >= 0 && index < rows.Count ? rows[index] : -1;
        public IEnumerable<int> GetRows() => rows;
        internal List<int> RowList => rows;
    }

    /// <summary>A mapper over an explicit list of list-source rows: visible index start+i shows row visible[i].</summary>
    public class VisibleToSourceRowsListMapper : VisibleToSourceRowsMapper
    {
        private readonly int start;
        public VisibleToSourceRowsListMapper(IEnumerable<int> visible, int start) : base(visible) { this.start = start; }
        public VisibleToSourceRowsListMapper(VisibleToSourceRowsMapper source) : base(source?.GetRows() ?? Enumerable.Empty<int>()) { }
        public int Start => start;
        public override int GetListSourceIndex(int index) => base.GetListSourceIndex(index - start);
    }
}

namespace DevExpress.LookAndFeel
{
    public class LookAndFeelChangedEventArgs : EventArgs
    {
        public LookAndFeelChangedEventArgs() { }
        public LookAndFeelChangedEventArgs(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }
    }

    /// <summary>The application-wide look-and-feel (UserLookAndFeel.Default).</summary>
    public class UserLookAndFeelDefault : UserLookAndFeel
    {
        public UserLookAndFeelDefault() : base(null) { UseDefaultLookAndFeel = false; }
        protected override void OnStyleChanged() => OnStyleChanged(new LookAndFeelChangedEventArgs());
        protected virtual void OnStyleChanged(LookAndFeelChangedEventArgs args) => base.OnStyleChanged();
        /// <summary>Designer hook: the component's look-and-feel follows this one (nothing to repaint here).</summary>
        public void UpdateDesignTimeLookAndFeelEx(IComponent component)
        {
            if (component is ISupportLookAndFeel s && s.LookAndFeel != null && s.LookAndFeel != this) s.LookAndFeel.ParentLookAndFeel = this;
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    using System.Drawing;

    public enum ItemHorizontalAlignment { Default, Left, Center, Right, Stretch }
    public enum ItemVerticalAlignment { Default, Top, Middle, Bottom, Stretch }
    public enum ItemLocation { Default, Left, Top, Right, Bottom }

    /// <summary>Lays out two items (an image and a caption) side by side or one above the other, with an indent between.</summary>
    public class Items2Panel
    {
        public ItemLocation Content1Location { get; set; } = ItemLocation.Left;
        public ItemVerticalAlignment Content1VerticalAlignment { get; set; }
        public ItemHorizontalAlignment Content1HorizontalAlignment { get; set; }
        public ItemVerticalAlignment Content2VerticalAlignment { get; set; }
        public ItemHorizontalAlignment Content2HorizontalAlignment { get; set; }
        public int HorizontalIndent { get; set; }
        public int VerticalIndent { get; set; }
        public Padding HorizontalPadding { get; set; }
        public Padding VerticalPadding { get; set; }

        private bool Horizontal => Content1Location != ItemLocation.Top && Content1Location != ItemLocation.Bottom;

        public Size CalcBestSize(Size content1, Size content2)
        {
            var pad = Horizontal ? HorizontalPadding : VerticalPadding;
            bool both = !content1.IsEmpty && !content2.IsEmpty;
            var size = Horizontal
                ? new Size(content1.Width + content2.Width + (both ? HorizontalIndent : 0), Math.Max(content1.Height, content2.Height))
                : new Size(Math.Max(content1.Width, content2.Width), content1.Height + content2.Height + (both ? VerticalIndent : 0));
            return new Size(size.Width + pad.Horizontal, size.Height + pad.Vertical);
        }

        public void ArrangeItems(Rectangle bounds, Size content1, Size content2, ref Rectangle bounds1, ref Rectangle bounds2)
        {
            var pad = Horizontal ? HorizontalPadding : VerticalPadding;
            var r = new Rectangle(bounds.X + pad.Left, bounds.Y + pad.Top, Math.Max(0, bounds.Width - pad.Horizontal), Math.Max(0, bounds.Height - pad.Vertical));
            bool both = !content1.IsEmpty && !content2.IsEmpty;
            if (Horizontal)
            {
                bool firstLeft = Content1Location != ItemLocation.Right;
                int x1 = firstLeft ? r.X : r.Right - content1.Width;
                int x2 = firstLeft ? r.X + content1.Width + (both ? HorizontalIndent : 0) : r.X;
                bounds1 = new Rectangle(x1, AlignV(r, content1.Height, Content1VerticalAlignment), content1.Width, content1.Height);
                bounds2 = new Rectangle(x2, AlignV(r, content2.Height, Content2VerticalAlignment), Math.Max(0, r.Width - content1.Width - (both ? HorizontalIndent : 0)), content2.Height);
            }
            else
            {
                bool firstTop = Content1Location != ItemLocation.Bottom;
                int y1 = firstTop ? r.Y : r.Bottom - content1.Height;
                int y2 = firstTop ? r.Y + content1.Height + (both ? VerticalIndent : 0) : r.Y;
                bounds1 = new Rectangle(AlignH(r, content1.Width, Content1HorizontalAlignment), y1, content1.Width, content1.Height);
                bounds2 = new Rectangle(AlignH(r, content2.Width, Content2HorizontalAlignment), y2, content2.Width, Math.Max(0, r.Height - content1.Height - (both ? VerticalIndent : 0)));
            }
        }

        private static int AlignV(Rectangle r, int height, ItemVerticalAlignment a) =>
            a == ItemVerticalAlignment.Top ? r.Y : a == ItemVerticalAlignment.Bottom ? r.Bottom - height : r.Y + (r.Height - height) / 2;
        private static int AlignH(Rectangle r, int width, ItemHorizontalAlignment a) =>
            a == ItemHorizontalAlignment.Left ? r.X : a == ItemHorizontalAlignment.Right ? r.Right - width : r.X + (r.Width - width) / 2;
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>Background painting settings: the colour disabled controls are painted with.</summary>
    public static class BackgroundPaintHelper
    {
        public static System.Drawing.Color DefaultDisabledColor { get; set; } = System.Drawing.SystemColors.Control;
    }
}

namespace DevExpress.Utils
{
    /// <summary>Argument checks.</summary>
    public static class Guard
    {
        public static void ArgumentNotNull(object value, string name)
        {
            if (value == null) throw new ArgumentNullException(name);
        }
    }
}
