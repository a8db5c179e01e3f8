// Stands in for DevExpress.XtraTreeList.Nodes.Operations: operations run over the tree's nodes by the nodes iterator, and the summary operations.
using System;
using System.Collections;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>An action run on each node the iterator visits.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
        public virtual bool NeedsVisitChildren(TreeListNode node) => true;
        public virtual bool CanContinueIteration(TreeListNode node) => true;
        public virtual bool NeedsFullIteration => true;
        public virtual void FinalizeOperation() { }
    }

    /// <summary>Walks nodes depth first and runs an operation on them.</summary>
    public class TreeListNodesIterator
    {
        public TreeListNodesIterator(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; }
        /// <summary>Runs the operation on every node of the tree.</summary>
        public virtual void DoOperation(TreeListOperation operation) => DoLocalOperation(operation, TreeList.Nodes);
        /// <summary>Runs the operation on a node and its descendants.</summary>
        public virtual void DoOperation(TreeListOperation operation, TreeListNode node)
        {
            if (operation == null || node == null) return;
            Visit(operation, node);
            operation.FinalizeOperation();
        }
        /// <summary>Runs the operation on the given nodes and their descendants.</summary>
        public virtual void DoLocalOperation(TreeListOperation operation, TreeListNodes nodes)
        {
            if (operation == null || nodes == null) return;
            foreach (TreeListNode n in nodes) if (!Visit(operation, n)) break;
            operation.FinalizeOperation();
        }
        public void DoLocalOperation(TreeListOperation operation, IEnumerable nodes)
        {
            if (operation == null || nodes == null) return;
            foreach (TreeListNode n in nodes) if (!Visit(operation, n)) break;
            operation.FinalizeOperation();
        }
        private static bool Visit(TreeListOperation operation, TreeListNode node)
        {
            if (!operation.CanContinueIteration(node)) return false;
            operation.Execute(node);
            if (node.HasNodesCollection && operation.NeedsVisitChildren(node))
                foreach (TreeListNode child in node.Nodes) if (!Visit(operation, child)) return false;
            return true;
        }
    }
}

namespace DevExpress.XtraTreeList
{
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.Nodes.Operations;

    /// <summary>Base of the summary operations: a column and a result.</summary>
    public abstract class TreeListOperationCalcSummary : TreeListOperation
    {
        protected TreeListOperationCalcSummary(TreeListColumn column) { Column = column; }
        protected TreeListOperationCalcSummary() { }
        public TreeListColumn Column { get; protected set; }
        public abstract object Result { get; }
        protected object GetValue(TreeListNode node) => node[Column];
    }

    public class TreeListOperationCalcSummaryCount : TreeListOperationCalcSummary
    {
        protected int fCount;
        public TreeListOperationCalcSummaryCount(TreeListColumn column) : base(column) { }
        public TreeListOperationCalcSummaryCount() { }
        public override void Execute(TreeListNode node) => fCount++;
        public override object Result => fCount;
    }

    public class TreeListOperationCalcSummarySum : TreeListOperationCalcSummary
    {
        protected decimal fSum;
        public TreeListOperationCalcSummarySum(TreeListColumn column) : base(column) { }
        public TreeListOperationCalcSummarySum() { }
        public override void Execute(TreeListNode node)
        {
            var v = GetValue(node);
            if (v == null || v is DBNull) return;
            try { fSum += Convert.ToDecimal(v); } catch (Exception) { }
        }
        public override object Result => fSum;
    }

    public class TreeListOperationCalcSummaryAverage : TreeListOperationCalcSummarySum
    {
        protected int fCount;
        public TreeListOperationCalcSummaryAverage(TreeListColumn column) : base(column) { }
        public TreeListOperationCalcSummaryAverage() { }
        public override void Execute(TreeListNode node)
        {
            var v = GetValue(node);
            if (v == null || v is DBNull) return;
            try { fSum += Convert.ToDecimal(v); fCount++; } catch (Exception) { }
        }
        public override object Result => fCount == 0 ? (object)null : fSum / fCount;
    }

    public class TreeListOperationCalcSummaryMinMax : TreeListOperationCalcSummary
    {
        protected object fResult;
        protected bool fIsMax;
        public TreeListOperationCalcSummaryMinMax(TreeListColumn column, bool isMax) : base(column) { fIsMax = isMax; }
        public TreeListOperationCalcSummaryMinMax() { }
        public override void Execute(TreeListNode node)
        {
            var v = GetValue(node);
            if (v == null || v is DBNull) return;
            if (fResult == null) { fResult = v; return; }
            int c = TreeList.CompareValues(v, fResult);
            if (fIsMax ? c > 0 : c < 0) fResult = v;
        }
        public override object Result => fResult;
    }
}
