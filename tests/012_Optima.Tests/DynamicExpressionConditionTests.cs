/*
 * Evaluates dynamic-language expressions with DynamicExpressionManager and DynamicExpression.
 * Variables come from a dictionary and are referenced in braces by name. Results are checked as
 * booleans, dates and computed text.
 */
using System.Collections.Generic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Xunit;

namespace Optima.Tests012
{
    public class DynamicExpressionConditionTests
    {
        [Fact]
        public void ConditionWithVariablesAndFunctions()
        {
            // The dictionary keys are upper case while the expressions write the mixed-case names,
            // and the conditions still resolve both variables.
            var vars = new Dictionary<string, DynamicVariable>
            {
                { "ILOSC", new DynamicVariable("Ilosc", 5, DynamicVariableValueType.IntegerNumber) },
                { "KOD", new DynamicVariable("Kod", "ABC", DynamicVariableValueType.Text) },
            };

            Assert.True(new DynamicExpressionManager("{Ilosc} > 3 AND {Kod} = 'ABC'", vars).ComputeBool());
            // With Ilosc 5, 5 * 2 = 10 meets >= 10, and NOT ('ABC' <> 'ABC') is true, so the whole
            // condition holds.
            Assert.True(new DynamicExpressionManager("{Ilosc} * 2 >= 10 AND NOT ({Kod} <> 'ABC')", vars).ComputeBool());
            // 5 > 7 is false.
            Assert.False(new DynamicExpressionManager("{Ilosc} > 7", vars).ComputeBool());

            // Clarion day numbers: day 4 is 1801-01-01, and a date goes back to the same number
            var exp = new DynamicExpression(null);
            Assert.Equal(new System.DateTime(1801, 1, 1), exp.Evaluate("Cla2DateTime(4)", vars, false));
            // ClarionDateInt turns the DateTime from Cla2DateTime(80000) back into 80000, so the
            // two conversions undo each other for that value.
            Assert.Equal(80000, exp.ClarionDateInt((System.DateTime)exp.Evaluate("Cla2DateTime(80000)", vars, false)));
        }

        [Fact]
        public void ComputeFillsAReferenceWithTheDeclaredParameterValue()
        {
            // a declared text parameter and a "??" reference to it; the text value comes quoted
            var dm = new DynamicExpressionManager("@PAR ?@S20|Miasto|Miasto:Krakow@? PAR@Dostawa do ??Miasto", new Dictionary<string, DynamicVariable>());

            Assert.Equal("Dostawa do 'Krakow'", dm.Compute());
        }
    }
}
