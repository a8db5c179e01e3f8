/*
 * Tree list data adapter over a list data provider with an active filter expression; it maps nodes
 * to keys, keys to data rows, and can refresh.
 */
using Optima.Common.DataAccess;
using System.Data;

namespace Optima.Common.View.WinForms.Controls.TreeLists
{
	public interface ITreeListDataAdapter
	{
		string ActiveFilterExpression { get; }
		IListDataProvider DataProvider { get; }
		object GetNodeKey(object node);
		DataRow GetRowByKey(object key);
		object[] InvertedKeys(System.Collections.Generic.IList<object> keys);
		void Refresh();
	}
}
