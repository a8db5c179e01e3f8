using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace CellAppearance
{
  /// <summary>
  /// Представляет интерфейс обновления внешнего вида ячейки.
  /// </summary>
  internal interface ICellAppearanceUpdater
  {
    /// <summary>
    /// Receives grid cell view info whose appearance the implementer updates.
    /// </summary>
    void InternalUpdateCellAppearanceCore(GridCellInfo gridCellInfo);
  }
}
