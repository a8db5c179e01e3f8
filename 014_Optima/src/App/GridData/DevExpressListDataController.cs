using System.Data;
using DevExpress.Data;
using Optima.Common.View.WinForms.GridSupport;

namespace App.GridData
{
  /// <summary>
  /// Udostępnia metody adaptera kontrolera danych do wymagań biblioteki DevExpress.
  /// </summary>
  internal class DevExpressListDataController : IListDataController
  {
    /// <summary>
    /// Kontroler danych tabelarycznych.
    /// </summary>
    private BaseGridController dataController;


    /// <summary>
    /// Inicjalizuje adapter kontrolera danych.
    /// </summary>
    /// <param name="dataController">Kontroler danych tabelarycznych.</param>
    internal DevExpressListDataController(BaseGridController dataController)
    {
      this.dataController = dataController;
    }


    /// <summary>
    /// Zwraca widoczne wiersze.
    /// </summary>
    /// <returns>Widoczne wiersze.</returns>
    public DataRow[] GetVisibleRows()
    {
      // Capacity is the full visible count, including group rows that are skipped below.
      System.Collections.Generic.List<DataRow> result = new System.Collections.Generic.List<DataRow>(this.dataController.VisibleListSourceRowCount);
      DataRowView dataRowView = null;

      for (int i = 0; i < this.dataController.VisibleListSourceRowCount; i++)
      {
        // Group rows have no source row behind them, so they are left out of the result.
        if (!this.dataController.IsGroupRowHandle(i))
        {
          // Assumes the list source yields DataRowView; any other item type throws
          // InvalidCastException.
          dataRowView = (DataRowView)this.dataController.GetListSourceRow(this.dataController.GetListSourceRowIndex(i));
          result.Add(dataRowView.Row);
        }
      }

      return result.ToArray();
    }

    /// <summary>
    /// Rozpoczyna blokowanie danych.
    /// </summary>
    public void BeginUpdate()
    {
      this.dataController.BeginUpdate();
    }

    /// <summary>
    /// Kończy blokowanie danych.
    /// </summary>
    public void EndUpdate()
    {
      this.dataController.EndUpdate();
    }


    /// <summary>
    /// Rozpoczyna blokowanie sortowania.
    /// </summary>
    public void BeginSortUpdate()
    {
      this.dataController.BeginSortUpdate();
    }


    /// <summary>
    /// Aktywuje sortowanie odblokowujące je wcześniej.
    /// </summary>
    public void EndSortUpdate()
    {
      this.dataController.EndSortUpdate();
    }


    /// <summary>
    /// Zapewnia regenerowanie kolumn.
    /// </summary>
    public void RePopulateColumns()
    {
      this.dataController.RePopulateColumns();
    }
  }
}
