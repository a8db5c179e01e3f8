/*
 * Turns DevExpress criteria trees into filter text in two styles. One style is legacy criteria
 * syntax with square brackets removed from property names. The other is basic-style text without
 * parameters: it uses AND/OR, writes a two-operand IsNull as ISNULL(a, b), and puts nested AND
 * groups in parentheses. Both converters override the property-operand visit in the same way, so
 * property names come out bare in either style. The SQL-style converter keeps a flag that stays
 * true only until it visits its first group operator, and that is how it tells the outermost group
 * from nested ones.
 */
using System.ComponentModel;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors.Filtering;
using CriteriaStringConversion;
using BasicStyleCriteria;

namespace CriteriaStringConversion
{
    [Localizable(false)]
    internal class BracketlessCriteriaToString : CriteriaToStringLegacyProcessor
    {
        /// <summary>
        /// Shared by every Convert call; the protected constructor means outside callers reach the
        /// converter only through Convert.
        /// </summary>
        protected static BracketlessCriteriaToString Instance = new BracketlessCriteriaToString();

        protected BracketlessCriteriaToString()
        {
        }

        public static string Convert(CriteriaOperator criteria)
        {
            // A null criteria gives an empty string and is never passed to the processor.
            if (criteria == null) return string.Empty;
            return Instance.Process(criteria).Result;
        }

        public override CriteriaToStringVisitResult Visit(OperandProperty theOperand)
        {
            string result = base.Visit(theOperand).Result;
            // Removes one leading "[" and one trailing "]" from the base text, so
            // "[Customer.Name]" becomes "Customer.Name". The two checks are separate, so text that
            // only ends in "]" still loses that character.
            if (result.StartsWith("["))
            {
                result = result.Substring(1);
            }
            if (result.EndsWith("]"))
            {
                result = result.Remove(result.Length - 1);
            }
            return new CriteriaToStringVisitResult(result);
        }
    }
}

namespace BasicStyleCriteria
{
    [Localizable(false)]
    internal class SqlServerCriteriaToString : CriteriaToBasicStyleParameterlessProcessor
    {
        /// <summary>
        /// True from construction until the first GroupOperator visit; no code path sets it back to
        /// true.
        /// </summary>
        private bool isTopLevel;

        public override CriteriaToStringVisitResult Visit(GroupOperator theOperator)
        {
            // Saves whether this group is the outermost one before clearing the flag, so the
            // nested groups visited inside base.Visit all see false.
            bool flag1 = isTopLevel;
            isTopLevel = false;
            CriteriaToStringVisitResult result = base.Visit(theOperator);
            // Only a nested AND group whose text is not already wrapped gets parentheses. For
            // example, A AND B inside an OR group becomes "(A AND B)", while the outermost AND and
            // every OR group stay as the base produced them.
            if (theOperator.OperatorType == GroupOperatorType.And && result != null && (!result.Result.StartsWith("(") || !result.Result.EndsWith(")")) && !flag1) 
                result = new CriteriaToStringVisitResult(result.GetEnclosedResult());
            return result;
        }

        public override CriteriaToStringVisitResult Visit(FunctionOperator theOperator)
        {
            switch (theOperator.OperatorType)
            {
                case FunctionOperatorType.IsNull:
                    {
                        // When special processing is suppressed, the base processor renders IsNull
                        // whatever its operand count.
                        if (SuppressIsNullFuncSpecialProcessing) return base.Visit(theOperator);
                        switch (theOperator.Operands.Count)
                        {
                            // Only the two-operand form is rewritten as ISNULL(first, second); any
                            // other count goes to the base processor.
                            case 2:
                                return VisitIsNullFunction(theOperator);
                            default:
                                return base.Visit(theOperator);
                        }
                    }

                default:
                    return base.Visit(theOperator);
            }
        }

        /// <summary>
        /// Exposes base.Process so that VisitIsNullFunction renders each operand with this class's
        /// overridden visits, including the bracket stripping.
        /// </summary>
        public CriteriaToStringVisitResult ProcessOperand(CriteriaOperator operand)
        {
            return base.Process(operand);
        }

        /// <summary>
        /// Returns the operator string for the specified GroupOperatorType.
        /// </summary>
        /// <param name="operatorType">The group operator type.</param>
        /// <returns>A string value representing the specified <b>GroupOperatorType</b>.</returns>
        public override string GetOperatorString(GroupOperatorType operatorType)
        {
            switch (operatorType)
            {
                case GroupOperatorType.And:
                    return "AND";
                case GroupOperatorType.Or:
                    return "OR";
            }
            // Any group type other than And or Or gives an empty operator string.
            return string.Empty;
        }

        public override CriteriaToStringVisitResult Visit(OperandProperty theOperand)
        {
            string result = base.Visit(theOperand).Result;
            if (result.StartsWith("["))
            {
                result = result.Substring(1);
            }
            if (result.EndsWith("]"))
            {
                result = result.Remove(result.Length - 1);
            }
            return new CriteriaToStringVisitResult(result);
        }

        private CriteriaToStringVisitResult VisitIsNullFunction(FunctionOperator theOperator)
        {
            // The first operand gets parentheses only when its priority is greater than Minimal.
            string firstResult = ProcessOperand(theOperator.Operands[0]).GetEnclosedResultOnGreater(CriteriaPriorityClass.Minimal);
            var secondCriteria = ProcessOperand(theOperator.Operands[1]);
            string secondResult;
            // A second operand with Minimal or Atom priority is inserted as it is; any other
            // priority is wrapped in parentheses.
            switch (secondCriteria.Priority)
            {
                case CriteriaPriorityClass.Minimal:
                case CriteriaPriorityClass.Atom:
                    secondResult = secondCriteria.Result;
                    break;
                default:
                    secondResult = secondCriteria.GetEnclosedResult();
                    break;
            }
            // The result is reported with Atom priority, so enclosing operators treat the whole
            // ISNULL call as a single unit.
            return new CriteriaToStringVisitResult("ISNULL(" + firstResult + ", " + secondResult + ")", CriteriaPriorityClass.Atom);
        }

        public SqlServerCriteriaToString()
        {
            // Starts true so that the first GroupOperator visited is treated as the outermost one.
            isTopLevel = true;
        }
    }
}
