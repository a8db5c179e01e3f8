/*
 * Plain holder for a grid layout: a filter expression, column name lists for display, sort,
 * grouping, summaries and hidden columns, two lists of summary expressions, and a caption. Each
 * value has a get/set pair that stores or returns the reference directly, so callers share the
 * arrays they pass or receive. The constructor fills every field with an empty string or a
 * zero-length array, so reads return empty values rather than null until a setter is given null.
 */
using System.Collections.Generic;

using System.ComponentModel;

using Optima.Common.DataAccess;

namespace GridServerMode
{
	internal class GridLayoutDefinition
	{
		private string filterExpression;
		private string[] columnNames;
		private string[] sortColumnNames;
		private string[] groupColumnNames;
		private string[] summaryColumnNames;
		private string[] hiddenColumnNames;
		private IList<SummaryExpression> summaryExpressions;
		private IList<SummaryExpression> totalSummaryExpressions;
		private string caption;

		/// <summary>
		/// Marked non-localizable so designer tooling treats the filter text as data, not as a
		/// translatable string.
		/// </summary>
		[Localizable(false)]
		internal string FilterExpression
		{
			get => filterExpression;
			set => filterExpression = value;
		}

		internal string[] GetColumnNames() => columnNames;

		internal void SetColumnNames(string[] value) => columnNames = value;

		internal string[] GetSortColumnNames() => sortColumnNames;

		internal void SetSortColumnNames(string[] value) => sortColumnNames = value;

		internal string[] GetGroupColumnNames() => groupColumnNames;

		internal void SetGroupColumnNames(string[] value) => groupColumnNames = value;

		internal string[] GetSummaryColumnNames() => summaryColumnNames;

		internal void SetSummaryColumnNames(string[] value) => summaryColumnNames = value;

		internal string[] GetHiddenColumnNames() => hiddenColumnNames;

		internal void SetHiddenColumnNames(string[] value) => hiddenColumnNames = value;

		internal IList<SummaryExpression> GetSummaryExpressions() => summaryExpressions;

		internal void SetSummaryExpressions(IList<SummaryExpression> value) => summaryExpressions = value;

		internal IList<SummaryExpression> GetTotalSummaryExpressions() => totalSummaryExpressions;

		internal void SetTotalSummaryExpressions(IList<SummaryExpression> value) => totalSummaryExpressions = value;

		internal string GetCaption() => caption;

		internal void SetCaption(string value) => caption = value;

		public GridLayoutDefinition()
		{
			filterExpression = string.Empty;
			columnNames = new string[0];
			sortColumnNames = new string[0];
			groupColumnNames = new string[0];
			summaryColumnNames = new string[0];
			hiddenColumnNames = new string[0];
			// Zero-length arrays behind IList are fixed-size, so Add on these defaults throws
			// NotSupportedException; replace the list through the setter instead.
			summaryExpressions = new SummaryExpression[0];
			totalSummaryExpressions = new SummaryExpression[0];
			caption = string.Empty;
		}
	}
}
