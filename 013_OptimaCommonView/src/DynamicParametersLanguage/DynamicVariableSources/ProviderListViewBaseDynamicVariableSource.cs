/*
 * Base for list-row sources that read values from the view's current row through an
 * IListDataProvider. GetCurrentItem keeps the last fetched DataRow in CurrentItem and asks the
 * provider for a row by key only when the view's current row has a different key. It clears the
 * cached row when the view has no current row.
 */
using System.Data;

using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
  /// <summary>
  /// Klasa ułatwiająca implementację źródła zmiennych dynamicznych zależnych od wiersza za pomocą IListDataProvider.
  /// </summary>
  internal abstract class ProviderListViewBaseDynamicVariableSource : DynamicVariablesSource
  {
    private readonly IProviderListViewBase viewWithProvider;

    protected abstract DataRow CurrentItem { get; set; }

    protected abstract IListDataProvider DataProvider { get; }

    protected ProviderListViewBaseDynamicVariableSource(IProviderListViewBase viewWithProvider)
    {
      this.viewWithProvider = viewWithProvider;
    }

    protected object GetCurViewMemberValue(string name)
    {
      DataRow curRow = GetCurrentItem();
      if (curRow != null)
      {
        // Indexes the row by column name; the result is null when there is no current row.
        return curRow[name];
      }
      return null;
    }

    protected DataRow GetCurrentItem()
    {
      if (viewWithProvider.CurrentRow == null)
        CurrentItem = null;
      else
      {
        if ((CurrentItem == null)
          || (DataProvider.GetRowKey(CurrentItem) != DataProvider.GetRowKey(viewWithProvider.CurrentRow)))
        {
          CurrentItem = DataProvider.GetRowByKey(
            DataProvider.GetRowKey(viewWithProvider.CurrentRow),
            DataProvider.GetAvailableFields());
        }
      }
      return CurrentItem;
    }
  }
}
