/*
 * Contract for list providers whose query can be extended with custom column expressions, join
 * text and dynamic variables. Most methods take the non-customized field names, so the caller
 * passes the provider's own columns and the implementation builds the default or customized FROM
 * and SELECT text around them. The Test methods and the two exception events let a caller check a
 * customization before relying on it. Dynamic variables come in two sets, standard and filter,
 * each with its own name list.
 */
using System;
using System.Collections.Generic;

namespace Optima.Common.DataAccess
{
    public interface ICustomizableListDataProvider
    {
        bool AllowCustomization { get; }
        bool ConfigDb { get; }

        string CustomJoinExpressions { get; set; }

        event EventHandler<CustomizedQueryExceptionEventArgs> CustomizedQueryException;
        event EventHandler<CustomizedQueryExceptionEventArgs> CustomizedSummaryException;

        void AddCustomExpressions(IEnumerable<CustomColumnExpression> expressions);

        void RemoveCustomExpressions();

        void UpdateCustomExpressions(IEnumerable<CustomColumnExpression> expressions);

        IEnumerable<string> GetAllFieldNames(string[] nonCustomizedFieldNames);

        IEnumerable<string> GetAllFieldNamesCustomized(string[] nonCustomizedFieldNames);

        string GetCurrentFrom(string[] nonCustomizedFieldNames);

        string GetDefaultFrom(string[] nonCustomizedFieldNames);

        string GetCustomizedSelectQuery(string[] nonCustomizedFieldNames);

        int GetNonCustomizedRowCount(string filterExpression);

        void SetDynamicVariableValues(
            IDictionary<string, string> standardVariables,
            IDictionary<string, string> filterVariables);

        IEnumerable<string> GetStandardDynamicVariableNames();

        IEnumerable<string> GetFilterDynamicVariableNames();

        void TestCustomizedQuerySyntax(string[] nonCustomizedFieldNames);

        void TestLoadCustomizedData(string[] nonCustomizedFieldNames);

        void TestLoadDefaultData(string[] nonCustomizedFieldNames);
    }
}
