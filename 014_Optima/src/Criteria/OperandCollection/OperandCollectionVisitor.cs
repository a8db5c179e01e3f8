/*
 * Lists the alternatives each operand offers when an And group is distributed. An Or group yields
 * its operands, and every other node yields a single-element collection holding just itself.
 * DnfConverter takes one entry from each operand's list to build each new conjunction.
 */
namespace Criteria.OperandCollection;

internal class OperandCollectionVisitor : DevExpress.Data.Filtering.IClientCriteriaVisitor<DevExpress.Data.Filtering.CriteriaOperatorCollection> {
    /// <summary>
    /// A non-group node is one alternative on its own; the same pattern repeats for each node kind
    /// below.
    /// </summary>
    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.BetweenOperator a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

        b.Add (a);

        return b;
    }

    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.BinaryOperator a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

        b.Add (a);

        return b;
    }

    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.UnaryOperator a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

        b.Add (a);

        return b;
    }

    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.InOperator a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

        b.Add (a);

        return b;
    }

    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.GroupOperator a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b;

        // And groups are kept whole as one alternative, so only Or groups directly under the And
        // being expanded are distributed.
        if (a.OperatorType != DevExpress.Data.Filtering.GroupOperatorType.Or) {
            b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

            b.Add (a);
        }
        else {
            // Returns the group's own Operands collection, not a copy, so adding to or removing
            // from the result changes the Or group.
            b = a.Operands;
        }

        return b;
    }

    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.OperandValue a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

        b.Add (a);

        return b;
    }

    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.FunctionOperator a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

        b.Add (a);

        return b;
    }

    /// <summary>
    /// An aggregate counts as one alternative even if its condition contains an Or, since only the
    /// direct operand is inspected.
    /// </summary>
    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.AggregateOperand a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

        b.Add (a);

        return b;
    }

    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.OperandProperty a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

        b.Add (a);

        return b;
    }

    /// <summary>
    /// Like aggregates, a join is never split into alternatives.
    /// </summary>
    public DevExpress.Data.Filtering.CriteriaOperatorCollection Visit (DevExpress.Data.Filtering.JoinOperand a) {
        DevExpress.Data.Filtering.CriteriaOperatorCollection b = new DevExpress.Data.Filtering.CriteriaOperatorCollection();

        b.Add (a);

        return b;
    }
}
