/*
 * Passes one list source row and a summary item to a handler, which may set ExcludeRow. ExcludeRow
 * starts false, so rows stay included unless a handler sets it.
 */
using System;
using DevExpress.Data;

namespace Optima.Common.View.WinForms.Controls.GridViews;

public class OpGridFilterSummaryEventArgs : EventArgs
{
    private readonly int _listSourceRow;
    private readonly SummaryItem _summary;

    public OpGridFilterSummaryEventArgs(int listSourceRow, SummaryItem summary)
    {
        _listSourceRow = listSourceRow;
        _summary = summary;
    }

    public int ListSourceRow => _listSourceRow;

    public SummaryItem Summary => _summary;

    public bool ExcludeRow { get; set; }
}
