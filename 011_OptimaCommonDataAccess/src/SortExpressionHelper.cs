/*
 * String helpers for sort expressions with an optional ASC or DESC suffix, matched
 * case-insensitively after a space. A null expression throws on EndsWith.
 */
using System;
using System.ComponentModel;

namespace Optima.Common.DataAccess
{
    [Localizable(false)]
    public static class SortExpressionHelper
    {
        public static string CutSortDirection(string sortExpression)
        {
            if ( sortExpression.EndsWith(" DESC", StringComparison.OrdinalIgnoreCase) )
                return sortExpression.Substring(0, sortExpression.Length - 5);
            if (sortExpression.EndsWith(" ASC", StringComparison.OrdinalIgnoreCase))
                return sortExpression.Substring(0, sortExpression.Length - 4);
            return sortExpression;
        }


        /// <summary>
        /// Name and Name ASC both become Name DESC, while Name DESC becomes Name, relying on
        /// ascending being the SQL default.
        /// </summary>
        public static string InvertSortDirection(string sortExpression)
        {
            bool isDescending = IsSortDescending(sortExpression);
            return CutSortDirection(sortExpression) + (isDescending ? string.Empty : " DESC");
        }

        public static bool IsSortDescending(string sortExpression)
        {
            return sortExpression.EndsWith(" DESC", StringComparison.OrdinalIgnoreCase);
        }
    }
}
