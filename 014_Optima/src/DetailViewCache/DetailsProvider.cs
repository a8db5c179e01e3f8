/*
 * Caches detail data loaded through the data provider, keyed by detail relation index and then by
 * master row. It also caches flags telling whether a row has details. Both caches fill lazily on
 * first request and answer from memory afterwards. The constructor subscribes to each detail
 * view's field-name changes, so adding fields drops that relation's loaded lists and asks the
 * viewer to refresh. Reset empties both caches, and RemoveRow forgets one master row across all
 * relations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using DataViewerFieldNamesChangedEventArgs = Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs;
namespace DetailViewCache
{
  /// <summary>
  /// Provides details for master viewer.
  /// </summary>
  internal class DetailsProvider
  {
    #region Private fields

    private readonly IMasterViewer _viewer;

    private readonly IMasterListDataProvider _dataProvider;

    private readonly IDictionary<Int32, IDictionary<DataRow, IList>> _details;

    private readonly IDictionary<Int32, IDictionary<DataRow, Boolean>> _detailsPresence;

    #endregion

    #region Constructors and destructors

    /// <summary>
    /// Initializes new instance of the <see cref="DetailsProvider"/> class.
    /// </summary>
    internal DetailsProvider(IMasterViewer viewer, IMasterListDataProvider dataProvider)
    {
      this._details = new Dictionary<Int32, IDictionary<DataRow, IList>>();
      this._detailsPresence = new Dictionary<Int32, IDictionary<DataRow, Boolean>>();

      _viewer = viewer;
      _dataProvider = dataProvider;

      for (Int32 i = 0; i < viewer.RelationCount; i++)
      {
        // Copied so each handler captures its own relation index; the shared for-loop variable
        // would hand every handler RelationCount.
        Int32 index = i;

        viewer.DetailViews[index].FieldNamesChanged +=
          (o, e) => OnRelationFieldNamesChanged(o, e, index);
      }
    }

    #endregion

    #region Internal methods

    internal IList GetDetailList(DataRow masterRow, Int32 detailId)
    {
      if (!_details.TryGetValue(detailId, out IDictionary<DataRow, IList> idIdl))
      {
        _details[detailId] = idIdl = new Dictionary<DataRow, IList>();
      }

      if (!idIdl.TryGetValue(masterRow, out IList list))
      {
        var dataTable = new DataTable();
        IDetailViewer detailViewer = _viewer.DetailViews[detailId];
        // The list is loaded with the detail view's field names at this moment, which is why added
        // field names invalidate it.
        _dataProvider.LoadDetails(dataTable, masterRow, detailId, detailViewer.FieldNames, String.Empty, null);

        // A DataTable's IListSource list is its default DataView.
        list = ((IListSource)dataTable).GetList();
        idIdl[masterRow] = list;        
      }

      return list;
    }

    private void OnRelationFieldNamesChanged(Object o, DataViewerFieldNamesChangedEventArgs e, Int32 detailId)
    {
      // Only added field names force a reload, as cached tables were loaded without them; presence
      // flags are not touched.
      if (e.FieldNamesAdded)
      {
        InvalidateRelation(detailId);
        _viewer.RefreshDetails();
      }
    }

    internal Boolean HasDetailsCached(DataRow row, Int32 detailId)
    {
      if (!_detailsPresence.TryGetValue(detailId, out IDictionary<DataRow, Boolean> detailByRow))
      {
        _detailsPresence[detailId] = detailByRow = new Dictionary<DataRow, Boolean>();
      }

      if (!detailByRow.TryGetValue(row, out Boolean hasDetails))
      {
        // A false answer is cached too, so the provider is asked once per row and relation until
        // Reset or RemoveRow.
        detailByRow[row] = hasDetails = _dataProvider.HasDetails(row, detailId);
      }

      return hasDetails;
    }

    internal void Reset()
    {
      _details.Clear();
      _detailsPresence.Clear();
    }

    internal void InvalidateRelation(Int32 detailId)
    {
      if (_details.ContainsKey(detailId))
      {
        _details.Remove(detailId);
      }
    }

    internal void RemoveRow(DataRow masterRow)
    {
      foreach (var detailId in _details)
      {
        detailId.Value.Remove(masterRow);
      }

      foreach (var detailId in _detailsPresence)
      {
        detailId.Value.Remove(masterRow);
      }
    }

    #endregion
  }
}
