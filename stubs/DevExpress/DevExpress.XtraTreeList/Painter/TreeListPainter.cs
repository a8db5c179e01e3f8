// Stands in for DevExpress.XtraTreeList.Painter: the tree's painter and paint helpers the code subclasses (the TreeView draws; these keep their settings).
using DevExpress.Utils;
using DevExpress.XtraTreeList.Drawing;

namespace DevExpress.XtraTreeList.Painter
{
    public interface ITreeListPaintHelper
    {
        void DrawNodeCell(CustomDrawNodeCellEventArgs e);
        void DrawEmptyArea(CustomDrawEmptyAreaEventArgs e);
    }

    public class TreeListPaintHelper : ITreeListPaintHelper
    {
        public virtual void DrawNodeCell(CustomDrawNodeCellEventArgs e) { }
        public virtual void DrawEmptyArea(CustomDrawEmptyAreaEventArgs e) { }
    }

    public class TreeListPainter
    {
        private ITreeListPaintHelper paintHelper;
        public TreeListPainter() { }
        public virtual ITreeListPaintHelper CreatePaintHelper() => new TreeListPaintHelper();
        public ITreeListPaintHelper DefaultPaintHelper => paintHelper ?? (paintHelper = CreatePaintHelper());
        /// <summary>The images shown while a node is dragged.</summary>
        public ImageCollection NodeDragImages { get; } = new ImageCollection();
        protected TreeListDrawInfo DrawInfo { get; set; }
        protected bool NeedsRedraw(System.Drawing.Rectangle r) => true;
    }
}
