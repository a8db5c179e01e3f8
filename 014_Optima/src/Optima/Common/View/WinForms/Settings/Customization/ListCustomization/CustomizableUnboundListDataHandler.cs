/*
 * Turns whatever a list viewer is bound to into named field values for list customization. The
 * viewer may be bound to a DataTable, a DataView, UnboundData, an ADO collection, an enumerable,
 * or a declared element type. SetDataSource tries each kind of source in a fixed order and records
 * the field names and one sample row. It passes both to the data provider; if no provider exists
 * yet, it keeps the source until CreateDataProvider replays it. GetCellValue converts a row, and
 * the visible rows around it, into value arrays that begin with the row's hash code, then loads
 * them through LoadData. The resulting DataRows are cached by that hash, so SetDataSource clears
 * the cache before it reads a new source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ADODB;
using CDNBase;
using Optima.Common.DataAccess;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using DevExpress.XtraTreeList.Data;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public class CustomizableUnboundListDataHandler
    {
        #region Private Fields

        /// <summary>
        /// Key under which each row's hash code is stored as the first entry of its values
        /// dictionary; it is removed again from the non-customizable field names.
        /// </summary>
        private const string HASH_CODE_FIELD_NAME = "_HASHCODEKEY_";

        private readonly ICustomizableUnboundListViewer _viewer;

        /// <summary>
        /// Null until CreateDataProvider runs; while it is null, SetDataSource only keeps the
        /// source for later.
        /// </summary>
        private ICustomizableUnboundListDataProvider _dataProvider;

        /// <summary>
        /// Source given before a provider existed; CreateDataProvider replays it, and SetDataSource
        /// clears it once it has been applied.
        /// </summary>
        private object _predefinedDataSource;

        /// <summary>
        /// Field names of the current source without the hash key, handed to the provider at the
        /// end of SetDataSource.
        /// </summary>
        private string[] _predefinedNonCustomizableFields;

        /// <summary>
        /// Sample values of the first row, hash code first, or null when there is no usable sample
        /// row.
        /// </summary>
        private List<object> _predefinedFirstRowValues;

        /// <summary>
        /// Starts as an empty list, which GetUnboundDataColumnNames returns as is; only after
        /// ClearCache nulls it are the names read from the viewer.
        /// </summary>
        private IList<string> _listOfUnboundDataColumnNames;

        /// <summary>
        /// Rows produced by LoadData, keyed by the hash code of the source row they came from;
        /// different rows with equal hash codes share one entry.
        /// </summary>
        private readonly Dictionary<int, DataRow> _dataRowCache;

        #endregion

        #region Public Constructors

        public CustomizableUnboundListDataHandler(ICustomizableUnboundListViewer viewer)
        {
            if (viewer == null)
            {
                throw new ArgumentNullException("viewer");
            }
            _viewer = viewer;
            _dataProvider = null;
            _predefinedDataSource = null;
            _predefinedNonCustomizableFields = new string[0];
            _predefinedFirstRowValues = null;
            _listOfUnboundDataColumnNames = new string[0];
            _dataRowCache = new Dictionary<int, DataRow>();
        }

        #endregion

        #region Public Properties

        public ICustomizableUnboundListDataProvider CustomizableUnboundListDataProvider
        {
            get
            {
                return _dataProvider;
            }
        }

        public string[] CurrentNonCustomizedFieldNames
        {
            get
            {
                return _predefinedNonCustomizableFields;
            }
        }

        public bool DataReadyForCustomization
        {
            get
            {
                // True when the viewer shows rows or an element type is declared. Also true when
                // the source is a DataTable, an array or a one-argument generic enumerable,
                // because the item type is known even when empty.
                return (((_viewer.RowCount > 0) || ((_viewer.UnboundListControl.CustomizableElementType != null))) || isCollectionDataSource(_viewer.DataSource));
            }
        }

        #endregion

        #region Public Methods

        public void ClearCache()
        {
            _dataRowCache.Clear();
            // Nulling the names forces the next GetUnboundDataColumnNames call to read them again
            // from the viewer.
            _listOfUnboundDataColumnNames = null;
        }

        public void CreateDataProvider(IDataContext dataContext)
        {
            // The provider is created only once, so a later call with another data context has no
            // effect.
            if (_dataProvider == null)
            {
                _dataProvider = new CustomizableUnboundListDataProvider(dataContext);
                if (_predefinedDataSource != null)
                {
                    // Replaying the kept source lets callers invoke SetDataSource before or after
                    // this method.
                    SetDataSource(_predefinedDataSource);
                }
            }
        }

        public object GetCellValue(string fieldName, object row)
        {
            int id = getHashCode(row);
            DataRow dataRow;
            // A cached row is reused only if its table has the requested field; a field that was
            // not loaded yet forces a fresh batch.
            if (_dataRowCache.TryGetValue(id, out dataRow) && (dataRow.Table.Columns.Contains(fieldName)))
            {
                return dataRow[fieldName];
            }
            // The batch carries every user column's field and style fields plus the requested
            // field, so one load serves all visible columns.
            string[] fieldNames = getFieldNames(fieldName);
            object[][] rowsValues = getRowsValues(row);

            DataTable dataTable = new DataTable();
            CustomizableUnboundListDataProvider.LoadData(dataTable, fieldNames, rowsValues);
            // No loaded rows means no value, so null is returned.
            if (dataTable.Rows.Count == 0)
                return null;
            
            dataRow = null;
            foreach (DataRow currentDataRow in dataTable.Rows)
            {
                // Column 0 holds the hash code because each values dictionary inserts
                // HASH_CODE_FIELD_NAME before any field.
                int currentId = (int)currentDataRow[0];
                // Every loaded row is cached, overwriting any entry with the same hash, so the
                // neighbouring rows are answered later without another load.
                _dataRowCache[currentId] = currentDataRow;
                if (currentId == id)
                {
                    dataRow = currentDataRow;
                }
            }
            if ((dataRow != null) && (dataRow.Table.Columns.Contains(fieldName)))
            {
                return dataRow[fieldName];
            }
            return null;
        }

        /// <summary>
        /// Picks a reader by row kind, in this order. Anything DataRowHelper turns into a DataRow
        /// comes first, then an UnboundDataRow matched against the viewer's column names, then an
        /// IInitializeRS with a recordset. Anything else has its public value-type properties read
        /// by reflection. Each array starts with the row's hash code.
        /// </summary>
        public object[] GetRowValues(object row)
        {
            Dictionary<string, object> values;
            DataRow dataRow = DataRowHelper.ConvertToDataRow(row) as DataRow;
            if (dataRow != null)
            {
                values = GetRowValuesDictionary(dataRow);
            }
            else
            {
                UnboundDataRow unboundRow = row as UnboundDataRow;
                if (unboundRow != null)
                {
                    values = GetRowValuesDictionary(unboundRow, GetUnboundDataColumnNames());
                }
                else
                {
                    IInitializeRS iisRsRow = row as IInitializeRS;
                    if ((iisRsRow != null) && (iisRsRow.Recordset != null))
                    {
                        values = GetRowValuesDictionary(iisRsRow);
                    }
                    else
                    {
                        values = GetRowValuesDictionary(row);
                    }
                }
            }
            return values.Values.ToArray();
        }

        public void SetDataSource(object dataSource)
        {
            if (_dataProvider == null)
            {
                // Without a provider the source is only kept; CreateDataProvider calls this method
                // again with it.
                _predefinedDataSource = dataSource;
                return;
            }
            // Cached rows and column names describe the previous source and would match by hash
            // alone.
            ClearCache();
            _predefinedDataSource = null;
            _predefinedNonCustomizableFields = new string[0];
            _predefinedFirstRowValues = null;
            // A declared element type takes precedence over every source kind, and the plain
            // enumerable check comes last because DataTable, DataView and UnboundData are tried
            // before it.
            bool handled = setCustomizableElementType(dataSource);
            if (!handled)
            {
                handled = setDataTableDataSource(dataSource);
            }
            if (!handled)
            {
                handled = setDataViewDataSource(dataSource);
            }
            if (!handled)
            {
                handled = setUnboundDataDataSource(dataSource);
            }
            if (!handled)
            {
                handled = setAdoCollectionDataSource(dataSource);
            }
            if (!handled)
            {
                setIEnumerableDataSource(dataSource);
            }
            // The provider is always updated; a source that no branch recognises, such as null,
            // leaves an empty name list and null values.
            _dataProvider.SetNonCustomizedFields(_predefinedNonCustomizableFields);
            _dataProvider.SetFirstRowValues(_predefinedFirstRowValues == null ? null : _predefinedFirstRowValues.ToArray());
        }

        #endregion

        #region Private Methods

        private bool setCustomizableElementType(object dataSource)
        {
            // With an element type, the columns come from that type's properties; DataTable and
            // UnboundData sources are rejected, while a DataView reaches
            // storeDefaultColumnsForType and its row views are dropped there.
            Type type = _viewer.UnboundListControl.CustomizableElementType;
            if (type != null)
            {
                if (dataSource is DataTable)
                {
                    throw new InvalidOperationException("CustomizableElementType cannot be used with DataTable data source.");
                }
                if (dataSource is UnboundData)
                {
                    throw new InvalidOperationException("CustomizableElementType cannot be used with UnboundData data source.");
                }
                storeDefaultColumnsForType(type, dataSource);
                return true;
            }

            return false;
        }

        private bool setDataTableDataSource(object dataSource)
        {
            DataTable dataTable = dataSource as DataTable;
            if (dataTable != null)
            {
                if (_viewer.UnboundListControl.CustomizableElementType != null)
                {
                    throw new InvalidOperationException("CustomizableElementType cannot be used with DataTable data source.");
                }
                storeDefaultFirstRowValues(dataTable);
                return true;
            }
            return false;
        }

        private bool setDataViewDataSource(object dataSource)
        {
            DataView dataView = dataSource as DataView;
            if (dataView != null)
            {
                if (_viewer.UnboundListControl.CustomizableElementType != null)
                {
                    throw new InvalidOperationException("CustomizableElementType cannot be used with DataView data source.");
                }
                storeDefaultFirstRowValues(dataView);
                return true;
            }

            return false;
        }

        private bool setUnboundDataDataSource(object dataSource)
        {
            UnboundData unboundData = dataSource as UnboundData;
            if (unboundData != null)
            {
                if (_viewer.UnboundListControl.CustomizableElementType != null)
                {
                    throw new InvalidOperationException("CustomizableElementType cannot be used with UnboundData data source.");
                }
                storeDefaultFirstRowValues(unboundData);
                return true;
            }

            return false;
        }

        private bool setAdoCollectionDataSource(object dataSource)
        {
            // The source is recognised by the viewer's original collection, not by the argument;
            // without a recordset it returns false and the enumerable path runs.
            var collection = _viewer.UnboundListControl.OriginalDataSourceCollection as IAdoCollection;
            if (collection != null)
            {
                return recordsetToPredefinedStorage(collection.Recordset, dataSource);
            }

            return false;
        }

        private void setIEnumerableDataSource(object dataSource)
        {
            // Samples only the first item. An IInitializeRS with a recordset yields its recordset
            // fields, and any other object yields its value-type properties. A null first item
            // stores nothing, and a source that is not enumerable stores nothing either.
            IEnumerable enumerable = dataSource as IEnumerable;
            if (enumerable != null)
            {
                IEnumerator enumerator = enumerable.GetEnumerator();
                if (enumerator.MoveNext())
                {
                    object enumeratedDataSource = enumerator.Current;
                    if (enumeratedDataSource != null)
                    {
                        bool handled = setInitializeRSDataSource(enumeratedDataSource);
                        if (!handled)
                        {
                            setAbstractOfTypeDataSource(enumeratedDataSource);
                        }
                    }
                }
                else
                {
                    // An empty array or one-argument generic collection falls back to the item
                    // type's property names, without sample values.
                    Type type = getItemType(dataSource);
                    if (type != null)
                    {
                        storeDefaultColumnsForType(type, dataSource);
                    }
                }
            }
        }

        private void storeDefaultFirstRowValues(DataTable dataTable)
        {
            // A table with rows gives names and sample values from row 0; an empty table gives
            // only its column names and clears the values.
            if (dataTable.Rows.Count > 0)
            {
                Dictionary<string, object> dictionary = GetRowValuesDictionary(dataTable.Rows[0]);
                storePredefinedStorage(dictionary);
            }
            else
            {
                DataColumn[] columns = dataTable.Columns.Cast<DataColumn>().ToArray();
                _predefinedNonCustomizableFields = columns.Select(column => column.ColumnName).ToArray();
                _predefinedFirstRowValues = null;
            }
        }

        private void storeDefaultFirstRowValues(DataView dataView)
        {
            if (dataView.Count > 0)
            {
                Dictionary<string, object> dictionary = GetRowValuesDictionary(dataView[0].Row);
                storePredefinedStorage(dictionary);
            }
            else
            {
                DataColumn[] columns = dataView.Table.Columns.Cast<DataColumn>().ToArray();
                _predefinedNonCustomizableFields = columns.Select(column => column.ColumnName).ToArray();
                _predefinedFirstRowValues = null;
            }
        }

        private void storeDefaultFirstRowValues(UnboundData unboundData)
        {
            // Only a first element that is an UnboundDataRow is sampled; otherwise the names come
            // from the viewer with blank names removed.
            UnboundDataRow firstSourceRow = (unboundData.DataList.Count > 0) ? unboundData.DataList[0] as UnboundDataRow : null;
            if (firstSourceRow != null)
            {
                // Throws ArgumentException when the viewer's column count differs from the row's
                // length.
                Dictionary<string, object> dictionary = GetRowValuesDictionary(firstSourceRow, GetUnboundDataColumnNames());
                storePredefinedStorage(dictionary);
            }
            else
            {
                _predefinedNonCustomizableFields = GetUnboundDataColumnNames().Where(name => !string.IsNullOrEmpty(name)).ToArray();
                _predefinedFirstRowValues = null;
            }
        }

        private bool recordsetToPredefinedStorage(_Recordset recordset, object dataSource)
        {
            // A null recordset returns false, so the enumerable path still runs.
            if (recordset != null)
            {
                IInitializeRS sampleItem = getFirstEnumerableItem(dataSource) as IInitializeRS;
                // With a sample item, that item's recordset supplies the names and current values.
                // Without one, only the field names of the collection's recordset are kept, and
                // the first-row values stay null.
                Dictionary<string, object> dictionary = (sampleItem != null) ? GetRowValuesDictionary(sampleItem) : GetRowValuesDictionary(recordset, null);
                storePredefinedStorage(dictionary, sampleItem != null);
                return true;
            }
            return false;
        }

        private bool setInitializeRSDataSource(object dataSource)
        {
            IInitializeRS iisRsDataSource = dataSource as IInitializeRS;
            if ((iisRsDataSource != null) && (iisRsDataSource.Recordset != null))
            {
                Dictionary<string, object> dictionary = GetRowValuesDictionary(iisRsDataSource);
                storePredefinedStorage(dictionary);
                return true;
            }
            return false;
        }

        private void setAbstractOfTypeDataSource(object dataSource)
        {
            Dictionary<string, object> dictionary = GetRowValuesDictionary(dataSource);
            storePredefinedStorage(dictionary);
        }

        private void storeDefaultColumnsForType(Type type, object item)
        {
            // The first item of the source is used as the sample; an item that is neither a
            // DataRowView nor an instance of the type makes GetRowValuesDictionary throw
            // ArgumentException.
            object itemToStore = getFirstEnumerableItem(item);
            if ((itemToStore is DataRowView) && !type.IsInstanceOfType(itemToStore))
            {
                // A row view carries no instance of the element type, so only its field names are kept.
                itemToStore = null;
            }
            Dictionary<string, object> dictionary = GetRowValuesDictionary(type, itemToStore);
            // Without a sample item only names are kept, and the first-row values stay null.
            storePredefinedStorage(dictionary, itemToStore != null);
        }

        private void storePredefinedStorage(Dictionary<string, object> dictionary, bool storeFirstRowValues = true)
        {
            // Names keep dictionary order without the hash key, while the values keep the hash
            // code in front. For example {_HASHCODEKEY_: 42, Id: 7, Qty: 3} gives names [Id, Qty]
            // and values [42, 7, 3].
            _predefinedNonCustomizableFields = dictionary.Keys.Except(new[] { HASH_CODE_FIELD_NAME }).ToArray();
            _predefinedFirstRowValues = storeFirstRowValues ? dictionary.Select(pair => pair.Value).ToList() : null;
        }

        private static int getHashCode(object item)
        {
            // Null maps to int.MinValue, so every null sample shares that key with any row whose
            // hash code is int.MinValue.
            return (item != null) ? item.GetHashCode() : int.MinValue;
        }

        private static Dictionary<string, object> GetRowValuesDictionary(DataRow dataRow)
        {
            var valuesDictionary = new Dictionary<string, object>
            {
                { HASH_CODE_FIELD_NAME, getHashCode(dataRow) }
            };

            foreach (DataColumn column in dataRow.Table.Columns)
            {
                valuesDictionary.Add(column.ColumnName, dataRow[column]);
            }
            return valuesDictionary;
        }

        private static Dictionary<string, object> GetRowValuesDictionary(UnboundDataRow unboundRow, IList<string> columnNames)
        {
            // Names and values are matched by position, so the two counts must agree.
            if (columnNames.Count != unboundRow.Count)
            {
                throw new ArgumentException();
            }
            var valuesDictionary = new Dictionary<string, object>
            {
                { HASH_CODE_FIELD_NAME, getHashCode(unboundRow) }
            };

            for (int i = 0; i < columnNames.Count; i++)
            {
                string columnName = columnNames[i];
                // A blank name skips its value but keeps the positions aligned: names ["A", "",
                // "C"] with row [1, 2, 3] give A=1, C=3. A repeated name makes Add throw.
                if (string.IsNullOrEmpty(columnName))
                {
                    continue;
                }
                valuesDictionary.Add(columnName, unboundRow[i]);
            }
            return valuesDictionary;
        }

        private static Dictionary<string, object> GetRowValuesDictionary(_Recordset recordset, IInitializeRS sample)
        {
            if (recordset == null)
            {
                throw new ArgumentNullException("recordset");
            }

            var valuesDictionary = new Dictionary<string, object>
            {
                { HASH_CODE_FIELD_NAME, getHashCode(sample) }
            };

            // Without a sample the hash entry is int.MinValue and every field maps to null; with
            // one, each Field.Value is read from the recordset's current record.
            bool useSampleFieldValues = sample != null;
            foreach (Field field in recordset.Fields)
            {
                object value = useSampleFieldValues ? field.Value : null;
                valuesDictionary.Add(field.Name, value);
            }
            return valuesDictionary;
        }

        private static Dictionary<string, object> GetRowValuesDictionary(IInitializeRS item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            if (item.Recordset == null)
            {
                throw new ArgumentException("item");
            }

            // The item itself supplies the hash code, so its values are keyed to the row object
            // rather than to the recordset.
            return GetRowValuesDictionary(item.Recordset, item);
        }

        private static Dictionary<string, object> GetRowValuesDictionary(object item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // The runtime type is used, so properties declared only on a subclass are included.
            return GetRowValuesDictionary(item.GetType(), item);
        }

        private static Dictionary<string, object> GetRowValuesDictionary(Type type, object item)
        {
            if ((item != null) && !type.IsInstanceOfType(item))
            {
                throw new ArgumentException(@"Argument ""item"" must be null or an instance of argument ""type""");
            }

            var valuesDictionary = new Dictionary<string, object>
            {
                { HASH_CODE_FIELD_NAME, getHashCode(item) }
            };

            IEnumerable<System.Reflection.PropertyInfo> properties = type.GetProperties();

            foreach (var property in properties)
            {
                // Only readable, non-indexed value-type properties are kept, so strings and other
                // reference types never become fields.
                if (property.CanRead && property.PropertyType.IsValueType && property.GetIndexParameters().Length == 0)
                {
                    object value = null;
                    bool success = true;
                    if (item != null)
                    {
                        try
                        {
                            value = property.GetValue(item, null);
                        }
                        catch (System.Reflection.TargetInvocationException)
                        {
                            // A getter that throws is left out of the dictionary entirely rather
                            // than stored as null, so that row has one field fewer.
                            success = false;
                        }
                    }
                    if (success)
                    {
                        valuesDictionary.Add(property.Name, value);
                    }
                }
            }

            return valuesDictionary;
        }

        private static Type getItemType(object dataSource)
        {
            Type itemType = null;
            if (dataSource != null)
            {
                Type type = dataSource.GetType();
                // Arrays give their element type. Other types need exactly one generic argument
                // and an IEnumerable generic definition: List<Order> gives Order, while
                // Dictionary<K, V> gives null.
                if (type.IsArray)
                {
                    itemType = type.GetElementType();
                }
                else
                {
                    Type[] genericTypes = type.GetGenericArguments();
                    // The length check runs first, so GetGenericTypeDefinition is only called on
                    // types that have generic arguments.
                    if ((genericTypes.Length == 1) && (typeof(IEnumerable).IsAssignableFrom(type.GetGenericTypeDefinition())))
                    {
                        itemType = genericTypes[0];
                    }
                }
            }
            return itemType;
        }

        private static object getFirstEnumerableItem(object dataSource)
        {
            // Returns null for a non-enumerable source, an empty sequence or a null first item
            // alike.
            IEnumerable enumerable = dataSource as IEnumerable;
            if (enumerable != null)
            {
                IEnumerator enumerator = enumerable.GetEnumerator();
                if (enumerator.MoveNext())
                {
                    return enumerator.Current;
                }
            }
            return null;
        }

        private static bool isCollectionDataSource(object dataSource)
        {
            if (dataSource is DataTable)
            {
                return true;
            }
            return getItemType(dataSource) != null;
        }

        private IList<string> GetUnboundDataColumnNames()
        {
            // Read from the viewer once and reused until ClearCache resets it.
            return _listOfUnboundDataColumnNames ?? (_listOfUnboundDataColumnNames = _viewer.GetUnboundDataColumnNames());
        }

        private string[] getFieldNames(string dataFieldName)
        {
            // The order is each user column's field name followed by its style field names,
            // without duplicates, then the requested field if it is new and not empty.
            var names = new List<string>();
            if (_viewer.UnboundListControl != null)
            {
                var columnFieldNames = new List<string>();
                foreach (IUserColumn column in _viewer.UnboundListControl.UserColumns)
                {
                    columnFieldNames.AddIfNotContains(column.FieldName);
                    if (column.StyleFieldNames != null)
                    {
                        foreach (string fieldName in column.StyleFieldNames)
                        {
                            columnFieldNames.AddIfNotContains(fieldName);
                        }
                    }
                }
                names.AddRange(columnFieldNames);
            }
            if (!string.IsNullOrEmpty(dataFieldName))
            {
                names.AddIfNotContains(dataFieldName);
            }
            return names.ToArray();
        }

        private object[][] getRowsValues(object row)
        {
            // The requested row comes first, so the batch always contains it even when no
            // neighbours are found.
            var rowsValues = new List<object[]>();
            object[] values = GetRowValues(row);
            rowsValues.Add(values);

            const int requestedRowCount = 20;

            object prevRow = row;
            const int rowsToLoadBefore = 10;
            int prevRowsCount = 0;
            // Walks up to 10 visible rows back, inserting rows that are not cached at the front,
            // so the batch keeps display order; cached rows still use up a step.
            while (prevRowsCount < rowsToLoadBefore)
            {
                prevRow = _viewer.GetPrevVisibleRow(prevRow);
                if (prevRow == null)
                {
                    break;
                }
                int id = getHashCode(prevRow);
                if (_dataRowCache.ContainsKey(id))
                {
                    prevRowsCount++;
                    continue;
                }
                values = GetRowValues(prevRow);
                rowsValues.Insert(0, values);
                prevRowsCount++;
            }

            object nextRow = row;
            // The forward count fills the batch up to 20 entries. With 10 new rows above there are
            // 11 entries and 9 steps forward; with only 3 rows above there are 4 entries and 16
            // steps.
            int nextRowsCount = requestedRowCount - rowsValues.Count;
            int nextRowsCounter = 0;
            while (nextRowsCounter < nextRowsCount)
            {
                nextRow = _viewer.GetNextVisibleRow(nextRow);
                if (nextRow == null)
                {
                    break;
                }
                int id = getHashCode(nextRow);
                // Cached rows are skipped but still counted, so the walk stops after nextRowsCount
                // steps.
                if (_dataRowCache.ContainsKey(id))
                {
                    nextRowsCounter++;
                    continue;
                }
                values = GetRowValues(nextRow);
                rowsValues.Add(values);
                nextRowsCounter++;
            }
            return rowsValues.ToArray();
        }

        #endregion
    }
}
