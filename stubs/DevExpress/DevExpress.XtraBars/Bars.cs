// Stands in for DevExpress.XtraBars.Bar, Bars and the bar dock controls: each bar is a ToolStrip placed, by dock row and
// column, in the dock control of its side of the form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Keeps bars, their manager and the side panels tied together. Setting Bar.Manager or adding
    /// to Bars links the two both ways. Each insert calls UpdateBars on the manager, and
    /// Bar.UpdateStrip then builds the bar's strip once: a StatusStrip for the status bar, a
    /// MenuStrip for the main menu, otherwise a ToolStrip. The strip is filled from ItemLinks and
    /// moved into the dock control for its side. ArrangeBars then stacks the strips there by
    /// DockRow, then DockCol, and sizes the panel to their preferred sizes. BarDockControls gives a
    /// dock control that has no side the first free one of top, bottom, left, right.
    /// </summary>
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowDelete { get; set; }
        public bool AllowRename { get; set; }
        public bool AllowCollapse { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool DrawBorder { get; set; } = true;
        public bool DrawSizeGrip { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
        public bool Hidden { get; set; }
        public bool IsMain { get; set; }
        public bool DockHorzOnly { get; set; }
    }

    /// <summary>A toolbar: a ToolStrip of the bar's links.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class Bar : Component, BarLinksHolder, ILinksOwner
    {
        private BarManager manager;
        private ToolStrip strip;
        private bool visible = true;
        private BarDockStyle dockStyle = BarDockStyle.Top;
        private string text = string.Empty;

        public Bar()
        {
            ItemLinks = new BarItemLinkCollection(this);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }
        public Bar(BarManager manager) : this() { Manager = manager; }
        public Bar(BarManager manager, string name) : this(manager) { BarName = name; Text = name; }

        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public string BarName { get; set; }
        public string Text { get => text; set { text = value ?? string.Empty; if (strip != null) strip.Text = text; } }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public int Offset { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public BarItemLinkAlignment BarItemHorzIndent { get; set; }
        public object Tag { get; set; }
        /// <summary>The control the bar's commands act on (kept for the commands that read it).</summary>
        public Control Control { get; set; }
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
        public bool IsMainMenu => manager?.MainMenu == this;
        public bool IsStatusBar => manager?.StatusBar == this;
        public ToolStrip ToolStrip => strip;

        public BarDockStyle DockStyle
        {
            get => dockStyle;
            set { dockStyle = value; manager?.UpdateBars(); }
        }
        public bool Visible
        {
            get => visible;
            set { visible = value; if (strip != null) strip.Visible = value; }
        }

        public BarManager Manager
        {
            get => manager;
            set
            {
                if (manager == value) return;
                manager?.Bars.Remove(this);
                manager = value;
                if (manager != null && !manager.Bars.Contains(this)) manager.Bars.Add(this);
            }
        }
        internal void SetManager(BarManager value) => manager = value;

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public BarItemLink InsertItem(BarItemLink beforeLink, BarItem item) => ItemLinks.Insert(beforeLink, item);
        public void AddItems(BarItem[] items) => ItemLinks.AddRange(items);
        public void RemoveLink(BarItemLink link) => ItemLinks.Remove(link);
        public void ClearLinks() => ItemLinks.Clear();
        public void ApplyDockRowCol() => manager?.UpdateBars();
        void ILinksOwner.OnLinksChanged() { if (strip != null) FillStrip(); }

        /// <summary>Creates the bar's ToolStrip and places it in the dock control of its side.</summary>
        internal void UpdateStrip()
        {
            if (manager?.Form == null) return;
            Control host = dockStyle == BarDockStyle.Standalone ? (Control)StandaloneBarDockControl : manager.GetDockControl(dockStyle);
            if (host == null) return;
            if (strip == null || strip.IsDisposed)
            {
                strip = IsStatusBar ? new StatusStrip() : (IsMainMenu ? new MenuStrip() : new ToolStrip());
                strip.Text = Text;
                strip.Tag = this;
                strip.GripStyle = OptionsBar.DrawDragBorder ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
                FillStrip();
            }
            bool vertical = dockStyle == BarDockStyle.Left || dockStyle == BarDockStyle.Right;
            strip.LayoutStyle = vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
            strip.Dock = vertical ? System.Windows.Forms.DockStyle.Left : System.Windows.Forms.DockStyle.Top;
            strip.Visible = visible;
            if (strip.Parent != host) host.Controls.Add(strip);
            if (host is BarDockControl dc) dc.ArrangeBars();
        }

        private void FillStrip() => StripBuilder.Fill(strip.Items, ItemLinks.Cast<BarItemLink>(), IsMainMenu);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                manager?.Bars.Remove(this);
                strip?.Dispose();
                strip = null;
            }
            base.Dispose(disposing);
        }

        public override string ToString() => BarName ?? Text;
    }

    public class Bars : CollectionBase, IEnumerable<Bar>
    {
        public Bars(BarManager manager) { Manager = manager; }
        public BarManager Manager { get; }
        public Bar this[int index] => (Bar)List[index];
        public Bar this[string name] => InnerList.Cast<Bar>().FirstOrDefault(b => b.BarName == name);
        public int Add(Bar bar) => List.Contains(bar) ? List.IndexOf(bar) : List.Add(bar);
        public Bar Add(string name) { var b = new Bar(Manager, name); return b; }
        public void AddRange(Bar[] bars) { foreach (Bar b in bars) Add(b); }
        public void Remove(Bar bar) { if (List.Contains(bar)) List.Remove(bar); }
        public bool Contains(Bar bar) => List.Contains(bar);
        IEnumerator<Bar> IEnumerable<Bar>.GetEnumerator() => InnerList.Cast<Bar>().ToList().GetEnumerator();
        protected override void OnInsertComplete(int index, object value) { ((Bar)value).SetManager(Manager); Manager.UpdateBars(); }
        protected override void OnRemoveComplete(int index, object value) { if (((Bar)value).Manager == Manager) ((Bar)value).SetManager(null); }
    }

    /// <summary>A panel along one side of the form that holds the bars docked there.</summary>
    [ToolboxItem(false)]
    public class BarDockControl : Panel
    {
        private BarManager manager;
        private BarDockStyle dockStyle = BarDockStyle.None;

        public BarDockControl() { TabStop = false; }
        public BarDockControl(BarManager manager, BarDockStyle dockStyle) : this() { Manager = manager; SetDockStyle(dockStyle); }

        public BarManager Manager
        {
            get => manager;
            set
            {
                if (manager == value) return;
                manager = value;
                if (manager != null && !manager.DockControls.Contains(this)) manager.DockControls.Add(this);
            }
        }
        internal void SetManager(BarManager value) => manager = value;

        /// <summary>The side of the form this control stands on (follows Dock when the designer set it).</summary>
        public BarDockStyle DockStyle
        {
            get
            {
                if (dockStyle != BarDockStyle.None) return dockStyle;
                switch (Dock)
                {
                    case System.Windows.Forms.DockStyle.Top: return BarDockStyle.Top;
                    case System.Windows.Forms.DockStyle.Bottom: return BarDockStyle.Bottom;
                    case System.Windows.Forms.DockStyle.Left: return BarDockStyle.Left;
                    case System.Windows.Forms.DockStyle.Right: return BarDockStyle.Right;
                }
                return BarDockStyle.None;
            }
        }

        internal void SetDockStyle(BarDockStyle style)
        {
            dockStyle = style;
            switch (style)
            {
                case BarDockStyle.Top: Dock = System.Windows.Forms.DockStyle.Top; break;
                case BarDockStyle.Bottom: Dock = System.Windows.Forms.DockStyle.Bottom; break;
                case BarDockStyle.Left: Dock = System.Windows.Forms.DockStyle.Left; break;
                case BarDockStyle.Right: Dock = System.Windows.Forms.DockStyle.Right; break;
            }
        }

        /// <summary>Orders the docked bars by row and column and sizes the control to hold them.</summary>
        internal void ArrangeBars()
        {
            var strips = Controls.OfType<ToolStrip>().Where(s => s.Tag is Bar).OrderBy(s => ((Bar)s.Tag).DockRow).ThenBy(s => ((Bar)s.Tag).DockCol).ToList();
            for (int i = strips.Count - 1; i >= 0; i--) strips[i].BringToFront();
            UpdateHeight();
        }

        internal void UpdateHeight()
        {
            bool vertical = DockStyle == BarDockStyle.Left || DockStyle == BarDockStyle.Right;
            int size = Controls.OfType<ToolStrip>().Where(s => s.Visible).Sum(s => vertical ? s.PreferredSize.Width : s.PreferredSize.Height);
            if (vertical) Width = size; else Height = size;
        }
    }

    /// <summary>A bar dock control placed anywhere on the form (bars with DockStyle Standalone).</summary>
    public class StandaloneBarDockControl : BarDockControl
    {
        public bool AutoSizeInLayoutControl { get; set; }
        public bool IsVertical { get; set; }
    }

    public class BarDockControls : CollectionBase, IEnumerable<BarDockControl>
    {
        private static readonly BarDockStyle[] order = { BarDockStyle.Top, BarDockStyle.Bottom, BarDockStyle.Left, BarDockStyle.Right };
        public BarDockControls(BarManager manager) { Manager = manager; }
        public BarManager Manager { get; }
        public BarDockControl this[int index] => (BarDockControl)List[index];
        public BarDockControl this[BarDockStyle style] => InnerList.Cast<BarDockControl>().FirstOrDefault(d => d.DockStyle == style);
        public int Add(BarDockControl control) => List.Contains(control) ? List.IndexOf(control) : List.Add(control);
        public void AddRange(BarDockControl[] controls) { foreach (var c in controls) Add(c); }
        public void Remove(BarDockControl control) { if (List.Contains(control)) List.Remove(control); }
        public bool Contains(BarDockControl control) => List.Contains(control);
        IEnumerator<BarDockControl> IEnumerable<BarDockControl>.GetEnumerator() => InnerList.Cast<BarDockControl>().ToList().GetEnumerator();

        /// <summary>A dock control added without a side gets the next free one (designers add top, bottom, left, right).</summary>
        protected override void OnInsertComplete(int index, object value)
        {
            var dc = (BarDockControl)value;
            dc.SetManager(Manager);
            if (dc.DockStyle == BarDockStyle.None && !(dc is StandaloneBarDockControl))
            {
                BarDockStyle free = order.FirstOrDefault(s => this[s] == null);
                dc.SetDockStyle(free == BarDockStyle.None ? BarDockStyle.Top : free);
            }
        }
    }
}
