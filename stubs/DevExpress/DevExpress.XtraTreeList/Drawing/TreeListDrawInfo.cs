// Stands in for DevExpress.XtraTreeList.Drawing.TreeListDrawInfo: what a tree painter draws with.
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList.Drawing
{
    public class TreeListDrawInfo
    {
        public TreeListDrawInfo(GraphicsCache cache, TreeListViewInfo viewInfo) { Cache = cache; ViewInfo = viewInfo; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache?.Graphics;
        public TreeListViewInfo ViewInfo { get; }
    }
}
