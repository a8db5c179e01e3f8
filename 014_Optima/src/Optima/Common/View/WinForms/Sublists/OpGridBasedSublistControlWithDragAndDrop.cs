/*
 * Adds row reordering by drag and drop to a grid-based sublist. A plain left press on a data row
 * records it as the source, and moving past the system drag distance starts a drag that carries
 * that press's GridHitInfo. Drag-over tracks the hovered row as the drop target and repaints an
 * insertion line and highlight, and the drop raises RowDragDrop with the source and target row
 * handles. Mouse events reach the same processing both from the grid view and from the control's
 * own overrides. Nothing happens until RowDragDropEnabled is set, and the control never reorders
 * data itself: that is left to the event's handlers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Sublists
{
    public class OpGridBasedSublistControlWithDragAndDrop : OpGridBasedSublistControl, IRowDragDropControl
    {
        #region Constants

        /// <summary>
        /// Exposes the grid's new-item row handle. Mouse-down refuses that row as a drag source,
        /// and drag-over refuses it as a drop target.
        /// </summary>
        public const int NewItemRowHandle = GridControl.NewItemRowHandle;

        #endregion

        #region Fields

        /// <summary>
        /// Key for the RowDragDrop handlers in the component's Events list; one static instance
        /// serves every control because each control has its own list.
        /// </summary>
        private static readonly object RowDragDropEventKey;

        private bool m_rowDragDropEnabled;
        /// <summary>
        /// Hit info of the last accepted left press. While it is non-null, the next mouse move may
        /// start a drag. It is cleared once the drag starts or on the next press.
        /// </summary>
        private GridHitInfo m_mouseMoveSourceGridHitInfo;
        /// <summary>
        /// Row handle of the pressed row, or -1 when there is none; paint uses it to decide which
        /// edge of the target row gets the insertion line.
        /// </summary>
        private int m_dragSourceIndex;
        /// <summary>
        /// Hovered drop-target row handle, or -1 when there is none; it is written only through
        /// CurrentDropTarget, so every change repaints.
        /// </summary>
        private int m_dragTargetIndex;

        #endregion

        #region Init

        static OpGridBasedSublistControlWithDragAndDrop()
        {
            RowDragDropEventKey = new object();
        }

        public OpGridBasedSublistControlWithDragAndDrop()
        {
            m_rowDragDropEnabled = false;
            m_mouseMoveSourceGridHitInfo = null;
            m_dragSourceIndex = -1;
            m_dragTargetIndex = -1;

            // Presses and moves over the grid view are caught here as well as through the
            // control's own overrides, so both routes run the same processing.
            uxGridSublistView.MouseDown += OnRowDragDropUxGridSublistViewMouseDown;
            uxGridSublistView.MouseMove += OnRowDragDropUxGridSublistViewMouseMove;
        }

        private void OnRowDragDropUxGridSublistViewMouseDown(object sender, MouseEventArgs e)
        {
            ProcessRowDragDropOnMouseDown(e);
        }

        private void OnRowDragDropUxGridSublistViewMouseMove(object sender, MouseEventArgs e)
        {
            ProcessRowDragDropOnMouseMove(e);
        }

        #endregion

        #region Overrides

        protected override void OnMouseDown(MouseEventArgs ev)
        {
            base.OnMouseDown(ev);
            ProcessRowDragDropOnMouseDown(ev);
        }

        protected override void OnMouseMove(MouseEventArgs ev)
        {
            base.OnMouseMove(ev);
            ProcessRowDragDropOnMouseMove(ev);
        }
        
        /// <summary>
        /// The control is painted first so that the drop indicator is drawn on top of it.
        /// </summary>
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

        protected override void OnDragLeave(System.EventArgs e)
        {
            base.OnDragLeave(e);
            ProcessRowDragDropOnDragLeave(e);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            ProcessRowDragDropOnDragDrop(drgevent);
        }

        #endregion

        #region Interface: IRowDragDropControl

        [DefaultValue(false), Description("Włącza i wyłącza funkcjonalność przeciągnij/upuść dla wierszy")]
        public bool RowDragDropEnabled
        {
            get { return m_rowDragDropEnabled; }
            set
            {
                m_rowDragDropEnabled = value;
                // Enabling also turns on AllowDrop so the control receives drag-over and drop
                // events. Disabling leaves AllowDrop as it is; the enabled checks in the handlers
                // stop the feature instead.
                if(m_rowDragDropEnabled)
                {
                    AllowDrop = true;
                }
            }
        }

        [Description("Zdarzenie - upuszczenie przeciągniętego wiersza. Wymaga ustawienia właściwości RowDragDropEnabled na true.")]
        public event System.EventHandler<ListRowDragDropEventArgs> RowDragDrop
        {
            add { Events.AddHandler(RowDragDropEventKey, value); }
            remove { Events.RemoveHandler(RowDragDropEventKey, value); }
        }

        /// <summary>
        /// Fires RowDragDrop with the row handles as given; when no handler is attached it does
        /// nothing.
        /// </summary>
        protected void RaiseRowDragDrop(int dragSourceIndex, int dropTargetIndex)
        {
            var handler = (System.EventHandler<ListRowDragDropEventArgs>)Events[RowDragDropEventKey];
            if(handler != null)
            {
                handler(this, new ListRowDragDropEventArgs(dragSourceIndex, dropTargetIndex));
            }
        }

        #endregion

        #region RowDragDrop implementation

        private int CurrentDropTarget
        {
            get { return m_dragTargetIndex; }
            set
            {
                m_dragTargetIndex = value;
                // Repainting on every change is what moves or clears the line and highlight drawn
                // during paint.
                Invalidate();
            }
        }

        protected void ProcessRowDragDropOnMouseDown(MouseEventArgs e)
        {
            // State from any earlier press is cleared before the enabled check, so a stale source
            // cannot outlive a disable.
            m_mouseMoveSourceGridHitInfo = null;
            m_dragSourceIndex = -1;

            if(!RowDragDropEnabled)
            {
                return;
            }

            var gridView = uxGridSublistView;
            // Only a left press with no Shift, Ctrl or Alt held starts tracking; other presses
            // leave the source cleared.
            if(gridView != null && e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.None)
            {
                var gridHitInfo = gridView.CalcHitInfo(new Point(e.X, e.Y));
                if(gridHitInfo.InRow && gridHitInfo.RowHandle != NewItemRowHandle)
                {
                    m_mouseMoveSourceGridHitInfo = gridHitInfo;
                    m_dragSourceIndex = gridHitInfo.RowHandle;
                }
            }
        }

        protected void ProcessRowDragDropOnMouseMove(MouseEventArgs e)
        {
            if(!RowDragDropEnabled)
            {
                return;
            }

            var gridView = uxGridSublistView;
            if(gridView != null && e.Button == MouseButtons.Left && m_mouseMoveSourceGridHitInfo != null)
            {
                // The drag starts only after the pointer leaves a rectangle of the system drag
                // size centred on the press point. For example, with a 4×4 drag size and a press
                // at (100, 50), the rectangle covers x 98–101 and y 48–51, so a move to (102, 50)
                // starts the drag.
                Size dragSize = SystemInformation.DragSize;
                var dragRect = new Rectangle(
                    new Point(
                        m_mouseMoveSourceGridHitInfo.HitPoint.X - dragSize.Width/2,
                        m_mouseMoveSourceGridHitInfo.HitPoint.Y - dragSize.Height/2),
                    dragSize);

                if(!dragRect.Contains(new Point(e.X, e.Y)))
                {
                    // The press's hit info is the drag payload, and drag-over and drop read it
                    // back by type. Clearing it afterwards keeps a further move from starting a
                    // second drag.
                    gridView.GridControl.DoDragDrop(m_mouseMoveSourceGridHitInfo, DragDropEffects.All);
                    m_mouseMoveSourceGridHitInfo = null;
                }
            }
        }

        protected void ProcessRowDragDropOnPaint(PaintEventArgs e)
        {
            var gridView = uxGridSublistView;
            if(!RowDragDropEnabled || gridView == null)
            {
                return;
            }

            // Nothing is drawn when the view has no grid layout info.
            var viewinfo = gridView.GetViewInfo() as GridViewInfo;
            if(viewinfo == null)
            {
                return;
            }

            var targetRowViewInfo = viewinfo.GetGridRowInfo(CurrentDropTarget);
            // Nothing is drawn when the current target row has no on-screen info.
            if(targetRowViewInfo == null)
            {
                return;
            }

            // The line is drawn only for a real data row other than the source. The footer target,
            // which equals DataRowCount, fails the last test.
            if(CurrentDropTarget >= 0 && CurrentDropTarget != m_dragSourceIndex && CurrentDropTarget < gridView.DataRowCount)
            {
                // A target below the source gets the line along its bottom edge, and one above it
                // along its top edge. For example, dragging row 2 onto row 5 marks row 5's bottom,
                // and dragging row 5 onto row 2 marks row 2's top.
                var isUpper = CurrentDropTarget > m_dragSourceIndex;

                Point from;
                Point to;
                if(isUpper)
                {
                    from = new Point(
                        targetRowViewInfo.Bounds.Left,
                        targetRowViewInfo.Bounds.Bottom - 1);
                    to = new Point(
                        targetRowViewInfo.Bounds.Right,
                        targetRowViewInfo.Bounds.Bottom - 1);
                }
                else
                {
                    from = new Point(
                        targetRowViewInfo.Bounds.Left,
                        targetRowViewInfo.Bounds.Top - 1);
                    to = new Point(
                        targetRowViewInfo.Bounds.Right,
                        targetRowViewInfo.Bounds.Top - 1);
                }

                var skinColor = SkinColorHelper.GetSkinColor(SystemColors.WindowText);
                e.Graphics.DrawLine(new Pen(skinColor, 2f), from, to);
            }


            // The gradient highlight follows the cursor, not the target row. It starts half a row
            // height above the pointer, spans 500 pixels and fades from half-transparent gray to
            // fully transparent. It is drawn even when the line is not.
            var mousePositionOnScreen = Cursor.Position;

            var dropPoint = this.PointToClient(mousePositionOnScreen);
            dropPoint.Offset(0, -targetRowViewInfo.Bounds.Height/2);

            var pointOther = new Point(dropPoint.X + 500, dropPoint.Y);

            var color = Color.Gray;
            var gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                dropPoint,
                pointOther,
                Color.FromArgb(128, color),
                Color.FromArgb(0, color));

            e.Graphics.FillRectangle(gradientBrush, new Rectangle(dropPoint, new Size(500, targetRowViewInfo.Bounds.Height)));
        }

        protected void ProcessRowDragDropOnDragOver(DragEventArgs e)
        {
            // Only drags whose payload is a GridHitInfo are handled here; for other data this
            // method leaves the effect untouched.
            if(RowDragDropEnabled && e.Data.GetDataPresent(typeof(GridHitInfo)))
            {
                var mouseMoveSourceGridHitInfo = e.Data.GetData(typeof(GridHitInfo)) as GridHitInfo;
                if(mouseMoveSourceGridHitInfo == null)
                {
                    return;
                }

                var gridView = uxGridSublistView;
                if(gridView != null)
                {
                    // The event's coordinates are screen-based, so they are converted to client
                    // coordinates before hit testing.
                    var gridHitInfo = gridView.CalcHitInfo(this.PointToClient(new Point(e.X, e.Y)));

                    // The target is recorded before the effect is chosen, so the highlight still
                    // follows the pointer over rows where the drop is refused below.
                    CurrentDropTarget = gridHitInfo.HitTest == GridHitTest.Footer
                        ? gridView.DataRowCount               // gdy ostatni wiersz jest "FooterRow", to dodanie ostatniego jednego powyżej go jest praktycznie niemożliwe, więc sumulujemy w sposób nakazujący to zrobić
                        : gridHitInfo.RowHandle;

                    // Move is offered only over a data row that is neither the dragged row nor the
                    // new-item row; anywhere else the cursor shows no drop.
                    if(gridHitInfo.InRow && gridHitInfo.RowHandle != mouseMoveSourceGridHitInfo.RowHandle && gridHitInfo.RowHandle != NewItemRowHandle)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        protected void ProcessRowDragDropOnDragLeave(System.EventArgs e)
        {
            if(!RowDragDropEnabled)
            {
                return;
            }

            // Clearing the target repaints the control without the indicator once the drag leaves
            // it.
            CurrentDropTarget = -1;
        }

        protected void ProcessRowDragDropOnDragDrop(DragEventArgs e)
        {
            if(!RowDragDropEnabled)
            {
                return;
            }

            // Source and target are reset first, which also repaints without the indicator,
            // whether or not the payload turns out to be usable.
            m_dragSourceIndex = -1;
            CurrentDropTarget = -1;

            var gridView = uxGridSublistView;
            var mouseMoveSourceGridHitInfo = e.Data.GetData(typeof(GridHitInfo)) as GridHitInfo;
            if(gridView != null && mouseMoveSourceGridHitInfo != null)
            {
                var gridHitInfo = gridView.CalcHitInfo(this.PointToClient(new Point(e.X, e.Y)));
                // The target handle is passed exactly as hit-tested at the drop point, without the
                // row checks done during drag-over, so handlers receive whatever handle lies under
                // the pointer.
                RaiseRowDragDrop(mouseMoveSourceGridHitInfo.RowHandle, gridHitInfo.RowHandle);
            }
        }

        #endregion
    }
}
