/*
 * Presenter contract exposing the selected filter expression and editing, adding or cloning
 * filters through a given IKonstruktorFiltraView.
 */
using System.Windows.Forms;
using Optima.Common.Logic;

namespace Optima.Common.View.Presenters.Filters
{
	public interface IFilterPresenter
	{
		string SelectedFilterExpression { get; }
		void FilterEdit(IKonstruktorFiltraView filterView);
		void FilterAdd(IKonstruktorFiltraView filterView);
		void FilterClone(IKonstruktorFiltraView filterView);
	}
}
