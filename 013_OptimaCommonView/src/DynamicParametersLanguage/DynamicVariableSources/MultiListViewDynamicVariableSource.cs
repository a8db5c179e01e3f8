/*
 * Serves the variables of whichever list is active in a multi-list view. The constructor creates
 * one provider-based source per list context ID, all bound to the same view. Since
 * CommitListChanges is true, each read of the list copies the variables of the source for the
 * current ActiveListContextId. An unknown ID or a null entry yields an empty list.
 */
using System.Collections.Generic;

using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicParametersLanguage;

namespace Optima.Common.View.DynamicParametersLanguage.DynamicVariableSources
{
  /// <summary>
  /// Source zmiennych dynamicznych na podstawie widoku listy typu MultiLeftDetailView/MultiDetailView
  /// </summary>
  internal class MultiListViewDynamicVariableSource : DynamicVariablesSource
  {
    private readonly IMultiListView multiListView;

    private readonly Dictionary<int, DynamicVariablesSource> listContextIdToDynamicVariablesSourceDictionary;

    public MultiListViewDynamicVariableSource(IDictionary<int, IListDataProvider> listContextIdToListDataProviderDictionary, IMultiListView multiListView)
    {
      this.multiListView = multiListView;

      listContextIdToDynamicVariablesSourceDictionary = new Dictionary<int, DynamicVariablesSource>(listContextIdToListDataProviderDictionary.Count);

      foreach (KeyValuePair<int, IListDataProvider> pair in listContextIdToListDataProviderDictionary)
      {
        listContextIdToDynamicVariablesSourceDictionary.Add(pair.Key, new ProviderListViewDynamicVariableSource(pair.Value, multiListView));
      }
    }

    protected override bool CommitListChanges
    {
      get
      {
        return true;
      }
    }

    protected internal override void GenerateDynamicVariables(List<DynamicVariable> dynamicVariablesList)
    {
      if (listContextIdToDynamicVariablesSourceDictionary.ContainsKey(multiListView.ActiveListContextId) && listContextIdToDynamicVariablesSourceDictionary[multiListView.ActiveListContextId] != null)
      {
        dynamicVariablesList.AddRange(listContextIdToDynamicVariablesSourceDictionary[multiListView.ActiveListContextId].DynamicVariablesList);
      }
    }

    /// <summary>
    /// The variables belong to the child sources' own cached lists, so a refresh only clears them
    /// from this list. They are disposed only on final Dispose.
    /// </summary>
    protected override void DisposeDynamicVariablesSource(System.IDisposable source, bool commitListChanges)
    {
      if (!commitListChanges)
        base.DisposeDynamicVariablesSource(source, commitListChanges);
    }
  }
}
