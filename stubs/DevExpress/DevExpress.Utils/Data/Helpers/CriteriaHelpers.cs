// Stands in for DevExpress.Data.Filtering.Helpers: text forms of a criteria tree (basic style) used by the filter converters.
using System;
using System.Linq;

namespace DevExpress.Data.Filtering.Helpers
{
    /// <summary>Writes criteria in basic style, with values written in place (no parameters).</summary>
    public partial class CriteriaToBasicStyleParameterlessProcessor : CriteriaToStringBase
    {
        /// <summary>When set, IsNull(a, b) is written as a plain function call.</summary>
        protected bool SuppressIsNullFuncSpecialProcessing { get; set; }

        public static string ToString(CriteriaOperator criteria) => new CriteriaToBasicStyleParameterlessProcessor().Process(criteria).Result ?? string.Empty;
        public static string GetInstance(CriteriaOperator criteria) => ToString(criteria);

        public override CriteriaToStringVisitResult Visit(FunctionOperator theOperator)
        {
            if (!SuppressIsNullFuncSpecialProcessing && theOperator.OperatorType == FunctionOperatorType.IsNull && theOperator.Operands.Count == 1)
                return Process(new UnaryOperator(UnaryOperatorType.IsNull, theOperator.Operands[0]));
            return base.Visit(theOperator);
        }
    }
}
