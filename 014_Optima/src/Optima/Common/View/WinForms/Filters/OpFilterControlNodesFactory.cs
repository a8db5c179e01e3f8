/*
 * Builds DevExpress filter tree nodes for CriteriaToTreeProcessor from pieces of criteria,
 * creating each node through the FilterTreeNodeModel passed in, so the model's own node subclasses
 * are used. Every Create call wraps node creation in Model.BeginUpdate and EndUpdate. Clause and
 * aggregate nodes share SetClauseNodeValues, which also fills the parallel FilterOperand list that
 * OpClauseNode keeps.
 */
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using Optima.Common.Helpers;
using Optima.Common.Logic.Filters;
using DevExpress.XtraEditors.Filtering;
using DevExpress.Data.Filtering.Helpers;
using System.Collections;

namespace Optima.Common.View.WinForms.Filters
{
	public class OpFilterControlNodesFactory : INodesFactoryEx
	{
		readonly FilterTreeNodeModel filterTreeModel;
		public OpFilterControlNodesFactory(FilterTreeNodeModel model)
		{
			this.filterTreeModel = model;
			
		}
		public IGroupNode Create(GroupType type, ICollection<INode> subNodes)
		{
			// EndUpdate sits in finally so the model's update nesting stays balanced even if the
			// cast or AddNode throws.
			try
			{
				Model.BeginUpdate();
				// The cast expects the model's CreateGroupNode to return a GroupNode subclass;
				// OpWinFilterTreeNodeModel returns OpGroupNode.
				GroupNode group = (GroupNode)Model.CreateGroupNode();
				group.NodeType = type;
				foreach (INode node in subNodes)
					group.AddNode(node);
				return group;
			}
			finally
			{
				Model.EndUpdate();
			}
		}
		public IClauseNode Create(ClauseType type, OperandProperty firstOperand, ICollection<CriteriaOperator> operands)
		{
			try
			{
				Model.BeginUpdate();
				ClauseNode clause = Model.CreateClauseNode();
				SetClauseNodeValues(clause, type, firstOperand, operands);
				return clause;
			}
			finally
			{
				Model.EndUpdate();
			}
		}

		public IAggregateNode Create(OperandProperty firstOperand, Aggregate aggregate, 
			OperandProperty aggregateOperand, ClauseType operation, ICollection<CriteriaOperator> 
			operands, INode conditionNode)
		{
			try
			{
				Model.BeginUpdate();
				AggregateNode aggregateNode = Model.CreateAggregateNode();
				SetClauseNodeValues(aggregateNode, operation, firstOperand, operands);
				aggregateNode.Aggregate = aggregate;
				aggregateNode.AggregateOperand = aggregateOperand;
				// The aggregate condition must be a group: a lone clause is wrapped in an And
				// group, and a null condition becomes an empty And group. The nested Create call
				// opens a second BeginUpdate inside this one.
				if (!(conditionNode is IGroupNode))
				{
					ICollection<INode> nodes = new List<INode>();
					if (conditionNode != null)
						nodes.Add(conditionNode);
					conditionNode = Create(GroupType.And, nodes);
				}
				aggregateNode.AggregateCondition = conditionNode;
				return aggregateNode;
			}
			finally
			{
				Model.EndUpdate();
			}
		}
        protected void SetClauseNodeValues(ClauseNode node, ClauseType type, OperandProperty firstOperand, ICollection<CriteriaOperator> operands)
		{
			node.Operation = type;
			node.FirstOperand = firstOperand;
			// A null operands collection leaves both operand lists untouched.
			if (operands != null) {
				foreach(CriteriaOperator operand in operands)
				{
					// Each operand gets exactly one FilterOperand, added in the same order, so
					// Operands entry i pairs with AdditionalOperands entry i; non-values and null
					// or DBNull values get an empty FilterOperand.
					node.AdditionalOperands.Add(operand);
					OperandValue val = operand as OperandValue;
					FilterOperand filterOperand = null;
					if (val != null && !val.Value.IsNullOrDBNull()) {
						//odwoluje sie do Parse z FilterOperand
						filterOperand = FilterOperand.Parse(val.LegacyToString());
					}
					else {
						filterOperand = new FilterOperand();
					}
					// Only OpClauseNode instances, as OpWinFilterTreeNodeModel creates, keep
					// the FilterOperand values.
					var filterLogic = node as OpClauseNode;
					if (filterLogic != null)
						filterLogic.Operands.Add(filterOperand);
				}
			}

		}
		protected FilterTreeNodeModel Model
		{
			get { return this.filterTreeModel; }
		}
	}
}
