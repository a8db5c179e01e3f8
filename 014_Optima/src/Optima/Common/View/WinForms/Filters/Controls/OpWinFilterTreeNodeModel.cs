/*
 * Extends the filter editor's tree model so that it builds its own clause and group nodes and
 * keeps clause label texts in step with operand text. The constructor takes the base class's
 * private label dictionary by reflection, and OnVisualChange then adds, removes or rebuilds
 * entries in it as nodes change. Each label info created here reports its refreshes back to the
 * model, which overwrites the shown operand texts of clauses whose operands need conversion.
 * CreateTreeCore rebuilds the whole tree from a criteria operator inside a BeginUpdate/EndUpdate
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;

using OpFilterControlLabelInfo = Priteno.Common.View.WinForms.Filters.Controls.OpFilterControlLabelInfo;
namespace Optima.Common.View.WinForms.Filters.Controls {
	public class OpWinFilterTreeNodeModel : WinFilterTreeNodeModel {
		private Dictionary<Node, FilterControlLabelInfo> labels;

		public OpWinFilterTreeNodeModel(OpFilterBuilderControl control)
			: base(control) {
			// The base class keeps its labels in a private field. Reading that field lets this
			// class replace and remove the entries the base class displays. If the result is not
			// that dictionary type, labels is null.
			object result = Optima.Common.Helpers.ReflectionHelper.GetField(typeof(WinFilterTreeNodeModel), this, "labels");
			labels = result as Dictionary<Node, FilterControlLabelInfo>;
		}

		public override ClauseNode CreateClauseNode() {
			return new OpClauseNode(this);
		}

		public override GroupNode CreateGroupNode() {
			return new OpGroupNode(this);
		}

		public void CreateTreeCore(CriteriaOperator criteria) {
			BeginUpdate();
			RootNode = null;
			Node node = OperandsToTree(criteria);
			// When there are no criteria, a default clause is created, provided the model allows
			// it.
			if(AllowCreateDefaultClause && node == null) {
				node = CreateCriteriaByDefaultProperty();
			}
			// The root must be a group. A single clause is wrapped in a new group, and when there
			// is no node an empty group is used.
			RootNode = node as GroupNode;

			if(RootNode == null) {
				RootNode = CreateGroupNode(null);
				if(node != null)
					RootNode.AddNode(node);
			}
			FocusInfo = new FilterControlFocusInfo(RootNode, 0);
			EndUpdate(FilterChangedAction.RebuildWholeTree);
		}
		Node OperandsToTree(CriteriaOperator op) {
			return (Node)CriteriaToTreeProcessor.GetTree(new OpFilterControlNodesFactory(this), op, null, false, false);
		}
		public override void OnVisualChange(FilterChangedActionInternal action, Node node) {
			base.OnVisualChange(action, node);
			switch(action) {
				case FilterChangedActionInternal.AddNode:
					OpFilterControlLabelInfo labelInfo = new OpFilterControlLabelInfo(node);
					labelInfo.Refreshed += OnFilterControlLabelInfo_Refreshed;
					// Assigning through the indexer replaces any label info already stored for the
					// node.
					labels[node] = labelInfo;
					break;
				case FilterChangedActionInternal.DeleteNode:
					if(node != null && labels.ContainsKey(node))
						labels.Remove(node);
					break;
				case FilterChangedActionInternal.Reset:
					labels.Clear();
					// Reset drops every label and recreates one for each node reached from the
					// root.
					Action<Node> act = CreateLabelInfo;
					RecursiveVisitor(RootNode, act);
					break;
			}
		}

		protected override void ValidateAdditionalOperands(IClauseNode node) {
			base.ValidateAdditionalOperands(node);
			if(node is OpClauseNode)
				OpFilterControlHelper.ForceFilterOperandsCount((OpClauseNode)node);
		}

		private void OnFilterControlLabelInfo_Refreshed(object sender, EventArgs e) {
			var filterControlLabelInfo = sender as OpFilterControlLabelInfo;
			if(filterControlLabelInfo != null) {
				if(filterControlLabelInfo.Owner is OpClauseNode) {
					var clauseNode = (OpClauseNode)filterControlLabelInfo.Owner;
					if(labels.ContainsKey(clauseNode)) {
						FilterControlLabelInfo info = labels[clauseNode];
						// Runs only when the label has at least one text for each operand.
						if(info.Texts.Count >= clauseNode.Operands.Count) {
							for(int i = 0, count = clauseNode.Operands.Count; i < count; i++) {
								String fullText = clauseNode.Operands[i].GetFullText();
								// Only operands that need conversion and have non-empty full text
								// replace the shown text.
								if(!String.IsNullOrEmpty(fullText) && clauseNode.Operands[i].NeedConversion) {
									int destinationIndex = GetFilterControlTextIndexByString(i, count, clauseNode.Operation);
									info.Texts[destinationIndex].Text = fullText;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Operand i maps to label text 2*i+4, or to 2*i+5 for Between and NotBetween with more
		/// than one operand. For a Between with two operands, texts 5 and 7 are replaced; for other
		/// operations, texts 4 and 6.
		/// </summary>
		private int GetFilterControlTextIndexByString(int destinationIndex, int count, ClauseType operation) {
			if(((operation == ClauseType.Between) || (operation == ClauseType.NotBetween)) && (count > 1))
				return 2 * destinationIndex + 5;
			else
				return 2 * destinationIndex + 4;
		}

		private void CreateLabelInfo(Node nd) {
			OpFilterControlLabelInfo labelInfo = new OpFilterControlLabelInfo(nd);
			labelInfo.Refreshed += OnFilterControlLabelInfo_Refreshed;
			// Unlike the AddNode path, the new label is cleared and its texts are built before it
			// is stored.
			labelInfo.Clear();
			labelInfo.CreateLabelInfoTexts();
			labels[nd] = labelInfo;
		}
	}
}
