/*
 * Converts a criteria tree to disjunctive normal form in place. At the root group, recognised by
 * CurrentOperand() returning null, NegationNormalizer first pushes negations to the leaves. Then
 * each And group that holds an Or operand is distributed into an Or of And groups after its
 * children are visited. Finally NestedGroupFlattener merges nested same-type groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Criteria.Normalization;

internal class DnfConverter : FilterCriteriaVisitors.CriteriaOperatorVisitorBase {
    public override DevExpress.Data.Filtering.CriteriaOperator Visit (DevExpress.Data.Filtering.GroupOperator a) {
        DevExpress.Data.Filtering.CriteriaOperator b = CurrentOperand();

        if (b == null) {
            a.Accept (new Criteria.NegationPushdown.NegationNormalizer());
        }

        base.Visit (a);

        if (
            a.OperatorType == DevExpress.Data.Filtering.GroupOperatorType.And &&
            a.Operands.Any (IsOrGroup)
        ) {
            ExpandToDisjunction (a);
        }

        if (b == null) {
            a.Accept (new Criteria.GroupFlattening.NestedGroupFlattener());
        }

        return b;
    }

    private bool IsOrGroup (DevExpress.Data.Filtering.CriteriaOperator a) {
        DevExpress.Data.Filtering.GroupOperator b = a as DevExpress.Data.Filtering.GroupOperator;

        return b != null && b.OperatorType == DevExpress.Data.Filtering.GroupOperatorType.Or;
    }

    private void ExpandToDisjunction (DevExpress.Data.Filtering.GroupOperator a) {
        // One list of alternatives per operand: an Or group's operands, or the operand alone.
        IList<DevExpress.Data.Filtering.CriteriaOperatorCollection> b =
            CollectOperandAlternatives (a.Operands);

        a.Operands.Clear();

        a.OperatorType = DevExpress.Data.Filtering.GroupOperatorType.Or;

        // Number of combinations: And(Or(p, q), r, Or(s, t)) gives counts [2, 1, 2] and 2 * 1 * 2
        // = 4 new And groups, with operand instances shared between them rather than copied.
        int c = b
            .Select (i => i.Count)
            .Aggregate ((cl, c2) => cl * c2);

        int[] d =
            b.Select (i => i.Count)
            .ToArray();

        int[] e = new int[b.Count];

        for (int i = 0; i < c; i++) {
            a.Operands.Add (
                new DevExpress.Data.Filtering.GroupOperator (
                    DevExpress.Data.Filtering.GroupOperatorType.And,
                    b.Select ((collection, collectionIndex) => collection[e[collectionIndex]]).ToArray()
                )
            );

            AdvanceIndices (e, d);
        }

    }

    /// <summary>
    /// Odometer step with index 0 fastest: from [1, 0, 0] with limits [2, 1, 2], indices 0 and 1
    /// wrap to 0 and index 2 becomes 1, giving [0, 0, 1]; after the last combination every index is
    /// back at 0.
    /// </summary>
    private void AdvanceIndices (int[] a, int[] b) {
        bool c = true;

        for (int i = 0; i < a.Length; i++) {
            if (!c) {
                break;
            }

            a[i]++;

            c = a[i] == b[i];

            if (c) {
                a[i] = 0;
            }
        }
    }

    private IList<DevExpress.Data.Filtering.CriteriaOperatorCollection> CollectOperandAlternatives (DevExpress.Data.Filtering.CriteriaOperatorCollection a) {
        IList<DevExpress.Data.Filtering.CriteriaOperatorCollection> b = new List<DevExpress.Data.Filtering.CriteriaOperatorCollection> (a.Count);
        Criteria.OperandCollection.OperandCollectionVisitor c = new Criteria.OperandCollection.OperandCollectionVisitor();

        Array.ForEach (a.ToArray(), o => b.Add (o.Accept (c)));

        return b;
    }
}
