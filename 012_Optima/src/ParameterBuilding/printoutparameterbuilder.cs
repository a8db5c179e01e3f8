/*
 * Turns a printout row into the named variables for a printout run and records the period the row
 * covers. BuildParameters adds IDENTYFIKATOR for the given id, then one variable per column of the
 * row's table, each name upper-cased. DateTime values named DATAOD or DATADO are also kept in
 * PeriodFrom and PeriodTo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using log4net;
using SqlDataAccess;
using PrintoutRecords;

namespace ParameterBuilding;

class PrintoutParameterBuilder
{
    /// <summary>
    /// Stay at default(DateTime) on a new builder when the row has no DATAOD or DATADO date value.
    /// </summary>
    public DateTime PeriodFrom;
    public DateTime PeriodTo;

    private static readonly ILog _logger = LogManager.GetLogger(typeof(PrintoutParameterBuilder));

    public Dictionary<string, DynamicVariable> BuildParameters(int identifier, PrintoutRecord printoutsData)
    {
        var dynamicVariables = new Dictionary<string, DynamicVariable>();
        // Added first, so a column whose upper-cased name is IDENTYFIKATOR hits a duplicate key,
        // and Dictionary.Add throws.
        AddElementToDictionary(dynamicVariables, "IDENTYFIKATOR", identifier, ConnectionTarget.Brak);
        foreach (DataColumn column in printoutsData.SourceRow.Table.Columns)
        {
            string columnName = column.ColumnName;
            object columnValue = printoutsData.SourceRow[columnName];
            AddElementToDictionary(dynamicVariables, columnName, columnValue, printoutsData.Kind);
        }

        return dynamicVariables;
    }

    /// <summary>
    /// Values are mapped by runtime type. DBNull and any other type get no entry, only an error
    /// log, so a NULL column is left out of the variables.
    /// </summary>
    private void AddElementToDictionary(Dictionary<string, DynamicVariable> dictionary, string key, object value, ConnectionTarget wydrukTyp)
    {
        string uppercasedKey = key.ToUpper();
        if (value is string)
        {
            dictionary.Add(uppercasedKey, new DynamicVariable(uppercasedKey, value, DynamicVariableValueType.Text));
        }
        else if (value is int or short or long)
        {
            dictionary.Add(uppercasedKey, new DynamicVariable(uppercasedKey, value, DynamicVariableValueType.IntegerNumber));
        }
        else if (value is decimal or double or float)
        {
            dictionary.Add(uppercasedKey, new DynamicVariable(uppercasedKey, value, DynamicVariableValueType.DecimalNumber));
        }
        else if (value is DateTime)
        {
            // For Deklaracja printouts, DATAOD is passed as the integer from ToLegacyDate. All
            // other kinds and keys keep a Date variable.
            if (wydrukTyp == ConnectionTarget.Deklaracja && uppercasedKey == "DATAOD")
            {
                dictionary.Add(uppercasedKey, new DynamicVariable(uppercasedKey, Convert.ToDateTime(value).ToLegacyDate(), DynamicVariableValueType.IntegerNumber));
            }
            else
            {
                dictionary.Add(uppercasedKey, new DynamicVariable(uppercasedKey, value, DynamicVariableValueType.Date));
            }

            // The period is taken from the original DateTime, whichever form was added above.
            if (uppercasedKey == "DATAOD")
            {
                PeriodFrom = (DateTime)value;
            }
            else if (uppercasedKey == "DATADO")
            {
                PeriodTo = (DateTime)value;
            }
        }
        else
        {
            _logger.Error("Unsupported data type for key: " + uppercasedKey);
        }
    }
}
