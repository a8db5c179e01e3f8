/*
 * Describes one attribute column in a grid. It records whether the attribute is a digit, date or
 * binary type, and its OrderKind. It also carries a caller-supplied function that turns a string
 * into the current filter for that attribute.
 */
using System;
using Optima.Common.DataAccess.Querying;

namespace Optima.Common.DataAccess.Slowniki.Infrastructure
{
    public class AttributeGridColumnInfo
    {
        /// <summary>
        /// The delegate is stored without a null check, and the getter returns that same delegate.
        /// </summary>
        private readonly Func<string, string> getCurrentFilterForAttributeExpression;

        public AttributeGridColumnInfo(bool isDigitAttribute, OrderKind orderKind, bool isDateAttribute, bool isBinaryAttribute, Func<string, string> getCurrentFilterForAttributeExpression)
        {
            IsDigitAttribute = isDigitAttribute;
            this.OrderKind = orderKind;
            IsDateAttribute = isDateAttribute;
            IsBinaryAttribute = isBinaryAttribute;
            this.getCurrentFilterForAttributeExpression = getCurrentFilterForAttributeExpression;
        }

        public bool IsDigitAttribute { get; set; }

        public bool IsDateAttribute { get; set; }

        public bool IsBinaryAttribute { get; set; }

        public OrderKind OrderKind { get; set; }

        /// <summary>
        /// Date attributes count as decimal as well, so both digit and date columns return true
        /// here.
        /// </summary>
        public bool IsDecimalAttribute
        {
            get { return IsDigitAttribute || IsDateAttribute; }
        }

        public Func<string, string> GetCurrentFilterForAttributeExpression
        {
            get { return getCurrentFilterForAttributeExpression; }
        }
    }
}
