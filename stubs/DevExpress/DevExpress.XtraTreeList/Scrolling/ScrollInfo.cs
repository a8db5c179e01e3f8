// Stands in for DevExpress.XtraTreeList.Scrolling.ScrollInfo: the tree's scroll bars (the TreeView scrolls itself; these keep their values).
using System;
using DevExpress.XtraEditors;

namespace DevExpress.XtraTreeList.Scrolling
{
    public class ScrollInfo : IDisposable
    {
        private HScrollBar hScroll;
        private VScrollBar vScroll;
        public ScrollInfo(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; }
        public HScrollBar HScroll => hScroll ?? (hScroll = CreateHScroll());
        public VScrollBar VScroll => vScroll ?? (vScroll = CreateVScroll());
        protected virtual HScrollBar CreateHScroll() => new HScrollBar();
        protected virtual VScrollBar CreateVScroll() => new VScrollBar();
        public int HScrollPos { get => HScroll.Value; set => HScroll.Value = Math.Max(HScroll.Minimum, Math.Min(HScroll.Maximum, value)); }
        public int VScrollPos { get => VScroll.Value; set => VScroll.Value = Math.Max(VScroll.Minimum, Math.Min(VScroll.Maximum, value)); }
        public virtual void Dispose() { hScroll?.Dispose(); vScroll?.Dispose(); }
    }
}
