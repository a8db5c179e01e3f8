/*
 * List viewer with a page size that can compute a custom aggregate over given data rows for a
 * named field, returning the value through an out parameter.
 */
using DevExpress.XtraGrid;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.GridSupport;
using System.Data;
using DevExpress.Data.Filtering;

namespace Optima.Common.View.WinForms.Controls
{
	public interface IServerModeListDataViewer : IListDataViewer, IDataViewer
	{
		int PageSize { get; }

		bool CalcCustomServerModeSummary(DataRow[] rows, Aggregate summaryType, string summaryFieldName, out object customValue);
	}
}
