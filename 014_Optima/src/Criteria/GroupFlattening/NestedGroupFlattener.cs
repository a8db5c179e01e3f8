/*
 * Merges a group into its enclosing group when both share an operator type, so And(x, And(y, z),
 * w) becomes And(x, w, y, z), then visits the moved operands so deeper same-type levels merge too.
 */
using System;

namespace Criteria.GroupFlattening;

internal class NestedGroupFlattener : FilterCriteriaVisitors.CriteriaOperatorVisitorBase {
    public override DevExpress.Data.Filtering.CriteriaOperator Visit (DevExpress.Data.Filtering.GroupOperator a) {
        DevExpress.Data.Filtering.GroupOperator b =
            CurrentOperand() as DevExpress.Data.Filtering.GroupOperator;

        if (b != null && b.OperatorType == a.OperatorType) {
            b.Operands.Remove (a);

            b.Operands.AddRange (a.Operands);

            return VisitChildren (
                b,
                () => Array.ForEach (
                    a.Operands.ToArray(),
                    o => o.Accept (this)
                ),
                false
            );
        }

        return base.Visit (a);
    }
}
