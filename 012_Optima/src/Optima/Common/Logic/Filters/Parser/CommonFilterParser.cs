/*
 * Declares a filter parser, its factory and a list of mask types. The parser works on symbolic
 * filter text. It checks whether a text converts and turns it into another text against a
 * DatabaseEntityInfoCollection. It also lists the text's operands and fills them with values
 * through a converter.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.Logic.Filters.Parser
{
    public interface IFilterParser
    {
        Boolean CanConvertSymbolicFilter(String clarionFilter);
        String ParseSymbolicFilter(DatabaseEntityInfoCollection databaseEntities, String clarionFilter);
        List<FilterOperand> GetParametersFromExpression(String expression);
        /// <summary>
        /// The dictionary keys are FilterOperand, the item type GetParametersFromExpression
        /// returns, so that list can supply them.
        /// </summary>
        String SetParameterValues(String expression, IDictionary<FilterOperand, object> dictionary, IFieldValueConverter converter);
        Boolean ExpressionHasDynamicParameters(String expression);
        String ConvertToSqlExpression(DatabaseEntityInfoCollection databaseEntities, String expression);
    }

    public interface IFilterParserFactory
    {
        IFilterParser CreateParser();
    }

    /// <summary>
    /// MaskType values are implicit, None 0 to Custom 9.
    /// </summary>
    public enum MaskType
    {
        None,
        Date,
        AdvancedDate,
        Time,
        AdvancedTime,
        Numeric,
        Regex,
        Regular,
        Simple,
        Custom
    }
}
