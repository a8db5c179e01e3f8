/*
 * Carries a custom summary request for one field: the field name, whether nulls are ignored, and a
 * summary expression that a handler may replace through the setter.
 */
using System;
using Optima.Common.DataAccess;

namespace Optima.Common.View.WinForms.GridSupport
{
    public class DataProviderCustomSummaryEventArgs : EventArgs
    {
        private readonly string _fieldName;
        private readonly bool _ignoreNulls;
        private SummaryExpression _summaryExpression;

        public DataProviderCustomSummaryEventArgs(string fieldName, bool ignoreNulls)
        {
            _ignoreNulls = true;
            _fieldName = fieldName;
            _ignoreNulls = ignoreNulls;
            // The default expression is built from an empty string and a one-element array holding
            // only this field name.
            _summaryExpression = new SummaryExpression(string.Empty, new[] {fieldName});
        }

        public string FieldName
        {
            get { return _fieldName; }
        }

        public bool IgnoreNulls
        {
            get { return _ignoreNulls; }
        }

        public SummaryExpression SummaryExpression
        {
            get { return _summaryExpression; }
            set { _summaryExpression = value; }
        }

    }
}
