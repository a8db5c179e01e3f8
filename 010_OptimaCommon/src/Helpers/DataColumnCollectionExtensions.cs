using System;
using System.Data;

namespace Optima.Common.Helpers
{
	public static class DataColumnCollectionExtensions
	{
		/// <summary>
		/// The column of that name, added with the type when the table lacks it.
		/// </summary>
		public static DataColumn AddIfNotContains(this DataColumnCollection columns, string columnName, Type dataType)
		{
			return columns.Contains(columnName) ? columns[columnName] : columns.Add(columnName, dataType);
		}

		/// <summary>
		/// The column of that name, added as a string column (the type DataColumnCollection.Add gives) when the table lacks it.
		/// </summary>
		public static DataColumn AddIfNotContains(this DataColumnCollection columns, string columnName)
		{
			return columns.Contains(columnName) ? columns[columnName] : columns.Add(columnName);
		}
	}
}
