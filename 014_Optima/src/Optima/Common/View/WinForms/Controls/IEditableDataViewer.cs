/*
 * Contract a list control offers for editing cells in place: it tracks a focused item and column,
 * reads and writes cell values by item and column or by field name, and keeps error text per
 * column. Validation flows through the ValidateColumnValue and InvalidColumnValue events, and
 * items are reachable by index alongside ItemCount or through ListSource.
 */
namespace Optima.Common.View.WinForms.Controls
{
  using System;
  using System.Collections;
  using System.Linq;

  using DevExpress.XtraEditors.DXErrorProvider;

  public interface IEditableDataViewer
  {
    event EventHandler<ValidateListColumnValueEventArgs> ValidateColumnValue;
    event EventHandler<InvalidColumnValueEventArgs> InvalidColumnValue;

    /// <summary>
    /// Focused item from the point of view of EditableDataViewer.
    /// </summary>
    object FocusedItem { get; set; }

    IListColumn FocusedColumn { get; set; }

    bool IsLockedCurrentRowEditning { get; set; }

    void StartEditing();
    
    object GetDataSourceItem(object item);
    
    void Refresh(object item, IListColumn column, bool refreshEditor);
    
    object GetCellValue(object item, IListColumn column);

    object GetCellValue(object item, string fieldName);
    
    void SetCellValue(object item, IListColumn column, object value);
    
    string GetColumnError(IListColumn column);
    
    void SetColumnError(IListColumn column, string errorText, ErrorType errorType);
    
    /// <summary>
    /// Overload without an ErrorType; the other overload takes one from DevExpress DXErrorProvider.
    /// </summary>
    void SetColumnError(IListColumn column, string errorText);
    
    void SetFocusedItemModified();

    IList ListSource { get; }

    int FocusedItemIndex { get; }
    
    object GetItemByIndex(int index);
    
    int ItemCount { get; }

    object GetDataSourceColumnValue(int dataSourceIndex, string fieldName);

    void MoveFocusedColumn(int direction);
  }
}
