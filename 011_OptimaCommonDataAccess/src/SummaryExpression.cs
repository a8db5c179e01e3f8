/*
 * Describes one SQL aggregate used in a summary: its expression text, the fields it reads, its
 * FROM group and optional character ranges of embedded inner queries. The constructor validates
 * the ranges so that FormatExpressionWithoutInnerQueries can format the text between them and copy
 * the inner queries verbatim. OriginalAggregateFunction is the only member settable after
 * construction. FROM group int.MinValue is reserved for the shared COUNT(*) instance, int.MinValue
 * + 1 marks separate default summaries, and 0 is the default group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Optima.Common.DataAccess
{
    [Localizable(false)]
    public partial struct SummaryExpression
    {
        /// <summary>
        /// Built once by the static initializer. The four-argument constructor rejects group
        /// int.MinValue unless the flag below is set, so the flag is raised only during this call.
        /// The finally block lowers it again even if construction throws.
        /// </summary>
        private static readonly SummaryExpression separateCountExpression = CreateSeparateCountExpression();
        private static bool creatingSeparateCountExpression;

        private static SummaryExpression CreateSeparateCountExpression()
        {
            creatingSeparateCountExpression = true;
            try
            {
                return new SummaryExpression(int.MinValue, "COUNT(*)", new string[0]);
            }
            finally
            {
                creatingSeparateCountExpression = false;
            }
        }

        public static SummaryExpression SeparateCountExpression
        {
            get { return separateCountExpression; }
        }

        public static int DefaultFromGroup
        {
            get { return 0; }
        }

        public static int SeparateDefaultSummariesFromGroup
        {
            get { return int.MinValue + 1; }
        }

        #region Fields

        private readonly IList<int[]> innerQueryBoundaries;
        private readonly string expression;
        private AggregationForSummaryExpression originalAggregation;
        private readonly ICollection<string> usedFields;
        private readonly int fromGroup;

        #endregion

        #region Constructors

        /// <summary>
        /// usedFields is copied into a new list, so later changes to the caller's array do not
        /// affect the summary. OriginalAggregateFunction starts as Default.
        /// </summary>
        public SummaryExpression(int fromGroup, IList<int[]> innerQueryBoundaries, string expression, params string[] usedFields)
        {
            if ( expression == null )
                throw new ArgumentNullException("expression");
            if ( fromGroup == int.MinValue && !creatingSeparateCountExpression )
                throw new ArgumentException("This FROM group number is reserved for SeparateCountExpression and cannot be used.");
            ValidateInnerQueryBoundaries(innerQueryBoundaries, expression.Length);

            this.fromGroup = fromGroup;
            this.innerQueryBoundaries = innerQueryBoundaries;
            this.expression = expression;
            this.usedFields = new List<string>(usedFields);
            this.originalAggregation = AggregationForSummaryExpression.Default;
        }

        #endregion

        #region Properties

        public readonly string Expression
        {
            get { return expression; }
        }

        public AggregationForSummaryExpression OriginalAggregateFunction
        {
            readonly get { return originalAggregation; }
            set { originalAggregation = value; }
        }

        /// <summary>
        /// Fields used in this summary.<br/>
        /// Fields which are not built-in fields, but fields defined in <see cref="IDataProvider.FieldExpressions"/>
        /// property with the actual expression having an <c>AS filed_name</c> part.
        /// <seealso cref="IDataProvider.FieldExpressions"/>
        /// </summary>
        public readonly ICollection<string> UsedFields
        {
            get { return usedFields; }
        }

        public readonly int FromGroup
        {
            get { return fromGroup; }
        }

        /// <summary>
        /// Formats only the parts outside inner queries. For SUM(x)+(SELECT 1) with range [7,16],
        /// SUM(x)+ goes through formatFunction and (SELECT 1) is appended unchanged. Any text after
        /// the last range is formatted too.
        /// </summary>
        public string FormatExpressionWithoutInnerQueries(Func<string, string> formatFunction)
        {
            if ( innerQueryBoundaries == null || innerQueryBoundaries.Count == 0 )
                return formatFunction(Expression);

            var result = new StringBuilder();
            // Starts at -1 so the first gap begins at index 0.
            var lastProcessedSqlPosition = -1;
            foreach (var pair in innerQueryBoundaries)
            {
                var innerQueryBegin = pair[0];
                var innerQueryEnd = pair[1];
                var innerQueryLength = innerQueryEnd - innerQueryBegin + 1;

                var expressionPart = string.Empty;
                // A range starting at 0 has no preceding text to format.
                if ( innerQueryBegin > 0 )
                    expressionPart = formatFunction(Expression.Substring(lastProcessedSqlPosition + 1,
                                                                         innerQueryBegin - lastProcessedSqlPosition - 1));
                expressionPart += Expression.Substring(innerQueryBegin, innerQueryLength);
                lastProcessedSqlPosition = innerQueryEnd;

                result.Append(expressionPart);
            }

            if (lastProcessedSqlPosition < Expression.Length - 1)
            {
                var expressionPart = formatFunction(Expression.Substring(lastProcessedSqlPosition + 1, Expression.Length - lastProcessedSqlPosition - 1));
                result.Append(expressionPart);
            }

            return result.ToString();
        }

        #endregion

        #region Static methods

        /// <summary>
        /// A null list means no inner queries. Each entry must hold exactly two indexes with begin
        /// &lt;= end and end inside the expression. Ranges must ascend with at least one character
        /// between them, so [0,3] then [5,9] passes but [0,3] then [4,9] throws.
        /// </summary>
        private static void ValidateInnerQueryBoundaries(IEnumerable<int[]> innerQueryBoundaries, int expressionLength)
        {
            if ( innerQueryBoundaries != null )
            {
                int lastInnerQueryEnd = -1;
                foreach (var boundaries in innerQueryBoundaries)
                {
                    if ( boundaries == null || boundaries.Length != 2 )
                        throw new ArgumentException("Invalid inner query boundary.");

                    int innerQueryBegin = boundaries[0];
                    int innerQueryEnd = boundaries[1];
                    if ( innerQueryBegin < 0 || innerQueryBegin > 0 && innerQueryBegin <= lastInnerQueryEnd + 1 ||
                         innerQueryBegin > innerQueryEnd || innerQueryEnd >= expressionLength )
                        throw new ArgumentException("Invalid inner query boundary.");

                    lastInnerQueryEnd = innerQueryEnd;
                }
            }
        }

        #endregion
    }
}
