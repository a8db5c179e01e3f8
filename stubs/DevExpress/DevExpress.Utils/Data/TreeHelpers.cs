// Stands in for the DevExpress.Data.Filtering.Helpers filter-tree pieces: node kinds and the conversion of a criteria tree into
// group/clause nodes built by a node factory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering.Helpers
{
    public enum GroupType { And, Or, NotAnd, NotOr }
    public enum ClauseType
    {
        Equals, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual, Between, NotBetween, Contains, DoesNotContain, BeginsWith, EndsWith,
        Like, NotLike, IsNull, IsNotNull, AnyOf, NoneOf, IsNullOrEmpty, IsNotNullOrEmpty, IsBeyondThisYear, IsLaterThisYear, IsLaterThisMonth,
        IsNextWeek, IsLaterThisWeek, IsTomorrow, IsToday, IsYesterday, IsEarlierThisWeek, IsLastWeek, IsEarlierThisMonth, IsEarlierThisYear, IsPriorThisYear
    }

    public interface INode { }
    public interface IGroupNode : INode { GroupType NodeType { get; } IList<INode> GetChildren(); }
    public interface IClauseNode : INode { ClauseType Operation { get; } OperandProperty FirstOperand { get; } IList<CriteriaOperator> AdditionalOperands { get; } }
    public interface IAggregateNode : IClauseNode { Aggregate Aggregate { get; } OperandProperty AggregateOperand { get; } INode AggregateCondition { get; } }

    public interface INodesFactory
    {
        IGroupNode Create(GroupType type, ICollection<INode> subNodes);
        IClauseNode Create(ClauseType type, OperandProperty firstOperand, ICollection<CriteriaOperator> operands);
    }
    public interface INodesFactoryEx : INodesFactory
    {
        IAggregateNode Create(OperandProperty firstOperand, Aggregate aggregate, OperandProperty aggregateOperand, ClauseType operation, ICollection<CriteriaOperator> operands, INode conditionNode);
    }

    /// <summary>Turns a criteria tree into nodes: groups for And/Or (Not groups for negated ones), clauses for comparisons on a property.</summary>
    public static partial class CriteriaToTreeProcessor
    {
        public static INode GetTree(INodesFactory factory, CriteriaOperator criteria, Stack<IClauseNode> skippedNodes) => GetTree(factory, criteria, skippedNodes, false, false);
        /// <summary>
        /// This stub ignores skippedNodes, collapseSimpleGroups and the last flag, so the stack is
        /// never filled and groups are never collapsed, whereas the DevExpress processor acts on
        /// them. Criteria with no case below give null and are left out of their parent group.
        /// </summary>
        public static INode GetTree(INodesFactory factory, CriteriaOperator criteria, Stack<IClauseNode> skippedNodes, bool collapseSimpleGroups, bool dummy)
        {
            if (ReferenceEquals(criteria, null)) return null;
            return Convert(factory, criteria, false);
        }

        private static INode Convert(INodesFactory f, CriteriaOperator op, bool negate)
        {
            switch (op)
            {
                case GroupOperator g:
                    var type = g.OperatorType == GroupOperatorType.And ? (negate ? GroupType.NotAnd : GroupType.And) : (negate ? GroupType.NotOr : GroupType.Or);
                    return f.Create(type, g.Operands.Where(o => !ReferenceEquals(o, null)).Select(o => Convert(f, o, false)).Where(n => n != null).ToList());
                case UnaryOperator u when u.OperatorType == UnaryOperatorType.Not:
                    if (u.Operand is GroupOperator || u.Operand is UnaryOperator nu && nu.OperatorType == UnaryOperatorType.Not) return Convert(f, u.Operand, !negate);
                    var inner = Convert(f, u.Operand, !negate);
                    if (inner is IClauseNode || inner is IGroupNode) return inner;
                    return f.Create(negate ? GroupType.And : GroupType.NotAnd, new List<INode> { inner });
                case UnaryOperator isNull when isNull.OperatorType == UnaryOperatorType.IsNull && isNull.Operand is OperandProperty p:
                    return f.Create(negate ? ClauseType.IsNotNull : ClauseType.IsNull, p, new List<CriteriaOperator>());
                case BinaryOperator b when b.LeftOperand is OperandProperty lp:
                    return f.Create(ClauseFor(b.OperatorType, negate), lp, new List<CriteriaOperator> { b.RightOperand });
                case BetweenOperator bt when bt.TestExpression is OperandProperty tp:
                    return f.Create(negate ? ClauseType.NotBetween : ClauseType.Between, tp, new List<CriteriaOperator> { bt.BeginExpression, bt.EndExpression });
                case InOperator io when io.LeftOperand is OperandProperty ip:
                    return f.Create(negate ? ClauseType.NoneOf : ClauseType.AnyOf, ip, io.Operands.ToList());
                case FunctionOperator fn when fn.Operands.Count > 0 && fn.Operands[0] is OperandProperty fp:
                    var rest = fn.Operands.Skip(1).ToList();
                    switch (fn.OperatorType)
                    {
                        case FunctionOperatorType.Contains: return f.Create(negate ? ClauseType.DoesNotContain : ClauseType.Contains, fp, rest);
                        case FunctionOperatorType.StartsWith: return f.Create(ClauseType.BeginsWith, fp, rest);
                        case FunctionOperatorType.EndsWith: return f.Create(ClauseType.EndsWith, fp, rest);
                        case FunctionOperatorType.IsNullOrEmpty: return f.Create(negate ? ClauseType.IsNotNullOrEmpty : ClauseType.IsNullOrEmpty, fp, rest);
                    }
                    break;
                case AggregateOperand ag when f is INodesFactoryEx fx:
                    var condition = ReferenceEquals(ag.Condition, null) ? null : Convert(f, ag.Condition, false);
                    return fx.Create(ag.CollectionProperty, ag.AggregateType, ag.AggregatedExpression as OperandProperty, ClauseType.Equals, new List<CriteriaOperator>(), condition);
            }
            return null;
        }

        private static ClauseType ClauseFor(BinaryOperatorType type, bool negate)
        {
            switch (type)
            {
                case BinaryOperatorType.Equal: return negate ? ClauseType.DoesNotEqual : ClauseType.Equals;
                case BinaryOperatorType.NotEqual: return negate ? ClauseType.Equals : ClauseType.DoesNotEqual;
                case BinaryOperatorType.Greater: return negate ? ClauseType.LessOrEqual : ClauseType.Greater;
                case BinaryOperatorType.GreaterOrEqual: return negate ? ClauseType.Less : ClauseType.GreaterOrEqual;
                case BinaryOperatorType.Less: return negate ? ClauseType.GreaterOrEqual : ClauseType.Less;
                case BinaryOperatorType.LessOrEqual: return negate ? ClauseType.Greater : ClauseType.LessOrEqual;
                case BinaryOperatorType.Like: return negate ? ClauseType.NotLike : ClauseType.Like;
                default: return ClauseType.Equals;
            }
        }

        /// <summary>The criteria a clause stands for.</summary>
        public static CriteriaOperator ToCriteria(ClauseType type, OperandProperty property, IList<CriteriaOperator> operands)
        {
            CriteriaOperator First() => operands.Count > 0 ? operands[0] : new OperandValue(null);
            CriteriaOperator Second() => operands.Count > 1 ? operands[1] : new OperandValue(null);
            switch (type)
            {
                case ClauseType.Equals: return new BinaryOperator(property, First(), BinaryOperatorType.Equal);
                case ClauseType.DoesNotEqual: return new BinaryOperator(property, First(), BinaryOperatorType.NotEqual);
                case ClauseType.Greater: return new BinaryOperator(property, First(), BinaryOperatorType.Greater);
                case ClauseType.GreaterOrEqual: return new BinaryOperator(property, First(), BinaryOperatorType.GreaterOrEqual);
                case ClauseType.Less: return new BinaryOperator(property, First(), BinaryOperatorType.Less);
                case ClauseType.LessOrEqual: return new BinaryOperator(property, First(), BinaryOperatorType.LessOrEqual);
                case ClauseType.Like: return new BinaryOperator(property, First(), BinaryOperatorType.Like);
                case ClauseType.NotLike: return new UnaryOperator(UnaryOperatorType.Not, new BinaryOperator(property, First(), BinaryOperatorType.Like));
                case ClauseType.Between: return new BetweenOperator(property, First(), Second());
                case ClauseType.NotBetween: return new UnaryOperator(UnaryOperatorType.Not, new BetweenOperator(property, First(), Second()));
                case ClauseType.Contains: return new FunctionOperator(FunctionOperatorType.Contains, property, First());
                case ClauseType.DoesNotContain: return new UnaryOperator(UnaryOperatorType.Not, new FunctionOperator(FunctionOperatorType.Contains, property, First()));
                case ClauseType.BeginsWith: return new FunctionOperator(FunctionOperatorType.StartsWith, property, First());
                case ClauseType.EndsWith: return new FunctionOperator(FunctionOperatorType.EndsWith, property, First());
                case ClauseType.IsNull: return new UnaryOperator(UnaryOperatorType.IsNull, property);
                case ClauseType.IsNotNull: return new UnaryOperator(UnaryOperatorType.Not, new UnaryOperator(UnaryOperatorType.IsNull, property));
                case ClauseType.IsNullOrEmpty: return new FunctionOperator(FunctionOperatorType.IsNullOrEmpty, property);
                case ClauseType.IsNotNullOrEmpty: return new UnaryOperator(UnaryOperatorType.Not, new FunctionOperator(FunctionOperatorType.IsNullOrEmpty, property));
                case ClauseType.AnyOf: return new InOperator(property, operands);
                case ClauseType.NoneOf: return new UnaryOperator(UnaryOperatorType.Not, new InOperator(property, operands));
                default: return new BinaryOperator(property, First(), BinaryOperatorType.Equal);
            }
        }
    }
}
