/*
 * Keeps a list of FilterOperand objects beside a DevExpress filter clause node and copies their
 * values into the node's AdditionalOperands when its elements are rebuilt. Operation and
 * field-name changes go through OpFilterControlHelper before the base handler runs.
 */
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using Optima.Common.Logic.Filters;
using Optima.Common.View.WinForms.Filters.Controls;
using DXNode = DevExpress.XtraEditors.Filtering.ClauseNode;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Filters 
{
    public class OpClauseNode : DXNode
    {
        private IList<FilterOperand> m_operands;

        public OpClauseNode(FilterTreeNodeModel model)
            : base(model)
        {
            m_operands = new List<FilterOperand>();
        }

        /// <summary>
        /// Returns the list itself, so callers add or remove operands in place.
        /// </summary>
        public IList<FilterOperand> Operands
        {
            get { return m_operands; }
        }

        protected override void NodeChanged(FilterChangedAction action, Node node)
        {
            if (action == FilterChangedAction.OperationChanged)
                OpFilterControlHelper.ForceFilterOperandsCount(this);
            if (action == FilterChangedAction.FieldNameChange)
            {
                OpFilterControlHelper.ClearFilterOperands(this);
                // Runs after the clear, so it works on the emptied operand list.
                OpFilterControlHelper.ForceFilterOperandsCount(this);
            }
            base.NodeChanged(action, node);
        }

        public override void RebuildElements()
        {
            OpFilterControlHelper.ForceFilterOperandsCount(this);
            // The same index j reads both Operands and AdditionalOperands, so AdditionalOperands
            // must hold at least Operands.Count entries.
            for (int i = Operands.Count ,j= 0; j < i; j++)
            {
                string vs = Operands[j].GetFullText();
                var text = AdditionalOperands[j] as OperandValue;
                if (text != null)
                {
                    if (!string.IsNullOrEmpty(vs))
                        text.Value = Operands[j].NeedConversion ? vs : (object)Operands[j].Value;
                    else
                    {
                        text.Value = null;
                    }
                }
            }
            base.RebuildElements();
        }
    }
}
