using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Optima.Base.Abstractions.ListDefinitions;
using Optima.Common.DataAccess.Exceptions;
using Optima.Common.DataAccess.Querying;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.log4netExtensions;
using Optima.Common.SqlValidator;
using log4net;

namespace Optima.Common.DataAccess
{
    /// <summary>
    /// Class implementing IListDataProvider interface in a generic way.
    /// </summary>
    public abstract class ListDataProviderBase : IListDataProvider, IExpressionProvider, ISummaryProvider, IMasterListDataProvider, IDataProviderInfo, ICustomizableListDataProvider, ICustomDetailsDataProvider, IFilterableListDataProvider, IAdaptableDataProvider
    {
        /// <summary>
        /// Represents pattern name to match in group after performing field name match.
        /// </summary>
        protected const string fieldNameGroupPatternName = "FieldNames";

        /// <summary>
        /// Data context.
        /// </summary>
        protected IDataContext dataContext;

        /// <summary>
        /// Name of the key field.
        /// </summary>
        private string keyField;

        /// <summary>
        /// Dynamic filter.
        /// </summary>
        protected string dynamicFilter;

        /// <summary>
        /// Contains value indicating whether row processing is enabled.
        /// </summary>
        private bool enableRowProcessing;

        /// <summary>
        /// Mapping of field names to expressions.
        /// </summary>
        protected readonly IDictionary<string, string> fieldExpressions;

        /// <summary>
        /// Field names match pattern.
        /// </summary>
        private string fieldNamesMatchPattern;

        /// <summary>
        /// Mapping of dynamic variable names to standard values.
        /// </summary>
        private readonly IDictionary<string, string> standardDynamicVariables;

        /// <summary>
        /// Mapping of dynamic variable names to filter values.
        /// </summary>
        private readonly IDictionary<string, string> filterDynamicVariables;

        /// <summary>
        /// Dynamic variables match pattern.
        /// </summary>
        private string dynamicVariablesMatchPattern;

        /// <summary>
        /// Contains custom fields.
        /// </summary>
        private readonly List<string> customFields;

        /// <summary>
        /// Master-detail data providers.
        /// </summary>
        private readonly List<IDetailListDataProvider> detailProviders;

        /// <summary>
        /// Contains value indicating whether using filter is allowed in <see cref="LoadRows"/> method.
        /// Outside LoadRows it is true, so counts and top rows apply the mandatory and dynamic filters
        /// from the first call on.
        /// </summary>
        private bool useFiltersInLoadRows = true;

        /// <summary>
        /// Fires when SchemaChanged event is raised.
        /// </summary>
        private EventHandler<DataProviderSchemaChangedEventArgs> schemaChanged;

        /// <summary>
        /// Current value of BeginSchemaUpdate / EndSchemaUpdate level.
        /// </summary>
        private int schemaUpdating;

        /// <summary>
        /// Contains value indicating whether the Schema has been changed.
        /// </summary>
        private bool schemaChangedMark;

        /// <summary>
        /// Contains value indicating whether all data should be reloaded when the schema has changed.
        /// </summary>
        private bool requireReloadAllMark;

        /// <summary>
        /// Contains names of changed fields.
        /// </summary>
        private readonly List<string> changedFieldsNamesMark;

        private static readonly ILog log = LogManager.GetLogger(typeof(ListDataProviderBase));
        private bool? hasCustomRowSummaries;
        private bool? hasCustomTotalSummaries;
        private bool? hasCustomGroupSummaries;
        private readonly List<string> summaryFields;
        private readonly List<string> currentRequiredFields;
        private readonly bool configDb;
        private bool allowAppendDynamicFilter = true;

        private EventHandler<CustomizedQueryExceptionEventArgs> customizedQueryException;
        private EventHandler<CustomizedQueryExceptionEventArgs> customizedSummaryException;
        private string customJoinExpressions = string.Empty;
        private EventHandler<ProcessRowEventArgs> rowProcessed;

        /// <summary>
        /// Array of key field names.
        /// </summary>
        private string[] keyFields = new string[0];
        private bool appendKeyFieldsAtEnd;
        private static IOptimaContext context;
        private bool replaceFieldNamesWithExpressionsWhenApplyingDynamicFilter;
        private bool distinctQuery;
        private bool localizable;
        private readonly StringHelper stringHelper = new StringHelper();

        /// <summary>
        /// Initializes a new instance of the <see cref="ListDataProviderBase"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        protected ListDataProviderBase(IDataContext dataContext)
            : this(dataContext, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListDataProviderBase"/> class.
        /// </summary>
        /// <param name="dataContext">The data context.</param>
        /// <param name="useConfigDatabase">Value indicating whether to use database from configuration as source for queries and not the main database.</param>
        protected ListDataProviderBase(IDataContext dataContext, bool useConfigDatabase)
        {
            this.dataContext = dataContext;
            configDb = useConfigDatabase;
            keyField = string.Empty;
            dynamicFilter = string.Empty;
            fieldExpressions = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            fieldNamesMatchPattern = string.Empty;
            standardDynamicVariables = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            filterDynamicVariables = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            dynamicVariablesMatchPattern = string.Empty;
            customFields = new List<string>();
            detailProviders = new List<IDetailListDataProvider>();
            enableRowProcessing = true;
            changedFieldsNamesMark = new List<string>();
            summaryFields = new List<string>();
            currentRequiredFields = new List<string>();
        }

        /// <summary>
        /// Occurs when schema has been changed.
        /// </summary>
        event EventHandler<DataProviderSchemaChangedEventArgs> IListDataProvider.SchemaChanged
        {
            add { schemaChanged += value; }
            remove { schemaChanged -= value; }
        }

        /// <summary>
        /// Gets a value indicating whether the data provider uses the configuration database connection.
        /// </summary>
        public bool ConfigDB
        {
            get { return configDb; }
        }

        public bool AllowAppendDynamicFilter
        {
            get { return allowAppendDynamicFilter; }
            set { allowAppendDynamicFilter = value; }
        }

        /// <summary>
        /// Gets static SQL criterion.
        /// </summary>
        string IListDataProvider.MandatoryFilter
        {
            get { return MandatoryFilter; }
        }

        /// <summary>
        /// Gets names of custom fields added using DeclareCustomFields method.
        /// </summary>
        public string[] CustomFields
        {
            get { return customFields.ToArray(); }
        }

        /// <summary>
        /// Gets the row index.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">The sort expressions.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public virtual int GetRowIndex(DataRow row, string filterExpression, string[] sortExpressions)
        {
            return GetRowIndexByPrecedingRowsCount(row, filterExpression, sortExpressions);
        }

        /// <summary>
        /// Gets the row key.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>Row key.</returns>
        public virtual object GetRowKey(DataRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            if (string.IsNullOrEmpty(KeyField))
            {
                return row[0];
            }

            return row[KeyField];
        }

        /// <summary>
        /// Finds the row by its key using specified filter expression.
        /// </summary>
        /// <param name="key">The row key.</param>
        /// <param name="useDynamicFilter">Value indicating whether to use dynamic filter.</param>
        /// <returns>Data row with specified key or null if not found.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public virtual DataRow FindRowByKey(object key, bool useDynamicFilter)
        {
            if (!key.IsNullOrDBNullOrStringEmpty())
            {
                bool savedAllowAppendDynamicFilter = AllowAppendDynamicFilter;
                AllowAppendDynamicFilter = useDynamicFilter;
                var results = new DataTable();
                LoadAllData(results, new string[0], CreateKeyFilter(key).ToString(), null);
                AllowAppendDynamicFilter = savedAllowAppendDynamicFilter;
                if (results.Rows.Count > 0)
                {
                    return results.Rows[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the row by key.
        /// </summary>
        /// <param name="key">Row key.</param>
        /// <param name="fieldNames">Names of fields to load.</param>
        /// <returns>Data row with specified key or null if not found.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual DataRow GetRowByKey(object key, string[] fieldNames)
        {
            if (!(key is string && (string)key == string.Empty))
            {
                var results = new DataTable();
                LoadAllData(results, fieldNames, CreateKeyFilter(key).ToString(), null);
                if (results.Rows.Count == 1)
                {
                    return results.Rows[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets total count of rows matching filtering expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>Total count of rows.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo")]
        [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults")]
        public virtual int GetTotalCount(string filterExpression)
        {
            return GetTotalCount(filterExpression, true);
        }

        /// <summary>
        /// Gets total count of rows matching filtering expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="useCustomExpressions">Value indicating whether to use custom (user-defined) expressions.</param>
        /// <returns>Total count of rows.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo")]
        [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults")]
        private int GetTotalCount(string filterExpression, bool useCustomExpressions)
        {
            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            bool innerQueryUsed;
            string fullFrom = useCustomExpressions ? GetFullFromForTotalCount(convertedFilterExpression, out innerQueryUsed) : GetFromForTotalCount(convertedFilterExpression, out innerQueryUsed);
            string fullFilter = innerQueryUsed ? string.Empty : AppendMandatoryAndDynamicFilters(convertedFilterExpression);
            using (IDbConnection connection = CreateConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = dataContext.Query.Select("COUNT(*)").From(fullFrom).Where(fullFilter).ToString();
                PrepareConnectionBeforeExecute(connection, command, true);
                OperationLogData logSqlData = log.SqlStart("GetTotalCount");
                object result = command.ExecuteScalar();
                log.SqlFinish(logSqlData);
                return Convert.ToInt32(result);
            }
        }

        /// <summary>
        /// Returns value indicating whether any row exists matching filtering expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>Value indicating whether any row exists.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public bool GetAnyExist(string filterExpression)
        {
            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            bool innerQueryUsed;
            string fullFrom = GetFullFromForTotalCount(convertedFilterExpression, out innerQueryUsed);
            string fullFilter = innerQueryUsed ? string.Empty : AppendMandatoryAndDynamicFilters(convertedFilterExpression);
            using (IDbConnection connection = CreateConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = dataContext.Query.SelectExists(KeyField).From(fullFrom).Where(fullFilter).ToString();
                PrepareConnectionBeforeExecute(connection, command, true);
                OperationLogData logSqlData = log.SqlStart("GetAnyExist");
                object result = command.ExecuteScalar();
                log.SqlFinish(logSqlData);
                return ((int)result == 1);
            }
        }

        /// <summary>
        /// Loads all data matching specified fields and filtering expression.
        /// </summary>
        /// <param name="results">The data table to load data to.</param>
        /// <param name="fieldNames">Array of field names to load.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">Array of expressions to sort by.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public void LoadAllData(DataTable results, string[] fieldNames, string filterExpression, string[] sortExpressions)
        {
            LoadAllData(results, fieldNames, filterExpression, sortExpressions, true);
        }

        /// <summary>
        /// Loads all data matching specified fields and filtering expression.
        /// </summary>
        /// <param name="results">The data table.</param>
        /// <param name="fieldNames">Array of field names.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">Array of expressions to sort by.</param>
        /// <param name="allowInvertDefaultSorting">Value indicating whether to invert the default sorting when sort order is set to the opposite one.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public void LoadAllData(DataTable results, string[] fieldNames, string filterExpression, string[] sortExpressions, bool allowInvertDefaultSorting)
        {
            LoadAllData(results, fieldNames, filterExpression, sortExpressions, allowInvertDefaultSorting, null, true);
        }

        /// <summary>
        /// Loads all data matching specified fields and filtering expression.
        /// </summary>
        /// <param name="results">The <see cref="DataTable"/> to store results in.</param>
        /// <param name="fieldNames">Array of names of fields to load.</param>
        /// <param name="filterExpression">SQL filter expression.</param>
        /// <param name="sortExpressions">Array of <see cref="SortExpressionHelper"/> to sort rows by.</param>
        /// <param name="allowInvertDefaultSorting">Value indicating whether to invert the default sorting when sort order is set to the opposite one.</param>
        /// <param name="topRows">Value indicating maximum count of top rows to select.</param>
        /// <param name="useCustomExpressions">Value indicating whether to use SQL expressions which were previously passed to AddExpression method; otherwise only fields in table are used.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public virtual void LoadAllData(DataTable results, string[] fieldNames, string filterExpression, string[] sortExpressions, bool allowInvertDefaultSorting, int? topRows, bool useCustomExpressions)
        {
            var requiredFields = new List<string>(fieldNames);
            UpdateRequiredFields(requiredFields);
            string commandText = GetCommandText(requiredFields, filterExpression, sortExpressions, allowInvertDefaultSorting, useCustomExpressions, topRows);
            using (IDbConnection connection = CreateConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = commandText;
                PrepareConnectionBeforeExecute(connection, command, true);
                try
                {
                    OperationLogData logSqlData = log.SqlStart("LoadAllData");
                    IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                    log.SqlFinish(logSqlData);
                    results.Load(reader);
                    OnDataLoaded(results, requiredFields, DataLoadContext.Data);
                }
                catch (DbException ex)
                {
                    if (!OnCustomizedQueryException(ex))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Loads specified set of rows.
        /// </summary>
        /// <param name="results">The data table with results.</param>
        /// <param name="fieldNames">The names of the fields.</param>
        /// <param name="keys">The keys of the rows to select.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public virtual void LoadRows(DataTable results, string[] fieldNames, object[] keys)
        {
            if (keys.Length != 0)
            {
                var requiredFields = new List<string>(fieldNames);
                UpdateRequiredFields(requiredFields);
                string filterExpression = CreateKeyFilter(keys).ToString();
                filterExpression = ApplyFilterExpressionAliasing(filterExpression);
                useFiltersInLoadRows = UseFiltersInLoadRows;
                bool innerQueryUsed;
                string fullFrom = GetFullFrom(CreateFromFields(requiredFields), UseFiltersInLoadRows, filterExpression, out innerQueryUsed);
                useFiltersInLoadRows = true;
                if (innerQueryUsed)
                {
                    filterExpression = string.Empty;
                }
                else if (UseFiltersInLoadRows)
                {
                    // apply mandatory filter to load rows filter expression
                    filterExpression = AppendMandatoryAndDynamicFilters(filterExpression);
                }

                string fieldsExpression = CreateFieldsExpression(requiredFields, !innerQueryUsed);
                using (IDbConnection connection = CreateConnection())
                {
                    IDbCommand command = connection.CreateCommand();
                    command.CommandText = dataContext.Query.Select(fieldsExpression).From(fullFrom).Where(filterExpression).ToString();
                    PrepareConnectionBeforeExecute(connection, command, true);
                    try
                    {
                        OperationLogData logSqlData = log.SqlStart("LoadRows");
                        IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                        log.SqlFinish(logSqlData);
                        results.Load(reader);
                        OnDataLoaded(results, requiredFields, DataLoadContext.Data);
                    }
                    catch (DbException ex)
                    {
                        if (!OnCustomizedQueryException(ex))
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies specified dynamic filters to queries. Previously specified array of filters is discarded.
        /// </summary>
        /// <param name="filter">Optional filter.</param>
        /// <returns>Value indicating whether current state has been changed: one or more filters are different from previous ones.</returns>
        [Localizable(false)]
        public bool ApplyDynamicFilters(string filter)
        {
            string previous = dynamicFilter;
            if (ReplaceFieldNamesWithExpressionsWhenApplyingDynamicFilter)
            {
                dynamicFilter = ReplaceFieldNamesWithExpressions(filter);
            }
            else
            {
                dynamicFilter = filter;
            }

            return dynamicFilter != previous;
        }

        /// <summary>
        /// Gets grouping information based on specified filtering and grouping expressions.
        /// </summary>
        /// <param name="results">The data table to store results info.</param>
        /// <param name="groupExpressions">The group expressions.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">The sort expressions.</param>
        /// <param name="sortFieldNames">The sort field names.</param>
        /// <param name="summaryExpressions">The summary expressions.</param>
        /// <param name="getSummariesOnly">set to <c>true</c> to get summaries only.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public void GetGroupInfo(DataTable results, string[] groupExpressions, string filterExpression, string[] sortExpressions, string[] sortFieldNames, IList<SummaryExpression> summaryExpressions, bool getSummariesOnly)
        {
            GetGroupInfoCore(results, groupExpressions, filterExpression, sortExpressions, sortFieldNames, summaryExpressions, getSummariesOnly, false);
        }

        /// <summary>
        /// Gets grouping information based on specified filtering and grouping expressions.
        /// </summary>
        /// <param name="results">The data table to store results info.</param>
        /// <param name="groupExpressions">The group expressions.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">The sort expressions.</param>
        /// <param name="sortFieldNames">The sort field names.</param>
        /// <param name="summaryExpressions">The summary expressions.</param>
        /// <param name="getSummariesOnly">set to <c>true</c> to get summaries only.</param>
        /// <param name="nonCustomFieldsOnly">Value indicating whether summary expressions using custom fields have already been replaced.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        protected void GetGroupInfoCore(DataTable results, string[] groupExpressions, string filterExpression, string[] sortExpressions, string[] sortFieldNames, IList<SummaryExpression> summaryExpressions, bool getSummariesOnly, bool nonCustomFieldsOnly = false)
        {
            IDictionary<int, DataTable> resultsByFromGroup;
            try
            {
                resultsByFromGroup = GetResultsByFromGroup(
                    (fromGroup, expressionsForGroup, isSeparateCountGroup) => GetCommandTextForFromGroup(fromGroup, expressionsForGroup, isSeparateCountGroup, groupExpressions, filterExpression, sortExpressions, sortFieldNames, getSummariesOnly, nonCustomFieldsOnly),
                    summaryExpressions,
                    true,
                    nonCustomFieldsOnly
                );
            }
            catch (CustomizedSummaryException ex)
            {
                GetGroupInfoCore(results, groupExpressions, filterExpression, sortExpressions, sortFieldNames, ex.NonCustomFieldsSummaryExpressions, getSummariesOnly, true);
                OnCustomizedSummaryException(ex.InnerException);
                return;
            }

            if (resultsByFromGroup.Count == 0)
            {
                return;
            }
            if (resultsByFromGroup.Count == 1)
            {
                // single result
                results.Merge(resultsByFromGroup.Values.First());
            }
            else
            {
                // multiple separate results
                // res-summary-1, res-summary-2, ..., res-summary-default
                // join into a single table

                var summaryColumnsQueuesByFromGroup = new Dictionary<int, Queue<DataColumn>>();
                bool separateDefaultSummariesMode = false;

                // first, move all group expression columns
                foreach (KeyValuePair<int, DataTable> pair in resultsByFromGroup)
                {
                    int fromGroup = pair.Key;
                    // copy group fields from first row of default result to results table
                    DataTable resultForFromGroup = pair.Value;

                    var summaryColumnsQueue = new Queue<DataColumn>();
                    int groupingColumnCount = GetGroupingColumnCount(fromGroup, groupExpressions, getSummariesOnly);
                    foreach (DataColumn column in resultForFromGroup.Columns)
                    {
                        if (groupingColumnCount > 0)
                        {
                            // grouping field
                            if (fromGroup == SummaryExpression.DefaultFromGroup)
                            {
                                // create copy of grouping fields
                                CreateColumnCopy(results, resultForFromGroup, column, column.ColumnName, 0);
                            }

                            groupingColumnCount--;
                        }
                        else
                        {
                            // aggregate summary column
                            summaryColumnsQueue.Enqueue(column);
                        }
                    }

                    summaryColumnsQueuesByFromGroup[fromGroup] = summaryColumnsQueue;
                    separateDefaultSummariesMode |= fromGroup == SummaryExpression.SeparateDefaultSummariesFromGroup;
                }

                // process summary expressions one by one
                foreach (SummaryExpression summaryExpression in summaryExpressions)
                {
                    int fromGroup = summaryExpression.FromGroup;
                    if (separateDefaultSummariesMode && fromGroup == SummaryExpression.DefaultFromGroup)
                    {
                        fromGroup = SummaryExpression.SeparateDefaultSummariesFromGroup;
                    }

                    Queue<DataColumn> summaryColumnQueue = summaryColumnsQueuesByFromGroup[fromGroup];
                    DataColumn currentSummaryColumn = summaryColumnQueue.Count == 0 ? null : summaryColumnQueue.Dequeue();
                    if (currentSummaryColumn != null)
                    {
                        // merge summary value into results
                        DataTable summaryResult = resultsByFromGroup[fromGroup];
                        CreateColumnCopy(results, summaryResult, currentSummaryColumn, string.Empty, groupExpressions.Length);
                    }
                }
            }
        }
        /// <summary>
        /// Gets count of grouping columns for specified group.
        /// </summary>
        /// <param name="fromGroup">From group.</param>
        /// <param name="groupExpressions">Array of group expressions.</param>
        /// <param name="getSummariesOnly">Value indicating whether to get only summaries and not group expressions.</param>
        /// <returns>Count of grouping columns.</returns>
        private static int GetGroupingColumnCount(int fromGroup, string[] groupExpressions, bool getSummariesOnly)
        {
            int groupingColumnCount;
            if (getSummariesOnly)
            {
                groupingColumnCount = 0;
            }
            else
            {
                groupingColumnCount = groupExpressions.Length;
                if (fromGroup == SummaryExpression.DefaultFromGroup)
                {
                    groupingColumnCount++; // columns for aliased group expression used only for default fromGroup
                }
            }

            return groupingColumnCount;
        }

        /// <summary>
        /// Gets command text for specified from group.
        /// </summary>
        /// <param name="fromGroup">From group identifier.</param>
        /// <param name="expressionsForGroup">Summary expressions for specified from group.</param>
        /// <param name="isSeparateCountGroup">Indicates whether current group contains summary expressions for group count.</param>
        /// <param name="groupExpressions">The group expressions.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">The sort expressions.</param>
        /// <param name="sortFieldNames">The sort field names.</param>
        /// <param name="getSummariesOnly">Value indicating whether to load summaries only.</param>
        /// <param name="nonCustomFieldsOnly">Value indicating whether summary expressions using custom fields have already been replaced.</param>
        /// <returns>SQL query.</returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private string GetCommandTextForFromGroup(int fromGroup, IList<SummaryExpression> expressionsForGroup, bool isSeparateCountGroup, string[] groupExpressions, string filterExpression, string[] sortExpressions, string[] sortFieldNames, bool getSummariesOnly, bool nonCustomFieldsOnly)
        {
            bool isDefaultGroup = fromGroup == SummaryExpression.DefaultFromGroup;
            bool separateCountQuery = getSummariesOnly || !isDefaultGroup;

            // only the default grouped query is generated without summary expressions
            if (separateCountQuery && expressionsForGroup.Count == 0)
            {
                return string.Empty;
            }

            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            string fullFilter = isSeparateCountGroup | isDefaultGroup ? AppendMandatoryAndDynamicFilters(convertedFilterExpression) : AppendMandatoryDynamicAndSummaryFilters(convertedFilterExpression);
            fullFilter = AppendSummaryFromGroupFilter(fromGroup, fullFilter);

            string fullFrom;
            bool innerQueryUsed;
            if (isSeparateCountGroup)
            {
                fullFrom = GetFullFromForTotalCount(fullFilter, out innerQueryUsed);
            }
            else
            {
                IEnumerable<string> sortFields = CreateFromFields(GetUsedAggregateFields(expressionsForGroup), sortFieldNames);
                fullFrom = GetFullFromForSummariesCore(sortFields, fullFilter, true, expressionsForGroup, out innerQueryUsed);
            }

            if (innerQueryUsed)
            {
                fullFilter = string.Empty;
            }

            string groupedSelectExpression = string.Join(", ", groupExpressions);
            string convertedSelectExpression = innerQueryUsed ? groupedSelectExpression : ReplaceFieldNamesWithExpressions(groupedSelectExpression);

            string sortSelectExpression = string.Join(", ", sortExpressions);
            string sortExpression = string.IsNullOrEmpty(sortSelectExpression) ? convertedSelectExpression : innerQueryUsed ? sortSelectExpression : ReplaceFieldNamesWithExpressions(sortSelectExpression);

            // group expressions are selected unless only summaries are loaded
            string cutExpression = getSummariesOnly ? string.Empty : convertedSelectExpression;

            // add count by group - for default group only
            string countExpression = getSummariesOnly || !isDefaultGroup ? string.Empty : "COUNT(*)";

            // add aggregate expressions
            string[] summaryExpressionTexts = GetExpressionsForFormat(expressionsForGroup, !innerQueryUsed);
            string aggregateExpression = string.Join(", ", summaryExpressionTexts);

            // combine all expressions
            string fieldsExpression = StringHelper.JoinNonEmpty(", ", cutExpression, countExpression, aggregateExpression);
            fieldsExpression = ApplyFieldsExpressionAliasing(fieldsExpression);

            // apply aliasing for group and order fields
            convertedSelectExpression = ApplyFieldsExpressionAliasing(convertedSelectExpression);
            sortExpression = ApplyFieldsExpressionAliasing(sortExpression);

            // generate grouped query
            string commandText = dataContext.Query.Select(fieldsExpression).From(fullFrom).Where(fullFilter).GroupBy(convertedSelectExpression).OrderBy(sortExpression).ToString();

            if (nonCustomFieldsOnly)
            {
                // declare variable before queries to avoid "aggregate null" errors
                commandText = commandText.Insert(0, "DECLARE @aggregateNull int = NULL;" + Environment.NewLine);
            }

            return commandText;
        }

        /// <summary>
        /// Gets all keys from rows matching specified filter.
        /// </summary>
        /// <param name="filterExpression">Optional SQL filter expression.</param>
        /// <param name="sortExpressions">Optional expressions to sort rows by.</param>
        /// <returns>DataTable object with key rows.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public DataTable GetAllKeys(string filterExpression, string[] sortExpressions)
        {
            string commandText = GetAllKeysExpression(filterExpression, sortExpressions);
            var results = new DataTable();
            using (IDbConnection connection = CreateConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = commandText;
                PrepareConnectionBeforeExecute(connection, command, true);
                OperationLogData logSqlData = log.SqlStart("GetAllKeys");
                IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                log.SqlFinish(logSqlData);
                results.Load(reader);
                OnDataLoaded(results, KeyFields, DataLoadContext.Key);
            }

            return results;
        }

        /// <summary>
        /// Gets keys or full rows from the top rows matching specified filter and sorting definition.
        /// </summary>
        /// <param name="count">Maximum count of rows.</param>
        /// <param name="reversed">If true, rows are selected in reversed order.</param>
        /// <param name="filterExpression">Optional SQL filter expression.</param>
        /// <param name="sortExpressions">Optional expressions to sort rows by.</param>
        /// <param name="keysOnly">If true, only keys are selected; otherwise all fields.</param>
        /// <returns>List of found results.</returns>
        [Localizable(false)]
        public IList<object> GetTopRows(int count, bool reversed, string filterExpression, string[] sortExpressions, bool keysOnly)
        {
            return GetTopRows(count, reversed, filterExpression, sortExpressions, true, new string[0]);
        }

        /// <summary>
        /// Gets full rows from the top rows matching specified filter and sorting definition.
        /// </summary>
        /// <param name="count">Maximum count of rows.</param>
        /// <param name="reversed">If true, rows are selected in reversed order.</param>
        /// <param name="filterExpression">Optional SQL filter expression.</param>
        /// <param name="sortExpressions">Optional expressions to sort rows by.</param>
        /// <param name="fieldNames">Names of fields to load.</param>
        /// <returns>List of found results.</returns>
        [Localizable(false)]
        public IList<object> GetTopRows(int count, bool reversed, string filterExpression, string[] sortExpressions, string[] fieldNames)
        {
            return GetTopRows(count, reversed, filterExpression, sortExpressions, false, fieldNames);
        }

        /// <summary>
        /// Gets keys or full rows from the top rows matching specified filter and sorting definition.
        /// </summary>
        /// <param name="count">Maximum count of rows.</param>
        /// <param name="reversed">If true, rows are selected in reversed order.</param>
        /// <param name="filterExpression">Optional SQL filter expression.</param>
        /// <param name="sortExpressions">Optional expressions to sort rows by.</param>
        /// <param name="keysOnly">If true, only keys are selected; otherwise all fields.</param>
        /// <param name="fieldNames">Array of field names to select.</param>
        /// <returns>List of found results.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        protected virtual IList<object> GetTopRows(int count, bool reversed, string filterExpression, string[] sortExpressions, bool keysOnly, string[] fieldNames)
        {
            var requiredFields = new List<string>(fieldNames);
            if (!keysOnly)
            {
                UpdateRequiredFields(requiredFields);
            }

            if (sortExpressions == null || sortExpressions.Length == 0)
            {
                sortExpressions = DefaultSorting;
            }

            if (reversed)
            {
                sortExpressions = sortExpressions.Select(expression => InvertSortDirection(expression)).ToArray();
            }

            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            bool innerQueryUsed;
            string fullFrom = GetFullFrom(CreateFromFields(KeyFields, sortExpressions), true, convertedFilterExpression, out innerQueryUsed);
            string fullFilter = innerQueryUsed ? string.Empty : AppendMandatoryAndDynamicFilters(convertedFilterExpression);
            string fullOrder = CreateSortExpression(sortExpressions, !innerQueryUsed, true);
            string fieldsExpression = CreateFieldsExpression(requiredFields, !innerQueryUsed);
            var results = new List<object>(count);
            using (IDbConnection connection = CreateConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = dataContext.Query.Select(fieldsExpression).Top(count, false, false).From(fullFrom).Where(fullFilter).OrderBy(fullOrder).ToString();
                PrepareConnectionBeforeExecute(connection, command, true);
                if (keysOnly)
                {
                    // KeyFields could be different from KeyField
                    if (KeyFields.Length > 1)
                    {
                        var keyColumnsOnlyTable = new DataTable();
                        OperationLogData logSqlData = log.SqlStart("GetTopRows");
                        IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                        log.SqlFinish(logSqlData);
                        keyColumnsOnlyTable.Load(reader);
                        OnDataLoaded(keyColumnsOnlyTable, KeyFields, DataLoadContext.Key);
                        for (int rowIndex = 0; rowIndex < keyColumnsOnlyTable.Rows.Count; rowIndex++)
                        {
                            results.Add(GetRowKey(keyColumnsOnlyTable.Rows[rowIndex]));
                        }
                    }
                    else
                    {
                        // use reader to avoid table create overhead
                        OperationLogData logSqlData = log.SqlStart("GetTopRows");
                        IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                        log.SqlFinish(logSqlData);
                        while (reader.Read())
                        {
                            results.Add(reader[0]);
                        }
                    }
                }
                else
                {
                    var table = new DataTable();
                    OperationLogData logSqlData = log.SqlStart("GetTopRows");
                    IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                    log.SqlFinish(logSqlData);
                    table.Load(reader);
                    OnDataLoaded(table, requiredFields, DataLoadContext.Data);
                    for (int index = 0; index < table.Rows.Count; index++)
                    {
                        results.Add(table.Rows[index]);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Gets keys of a page in related master table starting from a specific row.
        /// This function is useful for server data sources with client side shadow copies in a multi-user environment.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="count">The count.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">The sort expressions.</param>
        /// <returns>List of keys.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public virtual IList<object> GetKeyPage(int startIndex, int count, string filterExpression, string[] sortExpressions)
        {
            if (sortExpressions.Length == 0)
            {
                sortExpressions = DefaultSorting;
            }

            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            bool innerQueryUsed;
            string fullFrom = GetFullFrom(CreateFromFields(KeyFields, sortExpressions), true, convertedFilterExpression, out innerQueryUsed);
            string fullFilter = innerQueryUsed ? string.Empty : AppendMandatoryAndDynamicFilters(convertedFilterExpression);
            string fullOrder = CreateSortExpression(sortExpressions, !innerQueryUsed, true);
            string fieldsExpression = CreateFieldsExpression(new List<string>(), !innerQueryUsed);
            var results = new List<object>(count);
            using (IDbConnection connection = CreateConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = dataContext.Query.SelectKeyPage(fieldsExpression, startIndex, count).From(fullFrom).Where(fullFilter).OrderBy(fullOrder).ToString();
                PrepareConnectionBeforeExecute(connection, command, true);

                // KeyFields could be different from KeyField
                if (KeyFields.Length > 1)
                {
                    var keyColumnsOnlyTable = new DataTable();
                    OperationLogData logSqlData = log.SqlStart("GetKeyPage");
                    IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                    log.SqlFinish(logSqlData);
                    keyColumnsOnlyTable.Load(reader);
                    OnDataLoaded(keyColumnsOnlyTable, KeyFields, DataLoadContext.Key);
                    for (int rowIndex = 0; rowIndex < keyColumnsOnlyTable.Rows.Count; rowIndex++)
                    {
                        results.Add(GetRowKey(keyColumnsOnlyTable.Rows[rowIndex]));
                    }
                }
                else
                {
                    // use reader to avoid table create overhead
                    OperationLogData logSqlData = log.SqlStart("GetKeyPage");
                    IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                    log.SqlFinish(logSqlData);
                    while (reader.Read())
                    {
                        results.Add(reader[0]);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Gets the first matching row key, or null if no rows are found.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">Sort expressions.</param>
        /// <returns>First matching key.</returns>
        [Localizable(false)]
        public object GetFirstMatchingKey(string filterExpression, string[] sortExpressions)
        {
            IList<object> found = GetTopRows(1, false, filterExpression, sortExpressions, true);
            if (found.Count != 1)
            {
                return null;
            }

            return found[0];
        }

        /// <summary>
        /// Gets first matching row, or null if no rows are found.
        /// </summary>
        /// <param name="fieldNames">Field names to load.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">Sort expressions.</param>
        /// <returns>First matching data row.</returns>
        [Localizable(false)]
        public DataRow GetFirstMatchingRow(string[] fieldNames, string filterExpression, string[] sortExpressions)
        {
            IList<object> found = GetTopRows(1, false, filterExpression, sortExpressions, fieldNames);
            if (found.Count != 1)
            {
                return null;
            }

            return (DataRow)found[0];
        }

        /// <summary>
        /// Gets unique values of specified field.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="filterExpression">Optional SQL filter expression.</param>
        /// <param name="maxCount">The maximum count of unique values.</param>
        /// <returns>Array of unique values.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public object[] GetUniqueValues(string fieldName, string filterExpression, int maxCount)
        {
            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            bool innerQueryUsed;
            string fullFrom = GetFullFrom(CreateFromFields(new string[] { fieldName }), true, convertedFilterExpression, out innerQueryUsed);
            string fullFilter = innerQueryUsed ? string.Empty : AppendMandatoryAndDynamicFilters(convertedFilterExpression);
            string convertedFieldName = innerQueryUsed ? fieldName : ReplaceFieldNamesWithExpressions(fieldName);
            convertedFieldName = ApplyFieldsExpressionAliasing(convertedFieldName);
            using (IDbConnection connection = CreateConnection())
            {
                IDbCommand command = connection.CreateCommand();
                // DISTINCT and the row limit through the context's query builder (TOP on MS SQL, LIMIT on PostgreSQL); -1 sets no limit.
                command.CommandText = dataContext.Query.Select(convertedFieldName).Distinct().Top(maxCount).From(fullFrom).Where(fullFilter).OrderBy(convertedFieldName).ToString();
                PrepareConnectionBeforeExecute(connection, command, true);
                OperationLogData logSqlData = log.SqlStart("GetUniqueValues");
                IDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.CloseConnection);
                log.SqlFinish(logSqlData);
                return ReadFromReaderToArray(reader);
            }
        }

        /// <summary>
        /// Gets <see cref="DataColumnCollection"/> describing specified columns.
        /// </summary>
        /// <param name="fieldNames">The field names.</param>
        /// <returns>Columns collection.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public virtual DataColumnCollection GetDataColumnCollection(string[] fieldNames)
        {
            var requiredFields = new List<string>(fieldNames);
            UpdateRequiredFields(requiredFields);
            bool innerQueryUsed;
            string fullFrom = GetFullFrom(CreateFromFields(requiredFields), false, string.Empty, out innerQueryUsed);
            string fieldsExpression = CreateFieldsExpression(requiredFields, !innerQueryUsed);
            var results = new DataTable();
            using (IDbConnection connection = CreateConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = dataContext.Query.Select(fieldsExpression).Top(0).From(fullFrom).ToString();
                PrepareConnectionBeforeExecute(connection, command, false);
                try
                {
                    OperationLogData logSqlData = log.SqlStart("GetDataColumnCollection");
                    IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                    log.SqlFinish(logSqlData);
                    results.Load(reader);
                    OnDataLoaded(results, fieldNames, DataLoadContext.Data);
                }
                catch (DbException ex)
                {
                    if (!OnCustomizedQueryException(ex))
                    {
                        throw;
                    }
                }
            }

            return results.Columns;
        }

        /// <summary>
        /// Checks whether specified filtering expression is valid - could be successfuly compiled.
        /// </summary>
        /// <param name="filterExpression">SQL filter expression to verify.</param>
        /// <returns>Value indicating whether specified filtering expression is valid.</returns>
        bool IListDataProvider.CheckFilterIsValid(string filterExpression)
        {
            string message;
            if (!SqlValidator.SqlValidator.ValidateSqlQuery(filterExpression, out message))
            {
                return false;
            }

            const int MaxTopRows = 0;
            string prevDynamicFilter = dynamicFilter;
            try
            {
                ApplyDynamicFilters(filterExpression);
                GetTopRows(MaxTopRows, false, string.Empty, DefaultSorting, true); // must use DefaultSorting to avoid custom customized/optional fields
            }
            catch (DbException)
            {
                return false;
            }
            finally
            {
                dynamicFilter = prevDynamicFilter;
            }

            return true;
        }

        /// <summary>
        /// Replaces field names with expressions in provided text.
        /// </summary>
        /// <param name="expression">The expression to process.</param>
        /// <returns>Processed expression.</returns>
        string IListDataProvider.ReplaceFieldNamesWithExpressions(string expression)
        {
            return ReplaceFieldNamesWithExpressions(expression);
        }

        /// <summary>
        /// Finds next row starting from specified row with specified parameters.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="searchUp">Indicates whether to search up.</param>
        /// <param name="filterExpression">Filter expression.</param>
        /// <param name="sortExpressions">Sorting criterion.</param>
        /// <returns>The next row key, or null if found no rows.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public object FindNextRowKey(DataRow row, bool searchUp, string filterExpression, string[] sortExpressions)
        {
            string[] simplifiedSortExpressions = ReplaceNullSortingExpressionsWithDefaultSorting(sortExpressions, true);
            string compoundCondition = CreateCompoundCondition(row, simplifiedSortExpressions, !searchUp);
            string newFilterExpression = DataContext.Where.Condition(compoundCondition).And.Condition(filterExpression).ToString();
            IList<object> found = GetTopRows(1, searchUp, newFilterExpression, sortExpressions, true);
            if (found.Count != 1)
            {
                return null;
            }

            return found[0];
        }

        /// <summary>
        /// Gets value indicating whether this <see cref="IExpressionProvider"/> operation should be executed on client side.
        /// </summary>
        public virtual bool SupportsExpressions
        {
            get { return true; }
        }

        /// <summary>
        /// Gets all keys from rows matching specified filter.
        /// </summary>
        /// <param name="filterExpression">Optional SQL filter expression.</param>
        /// <param name="sortExpressions">Optional expressions to sort rows by.</param>
        /// <returns>SQL query selecting key rows.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        public virtual string GetAllKeysExpression(string filterExpression, string[] sortExpressions)
        {
            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            bool innerQueryUsed;
            string fullFrom = GetFullFrom(CreateFromFields(KeyFields, sortExpressions), true, convertedFilterExpression, out innerQueryUsed);
            string fullFilter = innerQueryUsed ? string.Empty : AppendMandatoryAndDynamicFilters(convertedFilterExpression);
            string orderBy = CreateSortExpression(sortExpressions, !innerQueryUsed, true);
            string fieldsExpression = CreateFieldsExpression(new List<string>(), !innerQueryUsed);
            return dataContext.Query.Select(fieldsExpression).From(fullFrom).Where(fullFilter).OrderBy(orderBy).ToString();
        }

        /// <summary>
        /// Gets value indicating whether the data provider supports summaries.
        /// </summary>
        public bool HasCustomSummaries
        {
            get
            {
                return HasOverriddenGetFromForSummaries || HasOverriddenGetFromForTotalCount || HasOverriddenAppendSummaryFromGroupFilter || !string.IsNullOrEmpty(SummaryFilter.FilterExpression);
            }
        }

        /// <summary>
        /// Gets summary filter to be used in queries.
        /// </summary>
        SummaryFilter ISummaryProvider.SummaryFilter
        {
            get { return SummaryFilter; }
        }

        /// <summary>
        /// Returns value indicating whether summaries are allowed for specified row.
        /// </summary>
        /// <param name="row">Data row to test.</param>
        /// <returns>Value indicating whether summaries are allowed for specified row.</returns>
        bool ISummaryProvider.AllowRowSummary(DataRow row)
        {
            return AllowRowSummary(row);
        }

        /// <summary>
        /// Gets summary by applying specified expression to all rows matching specified filter.
        /// </summary>
        /// <param name="summaryExpressions">The summary expressions to evaluate.</param>
        /// <param name="filterExpression">Optional filter expression to apply.</param>
        /// <returns>Array with results.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public IList<object> GetSummary(IList<SummaryExpression> summaryExpressions, string filterExpression)
        {
            return GetSummaryCore(summaryExpressions, filterExpression, string.Empty);
        }

        /// <summary>
        /// Gets results of summary by specified expression for rows matching specified keys and specified filter.
        /// </summary>
        /// <param name="summaryExpressions">The summary expressions to evaluate.</param>
        /// <param name="filterExpression">Optional filter expression to apply.</param>
        /// <param name="keys">Keys of rows to select.</param>
        /// <param name="forKeys">Value indicating whether results should be generated for specified keys; otherwise all rows except specified keys are used.</param>
        /// <returns>
        /// Array with results.
        /// </returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public IList<object> GetSummary(IList<SummaryExpression> summaryExpressions, string filterExpression, object[] keys, bool forKeys)
        {
            string keyFilter = CreateKeyFilter(keys).ToString();
            if (!forKeys)
            {
                keyFilter = "NOT (" + keyFilter + ")";
            }

            return GetSummaryCore(summaryExpressions, filterExpression, keyFilter);
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private IList<object> GetSummaryCore(IList<SummaryExpression> summaryExpressions, string filterExpression, string keyFilter, bool nonCustomFieldsOnly = false)
        {
            IDictionary<int, DataTable> resultsByFromGroup;
            try
            {
                resultsByFromGroup = GetResultsByFromGroup(
                    (fromGroup, expressionsForGroup, isSeparateCountGroup) => GetSummaryCommandTextForFromGroup(fromGroup, expressionsForGroup, isSeparateCountGroup, filterExpression, keyFilter, nonCustomFieldsOnly),
                    summaryExpressions,
                    false,
                    nonCustomFieldsOnly
                    );
            }
            catch (CustomizedSummaryException ex)
            {
                IList<object> objects = GetSummaryCore(ex.NonCustomFieldsSummaryExpressions, filterExpression, keyFilter, true);
                OnCustomizedSummaryException(ex.InnerException);
                return objects;
            }

            if (resultsByFromGroup.Count == 0)
            {
                return new List<object>();
            }
            if (resultsByFromGroup.Count == 1)
            {
                // single result
                DataRowCollection defaultResultRows = resultsByFromGroup.First().Value.Rows;
                if (defaultResultRows.Count == 1)
                {
                    return defaultResultRows[0].ItemArray.ToList();
                }

                return new List<object>();
            }
            else
            {
                var rowCellsQueuesByFromGroup = new Dictionary<int, Queue<object>>();
                foreach (KeyValuePair<int, DataTable> kvp in resultsByFromGroup)
                {
                    int fromGroup = kvp.Key;
                    Queue<object> rowCellsQueue = new Queue<object>();
                    DataTable resultForFromGroup = kvp.Value;
                    if (resultForFromGroup.Rows.Count == 1)
                    {
                        // add cells to the queue
                        foreach (object cellValue in resultForFromGroup.Rows[0].ItemArray)
                        {
                            rowCellsQueue.Enqueue(cellValue);
                        }
                    }

                    rowCellsQueuesByFromGroup[fromGroup] = rowCellsQueue;
                }

                var results = new List<object>(summaryExpressions.Count);
                foreach (SummaryExpression summaryExpression in summaryExpressions)
                {
                    Queue<object> rowCellsQueue = rowCellsQueuesByFromGroup[summaryExpression.FromGroup];
                    object currentSummaryResult = rowCellsQueue.Count == 0 ? null : rowCellsQueue.Dequeue();
                    results.Add(currentSummaryResult);
                }

                return results;
            }
        }

        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private string GetSummaryCommandTextForFromGroup(int fromGroup, IList<SummaryExpression> expressionsForGroup, bool isSeparateCountGroup, string filterExpression, string keyFilter, bool nonCustomFieldsOnly)
        {
            if (expressionsForGroup.Count == 0)
            {
                return string.Empty;
            }

            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            string fullFilter = isSeparateCountGroup ? AppendMandatoryAndDynamicFilters(convertedFilterExpression, keyFilter) : AppendMandatoryDynamicAndSummaryFilters(convertedFilterExpression, keyFilter);
            fullFilter = AppendSummaryFromGroupFilter(fromGroup, fullFilter);
            string fullFrom;
            bool innerQueryUsed;
            if (isSeparateCountGroup)
            {
                fullFrom = GetFullFromForTotalCount(fullFilter, out innerQueryUsed);
            }
            else
            {
                IEnumerable<string> usedFields = GetUsedAggregateFields(expressionsForGroup);
                fullFrom = GetFullFromForSummariesCore(usedFields, fullFilter, false, expressionsForGroup, out innerQueryUsed);
            }

            // generate aggregated query
            string[] fieldsExpressionsForFormat = GetExpressionsForFormat(expressionsForGroup, !innerQueryUsed);
            string aggregateExpression = string.Join(", ", fieldsExpressionsForFormat);
            if (innerQueryUsed)
            {
                fullFilter = string.Empty;
            }

            // apply aliasing
            aggregateExpression = ApplyFieldsExpressionAliasing(aggregateExpression);
            string commandText = dataContext.Query.Select(aggregateExpression).From(fullFrom).Where(fullFilter).ToString();

            if (nonCustomFieldsOnly)
            {
                // declare variable before queries to avoid "aggregate null" errors
                commandText = commandText.Insert(0, "DECLARE @aggregateNull int = NULL;" + Environment.NewLine);
            }

            return commandText;
        }

        private string[] GetExpressionsForFormat(IEnumerable<SummaryExpression> expressionsForGroup, bool useFieldsMatchPattern)
        {
            return expressionsForGroup.Select(s => useFieldsMatchPattern ? s.FormatExpressionWithoutInnerQueries(ReplaceFieldNamesWithExpressions) : s.Expression).ToArray();
        }

        private IList<SummaryExpression> ReplaceUnsupportedSummaryExpressions(IList<SummaryExpression> expressionsForGroup)
        {
            var replaced = new List<SummaryExpression>(expressionsForGroup.Count);
            bool anyExpressionIsUnsupported = false;
            foreach (SummaryExpression s in expressionsForGroup)
            {
                if (s.UsedFields.Any(usedField => currentRequiredFields.Contains(usedField)))
                {
                    replaced.Add(new SummaryExpression("MIN(@aggregateNull)"));
                    anyExpressionIsUnsupported = true;
                }
                else
                {
                    replaced.Add(s);
                }
            }

            return anyExpressionIsUnsupported ? replaced : expressionsForGroup;
        }

        /// <summary>
        /// Gets the aggregate field names.
        /// </summary>
        /// <param name="summaryExpressions">The summary expressions.</param>
        /// <returns>Enumerable of aggregate field names.</returns>
        private IEnumerable<string> GetUsedAggregateFields(IEnumerable<SummaryExpression> summaryExpressions)
        {
            return summaryExpressions.Select(s => s.UsedFields).Aggregate(new HashSet<string>(), (set, fieldList) =>
            {
                set.UnionWith(fieldList);
                return set;
            });
        }

        /// <summary>
        /// Gets summary by applying specified expression.
        /// </summary>
        /// <param name="summaryExpression">The summary expression to evaluate.</param>
        /// <param name="filterExpression">Optional filter expression to apply.</param>
        /// <returns>Result.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public virtual object GetSummary(SummaryExpression summaryExpression, string filterExpression)
        {
            IList<object> found = GetSummary(new SummaryExpression[] { summaryExpression }, filterExpression);
            if (found.Count != 1)
            {
                return null;
            }

            return found[0];
        }

        /// <summary>
        /// Gets result of summary by specified expression for rows matching specified keys and specified filter.
        /// </summary>
        /// <param name="summaryExpression">The summary expression to evaluate.</param>
        /// <param name="filterExpression">Optional filter expression to apply.</param>
        /// <param name="keys">Keys of rows to select.</param>
        /// <param name="forKeys">Value indicating whether results should be generated for specified keys; otherwise all rows except specified keys are used.</param>
        /// <returns>Result.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public virtual object GetSummary(SummaryExpression summaryExpression, string filterExpression, object[] keys, bool forKeys)
        {
            IList<object> found = GetSummary(new SummaryExpression[] { summaryExpression }, filterExpression, keys, forKeys);
            if (found.Count != 1)
            {
                return null;
            }

            return found[0];
        }

        /// <summary>
        /// Gets the custom summary expression.
        /// </summary>
        /// <returns>Summary expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public virtual SummaryExpression GetCustomSummaryExpression(string fieldName, bool ignoreNulls)
        {
            return new SummaryExpression("''");
        }

        /// <summary>
        /// Gets the custom sum expression.
        /// </summary>
        /// <returns>Sum expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public virtual SummaryExpression GetCustomSumExpression(string fieldName)
        {
            return new SummaryExpression(string.Empty);
        }

        /// <summary>
        /// Gets the custom min expression.
        /// </summary>
        /// <returns>Min expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public virtual SummaryExpression GetCustomMinExpression(string fieldName)
        {
            return new SummaryExpression(string.Empty);
        }

        /// <summary>
        /// Gets the custom max expression.
        /// </summary>
        /// <returns>Max expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public virtual SummaryExpression GetCustomMaxExpression(string fieldName)
        {
            return new SummaryExpression(string.Empty);
        }

        /// <summary>
        /// Gets the custom count expression.
        /// </summary>
        /// <returns>Count expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public virtual SummaryExpression GetCustomCountExpression(string fieldName)
        {
            return new SummaryExpression(string.Empty);
        }

        /// <summary>
        /// Gets the custom count for avg expression.
        /// </summary>
        /// <returns>Count for avg expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public virtual SummaryExpression GetCustomCountForAvgExpression(string fieldName)
        {
            return new SummaryExpression(string.Empty);
        }

        /// <summary>
        /// Gets the count expression.
        /// </summary>
        /// <returns>Count expression.</returns>
        public SummaryExpression GetCountExpression()
        {
            if (HasCustomSummaries)
            {
                return SummaryExpression.SeparateCountExpression;
            }
            return new SummaryExpression("COUNT(*)");
        }

        /// <summary>
        /// Gets the detail providers.
        /// </summary>
        public IList<IDetailListDataProvider> DetailProviders
        {
            get { return detailProviders; }
        }

        /// <summary>
        /// Loads (SQL select) all rows of the detail list in the specified relation in the current associated <c>DataRow</c>.
        /// </summary>
        /// <param name="results">The data table to load results.</param>
        /// <param name="masterRow">The master row.</param>
        /// <param name="relationIndex">The relation index.</param>
        /// <param name="fieldNames">The field names.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">The sort expressions.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public void LoadDetails(DataTable results, DataRow masterRow, int relationIndex, string[] fieldNames, string filterExpression, string[] sortExpressions)
        {
            if (KeyFields.Length > 1)
            {
                throw new InvalidOperationException("MasterDetail provider does not support complex key fields.");
            }

            string fullFilter = dataContext.Where.Condition(CreateDetailFilter(masterRow, relationIndex)).And.Condition(filterExpression).ToString();
            IDetailListDataProvider detailProvider = detailProviders[relationIndex];
            detailProvider.LoadAllData(results, fieldNames, fullFilter, sortExpressions);
        }

        /// <summary>
        /// Returns value indicating whether any detail rows exist.
        /// </summary>
        /// <param name="masterRow">The master data row.</param>
        /// <param name="relationIndex">The relation index.</param>
        /// <returns>True if exists any detail rows; otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public bool HasDetails(DataRow masterRow, int relationIndex)
        {
            return detailProviders[relationIndex].GetAnyExist(CreateDetailFilter(masterRow, relationIndex));
        }

        /// <summary>
        /// Adds detail providers to the provider.
        /// </summary>
        /// <param name="providers">The providers to add.</param>
        public void AddDetailProviders(params IDetailListDataProvider[] providers)
        {
            detailProviders.AddRange(providers);
        }

        public event EventHandler<CustomizedQueryExceptionEventArgs> CustomizedQueryException
        {
            add { customizedQueryException += value; }
            remove { customizedQueryException -= value; }
        }

        public event EventHandler<CustomizedQueryExceptionEventArgs> CustomizedSummaryException
        {
            add { customizedSummaryException += value; }
            remove { customizedSummaryException -= value; }
        }

        /// <summary>
        /// Gets value indicating whether this.CustomColumns property value could be updated.
        /// </summary>
        public virtual bool AllowCustomization
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether the data provider uses the configuration database connection.
        /// </summary>
        bool ICustomizableListDataProvider.ConfigDb
        {
            get { return ConfigDB; }
        }

        /// <summary>
        /// Gets or sets the expression to be added to query join part if it is not null.
        /// </summary>
        [Localizable(false)]
        public string CustomJoinExpressions
        {
            get { return customJoinExpressions; }
            set { customJoinExpressions = value; }
        }

        /// <summary>
        /// Adds expressions with specified aliases. The aliases are also registered as names of additional customized or optional fields.
        /// </summary>
        /// <param name="expressions">Array of expressions to add.</param>
        public void AddCustomExpressions(IEnumerable<CustomColumnExpression> expressions)
        {
            BeginSchemaUpdate();
            try
            {
                foreach (CustomColumnExpression expression in expressions)
                {
                    AddExpression(expression.DataExpression, expression.Alias);
                    currentRequiredFields.AddIfNotContains(expression.Alias);
                    if (expression.HasStyleExpressions)
                    {
                        string styleAlias = expression.GetStyleAlias();
                        string styleExpression = CreateStyleExpressions(expression.StyleExpressions);
                        AddExpression(styleExpression, styleAlias);
                        currentRequiredFields.AddIfNotContains(styleAlias);
                    }
                }
            }
            finally
            {
                EndSchemaUpdate(false);
            }
        }

        /// <summary>
        /// Removes all customized and optional fields.
        /// </summary>
        public void RemoveCustomExpressions()
        {
            BeginSchemaUpdate();
            try
            {
                foreach (string expressionAlias in currentRequiredFields)
                {
                    RemoveExpression(expressionAlias);
                }
                currentRequiredFields.Clear();
            }
            finally
            {
                EndSchemaUpdate(false);
            }
        }

        /// <summary>
        /// Removes all current customized or optional fields and adds specified customized or optional fields.
        /// </summary>
        /// <param name="expressions">Array of expressions to add.</param>
        public void UpdateCustomExpressions(IEnumerable<CustomColumnExpression> expressions)
        {
            BeginSchemaUpdate();
            try
            {
                RemoveCustomExpressions();
                AddCustomExpressions(expressions);
            }
            finally
            {
                EndSchemaUpdate(false);
            }
        }

        /// <summary>
        /// Sets dynamic variable values to the query builder (<c>standardVariables</c>) and filters query builder (<c>filterVariables</c>).
        /// </summary>
        /// <param name="standardVariables">The standard dynamic variables.</param>
        /// <param name="filterVariables">The filter dynamic variables.</param>
        public void SetDynamicVariableValues(IDictionary<string, string> standardVariables, IDictionary<string, string> filterVariables)
        {
            BeginSchemaUpdate();
            try
            {
                this.standardDynamicVariables.Clear();
                this.filterDynamicVariables.Clear();
                foreach (var item in standardVariables)
                {
                    this.standardDynamicVariables[item.Key] = item.Value;
                }
                foreach (var item in filterVariables)
                {
                    this.filterDynamicVariables[item.Key] = item.Value;
                }
                RefreshDynamicVariablesMatchPattern();
            }
            finally
            {
                EndSchemaUpdate(false);
            }
        }

        public IEnumerable<string> GetStandardDynamicVariableNames()
        {
            return this.standardDynamicVariables.Keys;
        }

        public IEnumerable<string> GetFilterDynamicVariableNames()
        {
            return this.filterDynamicVariables.Keys;
        }

        /// <summary>
        /// Gets names of all available columns including data and options columns.
        /// </summary>
        /// <param name="nonCustomizedFieldNames">Optional array of non customized fields of provider.</param>
        /// <returns>List of column names.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public IEnumerable<string> GetAllFieldNames(string[] nonCustomizedFieldNames)
        {
            bool innerQueryUsed;
            string fullFrom = GetFrom(nonCustomizedFieldNames, false, string.Empty, out innerQueryUsed);
            return GetAllFieldNamesCore(fullFrom);
        }

        /// <summary>
        /// Gets names of all available columns including data and options columns of customized query.
        /// </summary>
        /// <param name="nonCustomizedFieldNames">Optional array of non customized fields of provider.</param>
        /// <returns>List of column names.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public IEnumerable<string> GetAllFieldNamesCustomized(string[] nonCustomizedFieldNames)
        {
            bool innerQueryUsed;
            string fullFrom = GetFullFrom(nonCustomizedFieldNames, false, string.Empty, out innerQueryUsed);
            return GetAllFieldNamesCore(fullFrom);
        }

        /// <summary>
        /// Gets FROM expression of customized query.
        /// </summary>
        /// <param name="nonCustomizedFieldNames">Optional array of non customized fields of provider.</param>
        /// <returns>Customized FROM expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public string GetCurrentFrom(string[] nonCustomizedFieldNames)
        {
            bool innerQueryUsed;
            return GetFullFrom(nonCustomizedFieldNames, false, string.Empty, out innerQueryUsed);
        }

        /// <summary>
        /// Gets FROM expression of default query.
        /// </summary>
        /// <param name="nonCustomizedFieldNames">Optional array of non customized fields of provider.</param>
        /// <returns>Default FROM expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public string GetDefaultFrom(string[] nonCustomizedFieldNames)
        {
            bool innerQueryUsed;
            return GetFrom(nonCustomizedFieldNames, false, string.Empty, out innerQueryUsed);
        }

        /// <summary>
        /// Gets SELECT ALL SQL query of customized query without any filtering.
        /// </summary>
        /// <param name="nonCustomizedFieldNames">Optional array of non customized fields of provider.</param>
        /// <returns>SELECT ALL SQL query without any filtering.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public string GetCustomizedSelectQuery(string[] nonCustomizedFieldNames)
        {
            string[] convertedNonCustomizedFieldNames = ConvertNonCustomizedFieldNamesForSelectExpression(nonCustomizedFieldNames);
            string[] requiredFields = GetRequiredFields(convertedNonCustomizedFieldNames);
            return GetCommandText(requiredFields, string.Empty, new string[0], true, true, null);
        }

        /// <summary>
        /// Gets total count of rows matching filtering expression on non-customized query.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>Total count of rows.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public int GetNonCustomizedRowCount(string filterExpression)
        {
            return GetTotalCount(filterExpression, false);
        }

        /// <summary>
        /// Tests whether specified query gives syntactically valid results - without any data in output.
        /// </summary>
        /// <param name="nonCustomizedFieldNames">Optional array of non customized fields of provider.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public void TestCustomizedQuerySyntax(string[] nonCustomizedFieldNames)
        {
            string[] convertedNonCustomizedFieldNames = ConvertNonCustomizedFieldNamesForSelectExpression(nonCustomizedFieldNames);
            string[] requiredFields = GetRequiredFields(convertedNonCustomizedFieldNames);
            const int MaxRowCount = 0;
            LoadAllData(new DataTable(), requiredFields, string.Empty, new string[0], true, MaxRowCount, true);
        }

        /// <summary>
        /// Tests loading of data from customized query.
        /// </summary>
        /// <param name="nonCustomizedFieldNames">Optional array of non customized fields of provider.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public void TestLoadCustomizedData(string[] nonCustomizedFieldNames)
        {
            string[] convertedNonCustomizedFieldNames = ConvertNonCustomizedFieldNamesForSelectExpression(nonCustomizedFieldNames);
            string[] requiredFields = GetRequiredFields(convertedNonCustomizedFieldNames);
            LoadAllData(new DataTable(), requiredFields, string.Empty, new string[0], true, null, true);
        }

        /// <summary>
        /// Tests loading of data from non-customized query.
        /// </summary>
        /// <param name="nonCustomizedFieldNames">Optional array of non customized fields of provider.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void TestLoadDefaultData(string[] nonCustomizedFieldNames)
        {
            List<string> requiredFields = new List<string>(ConvertNonCustomizedFieldNamesForSelectExpression(nonCustomizedFieldNames));
            UpdateRequiredFields(requiredFields);
            LoadAllData(new DataTable(), requiredFields.ToArray(), string.Empty, new string[0], true, null, false); // test default tables only
        }

        /// <summary>
        /// Adds custom field for enabling details.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        void ICustomDetailsDataProvider.AddField(string fieldName)
        {
            summaryFields.AddIfNotContains(fieldName);
        }

        /// <summary>
        /// Tests query with added and validated filtering expression.
        /// </summary>
        /// <param name="filterExpression">Filter expression.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public void TestQueryWithIncludedFilter(string filterExpression)
        {
            List<string> requiredFields = new List<string>(ConvertNonCustomizedFieldNamesForSelectExpression(new string[0]));
            UpdateRequiredFields(requiredFields);
            LoadFilterTestData(new DataTable(), requiredFields.ToArray(), filterExpression);
        }

        [Localizable(false)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private void LoadFilterTestData(DataTable results, string[] fieldNames, string filterExpression)
        {
            var requiredFields = new List<string>(fieldNames);
            UpdateRequiredFields(requiredFields);
            string commandText = GetFilterTestCommandText(requiredFields, filterExpression);
            using (IDbConnection connection = CreateConnection())
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = commandText;
                    PrepareConnectionBeforeExecute(connection, command, true);
                    OperationLogData logSqlData = log.SqlStart("LoadFilterTestData");
                    using (IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                    {
                        log.SqlFinish(logSqlData);
                        results.Load(reader);
                    }

                    OnDataLoaded(results, requiredFields, DataLoadContext.Data);
                }
            }
        }

        private string GetFilterTestCommandText(List<string> requiredFields, string filterExpression)
        {
            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            bool innerQueryUsed;
            string fullFrom = GetFullFrom(CreateFromFields(requiredFields), true, convertedFilterExpression, out innerQueryUsed);
            string fieldsExpression = CreateFieldsExpression(requiredFields, !innerQueryUsed);
            string commandText = dataContext.Query.Top(1).Select(fieldsExpression).From(fullFrom).Where(convertedFilterExpression).ToString();
            string[] lines = commandText.Split(new String[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder formatCommandText = new StringBuilder();
            foreach (string line in lines)
            {
                if (formatCommandText.Length > 0)
                {
                    formatCommandText.Append(Environment.NewLine);
                }

                formatCommandText.Append(line.Trim());
            }

            return formatCommandText.ToString();
        }

        /// <summary>
        /// Occurs when row processed.
        /// </summary>
        public event EventHandler<ProcessRowEventArgs> RowProcessed
        {
            add { rowProcessed += value; }
            remove { rowProcessed -= value; }
        }

        /// <summary>
        /// Gets or sets the key field name for data provider.
        /// </summary>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public string KeyField
        {
            get { return keyField; }
            protected set
            {
                keyField = value;
                KeyFields = new[] { keyField };
            }
        }

        /// <summary>
        /// Gets or sets the key field names. Used when more than 1 field needed for object identity.
        /// Use KeyField instead when possible.
        /// </summary>
        [Localizable(false)]
        public string[] KeyFields
        {
            [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
            get
            {
                return keyFields;
            }

            [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
            protected set
            {
                keyFields = value;
            }
        }

        /// <summary>
        /// Gets summary filter to be used in queries.
        /// </summary>
        SummaryFilter IDataProviderInfo.SummaryFilter
        {
            get { return SummaryFilter; }
        }

        /// <summary>
        /// Returns names of all available fields related to this provider.
        /// </summary>
        /// <returns>Array of names.</returns>
        public string[] GetAvailableFields()
        {
            var list = new List<string>();
            if (!string.IsNullOrEmpty(KeyField))
            {
                list.Add(KeyField);
            }

            list.AddRange(fieldExpressions.Keys);
            list.AddRange(customFields);
            return list.ToArray();
        }

        /// <summary>
        /// Gets definition of tables and their relations to select data from.
        /// </summary>
        /// <param name="fieldNames">Array of required field names. This array could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="filterExpression">Expression to filter out fields by. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="groupSummary">If true, summaries will be grouped.</param>
        /// <param name="summaryExpressions">Summary expressions to calculate. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="innerQueryUsed">Value indicating whether inner query is used and it's not required to apply filtering expression again.</param>
        /// <returns>Definition of tables.</returns>
        [Localizable(false)]
        internal virtual string GetFullFromForSummariesCore(IEnumerable<string> fieldNames, string filterExpression, bool groupSummary, IList<SummaryExpression> summaryExpressions, out bool innerQueryUsed)
        {
            return GetFullFromForSummaries(fieldNames, filterExpression, groupSummary, summaryExpressions, out innerQueryUsed);
        }

        /// <summary>
        /// Gets static SQL criterion.
        /// </summary>
        [Localizable(false)]
        protected virtual string MandatoryFilter
        {
            get { return ListDefinition?.GetMandatoryFilter() ?? string.Empty; }
        }

        /// <summary>
        /// Gets summary filter to be used in queries.
        /// </summary>
        [Localizable(false)]
        protected virtual SummaryFilter SummaryFilter => new SummaryFilter(string.Empty);

        /// <summary>
        /// <para>Gets value indicating whether using filtering expression in <see cref="LoadRows"/> method is allowed.</para>
        /// <para>This property have to return false when source query contains inner queries and detail providers are used down the tree.</para>
        /// </summary>
        protected virtual bool UseFiltersInLoadRows
        {
            get { return false; }
        }

        /// <summary>
        /// Returns value indicating whether summaries are allowed for specified row.
        /// </summary>
        /// <param name="row">Data row to test.</param>
        /// <returns>Value indicating whether summaries are allowed for specified row.</returns>
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected virtual bool AllowRowSummary(DataRow row)
        {
            if (string.IsNullOrEmpty(SummaryFilter.FilterExpression))
            {
                return true;
            }

            string rowFilter = CreateKeyFilter(GetRowKey(row)).And.Condition(SummaryFilter.FilterExpression).ToString();
            try
            {
                var tempView = new DataView(row.Table) { RowFilter = rowFilter };
                return tempView.Count > 0;
            }
            catch (SyntaxErrorException ex)
            {
                // message changed to notify user, inner exception still has root cause
                throw new InvalidOperationException("SummaryFilter invalid for DataExpression", ex);
            }
        }

        /// <summary>
        /// Gets or sets the detail field name for the current detail provider.
        /// </summary>
        [Localizable(false)]
        protected string DetailField { get; set; } = string.Empty;

        protected virtual IListDefinition ListDefinition => null;

        /// <summary>
        /// Gets base table expression.
        /// </summary>
        [Localizable(false)]
        protected virtual string From
        {
            get
            {
                var list = this.ListDefinition;
                var result = list?.GetFrom();
                if (result == null)
                {
                    throw new NullReferenceException();
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the default sorting array of <see cref="SortExpressionHelper"/> used when other sorting is null, empty or invalid.
        /// </summary>
        [Localizable(false)]
        protected virtual string[] DefaultSorting
        {
            [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
            get { return KeyFields; }
        }

        /// <summary>
        /// Gets or sets value indicating whether row processing is enabled.
        /// </summary>
        protected bool EnableRowProcessing
        {
            set { enableRowProcessing = value; }
        }

        /// <summary>
        /// Gets the data context.
        /// </summary>
        protected IDataContext DataContext
        {
            get { return dataContext; }
        }

        /// <summary>
        /// Gets or sets value indicating whether key fields should be appended at the end of selected fields list by GetFieldsExpression (aliased keys only).
        /// </summary>
        protected bool AppendKeyFieldsAtEnd
        {
            get { return appendKeyFieldsAtEnd; }
            set { appendKeyFieldsAtEnd = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether should field names be replaced with expressions when <see cref="ApplyDynamicFilters"/> method is called.
        /// </summary>
        protected bool ReplaceFieldNamesWithExpressionsWhenApplyingDynamicFilter
        {
            get { return replaceFieldNamesWithExpressionsWhenApplyingDynamicFilter; }
            set { replaceFieldNamesWithExpressionsWhenApplyingDynamicFilter = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether distinct results should be returned.
        /// When this property is set, grouping of results may be vain (grouping by illegal fields).
        /// </summary>
        protected bool DistinctQuery
        {
            get { return distinctQuery; }
            set { distinctQuery = value; }
        }

        /// <summary>
        /// Gets or sets If true, LanguageID is set in SQL transaction.
        /// </summary>
        protected bool Localizable
        {
            get { return localizable; }
            set { localizable = value; }
        }

        /// <summary>
        /// Applies the fields expression aliasing.
        /// </summary>
        /// <param name="fieldsExpression">The fields expression.</param>
        /// <returns>Aliased fields expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Alias")]
        protected virtual string ApplyFieldsExpressionAliasing(string fieldsExpression)
        {
            return ReplaceDynamicVariablesWithValues(fieldsExpression);
        }

        /// <summary>
        /// Applies the filter expression aliasing.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Alias")]
        [Localizable(false)]
        protected virtual string ApplyFilterExpressionAliasing(string filterExpression)
        {
            return filterExpression;
        }

        /// <summary>
        /// Converts the filter.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        [Localizable(false)]
        protected string ConvertFilterExpression(string filterExpression)
        {
            // apply custom fields expressions
            string converted = ReplaceFieldNamesWithExpressions(filterExpression);

            // apply dynamic variable expressions
            converted = ReplaceDynamicVariablesWithValues(converted);

            // apply aliasing
            return ApplyFilterExpressionAliasing(converted);
        }

        /// <summary>
        /// Converts non-customized field names for select expression.
        /// </summary>
        /// <param name="fieldNames">Field names.</param>
        /// <returns>Converted field names.</returns>
        [Localizable(false)]
        protected virtual string[] ConvertNonCustomizedFieldNamesForSelectExpression(string[] fieldNames)
        {
            return fieldNames;
        }

        /// <summary>
        /// Creates the key filter for specified key.
        /// </summary>
        /// <param name="value">Value to compare with key field to.</param>
        /// <returns>Created filter condition.</returns>
        [Localizable(false)]
        protected virtual IFilterBuilder CreateKeyFilter(object value)
        {
            return dataContext.Where.Equals(KeyField, value);
        }

        /// <summary>
        /// Creates the key filter for specified keys.
        /// </summary>
        /// <param name="keys">Array of key field values to compare with key field.</param>
        /// <returns>Created filter condition.</returns>
        [Localizable(false)]
        protected virtual IFilterBuilder CreateKeyFilter(object[] keys)
        {
            IFilterCondition wheree = dataContext.Where;
            if (KeyFields.Length > 1)
            {
                foreach (object key in keys)
                {
                    wheree = wheree.Condition(CreateKeyFilter(key)).Or;
                }
            }
            else
            {
                wheree = wheree.In(KeyField, keys).Or;
            }

            return wheree.Cancel();
        }

        /// <summary>
        /// Creates the detail filter.
        /// </summary>
        /// <param name="masterRow">The master data row.</param>
        /// <param name="relationIndex">The relation index.</param>
        [Localizable(false)]
        protected virtual string CreateDetailFilter(DataRow masterRow, int relationIndex)
        {
            return dataContext.Where.Equals(detailProviders[relationIndex].RelationKey, masterRow[KeyField]).ToString();
        }

        /// <summary>
        /// Converts a SQL sort expression text to sort expression converting aliased fields with field expressions.
        /// only full - with table reference - field names could be escaped.
        /// </summary>
        /// <param name="sortExpressions">The SQL sort expressions.</param>
        /// <param name="replaceAliasesWithExpressions">Whether sort expressions aliases will be replaced with the original expressions</param>
        /// <param name="allowInvertDefaultSorting">Whether default sorting can be invert to use with paging at the database level. </param>
        [Localizable(false)]
        protected string CreateSortExpression(string[] sortExpressions, bool replaceAliasesWithExpressions, bool allowInvertDefaultSorting)
        {
            string[] nonEmptySortExpressions = sortExpressions == null ? null : Array.FindAll(sortExpressions, item => !string.IsNullOrEmpty(item));
            string sortExpression = string.Join(", ", InterpretSortExpression(nonEmptySortExpressions, replaceAliasesWithExpressions, allowInvertDefaultSorting));
            return ApplyFieldsExpressionAliasing(sortExpression);
        }

        private string[] InterpretSortExpression(string[] sortExpressions, bool replaceAliasesWithExpressions, bool allowInvertDefaultSorting)
        {
            string[] simplifiedSortExpressions = ReplaceNullSortingExpressionsWithDefaultSorting(sortExpressions, allowInvertDefaultSorting);
            if (replaceAliasesWithExpressions)
            {
                simplifiedSortExpressions = Array.ConvertAll(simplifiedSortExpressions, ReplaceFieldNamesWithExpressions);
            }

            var updatedExpressions = new List<string>();
            foreach (string expression in simplifiedSortExpressions)
            {
                updatedExpressions.AddIfNotContains(expression);
            }

            return updatedExpressions.ToArray();
        }

        private string[] ReplaceNullSortingExpressionsWithDefaultSorting(string[] sortExpressions, bool allowInvertDefaultSorting)
        {
            if (sortExpressions != null && sortExpressions.Length != 0 && sortExpressions != DefaultSorting)
            {
                // sorting will be inverted at database level and then reverted at grid level to support descending paging
                // we must ensure that data will not be inconsistent for non existing sorting fields: invert them also
                var updated = new List<string>(sortExpressions);
                List<string> sortingWithoutDirection = updated.ConvertAll(SortExpressionHelper.CutSortDirection);
                bool sortExpressionInverted = sortExpressions.Length != 0 ? sortExpressions.Last().EndsWith(" DESC", StringComparison.OrdinalIgnoreCase) : false;
                foreach (string expression in DefaultSorting)
                {
                    if (!sortingWithoutDirection.Contains(SortExpressionHelper.CutSortDirection(expression), StringComparer.InvariantCultureIgnoreCase))
                    {
                        string updatedFieldExpression = sortExpressionInverted && allowInvertDefaultSorting ? InvertSortDirection(expression) : expression;
                        updated.Add(updatedFieldExpression);
                    }
                }

                return updated.ToArray();
            }
            return DefaultSorting;
        }

        /// <summary>
        /// Adds custom columns to the specified data table.
        /// </summary>
        /// <param name="table">The data table to add columns to.</param>
        /// <param name="requiredFields">Required fields.</param>
        /// <param name="context">Data load context.</param>
        [Localizable(false)]
        protected virtual void AddCustomColumns(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
        }

        /// <summary>
        /// Declares specified custom fields.
        /// </summary>
        /// <param name="fields">Names of custom fields to declare.</param>
        [Localizable(false)]
        protected void DeclareCustomFields(params string[] fields)
        {
            customFields.AddRange(fields);
            RaiseSchemaChanged(false);
        }

        /// <summary>
        /// Prepares the specified row after loading from database.
        /// </summary>
        /// <param name="args">Events arguments containing data row.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected virtual void ProcessRow(ProcessRowEventArgs args)
        {
        }

        /// <summary>
        /// Creates a connection to the database.
        /// </summary>
        /// <returns>The connection object.</returns>
        protected IDbConnection CreateConnection()
        {
            IDbConnection connection;
            if (ConfigDB)
            {
                connection = dataContext.CreateConfigConnection();
            }
            else
            {
                connection = dataContext.CreateCompanyConnection();
            }

            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            return connection;
        }

        /// <summary>
        /// Prepares connection for execute.
        /// </summary>
        protected void PrepareConnectionBeforeExecute(IDbConnection connection, IDbCommand command, bool enableLocalization)
        {
            PrepareConnection(connection, command, enableLocalization);
        }

        /// <summary>
        /// Adds the customized or optional field.
        /// </summary>
        /// <param name="fieldName">The field name.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        protected void AddField(string fieldName)
        {
            AddExpressionInternal(string.Empty, fieldName);
            RaiseSchemaChanged(false);
        }

        /// <summary>
        /// Adds the customized or optional fields.
        /// </summary>
        /// <param name="fieldNames">Array of field names.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        protected void AddFields(params string[] fieldNames)
        {
            foreach (string fieldName in fieldNames)
            {
                AddExpressionInternal(string.Empty, fieldName);
            }

            RaiseSchemaChanged(false);
        }

        /// <summary>
        /// Adds the customized or optional expression with specified alias.
        /// </summary>
        /// <param name="expression">SQL expression.</param>
        /// <param name="alias">Alias name.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        protected void AddExpression(string expression, string alias)
        {
            AddExpression(expression, alias, true);
        }

        /// <summary>
        /// Adds the customized or optional expression with specified alias.
        /// </summary>
        /// <param name="expression">SQL expression.</param>
        /// <param name="alias">Alias name.</param>
        /// <param name="raiseSchemaChanged">Whether events SchemaChanged should be raised.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        protected void AddExpression(string expression, string alias, bool raiseSchemaChanged)
        {
            if (fieldExpressions.Keys.Contains(alias))
            {
                changedFieldsNamesMark.AddIfNotContains(alias);
            }

            AddExpressionInternal(expression, alias);
            UpdateFieldNamesMatchPattern();
            if (raiseSchemaChanged)
            {
                RaiseSchemaChanged(false);
            }
        }

        /// <summary>
        /// Removes the expression added using <seealso cref="AddExpression(string, string)"/>.
        /// </summary>
        /// <param name="alias">The expression alias.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        protected void RemoveExpression(string alias)
        {
            RemoveExpression(alias, true);
        }

        /// <summary>
        /// Removes the expression added using <seealso cref="AddExpression(string, string)"/>.
        /// </summary>
        /// <param name="alias">The expression alias.</param>
        /// <param name="raiseSchemaChanged">Whether events SchemaChanged should be raised.</param>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        protected void RemoveExpression(string alias, bool raiseSchemaChanged)
        {
            if (fieldExpressions.Keys.Contains(alias))
            {
                changedFieldsNamesMark.Remove(alias);
            }
            RemoveExpressionInternal(alias);
            UpdateFieldNamesMatchPattern();
            if (raiseSchemaChanged)
            {
                RaiseSchemaChanged(false);
            }
        }

        /// <summary>
        /// Appends the mandatory filter and if has access the default filter to the specified expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        [Localizable(false)]
        protected string AppendMandatoryAndDynamicFilters(string filterExpression)
        {
            return AppendMandatoryAndDynamicFilters(filterExpression, string.Empty);
        }

        /// <summary>
        /// Appends the mandatory filter and if has access the default filter to the specified expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="keyFilter">Optional key expression (unconverted), if not empty it will be added as the second argument to inner query selecting data from main tables.</param>
        [Localizable(false)]
        protected string AppendMandatoryAndDynamicFilters(string filterExpression, string keyFilter)
        {
            if (!useFiltersInLoadRows)
            {
                return filterExpression;
            }
            var wheer = DataContext.Where;
            string fullMandatory = wheer.Condition(MandatoryFilter).And
                .Condition(dynamicFilter, AppendIf.IsTrue, AllowAppendDynamicFilter).And
                .Condition(keyFilter).ToString();

            fullMandatory = ApplyFilterExpressionAliasing(fullMandatory);
            return DataContext.Where.Condition(filterExpression).And.Condition(fullMandatory).ToString();
        }

        /// <summary>
        /// Appends the mandatory filter, if it has access - the default filter, and the summary filter to the specified expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        [Localizable(false)]
        protected string AppendMandatoryDynamicAndSummaryFilters(string filterExpression)
        {
            return AppendMandatoryDynamicAndSummaryFilters(filterExpression, string.Empty);
        }

        /// <summary>
        /// Appends the mandatory filter, if it has access - the default filter, and the summary filter to the specified expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="keyFilter">Optional key expression (unconverted), if not empty it will be added as the second argument to inner query selecting data from main tables.</param>
        [Localizable(false)]
        protected string AppendMandatoryDynamicAndSummaryFilters(string filterExpression, string keyFilter)
        {
            var wheree = DataContext.Where;
            string fullMandatory = wheree.Condition(MandatoryFilter).And
                .Condition(dynamicFilter, AppendIf.IsTrue, AllowAppendDynamicFilter).And
                .Condition(SummaryFilter.FilterExpression).And
                .Condition(keyFilter).ToString();

            fullMandatory = ApplyFilterExpressionAliasing(fullMandatory);
            return DataContext.Where.Condition(filterExpression).And.Condition(fullMandatory).ToString();
        }

        /// <summary>
        /// Appends summary from group filter to the filter expression if provide class has summaries on separated group level.
        /// </summary>
        /// <param name="fromGroup">Value indicating whether summary group expression to be used.</param>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>Modified filter expression.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        protected virtual string AppendSummaryFromGroupFilter(int fromGroup, string filterExpression)
        {
            return filterExpression;
        }

        /// <summary>
        /// Updates fields array with all required fields for providing grid data.
        /// </summary>
        /// <param name="fields">List of field names to update.</param>
        [Localizable(false)]
        protected virtual void UpdateRequiredFields(IList<string> fields)
        {
            // make sure to include active sort fields
            foreach (string sortField in Array.ConvertAll(DefaultSorting, SortExpressionHelper.CutSortDirection).Except(fields))
            {
                fields.Add(sortField);
            }

            // add fields that are required by enable filtering
            foreach (string field in summaryFields)
            {
                fields.AddIfNotContains(field);
            }
        }

        /// <summary>
        /// Begins BeginSchemaUpdate process which does not fire SchemaChanged single event instead of multiple events.
        /// </summary>
        public void BeginSchemaUpdate()
        {
            schemaUpdating++;
        }

        /// <summary>
        /// Performs final EndSchemaUpdate process which fires SchemaChanged only if field names have been changed (RemoveExpression, AddExpression)
        /// or explicit schema change process has been performed.
        /// (BeginSchemaUpdate, EndSchemaUpdate optimization).
        /// </summary>
        /// <param name="requireReloadAll">Whether data requires reloading.</param>
        public void EndSchemaUpdate(bool requireReloadAll = false)
        {
            if (schemaUpdating > 0)
            {
                schemaUpdating--;
                if (schemaUpdating == 0 && schemaChangedMark)
                {
                    RaiseSchemaChanged(requireReloadAll || requireReloadAllMark);
                }
            }
        }

        /// <summary>
        /// Raises the schema changed. BeginSchemaUpdate and EndSchemaUpdate methods implement an optimization that allows to raise one schema change for multiple changes done by this class.
        /// </summary>
        /// <param name="requireReloadAll">Whether data requires reloading.</param>
        protected void RaiseSchemaChanged(bool requireReloadAll)
        {
            if (schemaUpdating <= 0)
            {
                if (schemaChanged != null)
                {
                    schemaChanged(this, new DataProviderSchemaChangedEventArgs(changedFieldsNamesMark.ToArray(), requireReloadAll));
                }

                changedFieldsNamesMark.Clear();
                schemaChangedMark = false;
                requireReloadAllMark = false;
            }
            else
            {
                schemaChangedMark = true;
                requireReloadAllMark |= requireReloadAll;
            }
        }

        /// <summary>
        /// Gets definition of tables and their relations to select data from.
        /// </summary>
        /// <param name="fieldNames">Array of required field names. Could not be used for simple implementations without queries to custom field tables.</param>
        /// <param name="filtered">If true, filtering criteria will be used for inner table corresponding to the biggest custom field group.</param>
        /// <param name="filterExpression">Expression to filter out fields by. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="innerQueryUsed">Value indicating whether inner query is used and it's not required to apply filtering expression again.</param>
        /// <returns>Definition of tables.</returns>
        [Localizable(false)]
        protected virtual string GetFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression, out bool innerQueryUsed)
        {
            innerQueryUsed = false;
            return From;
        }

        /// <summary>
        /// Gets definition of tables and their relations to select data from.
        /// </summary>
        /// <param name="fieldNames">Array of required field names. This array could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="filterExpression">Expression to filter out fields by. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="groupSummary">If true, summaries will be grouped.</param>
        /// <param name="summaryExpressions">Summary expressions to calculate. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="innerQueryUsed">Value indicating whether inner query is used and it's not required to apply filtering expression again.</param>
        /// <returns>Definition of tables.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "2")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "3")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "1")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "0")]
        protected virtual string GetFromForSummaries(IEnumerable<string> fieldNames, string filterExpression, bool groupSummary, IList<SummaryExpression> summaryExpressions, out bool innerQueryUsed)
        {
            return GetFrom(fieldNames, true, filterExpression, out innerQueryUsed);
        }

        /// <summary>
        /// Gets definition of tables and their relations to select data from.
        /// </summary>
        /// <param name="filterExpression">Expression to filter out fields by. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="innerQueryUsed">Value indicating whether inner query is used and it's not required to apply filtering expression again.</param>
        /// <returns>Definition of tables.</returns>
        [Localizable(false)]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "1")]
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "0")]
        protected virtual string GetFromForTotalCount(string filterExpression, out bool innerQueryUsed)
        {
            return GetFrom(new string[0], true, filterExpression, out innerQueryUsed);
        }

        /// <summary>
        /// Gets extended definition of tables and their relations to select data from.
        /// This method adds optional custom joins expression from CustomJoinExpressions property to formal database definition.
        /// </summary>
        /// <param name="fieldNames">Array of required field names. Could not be used for simple implementations without queries to custom field tables.</param>
        /// <param name="filtered">If true, filtering criteria will be used for inner table corresponding to the biggest custom field group.</param>
        /// <param name="filterExpression">Expression to filter out fields by. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="innerQueryUsed">Value indicating whether inner query is used and it's not required to apply filtering expression again.</param>
        /// <returns>Definition of tables.</returns>
        [Localizable(false)]
        protected string GetFullFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression, out bool innerQueryUsed)
        {
            string from = GetFrom(fieldNames, filtered, filterExpression, out innerQueryUsed);
            return ExtendFullFrom(from);
        }

        private string ExtendFullFrom(string from)
        {
            string joins = ReplaceDynamicVariablesWithValues(CustomJoinExpressions);
            if (!string.IsNullOrEmpty(joins))
            {
                from += Environment.NewLine + joins;
            }

            return from;
        }

        /// <summary>
        /// Gets extended definition of tables and their relations to select data from.
        /// This method adds optional custom joins expression from CustomJoinExpressions property to formal database definition.
        /// </summary>
        /// <param name="fieldNames">Array of required field names. This array could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="filterExpression">Expression to filter out fields by. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="groupSummary">If true, summaries will be grouped.</param>
        /// <param name="summaryExpressions">Summary expressions to calculate. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="innerQueryUsed">Value indicating whether inner query is used and it's not required to apply filtering expression again.</param>
        /// <returns>Definition of tables.</returns>
        [Localizable(false)]
        protected string GetFullFromForSummaries(IEnumerable<string> fieldNames, string filterExpression, bool groupSummary, IList<SummaryExpression> summaryExpressions, out bool innerQueryUsed)
        {
            string from = GetFromForSummaries(fieldNames, filterExpression, groupSummary, summaryExpressions, out innerQueryUsed);
            return ExtendFullFrom(from);
        }

        /// <summary>
        /// Gets extended definition of tables and their relations to select data from.
        /// This method adds optional custom joins expression from CustomJoinExpressions property to formal database definition.
        /// </summary>
        /// <param name="filterExpression">Expression to filter out fields by. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="innerQueryUsed">Value indicating whether inner query is used and it's not required to apply filtering expression again.</param>
        /// <returns>Definition of tables.</returns>
        [Localizable(false)]
        protected string GetFullFromForTotalCount(string filterExpression, out bool innerQueryUsed)
        {
            string from = GetFromForTotalCount(filterExpression, out innerQueryUsed);
            return ExtendFullFrom(from);
        }

        /// <summary>
        /// Gets field names match pattern based on specified simple pattern.
        /// </summary>
        /// <param name="fieldNamesPattern">The fieldNames pattern.</param>
        /// <returns>Field name match pattern.</returns>
        [Localizable(false)]
        protected string GetFieldNameMatchPattern(string fieldNamesPattern)
        {
            if (string.IsNullOrEmpty(fieldNamesPattern))
            {
                return string.Empty;
            }
            return string.Format("(?<Quotes>'([^']|'')*')|(?<FieldNames>\\b({0})\\b)", fieldNamesPattern);
        }

        /// <summary>
        /// Gets dynamic variables match pattern based on specified simple pattern.
        /// </summary>
        /// <param name="dynamicVariablesPattern">The dynamic variables pattern.</param>
        /// <returns>Dynamic variables match pattern.</returns>
        [Localizable(false)]
        protected string GetDynamicVariablesMatchPattern(string dynamicVariablesPattern)
        {
            if (string.IsNullOrEmpty(dynamicVariablesPattern))
            {
                return string.Empty;
            }
            return string.Format("(?<Quotes>'([^']|'')*')|(?<DynamicVariables>#\\b({0})\\b#)", dynamicVariablesPattern);
        }

        /// <summary>
        /// Replaces all occurences of pattern in specified string using specified replacing evaluator.
        /// </summary>
        /// <param name="expression">Source expression.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="replaceEvaluator">The method to use for replacing each pattern occurence.</param>
        /// <returns>String with replaced occurences.</returns>
        [Localizable(false)]
        protected string ReplaceMatchWithPattern(string expression, string pattern, MatchEvaluator replaceEvaluator)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return expression;
            }
            return Regex.Replace(expression, pattern, replaceEvaluator, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Handles the CustomizedQueryException event, if any.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>Value indicating whether exception is handled.</returns>
        protected bool OnCustomizedQueryException(Exception ex)
        {
            if (customizedQueryException != null)
            {
                var args = new CustomizedQueryExceptionEventArgs(ex);
                customizedQueryException(this, args);
                return args.Handled;
            }

            return false;
        }

        /// <summary>
        /// Handles the CustomizedSummaryException event, if any.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <returns>Value indicating whether exception is handled.</returns>
        protected bool OnCustomizedSummaryException(Exception ex)
        {
            if (customizedSummaryException != null)
            {
                var args = new CustomizedQueryExceptionEventArgs(ex);
                customizedSummaryException(this, args);
                return args.Handled;
            }

            return false;
        }

        /// <summary>
        /// Adds custom columns, processes loaded rows and removes rows marked as not visible.
        /// </summary>
        /// <param name="table">The loaded data table.</param>
        /// <param name="requiredFields">Required fields.</param>
        /// <param name="context">Data load context.</param>
        protected void OnDataLoaded(DataTable table, IEnumerable<string> requiredFields, DataLoadContext context)
        {
            AddCustomColumns(table, requiredFields, context);
            if (enableRowProcessing)
            {
                var hiddenRows = new List<DataRow>(table.Rows.Count);
                foreach (DataRow row in table.Rows)
                {
                    var args = new ProcessRowEventArgs(row, requiredFields, context);
                    ProcessRow(args);
                    OnRowProcessed(args);
                    if (!args.Visible)
                    {
                        hiddenRows.Add(row);
                    }
                }

                hiddenRows.ForEach(row => table.Rows.Remove(row));
            }

            table.AcceptChanges();
        }

        /// <summary>
        /// Creates list of fields required to select data including sort fields.
        /// </summary>
        /// <param name="fieldNames">Names of fields.</param>
        /// <returns>List of field names.</returns>
        [Localizable(false)]
        protected IEnumerable<string> CreateFromFields(IEnumerable<string> fieldNames)
        {
            return CreateFromFields(fieldNames, new string[0]);
        }

        /// <summary>
        /// Creates list of fields required to select data including default and specified sort fields.
        /// </summary>
        /// <param name="fieldNames">Names of fields.</param>
        /// <param name="sortExpressions">Sort expressions.</param>
        /// <returns>List of field names.</returns>
        [Localizable(false)]
        protected IEnumerable<string> CreateFromFields(IEnumerable<string> fieldNames, IEnumerable<string> sortExpressions)
        {
            IList<string> fromFields = new List<string>(fieldNames);
            IEnumerable<string> sortFields = DefaultSorting;
            if (sortExpressions != null)
            {
                sortFields = DefaultSorting.Union(sortExpressions);
            }

            foreach (string sortField in sortFields)
            {
                fromFields.AddIfNotContains(SortExpressionHelper.CutSortDirection(sortField));
            }

            return fromFields;
        }

        /// <summary>
        /// Creates the list of selected fields with their expressions.
        /// </summary>
        /// <param name="fieldNames">Names of fields.</param>
        /// <param name="replaceAliasesWithExpressions">Value indicating whether aliases are replaced with expressions.</param>
        /// <returns>Fields expression.</returns>
        [Localizable(false)]
        protected string CreateFieldsExpression(IEnumerable<string> fieldNames, bool replaceAliasesWithExpressions)
        {
            var fieldsExpression = new StringBuilder();
            var addedFields = new List<string>();
            if (!AppendKeyFieldsAtEnd)
            {
                AppendKeyFields(fieldsExpression, addedFields);
            }

            foreach (string fieldName in fieldNames.Distinct())
            {
                string expression = string.Empty;
                if (fieldExpressions.TryGetValue(fieldName, out expression))
                {
                    if (!string.IsNullOrEmpty(expression) && replaceAliasesWithExpressions)
                    {
                        if (fieldsExpression.Length > 0)
                        {
                            fieldsExpression.Append(", ");
                        }

                        fieldsExpression.Append(expression);
                        fieldsExpression.Append(" AS ");
                        fieldsExpression.Append(fieldName);
                    }
                    else if (!addedFields.Contains(fieldName, StringComparer.InvariantCultureIgnoreCase))
                    {
                        if (fieldsExpression.Length > 0)
                        {
                            fieldsExpression.Append(", ");
                        }

                        fieldsExpression.Append(fieldName);
                        addedFields.Add(fieldName);
                    }
                }
                else if (!KeyFields.Contains(fieldName, StringComparer.InvariantCultureIgnoreCase) && !customFields.Contains(fieldName, StringComparer.InvariantCultureIgnoreCase))
                {
                    throw new ArgumentException("Invalid field name: " + fieldName);
                }
            }

            if (AppendKeyFieldsAtEnd)
            {
                AppendKeyFields(fieldsExpression, addedFields);
            }

            return ApplyFieldsExpressionAliasing(fieldsExpression.ToString());
        }

        /// <summary>
        /// Replaces field names with expressions in provided text.
        /// </summary>
        /// <param name="expression">The expression to process.</param>
        /// <returns>Processed expression.</returns>
        [Localizable(false)]
        protected string ReplaceFieldNamesWithExpressions(string expression)
        {
            if (string.IsNullOrEmpty(fieldNamesMatchPattern))
            {
                return expression;
            }

            return ReplaceMatchWithPattern(expression, fieldNamesMatchPattern, EvaluateFieldNameMatch);
        }

        /// <summary>
        /// Replaces dynamic variables with their values in provided text.
        /// </summary>
        /// <param name="expression">The expression to process.</param>
        /// <returns>Processed expression.</returns>
        [Localizable(false)]
        protected string ReplaceDynamicVariablesWithValues(string expression)
        {
            if (string.IsNullOrEmpty(dynamicVariablesMatchPattern))
            {
                return expression;
            }

            return ReplaceMatchWithPattern(expression, dynamicVariablesMatchPattern, EvaluateDynamicVariableMatch);
        }

        private bool HasOverriddenGetFromForSummaries
        {
            get
            {
                if (!hasCustomGroupSummaries.HasValue)
                {
                    var baseDelegate = new GetFromForSummariesHandler(GetFromForSummaries);
                    hasCustomGroupSummaries = InheritanceHelper.IsMethodOverride(baseDelegate, typeof(ListDataProviderBase));
                }

                return hasCustomGroupSummaries.Value;
            }
        }

        private bool HasOverriddenGetFromForTotalCount
        {
            get
            {
                if (!hasCustomTotalSummaries.HasValue)
                {
                    var baseDelegate = new GetFromForTotalCountHandler(GetFromForTotalCount);
                    hasCustomTotalSummaries = InheritanceHelper.IsMethodOverride(baseDelegate, typeof(ListDataProviderBase));
                }

                return hasCustomTotalSummaries.Value;
            }
        }

        private bool HasOverriddenAppendSummaryFromGroupFilter
        {
            get
            {
                if (!hasCustomRowSummaries.HasValue)
                {
                    var baseDelegate = new AppendSummaryFromGroupFilterHandler(AppendSummaryFromGroupFilter);
                    hasCustomRowSummaries = InheritanceHelper.IsMethodOverride(baseDelegate, typeof(ListDataProviderBase));
                }

                return hasCustomRowSummaries.Value;
            }
        }

        private void PrepareConnection(IDbConnection connection, IDbCommand command, bool enableLocalization)
        {
            if (enableLocalization && Localizable)
            {
                // this operation must be executed before transaction InternalBeginTransaction
                command.CommandText = Optima.Common.DataAccess.Querying.ContextInfoSetter.GetQueryText(0) + Environment.NewLine + command.CommandText;
            }
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            command.Transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
        }

        /// <summary>
        /// Appends expression - internal implementation.
        /// </summary>
        private void AddExpressionInternal(string expression, string alias)
        {
            fieldExpressions[alias] = expression;
        }

        private void RemoveExpressionInternal(string alias)
        {
            fieldExpressions.Remove(alias);
        }

        private object[] ReadToArray(IDataReader reader)
        {
            object[] results = null;
            if (!reader.Read())
            {
                results = new object[0];
            }
            else
            {
                results = new object[reader.FieldCount];
                for (int index = 0; index < reader.FieldCount; index++)
                {
                    results[index] = reader[index];
                }
            }

            reader.Close();
            return results;
        }

        private object[] ReadFromReaderToArray(IDataReader reader)
        {
            var results = new List<object>();
            while (reader.Read())
            {
                results.Add(reader[0]);
            }

            reader.Close();
            return results.ToArray();
        }

        private void OnRowProcessed(ProcessRowEventArgs args)
        {
            if (rowProcessed != null)
            {
                rowProcessed(this, args);
            }
        }

        private void AppendKeyFields(StringBuilder fieldsExpression, ICollection<string> addedFields)
        {
            int keyFieldCount = KeyFields.Length;
            bool isFirst = true;
            for (int index = 0; index < keyFieldCount; index++)
            {
                string keyFieldName = KeyFields[index];
                if (!addedFields.Contains(keyFieldName, StringComparer.InvariantCultureIgnoreCase))
                {
                    if (isFirst)
                    {
                        if (fieldsExpression.Length > 0)
                        {
                            fieldsExpression.Append(", ");
                        }

                        isFirst = false;
                    }

                    fieldsExpression.Append(keyFieldName);
                    addedFields.Add(keyFieldName);
                    if (index < keyFieldCount - 1)
                    {
                        fieldsExpression.Append(", ");
                    }
                }
            }
        }

        private void UpdateFieldNamesMatchPattern()
        {
            var pattern = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in fieldExpressions)
            {
                if (!string.IsNullOrEmpty(pair.Value))
                {
                    if (pattern.Length > 0)
                    {
                        pattern.Append('|');
                    }

                    pattern.Append(pair.Key);
                }
            }

            fieldNamesMatchPattern = GetFieldNameMatchPattern(pattern.ToString());
        }

        private void RefreshDynamicVariablesMatchPattern()
        {
            var pattern = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in standardDynamicVariables.Union(filterDynamicVariables))
            {
                if (!string.IsNullOrEmpty(pair.Value))
                {
                    if (pattern.Length > 0)
                    {
                        pattern.Append('|');
                    }

                    pattern.Append(pair.Key.Replace("#", string.Empty));
                }
            }

            dynamicVariablesMatchPattern = GetDynamicVariablesMatchPattern(pattern.ToString());
        }

        private string EvaluateFieldNameMatch(Match match)
        {
            Group group = match.Groups[fieldNameGroupPatternName];
            if (!group.Success)
            {
                return match.Value;
            }

            return fieldExpressions[group.Value];
        }

        private string EvaluateDynamicVariableMatch(Match match)
        {
            Group group = match.Groups["DynamicVariables"];
            if (group.Success)
            {
                string value;
                if (standardDynamicVariables.TryGetValue(group.Value, out value))
                {
                    return value;
                }

                if (filterDynamicVariables.TryGetValue(group.Value, out value))
                {
                    return value;
                }
            }

            return match.Value;
        }

        private bool IsSortDescending(string sortExpression)
        {
            return sortExpression.EndsWith(" DESC", StringComparison.OrdinalIgnoreCase);
        }

        private string InvertSortDirection(string sortExpression)
        {
            var inverted = new StringBuilder(SortExpressionHelper.CutSortDirection(sortExpression));
            if (!IsSortDescending(sortExpression))
            {
                inverted.Append(" DESC");
            }

            return inverted.ToString();
        }

        private string CreateCompoundCondition(DataRow row, string[] sortExpressions, bool inverted)
        {
            IFilterBuilder condition = CreateSortCondition(row, sortExpressions, 0, inverted);
            condition = dataContext.Where.Condition(condition);
            string conditionText = condition.ToString();
            return ConvertFilterExpression(conditionText);
        }

        [Localizable(false)]
        private IFilterBuilder CreateSortCondition(DataRow row, string[] sortExpressions, int index, bool inverted)
        {
            IFilterBuilder nextCondition = null;
            bool isLast = index == sortExpressions.Length - 1;
            if (!isLast)
            {
                nextCondition = CreateSortCondition(row, sortExpressions, index + 1, inverted);
            }

            bool descending = IsSortDescending(sortExpressions[index]);
            if (inverted)
            {
                descending = !descending;
            }

            string fieldName = SortExpressionHelper.CutSortDirection(sortExpressions[index]);
            object value = row[fieldName];
            value = dataContext.FieldValueConverter.ConvertValue(value, true);
            DataColumn column = row.Table.Columns[fieldName];
            bool allowNull = column == null || column.AllowDBNull;
            IFilterBuilder condition = null;
            if (value != null && value != DBNull.Value)
            {
                string comparison;
                if (descending)
                {
                    comparison = isLast ? ">=" : ">";
                }
                else
                {
                    comparison = isLast ? "<=" : "<";
                }

                string comparisonText = string.Format("{0} {1} {2}", fieldName, comparison, value);
                condition = dataContext.Where.Condition(comparisonText);
                if (!descending && allowNull)
                {
                    condition.Or.Condition(fieldName + " IS NULL");
                }
            }
            else
            {
                string nullText = string.Empty;
                if (descending)
                {
                    if (isLast)
                    {
                        nullText = "1=1";
                    }
                    else if (allowNull)
                    {
                        nullText = fieldName + " IS NOT NULL";
                    }
                }
                else if (isLast && allowNull)
                {
                    nullText = fieldName + " IS NULL";
                }
                else
                {
                    nullText = "0=1";
                }

                if (!string.IsNullOrEmpty(nullText))
                {
                    condition = dataContext.Where.Condition(nullText);
                }
            }

            if (nextCondition != null)
            {
                bool valueIsNull = value.IsNullOrDBNull();
                if (!descending || !valueIsNull)
                {
                    string equalityText = valueIsNull ? fieldName + " IS NULL" : fieldName + " = " + value;
                    nextCondition = dataContext.Where.Condition(equalityText).And.Condition(nextCondition);
                }

                if (condition == null)
                {
                    condition = nextCondition;
                }
                else
                {
                    condition.Or.Condition(nextCondition);
                }
            }

            return condition;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private int GetRowIndexByPrecedingRowsCount(DataRow row, string filterExpression, string[] sortExpressions)
        {
            object key = GetRowKey(row);
            if (key != null && !key.Equals(string.Empty))
            {
                string countExpression = string.Format("COUNT(*), SUM(CASE WHEN {0} THEN 1 ELSE 0 END)", CreateKeyFilter(key));
                countExpression = ApplyFieldsExpressionAliasing(countExpression);
                string[] simplifiedSortExpressions = ReplaceNullSortingExpressionsWithDefaultSorting(sortExpressions, true);
                string compoundCondition = CreateCompoundCondition(row, simplifiedSortExpressions, false);
                string convertedFilterExpression = ConvertFilterExpression(filterExpression);
                string precedingRowsFilter = DataContext.Where.Condition(compoundCondition).And.Condition(convertedFilterExpression).ToString();
                bool innerQueryUsed;
                string fullFrom = GetFullFrom(CreateFromFields(new string[0], sortExpressions), true, precedingRowsFilter, out innerQueryUsed);
                string fullFilter = innerQueryUsed ? string.Empty : AppendMandatoryAndDynamicFilters(precedingRowsFilter);
                using (IDbConnection connection = CreateConnection())
                {
                    IDbCommand command = connection.CreateCommand();
                    command.CommandText = dataContext.Query.Select(countExpression).From(fullFrom).Where(fullFilter).ToString();
                    PrepareConnectionBeforeExecute(connection, command, true);
                    OperationLogData logSqlData = log.SqlStart("GetRowIndexByPrecedingRowsCount");
                    IDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow | CommandBehavior.CloseConnection);
                    log.SqlFinish(logSqlData);
                    object[] values = ReadToArray(reader);
                    // COUNT and SUM come back as int on MS SQL and as bigint on PostgreSQL; SUM over no rows is NULL.
                    int? keyRowCount = values[1] == null || values[1] is DBNull ? (int?)null : Convert.ToInt32(values[1]);
                    if (keyRowCount.HasValue && keyRowCount.Value > 0)
                    {
                        return Convert.ToInt32(values[0]) - 1;
                    }
                }
            }

            return -1;
        }

        private string[] GetRequiredFields(IEnumerable<string> fieldNames)
        {
            IList<string> requiredFields = new List<string>(fieldNames);
            UpdateRequiredFields(requiredFields);
            foreach (string customField in currentRequiredFields)
            {
                requiredFields.AddIfNotContains(customField);
            }

            return requiredFields.ToArray();
        }

        private string GetCommandText(IList<string> requiredFields, string filterExpression, string[] sortExpressions, bool allowInvertDefaultSorting, bool useCustomExpressions, int? topRows)
        {
            string convertedFilterExpression = ConvertFilterExpression(filterExpression);
            bool innerQueryUsed;
            string fullFrom = useCustomExpressions ? GetFullFrom(CreateFromFields(requiredFields, sortExpressions), true, convertedFilterExpression, out innerQueryUsed) : GetFrom(CreateFromFields(requiredFields, sortExpressions), true, convertedFilterExpression, out innerQueryUsed);
            string fullFilter = innerQueryUsed ? string.Empty : AppendMandatoryAndDynamicFilters(convertedFilterExpression);
            if (!string.IsNullOrEmpty(fullFilter))
            {
                fullFrom += Environment.NewLine;
            }
            string fullOrder = CreateSortExpression(sortExpressions, !innerQueryUsed, allowInvertDefaultSorting);
            if (!string.IsNullOrEmpty(fullOrder))
            {
                if (!string.IsNullOrEmpty(fullFilter))
                {
                    fullFilter += Environment.NewLine;
                }
                else
                {
                    fullFrom += Environment.NewLine;
                }
            }

            string fieldsExpression = CreateFieldsExpression(requiredFields, !innerQueryUsed);
            Optima.Common.DataAccess.Querying.IQueryBuilder query = dataContext.Query.Distinct(DistinctQuery).Select(fieldsExpression).From(fullFrom).Where(fullFilter).OrderBy(fullOrder);
            if (topRows != null)
            {
                query = query.Top(topRows.Value);
            }

            string[] lines = query.ToString().Split(new String[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder formattedCommandText = new StringBuilder();
            foreach (string line in lines)
            {
                if (formattedCommandText.Length > 0)
                {
                    formattedCommandText.Append(Environment.NewLine);
                }

                formattedCommandText.Append(line.Trim());
            }

            return formattedCommandText.ToString();
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        private IEnumerable<string> GetAllFieldNamesCore(string from)
        {
            List<string> names = new List<string>();
            using (IDbConnection connection = CreateConnection())
            {
                IDbCommand command = connection.CreateCommand();
                command.CommandText = dataContext.Query.Select("*").Top(0).From(from).ToString();
                PrepareConnectionBeforeExecute(connection, command, false);
                OperationLogData logSqlData = log.SqlStart("GetAllFieldNamesCore");
                using (IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    log.SqlFinish(logSqlData);
                    if (reader != null)
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            names.AddIfNotContains(reader.GetName(i));
                        }
                    }
                }
            }

            return names;
        }

        [Localizable(false)]
        private string CreateStyleExpressions(ICollection<CustomColumnStyleExpression> expressions)
        {
            StringBuilder sb = new StringBuilder();
            foreach (CustomColumnStyleExpression expression in expressions)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ELSE ");
                }
                sb.Append("CASE WHEN ");
                sb.Append(expression.Condition);
                sb.Append(" THEN ");
                sb.Append(DataContext.FieldValueConverter.ConvertValue(expression.Value, false));
            }

            for (int i = 0; i < expressions.Count; i++)
            {
                sb.Append(" END");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets a dictionary to access summary data table by "from" group identifier.
        /// </summary>
        /// <param name="getCommandTextForFromGroup">Function to generate query text for each from group.</param>
        /// <param name="summaryExpressions">Summary expressions to calculate. This argument could be ignored by implementations when inner query with group by clause is included.</param>
        /// <param name="separateDefaultSummaries">Indicates whether default summaries should be separated from search summaries.</param>
        /// <param name="nonCustomFieldsOnly">Value indicating whether summary expressions using custom fields have already been replaced.</param>
        /// <returns>Dictionary for summary result table by "from" group identifier.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private IDictionary<int, DataTable> GetResultsByFromGroup(Func<int, IList<SummaryExpression>, bool, string> getCommandTextForFromGroup, IList<SummaryExpression> summaryExpressions, bool separateDefaultSummaries, bool nonCustomFieldsOnly)
        {
            var expressionsByFromGroup = summaryExpressions.GroupBy(expression => expression.FromGroup).ToDictionary(group => group.Key, group => group.ToList());
            bool summaryAfterCountExists = false;
            // ensure that query for all results is performed
            if (!expressionsByFromGroup.TryGetValue(SummaryExpression.DefaultFromGroup, out List<SummaryExpression> defaultSummaries))
            {
                defaultSummaries = new List<SummaryExpression>();
                expressionsByFromGroup.Add(SummaryExpression.DefaultFromGroup, defaultSummaries);
                summaryAfterCountExists = true;
            }

            if (separateDefaultSummaries && defaultSummaries.Count > 0 && HasCustomSummaries)
            {
                // move default query to separate query
                expressionsByFromGroup.Add(SummaryExpression.SeparateDefaultSummariesFromGroup, defaultSummaries);
                expressionsByFromGroup[SummaryExpression.DefaultFromGroup] = new List<SummaryExpression>();
            }

            // count is calculated in the default query when no custom summaries are used
            bool generateCountQueryAsDefaulQuery = expressionsByFromGroup.ContainsKey(SummaryExpression.SeparateCountExpression.FromGroup) && expressionsByFromGroup.Count == 2 && !summaryAfterCountExists && !HasCustomSummaries;

            var results = new Dictionary<int, DataTable>();
            foreach (KeyValuePair<int, List<SummaryExpression>> pair in expressionsByFromGroup)
            {
                int fromGroup = pair.Key;
                List<SummaryExpression> expressionsForGroup = pair.Value;
                bool isSeparateCountGroup = fromGroup == SummaryExpression.SeparateCountExpression.FromGroup;

                if (generateCountQueryAsDefaulQuery)
                {
                    // use as default query if it is count
                    if (isSeparateCountGroup)
                    {
                        continue;
                    }

                    expressionsForGroup.Insert(0, new SummaryExpression(fromGroup, "COUNT(*)"));
                }
                string commandText = getCommandTextForFromGroup(fromGroup, expressionsForGroup, isSeparateCountGroup);
                if (!string.IsNullOrEmpty(commandText))
                {
                    commandText = ReplaceDynamicVariablesWithValues(commandText);
                    DataTable table = new DataTable();
                    using (IDbConnection connection = CreateConnection())
                    {
                        IDbCommand command = connection.CreateCommand();
                        command.CommandText = commandText;
                        PrepareConnectionBeforeExecute(connection, command, true);
                        try
                        {
                            OperationLogData logSqlData = log.SqlStart("GetResultsByFromGroup");
                            IDataReader reader = command.ExecuteReader(CommandBehavior.CloseConnection);
                            log.SqlFinish(logSqlData);
                            table.Load(reader);
                        }
                        catch (DbException ex)
                        {
                            if (!nonCustomFieldsOnly)
                            {
                                var updatedSummaryExpressions = ReplaceUnsupportedSummaryExpressions(summaryExpressions);
                                if (updatedSummaryExpressions != summaryExpressions)
                                {
                                    throw new CustomizedSummaryException(ex, updatedSummaryExpressions);
                                }
                            }

                            throw;
                        }
                    }
                    results[fromGroup] = table;
                }
            }

            return results;
        }

        /// <summary>
        /// Creates new column in results table for provided column in values table.
        /// Performs left outer join between the accessible values and results.
        /// </summary>
        /// <param name="results">The output data table.</param>
        /// <param name="values">The input data table.</param>
        /// <param name="column">Input data column.</param>
        /// <param name="newColumnName">Name of the new column to create.</param>
        /// <param name="firstColumnsToCompare">Number of first columns in results table to compare to in values table.</param>
        private static void CreateColumnCopy(DataTable results, DataTable values, DataColumn column, string newColumnName, int firstColumnsToCompare)
        {
            DataColumn copy = Optima.Common.Helpers.DataTableExtensions.Clone(column);
            copy.ColumnName = newColumnName;
            bool isReadOnly = copy.ReadOnly;
            copy.ReadOnly = false;
            results.Columns.Add(copy);
            if (results.Rows.Count == 0)
            {
                for (int tableRowIndex = 0; tableRowIndex < values.Rows.Count; tableRowIndex++)
                {
                    DataRow newRow = results.NewRow();
                    newRow[copy] = values.Rows[tableRowIndex][column];
                    results.Rows.Add(newRow);
                }
            }
            else
            {
                int valuesRowIndex = 0;
                for (int resultsRowIndex = 0; resultsRowIndex < results.Rows.Count; resultsRowIndex++)
                {
                    DataRow resultsRow = results.Rows[resultsRowIndex];
                    object newValue = DBNull.Value;
                    if (valuesRowIndex < values.Rows.Count)
                    {
                        DataRow valuesRow = values.Rows[valuesRowIndex];
                        bool allFieldsAreEqual = Enumerable.Range(0, firstColumnsToCompare).All(i => object.Equals(resultsRow[i], valuesRow[i]));
                        if (allFieldsAreEqual)
                        {
                            newValue = valuesRow[column];
                            valuesRowIndex++;
                        }
                    }
                    resultsRow[copy] = newValue;
                }
            }

            copy.ReadOnly = isReadOnly;
        }

        #region IDataProviderInfo Members

        /// <summary>
        /// Gets key fields.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        string[] IDataProviderInfo.KeyFields
        {
            [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
            get { return KeyFields; }
        }

        /// <summary>
        /// Gets From expression.
        /// </summary>
        /// <param name="fieldNames">The field names.</param>
        /// <param name="filtered">if set to <c>true</c> [filtered].</param>
        /// <param name="filterExpression">The filter expression.</param>
        string IDataProviderInfo.GetFrom(IEnumerable<string> fieldNames, bool filtered, string filterExpression)
        {
            bool innerQueryUsed;
            return GetFullFrom(fieldNames, filtered, filterExpression, out innerQueryUsed);
        }

        /// <summary>
        /// Gets order by expression taking in attention the fields default sorting.
        /// </summary>
        /// <param name="sortExpressions">The sort expressions.</param>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        string[] IDataProviderInfo.GetSorting(string[] sortExpressions)
        {
            return InterpretSortExpression(sortExpressions, true, true);
        }

        bool IAdaptableDataProvider.UseConfigurationDatabase => ConfigDB;

        ProcedureId? IAdaptableDataProvider.ProcedureId => (ProcedureId?)ListDefinition?.GetProcedureId();

        int? IAdaptableDataProvider.ListId => ListDefinition?.GetListId();

        string IAdaptableDataProvider.Where(string filterExpression)
        {
            return AppendMandatoryAndDynamicFilters(filterExpression);
        }

        string IAdaptableDataProvider.From(string filterExpression)
        {
            bool innerQueryUsed;
            return GetFullFrom(GetAvailableFields(), true, filterExpression, out innerQueryUsed);
        }

        #endregion

        public static IOptimaContext Context
        {
            get { return context; }
            set { context = value; }
        }

        protected StringHelper StringHelper
        {
            get { return stringHelper; }
        }

        [Localizable(false)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public virtual string KeyFieldColumnName
        {
            get { return KeyField; }
        }

        private delegate string GetFromForSummariesHandler(IEnumerable<string> fieldNames, string filterExpression, bool groupSummary, IList<SummaryExpression> summaryExpressions, out bool innerQueryUsed);

        private delegate string GetFromForTotalCountHandler(string filterExpression, out bool innerQueryUsed);

        private delegate string AppendSummaryFromGroupFilterHandler(int fromGroup, string filterExpression);
    }
}
