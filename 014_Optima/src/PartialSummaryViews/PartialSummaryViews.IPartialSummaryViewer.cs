/*
 * Combines the summary-host, multi-selection and selection viewer contracts with one read-only
 * CalcPartialSummaries flag.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Optima.Common.View.WinForms.Controls;

namespace PartialSummaryViews
{
    internal interface IPartialSummaryViewer : DataViewerCore.ISummaryHost, IMultiSelectionDataViewer, ISelectionDataViewer
    {
        bool CalcPartialSummaries
        {
            get;
        }
    }
}
