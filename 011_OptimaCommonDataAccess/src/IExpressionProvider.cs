namespace Optima.Common.DataAccess
{
    /// <summary>
    /// Provides methods for building query expressions.
    /// </summary>
    public interface IExpressionProvider
    {
        /// <summary>
        /// Gets a value indicating whether data query expressions are supported.
        /// </summary>
        /// <value>
        /// <c>true</c> if data query expressions are supported; otherwise, <c>false</c>.
        /// </value>
        bool SupportsExpressions { get; }

        /// <summary>
        /// Gets the expression that returns all keys of the underlying dataset.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <param name="sortExpressions">The sort expressions.</param>
        /// <returns></returns>
        string GetAllKeysExpression(string filterExpression, string[] sortExpressions);
    }
}
