// Optima.Utils.DynamicLanguage.Services: the handler contracts of the ERP's newer dynamic language library (Optima.Utils,
// in no part). Written from the ERP's own implementations, which are their only holders here:
// DynamicExpressions/DynamicExpressionHandler.cs and DynamicParameterStorage/RegistryParameterHandler.cs.
using System;
using System.Collections.Generic;
using Optima.Utils.DynamicLanguage.DynamicParameters;
using Optima.Utils.DynamicLanguage.DynamicVariables;

namespace Optima.Utils.DynamicLanguage.Services
{
    /// <summary>
    /// Wartości, których wyrażenia dynamiczne szukają w bazie firmy i w sesji (zmienne E..., konfiguracja, zapytania SQL).
    /// </summary>
    public interface IDynamicExpressionHandler
    {
        /// <summary>
        /// The members down to OperatorKod are read-only session values, and the three methods
        /// below resolve names and queries into values when called.
        /// </summary>
        DateTime Today { get; }

        string FullFirmDatabaseName { get; }

        string FullConfigDatabaseName { get; }

        bool CIV { get; }

        int OperatorId { get; }

        string OperatorKod { get; }

        /// <summary>
        /// Takes the variable's name together with the string-keyed dictionary of variables known
        /// to the expression, and returns the value as a string.
        /// </summary>
        string GetDynamicVariableValue(string dynamicVariable, IDictionary<string, DynamicVariable> variables);

        string GetConfigVariable(string name);

        /// <summary>
        /// Returns an untyped object, which the caller has to convert.
        /// </summary>
        object GetSqlQueryResult(string sql, bool cicFirm);
    }

    /// <summary>
    /// Zapis i odczyt wartości parametrów dynamicznych i filtrów (obszar, STD/USR, zestaw, numer parametru),
    /// pozycje list rozwijanych z zapytania SQL i wyszukiwanie w listach wyboru.
    /// </summary>
    public interface IDynamicParameterHandler
    {
        /// <summary>
        /// An Action&lt;Action&gt;: the handler receives the action to run and decides how to run
        /// it, so callers pass their property-change work to it rather than running it themselves.
        /// </summary>
        Action<Action> PropertyChangedInvoker { get; }

        /// <summary>
        /// A parameter is addressed by five values: name, isStandardParameter,
        /// isMultivalueParameter, parameterNumber and parameterKey. Each Save overload pairs this
        /// address with one value type, and the Read methods below take the same address.
        /// </summary>
        void SaveBooleanValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, bool parameterValue);
        void SaveComplexValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, ComplexValue parameterValue);
        void SaveDateValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, DateTime parameterValue);
        /// <summary>
        /// The date, time and date-time overloads all take a DateTime and differ only in name, so
        /// the method chosen, not the argument type, selects the variant.
        /// </summary>
        void SaveTimeValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, DateTime parameterValue);
        void SaveDateTimeValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, DateTime parameterValue);
        void SaveObjectValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey, object parameterValue);

        /// <summary>
        /// Filters are addressed by window, table, column and filter key instead of the parameter
        /// address, with the same set of value types.
        /// </summary>
        void SaveBooleanFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, bool filterValue);
        void SaveComplexFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, ComplexValue filterValue);
        void SaveDateFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, DateTime filterValue);
        void SaveTimeFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, DateTime filterValue);
        void SaveDateTimeFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, DateTime filterValue);
        void SaveObjectFilterValue(string windowKey, string tableKey, string columnKey, string filterKey, object filterValue);

        /// <summary>
        /// Reads of value types return nullable results, so callers must handle null. ReadRawValue
        /// returns the value as a string.
        /// </summary>
        bool? ReadBooleanValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey);
        ComplexValue ReadComplexValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey);
        DateTime? ReadDateValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey);
        DateTime? ReadTimeValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey);
        DateTime? ReadDateTimeValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey);
        string ReadRawValue(string name, bool isStandardParameter, bool isMultivalueParameter, int parameterNumber, string parameterKey);

        bool? ReadBooleanFilterValue(string windowKey, string tableKey, string columnKey, string filterKey);
        ComplexValue ReadComplexFilterValue(string windowKey, string tableKey, string columnKey, string filterKey);
        DateTime? ReadDateFilterValue(string windowKey, string tableKey, string columnKey, string filterKey);
        DateTime? ReadTimeFilterValue(string windowKey, string tableKey, string columnKey, string filterKey);
        DateTime? ReadDateTimeFilterValue(string windowKey, string tableKey, string columnKey, string filterKey);
        string ReadRawFilterValue(string windowKey, string tableKey, string columnKey, string filterKey);

        /// <summary>
        /// Builds dropdown entries from SQL text, with object keys and string values.
        /// </summary>
        Dictionary<object, string> GetDropdownItems(string sql);

        /// <summary>
        /// Takes the lookup description and a ComplexValue and returns a ComplexValue. The input is
        /// not passed by ref, so the result arrives only through the return value.
        /// </summary>
        ComplexValue LookupValue(DynamicParameterLookupData lookup, ComplexValue value);
    }
}
