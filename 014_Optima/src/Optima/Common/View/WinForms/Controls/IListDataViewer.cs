/*
 * Extends IDataViewer with list access: a data controller for batched updates, the current sort
 * and group-sort field names, fields filtered against null, and lookup of a data row by grid row
 * handle.
 */
using DevExpress.XtraGrid.Columns;
using Optima.Common.View.WinForms.GridSupport;

namespace Optima.Common.View.WinForms.Controls
{
	public interface IListDataViewer : IDataViewer
	{
		IListDataController DataController { get; }

		string[] SortFieldNames { get; }

		string[] GroupSortFieldNames { get; }

		System.Collections.Generic.ICollection<string> NoNullFilterFields { get; }

		System.Data.DataRow GetDataRow(int rowHandle);

		/// <summary>
		/// Обработчик OnInvalidFilterExpression
		/// </summary>
		void OnInvalidFilterExpression();

		void Refresh();

		void SynchronizeDataController();
	}
}
