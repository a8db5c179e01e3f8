// Stands in for the DevExpress.XtraTreeList.TreeList plumbing the code overrides: handler, view info, painter, scroll info (created on first use).
using System.Windows.Forms;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.Scrolling;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        private TreeListHandler handler;
        private TreeListViewInfo viewInfo;
        private TreeListPainter painter;
        private ScrollInfo scrollInfo;

        [System.ComponentModel.Browsable(false)] public TreeListHandler Handler => handler ?? (handler = CreateHandler());
        [System.ComponentModel.Browsable(false)] public TreeListViewInfo ViewInfo => viewInfo ?? (viewInfo = CreateViewInfo());
        [System.ComponentModel.Browsable(false)] public TreeListPainter Painter => painter ?? (painter = CreatePainter());
        [System.ComponentModel.Browsable(false)] public ScrollInfo ScrollInfo => scrollInfo ?? (scrollInfo = CreateScrollInfo());
        protected virtual TreeListHandler CreateHandler() => new TreeListHandler(this);
        protected virtual TreeListViewInfo CreateViewInfo() => new TreeListViewInfo(this);
        protected virtual TreeListPainter CreatePainter() => new TreeListPainter();
        protected virtual ScrollInfo CreateScrollInfo() => new ScrollInfo(this);

        /// <summary>Keys and mouse buttons go to the handler after the control's own events.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled) Handler.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (!e.Handled) Handler.OnKeyUp(e);
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled) Handler.OnKeyPress(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Handler.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Handler.OnMouseUp(e);
        }
    }
}
