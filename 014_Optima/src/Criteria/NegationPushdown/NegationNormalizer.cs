/*
 * Rewrites a criteria tree in place so negations end up on the leaves. A negated And/Or group
 * swaps its type and passes the negation to each operand, comparisons take their complement, signs
 * flip, and Not nodes that can absorb into their operand are removed from their parent. The
 * negation travels top-down through negatedOperands: a node is marked while its parent is visited
 * and the mark is acted on when the node itself is visited, so parents must be visited before
 * their children.
 */
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Criteria.NegationPushdown;

internal partial class NegationNormalizer : FilterCriteriaVisitors.CriteriaOperatorVisitorBase {
    /// <summary>
    /// Nodes waiting to be negated, keyed by the node itself; only presence is tested and the
    /// stored value is always true.
    /// </summary>
    private readonly IDictionary<DevExpress.Data.Filtering.CriteriaOperator, bool> negatedOperands;

    /// <summary>
    /// Group swaps applied together with negating every operand, e.g. Not(a And b) becomes Not a Or
    /// Not b.
    /// </summary>
    private readonly IDictionary<
        DevExpress.Data.Filtering.GroupOperatorType, DevExpress.Data.Filtering.GroupOperatorType
    > groupNegations;

    private readonly IDictionary<
        DevExpress.Data.Filtering.BinaryOperatorType, DevExpress.Data.Filtering.BinaryOperatorType
    > binaryNegations;

    public NegationNormalizer() {
        negatedOperands = new Dictionary<DevExpress.Data.Filtering.CriteriaOperator, bool>();

        groupNegations = new Dictionary<
            DevExpress.Data.Filtering.GroupOperatorType, DevExpress.Data.Filtering.GroupOperatorType
        > {
            { DevExpress.Data.Filtering.GroupOperatorType.Or, DevExpress.Data.Filtering.GroupOperatorType.And },
            { DevExpress.Data.Filtering.GroupOperatorType.And, DevExpress.Data.Filtering.GroupOperatorType.Or }
        };

        // Each comparison maps to its complement, e.g. Not(x < 5) becomes x >= 5; a binary
        // operator missing from this table cannot absorb a negation and keeps a Not wrapper.
        binaryNegations = new Dictionary<
            DevExpress.Data.Filtering.BinaryOperatorType, DevExpress.Data.Filtering.BinaryOperatorType
        > {
            { DevExpress.Data.Filtering.BinaryOperatorType.Equal, DevExpress.Data.Filtering.BinaryOperatorType.NotEqual },
            { DevExpress.Data.Filtering.BinaryOperatorType.NotEqual, DevExpress.Data.Filtering.BinaryOperatorType.Equal },
            { DevExpress.Data.Filtering.BinaryOperatorType.Less, DevExpress.Data.Filtering.BinaryOperatorType.GreaterOrEqual },
            { DevExpress.Data.Filtering.BinaryOperatorType.LessOrEqual, DevExpress.Data.Filtering.BinaryOperatorType.Greater },
            { DevExpress.Data.Filtering.BinaryOperatorType.GreaterOrEqual, DevExpress.Data.Filtering.BinaryOperatorType.Less },
            { DevExpress.Data.Filtering.BinaryOperatorType.Greater, DevExpress.Data.Filtering.BinaryOperatorType.LessOrEqual }
        };
    }

    public override DevExpress.Data.Filtering.CriteriaOperator Visit (DevExpress.Data.Filtering.GroupOperator a) {
        if (IsNegated (a)) {
            a.OperatorType = groupNegations[ a.OperatorType ];

            // Each operand either takes the negation as a mark or, when it cannot absorb it, is
            // replaced in place by Not(operand); writing back by index keeps the operand order.
            a.Operands.For (
                i => {
                    DevExpress.Data.Filtering.CriteriaOperator b = a.Operands[ i ];

                    if (CanNegate (b)) {
                        MarkNegated (b);

                        return;
                    }

                    a.Operands[ i ] = new DevExpress.Data.Filtering.UnaryOperator (
                        DevExpress.Data.Filtering.UnaryOperatorType.Not, b
                    );
                }
            );
        }

        return base.Visit (a);
    }

    private bool CanNegate (DevExpress.Data.Filtering.CriteriaOperator a) {
        return IsNegatableBinary (a as DevExpress.Data.Filtering.BinaryOperator) ||
               IsNegatableUnary (a as DevExpress.Data.Filtering.UnaryOperator) ||
               IsGroup (a as DevExpress.Data.Filtering.GroupOperator);
    }

    private bool IsGroup (DevExpress.Data.Filtering.GroupOperator a) {
        return a != null;
    }

    // A sign (Plus/Minus) is negated by flipping it; Visit(UnaryOperator) does the flip.
    private bool IsNegatableUnary (DevExpress.Data.Filtering.UnaryOperator a) {
        return a != null && (a.OperatorType == DevExpress.Data.Filtering.UnaryOperatorType.Plus
            || a.OperatorType == DevExpress.Data.Filtering.UnaryOperatorType.Minus);
    }

    private bool IsNegatableBinary (DevExpress.Data.Filtering.BinaryOperator a) {
        return a != null && binaryNegations.ContainsKey (a.OperatorType);
    }

    public override DevExpress.Data.Filtering.CriteriaOperator Visit (DevExpress.Data.Filtering.UnaryOperator a) {
        if (a.OperatorType == DevExpress.Data.Filtering.UnaryOperatorType.Not) {
            bool b = false;

            // Not(Not(x)) case: the outer negation cancels this Not, so it is dropped and x is
            // left as it is.
            if (IsNegated (a)) {
                UnmarkNegated (a);

                b = true;
            }
            else if (CanNegate (a.Operand)) {
                MarkNegated (a.Operand);

                b = true;
            }

            if (b) {
                // Swaps this Not for its operand inside the node from CurrentOperand(); a Not that
                // matched neither case stays in the tree.
                CurrentOperand().Accept (new Criteria.OperandReplacement.OperandReplacer (a));
            }
        }
        else if (IsNegated (a) && IsNegatableUnary (a)) {
            a.OperatorType = a.OperatorType == DevExpress.Data.Filtering.UnaryOperatorType.Plus
                ? DevExpress.Data.Filtering.UnaryOperatorType.Minus
                : DevExpress.Data.Filtering.UnaryOperatorType.Plus;
        }

        // Whichever branch ran, the mark on a is spent here and removed.
        UnmarkNegated (a);

        return base.Visit (a);
    }

    public override DevExpress.Data.Filtering.CriteriaOperator Visit (DevExpress.Data.Filtering.BinaryOperator a) {
        // Only comparisons listed in binaryNegations are flipped, matching what CanNegate is
        // willing to mark.
        if (IsNegated (a) && IsNegatableBinary (a)) {
            a.OperatorType = binaryNegations[ a.OperatorType ];
        }

        return base.Visit (a);
    }

    private bool IsNegated (DevExpress.Data.Filtering.CriteriaOperator a) {
        return negatedOperands.ContainsKey (a);
    }

    private void MarkNegated (DevExpress.Data.Filtering.CriteriaOperator a) {
        negatedOperands[ a ] = true;
    }

    private void UnmarkNegated (DevExpress.Data.Filtering.CriteriaOperator a) {
        negatedOperands.Remove (a);
    }
}
