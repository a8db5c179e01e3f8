/*
 * Filter tree model that builds its tree from criteria through OpFilterControlNodesFactory and
 * hands out OpClauseNode and OpGroupNode, so clause operands keep their FilterOperand values. It
 * shares the base class's private labels map and puts an OpFilterControlLabelInfo in each entry.
 * The Refreshed event of that label rewrites operand texts that loaded late.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Filters.Controls;


using OpFilterControlLabelInfo = Priteno.Common.View.WinForms.Filters.Controls.OpFilterControlLabelInfo;
namespace Optima.Common.View.WinForms.Filters
{
	public class OpWinFilterTreeNodeModel : WinFilterTreeNodeModel
	{
		Dictionary<Node, FilterControlLabelInfo> labels;

		public OpWinFilterTreeNodeModel(OpFilterBuilderControl control) : base(control)
		{
			// The base keeps labels in a private field, read here by name; if that field is absent
			// or of another type, labels ends up null.
			object val = ReflectionHelper.GetField(typeof(WinFilterTreeNodeModel), this, "labels");
			this.labels = val as Dictionary<Node, FilterControlLabelInfo>;

		}

		public override ClauseNode CreateClauseNode()
		{
			OpClauseNode node = new OpClauseNode(this);
			return node;
		}

		public override GroupNode CreateGroupNode()
		{
			OpGroupNode node = new OpGroupNode(this);
			return node;
		}



		public void CreateTreeCore(CriteriaOperator criteria)
		{
			this.BeginUpdate();
			this.RootNode = null;
			var newNode = GetReturnValue(criteria);
			// A null tree, as from empty criteria, is replaced by a default clause only when
			// AllowCreateDefaultClause is set.
			if (this.AllowCreateDefaultClause && newNode == null)
				newNode = CreateCriteriaByDefaultProperty();
			// The root must be a group: a single clause result is placed inside a new group, and a
			// null result leaves an empty root group.
			this.RootNode = newNode as GroupNode;
			if (this.RootNode == null)
			{
				this.RootNode = this.CreateGroupNode(null);
				if (newNode != null)
					this.RootNode.AddNode(newNode);
			}
			//działa jak podświwtla wiersz filtra 
			this.FocusInfo = new FilterControlFocusInfo(this.RootNode, 0);
			this.EndUpdate(FilterChangedAction.AllChanged);
		}

        private Node GetReturnValue(CriteriaOperator a)
        {
            return (Node)CriteriaToTreeProcessor.GetTree(new OpFilterControlNodesFactory(this), a, null, false, false);
        }

        public override void OnVisualChange(FilterChangedActionInternal action, Node node)
		{
			// The base runs first, then the entry for the node is overwritten with an
			// OpFilterControlLabelInfo that is subscribed to Refreshed.
			base.OnVisualChange(action, node);
			switch (action)
			{
				case FilterChangedActionInternal.NodeAdded:
					var labelInfo = new OpFilterControlLabelInfo(node);
					labelInfo.Refreshed += LabelInfo_Refreshed;

					labels[node] = labelInfo;

					break;
				case FilterChangedActionInternal.NodeRemoved:
					if (node != null && labels.ContainsKey(node))
					{
						labels.Remove(node);
					}
					break;
				case FilterChangedActionInternal.AllChanged:
					// Clearing the map and then visiting every node from RootNode rebuilds the
					// whole map, each entry with its texts created at once.
					labels.Clear();
					Action<Node> visit = node1 =>
					{
						var info1 = new OpFilterControlLabelInfo(node1);
						info1.Refreshed += LabelInfo_Refreshed;
						
						info1.Clear();
						info1.CreateLabelInfoTexts();
						labels[node1] = info1;
					};
					this.RecursiveVisitor(RootNode, visit);
					break;
				case FilterChangedActionInternal.SurroundedByGroup:
				case FilterChangedActionInternal.ChildToggled:
				case FilterChangedActionInternal.NodeConverted:
				case FilterChangedActionInternal.NodeInverted:
				case FilterChangedActionInternal.NodeMoved:
				case FilterChangedActionInternal.NodeRemovedUp:
				default:

					break;
			}
		}

		protected override void ValidateAdditionalOperands(IClauseNode node)
		{
			base.ValidateAdditionalOperands(node);
			OpClauseNode filterNode = node as OpClauseNode;
			// Only OpClauseNode carries FilterOperands, so only that type is passed to
			// ForceFilterOperandsCount after base validation.
			if (filterNode != null)
				OpFilterControlHelper.ForceFilterOperandsCount(filterNode);
		}

		void LabelInfo_Refreshed(object sender, EventArgs e)
		{
			var info = sender as OpFilterControlLabelInfo;
			if (info != null)
			{
				//zmiana tekstów labeli w wierszach filtra 
				if (info.Owner is OpClauseNode)
				{
					var filterNode = (OpClauseNode)info.Owner;
					if (labels.ContainsKey(filterNode))
					{
						var fitlerInfo = labels[filterNode];
						//wyszukuje nawet puste filtry jak loading czy brak uprawnienia
						if (fitlerInfo.Texts.Count < filterNode.Operands.Count)
							return;
						int alloperandCount = filterNode.Operands.Count;
						for (int i = 0; i < alloperandCount; i++)
						{
							string text = filterNode.Operands[i].GetFullText();
							//była teksowa konwersja podczas loadingu wiec aktualizuje text tzn element nie wczytal sie na czas i trzoba zaktualizowac tekst
							if (!string.IsNullOrEmpty(text) && filterNode.Operands[i].NeedConversion)
							{
								int textPosition = CalculatePositionWithinInfo(i, alloperandCount, filterNode.Operation);
								fitlerInfo.Texts[textPosition].Text = text;
							}
						}
					}
				}
			}
		}

		private int CalculatePositionWithinInfo(int operandPosition, int totalOperandLength, ClauseType clause)
		{
			// Between and NotBetween with more than one operand start one slot later, and operands
			// take every second slot. For example, Between with two operands maps operand 0 to 5
			// and operand 1 to 7, while Equals maps operand 0 to 4.
			return (clause == ClauseType.Between || clause == ClauseType.NotBetween) && totalOperandLength > 1
				? 5 + 2*operandPosition
				: 4 + 2*operandPosition;
		}

	}
}
