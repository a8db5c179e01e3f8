/*
 * Tree list view info that keeps a cache of column footer summaries and adjusts how rows are laid
 * out. When vertical lines are shown, the editor of the cell in the first visible column is
 * widened one pixel to the left. In Custom check mode, unavailable nodes get no check box. The
 * clear methods flag every footer summary for recalculation before emptying all of the cache or
 * just one column's part. Helpers also cover a full repaint, a refresh of visible rows and a
 * footer hit test.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList.ViewInfo.Internal;
using DevExpress.XtraTreeList;
using System.Drawing;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using TreeListSummaries;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
   public class OpTreeListBaseViewInfo : TreeListViewInfo
   {
      /// <summary>
      /// Set once from the constructor and read during row layout for its view and behavior
      /// options.
      /// </summary>
      private OpTreeListBase _opTreeListBase;
      /// <summary>
      /// Built over the same tree list in the constructor and handed out by GetCellCache.
      /// </summary>
      private SummaryCache _footerCalcMachine;

      public OpTreeListBaseViewInfo(OpTreeListBase treeList)
         : base(treeList)
      {
         _opTreeListBase = null;                                   
         _footerCalcMachine = null;                                

         _opTreeListBase = treeList;
         _footerCalcMachine = new SummaryCache(treeList);
      }   

      // Cache of the column footer summaries
      internal SummaryCache GetCellCache() 
      {
         return _footerCalcMachine;
      }
      /// <summary>
      /// Sets the recalculation flag before emptying the cache.
      /// </summary>
      internal void ClearCellCache()
      {
         SummaryFooterInfo.NeedsRecalcAll = true;
         GetCellCache().Clear(); 
      }
      /// <summary>
      /// Empties only this column's entries, but still flags all summaries for recalculation.
      /// </summary>
      internal void ClearColumnCache(TreeListColumn column)
      {
         SummaryFooterInfo.NeedsRecalcAll = true;
         GetCellCache().Clear(column); 
      }
      
      protected override void CalcRowCellsInfo(RowInfo rInfo)
      {
         // The base layout runs first, so the cell bounds below already exist.
         base.CalcRowCellsInfo(rInfo);

         if(_opTreeListBase.OptionsView.ShowVertLines)
         {
            // Looking for a column with visibleIndex = 0 in the current row
            CellInfo cInfo = null;
            // Walks the cells from last to first and stops at the first one whose column has
            // VisibleIndex 0.
            for (int c = rInfo.Cells.Count - 1; c >= 0; --c)
            {
               cInfo = rInfo.Cells[c];
               if (cInfo != null && cInfo.Column.VisibleIndex == 0) break;
            }

            // Column VisibleIndex=0 exist:
            if (cInfo != null)
            {
               // Moves the left edge one pixel left and widens by one, so the right edge stays
               // put: X 20 and Width 100 become X 19 and Width 101, which still ends at 120.
               cInfo.EditorViewInfo.Bounds = 
                  new Rectangle(cInfo.EditorViewInfo.Bounds.X - 1, 
                                cInfo.EditorViewInfo.Bounds.Y,
                                cInfo.EditorViewInfo.Bounds.Width + 1,
                                cInfo.EditorViewInfo.Bounds.Height);
               UpdateCell(cInfo, cInfo.Column, rInfo.Node, true);
            }
         }
      }
      protected override void CalcRowIndentInfo(RowInfo ri)
      {
         // RC is shared layout state, so the check box size is saved here and put back after the
         // base call.
         Size sizeSave = RC.CheckBoxSize;
         if (_opTreeListBase.OptionsBehavior.CheckMode == TreeListNodeCheckMode.Custom)
         {
            var node = ri.Node as OpTreeListNode;
            if (node != null && !node.GetAvailable())
            {
               // Hide the custom check box in an unavailable node
               RC.CheckBoxSize = Size.Empty;  
            }
         }

         base.CalcRowIndentInfo(ri);
         // Restoring the size keeps the empty check box from carrying over to later rows.
         RC.CheckBoxSize = sizeSave;
      }

      /// <summary>
      /// The auto-filter row shows the active filter over the current nodes: after the nodes or the filter change it is
      /// drawn (and so worked out) again on the next paint.
      /// </summary>
      internal void ForceCalcAutoFilterTranslatedInfo()
      {
         TreeList.Invalidate();
      }

      internal void RefreshVisibleRows()
      {
         CheckIncreaseVisibleRows();
      }

      public RowFooterInfo GetRowFooterInfoByPoint(Point pt)
      {
         // Scans rows, and the footers within each row, in order; the first footer whose bounds
         // contain the point wins, and null means no footer contains it.
         foreach (RowInfo info in RowsInfo)
         {
            foreach (RowFooterInfo rowFooterInfo in info.Footers)
            {
               if (rowFooterInfo.Bounds.Contains(pt)) return rowFooterInfo;
            }
         }
         return null;
      }
   }

}
