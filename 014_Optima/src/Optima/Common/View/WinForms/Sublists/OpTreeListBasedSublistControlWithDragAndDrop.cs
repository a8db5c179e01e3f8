/*
 * Adds node drag and drop to a tree-list-based sublist. Once NodeDragDropEnabled is set, a plain
 * left press on a tree item is remembered. Moving past the system drag distance starts a move drag
 * whose data is a one-element object array holding the pressed node. Drag-over allows Move only
 * above a node, and the drop focuses the node under the pointer and raises NodeDragDrop with the
 * dragged and target nodes. The control only reports this pair; what the move means is left to the
 * event's handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms.Sublists
{
    public class OpTreeListBasedSublistControlWithDragAndDrop : OpTreeListBasedSublistControl, IPersistDefaultSettings, IReadOnlySupport, ITreeNodeDragDropControl
    {
        #region Fields

        /// <summary>
        /// Key for the NodeDragDrop handlers in the component's Events list.
        /// </summary>
        private static readonly object NodeDragDropEventKey;

        private bool m_nodeDragDropEnabled;
        /// <summary>
        /// Hit info of the last accepted press. A drop is ignored unless this is still set, so only
        /// drags that began with a press recorded by this control are reported.
        /// </summary>
        private TreeListHitInfo m_mouseMoveSourceHitInfo;

        #endregion

        #region Init

        static OpTreeListBasedSublistControlWithDragAndDrop()
        {
            NodeDragDropEventKey = new object();
        }

        public OpTreeListBasedSublistControlWithDragAndDrop()
        {
            m_nodeDragDropEnabled = false;
            m_mouseMoveSourceHitInfo = null;
        }

        private void OnRowDragDropUxTreeSublistMouseDown(object sender, MouseEventArgs e)
        {
            ProcessRowDragDropOnMouseDown(e);
        }

        private void OnRowDragDropUxTreeSublistMouseMove(object sender, MouseEventArgs e)
        {
            ProcessRowDragDropOnMouseMove(e);
        }

        #endregion

        #region Overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ProcessRowDragDropOnPaint(e);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            ProcessRowDragDropOnDragOver(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            ProcessRowDragDropOnDragDrop(drgevent);
        }

        #endregion

        #region Interface: IRowDragDropControl

        [DefaultValue(false), Description("Włącza i wyłącza funkcjonalność przeciągnij/upuść dla wierszy")]
        public bool NodeDragDropEnabled
        {
            get { return m_nodeDragDropEnabled; }
            set
            {
                m_nodeDragDropEnabled = value;
                // AllowDrop and the tree's mouse handlers are switched on only when the feature is
                // enabled. Turning it off does not detach the handlers, but each one then returns
                // at its enabled check.
                if(m_nodeDragDropEnabled)
                {
                    AllowDrop = true;
                    uxTreeSublist.MouseDown += OnRowDragDropUxTreeSublistMouseDown;
                    uxTreeSublist.MouseMove += OnRowDragDropUxTreeSublistMouseMove;
                }
            }
        }

        [Description("Zdarzenie - upuszczenie przeciągniętego wiersza. Wymaga ustawienia właściwości RowDragDropEnabled na true.")]
        public event System.EventHandler<TreeNodeDragDropEventArgs> NodeDragDrop
        {
            add { Events.AddHandler(NodeDragDropEventKey, value); }
            remove { Events.RemoveHandler(NodeDragDropEventKey, value); }
        }

        /// <summary>
        /// Fires NodeDragDrop; when there are no subscribers it does nothing.
        /// </summary>
        protected void RaiseNodeDragDrop(DevExpress.XtraTreeList.Nodes.TreeListNode dragSourceItem, DevExpress.XtraTreeList.Nodes.TreeListNode dropTargetNode)
        {
            var handler = (System.EventHandler<TreeNodeDragDropEventArgs>)Events[NodeDragDropEventKey];
            if(handler != null)
            {
                handler(this, new TreeNodeDragDropEventArgs(dragSourceItem, dropTargetNode));
            }
        }

        #endregion

        #region NodeDragDrop implementation

        protected void ProcessRowDragDropOnMouseDown(MouseEventArgs e)
        {
            // Any earlier press is forgotten before the enabled check.
            m_mouseMoveSourceHitInfo = null;

            if(!NodeDragDropEnabled)
            {
                return;
            }

            if(uxTreeSublist != null && e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.None)
            {
                var hitInfo = uxTreeSublist.CalcHitInfo(new Point(e.X, e.Y));
                // Presses on empty space or on a column header are not drag sources; any other hit
                // part of the tree is accepted.
                if(hitInfo.HitInfoType != HitInfoType.Empty && hitInfo.HitInfoType != HitInfoType.Column)
                {
                    m_mouseMoveSourceHitInfo = hitInfo;
                }
            }
        }

        protected void ProcessRowDragDropOnMouseMove(MouseEventArgs e)
        {
            if(!NodeDragDropEnabled)
            {
                return;
            }

	        // There is nothing to drag unless a press was recorded.
	        if (m_mouseMoveSourceHitInfo == null) return;

            Size dragSize = SystemInformation.DragSize;
            // The pointer has to leave a system-drag-size rectangle centred on the press point
            // before a drag starts, as in the grid-based variant.
            var dragRect = new Rectangle(
	            new Point(
		            m_mouseMoveSourceHitInfo.MousePoint.X - dragSize.Width/2,
		            m_mouseMoveSourceHitInfo.MousePoint.Y - dragSize.Height/2),
	            dragSize);

	        if (dragRect.Contains(new Point(e.X, e.Y))) return;

			if(uxTreeSublist == null || e.Button != MouseButtons.Left || m_mouseMoveSourceHitInfo == null) return;

	        // The tree's current item must also exist, although the dragged node is taken from the
	        // recorded press rather than from the current item.
	        var sourceItem = uxTreeSublist.CurrentItem;
			if (sourceItem == null) return;

			var node = m_mouseMoveSourceHitInfo.Node;
			// The node is wrapped in an object array, which is the format drag-over and drop look
			// for.
			var dataObject = new object[] { node };

			uxTreeSublist.DoDragDrop(dataObject, DragDropEffects.Move);
        }

        protected void ProcessRowDragDropOnPaint(PaintEventArgs e)
        {
            if(!NodeDragDropEnabled)
            {
                return;
            }
        }

        protected void ProcessRowDragDropOnDragOver(DragEventArgs e)
        {
            // A null payload refuses the drop. Data that is not an object array leaves the effect
            // as it was. This method runs whether or not NodeDragDropEnabled is set.
            if(e.Data == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if(e.Data.GetData(typeof(object[])) == null)
            {
                return;
            }

            // The screen coordinates are converted to the tree's own client space before hit
            // testing.
            var hitInfo = uxTreeSublist.CalcHitInfo(uxTreeSublist.PointToClient(new Point(e.X, e.Y)));

			var targetNode = hitInfo.Node;
			
			// Any node under the pointer is accepted as a target, including the dragged node
			// itself.
			e.Effect = (targetNode != null) ? DragDropEffects.Move : DragDropEffects.None;
        }

        protected void ProcessRowDragDropOnDragLeave(System.EventArgs e)
        {
            if(!NodeDragDropEnabled)
            {
                return;
            }

	        m_mouseMoveSourceHitInfo = null;
        }

        protected void ProcessRowDragDropOnDragDrop(DragEventArgs e)
        {
            if(!NodeDragDropEnabled)
            {
                return;
            }

			var hitInfo = uxTreeSublist.CalcHitInfo(uxTreeSublist.PointToClient(new Point(e.X, e.Y)));

			var targetNode = hitInfo.Node;

			// The node under the drop point is focused before any other check, even when it is
			// null or the drop is ignored afterwards.
			uxTreeSublist.FocusedNode = targetNode;

			if(targetNode == null)
			{
				// A drop on empty space ends the drag by forgetting the press, and no event is
				// raised.
				m_mouseMoveSourceHitInfo = null;

				return;
			}

			if(m_mouseMoveSourceHitInfo == null) return;
			if(e.Data == null) return;

			// The first array element is taken as the source node. If it is not a tree node, the
			// cast yields null and null is passed as the source.
			var values = (object[])e.Data.GetData(typeof(object[]));

			if(values != null && values.Length >= 1)
			{
				var sourceNode = values[0] as DevExpress.XtraTreeList.Nodes.TreeListNode;

				RaiseNodeDragDrop(sourceNode, targetNode);
			}
        }

        #endregion
    }
}
