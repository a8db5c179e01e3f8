namespace GridServerMode {
    internal class GridViewDefinition {
        /// <summary>
        /// Starts as an empty string rather than null, and the constructor sets it before any
        /// property can be read.
        /// </summary>
        string filterExpression;

        /// <summary>
        /// Each field array starts as a zero-length array, so a new definition can be enumerated
        /// without null checks. The setters store whatever they are given, including null, so that
        /// guarantee lasts only until a setter replaces the value.
        /// </summary>
        string[] groupByFields;
        string[] sortFields;
        string[] columnFields;
        string[] hiddenFields;
        string[] aggregateFields;
        global::System.Collections.Generic.IList<Optima.Common.DataAccess.SummaryExpression> summaryExpressions;
        global::System.Collections.Generic.IList<Optima.Common.DataAccess.SummaryExpression> groupSummaryExpressions;
        string description;

        /// <summary>
        /// Localizable(false) marks the filter expression as text that localization tooling should
        /// leave untranslated.
        /// </summary>
        [global::System.ComponentModel.Localizable(false)]
        internal string FilterExpression { get { return filterExpression; } set { filterExpression = value; } }
        internal string[] GroupByFields { get { return groupByFields; } set { groupByFields = value; } }
        internal string[] SortFields { get { return sortFields; } set { sortFields = value; } }
        internal string[] ColumnFields { get { return columnFields; } set { columnFields = value; } }
        internal string[] HiddenFields { get { return hiddenFields; } set { hiddenFields = value; } }
        internal string[] AggregateFields { get { return aggregateFields; } set { aggregateFields = value; } }
        internal global::System.Collections.Generic.IList<Optima.Common.DataAccess.SummaryExpression>
        SummaryExpressions { get { return summaryExpressions; } set { summaryExpressions = value; } }
        internal global::System.Collections.Generic.IList<Optima.Common.DataAccess.SummaryExpression>
        GroupSummaryExpressions { get { return groupSummaryExpressions; } set { groupSummaryExpressions = value; } }
        internal string Description { get { return description; } set { description = value; } }
        /// <summary>
        /// Gives every member a non-null empty value.
        /// </summary>
        public GridViewDefinition() {
            filterExpression = string.Empty;
            groupByFields = new string[0];
            sortFields = new string[0];
            columnFields = new string[0];
            hiddenFields = new string[0];
            aggregateFields = new string[0];
            // A zero-length array assigned as an IList is fixed-size, so calling Add on it throws
            // NotSupportedException. To add summaries, assign a new list through the setter.
            summaryExpressions = new Optima.Common.DataAccess.SummaryExpression[0];
            groupSummaryExpressions = new Optima.Common.DataAccess.SummaryExpression[0];
            description = string.Empty;
        }
    }
}
