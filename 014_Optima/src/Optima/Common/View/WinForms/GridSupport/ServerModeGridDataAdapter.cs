/*
 * Serves a DevExpress grid in server mode by presenting a data provider's rows as a list that is
 * paged on demand. The grid calls Apply with filter, sort, group and summary settings; the filter
 * criteria become a SQL where clause kept in sqlCommand, and the settings go to the page cache,
 * which loads rows, keys, groups and summaries. Lookups by index or key, incremental search and
 * locate go through the page cache or query the provider with the current filter and sort fields.
 * Column descriptors and field types are built lazily and dropped when the viewer's field names
 * change, a step deferred while data loading is suspended. Master-detail lists come from a detail
 * cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Threading;
using App.MasterDetail;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls;
using PartialSummaryViews;

using DataViewerFieldNamesChangedEventArgs = Priteno.Common.View.WinForms.Controls.DataViewerFieldNamesChangedEventArgs;
namespace Optima.Common.View.WinForms.GridSupport {

    public class ServerModeGridDataAdapter : DataTable, IListServer, IList, IListSource, ITypedList, IRelationList, IGridDataAdapter {

        /// <summary>
        /// Static: setting it changes the default page size of ServerModeRowSource for every
        /// adapter, not only this one.
        /// </summary>
        public static int CacheKeyPageSize {
            get { return GridServerMode.ServerModeRowSource.DefaultPageSize; }
            set { GridServerMode.ServerModeRowSource.DefaultPageSize = value; }
        }

        #region Fields
        /// <summary>
        /// Lazily built by GetItemProperties; null means it must be rebuilt from the page cache.
        /// </summary>
        PropertyDescriptorCollection columns;
        /// <summary>
        /// Field name to type map used when converting filter criteria; rebuilt lazily after
        /// columns are reset.
        /// </summary>
        Dictionary<string, Type> fieldTypes;

        readonly IListDataProvider dataProvider;
        readonly IListDataViewer viewer;
        readonly IMasterViewer masterViewer;
        readonly IMasterListDataProvider masterDataProvider;

        CriteriaOperator filterCriteria;
        /// <summary>
        /// Holds the current SQL filter, sort fields and CurrentColumn text, and is shared with the
        /// page cache.
        /// </summary>
        readonly GridControl2.ServerSQL sqlCommand = new GridControl2.ServerSQL();
        GridServerMode.ServerModeRowSource pageCache;
        DetailCache detailCache;

        /// <summary>
        /// Nesting depth of SuspendDataLoad; while above zero, field-name changes only set
        /// columnsDirty.
        /// </summary>
        int ignoreViewerChanges;
        bool columnsDirty;
        #endregion

        public ServerModeGridDataAdapter(IListDataProvider dataProvider, IServerModeListDataViewer viewer) {

            this.dataProvider = dataProvider;
            this.viewer = viewer;
            masterViewer = viewer as IMasterViewer;
            masterDataProvider = dataProvider as IMasterListDataProvider;


            // The page cache gets the same sqlCommand instance, so filter text written here is
            // what the cache queries with.
            pageCache = new GridServerMode.ServerModeRowSource(dataProvider, viewer, sqlCommand);
            if (masterViewer != null && masterDataProvider != null) {
                // The detail cache exists only when the viewer is an IMasterViewer and the
                // provider an IMasterListDataProvider; the relation members throw otherwise.
                detailCache = new DetailCache(masterViewer, masterDataProvider);
            }

            // Must be undone through UnsubscribeFromViewerEvents.
            viewer.FieldNamesChanged += Viewer_FieldNamesChanged;
        }

        public string ActiveFilterExpression {
            get { return sqlCommand.FilterExpression; }
        }

        public IList<string> CustomFields {
            // Returns a new list, so callers cannot change the provider's collection through it.
            get { return new List<string>(dataProvider.CustomFields); }
        }

        #region GridDataAdapter members
        internal void RefreshRow(object key) {
            pageCache.RefreshRow(key);

            if (detailCache != null) {
                // The row is loaded again by key after the refresh, so the detail cache drops the
                // details of the fresh row.
                DataRow row = pageCache.LoadRowByKey(key);
                detailCache.ClearDetailsInCache(row);
            }
       }

       internal void ResetCache() {
            pageCache.InvalidateAll();

            if (detailCache != null) {
                detailCache.Reset();
            }
        }

        internal void ReleaseCache() {
            // Only forwards to PushSummaryExpressions on the page cache.
            pageCache.PushSummaryExpressions();
        }
        #endregion

        #region IListServer members
        [EditorBrowsable(EditorBrowsableState.Never)]
        event EventHandler<ServerModeExceptionThrownEventArgs> IListServer.ExceptionThrown {
            // Subscribing to either event throws NotSupportedException.
            add { throw new NotSupportedException(); }
            remove { throw new NotSupportedException(); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        event EventHandler<ServerModeInconsistencyDetectedEventArgs> IListServer.InconsistencyDetected {
            add { throw new NotSupportedException(); }
            remove { throw new NotSupportedException(); }
        }
        #endregion

        #region IListServer implementation
        public void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor[]> sortInfo, int groupCount, ICollection<ServerModeSummaryDescriptor> groupSummaryInfo, ICollection<ServerModeSummaryDescriptor> totalSummaryInfo) {
            // Reference comparison: the same criteria instance skips the rebuild, while an equal
            // but new instance still converts the filter again.
            if (!object.ReferenceEquals(this.filterCriteria, filterCriteria)) {
                this.filterCriteria = filterCriteria;

                var options = new DevExFilterConverterOptions {NoNullFields = viewer.NoNullFilterFields};

                sqlCommand.FilterExpression = DevExFilterConverter.GetWhereClauseWithFieldTypes(filterCriteria, GetFieldTypes(), options);

                bool useDb = false;
                if (!string.IsNullOrEmpty(sqlCommand.FilterExpression)) {
                    try {
                        // A non-empty filter is tried against the database at once by counting
                        // rows, so a bad where clause fails here.
                        pageCache.RefreshTotalCount();//to be able to find filter syntax errors,
                        useDb = true;
                    } catch (DbException) {
                        // Replaced by a condition that matches no row, so the grid shows an empty
                        // list, and the viewer is told the filter is invalid.
                        sqlCommand.FilterExpression = "0=1";//to avoid exception in database operations
                        viewer.OnInvalidFilterExpression();
                    }
                }
                // Passes true when the filter is empty or was rejected, false when the count query
                // succeeded.
                pageCache.ApplyFilterChange(!useDb);
            }

            // Sort, group and summary settings are always applied, even when the filter did not
            // change.
            pageCache.ApplyDataSettings(sortInfo, viewer.SortFieldNames, viewer.GroupSortFieldNames, groupCount, groupSummaryInfo, totalSummaryInfo);
        }

        public List<ListSourceGroupInfo> GetGroupInfo(ListSourceGroupInfo parentGroup) {
            return pageCache.GetOuterGroups(parentGroup);
        }

        public object[] GetUniqueColumnValues(CriteriaOperator valuesExpression, int maxCount, CriteriaOperator filterExpression, bool ignoreAppliedFilter) {
            string fieldName = ToString(valuesExpression);
            string filterWhereClause = DevExFilterConverter.GetWhereClauseWithFieldTypes(filterExpression, GetFieldTypes());
            // With ignoreAppliedFilter only the given filter is used; otherwise it is joined by
            // AND with the grid's current filter.
            string condition = ignoreAppliedFilter ? filterWhereClause : GetFilterConditionBuilder().Condition(sqlCommand.FilterExpression).And.Condition(filterWhereClause).ToString();

            return dataProvider.GetUniqueValues(fieldName, condition, maxCount);
        }

        /// <summary>
        /// The grid's list-server form: values of the rows passing the grid's filter, or of all rows
        /// with includeFilteredOut.
        /// </summary>
        public object[] GetUniqueColumnValues(CriteriaOperator expression, int maxCount, bool includeFilteredOut) {
            return GetUniqueColumnValues(expression, maxCount, null, includeFilteredOut);
        }

        public List<object> GetTotalSummary() {
            IPartialSummaryViewer md = viewer as IPartialSummaryViewer;
            if (md != null && md.CalcPartialSummaries) {
                // The viewer must also implement IMultiSelectionDataViewer, or this cast throws.
                return pageCache.GetSummaryValuesForKeys(((IMultiSelectionDataViewer)md).GetSelectedKeys(), md.InvertedSelectionMode);
            } else {
                return pageCache.GetSummaryValues();
            }
        }

        public object GetRowKey(int index) {
            return pageCache.GetKeyAt(index);
        }

        public int GetRowIndexByKey(object key) {
            return pageCache.GetIndexOfKey(key);
        }

        public int FindIncremental(CriteriaOperator expression, string value, int startIndex, bool searchUp, bool ignoreStartRow, bool allowLoop) {
            if (ignoreStartRow) {
                // Moves one row in the search direction, clamped to the list. Example: start 5
                // searching up gives 4; searching down in a list of 6 rows gives min(5, 5) = 5.
                startIndex = searchUp ? Math.Max(0, startIndex - 1) : Math.Min(Count - 1, startIndex + 1);
            }

            // A result stored for the same direction, start index and text is returned without a
            // query.
            int? result = pageCache.GetCachedIndex(searchUp, startIndex, value);
            if (result.HasValue)
                return result.Value;

            string fieldName = ToString(expression);
            IFieldValueConverter converter = GetFieldValueConverter();

            string sVal = StringHelper.EscapeSpecialCharacters(value);
            // Special characters are escaped first, then "%" makes the search a prefix match
            // before the converter renders it as a literal.
            sVal = (string)converter.ConvertValue(sVal + "%", true);

            var sb = new StringBuilder();
            // The LIKE condition is combined with the current filter so only visible rows can
            // match.
            if (!string.IsNullOrEmpty(sqlCommand.FilterExpression)) {
                sb.Append("(");
                sb.Append(sqlCommand.FilterExpression);
                sb.Append(") AND ");
            }       
            sb.Append(fieldName);
            sb.Append(" LIKE ");
            sb.Append(sVal);

            string filterExpr = sb.ToString();

            object key = null;
            DataRow startRow = pageCache.GetRowAt(startIndex);
            if (startRow != null) {
                // With a loaded start row the provider searches onward from it in the current sort
                // order; otherwise the first matching row is used.
                key = dataProvider.FindNextRowKey(startRow, searchUp, filterExpr, sqlCommand.SortFields);
            } else {
                DataRow nextRow = pageCache.FindFirstRow(filterExpr);
                if (nextRow != null) {
                    key = dataProvider.GetRowKey(nextRow);
                }
            }

            var foundIndex = -1;
            if (key != null) {
                foundIndex = pageCache.GetIndexOfKey(key);
            }
            // Misses are cached too, stored as -1.
            pageCache.SetCachedIndex(searchUp, startIndex, value, foundIndex);

            return foundIndex;
        }

        public int LocateByValue(CriteriaOperator expression, object value, int startIndex, bool searchUp) {

            object key = null;
            string fieldName = ToString(expression);
            PropertyDescriptorCollection props = GetItemProperties(null);
            PropertyDescriptor prop = props != null ? props[fieldName] : null;

            // Locates only for a non-empty value of a known column whose type the value's type can
            // be assigned from; otherwise key stays null.
            if (value != null && !value.Equals(string.Empty) && prop != null && !string.IsNullOrEmpty(prop.Name) && value.GetType().IsAssignableFrom(prop.PropertyType)) {
                if (prop.Name == dataProvider.KeyField) {
                    if (pageCache.LoadRowByKey(value) != null) {
                        key = value;
                    }
                } else {
                    // When the grid is sorted by this field, the page cache can find the key
                    // itself instead of querying the provider.
                    if (IsSortedBy(prop.Name)) {// optimized locate
                        key = pageCache.FindKeyByValue(value);
                    } else {
                        // Adds an equality check on the field to the current filter and takes the
                        // first key in the current sort order.
                        string whereClause = GridFilterExpressionHelper.AddValueEqualityCheck(sqlCommand.FilterExpression, prop.Name, value);
                        key = dataProvider.GetFirstMatchingKey(whereClause, sqlCommand.SortFields);
                    }
                }
            }

            int rowIndex = GetRowIndexByKey(key);
            return CheckInRange(rowIndex, startIndex, searchUp);//within range, or -1
        }

        public int LocateByExpression(CriteriaOperator expression, int startIndex, bool searchUp) {

            string whereClause = DevExFilterConverter.GetWhereClauseWithFieldTypes(expression, GetFieldTypes());
            // The where clause is built from the expression alone and is not combined with the
            // grid's current filter.
            object key = dataProvider.GetFirstMatchingKey(whereClause, sqlCommand.SortFields);
            var rowIndex = GetRowIndexByKey(key);
            return CheckInRange(rowIndex, startIndex, searchUp);//within range, or -1
        }

        public IList GetAllFilteredAndSortedRows() {
            return pageCache.LoadAllRowsList();
        }

        public bool PrefetchRows(ListSourceGroupInfo[] groupsToPrefetch, CancellationToken cancellationToken) {
            // Returns true without loading anything.
            return true;
        }

        public void Refresh() {
            pageCache.Reset();

            if (detailCache != null) {
                detailCache.Reset();
            }
        }

        #endregion

        #region IList members
        /// <summary>
        /// Mutating IList members are no-ops; Add reports -1.
        /// </summary>
        public int Add(object value) {
            return -1;
        }

        public void Clear() {

        }

        public bool Contains(object value) {
            // Throws InvalidCastException when value is not a DataRow.
            object key = GetRowKey((DataRow)value);
            return GetRowIndexByKey(key) >= 0;
        }

        public int IndexOf(object value) {
            return GetRowIndexByKey(GetRowKey((DataRow)value));
        }

        public void Insert(int index, object value) {

        }

        public bool IsFixedSize {
            get { return false; }
        }

        public bool IsReadOnly {
            get { return Rows.IsReadOnly; }
        }

        public void Remove(object value) {

        }

        public void RemoveAt(int index) {

        }

        public object this[int index] {
            // Rows come from the page cache; the setter ignores the value.
            get { return pageCache.GetRowAt(index); }
            set { }
        }
        #endregion

        #region ICollection members
        public void CopyTo(Array array, int index) {

        }

        public int Count {
            // The row count of the page cache, not of this DataTable's own Rows.
            get { return pageCache.RowCount; }
        }

        public bool IsSynchronized {
            get { return Rows.IsSynchronized; }
        }

        public object SyncRoot {
            get { return Rows.SyncRoot; }
        }
        #endregion

        #region IEnumerable members
        public IEnumerator GetEnumerator() {
            // Enumerates this DataTable's own Rows collection, while the indexer and Count read
            // from the page cache.
            return Rows.GetEnumerator();
        }
        #endregion

        #region IListSource  Members
        bool IListSource.ContainsListCollection {
            get { return true; }
        }

        IList IListSource.GetList() {
            // The adapter is its own list, so binding uses the server-mode members above.
            return this;
        }
        #endregion

        #region ITypedList Members

        /// <summary>
        /// listAccessors is ignored. Builds one GridDataRowPropertyDescriptor per column of the
        /// page cache; if the cache has no columns yet, null is returned and the build is retried
        /// on the next call.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) {
            if (columns == null) {
                DataColumnCollection dataColumns = pageCache.GetColumnCollection();

                if (dataColumns == null) {
                    columns = null;
                    fieldTypes = null;
                } else {
                    PropertyDescriptor[] columnPropertyDescriptors = new PropertyDescriptor[dataColumns.Count];
                    for (var i = 0; i < dataColumns.Count; i++) {
                        columnPropertyDescriptors[i] = new GridDataRowPropertyDescriptor(dataColumns[i].ColumnName, dataColumns[i].DataType);
                    }

                    columns = new PropertyDescriptorCollection(columnPropertyDescriptors);
                }
            }
            return columns;
        }

        public string GetListName(PropertyDescriptor[] listAccessors) {
            return string.Empty;
        }
        #endregion

        #region IRelationList Members
        public IList GetDetailList(int index, int relationIndex) {
            if (detailCache == null) {
                throw new InvalidOperationException("Invalid Detail Cache. This is probably because either GridView or DataProvider does not support Master-Detail.");
            }

            DataRow row = pageCache.GetRowAt(index);
            return detailCache.GetDetailRows(row, relationIndex);
        }

        public string GetRelationName(int index, int relationIndex) {
            if (masterViewer == null) {
                throw new InvalidOperationException("GridView does not support Master-Detail.");
            }

            // relationIndex indexes the viewer's DetailViews directly, so it must be below
            // RelationCount.
            return masterViewer.DetailViews[relationIndex].RelationName;
        }

        public bool IsMasterRowEmpty(int index, int relationIndex) {
            if (detailCache == null) {
                throw new InvalidOperationException("Invalid Detail Cache. This is probably because either GridView or DataProvider does not support Master-Detail.");
            }

            DataRow row = pageCache.GetRowAt(index);
            return !detailCache.HasDetailRows(row, relationIndex);
        }

        public int RelationCount {
            get {
                if (masterViewer == null) {
                    throw new InvalidOperationException("GridView does not support Master-Detail.");
                }
                return masterViewer.RelationCount;
            }
        }
        #endregion

        #region IGridDataAdapter Members
        IListDataProvider IGridDataAdapter.DataProvider {
            get { return dataProvider; }
        }

        public object GetRowKey(DataRow row) {
            return dataProvider.GetRowKey(row);
        }

        public DataRow GetRowByKey(object key) {
            return pageCache.LoadRowByKey(key);
        }

        public object[] GetVisibleKeys(bool sort = false) {
            return pageCache.GetLoadedKeys(sort);
        }

        int IGridDataAdapter.GetRowIndexByKey(object key) {
            return GetRowIndexByKey(key);
        }

        object IGridDataAdapter.GetRowKeyByIndex(int index) {
            return GetRowKey(index);
        }

        public void SuspendDataLoad() {
            ignoreViewerChanges++;
        }

        public void ResumeDataLoad(bool reloadData) {
            // Extra calls without a matching SuspendDataLoad are ignored.
            if (ignoreViewerChanges > 0) {
                ignoreViewerChanges--;

                if (ignoreViewerChanges == 0) {
                    // Only the outermost resume applies a deferred column update, without
                    // resetting the page cache; it is reset only when reloadData is true.
                    if (columnsDirty) {
                        columnsDirty = false;
                        UpdateColumns(false);
                    }
                    if (reloadData) {
                        pageCache.Reset();
                    }
                }
            }
        }

        public void UnsubscribeFromViewerEvents(IListDataViewer viewer) {
            viewer.FieldNamesChanged -= Viewer_FieldNamesChanged;
        }

        #endregion

        internal string GetFilterExpressionText() {
            // The filter expression text is stored in the CurrentColumn field of sqlCommand.
            return sqlCommand.CurrentColumn;
        }

        internal void SetFilterExpressionText(string text) {
            sqlCommand.CurrentColumn = text;
        }

        internal Type GetKeyFieldType() {
            Type keyType = pageCache.GetRowType();
            // Falls back to the type of the key column, but only when GetItemProperties has
            // already built the columns.
            if (keyType == null && columns != null && dataProvider != null && !string.IsNullOrEmpty(dataProvider.KeyField)) {
                PropertyDescriptor keyProperty = columns[dataProvider.KeyField];
                if (keyProperty != null) {
                    keyType = keyProperty.PropertyType;
                }
            }
            return keyType;
        }

        protected IFieldValueConverter GetFieldValueConverter() {
            return OptimaContext.Instance.Data.FieldValueConverter;
        }

        protected IFilterCondition GetFilterConditionBuilder() {
            return OptimaContext.Instance.Data.Where;
        }

        private string ToString(CriteriaOperator fieldNameOperator) {
            string fieldNameWithBrackets = fieldNameOperator.LegacyToString();
            // Drops the first and last character. Example: "[Name]" becomes "Name"; text shorter
            // than two characters makes Substring throw.
            return fieldNameWithBrackets.Substring(1, fieldNameWithBrackets.Length - 2);
        }

        private bool IsSortedBy(string fieldName) {
            if (sqlCommand.SortFields.Length != 0) {
                // Compares the field with the first sort field after its direction is cut off;
                // without sort fields the CurrentColumn text is used instead.
                string sortColumn = SortExpressionHelper.CutSortDirection(sqlCommand.SortFields[0]);
                return sortColumn == fieldName;
            }

            return !string.IsNullOrEmpty(fieldName) && fieldName == GetFilterExpressionText();
        }

        private IDictionary<string, Type> GetFieldTypes() {
            if (fieldTypes == null) {
                PropertyDescriptorCollection properties = GetItemProperties(null);
                if (properties != null) {
                    fieldTypes = new Dictionary<string, Type>(properties.Count);
                    foreach (PropertyDescriptor prop in properties) {
                        // A later column with the same name overwrites the earlier entry.
                        fieldTypes[prop.Name] = prop.PropertyType;
                    }
                }
            }
            return fieldTypes;
        }

        void Viewer_FieldNamesChanged(object sender, DataViewerFieldNamesChangedEventArgs e) {
            // While loading is suspended the update is only marked and runs in ResumeDataLoad.
            if (ignoreViewerChanges == 0) {
                UpdateColumns(true);
            } else {
                columnsDirty = true;
            }
        }

        void UpdateColumns(bool resetPageCache) {
            // The viewer's field names are passed to the page cache before the cached descriptors
            // are dropped.
            pageCache.FieldNames = viewer.FieldNames;
            //we remove columns and fieldtypes to force view to request them again with a call to GetItemProperties 
            columns = null;
            fieldTypes = null;
            if (resetPageCache) {
                pageCache.InvalidateAll();//this will request new column collection from GetItemProperties
            }
        }

        private static int CheckInRange(int rowIndex, int startIndex, bool searchUp) {
            if (rowIndex >= 0) {
                // Searching up accepts rows at or before the start, searching down rows at or
                // after it. Example: row 7 with start 10 gives 7 searching up and -1 searching
                // down.
                if (searchUp && rowIndex <= startIndex) return rowIndex;
                if (!searchUp && rowIndex >= startIndex) return rowIndex;
            }
            return -1;//case when rowIndex is invalid or behind the startIndex.
        }

        public void UpdateFieldNames() {
            // Refreshes the columns without invalidating the page cache.
            UpdateColumns(false);
        }

    }
}
