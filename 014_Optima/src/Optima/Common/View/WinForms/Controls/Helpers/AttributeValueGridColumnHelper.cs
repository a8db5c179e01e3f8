/*
 * Bridges DevExpress grid columns to rows whose attribute values are stored as text, where each
 * row's attribute type decides the value's format. ProcessAttributeGridColumnUnboundData converts
 * between stored text and typed cell values in both directions. TryGetRowCellRepositoryItem picks
 * an editor per cell and tags it with a CellContext holding the row, the value field name and the
 * attribute type. For list attributes, a new drop-down entry is added through either the NewItem
 * event or a separate edit view's Saved event; both paths end in SaveDropDownItem, which updates
 * the list cache, the editor's DataSource and the row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.Attributes;
using Optima.Common.Messages;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.ViewResources;

namespace Optima.Common.View.WinForms.Controls.Helpers
{
    public class AttributeValueGridColumnHelper
    {
        /// <summary>
        /// Captured when an editor is created and stored in RepositoryItem.Tag, so the later
        /// new-item handlers can find which row and field to write back to. GetValue returns the
        /// attribute type object, not the cell value.
        /// </summary>
        private class CellContext
        {
            private readonly object _row;
            private readonly string _fieldName;
            private readonly object _value;

            public CellContext(object row, string fieldName, object value)
            {
                _row = row;
                _fieldName = fieldName;
                _value = value;
            }

            public object GetRow2() => _row;
            public string GetFieldName() => _fieldName;
            public object GetValue() => _value;
        }

        private readonly GridView _gridView;
        /// <summary>
        /// Caches list values per attribute type object, so cells sharing a type reuse one array
        /// instead of querying AttributeHelper for each editor.
        /// </summary>
        private readonly Dictionary<object, string[]> _listValues;

        public AttributeValueGridColumnHelper(GridView gridView)
        {
            _gridView = gridView;
            _listValues = new Dictionary<object, string[]>();
        }

        /// <summary>
        /// True only for columns that implement IEditableAttributeValueListColumn and name a
        /// non-empty definition field.
        /// </summary>
        public bool IsAttributeValueColumn(GridColumn column)
        {
            var typeFieldName = (column as IEditableAttributeValueListColumn)?.EditableAttributeDefinitionFieldName;
            return !string.IsNullOrEmpty(typeFieldName);
        }

        /// <summary>
        /// Returns true whenever the row's attribute type has a recognized format, even for a
        /// direction or format with no case below, so the caller treats the event as handled.
        /// </summary>
        public bool ProcessAttributeGridColumnUnboundData(CustomColumnDataEventArgs e)
        {
            bool result = false;
            var column = e.Column as IEditableAttributeValueListColumn;
            if (column != null && !string.IsNullOrEmpty(column.EditableAttributeDefinitionFieldName))
            {
                var type = ReflectionHelper.GetProperty(e.Row, column.EditableAttributeDefinitionFieldName);
                var valueFieldName = column.EditableAttributeValueFieldName;

                AttributeFormat format;
                if (AttributeHelper.TryGetFormat(type, out format))
                {
                    if (e.IsSetData)
                    {
                        switch (format)
                        {
                            case AttributeFormat.List:
                            case AttributeFormat.Text:
                                ReflectionHelper.SetProperty(e.Row, valueFieldName, e.Value);
                                break;
                            case AttributeFormat.Number:
                                // Numbers are stored as invariant text with four decimals, for
                                // example 12.5m becomes "12.5000".
                                ReflectionHelper.SetProperty(e.Row, valueFieldName, ((decimal) e.Value).ToString("f4", CultureInfo.InvariantCulture));
                                break;
                            case AttributeFormat.Date:
                                // Dates are stored as text produced by the ToClarionString
                                // extension.
                                ReflectionHelper.SetProperty(e.Row, valueFieldName, ((DateTime) e.Value).ToClarionString(false));
                                break;
                        }
                    }
                    else
                    {
                        switch (format)
                        {
                            case AttributeFormat.List:
                            case AttributeFormat.Text:
                                e.Value = ReflectionHelper.GetProperty(e.Row, valueFieldName);
                                break;
                            case AttributeFormat.Number:
                                var textValue = ReflectionHelper.GetProperty(e.Row, valueFieldName).ToString();
                                decimal value;

                                // Text that fails to parse leaves e.Value unchanged; "12.5000"
                                // parses back to 12.5m.
                                if (decimal.TryParse(textValue, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                                {
                                    e.Value = value;
                                }
                                break;
                            case AttributeFormat.Date:
                                var textDateValue = ReflectionHelper.GetProperty(e.Row, valueFieldName).ToString();
                                // An empty stored date leaves the cell without a value; non-empty
                                // text must be an integer for int.Parse, which is then converted
                                // with ToDateTimeFromClarion.
                                if (!string.IsNullOrEmpty(textDateValue))
                                {
                                    e.Value = int.Parse(textDateValue, CultureInfo.InvariantCulture).ToDateTimeFromClarion();
                                }
                                break;
                            case AttributeFormat.Binary:
                            case AttributeFormat.Memo:
                                // Binary and Memo cells show the formatted field rather than the
                                // raw value field, and the set branch has no case for them, so
                                // edits are not written back.
                                e.Value = ReflectionHelper.GetProperty(e.Row, column.EditableAttributeValueFormattedFieldName);
                                break;
                        }
                    }
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the attribute type through the grid view rather than the row object, then asks
        /// AttributeHelper whether it is binary.
        /// </summary>
        public bool IsBinaryAttributeCellValue(GridView view, int rowHandle, GridColumn column)
        {
            var itemColumn = column as IEditableAttributeValueListColumn;
            if (itemColumn != null && !string.IsNullOrEmpty(itemColumn.EditableAttributeDefinitionFieldName))
            {
                var itemTypeObject = view.GetRowCellValue(rowHandle, itemColumn.EditableAttributeDefinitionFieldName);
                if (AttributeHelper.IsBinaryAttribute(itemTypeObject))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null attribute type yields false and no editor. Because TryCreateRepositoryItem
        /// returns true for every recognized format, this can return true with a null item for a
        /// format that has no case, such as Binary.
        /// </summary>
        public bool TryGetRowCellRepositoryItem(GridView view, int rowHandle, GridColumn column, out RepositoryItem repositoryItem)
        {
            repositoryItem = null;

            var itemColumn = column as IEditableAttributeValueListColumn;
            if (itemColumn != null && !string.IsNullOrEmpty(itemColumn.EditableAttributeDefinitionFieldName))
            {
                var rowObject = view.GetRow(rowHandle);
                var valueFieldName = itemColumn.EditableAttributeValueFieldName;
                var itemTypeObject = view.GetRowCellValue(rowHandle, itemColumn.EditableAttributeDefinitionFieldName);

                var repositoryItemInfo = new CellContext(rowObject, valueFieldName, itemTypeObject);

                RepositoryItem item;
                if (itemTypeObject != null && TryCreateRepositoryItem(repositoryItemInfo, out item))
                {
                    repositoryItem = item;
                    return true;
                }
            }
            return false;
        }

        private bool TryCreateRepositoryItem(CellContext itemInfo, out RepositoryItem repositoryItem)
        {
            repositoryItem = null;

            AttributeFormat format;
            if (AttributeHelper.TryGetFormat(itemInfo.GetValue(), out format))
            {
                switch (format)
                {
                    case AttributeFormat.Text:
                        // Text attributes are limited to 100 characters in the editor.
                        repositoryItem = new OpTextBoxRepositoryItem() { MaxLength = 100};
                        break;

                    case AttributeFormat.Number:
                        repositoryItem = new OpSpinRepositoryItem()
                        {
                            EditMask = "##,###,##0.0000",
                            MinValue = -99999999.9999m
                        };
                        break;

                    case AttributeFormat.List:
                        var listItem = new OpDropDownRepositoryItem()
                        {
                            DataSource = GetAttributeListValues(itemInfo.GetValue()),
                            ShowNewItem = AttributeHelper.CanAddListValue(NoPermissionAction.None),
                            NewItemView = ViewId.AttributeListValue,
                            NewItemText = AttributeValueGridColumnHelperResources.NewListItemText,
                            ImmediatelyShowNewItemView = true,
                            TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard,
                            TrimNewItemValue = true,
                            DropDownRows = 15
                        };

                        // Both handlers are needed: NewItemViewShowing wires the separate edit
                        // view's save, while NewItem covers text typed directly into the
                        // drop-down.
                        listItem.NewItemViewShowing += OnRepositoryItemsNewItemViewShowing;
                        listItem.NewItem += OnRepositoryItemsNewItemAdding;

                        repositoryItem = listItem;
                        break;

                    case AttributeFormat.Date:
                        repositoryItem = new OpDateEditRepositoryItem();
                        break;

                    case AttributeFormat.Memo:
                        repositoryItem = new OpTextBoxRepositoryItem() {Enabled = false};
                        break;
                }

                if (repositoryItem != null)
                {
                    // The tag is what the new-item handlers read back to locate the row and
                    // attribute type.
                    repositoryItem.Tag = itemInfo;
                }

                return true;
            }

            return false;
        }

        private string[] GetAttributeListValues(object type)
        {
            // A missing, null or empty entry is fetched again, so an attribute with no values is
            // re-queried on each call.
            if (!_listValues.ContainsKey(type) || _listValues[type] == null || _listValues[type].Length == 0)
            {
                _listValues[type] = AttributeHelper.GetValues(type);
            }

            return _listValues[type];
        }

        private void OnRepositoryItemsNewItemAdding(object sender, NewDropDownItemEventArgs e)
        {
            // The permission check runs first and shows its message when denied; the item is then
            // refused even if the later checks would return early.
            e.Cancel = !AttributeHelper.CanAddListValue(NoPermissionAction.ShowMessage);

            var repositoryItem = sender as RepositoryItem;
            if (e.Cancel || string.IsNullOrEmpty(e.NewItem) || _gridView?.GridControl == null || repositoryItem == null) return;

            var itemInfo = repositoryItem.Tag as CellContext;
            var obj = _gridView.GridControl.FindForm() as IContextable;
            // Without a form exposing a context, or without the tag set by
            // TryCreateRepositoryItem, the handler returns without asking or saving.
            if (obj?.Context == null || itemInfo == null)
            {
                return;
            }
            
            // The user confirms the new value; answering No cancels the addition, otherwise it is
            // saved at once.
            e.Cancel = obj.Context.ViewManager.ShowMessage(MessageType.Question, AttributeValueGridColumnHelperResources.NewListItemQuestion) == System.Windows.Forms.DialogResult.No;
            if (!e.Cancel)
            {
                SaveDropDownItem(itemInfo, repositoryItem, e.NewItem);
            }
        }

        private void OnRepositoryItemsNewItemViewShowing(object sender, ViewShowEventArgs e)
        {
            // The repository item is stored on the edit view so the Saved handler can reach its
            // CellContext.
            if (sender is RepositoryItem repositoryItem && e.View is ITextValueEditView editView)
            {
                editView.Tag = repositoryItem;
                editView.Saved += OnAttributeListValueSaved;
            }
        }

        private void OnAttributeListValueSaved(object sender, SavedEventArgs e)
        {
            // Acts only when the save also closes the view, and unsubscribes afterwards so a
            // reused view does not save the value twice.
            if (sender is ITextValueEditView editView && e.ViewClosed)
            {
                var repositoryItem = editView.Tag as RepositoryItem;
                var itemInfo = repositoryItem?.Tag as CellContext;
                var dropDownValue = editView.Value;

                SaveDropDownItem(itemInfo, repositoryItem, dropDownValue);

                editView.Saved -= OnAttributeListValueSaved;
            }
        }

        /// <summary>
        /// Nothing happens without an attribute type or with an empty value. Otherwise the value is
        /// added to the attribute, the cache entry is reloaded and reassigned to the drop-down, and
        /// the row's value field is set to the new text.
        /// </summary>
        private void SaveDropDownItem(CellContext itemInfo, RepositoryItem repositoryItem, string dropDownValue)
        {
            if (itemInfo?.GetValue() != null && !string.IsNullOrEmpty(dropDownValue))
            {
                AttributeHelper.AddListValue(itemInfo.GetValue(), dropDownValue);

                //Update RepositoryItem DataSource
                var dropDownItem = repositoryItem as OpDropDownRepositoryItem;
                if (dropDownItem != null)
                {
                    _listValues[itemInfo.GetValue()] = AttributeHelper.GetValues(itemInfo.GetValue());
                    dropDownItem.DataSource = _listValues[itemInfo.GetValue()];
                }

                //Update RowObject
                ReflectionHelper.SetProperty(itemInfo.GetRow2(), itemInfo.GetFieldName(),
                    dropDownValue);
            }
        }
    }
}
