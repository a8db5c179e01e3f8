/*
 * A form for editing an ordered list of column styles, where each row pairs a condition with font
 * style flags and a font color, all edited inline in a grid. On load the grid is bound directly to
 * the style collection, so moves and deletes made here change that collection in place. The up and
 * down buttons move the focused row by removing it and reinserting it one position over. A focus
 * change re-evaluates which of those buttons are enabled. The condition cell's button opens a
 * modal editor on a copy of the condition and writes the result back only when the dialog returns
 * OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.View.Presenters.ListEventArgs;
using Optima.Common.View.WinForms.Sublists;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using DevExpress.XtraBars.Ribbon;

using UserColumnStyle = Priteno.Common.View.WinForms.Settings.Customization.ListCustomization.UserColumnStyle;
using UserColumnStyleCollection = Priteno.Common.View.WinForms.Settings.Customization.ListCustomization.UserColumnStyleCollection;
using UserColumnStyleConditionEditView = Priteno.Common.View.WinForms.Settings.Customization.ListCustomization.UserColumnStyleConditionEditView;
namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
    [View(ViewId.UserColumnStyleView)]
    public class UserColumnStyleView : OpEditForm
    {
        /// <summary>
        /// The collection the grid is bound to; ColumnStyles returns this same instance, so callers
        /// read the edited state from it.
        /// </summary>
        private readonly UserColumnStyleCollection columnStyles;
        /// <summary>
        /// Passed unchanged to each condition editor dialog as the set of columns a condition may
        /// refer to.
        /// </summary>
        private readonly ColumnInfo[] availableFilterColumns;
        
        #region Designer code

        private System.ComponentModel.IContainer components = null;
        private OpGridBasedSublistControl uxSublist;
        private OpGridColumn uxSublistColumnCondition;
        private OpGridColumn uxSublistColumnFontStyle;
        private OpGridColumn uxSublistColumnFontColor;
        private OpColorEditRepositoryItem uxSublistFontColorRepositoryItem;
        private OpCheckedComboBoxRepositoryItem uxSublistFontStyleRepositoryItem;
        private OpButton uxBubbleDownButton;
        private OpButton uxBubbleUpButton;
        private OpButtonEditRepositoryItem uxSublistConditionColumnRepositoryItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(UserColumnStyleView));
            this.uxSublist = new Optima.Common.View.WinForms.Sublists.OpGridBasedSublistControl();
            this.uxSublistFontColorRepositoryItem = new Optima.Common.View.WinForms.Controls.Infrastructure.OpColorEditRepositoryItem();
            this.uxSublistFontStyleRepositoryItem = new Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckedComboBoxRepositoryItem();
            this.uxSublistConditionColumnRepositoryItem = new Optima.Common.View.WinForms.Controls.Infrastructure.OpButtonEditRepositoryItem();
            this.uxSublistColumnFontColor = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxSublistColumnFontStyle = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxSublistColumnCondition = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxBubbleUpButton = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxBubbleDownButton = new Optima.Common.View.WinForms.Controls.OpButton();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublist)).BeginInit();
            this.uxSublist.FlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublist.Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublist.GridView)).BeginInit();
            this.uxSublist.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublistFontColorRepositoryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublistFontStyleRepositoryItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublistConditionColumnRepositoryItem)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            ((DevExpress.Utils.ImageOptions)(this.uxSaveButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            ((DevExpress.Utils.ImageOptions)(this.uxCancelButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxSublist
            // 
            resources.ApplyResources(this.uxSublist.AddButton, "uxSublist.AddButton");
            ((DevExpress.Utils.ImageOptions)(this.uxSublist.AddButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxSublist.AddButton.ImageOptions.Image")));
            this.uxSublist.AddButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxSublist, "uxSublist");
            this.uxSublist.ButtonPosition = Optima.Common.View.WinForms.Sublists.SublistButtonPosition.Bottom;
            this.uxSublist.ContainerControl = this;
            this.uxSublist.DefaultAddMode = Optima.Common.View.ListAddMode.MultipleRowsInline;
            this.uxSublist.DefaultEditMode = Optima.Common.View.ListEditMode.Inline;
            this.uxSublist.FlowLayoutPanel.SetFlowBreak(this.uxSublist.DeleteButton, true);
            resources.ApplyResources(this.uxSublist.DeleteButton, "uxSublist.DeleteButton");
            ((DevExpress.Utils.ImageOptions)(this.uxSublist.DeleteButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxSublist.DeleteButton.ImageOptions.Image")));
            this.uxSublist.DeleteButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxSublist.FlowLayoutPanel.SetFlowBreak(this.uxSublist.EditButton, true);
            resources.ApplyResources(this.uxSublist.EditButton, "uxSublist.EditButton");
            ((DevExpress.Utils.ImageOptions)(this.uxSublist.EditButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxSublist.EditButton.ImageOptions.Image")));
            this.uxSublist.EditButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxSublist.Grid.AllowDrop = true;
            this.uxSublist.Grid.ContainerControl = this;
            this.uxSublist.Grid.MainView = this.uxSublist.GridView;
            this.uxSublist.Grid.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Never;
            this.uxSublist.Grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.uxSublistFontColorRepositoryItem,
            this.uxSublistFontStyleRepositoryItem,
            this.uxSublistConditionColumnRepositoryItem});
            this.uxSublist.GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxSublistColumnFontColor,
            this.uxSublistColumnFontStyle,
            this.uxSublistColumnCondition});
            this.uxSublist.GridView.GridControl = this.uxSublist.Grid;
            this.uxSublist.GridView.Name = "GridView";
            this.uxSublist.GridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this.uxSublist.GridView.OptionsCustomization.AllowGroup = false;
            this.uxSublist.GridView.OptionsCustomization.AllowSort = false;
            this.uxSublist.GridView.OptionsSelection.CheckBoxMultiSelect = true;
            this.uxSublist.GridView.OptionsView.ColumnAutoWidth = true;
            this.uxSublist.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.uxSublistGridView_FocusedRowChanged);
            this.uxSublist.Grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxSublist.GridView});
            resources.ApplyResources(this.uxSublist.MultiInsertButton, "uxSublist.MultiInsertButton");
            ((DevExpress.Utils.ImageOptions)(this.uxSublist.MultiInsertButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxSublist.MultiInsertButton.ImageOptions.Image")));
            this.uxSublist.MultiInsertButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxSublist.Name = "uxSublist";
            this.uxSublist.ItemsDeleting += new System.EventHandler<Optima.Common.View.Presenters.ListEventArgs.ComSublistItemsDeletingEventArgs>(this.uxSublist_ItemsDeleting);
            // 
            // uxSublistFontColorRepositoryItem
            // 
            resources.ApplyResources(this.uxSublistFontColorRepositoryItem, "uxSublistFontColorRepositoryItem");
            this.uxSublistFontColorRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSublistFontColorRepositoryItem.Buttons"))))});
            this.uxSublistFontColorRepositoryItem.EmptyColorDisplayText = "Brak";
            this.uxSublistFontColorRepositoryItem.Name = "uxSublistFontColorRepositoryItem";
            this.uxSublistFontColorRepositoryItem.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            // 
            // uxSublistFontStyleRepositoryItem
            // 
            this.uxSublistFontStyleRepositoryItem.AllowMultiSelect = true;
            resources.ApplyResources(this.uxSublistFontStyleRepositoryItem, "uxSublistFontStyleRepositoryItem");
            this.uxSublistFontStyleRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSublistFontStyleRepositoryItem.Buttons"))))});
            this.uxSublistFontStyleRepositoryItem.Name = "uxSublistFontStyleRepositoryItem";
            this.uxSublistFontStyleRepositoryItem.SelectAllItemVisible = false;
            // 
            // uxSublistConditionColumnRepositoryItem
            // 
            resources.ApplyResources(this.uxSublistConditionColumnRepositoryItem, "uxSublistConditionColumnRepositoryItem");
            this.uxSublistConditionColumnRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxSublistConditionColumnRepositoryItem.Name = "uxSublistConditionColumnRepositoryItem";
            this.uxSublistConditionColumnRepositoryItem.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.uxSublistConditionRepositoryItem_ButtonClick);
            // 
            // uxSublistColumnCondition
            // 
            resources.ApplyResources(this.uxSublistColumnCondition, "uxSublistColumnCondition");
            this.uxSublistColumnCondition.ColumnEdit = this.uxSublistConditionColumnRepositoryItem;
            this.uxSublistColumnCondition.FieldName = "Condition.Value";
            this.uxSublistColumnCondition.Name = "uxSublistColumnCondition";
            this.uxSublistColumnCondition.OptionsColumn.AllowEdit = true;
            this.uxSublistColumnCondition.OptionsColumn.DisableAverageSummary = true;
            this.uxSublistColumnCondition.OptionsColumn.DisableMaxSummary = true;
            this.uxSublistColumnCondition.OptionsColumn.DisableMinSummary = true;
            this.uxSublistColumnCondition.OptionsColumn.DisableSumSummary = true;
            // 
            // uxSublistColumnFontStyle
            // 
            resources.ApplyResources(this.uxSublistColumnFontStyle, "uxSublistColumnFontStyle");
            this.uxSublistColumnFontStyle.ColumnEdit = this.uxSublistFontStyleRepositoryItem;
            this.uxSublistColumnFontStyle.FieldName = "FontStyle";
            this.uxSublistColumnFontStyle.Name = "uxSublistColumnFontStyle";
            this.uxSublistColumnFontStyle.OptionsColumn.AllowEdit = true;
            this.uxSublistColumnFontStyle.OptionsColumn.DisableAverageSummary = true;
            this.uxSublistColumnFontStyle.OptionsColumn.DisableMaxSummary = true;
            this.uxSublistColumnFontStyle.OptionsColumn.DisableMinSummary = true;
            this.uxSublistColumnFontStyle.OptionsColumn.DisableSumSummary = true;
            // 
            // uxSublistColumnFontColor
            // 
            resources.ApplyResources(this.uxSublistColumnFontColor, "uxSublistColumnFontColor");
            this.uxSublistColumnFontColor.ColumnEdit = this.uxSublistFontColorRepositoryItem;
            this.uxSublistColumnFontColor.FieldName = "FontColor";
            this.uxSublistColumnFontColor.Name = "uxSublistColumnFontColor";
            this.uxSublistColumnFontColor.OptionsColumn.AllowEdit = true;
            this.uxSublistColumnFontColor.OptionsColumn.DisableAverageSummary = true;
            this.uxSublistColumnFontColor.OptionsColumn.DisableMaxSummary = true;
            this.uxSublistColumnFontColor.OptionsColumn.DisableMinSummary = true;
            this.uxSublistColumnFontColor.OptionsColumn.DisableSumSummary = true;
            // 
            // uxBubbleUpButton
            // 
            resources.ApplyResources(this.uxBubbleUpButton, "uxBubbleUpButton");
            ((DevExpress.Utils.ImageOptions)(this.uxBubbleUpButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxBubbleUpButton.ImageOptions.Image")));
            this.uxBubbleUpButton.Name = "uxBubbleUpButton";
            this.uxBubbleUpButton.Click += new System.EventHandler(this.uxBubbleUpButton_Click);
            // 
            // uxBubbleDownButton
            // 
            resources.ApplyResources(this.uxBubbleDownButton, "uxBubbleDownButton");
            ((DevExpress.Utils.ImageOptions)(this.uxBubbleDownButton.ImageOptions)).Image = ((System.Drawing.Image)(resources.GetObject("uxBubbleDownButton.ImageOptions.Image")));
            this.uxBubbleDownButton.Name = "uxBubbleDownButton";
            this.uxBubbleDownButton.Click += new System.EventHandler(this.uxBubbleDownButton_Click);
            // 
            // UserColumnStyleView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxBubbleDownButton);
            this.Controls.Add(this.uxBubbleUpButton);
            this.Controls.Add(this.uxSublist);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "UserColumnStyleView";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxSublist, 0);
            this.Controls.SetChildIndex(this.uxBubbleUpButton, 0);
            this.Controls.SetChildIndex(this.uxBubbleDownButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            this.uxSublist.FlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxSublist.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublist.Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublist)).EndInit();
            this.uxSublist.ResumeLayout(false);
            this.uxSublist.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublistFontColorRepositoryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublistFontStyleRepositoryItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSublistConditionColumnRepositoryItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        
    

        /// <summary>
        /// Without a context, the fields get an empty collection and an empty column array so they
        /// are never null.
        /// </summary>
        public UserColumnStyleView()
        {
            InitializeComponent();
            columnStyles = new UserColumnStyleCollection();
            availableFilterColumns = new ColumnInfo[0];
        }

        
        public UserColumnStyleView(ViewContext context, UserColumnStyleCollection columnStyles, ColumnInfo[] availableFilterColumns)
            : base(context)
        {
            InitializeComponent();

            this.columnStyles = columnStyles;
            this.availableFilterColumns = availableFilterColumns;
        }


        /// <summary>
        /// Style kolumn
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UserColumnStyleCollection ColumnStyles
        {
            get { return columnStyles; }
        }


        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The grid is bound here, after base.OnLoad, rather than in the constructors.
            uxSublist.Grid.DataSource = columnStyles;
            // The enum's flags become the checkable font style options, and several can be checked
            // at once.
            uxSublistFontStyleRepositoryItem.SetFlags(typeof(UserColumnFontStyles));
        }


        void uxBubbleDownButton_Click(object sender, EventArgs e)
        {
            MoveSelectedItems(false);
        }


        void uxBubbleUpButton_Click(object sender, EventArgs e)
        {
            MoveSelectedItems(true);
        }

        
        void uxSublistGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
         {
             UpdateButtonEnabled();
         }


         void uxSublistConditionRepositoryItem_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
         {
             EditCondition();
         }


         void uxSublist_ItemsDeleting(object sender, ComSublistItemsDeletingEventArgs e)
         {
             // Acts only when the deletion has not been cancelled. It removes the items from the
             // bound collection itself and marks the event handled.
             if (e.Cancel == false)
             {
                 // The casts throw if the items are not an object array of UserColumnStyle.
                 foreach (UserColumnStyle item in (object[])e.Items)
                     columnStyles.Remove(item);

                 // Rows below a removed item shift up, so the checkbox selection is cleared and
                 // the button state is recomputed for the new focused position.
                 uxSublist.GridView.CheckboxUnselectAllRows();
                 UpdateButtonEnabled();
                 e.Handled = true;
             }
         }


         /// <summary>
         /// Przesuwa zaznaczony wiersz w dół/w górę
         /// </summary>
         private void MoveSelectedItems(bool isUp)
         {
             int rowHandle = uxSublist.GridView.FocusedRowHandle;

             if (uxSublist.GridView.IsDataRow(rowHandle))
             {
                 // The target is clamped to the list bounds. With 5 styles, moving row 4 down
                 // gives Min(5, 4) = 4, and moving row 0 up gives Max(-1, 0) = 0. Both equal the
                 // current row, so nothing moves.
                 int newRow = isUp ? Math.Max(rowHandle - 1, 0) : Math.Min(rowHandle + 1, columnStyles.Count - 1);

                 if (newRow != rowHandle)
                 {
                     // The row handle is used directly as a collection index, which relies on the
                     // grid order matching the collection order; grid sorting and grouping are
                     // disabled.
                     UserColumnStyle movedStyle = columnStyles[rowHandle];
                     columnStyles.RemoveAt(rowHandle);
                     columnStyles.Insert(newRow, movedStyle);
                     // Focus follows the moved item, which raises FocusedRowChanged and so updates
                     // the buttons.
                     uxSublist.GridView.FocusedRowHandle = newRow;
                 }
             }
         }


         private void UpdateButtonEnabled()
        {
            int rowHandle = uxSublist.GridView.FocusedRowHandle;

            if (uxSublist.GridView.IsDataRow(rowHandle))
            {
                // With 3 styles, row 0 enables only Down, row 2 enables only Up, and row 1 enables
                // both.
                uxBubbleUpButton.Enabled = rowHandle > 0;
                uxBubbleDownButton.Enabled = rowHandle < columnStyles.Count - 1;
            }
            else
                uxBubbleUpButton.Enabled = uxBubbleDownButton.Enabled = false;
        }

         
         private void EditCondition()
         {
             UserColumnStyle userColumnStyle = uxSublist.GridView.GetFocusedRow() as UserColumnStyle;
             if (userColumnStyle != null)
             {
                 // The dialog edits a clone, so cancelling leaves the style's condition untouched.
                 UserColumnStyleConditionEditView view = new UserColumnStyleConditionEditView(Context, userColumnStyle.Condition.Clone(), availableFilterColumns);
                 if (view.ShowDialog(this) == DialogResult.OK)
                 {
                     userColumnStyle.Condition = view.Condition;
                     // The open cell editor is refreshed to show the new condition, and its text
                     // is then selected if it is a button edit.
                     uxSublist.GridView.RefreshEditor(true);

                     OpButtonEdit editor = uxSublist.GridView.ActiveEditor as OpButtonEdit;
                     if (editor != null)
                         editor.SelectAll();
                 }
             }
         }
    }
}
