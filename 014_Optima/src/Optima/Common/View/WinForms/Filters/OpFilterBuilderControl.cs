/*
 * Extends the DevExpress filter builder so that its columns come from a database entity
 * description and its SQL text is built from them. Value editors carry an extra ellipsis button
 * that opens an advanced operand dialog, and picking a property uses a two-column drop-down
 * instead of the stock menu. SetCustomColumns fills FilterColumns and columnInfoList, and
 * SqlExpression, the drop-down and the dialog all read them. The focused element drives
 * ActiveClauseNode and ActiveNodeElementIndex, which every editor handler uses to find the operand
 * being edited. FilterViewStrategy separately opens the filter constructor window for edit, add or
 * clone through a presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Optima.Common.View.WinForms.Filters.Controls;
using Optima.Common.Logic.Filters;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.View.Presenters.Filters;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.Filters
{
    [ToolboxItem(true)]
    public class OpFilterBuilderControl : FilterControl
    {
        /// <summary>
        /// Passed to the advanced dialog and used through its ViewManager to show it, so Context
        /// must be set before the ellipsis button is clicked.
        /// </summary>
        private ViewContext context;
        /// <summary>
        /// Stays hidden until a property element is opened, then sits over the focused label while
        /// its popup is open.
        /// </summary>
        private OpMultiColumnDropDown uxMultiColumnDropDown;
        /// <summary>
        /// Filter-visible columns in the order added; each SetCustomColumns call appends to this
        /// list rather than replacing it.
        /// </summary>
        private List<ColumnInfo> columnInfoList;

        private IContainer components;

        public OpFilterBuilderControl()
        {
            uxMultiColumnDropDown = null;
            columnInfoList = new List<ColumnInfo>();
            components = null;

            InitializeComponent();

            #region uxMultiColumnDropDown
            // Binds to the Name and Description members of each ColumnInfo, with widths 50 and
            // 100.
            OpMultiColumnDropDownColumnInfo firstColumnInfo = new OpMultiColumnDropDownColumnInfo("Name", 50, WinForms.Properties.Resources.OpFilterBuilder_FirstColumnName);
            OpMultiColumnDropDownColumnInfo secondColumnInfo = new OpMultiColumnDropDownColumnInfo("Description", 100, WinForms.Properties.Resources.OpFilterBuilder_SecondColumnName);
            this.uxMultiColumnDropDown = new OpMultiColumnDropDown();
            this.uxMultiColumnDropDown.Properties.Columns.Add(firstColumnInfo);
            this.uxMultiColumnDropDown.Properties.Columns.Add(secondColumnInfo);
            ((Control)this.uxMultiColumnDropDown).CausesValidation = false;
            ((RepositoryItemButtonEdit)this.uxMultiColumnDropDown.Properties).TextEditStyle = TextEditStyles.Standard;
            this.uxMultiColumnDropDown.Properties.DropDownRows = 15;
            this.uxMultiColumnDropDown.Properties.PopupWidth = 500;
            ((RepositoryItemLookUpEditBase)this.uxMultiColumnDropDown.Properties).DisplayMember = "Name";
            ((RepositoryItemLookUpEditBase)this.uxMultiColumnDropDown.Properties).ValueMember = "Name";
            ((Control)this.uxMultiColumnDropDown).Visible = false;
            // Closing the popup is what applies the chosen column to the focused clause.
            this.uxMultiColumnDropDown.Closed += UxMultiColumnDropDown_Closed;
            ((PopupBaseEdit)uxMultiColumnDropDown).Parent = this;
            // Added as a child, so the Bounds set in ShowMultiColumnDropDown are in this control's
            // coordinates.
            this.Controls.Add(this.uxMultiColumnDropDown);
            #endregion
        }

        #region public fields&propreties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SqlExpression
        {
            // Only columns registered through SetCustomColumns are available to the converter for
            // mapping criteria properties to columns.
            get { return DevExFilterConverter.GetWhereClauseWithColumns(this.FilterCriteria, columnInfoList); }
        }
        #endregion
        #region public methods
        /// <summary>
        /// CriteriaOperator.Parse throws on text it cannot parse; the cast holds because
        /// CreateModel always returns an OpWinFilterTreeNodeModel.
        /// </summary>
        public void SetFilterCriteriaFromString(string filterString)
        {
            CriteriaOperator model = CriteriaOperator.Parse(filterString);
            OpWinFilterTreeNodeModel m = (OpWinFilterTreeNodeModel) Model;
            m.CreateTreeCore(model);
        }

        public void SetCustomColumns(DatabaseEntityInfoCollection collection)
        {
            ColumnInfo[] columns = collection.GetAllColumnList();
            foreach (ColumnInfo column in columns)
            {
                // Columns without FilterVisible get neither a filter column nor a drop-down entry.
                // The editor is chosen by the non-nullable type: DateTime, string, decimal, and
                // every other type falls through to an integer spin.
                if (column.FilterVisible)
                {
                    RepositoryItemButtonEdit itemRepository;
                    if (column.Type.NotNullType == typeof(DateTime))
                    {
                        //Użyj specjalizowanego repository item dla dat
                        itemRepository = new WinForms.Controls.Infrastructure.OpDateEditRepositoryItem();
                    }
                        
                    else if (column.Type.NotNullType == typeof(string))
                    {
                        itemRepository = new OpButtonEditRepositoryItem();
                    }
                    else if(column.Type.NotNullType == typeof(decimal))
                    {
                        var rI = new Optima.Common.View.WinForms.Controls.Infrastructure.OpSpinRepositoryItem();
                        // Four decimal places; the lower bound of -99999999 lets negative values
                        // be entered.
                        rI.EditMask = "n4";
                        rI.MinValue = -99999999;
                        itemRepository = rI;
                    }
                    else
                    {
                        var rI = new Optima.Common.View.WinForms.Controls.Infrastructure.OpSpinRepositoryItem();
                        // Btn_EditValueChanged tests for this exact mask to convert values to
                        // Int32, so the two strings must stay the same.
                        rI.EditMask = "d";
                        rI.MinValue = -99999999;
                        itemRepository = rI;
                    }
                    // The column name serves as both field name and caption; string columns get
                    // the String clause class and all others Generic.
                    FilterColumn column2 = new UnboundFilterColumn(column.Name, column.Name, column.Type.NotNullType, itemRepository, column.Type.NotNullType == typeof(string) ? FilterColumnClauseClass.String : FilterColumnClauseClass.Generic);
                    FilterColumns.Add(column2);
                    columnInfoList.Add(column);
                }
            }
            // ValueMember is Name, so the drop-down value matches the property names that the
            // Closed handler checks against the node.
            uxMultiColumnDropDown.Properties.DataSource = columnInfoList;
        }
        #endregion
        #region public propreties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ViewContext Context
        {
            get { return this.context; }
            set { this.context = value; }
        }
        #endregion

        /// <summary>
        /// Empties the criteria, rebuilds the nodes and then raises ClearAll with the root node, so
        /// listeners see an empty filter.
        /// </summary>
        public void Clear()
        {
            FilterCriteria = null;
            RefreshNodes();
            RaiseFilterChanged(new FilterChangedEventArgs(FilterChangedAction.ClearAll, RootNode));
        }

        #region Protected Fields & Propreties 
        /// <summary>
        /// SetFilterCriteriaFromString relies on this override, because it casts Model to this
        /// type.
        /// </summary>
        protected override WinFilterTreeNodeModel CreateModel()
        {
            return new OpWinFilterTreeNodeModel(this);
        }

        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new OpFilterControlViewInfo(this);
        }

        /// <summary>
        /// Null when the focus is on a group node or on a clause node of another type.
        /// </summary>
        protected OpClauseNode ActiveClauseNode
        {
            get
            {
                return FocusInfo.Node as OpClauseNode;
            }
        }

        /// <summary>
        /// Drops the first two focus elements to get an index into Operands: element 2 maps to
        /// Operands[0] and element 3 to Operands[1].
        /// </summary>
        protected int ActiveNodeElementIndex
        {
            get
            {
                return FocusInfo.ElementIndex - 2;
            }
        }

      

        /// <summary>
        /// Keeps the base editor unless the focused operand holds an expression; then a plain
        /// OpButtonEditRepositoryItem replaces the column's typed editor. The cast assumes every
        /// clause node is an OpClauseNode.
        /// </summary>
        protected override RepositoryItem GetRepositoryItem(ClauseNode node)
        {
            RepositoryItem ri = base.GetRepositoryItem(node);
            OpClauseNode opClauseNode = (OpClauseNode)node;

            if (opClauseNode.Operands.Count > ActiveNodeElementIndex && opClauseNode.Operands[ActiveNodeElementIndex].ValueIsExpression)
            {
                ri = new OpButtonEditRepositoryItem();
            } 

            return ri;
        }

        protected override void InitRepositoryProperties(RepositoryItem ri)
        {
            base.InitRepositoryProperties(ri);
            if (ri is OpButtonEditRepositoryItem opEditor)
            {
                // Clears the buttons first so that this editor shows only the ellipsis button
                // added below.
                opEditor.Buttons.Clear();
            }
            // The date, string and spin items from SetCustomColumns are all handled here, because
            // each is held as a RepositoryItemButtonEdit.
            if (ri is RepositoryItemButtonEdit editor)
            {

                EditorButton myButton = new EditorButton();
                myButton.Kind = ButtonPredefines.Ellipsis;
                myButton.ToolTip = WinForms.Properties.Resources.OpFilterBuilder_AdvancedOption; ;
                // Btn_ButtonClick recognises the advanced button by this tag.
                myButton.Tag = "uxAdvancedButton";
                editor.Buttons.Add(myButton);
            }
        }

        /// <summary>
        /// Loads the focused operand's current value into the editor and selects it. The handlers
        /// attached here are removed in RaiseDisposeValueEditor, so a disposed editor stops writing
        /// into operands.
        /// </summary>
        protected override void RaiseBeforeShowValueEditor(ShowValueEditorEventArgs e)
        {
            base.RaiseBeforeShowValueEditor(e);
            if (e.Editor is ButtonEdit btn)
            {
                if (ActiveClauseNode != null && ActiveNodeElementIndex < ActiveClauseNode.Operands.Count)
                {
                    btn.EditValue = this.ActiveClauseNode.Operands[ActiveNodeElementIndex].Value;
                }
                btn.SelectAll();
                btn.ButtonClick += Btn_ButtonClick;
                btn.EditValueChanged += Btn_EditValueChanged;
            }
        }

        /// <summary>
        /// Writes each change straight into the focused operand instead of waiting for the editor
        /// to close.
        /// </summary>
        private void Btn_EditValueChanged(object sender, EventArgs e)
        {
            ButtonEdit edit = (ButtonEdit)sender;
            if (ActiveClauseNode != null && ActiveNodeElementIndex < ActiveClauseNode.Operands.Count)
            {
                var val = edit.EditValue;
                if(sender is OpSpin op)
                {
                    // Integer spins store an Int32. Convert.ToInt32 rounds halves to even, so 2.5
                    // becomes 2, and a null value becomes 0.
                    if(op.Properties.EditMask == "d")
                    {
                        val = Convert.ToInt32(val);
                    }
                }
                ActiveClauseNode.Operands[ActiveNodeElementIndex].Value = val;
            }
        }

        protected override void RaiseDisposeValueEditor(ValueEditorEventArgs e)
        {
            if (e.Editor is ButtonEdit btn)
            {
                btn.ButtonClick -= Btn_ButtonClick;
                btn.EditValueChanged -= Btn_EditValueChanged;
            }
            base.RaiseDisposeValueEditor(e);
        }

        /// <summary>
        /// Only the tagged button opens the dialog. It receives the operand, the ColumnInfo whose
        /// Name matches the clause property (null if none), and that column's editor. The operation
        /// text is read from label text 2.
        /// </summary>
        private void Btn_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if ((string)e.Button.Tag == "uxAdvancedButton" && ActiveNodeElementIndex < ActiveClauseNode.Operands.Count)
            {
                using (var view = new FormaterKomorkiFiltraView(context))
                {
                    view.LoadModel(ActiveClauseNode.Operands[ActiveNodeElementIndex], this.columnInfoList.Find(a => a.Name == ActiveClauseNode.FirstOperand.PropertyName), (RepositoryItemButtonEdit)FilterColumns[ActiveClauseNode.FirstOperand].ColumnEditor);
                    view.Operacja = FocusedNodeInfo.Texts[2].Text;
                    // On OK the control takes focus back, rebuilds the nodes and raises
                    // ValueChanged for the clause; the using block disposes the dialog either way.
                    if (context.ViewManager.ShowDialog(view) == DialogResult.OK)
                    {
                        this.Select();
                        RefreshNodes();
                        RaiseFilterChanged(new FilterChangedEventArgs(FilterChangedAction.ValueChanged, ActiveClauseNode));
                    }
                }

            }
        }

        private void UxMultiColumnDropDown_Closed(object sender, ClosedEventArgs e)
        {
            // Acts only when the selection differs from the clause's current property.
            if (uxMultiColumnDropDown.EditValue != null && ActiveClauseNode != null && uxMultiColumnDropDown.EditValue.ToString() != ActiveClauseNode.FirstOperand.PropertyName)
            {
                string value = uxMultiColumnDropDown.EditValue.ToString();
                // A typed name that is not one of the node's filter property names is ignored, but
                // the control is still refreshed.
                bool isValid = this.FocusInfo.Node.FilterProperties.OfType<DevExpress.Data.IBoundProperty>().Select(property => property.Name).Contains(value);
                if (isValid)
                {
                    this.MenuItemPropertyClick(value);
                }
                this.Refresh(true, true);
                this.Focus();
            }
            // The drop-down is hidden on every close, whether or not anything changed.
            HideMultiColumnDropDown();
        }

        

        /// <summary>
        /// For property elements the drop-down replaces the base menu; if no focused label is
        /// found, nothing is shown.
        /// </summary>
        protected override void ShowElementMenu(ElementType type)
        {
            if (type == ElementType.Property)
            {
                if (this.FindFocusedLabelInfo() != null)
                {
                    this.ShowMultiColumnDropDown();
                }
            }
            else
            {
                base.ShowElementMenu(type);
            }
        }

        /// <summary>
        /// Runs OpFilterControlHelper.ForceFilterOperandsCount on the focused clause before every
        /// base refresh, including those from RefreshNodes and the Closed handler.
        /// </summary>
        protected override void Refresh(bool clearNodesViewInfo, bool clearViewInfo)
        {
            if (ActiveClauseNode != null)
            {
                OpFilterControlHelper.ForceFilterOperandsCount(ActiveClauseNode);
            }
            base.Refresh(clearNodesViewInfo, clearViewInfo);
        }

        protected override bool ProcessKeys(KeyEventArgs e)
        {
            // Up and Down go to the open drop-down, or are left to an active inline editor.
            // Returning false keeps the base class from also handling them, for example by moving
            // focus between nodes.
            if (!e.Handled && (e.KeyData == Keys.Up || e.KeyData == Keys.Down))
            {
                if (uxMultiColumnDropDown.Visible)
                {
                    uxMultiColumnDropDown.SendKey(e);
                    return false;
                }
                else if (this.ActiveEditor != null)
                {
                    return false;
                }
            }
            return base.ProcessKeys(e);
        }
        #endregion

        #region Private Fields & Propreties
        /// <summary>
        /// Finds the label on the focused node whose editable element produces the current
        /// FocusInfo; returns null when there is no focused node info or no label matches.
        /// </summary>
        internal FilterLabelInfoTextViewInfo FindFocusedLabelInfo()
        {
            if(this.FocusedNodeInfo != null && this.FocusedNodeInfo.ViewInfo != null)
            {
                for(int i = 0; i < this.FocusedNodeInfo.ViewInfo.Count; i++)
                {
                    FilterLabelInfoTextViewInfo info = this.FocusedNodeInfo.ViewInfo[i] as FilterLabelInfoTextViewInfo;
                    if (info != null)
                    {
                        NodeEditableElement nodeEditableElement = info.InfoText.Tag as NodeEditableElement;
                        if (nodeEditableElement != null && nodeEditableElement.CreateFocusInfo() == this.FocusInfo)
                        {
                            return info;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Null when no node is focused; otherwise it is the model's label info for that node.
        /// </summary>
        protected FilterControlLabelInfo FocusedNodeInfo
        {
            get
            {
                if(this.FocusInfo.Node != null)
                {
                    return this.Model[this.FocusInfo.Node];
                }
                return null;
            }
        }
        
        #endregion

        #region Private Methods
        /// <summary>
        /// Rebuilds the elements from the current node state before the full refresh, so operand
        /// values changed outside the inline editors appear.
        /// </summary>
        protected void RefreshNodes()
        {
            ((FilterTreeNodeModel)this.Model).RebuildElements();
            this.Refresh(true, true);
        }

        

        /// <summary>
        /// Preselects the clause's current property, so closing without a change leaves the clause
        /// as it was.
        /// </summary>
        private void ShowMultiColumnDropDown()
        {
            uxMultiColumnDropDown.Bounds = GetMultiColumnDropDownBounds();
            uxMultiColumnDropDown.EditValue = ActiveClauseNode.FirstOperand.PropertyName;
            uxMultiColumnDropDown.Visible = true;
            uxMultiColumnDropDown.Select();
            uxMultiColumnDropDown.ShowPopup();
        }

        private void HideMultiColumnDropDown()
        {
            uxMultiColumnDropDown.Visible = false;
        }

    
       /// <summary>
       /// The view info is cleared so the bounds are measured again. Width is set to 0, so only the
       /// 500-pixel popup shows over the label. Without a focused label, Rectangle.Empty is
       /// returned.
       /// </summary>
       private Rectangle GetMultiColumnDropDownBounds()
        {
            if (FocusedNodeInfo != null && FindFocusedLabelInfo() != null)
            {
                FocusedNodeInfo.ClearViewInfo();
                var bounds = LabelInfoHelper.GetEditorBoundsByElement(FindFocusedLabelInfo());
                bounds.Width = 0;
                return bounds;
            }
            else
            {
                return Rectangle.Empty;
            }            
        }
        #endregion

       
    
        #region Components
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
            this.ResumeLayout(false);
        }
        #endregion
    }

    /// <summary>
    /// Each method builds a constructor view, using the data provider when one is given. It passes
    /// the view to the presenter's matching operation before showing it modally over parent, so the
    /// view is prepared before it appears.
    /// </summary>
    public class FilterViewStrategy 
    { 
        public void FilterEdit(ViewContext context, IFilterPresenter presenter, OpForm parent, IFilterableListDataProvider dataProvider) 
        {
            KonstruktorFiltraView view = dataProvider == null ? new KonstruktorFiltraView(context) : new KonstruktorFiltraView(context, dataProvider);
            presenter.FilterEdit(view);
            view.ShowModal(parent);
        }

        public void FilterAdd(ViewContext context, IFilterPresenter presenter, OpForm parent, IFilterableListDataProvider dataProvider)
        {
            KonstruktorFiltraView view = dataProvider == null ? new KonstruktorFiltraView(context) : new KonstruktorFiltraView(context, dataProvider);
            presenter.FilterAdd(view);
            view.ShowModal(parent);
        }

        public void FilterClone(ViewContext context, IFilterPresenter presenter, OpForm parent, IFilterableListDataProvider dataProvider)
        {
            KonstruktorFiltraView view = dataProvider == null ? new KonstruktorFiltraView(context) : new KonstruktorFiltraView(context, dataProvider);
            presenter.FilterClone(view);
            view.ShowModal(parent);
        }
    }
}
