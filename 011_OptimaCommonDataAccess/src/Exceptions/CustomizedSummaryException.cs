/*
 * Carries a database exception up through the CustomizedQueryException base together with a list
 * of summary expressions. The list is exposed through a getter-only property and kept as the
 * reference passed in, not copied.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace Optima.Common.DataAccess.Exceptions
{
    public class CustomizedSummaryException : CustomizedQueryException
    {
        public IList<SummaryExpression> NonCustomFieldsSummaryExpressions { get { return _nonCustomFieldsSummaryExpressions; } }

        private readonly IList<SummaryExpression> _nonCustomFieldsSummaryExpressions;

        public CustomizedSummaryException(DbException innerException, IList<SummaryExpression> nonCustomFieldsSummaryExpressions)
            : base(innerException)
        {
            _nonCustomFieldsSummaryExpressions = nonCustomFieldsSummaryExpressions;
        }
    }
}
