// Stands in for DevExpress.XtraEditors.FilterControl: a filter editor showing the filter tree (a TreeView of groups and
// clauses) and the criteria text, which the user edits; the model is rebuilt from the text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class FilterControlViewInfo : BaseStyleControlViewInfo
    {
        public FilterControlViewInfo(FilterControl owner) : base(owner) { }
    }

    public partial class FilterControl : BaseStyleControl
    {
        /// <summary>
        /// The filter is shown here as a standard WinForms TreeView with a TextBox for the criteria
        /// text, and values are typed into that text; DevExpress's FilterControl draws its nodes
        /// itself and edits values with in-place editors.
        /// </summary>
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = System.Windows.Forms.BorderStyle.None };
        private readonly TextBox text = new TextBox { Dock = DockStyle.Bottom };
        private WinFilterTreeNodeModel model;
        private object sourceControl;
        private bool rebuilding;

        public FilterControl()
        {
            Controls.Add(tree);
            Controls.Add(text);
            text.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { ApplyText(); e.Handled = e.SuppressKeyPress = true; } };
            text.Leave += (s, e) => ApplyText();
            tree.KeyDown += (s, e) => { if (ProcessKeys(e)) e.Handled = true; };
            tree.AfterSelect += (s, e) => { if (e.Node?.Tag is Node n) Model.FocusInfo = new FilterControlFocusInfo(n, 0); };
            tree.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) { tree.SelectedNode = e.Node; ShowElementMenu(e.Node.Tag is GroupNode ? ElementType.Group : ElementType.Property); } };
            FilterColumns = new FilterColumnCollection();
        }

        protected override Size DefaultSize => new Size(300, 200);
        protected internal override Control[] GetInnerControls() => new Control[] { tree, text };

        public WinFilterTreeNodeModel Model
        {
            get
            {
                if (model == null)
                {
                    model = CreateModel();
                    model.FilterChanged += (s, e) => { RaiseFilterChanged(e); };
                    model.CreateTree(null);
                }
                return model;
            }
        }
        protected virtual WinFilterTreeNodeModel CreateModel() => new WinFilterTreeNodeModel(this);

        public FilterColumnCollection FilterColumns { get; }
        public GroupNode RootNode => Model.RootNode;
        /// <summary>The focused node and element (follows the selection in the tree).</summary>
        [Browsable(false)] public FilterControlFocusInfo FocusInfo { get => Model.FocusInfo ?? new FilterControlFocusInfo(Model.RootNode, 0); set => Model.FocusInfo = value; }
        /// <summary>The editor open on a value (the stand-in edits values in the criteria text, so none).</summary>
        [Browsable(false)] public BaseEdit ActiveEditor { get; protected set; }
        public object SourceControl { get => sourceControl; set { sourceControl = value; OnSourceControlChanged(); } }
        protected virtual void OnSourceControlChanged() { }
        /// <summary>
        /// In this stub, these display options (down to UseMenuForOperandsAndOperators) are only
        /// stored and never read, so setting them changes nothing; in DevExpress they change how
        /// the nodes are drawn and edited.
        /// </summary>
        public bool ShowGroupCommandsIcon { get; set; }
        public bool ShowOperandTypeIcon { get; set; }
        public bool ShowDateTimeOperators { get; set; } = true;
        public bool AllowAggregateEditing { get; set; }
        public bool ShowIsNullOperatorsForStrings { get; set; }
        public int LevelIndent { get; set; } = 10;
        public int NodeSeparatorHeight { get; set; }
        public bool UseMenuForOperandsAndOperators { get; set; } = true;
        public FilterColumn DefaultColumn { get; set; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CriteriaOperator FilterCriteria
        {
            get => Model.FilterCriteria;
            set { Model.CreateTree(value); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FilterString
        {
            get => CriteriaOperator.ToString(FilterCriteria);
            set => FilterCriteria = CriteriaOperator.TryParse(value);
        }

        public event FilterChangedEventHandler FilterChanged;
        /// <summary>
        /// No shown code raises BeforeShowValueEditor or DisposeValueEditor, because this stub
        /// never opens a value editor; DevExpress raises them when its in-place value editor is
        /// shown and disposed.
        /// </summary>
        public event ShowValueEditorEventHandler BeforeShowValueEditor;
        public event ValueEditorEventHandler DisposeValueEditor;
        public event EventHandler<DevExpress.XtraEditors.Filtering.PopupMenuShowingEventArgs> PopupMenuShowing;

        protected virtual void RaiseFilterChanged(FilterChangedEventArgs e) { FilterChanged?.Invoke(this, e); FilterStringChanged?.Invoke(this, EventArgs.Empty); }
        /// <summary>The filter text changed (raised with FilterChanged).</summary>
        public event EventHandler FilterStringChanged;
        protected virtual void RaiseBeforeShowValueEditor(ShowValueEditorEventArgs e) => BeforeShowValueEditor?.Invoke(this, e);
        protected virtual void RaiseDisposeValueEditor(ValueEditorEventArgs e) => DisposeValueEditor?.Invoke(this, e);

        /// <summary>The editor for the values of a clause (the column's editor, else a text editor).</summary>
        protected virtual RepositoryItem GetRepositoryItem(ClauseNode node)
        {
            var ri = FilterColumns[node?.FirstOperand]?.ColumnEditor ?? new RepositoryItemTextEdit();
            InitRepositoryProperties(ri);
            return ri;
        }
        protected virtual void InitRepositoryProperties(RepositoryItem ri) { }

        /// <summary>Shows the menu for a part of a node: add a condition or a group, remove the node.</summary>
        protected virtual void ShowElementMenu(ElementType type)
        {
            var node = tree.SelectedNode?.Tag as Node ?? Model.RootNode;
            var menu = new DevExpress.Utils.Menu.DXPopupMenu();
            var group = node as GroupNode ?? node?.ParentNode ?? Model.RootNode;
            // The stub's menu holds only Add Condition, Add Group and, for a node other than the
            // root, Remove; the DevExpress menus also offer items such as clearing all conditions
            // of a group.
            menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Add Condition", (s, e) =>
            {
                var c = Model.CreateClauseNode();
                c.FirstOperand = new OperandProperty(FilterColumns.Count > 0 ? FilterColumns[0].FieldName : Model.DefaultPropertyName ?? string.Empty);
                c.AdditionalOperands.Add(new OperandValue(null));
                group.AddNode(c);
                Model.RaiseFilterChanged(new FilterChangedEventArgs(FilterChangedAction.AddNode, c));
            }));
            menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Add Group", (s, e) =>
            {
                var g = Model.CreateGroupNode();
                group.AddNode(g);
                Model.RaiseFilterChanged(new FilterChangedEventArgs(FilterChangedAction.AddNode, g));
            }));
            if (node != null && node != Model.RootNode)
                menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("Remove", (s, e) =>
                {
                    node.ParentNode?.RemoveNode(node);
                    Model.RaiseFilterChanged(new FilterChangedEventArgs(FilterChangedAction.RemoveNode, node));
                }));
            var args = new DevExpress.XtraEditors.Filtering.PopupMenuShowingEventArgs(menu, node, type);
            PopupMenuShowing?.Invoke(this, args);
            if (!args.Cancel) menu.ShowPopup(tree, tree.PointToClient(Cursor.Position));
        }

        /// <summary>Keys in the tree: Insert adds a condition, Delete removes the node.</summary>
        protected virtual bool ProcessKeys(KeyEventArgs e)
        {
            // Only Delete is handled here, and Insert returns false, unlike DevExpress's
            // FilterControl, which adds a new condition on Insert.
            if (e.KeyCode == Keys.Delete && tree.SelectedNode?.Tag is Node n && n != Model.RootNode)
            {
                n.ParentNode?.RemoveNode(n);
                Model.RaiseFilterChanged(new FilterChangedEventArgs(FilterChangedAction.RemoveNode, n));
                return true;
            }
            return false;
        }

        protected virtual void EndEdit() => ApplyText();

        /// <summary>Sets the property of the focused clause (as picking it from the property menu does).</summary>
        protected void MenuItemPropertyClick(string propertyName)
        {
            if (!(FocusInfo.Node is ClauseNode clause)) return;
            clause.FirstOperand = new OperandProperty(propertyName);
            Model.RaiseFilterChanged(new FilterChangedEventArgs(FilterChangedAction.FieldNameChange, clause));
            Refresh(true, true);
        }

        public void ApplyFilter() => ApplyText();

        private void ApplyText()
        {
            if (rebuilding) return;
            var current = FilterString;
            if (text.Text == current) return;
            try { FilterCriteria = string.IsNullOrWhiteSpace(text.Text) ? null : CriteriaOperator.Parse(text.Text); }
            catch (CriteriaParserException) { text.BackColor = Color.MistyRose; return; }
            text.BackColor = SystemColors.Window;
        }

        internal void OnModelChanged()
        {
            if (model == null || model.IsUpdateLocked) return;
            Refresh(true, true);
        }

        /// <summary>Shows the tree and the criteria text again.</summary>
        protected virtual void Refresh(bool clearNodesViewInfo, bool clearViewInfo)
        {
            rebuilding = true;
            try
            {
                tree.BeginUpdate();
                tree.Nodes.Clear();
                if (model?.RootNode != null) tree.Nodes.Add(CreateTreeNode(model.RootNode));
                tree.ExpandAll();
                tree.EndUpdate();
                text.Text = FilterString;
            }
            finally { rebuilding = false; }
        }

        private TreeNode CreateTreeNode(Node node)
        {
            var label = model.GetLabelInfo(node);
            var tn = new TreeNode(label?.ToString() ?? node.ToString()) { Tag = node };
            if (node is GroupNode g) foreach (var child in g.SubNodes) tn.Nodes.Add(CreateTreeNode(child));
            return tn;
        }

        protected override BaseStyleControlViewInfo CreateViewInfo() => new FilterControlViewInfo(this);
    }
}
