/*
 * Holds an extra SQL condition for summaries and the fields it uses. The attribute summaries
 * append a non-empty FilterExpression to their WHERE with AND.
 */
namespace Optima.Common.DataAccess
{
    public class SummaryFilter
    {
        private readonly string filterExpression;
        private readonly string[] usedFields;

        public SummaryFilter(string filterExpression, params string[] usedFields)
        {
            this.filterExpression = filterExpression;
            this.usedFields = usedFields;
        }

        public string FilterExpression
        {
            get
            {
                return filterExpression;
            }
        }

        public string[] UsedFields
        {
            get
            {
                return usedFields;
            }
        }
    }
}
