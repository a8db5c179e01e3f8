/*
 * Removes a given Not node from its parent by putting the Not's operand into the slot the Not
 * occupied. Only the visited node's direct child slots are searched, with no recursion, so the
 * visitor must be accepted by the Not's immediate parent.
 */
using Optima.Common.Helpers;

namespace Criteria.OperandReplacement;

internal class OperandReplacer : DevExpress.Data.Filtering.IClientCriteriaVisitor {
    private readonly DevExpress.Data.Filtering.UnaryOperator negation;
    private readonly DevExpress.Data.Filtering.CriteriaOperator replacement;

    /// <summary>
    /// The operand is captured at construction, so later reassignment of a.Operand is not seen.
    /// </summary>
    public OperandReplacer (DevExpress.Data.Filtering.UnaryOperator a) {
        negation = a;
        replacement = a.Operand;
    }

    public void Visit (DevExpress.Data.Filtering.BetweenOperator a) {
        // Only the first matching slot is replaced, checked in the order begin, end, test.
        if (a.BeginExpression == negation) {
            a.BeginExpression = replacement;
        }
        else if (a.EndExpression == negation) {
            a.EndExpression = replacement;
        }
        else if (a.TestExpression == negation) {
            a.TestExpression = replacement;
        }
    }

    public void Visit (DevExpress.Data.Filtering.BinaryOperator a) {
        if (a.LeftOperand == negation) {
            a.LeftOperand = replacement;
        }
        else if (a.RightOperand == negation) {
            a.RightOperand = replacement;
        }
    }

    public void Visit (DevExpress.Data.Filtering.UnaryOperator a) {
        if (a.Operand == negation) {
            a.Operand = replacement;
        }
    }

    public void Visit (DevExpress.Data.Filtering.InOperator a) {
        if (a.LeftOperand == negation) {
            a.LeftOperand = replacement;
        }
        else {
            ReplaceInCollection (a.Operands);
        }
    }

    private void ReplaceInCollection (DevExpress.Data.Filtering.CriteriaOperatorCollection a) {
        // IndexOf gives -1 when the Not is absent, which lies outside 0..Count-1, so nothing is
        // written; only the first occurrence is replaced.
        int b = a.IndexOf (negation);

        if (b.IsBetween (0, a.Count - 1)) {
            a[b] = replacement;
        }
    }

    public void Visit (DevExpress.Data.Filtering.GroupOperator a) {
        ReplaceInCollection (a.Operands);
    }

    /// <summary>
    /// These node kinds have no child slot searched here, so nothing changes.
    /// </summary>
    public void Visit (DevExpress.Data.Filtering.OperandValue a) {
    }

    public void Visit (DevExpress.Data.Filtering.FunctionOperator a) {
        ReplaceInCollection (a.Operands);
    }

    public void Visit (DevExpress.Data.Filtering.AggregateOperand a) {
    }

    public void Visit (DevExpress.Data.Filtering.OperandProperty a) {
    }

    public void Visit (DevExpress.Data.Filtering.JoinOperand a) {
    }
}
