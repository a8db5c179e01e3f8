using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls;
using System.Data;
namespace Optima.Common.View.WinForms.GridSupport
{
	/// <summary>
	/// Interfejs dla adaptera danych grida.
	/// </summary>
	public interface IGridDataAdapter
	{
		/// <summary>
		/// Выражения для фильтрации
		/// </summary>
		string ActiveFilterExpression { get; }

		/// <summary>
		/// Провайдер данных
		/// </summary>
		IListDataProvider DataProvider { get; }

		/// <summary>
		/// Получение Ключа строки данных.
		/// </summary>
		object GetRowKey(DataRow row);

		/// <summary>
		/// Получение строки по Ключу
		/// </summary>
		DataRow GetRowByKey(object key);

		/// <summary>
		/// Видимые Ключи 
		/// </summary>
		object[] GetVisibleKeys(bool sort = false);

		/// <summary>
		/// Index and key lookups must agree: GetRowKeyByIndex(GetRowIndexByKey(k)) gives k for a
		/// visible key.
		/// </summary>
		int GetRowIndexByKey(object key);

		object GetRowKeyByIndex(int index);

		/// <summary>
		/// Остановить загрузку данных.
		/// </summary>
		void SuspendDataLoad();

		/// <summary>
		/// Продолжить загрузку данных.
		/// </summary>
		void ResumeDataLoad(bool reloadData);

		/// <summary>
		/// Call when the viewer is replaced or disposed, so the adapter stops reacting to its
		/// events.
		/// </summary>
		void UnsubscribeFromViewerEvents(IListDataViewer viewer);

		/// <summary>
		/// Call after the columns change, so filters and keys use the current field names.
		/// </summary>
		void UpdateFieldNames();
	}
}
