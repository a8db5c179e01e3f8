using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Columns;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls
{
  /// <summary>
  /// Zawiera metody rozszerzające dla kolumn
  /// </summary>
  public static class ColumnExtensions
  {
    /// <summary>
    /// Porównaj kolumnę z drugą kolumną.
    /// Za równe uznaję kolumny z tą samą FieldName (nie jest brana pod uwagę tabela dla wielu tabel)
    /// </summary>
    /// <param name="c"></param>
    /// <param name="column"></param>
    /// <returns>Jeżeli true kolumny są równoważne</returns>
    public static bool ColumnEquals(this GridColumn c, GridColumn column)
    {
      // The equality rule lives in OpGridColumn.ColumnEquals. Both extensions only delegate, so
      // grid and tree-list columns compare the same way.
      return OpGridColumn.ColumnEquals(c, column);
    }

    /// <summary>
    /// Porównaj kolumnę z drugą kolumną.
    /// Za równe uznaję kolumny z tą samą FieldName (nie jest brana pod uwagę tabela dla wielu tabel)
    /// </summary>
    /// <param name="c"></param>
    /// <param name="column"></param>
    /// <returns></returns>
    public static bool ColumnEquals(this TreeListColumn c, TreeListColumn column)
    {
      // Same delegation for tree-list columns, using OpTreeListColumn.ColumnEquals.
      return OpTreeListColumn.ColumnEquals(c, column);
    }
  }
}
