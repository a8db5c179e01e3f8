/*
 * Adds two things to the standard DevExpress tree list painting: a focus frame around the empty
 * rows area when the control has focus but no node is focused, and a highlight of a matched string
 * inside one cell. The painter builds its paint helper with a callback to itself, and the helper
 * invokes it after the base has drawn the empty area. The matched string, node and column are set
 * from outside through the helper's properties.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Drawing;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.ViewInfo;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using System;

using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    public class OpTreeListPainter : TreeListPainter
    {
        /// <summary>
        /// The helper holds only a callback. When the callback runs, it reads the painter's current
        /// DrawInfo for the paint in progress.
        /// </summary>
        public override ITreeListPaintHelper CreatePaintHelper() => new OpTreeListPainterHelper(OnDrawEmptyArea);

        private void OnDrawEmptyArea()
        {
            if (EmptyAreaNeedsFocusFrame())
                DrawEmptyAreaFocusFrame();
        }

        /// <summary>
        /// The frame covers the EmptyRows rectangle and uses the Empty appearance of the current
        /// view info.
        /// </summary>
        private void DrawEmptyAreaFocusFrame()
            => PainterHelper.DrawListFocusRectangle(
                DrawInfo.Cache,
                DrawInfo.Graphics,
                DrawInfo.ViewInfo.ViewRects.EmptyRows,
                NeedsRedraw,
                DrawInfo.ViewInfo.PaintAppearance.Empty);

        private bool EmptyAreaNeedsFocusFrame()
        {
            var treeList = DrawInfo.ViewInfo.TreeList;
            // The frame is drawn only when the control has focus and no node is focused, such as a
            // focused empty list.
            return treeList.HasFocus && treeList.FocusedNode == null;
        }
    }

    public class OpTreeListPainterHelper : TreeListPaintHelper
    {
        private readonly Action _onDrawEmptyArea;

        /// <summary>
        /// The highlight appears only when this string is non-empty and both the node and the
        /// column match the cell being drawn. An empty string turns it off.
        /// </summary>
        private string _matchedString;
        private TreeListNode _matchedNode;
        private TreeListColumn _matchedColumn;

        public OpTreeListPainterHelper(Action onDrawEmptyArea)
        {
            _matchedString = string.Empty;
            _matchedNode = null;
            _matchedColumn = null;

            _onDrawEmptyArea = onDrawEmptyArea;
        }

        public string MatchedString { get => _matchedString; set => _matchedString = value; }

        public TreeListNode MatchedNode { get => _matchedNode; set => _matchedNode = value; }

        public TreeListColumn MatchedColumn { get => _matchedColumn; set => _matchedColumn = value; }

        public override void DrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            base.DrawNodeCell(e);

            // The cell is drawn normally first. For the matched cell, the editor painter draws it
            // again with MatchedString and contains-matching set. If the cell is focused, its
            // focus rectangle is drawn again on top afterwards.
            if (!string.IsNullOrEmpty(_matchedString) && e.Column == _matchedColumn && e.Node == _matchedNode)
            {
                e.EditViewInfo.MatchedString = _matchedString;
                e.EditViewInfo.MatchedStringUseContains = true;

                e.EditPainter.Draw(new ControlGraphicsInfoArgs(e.EditViewInfo as BaseControlViewInfo,
                    e.Cache, (e.EditViewInfo as BaseControlViewInfo).Bounds));

                if (e.Focused)
                {
                    DevExpress.Utils.Paint.XPaint.Graphics.DrawFocusRectangle(e.Graphics,
                        e.Bounds, e.Appearance.GetForeColor(), e.Appearance.GetBackColor());
                }
            }
        }

        public override void DrawEmptyArea(CustomDrawEmptyAreaEventArgs e)
        {
            base.DrawEmptyArea(e);
            // The callback runs after the base, so the focus frame is drawn on top of the default
            // empty-area painting.
            _onDrawEmptyArea();
        }
    }
}
