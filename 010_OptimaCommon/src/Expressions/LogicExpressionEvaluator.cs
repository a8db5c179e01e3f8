/*
 * Evaluates a boolean expression over named variables by storing each variable as a column of a
 * one-row DataTable and using the expression as a DataTable.Select filter, which gives true when
 * that row matches. For example, after DefineVariable("Amount", typeof(decimal), 150m), the
 * expression "Amount > 100" gives true.
 */
namespace Optima.Common.Expressions
{
    using System;
    using System.Data;

    public class LogicExpressionEvaluator
    {
        #region Fields

        private readonly DataTable dataTable_;

        #endregion

        #region Constructors

        public LogicExpressionEvaluator()
        {
            this.dataTable_ = new DataTable();
            this.dataTable_.Rows.Add(this.dataTable_.NewRow());
        }

        #endregion

        #region Methods

        public void DefineVariable(string variableName, Type variableType, object variableValue)
        {
            // Redefining drops the column first so that its type can change.
            if (this.dataTable_.Columns.Contains(variableName))
                this.dataTable_.Columns.Remove(variableName);

            this.dataTable_.Columns.Add(variableName, variableType);
            this.dataTable_.Rows[0][variableName] = variableValue;
        }

        public bool EvaluateExpression(string expression)
        {
            return (this.dataTable_.Select(expression).Length > 0);
        }

        #endregion
    }
}
