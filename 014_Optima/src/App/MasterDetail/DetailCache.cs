using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace App.MasterDetail
{
  /// <summary>
  /// Klasa ułatwiająca obsługę modelu MasterDetails.
  /// </summary>
  internal class DetailCache
  {
    /// <summary>
    /// Kontroler dla danych głównych.
    /// </summary>
    private Optima.Common.View.WinForms.Controls.IMasterViewer masterViewer;
    /// <summary>
    /// Dostawca danych dla sekcji głównej.
    /// </summary>
    private Optima.Common.DataAccess.IMasterListDataProvider masterListDataProvider;
    /// <summary>
    /// Manager buforowania szczegółów.
    /// </summary>
    private IDictionary<int, IDictionary<DataRow, IList>> detailsCache;
    /// <summary>
    /// Manager buforowania informacji o szczegółach.
    /// </summary>
    private IDictionary<int, IDictionary<DataRow, bool>> detailsInfoCache;


    /// <summary>
    /// Konstruktor inicjalizujący.
    /// </summary>
    /// <param name="masterViewer">Kontroler danych głównych.</param>
    /// <param name="masterListDataProvider">Dostawca danych dla sekcji głównej.</param>
    internal DetailCache(Optima.Common.View.WinForms.Controls.IMasterViewer masterViewer, Optima.Common.DataAccess.IMasterListDataProvider masterListDataProvider)
    {
      this.masterViewer = null;
      this.masterListDataProvider = null;
      this.detailsCache = new Dictionary<int, IDictionary<DataRow, IList>>();
      this.detailsInfoCache = new Dictionary<int, IDictionary<DataRow, bool>>();

      this.masterViewer = masterViewer;
      this.masterListDataProvider = masterListDataProvider;

      // Each handler captures its own copy of the index; capturing the loop variable would leave
      // every handler with the final value of i.
      for (int i = 0; i < masterViewer.RelationCount; i++)
      {
        int detailViewerIndex = i;

        // Subscriptions are made once, for the relation count at construction; detail views added
        // later get no handler.
        masterViewer.DetailViews[i].FieldNamesChanged += delegate (object o, Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs e) { this.masterViewer_FieldNamesChanged(o, e, detailViewerIndex); };
      }
    }


    /// <summary>
    /// Zwraca dane szczegółowe dla określonej kategorii danularnych.
    /// </summary>
    /// <param name="dataRow">Dane umożliwiające przygotowanie zbioru danych szczegółowych.</param>
    /// <param name="detailViewerIndex">Indeks widoku szczegółów.</param>
    /// <returns>Zbiór danych szczegółowych.</returns>
    internal IList GetDetailRows(DataRow dataRow, int detailViewerIndex)
    {
      IDictionary<DataRow, IList> detailsCacheElement;

      // The per-view row map is created lazily on first request, so an unknown index never fails
      // here.
      if (!detailsCache.TryGetValue(detailViewerIndex, out detailsCacheElement))
      {
        detailsCache[detailViewerIndex] = detailsCacheElement = new Dictionary<DataRow, IList>();
      }

      IList details;

      // Rows are keyed by reference, so an edited row still hits its old entry until
      // ClearDetailsInCache or Reset removes it.
      if (!detailsCacheElement.TryGetValue(dataRow, out details))
      {
        DataTable detailsDataTable = new DataTable();
        Optima.Common.View.WinForms.Controls.IDetailViewer detailViewer = this.masterViewer.DetailViews[detailViewerIndex];

        // Details are loaded only on a cache miss; later calls for the same row and view return
        // the same list instance.
        this.masterListDataProvider.LoadDetails(detailsDataTable, dataRow, detailViewerIndex, detailViewer.FieldNames, string.Empty, null);
        details = ((IListSource)detailsDataTable).GetList();
        detailsCacheElement[dataRow] = details;
      }

      return details;
    }


    /// <summary>
    /// Przeładowuje szczegóły w przypadku zmiany wykazu pól.
    /// </summary>
    /// <param name="o">--</param>
    /// <param name="e">Argument zdarzenia.</param>
    /// <param name="detailViewerIndex">Indeks widoku szczegółów.</param>
    private void masterViewer_FieldNamesChanged(object o, global::Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs e, int detailViewerIndex)
    {
      // Only added fields force a reload, since the cached tables lack the new columns; removed
      // fields can keep the cached data.
      if (e.FieldNamesAdded)
      {
        // The cache must be dropped before RefreshDetails, or the refresh would read the stale
        // tables.
        this.InvalidateDetail(detailViewerIndex);
        this.masterViewer.RefreshDetails();
      }
    }


    /// <summary>
    /// Zwraca informację o dostępności szczegółów w określonej sekcji wierszu danych głównych.
    /// </summary>
    /// <param name="dataRow">Wiersz danych głównych.</param>
    /// <param name="detailViewerIndex">Indeks kontrolera szczegółów.</param>
    /// <returns>Informacja o dostępności szczegółów w określonej sekcji wierszu danych głównych.</returns>
    internal bool HasDetailRows(DataRow dataRow, int detailViewerIndex)
    {
      IDictionary<DataRow, bool> detailsInfoCacheElement;

      if (!detailsInfoCache.TryGetValue(detailViewerIndex, out detailsInfoCacheElement))
      {
        detailsInfoCache[detailViewerIndex] = detailsInfoCacheElement = new Dictionary<DataRow, bool>();
      }

      bool result;

      if (!detailsInfoCacheElement.TryGetValue(dataRow, out result))
      {
        detailsInfoCacheElement[dataRow] = result = this.masterListDataProvider.HasDetails(dataRow, detailViewerIndex);
      }

      return result;
    }


    /// <summary>
    /// Resetuje bufor szczegółów.
    /// </summary>
    internal void Reset()
    {
      this.detailsCache.Clear();
      this.detailsInfoCache.Clear();
    }


    /// <summary>
    /// Czyści bufor szczegółów dla podanej sekcji.
    /// </summary>
    /// <param name="detailViewerIndex">Indeks sekcji.</param>
    internal void InvalidateDetail(int detailViewerIndex)
    {
      // Only the detail rows are dropped; the HasDetails answers for this view stay cached.
      if (detailsCache.ContainsKey(detailViewerIndex))
      {
        detailsCache.Remove(detailViewerIndex);
      }
    }


    /// <summary>
    /// Czyści bufor szczegółów dla podanego wiersza danych głównych.
    /// </summary>
    /// <param name="dataRow">Wiersz danych głównych.</param>
    internal void ClearDetailsInCache(DataRow dataRow)
    {
      // A master row is removed from every view's map, both rows and availability flags, so the
      // next request reloads it.
      foreach (KeyValuePair<int, IDictionary<DataRow, IList>> kvp in this.detailsCache)
      {
        kvp.Value.Remove(dataRow);
      }

      foreach (KeyValuePair<int, IDictionary<DataRow, bool>> kvp in this.detailsInfoCache)
      {
        kvp.Value.Remove(dataRow);
      }
    }
  }
}
