namespace Optima.Common.DataAccess
{
    public partial struct SummaryExpression
    {
        /// <summary>
        /// The FROM group of a summary computed in its own query, over a FROM the provider extends
        /// for it (GetFromForSummaries).
        /// </summary>
        public static int CustomOrderExpression
        {
            get { return 1; }
        }

        public SummaryExpression(string expression, params string[] usedFields)
            : this(DefaultFromGroup, null, expression, usedFields)
        {
        }

        public SummaryExpression(int fromGroup, string expression, params string[] usedFields)
            : this(fromGroup, null, expression, usedFields)
        {
        }
    }
}
