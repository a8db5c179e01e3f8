/*
 * Completes a pending join and returns to IFromBuilder, taking either a free condition string or
 * an equality between two sides.
 */
namespace Optima.Common.DataAccess.Querying
{
    public interface IJoinBuilder
    {
        IFromBuilder On(string condition);
        IFromBuilder OnEquals(string expressionLeft, string expressionRight);
        /// <summary>
        /// The four-argument form gives each side as a separate alias and field, while the
        /// two-argument form takes each side as a whole expression.
        /// </summary>
        IFromBuilder OnEquals(string aliasLeft, string fieldLeft, string aliasRight, string fieldRight);
    }
}
