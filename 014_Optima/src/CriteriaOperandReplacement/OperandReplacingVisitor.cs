/*
 * Removes a unary operator from a DevExpress criteria tree by putting its operand in its place
 * inside the operator that holds it directly. The caller passes the visitor to that parent's
 * Accept; each Visit edits the parent in place without descending, and leaf operands are left
 * unchanged.
 */
using System;
using DevExpress.Data.Filtering;
using Optima.Common.Helpers;

namespace CriteriaOperandReplacement
{
    internal class OperandReplacingVisitor : IClientCriteriaVisitor
    {
        private readonly UnaryOperator _childOperator;
        private readonly CriteriaOperator _gchildOperator;

        public OperandReplacingVisitor(UnaryOperator childOperator)
        {
            _childOperator = childOperator;
            // The operand is read once here, so the replacement is fixed at construction.
            _gchildOperator = childOperator.Operand;
        }

        public void Visit(BetweenOperator theOperator)
        {
            // Slots are tried in the order begin, end, test, and only the first match is replaced.
            if (theOperator.BeginExpression == _childOperator)
                theOperator.BeginExpression = _gchildOperator;
            else if (theOperator.EndExpression == _childOperator)
                theOperator.EndExpression = _gchildOperator;
            else if (theOperator.TestExpression == _childOperator)
                theOperator.TestExpression = _gchildOperator;
        }

        public void Visit(BinaryOperator theOperator)
        {
            if (theOperator.LeftOperand == _childOperator)
                theOperator.LeftOperand = _gchildOperator;
            else if (theOperator.RightOperand == _childOperator)
                theOperator.RightOperand = _gchildOperator;
        }

        public void Visit(UnaryOperator theOperator)
        {
            if (theOperator.Operand == _childOperator)
                theOperator.Operand = _gchildOperator;
        }

        public void Visit(InOperator theOperator)
        {
            // The left operand takes precedence; the value list is searched only when it does not
            // match.
            if (theOperator.LeftOperand == _childOperator)
                theOperator.LeftOperand = _gchildOperator;
            else
                ReplaceOperand(theOperator.Operands);
        }

        private void ReplaceOperand(CriteriaOperatorCollection col)
        {
            // Only the first match is replaced; IndexOf gives -1 when absent, outside 0 to Count -
            // 1, and an empty collection's range 0 to -1 admits nothing.
            int ind = col.IndexOf(_childOperator);
            if (ind.IsBetween(0, col.Count - 1))
                col[ind] = _gchildOperator;
        }

        //works for GroupOperator and FunctionOperator
        public void Visit(GroupOperator theOperator)
        {
            ReplaceOperand(theOperator.Operands);
        }

        public void Visit(OperandValue theOperand)
        {
        }

        //works for GroupOperator and FunctionOperator
        public void Visit(FunctionOperator theOperator)
        {
            ReplaceOperand(theOperator.Operands);
        }


        public void Visit(AggregateOperand theOperand)
        {
        }

        public void Visit(OperandProperty theOperand)
        {
        }

        public void Visit(JoinOperand theOperand)
        {
        }
    }
}
