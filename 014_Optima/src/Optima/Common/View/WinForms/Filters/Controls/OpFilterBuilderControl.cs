/*
 * Customizes the DevExpress FilterControl so that each clause node keeps its own list of
 * FilterOperand objects beside its criteria operands. Values can then be typed, or built in an
 * advanced dialog, and written back into the criteria. OpFilterControlNodesFactory fills that list
 * with one entry per criteria operand when nodes are created. OpClauseNode copies the list into
 * AdditionalOperands whenever elements are rebuilt. OpFilterBuilderControl registers columns from
 * a database entity collection, hooks value editors so edits land in the focused node's Operands,
 * and replaces the property menu with a multi-column drop-down. SqlExpression and the drop-down
 * know only the columns that SetCustomColumns has already added.
 */
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.ViewInfo;
using Optima.Common.Helpers;
using Optima.Common.Logic.Filters;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils.Frames;
using Optima.Common.View.WinForms.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using System.Drawing;

namespace Optima.Common.View.WinForms.Filters.Controls
{
    /// <summary>
    /// Clause node whose Operands list is indexed like AdditionalOperands, so entry i holds the
    /// editable form of the criteria operand at the same index.
    /// </summary>
    public class OpClauseNode : ClauseNode
    {
        private IList<FilterOperand> mOperands;
        public OpClauseNode(FilterTreeNodeModel model) : base(model)
        {
            mOperands = new List<FilterOperand>();
        }

        public IList<FilterOperand> Operands
        {
            get { return mOperands; }
        }
        /// <summary>
        /// A new operation can need a different number of operands, so only the count is adjusted.
        /// A new field makes the old values meaningless, so they are cleared before the count is
        /// restored. The base call comes last so it sees the adjusted list.
        /// </summary>
        protected override void NodeChanged(FilterChangedAction action, Node node)
        {
            if (action == FilterChangedAction.OperationChanged)
            {
                OpFilterControlHelper.ForceFilterOperandsCount(this);
            }
            if (action == FilterChangedAction.FieldNameChange)
            {
                OpFilterControlHelper.ClearFilterOperands(this);
                OpFilterControlHelper.ForceFilterOperandsCount(this);
            }
            base.NodeChanged(action, node);
        }
        public override void RebuildElements()
        {
            // The count is forced first, and the loop then uses each index of Operands to index
            // AdditionalOperands.
            OpFilterControlHelper.ForceFilterOperandsCount(this);
            var propCount = Operands.Count;
            for (int i = 0; i < propCount; i++)
            {
                var labelText = Operands[i].GetFullText();
                var operand = AdditionalOperands[i] as OperandValue;
                // Only OperandValue entries are rewritten; any other criteria operator at that
                // index keeps its current form.
                if (operand != null)
                {
                    // Non-empty text puts either the text itself, for operands that need
                    // conversion, or the raw Value into the criteria. Empty text clears the
                    // criteria value to null.
                    if (!String.IsNullOrEmpty(labelText))
                    {
                        operand.Value = Operands[i].NeedConversion ? labelText : Operands[i].Value;
                    }
                    else
                    {
                        operand.Value = null;
                    }
                }
            }
            // The base rebuild runs after the loop so the displayed elements reflect the values
            // just written.
            base.RebuildElements();
        }
    }

    /// <summary>
    /// Filter editor over unbound columns that come from a database entity description. Value edits
    /// are mirrored into OpClauseNode.Operands and can be refined through an advanced dialog.
    /// </summary>
    [ToolboxItem(true)]
    public class OpFilterBuilderControl : DevExpress.XtraEditors.FilterControl
    {
        private ViewContext _context;

        /// <summary>
        /// Hidden drop-down that stands in for the property menu. ShowProperty opens it and
        /// MPropertyEdit_Closed applies the choice.
        /// </summary>
        OpMultiColumnDropDown mPropertyEdit;
        /// <summary>
        /// Filter-visible columns added by SetCustomColumns. They are the drop-down's data source,
        /// feed SqlExpression, and supply column info for the advanced dialog.
        /// </summary>
        List<ColumnInfo> mColumns;
        private IContainer components;
        public OpFilterBuilderControl()
        {
            mColumns = new List<ColumnInfo>();
            InitializeComponent();
            OpMultiColumnDropDownColumnInfo columnName = new OpMultiColumnDropDownColumnInfo("Name", 50, Properties.Resources.OpFilterBuilder_FirstColumnName);
            OpMultiColumnDropDownColumnInfo columnDescription = new OpMultiColumnDropDownColumnInfo("Description", 100, Properties.Resources.OpFilterBuilder_SecondColumnName);
            mPropertyEdit = new OpMultiColumnDropDown();
            mPropertyEdit.Properties.Columns.Add(columnName);
            mPropertyEdit.Properties.Columns.Add(columnDescription);
            // The drop-down stays invisible until ShowProperty and is displayed and selected by
            // Name, which is also the value compared with a node's PropertyName.
            mPropertyEdit.CausesValidation = false;
            mPropertyEdit.Properties.TextEditStyle = TextEditStyles.Standard;
            mPropertyEdit.Properties.DropDownRows = 15;
            mPropertyEdit.Properties.PopupWidth = 500;
            mPropertyEdit.Properties.DisplayMember = "Name";
            mPropertyEdit.Properties.ValueMember = "Name";
            mPropertyEdit.Visible = false;
            mPropertyEdit.Closed += MPropertyEdit_Closed;
            mPropertyEdit.Parent = this;
            Controls.Add(mPropertyEdit);
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SqlExpression
        {
            // Built from the current criteria and the columns registered so far.
            get { return DevExFilterConverter.GetWhereClauseWithColumns(FilterCriteria, mColumns); }
        }

        public void SetFilterCriteriaFromString(string filterString)
        {

            // The string is parsed into a criteria tree and the model builds nodes from it. The
            // cast holds because CreateModel always returns an OpWinFilterTreeNodeModel.
            CriteriaOperator valAfter = CriteriaOperator.Parse(filterString);
            var model = (OpWinFilterTreeNodeModel)this.Model;
            model.CreateTreeCore(valAfter);
        }

        /// <summary>
        /// Each call appends to FilterColumns and mColumns without clearing them first.
        /// </summary>
        public void SetCustomColumns(DatabaseEntityInfoCollection collection)
        {
            ColumnInfo[] columnInfoArray = collection.GetAllColumnList();
            foreach (ColumnInfo col in columnInfoArray)
            {
                if (col.FilterVisible)
                {
                    RepositoryItem editor;

                    // The editor is chosen by non-nullable type. DateTime gets a date edit and
                    // string gets a button edit. Decimal gets a spin with mask "n4", and every
                    // other type gets a spin with mask "d", which editor_EditValueChanged relies
                    // on. Both spins have a minimum of -99999999.
                    if (col.Type.NotNullType == typeof(DateTime))
                    {
                        editor = new OpDateEditRepositoryItem();
                    }
                    else if (col.Type.NotNullType == typeof(string))
                    {
                        editor = new OpButtonEditRepositoryItem();
                    }
                    else if (col.Type.NotNullType == typeof(decimal))
                    {
                        OpSpinRepositoryItem item = new OpSpinRepositoryItem();
                        item.EditMask = "n4";
                        item.MinValue = -99999999;
                        editor = item;
                    }
                    else
                    {
                        OpSpinRepositoryItem item = new OpSpinRepositoryItem();
                        item.EditMask = "d";
                        item.MinValue = -99999999;
                        editor = item;
                    }
                    // The column name serves as both field name and caption. Only string columns
                    // get the String clause class; all others use Generic.
                    FilterColumn filterColumn = new DevExpress.XtraEditors.Filtering.UnboundFilterColumn(col.Name, col.Name, col.Type.NotNullType, editor, col.Type.NotNullType == typeof(string) ? FilterColumnClauseClass.String : FilterColumnClauseClass.Generic);
                    FilterColumns.Add(filterColumn);
                    mColumns.Add(col);
                }
            }
            mPropertyEdit.Properties.DataSource = mColumns;
        }

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewContext Context
        {
            get { return _context; }
            set { _context = value; }
        }

        public void Clear()
        {
            // Nulling the criteria, rebuilding and then raising ClearAll lets listeners react as
            // they would to a change made in the UI.
            FilterCriteria = null;
            RefreshNodes();
            RaiseFilterChanged(new FilterChangedEventArgs(FilterChangedAction.ClearAll, RootNode));
        }
        
        protected override WinFilterTreeNodeModel CreateModel()
        {
            return new OpWinFilterTreeNodeModel(this);
        }

        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new OpFilterControlViewInfo(this);
        }

        protected OpClauseNode ActiveClauseNode
        {
            get { return FocusInfo.Node as OpClauseNode; }
        }

        /// <summary>
        /// Maps the focused element to an Operands index by subtracting 2: ElementIndex 2 gives
        /// Operands[0] and 3 gives Operands[1].
        /// </summary>
        protected int ActiveNodeElementIndex
        {
            get { return FocusInfo.ElementIndex - 2; }
        }

        /// <summary>
        /// If the focused operand is flagged as an expression, a button editor replaces the
        /// column's own editor so free text and the advanced button are available. The cast assumes
        /// every clause node is an OpClauseNode.
        /// </summary>
        protected override RepositoryItem GetRepositoryItem(ClauseNode node)
        {
            RepositoryItem result = base.GetRepositoryItem(node);
            OpClauseNode clauseNode = (OpClauseNode)node;
            if (clauseNode.Operands.Count > ActiveNodeElementIndex && clauseNode.Operands[ActiveNodeElementIndex].ValueIsExpression)
            {
                result = new OpButtonEditRepositoryItem();
            }
            return result;
        }

        protected override void InitRepositoryProperties(RepositoryItem ri)
        {
            base.InitRepositoryProperties(ri);
            // Default buttons are removed from the custom button item. Every button edit,
            // including that one, then gets a Plus button tagged "uxAdvancedButton", and
            // editor_ButtonClick recognizes that button by the tag.
            OpButtonEditRepositoryItem button = ri as OpButtonEditRepositoryItem;
            if (button != null)
            {
                button.Buttons.Clear();
            }

            RepositoryItemButtonEdit buttonItem = ri as RepositoryItemButtonEdit;
            if (buttonItem != null)
            {
                EditorButton advancedButton = new EditorButton();
                advancedButton.Kind = ButtonPredefines.Plus;
                advancedButton.ToolTip = Properties.Resources.OpFilterBuilder_AdvancedOption;
                advancedButton.Tag = "uxAdvancedButton";
                buttonItem.Buttons.Add(advancedButton);
            }
        }

        protected override void RaiseBeforeShowValueEditor(ShowValueEditorEventArgs e)
        {
            base.RaiseBeforeShowValueEditor(e);
            ButtonEdit editor = e.Editor as ButtonEdit;
            if (editor != null)
            {
                // The editor is seeded from the FilterOperand rather than the criteria, so
                // expression text is shown as stored.
                if (this.ActiveClauseNode != null && ActiveNodeElementIndex < ActiveClauseNode.Operands.Count)
                {
                    editor.EditValue = ActiveClauseNode.Operands[this.ActiveNodeElementIndex].Value;
                }
                editor.SelectAll();
                // Handlers are attached each time an editor is shown, and RaiseDisposeValueEditor
                // removes them before the editor is disposed.
                editor.ButtonClick += new ButtonPressedEventHandler(editor_ButtonClick);
                editor.EditValueChanged += new EventHandler(editor_EditValueChanged);
            }
        }

        /// <summary>
        /// Copies each edit into the focused operand. Values from an integer spin (mask "d") go
        /// through Convert.ToInt32, so 7m is stored as the int 7.
        /// </summary>
        private void editor_EditValueChanged(object sender, EventArgs e)
        {
            ButtonEdit editor = (ButtonEdit)sender;
            if (this.ActiveClauseNode != null && ActiveNodeElementIndex < ActiveClauseNode.Operands.Count)
            {
                object editValue = editor.EditValue;
                OpSpin spinEditor = sender as OpSpin;
                if (spinEditor != null && spinEditor.Properties.EditMask == "d")
                {
                    editValue = Convert.ToInt32(editValue);
                }
                this.ActiveClauseNode.Operands[this.ActiveNodeElementIndex].Value = editValue;
            }
        }

        protected override void RaiseDisposeValueEditor(ValueEditorEventArgs e)
        {
            ButtonEdit editor = e.Editor as ButtonEdit;
            if (editor != null)
            {
                editor.ButtonClick -= new ButtonPressedEventHandler(editor_ButtonClick);
                editor.EditValueChanged -= editor_EditValueChanged;
            }
            base.RaiseDisposeValueEditor(e);
        }

        /// <summary>
        /// Opens the advanced dialog for the focused operand. It passes the column whose name
        /// matches the node's property and that column's editor, which the cast requires to be a
        /// RepositoryItemButtonEdit. Texts[2] supplies the operation label text. On OK nothing is
        /// copied back here. RefreshNodes writes whatever the operand now holds into the criteria,
        /// and ValueChanged notifies listeners.
        /// </summary>
        void editor_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if ((string)e.Button.Tag == "uxAdvancedButton" && this.ActiveNodeElementIndex < this.ActiveClauseNode.Operands.Count)
            {
                using (FormaterKomorkiFiltraView frm = new FormaterKomorkiFiltraView(_context))
                {
                    frm.LoadModel(this.ActiveClauseNode.Operands[this.ActiveNodeElementIndex], mColumns.Find(column => column.Name == ActiveClauseNode.FirstOperand.PropertyName),
                        (RepositoryItemButtonEdit)FilterColumns[ActiveClauseNode.FirstOperand].ColumnEditor);
                    frm.Operacja = FocusedNodeInfo.Texts[2].Text;
                    if (_context.ViewManager.ShowDialog(frm) == DialogResult.OK)
                    {
                        this.Select();
                        RefreshNodes();
                        RaiseFilterChanged(new FilterChangedEventArgs(FilterChangedAction.ValueChanged, ActiveClauseNode));
                    }
                }
            }
        }

        /// <summary>
        /// A choice is applied only when it differs from the current property and names one of the
        /// node's bound FilterProperties. MenuItemPropertyClick then changes the field, which makes
        /// OpClauseNode clear its operands. The drop-down is hidden in every case.
        /// </summary>
        private void MPropertyEdit_Closed(object sender, ClosedEventArgs e)
        {
            if (mPropertyEdit.EditValue != null && ActiveClauseNode != null && mPropertyEdit.EditValue.ToString() != ActiveClauseNode.FirstOperand.PropertyName)
            {
                string propName = mPropertyEdit.EditValue.ToString();
                bool propExists = FocusInfo.Node.FilterProperties.OfType<IBoundProperty>().Select(x => x.Name).Contains(propName);
                if (propExists)
                {
                    this.MenuItemPropertyClick(propName);
                }
                Refresh(true, true);
                this.Focus();
            }
            RemoveProperty();
        }

        void ShowProperty()
        {
            // Placed over the focused label with the current property preselected, then the popup
            // is opened at once.
            mPropertyEdit.Bounds = GetFocusedPropertyEditBounds();
            mPropertyEdit.EditValue = ActiveClauseNode.FirstOperand.PropertyName;
            mPropertyEdit.Visible = true;
            mPropertyEdit.Select();
            mPropertyEdit.ShowPopup();
        }

        void RemoveProperty()
        {
            mPropertyEdit.Visible = false;
        }

        private Rectangle GetFocusedPropertyEditBounds()
        {
            if (FocusedNodeInfo != null && FindFocusedLabelInfo() != null)
            {
                FocusedNodeInfo.ClearViewInfo();
                Rectangle rect = LabelInfoHelper.GetEditorBoundsByElement(FindFocusedLabelInfo());
                // Width is set to zero so the edit box takes no room and only its 500-pixel popup
                // is seen; without a focused label the bounds are empty.
                rect.Width = 0;
                return rect;
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// Returns the label whose editable element produces focus info equal to the current
        /// FocusInfo, or null when no label matches.
        /// </summary>
        internal FilterLabelInfoTextViewInfo FindFocusedLabelInfo()
        {
            if (FocusedNodeInfo != null && FocusedNodeInfo.ViewInfo != null)
            {
                for (int i = 0; i < FocusedNodeInfo.ViewInfo.Count; i++)
                {
                    FilterLabelInfoTextViewInfo viewInfo = FocusedNodeInfo.ViewInfo[i] as FilterLabelInfoTextViewInfo;
                    if (viewInfo != null)
                    {
                        NodeEditableElement element = viewInfo.InfoText.Tag as NodeEditableElement;
                        if (element != null && element.CreateFocusInfo() == FocusInfo)
                        {
                            return viewInfo;
                        }
                    }
                }
            }
            return null;
        }
        protected FilterControlLabelInfo FocusedNodeInfo
        {
            get
            {
                if (FocusInfo.Node != null)
                {
                    return Model[FocusInfo.Node];
                }
                return null;
            }
        }

        /// <summary>
        /// Rebuilding the model makes every OpClauseNode push its Operands into the criteria before
        /// the redraw.
        /// </summary>
        protected void RefreshNodes()
        {
            Model.RebuildElements();
            Refresh(true, true);
        }

        protected override bool ProcessKeys(KeyEventArgs e)
        {
            if (!e.Handled)
            {
                // While the property drop-down is open, Up and Down go to it. While a value editor
                // is active, they are not passed to the base handler either.
                if (e.KeyData == Keys.Up || e.KeyData == Keys.Down)
                {
                    if (mPropertyEdit.Visible)
                    {
                        mPropertyEdit.SendKey(e);
                        return false;
                    }
                    else if (ActiveEditor != null)
                    {
                        return false;
                    }
                }
            }
            return base.ProcessKeys(e);
        }

        protected override void ShowElementMenu(ElementType type)
        {
            // A property element opens the custom drop-down instead of the base menu. If no
            // focused label is found, no menu is shown at all.
            if (type == ElementType.Property)
            {
                if (FindFocusedLabelInfo() != null)
                {
                    ShowProperty();
                    return;
                }
            }
            else
            {
                base.ShowElementMenu(type);
            }
        }

        protected override void Refresh(bool clearNodesViewInfo, bool clearViewInfo)
        {
            // Keeps the focused node's operand count in line before each redraw.
            if (ActiveClauseNode != null)
            {
                OpFilterControlHelper.ForceFilterOperandsCount(ActiveClauseNode);
            }
            base.Refresh(clearNodesViewInfo, clearViewInfo);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // OpFilterBuilderControl
            // 
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Builds filter nodes through the model it was given. OpClauseNode instances created by the
    /// model get one FilterOperand per criteria operand.
    /// </summary>
    public class OpFilterControlNodesFactory : INodesFactoryEx
    {
        readonly FilterTreeNodeModel _model;
        public OpFilterControlNodesFactory(FilterTreeNodeModel model)
        {
            _model = model;
        }
        public IGroupNode Create(GroupType type, ICollection<INode> subNodes)
        {
            // BeginUpdate and EndUpdate are paired in finally so the model's update state is
            // balanced even if node creation throws.
            try
            {
                Model.BeginUpdate();
                GroupNode groupNode = Model.CreateGroupNode();
                groupNode.NodeType = type;
                foreach (INode node in subNodes)
                {
                    groupNode.AddNode(node);
                }
                return groupNode;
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
                ClauseNode clauseNode = Model.CreateClauseNode();
                SetClauseNodeValues(clauseNode, type, firstOperand, operands);
                return clauseNode;
            }
            finally
            {
                Model.EndUpdate();
            }
        }

        public IAggregateNode Create(OperandProperty firstOperand, Aggregate aggregate, OperandProperty aggregateOperand, ClauseType operation, ICollection<CriteriaOperator> operands, INode conditionNode)
        {
            try
            {
                Model.BeginUpdate();
                AggregateNode aggregateNode = Model.CreateAggregateNode();
                SetClauseNodeValues(aggregateNode, operation, firstOperand, operands);
                aggregateNode.Aggregate = aggregate;
                aggregateNode.AggregateOperand = aggregateOperand;
                // The aggregate condition is always a group. A null condition becomes an empty And
                // group, and a single node is wrapped in an And group.
                if (!(conditionNode is IGroupNode))
                {
                    ICollection<INode> nodes = new List<INode>();
                    if (conditionNode != null)
                        nodes.Add(conditionNode);
                    conditionNode = this.Create(GroupType.And, nodes);
                }
                aggregateNode.AggregateCondition = conditionNode;
                return aggregateNode;
            }
            finally
            {
                Model.EndUpdate();
            }
        }

        /// <summary>
        /// With null operands, both lists stay empty. An operand that is an OperandValue with a
        /// non-null, non-DBNull value is parsed from its LegacyToString text. Any other operand,
        /// such as a property reference or a null value, gets a blank FilterOperand.
        /// </summary>
        protected void SetClauseNodeValues(ClauseNode node, ClauseType type, OperandProperty firstOperand, ICollection<CriteriaOperator> operands)
        {
            node.Operation = type;
            node.FirstOperand = firstOperand;
            if (operands != null)
            {
                foreach (CriteriaOperator oper in operands)
                {
                    node.AdditionalOperands.Add(oper);
                    OperandValue value = oper as OperandValue;
                    FilterOperand operand = null;
                    if (value != null && !value.Value.IsNullOrDBNull())
                    {
                        operand = FilterOperand.Parse(value.LegacyToString());
                    }
                    else
                    {
                        operand = new FilterOperand();

                    }

                    // One FilterOperand is added per criteria operand, so Operands stays parallel
                    // to AdditionalOperands on OpClauseNode instances, which keep them.
                    OpClauseNode opNode = node as OpClauseNode;
                    if (opNode != null)
                        opNode.Operands.Add(operand);
                }
            }
        }

        protected FilterTreeNodeModel Model
        {
            get { return _model; }
        }
    }
}
