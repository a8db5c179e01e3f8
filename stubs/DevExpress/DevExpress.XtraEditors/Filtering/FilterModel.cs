// Stands in for DevExpress.XtraEditors.Filtering: the filter tree a filter editor edits (groups and clauses), built from and
// turned back into a criteria tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Filtering;

    public partial class FilterChangedEventArgs : EventArgs
    {
        public FilterChangedEventArgs(DevExpress.XtraEditors.Filtering.FilterChangedAction action, Node node) { Action = action; CurrentNode = node; }
        public DevExpress.XtraEditors.Filtering.FilterChangedAction Action { get; }
        public Node CurrentNode { get; }
    }
    public delegate void FilterChangedEventHandler(object sender, FilterChangedEventArgs e);

}

namespace DevExpress.XtraEditors.Filtering
{
    public enum FilterChangedAction { AddNode, RemoveNode, FieldNameChange, OperationChanged, ValueChanged, AllChanged, ClearAll, RebuildWholeTree, GroupTypeChanged, AggregateOperationChanged, AggregatePropertyChanged }
    public enum FilterChangedActionInternal { NodeAdded, NodeRemoved, AllChanged, AddNode, DeleteNode, Reset, SurroundedByGroup, ChildToggled, NodeConverted, NodeInverted, NodeMoved, NodeRemovedUp }
    public enum ElementType { None, Property, Operation, Value, Group, NodeAction, NodeRemove, NodeAdd, CollectionAction, AggregateOperation, AggregateProperty, FieldAction, ItemCollection }

    /// <summary>A node of the filter tree.</summary>
    public abstract partial class Node : INode
    {
        protected Node(FilterTreeNodeModel model) { Model = model; }
        public FilterTreeNodeModel Model { get; }
        public GroupNode ParentNode { get; internal set; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public object Tag { get; set; }
        public abstract CriteriaOperator ToCriteria();
        /// <summary>The properties a clause of this node may filter on (the filter editor's columns).</summary>
        public System.Collections.IEnumerable FilterProperties => Model?.FilterProperties ?? new object[0];
        public virtual void RebuildElements() { }
        protected virtual void NodeChanged(FilterChangedAction action, Node node) => Model?.OnNodeChanged(action, node);
        internal void RaiseNodeChanged(FilterChangedAction action) => NodeChanged(action, this);
        public override string ToString() => CriteriaOperator.ToString(ToCriteria());
    }

    public partial class GroupNode : Node, IGroupNode
    {
        private GroupType nodeType = GroupType.And;
        public GroupNode(FilterTreeNodeModel model) : base(model) { }
        public GroupType NodeType { get => nodeType; set { nodeType = value; RaiseNodeChanged(FilterChangedAction.GroupTypeChanged); } }
        public IList<Node> SubNodes { get; } = new List<Node>();
        public IList<INode> GetChildren() => SubNodes.Cast<INode>().ToList();
        public void AddNode(INode node)
        {
            if (!(node is Node n)) return;
            n.ParentNode?.SubNodes.Remove(n);
            n.ParentNode = this;
            SubNodes.Add(n);
            Model?.OnVisualChange(FilterChangedActionInternal.NodeAdded, n);
        }
        public void RemoveNode(Node node)
        {
            if (!SubNodes.Remove(node)) return;
            node.ParentNode = null;
            Model?.OnVisualChange(FilterChangedActionInternal.NodeRemoved, node);
        }
        public override CriteriaOperator ToCriteria()
        {
            var ops = SubNodes.Select(n => n.ToCriteria()).Where(c => !ReferenceEquals(c, null)).ToList();
            var group = GroupOperator.Combine(nodeType == GroupType.And || nodeType == GroupType.NotAnd ? GroupOperatorType.And : GroupOperatorType.Or, ops);
            if (ReferenceEquals(group, null)) return null;
            return nodeType == GroupType.NotAnd || nodeType == GroupType.NotOr ? new UnaryOperator(UnaryOperatorType.Not, group) : group;
        }
    }

    public partial class ClauseNode : Node, IClauseNode
    {
        private ClauseType operation = ClauseType.Equals;
        private OperandProperty firstOperand = new OperandProperty(string.Empty);

        public ClauseNode(FilterTreeNodeModel model) : base(model) { }
        public ClauseType Operation { get => operation; set { if (operation == value) return; operation = value; RaiseNodeChanged(FilterChangedAction.OperationChanged); } }
        public OperandProperty FirstOperand { get => firstOperand; set { firstOperand = value ?? new OperandProperty(string.Empty); RaiseNodeChanged(FilterChangedAction.FieldNameChange); } }
        public CriteriaOperatorCollection AdditionalOperands { get; } = new CriteriaOperatorCollection();
        IList<CriteriaOperator> IClauseNode.AdditionalOperands => AdditionalOperands;
        public override CriteriaOperator ToCriteria() =>
            string.IsNullOrEmpty(firstOperand?.PropertyName) ? null : CriteriaToTreeProcessor.ToCriteria(operation, firstOperand, AdditionalOperands);
    }

    public partial class AggregateNode : ClauseNode, IAggregateNode
    {
        public AggregateNode(FilterTreeNodeModel model) : base(model) { }
        public Aggregate Aggregate { get; set; }
        public OperandProperty AggregateOperand { get; set; }
        public INode AggregateCondition { get; set; }
        /// <summary>
        /// In this stub, Operation and AdditionalOperands do not enter the result, so a clause that
        /// compares an aggregate with a value comes back as the bare aggregate; DevExpress's
        /// AggregateNode builds that comparison.
        /// </summary>
        public override CriteriaOperator ToCriteria() =>
            new AggregateOperand(FirstOperand, AggregateOperand, Aggregate, (AggregateCondition as Node)?.ToCriteria());
    }

    /// <summary>The focused part of the filter: a node and the index of its element (0 property, 1 operation, 2.. values).</summary>
    public partial class FilterControlFocusInfo
    {
        public FilterControlFocusInfo(Node node, int elementIndex) { Node = node; ElementIndex = elementIndex; }
        public Node Node { get; }
        public int ElementIndex { get; }
        public override bool Equals(object obj) => obj is FilterControlFocusInfo o && o.Node == Node && o.ElementIndex == ElementIndex;
        public override int GetHashCode() => (Node?.GetHashCode() ?? 0) ^ ElementIndex;
        public static bool operator ==(FilterControlFocusInfo a, FilterControlFocusInfo b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        public static bool operator !=(FilterControlFocusInfo a, FilterControlFocusInfo b) => !(a == b);
    }

    /// <summary>An element of a node the user edits (its property, operation or a value).</summary>
    public partial class NodeEditableElement
    {
        public NodeEditableElement(Node node, ElementType elementType, int index) { Node = node; ElementType = elementType; Index = index; }
        public Node Node { get; }
        public ElementType ElementType { get; }
        public int Index { get; }
        public FilterControlFocusInfo CreateFocusInfo() => new FilterControlFocusInfo(Node, Index);
    }

    public static class LabelInfoHelper
    {
        /// <summary>Where the editor of a label's element goes: the label's bounds.</summary>
        public static System.Drawing.Rectangle GetEditorBoundsByElement(FilterLabelInfoTextViewInfo viewInfo) => viewInfo?.Bounds ?? System.Drawing.Rectangle.Empty;
    }

    /// <summary>Builds nodes of the model (the default factory the tree is read with).</summary>
    public partial class FilterTreeNodesFactory : INodesFactoryEx
    {
        private readonly FilterTreeNodeModel model;
        public FilterTreeNodesFactory(FilterTreeNodeModel model) { this.model = model; }
        public IGroupNode Create(GroupType type, ICollection<INode> subNodes)
        {
            var g = model.CreateGroupNode();
            g.NodeType = type;
            foreach (var n in subNodes) g.AddNode(n);
            return g;
        }
        public IClauseNode Create(ClauseType type, OperandProperty firstOperand, ICollection<CriteriaOperator> operands)
        {
            var c = model.CreateClauseNode();
            c.Operation = type; c.FirstOperand = firstOperand;
            if (operands != null) c.AdditionalOperands.AddRange(operands);
            return c;
        }
        public IAggregateNode Create(OperandProperty firstOperand, Aggregate aggregate, OperandProperty aggregateOperand, ClauseType operation, ICollection<CriteriaOperator> operands, INode conditionNode)
        {
            var a = model.CreateAggregateNode();
            a.FirstOperand = firstOperand; a.Aggregate = aggregate; a.AggregateOperand = aggregateOperand; a.Operation = operation; a.AggregateCondition = conditionNode;
            if (operands != null) a.AdditionalOperands.AddRange(operands);
            return a;
        }
    }

    /// <summary>The filter tree: a root group, built from criteria and read back as criteria.</summary>
    public partial class FilterTreeNodeModel
    {
        private GroupNode rootNode;
        private int updateCount;

        public GroupNode RootNode { get => rootNode; set { rootNode = value; if (value != null) value.ParentNode = null; } }
        public FilterControlFocusInfo FocusInfo { get; set; }
        public virtual System.Collections.IEnumerable FilterProperties => new object[0];
        public bool AllowCreateDefaultClause { get; set; }
        public string DefaultPropertyName { get; set; }
        public bool IsUpdateLocked => updateCount > 0;
        public CriteriaOperator FilterCriteria { get => rootNode?.ToCriteria(); set => CreateTree(value); }

        public event FilterChangedEventHandler FilterChanged;

        public virtual ClauseNode CreateClauseNode() => new ClauseNode(this);
        public virtual GroupNode CreateGroupNode() => new GroupNode(this);
        public GroupNode CreateGroupNode(GroupNode parent) { var g = CreateGroupNode(); parent?.AddNode(g); return g; }
        public virtual AggregateNode CreateAggregateNode() => new AggregateNode(this);
        public virtual INodesFactory CreateNodesFactory() => new FilterTreeNodesFactory(this);

        public virtual Node CreateCriteriaByDefaultProperty()
        {
            if (string.IsNullOrEmpty(DefaultPropertyName)) return null;
            var c = CreateClauseNode();
            c.FirstOperand = new OperandProperty(DefaultPropertyName);
            return c;
        }

        /// <summary>Rebuilds the tree from criteria.</summary>
        public virtual void CreateTree(CriteriaOperator criteria)
        {
            BeginUpdate();
            var node = CriteriaToTreeProcessor.GetTree(CreateNodesFactory(), criteria, null, false, false) as Node;
            if (node == null && AllowCreateDefaultClause) node = CreateCriteriaByDefaultProperty();
            RootNode = node as GroupNode;
            if (RootNode == null)
            {
                RootNode = CreateGroupNode();
                if (node != null) RootNode.AddNode(node);
            }
            FocusInfo = new FilterControlFocusInfo(RootNode, 0);
            EndUpdate(FilterChangedAction.AllChanged);
        }

        public void BeginUpdate() => updateCount++;
        public void EndUpdate() => EndUpdate(FilterChangedAction.AllChanged);
        /// <summary>Rebuilds the elements of every node.</summary>
        public void RebuildElements() => RecursiveVisitor(RootNode, n => n.RebuildElements());
        public void EndUpdate(FilterChangedAction action)
        {
            if (updateCount > 0) updateCount--;
            if (updateCount == 0) { OnVisualChange(FilterChangedActionInternal.AllChanged, rootNode); RaiseFilterChanged(new FilterChangedEventArgs(action, rootNode)); }
        }

        public virtual void OnVisualChange(FilterChangedActionInternal action, Node node) { }
        internal void OnNodeChanged(FilterChangedAction action, Node node)
        {
            if (node is IClauseNode c && (action == FilterChangedAction.OperationChanged || action == FilterChangedAction.FieldNameChange)) ValidateAdditionalOperands(c);
            if (!IsUpdateLocked) RaiseFilterChanged(new FilterChangedEventArgs(action, node));
        }
        protected virtual void ValidateAdditionalOperands(IClauseNode node)
        {
            if (!(node is ClauseNode c)) return;
            int need = c.Operation == ClauseType.Between || c.Operation == ClauseType.NotBetween ? 2
                : c.Operation == ClauseType.IsNull || c.Operation == ClauseType.IsNotNull || c.Operation == ClauseType.IsNullOrEmpty || c.Operation == ClauseType.IsNotNullOrEmpty ? 0
                : c.Operation == ClauseType.AnyOf || c.Operation == ClauseType.NoneOf ? Math.Max(1, c.AdditionalOperands.Count) : 1;
            while (c.AdditionalOperands.Count < need) c.AdditionalOperands.Add(new OperandValue(null));
            while (c.AdditionalOperands.Count > need) c.AdditionalOperands.RemoveAt(c.AdditionalOperands.Count - 1);
        }
        public virtual void RaiseFilterChanged(FilterChangedEventArgs e) => FilterChanged?.Invoke(this, e);

        /// <summary>Calls the action for the node and every node under it.</summary>
        public void RecursiveVisitor(Node node, Action<Node> action)
        {
            if (node == null) return;
            action(node);
            if (node is GroupNode g) foreach (var n in g.SubNodes.ToList()) RecursiveVisitor(n, action);
        }
    }

    /// <summary>The model of a FilterControl: keeps the label info of each node.</summary>
    public partial class WinFilterTreeNodeModel : FilterTreeNodeModel
    {
        private readonly Dictionary<Node, FilterControlLabelInfo> labels = new Dictionary<Node, FilterControlLabelInfo>();
        public WinFilterTreeNodeModel(FilterControl control) { Control = control; }
        public FilterControl Control { get; }
        public override System.Collections.IEnumerable FilterProperties => Control?.FilterColumns ?? base.FilterProperties;
        /// <summary>The label texts of a node.</summary>
        public FilterControlLabelInfo this[Node node] => GetLabelInfo(node);
        public override void OnVisualChange(FilterChangedActionInternal action, Node node)
        {
            if (action == FilterChangedActionInternal.NodeAdded && node != null) labels[node] = new FilterControlLabelInfo(node);
            else if (action == FilterChangedActionInternal.NodeRemoved && node != null) labels.Remove(node);
            else if (action == FilterChangedActionInternal.AllChanged) { labels.Clear(); RecursiveVisitor(RootNode, n => labels[n] = new FilterControlLabelInfo(n)); }
            Control?.OnModelChanged();
        }
        internal FilterControlLabelInfo GetLabelInfo(Node node) => node != null && labels.TryGetValue(node, out var l) ? l : null;
    }

    public partial class FilterLabelInfoTextViewInfo
    {
        public FilterLabelInfoTextViewInfo(string text) { Text = text; InfoText = new FilterLabelInfoText(text); }
        public FilterLabelInfoText InfoText { get; }
        public string Text { get; set; }
        public System.Drawing.Rectangle Bounds { get; set; }
        public object Tag { get; set; }
        public ElementType ElementType { get; set; }
    }

    public partial class FilterLabelInfoText
    {
        public FilterLabelInfoText(string text) { Text = text; }
        public string Text { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>The text parts a node is shown with (property, operation, values).</summary>
    public partial class FilterControlLabelInfo
    {
        public FilterControlLabelInfo(Node node) { Owner = node; CreateLabelInfoTexts(); }
        public Node Owner { get; }
        public List<FilterLabelInfoText> Texts { get; } = new List<FilterLabelInfoText>();
        public List<FilterLabelInfoTextViewInfo> ViewInfo { get; } = new List<FilterLabelInfoTextViewInfo>();
        public event EventHandler Refreshed;
        public void Clear() { Texts.Clear(); ViewInfo.Clear(); }
        public void ClearViewInfo() => ViewInfo.Clear();
        public virtual void Refresh() { Clear(); CreateLabelInfoTexts(); Refreshed?.Invoke(this, EventArgs.Empty); }
        public void CreateLabelInfoTexts()
        {
            // Labels here use the raw enum names, such as NotAnd or Greater, where DevExpress
            // shows localized captions such as "Is greater than".
            if (Owner is GroupNode g) Add(g.NodeType.ToString(), ElementType.Group, 0);
            else if (Owner is ClauseNode c)
            {
                Add("[" + c.FirstOperand?.PropertyName + "]", ElementType.Property, 0);
                Add(" ", ElementType.None, -1);
                Add(c.Operation.ToString(), ElementType.Operation, 1);
                int index = 2;
                foreach (var o in c.AdditionalOperands) { Add(" ", ElementType.None, -1); Add(CriteriaOperator.ToString(o), ElementType.Value, index++); }
            }
        }
        private void Add(string text, ElementType type, int index)
        {
            var element = index < 0 ? null : new NodeEditableElement(Owner, type, index);
            Texts.Add(new FilterLabelInfoText(text) { Tag = element });
            var viewInfo = new FilterLabelInfoTextViewInfo(text) { ElementType = type, Tag = element };
            viewInfo.InfoText.Tag = element;
            ViewInfo.Add(viewInfo);
        }
        public override string ToString() => string.Concat(Texts.Select(t => t.Text));
    }

    /// <summary>A column the filter editor offers (property name, caption, type, editor).</summary>
    public partial class FilterColumn : DevExpress.Data.IBoundProperty
    {
        string DevExpress.Data.IBoundProperty.Name => FieldName;
        string DevExpress.Data.IBoundProperty.DisplayName => ColumnCaption ?? FieldName;
        Type DevExpress.Data.IBoundProperty.Type => ColumnType;
        bool DevExpress.Data.IBoundProperty.IsAggregate => false;
        bool DevExpress.Data.IBoundProperty.IsList => false;
        bool DevExpress.Data.IBoundProperty.HasChildren => false;
        public virtual string FieldName { get; set; }
        public virtual string ColumnCaption { get; set; }
        public virtual Type ColumnType { get; set; } = typeof(string);
        public virtual RepositoryItem ColumnEditor { get; set; }
        public virtual System.Drawing.Image Image { get; set; }
        public override string ToString() => ColumnCaption ?? FieldName;
    }

    public partial class UnboundFilterColumn : FilterColumn
    {
        public UnboundFilterColumn() { }
        public UnboundFilterColumn(string caption, string fieldName, Type columnType, RepositoryItem columnEditor, FilterColumnClauseClass clauseClass)
        {
            ColumnCaption = caption; FieldName = fieldName; ColumnType = columnType; ColumnEditor = columnEditor; ClauseClass = clauseClass;
        }
        public FilterColumnClauseClass ClauseClass { get; set; }
    }
    public enum FilterColumnClauseClass { Generic, String, DateTime, Lookup, Blob }

    public partial class FilterColumnCollection : CollectionBase
    {
        public FilterColumn this[int index] => (FilterColumn)List[index];
        public FilterColumn this[string fieldName] { get { foreach (FilterColumn c in List) if (c.FieldName == fieldName) return c; return null; } }
        public FilterColumn this[OperandProperty property] => property == null ? null : this[property.PropertyName];
        public int Add(FilterColumn column) => List.Add(column);
        public void AddRange(FilterColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Remove(FilterColumn column) { if (List.Contains(column)) List.Remove(column); }
    }

    public partial class ShowValueEditorEventArgs : EventArgs
    {
        public ShowValueEditorEventArgs(BaseEdit editor, ClauseNode node, OperandValue operandValue, int focusedElementIndex)
        {
            Editor = editor; CurrentNode = node; OperandValue = operandValue; FocusedElementIndex = focusedElementIndex;
        }
        public BaseEdit Editor { get; }
        public ClauseNode CurrentNode { get; }
        public OperandValue OperandValue { get; }
        public int FocusedElementIndex { get; }
        public RepositoryItem CustomRepositoryItem { get; set; }
    }
    public delegate void ShowValueEditorEventHandler(object sender, ShowValueEditorEventArgs e);

    public partial class ValueEditorEventArgs : EventArgs
    {
        public ValueEditorEventArgs(BaseEdit editor) { Editor = editor; }
        public BaseEdit Editor { get; }
    }
    public delegate void ValueEditorEventHandler(object sender, ValueEditorEventArgs e);

    public partial class PopupMenuShowingEventArgs : CancelEventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.Utils.Menu.DXPopupMenu menu, Node node, ElementType type) { Menu = menu; CurrentNode = node; MenuType = type; }
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; }
        public Node CurrentNode { get; }
        public ElementType MenuType { get; }
    }

    public partial class CreateAreaEventArgs : EventArgs
    {
        public CreateAreaEventArgs(object area) { Area = area; }
        public object Area { get; set; }
    }
    public delegate void CreateAreaEventHandler(object sender, CreateAreaEventArgs e);

    public partial class FilterNodeEventArgs : EventArgs
    {
        public FilterNodeEventArgs(Node node) { Node = node; }
        public Node Node { get; }
    }
}
