/*
 * Walks DevExpress criteria trees depth-first and keeps track of the operators above the node
 * being visited; it also resizes the operand lists of filter clause nodes. Every Visit overload
 * goes through VisitChildren. That method reads the current parent from a stack, pushes the node,
 * runs the child visits and then pops it. As a result, each Visit returns the operator that
 * contains the visited node, or null at the root. Subclasses override single Visit methods and
 * call CurrentOperand to learn their context. The static helper matches a clause node's operand
 * count to its additional-operand count, and the view-info class only passes its owner to the
 * base.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraLayout;
using FilterCriteriaVisitors;
using Optima.Common.Logic.Filters;
using Optima.Common.View.WinForms.Filters.Controls;
using Optima.Common.View.WinForms.Lookups;

namespace FilterCriteriaVisitors
{
    internal abstract class CriteriaOperatorVisitorBase : IClientCriteriaVisitor<CriteriaOperator>, ICriteriaVisitor<CriteriaOperator>
    {
        /// <summary>
        /// Ancestors of the node being visited, innermost on top; VisitChildren pairs each push
        /// with a pop.
        /// </summary>
        private readonly Stack<CriteriaOperator> operatorStack;

        #region IClientCriteriaVisitor Members

        public virtual CriteriaOperator Visit(BetweenOperator theOperator)
        {
            // Children are visited in the order test, begin, end. The values returned by their
            // Accept calls are discarded, as in the other overloads.
            return VisitChildren(theOperator, () =>
            {
                theOperator.TestExpression.Accept(this);
                theOperator.BeginExpression.Accept(this);
                theOperator.EndExpression.Accept(this);
            });
        }

        public virtual CriteriaOperator Visit(BinaryOperator theOperator)
        {
            return VisitChildren(theOperator, () =>
            {
                theOperator.LeftOperand.Accept(this);
                theOperator.RightOperand.Accept(this);
            });
        }

        public virtual CriteriaOperator Visit(UnaryOperator theOperator)
        {
            return VisitChildren(theOperator, () => theOperator.Operand.Accept(this));
        }

        public virtual CriteriaOperator Visit(InOperator theOperator)
        {
            return VisitChildren(theOperator, () =>
            {
                theOperator.LeftOperand.Accept(this);
                Array.ForEach(theOperator.Operands.ToArray(), o => o.Accept(this));
            });
        }

        public virtual CriteriaOperator Visit(GroupOperator theOperator)
        {
            return VisitChildren(theOperator, () => Array.ForEach(theOperator.Operands.ToArray(), o => o.Accept(this)));
        }

        public virtual CriteriaOperator Visit(OperandValue theOperand)
        {
            // Leaf nodes pass no action, so the only work is the parent lookup together with the
            // push and pop.
            return VisitChildren(theOperand, null);
        }

        public virtual CriteriaOperator Visit(FunctionOperator theOperator)
        {
            return VisitChildren(theOperator, () => Array.ForEach(theOperator.Operands.ToArray(), o => o.Accept(this)));
        }

        public virtual CriteriaOperator Visit(AggregateOperand operand)
        {
            return VisitChildren(operand, () =>
            {
                // The aggregated expression and the condition may each be null, so each one is
                // checked before it is visited.
                if (!ReferenceEquals(operand.AggregatedExpression, null))
                {
                    operand.AggregatedExpression.Accept(this);
                }
                if (!ReferenceEquals(operand.Condition, null))
                {
                    operand.Condition.Accept(this);
                }
            });
        }

        public virtual CriteriaOperator Visit(OperandProperty theOperand)
        {
            return VisitChildren(theOperand, null);
        }

        public virtual CriteriaOperator Visit(JoinOperand operand)
        {
            return VisitChildren(operand, () =>
            {
                if (!ReferenceEquals(operand.AggregatedExpression, null))
                {
                    operand.AggregatedExpression.Accept(this);
                }
                // Unlike the aggregate case, the join condition is visited without a null check.
                operand.Condition.Accept(this);
            });
        }

        #endregion

        public virtual CriteriaOperator VisitChildren(CriteriaOperator theOperator, Action action)
        {
            return VisitChildren(theOperator, action, true);
        }

        public virtual CriteriaOperator VisitChildren(CriteriaOperator theOperator, Action action, bool useThisWhenNull)
        {
            // Read before the push, so the value returned is the parent of theOperator, not
            // theOperator itself.
            var result = CurrentOperand();
            // When the flag is false, nothing is pushed, and the children see the same parent as
            // this node.
            if (useThisWhenNull)
            {
                operatorStack.Push(theOperator);
            }
            if (action != null)
            {
                action();
            }
            if (useThisWhenNull)
            {
                operatorStack.Pop();
            }
            return result;
        }

        protected CriteriaOperator CurrentOperand()
        {
            // Null when the stack is empty, that is, while visiting the root or when no visit is
            // under way.
            return operatorStack.Count > 0 ? operatorStack.Peek() : null;
        }

        protected CriteriaOperatorVisitorBase()
        {
            operatorStack = new Stack<CriteriaOperator>();
        }
    }
}

namespace Optima.Common.View.WinForms.Filters.Controls
{
    public static class OpFilterControlHelper
    {
        /// <summary>
        /// Trims or pads Operands to match AdditionalOperands.Count. With 2 additional operands and
        /// 3 operands, the last operand is removed. With 2 additional operands and 0 operands, two
        /// new FilterOperand objects are appended. Because changes happen only at the end, the
        /// leading operands keep their values.
        /// </summary>
        public static void ForceFilterOperandsCount(OpClauseNode node)
        {
            int operandsCount = node.AdditionalOperands.Count;
            while (node.Operands.Count > operandsCount)
            {
                node.Operands.RemoveAt(node.Operands.Count - 1);
            }
            while (node.Operands.Count < operandsCount)
            {
                node.Operands.Add(new FilterOperand());
            }
        }

        public static void ClearFilterOperands(OpClauseNode node)
        {
            // Leaves the list empty whatever AdditionalOperands contains.
            node.Operands.Clear();
        }
    }

    public class OpFilterControlViewInfo : FilterControlViewInfo
    {
        public OpFilterControlViewInfo(FilterControl owner)
            : base(owner)
        {
        }
    }
}
