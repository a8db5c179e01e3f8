// Stands in for DevExpress.XtraGrid.Scrolling: a view's scroll bars (the grid's DataGridView scrolls itself; these keep their settings).
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Scrolling
{
    public class ScrollInfo : IDisposable
    {
        private HCrkScrollBar hScroll;
        private VCrkScrollBar vScroll;
        public ScrollInfo(BaseView view) { View = view; }
        public BaseView View { get; }
        public HCrkScrollBar HScroll => hScroll ?? (hScroll = CreateHScroll());
        public VCrkScrollBar VScroll => vScroll ?? (vScroll = CreateVScroll());
        protected virtual HCrkScrollBar CreateHScroll() => new HCrkScrollBar(this);
        protected virtual VCrkScrollBar CreateVScroll() => new VCrkScrollBar(this);
        public bool HScrollVisible { get; set; }
        /// <summary>The tool tip shown over the scroll bars.</summary>
        public string ScrollToolTip { get; private set; } = string.Empty;
        public virtual void SetScrollToolTip(string toolTip) => ScrollToolTip = toolTip ?? string.Empty;
        public bool VScrollVisible { get; set; }
        public virtual void Dispose() { hScroll?.Dispose(); vScroll?.Dispose(); }
    }

    public class HCrkScrollBar : HScrollBar
    {
        public HCrkScrollBar(ScrollInfo scrollInfo) { ScrollInfo = scrollInfo; }
        public ScrollInfo ScrollInfo { get; }
    }

    public class VCrkScrollBar : VScrollBar
    {
        public VCrkScrollBar(ScrollInfo scrollInfo) { ScrollInfo = scrollInfo; }
        public ScrollInfo ScrollInfo { get; }
    }
}
