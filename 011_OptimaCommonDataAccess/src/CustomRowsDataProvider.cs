/*
 * Merges rows that exist only in memory with the database-backed list from ListDataProviderBase.
 * The keys come from the subclass. They are built once into a cached DataTable, filtered with the
 * same filter as the real query, and placed before the real rows in key lists, row loads, pages
 * and counts. Reverse top-row queries leave them out. A schema change drops the cached table, and
 * the next access rebuilds it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess
{
	public abstract class CustomRowsDataProvider: ListDataProviderBase, ICustomRowsProvider
	{
		protected abstract int[] CustomRowsKeys { get; }

		protected abstract void FillCustomRowValues(DataRow row);

		public CustomRowsDataProvider(IDataContext dataContext)
			: base(dataContext)
		{
		}

		public CustomRowsDataProvider(IDataContext dataContext, bool useConfigDatabase)
			: base(dataContext, useConfigDatabase)
		{
		}

		public DataRowCollection CustomRows
		{
			get { return CustomRowsData.Rows; }
		}

		public DataRow[] GetFilteredCustomRows(string filterExpression)
		{
			// The filter is applied to the cached custom rows only, not to database rows.
			string wholeFilter = GetWholeFilter(filterExpression);
			DataView dataView = new DataView(CustomRowsData);
			dataView.RowFilter = MakeFilterExpressionCorrect(wholeFilter);

			DataRow[] rows = new DataRow[dataView.Count];
			for (int i = 0; i < dataView.Count; i++)
				rows[i] = dataView[i].Row;

			return rows;
		}

		protected override IList<object> GetTopRows(int count, bool reversed, string filterExpression, string[] sortExpressions, bool keysOnly, string[] fieldNames)
		{
			// With keysOnly false, the list holds DataRow objects rather than keys, and custom
			// rows are added in the same form.
			IList<object> keys = base.GetTopRows(count, reversed, filterExpression, sortExpressions, keysOnly, fieldNames);

			// if in reverse order, the request for custom rows cannot be done properly at this time
			if (!reversed)
			{
				GetCustomRows(keys, filterExpression, keysOnly);
				// Custom rows are put in front, so they push out trailing base rows. Example:
				// count 5, base returns 5 and one custom row matches, which gives 6 items;
				// trimming to 5 drops the last base row.
				if (keys.Count > count)
					keys = keys.Take(count).ToList();
			}

			return keys;
		}

		public override IList<object> GetKeyPage(int startIndex, int count, string filterExpression, string[] sortExpressions)
		{
			// Custom keys come first in the combined list, so the page is taken across both.
			IList<object> customKeys = new List<object>();
			GetCustomRows(customKeys, filterExpression, true);
			// Example: one custom key, startIndex 3, count 10. skippedCustom is 1 and no custom
			// key is on the page, so the base page starts at 2 with count 10. With startIndex 0,
			// the page is [-1] plus 9 base keys.
			int skippedCustom = Math.Min(startIndex, customKeys.Count);
			List<object> keys = customKeys.Skip(startIndex).Take(count).ToList();
			if (keys.Count < count)
				keys.AddRange(base.GetKeyPage(startIndex - skippedCustom, count - keys.Count, filterExpression, sortExpressions));
			return keys;
		}

		public override int GetTotalCount(string filterExpression)
		{
			int totalCount = base.GetTotalCount(filterExpression);
			if (CustomRowsData != null)
			{
				string wholeFilter = GetWholeFilter(filterExpression);
				DataView dataView = new DataView(CustomRowsData);
				dataView.RowFilter = MakeFilterExpressionCorrect(wholeFilter);
				// The custom rows that pass the filter are added to the database count, so the
				// total agrees with the paging.
				totalCount += dataView.Count;
			}
			return totalCount;
		}

		public override void LoadAllData(DataTable results, string[] fieldNames, string filterExpression, string[] sortExpressions,
			bool allowInvertDefaultSorting, int? topRows, bool useCustomExpressions)
		{
			base.LoadAllData(results, fieldNames, filterExpression, sortExpressions,
				allowInvertDefaultSorting, topRows, useCustomExpressions);

			string wholeFilter = GetWholeFilter(filterExpression);
			// Custom rows are added after the base load and inserted at the top of results.
			AddCustomRows(results, wholeFilter);
		}

		public override void LoadRows(DataTable results, string[] fieldNames, object[] keys)
		{
			base.LoadRows(results, fieldNames, keys);
			// Only custom keys that were asked for in keys are added. Keys for other rows are left
			// to the base load.
			AddExplicitCustomRows(results, keys);
		}

		protected bool UseDynamicFilterForCustomRows
		{
			get { return useDynamicFilterForCustomRows; }
			set { useDynamicFilterForCustomRows = value; }
		}

		protected bool UseMandatoryFilterForCustomRows
		{
			get { return useMandatoryFilterForCustomRows; }
			set { useMandatoryFilterForCustomRows = value; }
		}

		private DataTable CustomRowsData
		{
			get
			{
				// Built lazily and cached until SchemaChanged clears it.
				if (customRows == null)
					InitializeCustomRows();
				return customRows;
			}
		}

		private void GetCustomRows(IList<object> keys, string filterExpression, bool keysOnly)
		{
			if (CustomRowsData != null)
			{
				string wholeFilter = GetWholeFilter(filterExpression);
				DataView dataView = new DataView(CustomRowsData);
				dataView.RowFilter = MakeFilterExpressionCorrect(wholeFilter);

				// The loop walks backwards and inserts each item at index 0, which keeps view
				// order at the front. Example: view A,B and list [x] become [B,x] and then
				// [A,B,x].
				for (int i = dataView.Count - 1; i >= 0; i--)
				{
					if (keysOnly)
						keys.Insert(0, GetRowKey(dataView[i].Row));
					else
						keys.Insert(0, dataView[i].Row);
				}
			}
		}

		private void InitializeCustomRows()
		{
			customRows = new DataTable();
			// Key columns are typed int. Other available fields are added without a type, so they
			// take DataTable's default, string.
			foreach (string keyField in KeyFields)
				if (!customRows.Columns.Contains(keyField))
					customRows.Columns.Add(keyField, typeof(int));
			foreach (string field in GetAvailableFields())
				if (!customRows.Columns.Contains(field))
					customRows.Columns.Add(field);

			if (CustomRowsKeys != null)
				AddCustomRows(customRows, CustomRowsKeys);

			// The flag keeps repeated rebuilds from subscribing the handler more than once.
			if (!rowRegistered)
			{
				rowRegistered = true;
				((IListDataProvider) this).SchemaChanged += CustomRowsDataProvider_SchemaChanged;
			}
		}

		private string GetWholeFilter(string filterExpression)
		{
			string wholeFilter = filterExpression;
			// Each optional filter is joined to the caller's filter with AND, so the custom rows
			// match the same restrictions as the real query.
			if (UseMandatoryFilterForCustomRows)
				wholeFilter = DataContext.Where.Condition(wholeFilter).And.Condition(MandatoryFilter).ToString();
			if (UseDynamicFilterForCustomRows)
				wholeFilter = DataContext.Where.Condition(wholeFilter).And.Condition(dynamicFilter).ToString();

			return wholeFilter;
		}

		private void AddCustomRow(DataTable results, int rowKey)
		{
			DataRow row = results.NewRow();
			row[KeyField] = rowKey;
			FillCustomRowValues(row);
			// Each row goes in at position 0, ahead of rows already loaded.
			results.Rows.InsertAt(row, 0);
		}

		private void AddCustomRows(DataTable results, int[] rowKeys)
		{
			// Working from the last key to the first keeps the given key order after the
			// insertions at index 0. Example: {-1,-2} adds -2 and then -1, which leaves -1 first.
			for (int i = rowKeys.Length - 1; i >= 0; i--)
				AddCustomRow(results, rowKeys[i]);
		}

		private void AddCustomRows(DataTable results, string filter)
		{
			DataView dataView = new DataView(CustomRowsData);
			dataView.RowFilter = MakeFilterExpressionCorrect(filter);

			List<int> rowKeys = new List<int>(CustomRowsData.Rows.Count);
			foreach (DataRowView dataRowView in dataView)
			{
				// Keys that are not int are skipped.
				int? rowKey = GetRowKey(dataRowView.Row) as int?;
				if (rowKey.HasValue)
					rowKeys.Add(rowKey.Value);
			}
			AddCustomRows(results, rowKeys.ToArray());
		}

		private void AddExplicitCustomRows(DataTable results, object[] keys)
		{
			if (CustomRowsKeys != null)
			{
				int[] intersection = CustomRowsKeys.Cast<object>().Intersect(keys).Cast<int>().ToArray();
				AddCustomRows(results, intersection);
			}
		}

		private void CustomRowsDataProvider_SchemaChanged(object sender, DataProviderSchemaChangedEventArgs e)
		{
			// Clearing the cache makes the next access rebuild the columns from the new schema.
			customRows = null;
		}

		private static string MakeFilterExpressionCorrect(string filterExpression)
		{
			// Passes the filter through StringHelper.ReplaceDataType before it is used as a
			// DataView RowFilter.
			return StringHelper.ReplaceDataType(filterExpression);
		}

		private DataTable customRows;
		private bool rowRegistered;
		private bool useDynamicFilterForCustomRows;
		private bool useMandatoryFilterForCustomRows;
	}
}
