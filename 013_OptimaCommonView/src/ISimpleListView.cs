using System;
using Optima.Common.Logic;


namespace Optima.Common.View
{
	public interface ISimpleListView : IMultiEditListView
	{
		/// <summary>
		/// Replaces the data source; keySelector maps each item to its key so that the previous
		/// selection can be found again when restoreSelection is true.
		/// </summary>
		void ReloadDataSource(object newDataSource, System.Func<object, object> keySelector, bool restoreSelection);
		object CurrentItem { get; }
		object DataSource { set;}
		/// <summary>Refreshes the rows it shows (BasicListPresenter, when there is no new source).</summary>
		void RefreshData();
	}
}
