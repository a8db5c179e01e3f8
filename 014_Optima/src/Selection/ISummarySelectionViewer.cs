/*
 * Combines the summary, single-selection and multi-selection viewer contracts and adds a read-only
 * CalcPartialSummaries flag.
 */
namespace Selection
{
    internal interface ISummarySelectionViewer :
        Viewers.ISummaryViewer,
        Optima.Common.View.WinForms.Controls.IMultiSelectionDataViewer,
        Optima.Common.View.WinForms.Controls.ISelectionDataViewer
    {
        bool CalcPartialSummaries { get; }
    }
}
