using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using System.Data;

namespace Optima.Common.View.WinForms.GridSupport
{
	public interface IListDataController
	{
		/// <summary>
		/// Получение видимых Строк данных
		/// </summary>
		DataRow[] GetVisibleRows();

		/// <summary>
		/// Pair with EndUpdate, and BeginSortUpdate with EndSortUpdate, so that updates are applied
		/// together at the end.
		/// </summary>
		void BeginUpdate();

		void BeginSortUpdate();

		void EndSortUpdate();

		void EndUpdate();

		//Dla Dax 24.1 aktualizuje kolekcje kolumn
		void RePopulateColumns();
	}
}
