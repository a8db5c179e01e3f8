/*
 * Supplies a grid data controller that, when its visual client is an OpGridViewBase, takes the
 * column sort order from that view instead of the one passed in.
 */
namespace App.GridSorting
{
  internal class SummarySortGridController : DevExpress.Data.GridDataController
  {
    public SummarySortGridController()
    {
    }


    /// <summary>
    /// The incoming columns are discarded when the view is an OpGridViewBase. groupCount and
    /// summarySortInfo pass through unchanged in both branches.
    /// </summary>
    public override void UpdateSortGroup(DevExpress.Data.Helpers.DataColumnSortInfo[] columns, int groupCount, DevExpress.Data.Helpers.SummarySortInfo[] summarySortInfo)
    {
      var myGridViewBase = this.VisualClient as Optima.Common.View.WinForms.Controls.GridViews.OpGridViewBase;

      if (myGridViewBase != null)
      {
        var desiredSortInfo = myGridViewBase.GetDataColumnSortInfos();
        base.UpdateSortGroup(desiredSortInfo, groupCount, summarySortInfo);
      }
      else
      {
        base.UpdateSortGroup(columns, groupCount, summarySortInfo);
      }
    }
  }
}
