/*
 * Extends the DevExpress layout customization form with an extra tab that holds a one-column grid
 * showing the "Ope_Kod" field. The constructor builds the controls and then moves that tab after
 * the layout tree view tab. OnLoad binds the grid to a provider built from the static context's
 * data, so the grid has no rows until the form loads.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid.Columns;
using Optima.Common.DataAccess.Common;
using Optima.Common.Logic;
using Priteno.Common.View.WinForms.Controls.GridViews;

using Optima.Common.View.WinForms.Controls.Layout;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGridColumn = Optima.Common.View.WinForms.Controls.OpGridColumn;
using OpGridListView = Optima.Common.View.WinForms.Controls.GridViews.OpGridListView;
using OpListGrid = Optima.Common.View.WinForms.Controls.OpListGrid;
using PritenoContext = Optima.Common.Logic.OptimaContext;
namespace Priteno.Common.View.WinForms.Controls.Layout
{
    public class OpCustomDataLayoutControlCustomizationForm : DevExpress.XtraLayout.Customization.CustomizationForm
    {
        private IContainer components;
        private DevExpress.XtraLayout.LayoutControlGroup operatorListGroup;
        private DevExpress.XtraLayout.LayoutControlItem uxOperatorListGridLCI;
        private OpGridListView uxOperatorListGridView;
        private OpListGrid uxOperatorListGrid;
        private OpGridColumn uxOperatorKodColumn;

        public OpCustomDataLayoutControlCustomizationForm()
        {
            components = null;
            InitializeComponent();
            // This has to run after InitializeComponent, because operatorListGroup is null until
            // InitializeComponent creates it and adds it to the tab pages.
            tabbedControlGroup1.MoveTabPage(new DevExpress.XtraLayout.Customization.LayoutItemDragController(operatorListGroup, layoutTreeViewGroup, InsertLocation.After, LayoutType.Horizontal));
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The data source is assigned after base.OnLoad, not in the constructor, so the
            // context data is read only when the form is actually shown.
            uxOperatorListGrid.DataSource = new OpeListaDataProvider(PritenoContext.Instance.Data);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each BeginInit below is paired with an EndInit at the end, in the same order. Any new
        /// layout item must be set up between the two so that layout is not recomputed midway
        /// through setup.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpCustomDataLayoutControlCustomizationForm));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.operatorListGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.uxOperatorListGridLCI = new DevExpress.XtraLayout.LayoutControlItem();
            this.uxOperatorListGridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxOperatorListGrid = new OpListGrid();
            this.uxOperatorKodColumn = new OpGridColumn();
            ((ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.hiddenItemsList1)).BeginInit();
            ((ISupportInitialize)(this.templateListGroup)).BeginInit();
            ((ISupportInitialize)(this.templateList)).BeginInit();
            ((ISupportInitialize)(this.templatesListLCI)).BeginInit();
            ((ISupportInitialize)(this.searchControlForHiddenItems.Properties)).BeginInit();
            ((ISupportInitialize)(this.searchControlForLayoutTreeView.Properties)).BeginInit();
            ((ISupportInitialize)(this.searchControlForTemplateList.Properties)).BeginInit();
            ((ISupportInitialize)(this.searchControlForTemplateListItem)).BeginInit();
            ((ISupportInitialize)(this.hiddenItemsGroup)).BeginInit();
            ((ISupportInitialize)(this.hiddenItemsListItem)).BeginInit();
            ((ISupportInitialize)(this.searchControlForHiddenItemsItem)).BeginInit();
            ((ISupportInitialize)(this.panelTemplateItem)).BeginInit();
            ((ISupportInitialize)(this.layoutTreeViewGroup)).BeginInit();
            ((ISupportInitialize)(this.layoutTreeViewItem)).BeginInit();
            ((ISupportInitialize)(this.searchControlForLayoutTreeViewItem)).BeginInit();
            ((ISupportInitialize)(this.propertyGridItem)).BeginInit();
            ((ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((ISupportInitialize)(this.panelTemplateItemSplitterItem)).BeginInit();
            ((ISupportInitialize)(this.operatorListGroup)).BeginInit();
            ((ISupportInitialize)(this.uxOperatorListGrid)).BeginInit();
            ((ISupportInitialize)(this.uxOperatorListGridView)).BeginInit();
            ((ISupportInitialize)(this.uxOperatorListGridLCI)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.uxOperatorListGrid);
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2300, 277, 848, 577);
            this.layoutControl1.OptionsFocus.AllowFocusTabbedGroups = false;
            resources.ApplyResources(this.layoutControl1, "layoutControl1");

            this.layoutControl1.Controls.SetChildIndex(this.templateList, 0);
            this.layoutControl1.Controls.SetChildIndex(this.customizationPropertyGrid1, 0);
            this.layoutControl1.Controls.SetChildIndex(this.searchControlForHiddenItems, 0);
            this.layoutControl1.Controls.SetChildIndex(this.searchControlForLayoutTreeView, 0);
            this.layoutControl1.Controls.SetChildIndex(this.panelTemplate, 0);
            this.layoutControl1.Controls.SetChildIndex(this.searchControlForTemplateList, 0);
            this.layoutControl1.Controls.SetChildIndex(this.hiddenItemsList1, 0);
            this.layoutControl1.Controls.SetChildIndex(this.uxOperatorListGrid, 0);
            // 
            // layoutTreeView1
            // 
            resources.ApplyResources(this.layoutTreeView1, "layoutTreeView1");
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Size = new System.Drawing.Size(800, 450);
            // 
            // editorButtonImageOptions1
            // 
            resources.ApplyResources(editorButtonImageOptions1, "editorButtonImageOptions1");
            editorButtonImageOptions1.SvgImageSize = new System.Drawing.Size(16, 16);
            // 
            // editorButtonImageOptions2
            // 
            resources.ApplyResources(editorButtonImageOptions2, "editorButtonImageOptions2");
            editorButtonImageOptions2.SvgImageSize = new System.Drawing.Size(16, 16);
            // 
            // editorButtonImageOptions3
            // 
            resources.ApplyResources(editorButtonImageOptions3, "editorButtonImageOptions3");
            editorButtonImageOptions3.SvgImageSize = new System.Drawing.Size(16, 16);
            // 
            // editorButtonImageOptions4
            // 
            resources.ApplyResources(editorButtonImageOptions4, "editorButtonImageOptions4");
            editorButtonImageOptions4.SvgImageSize = new System.Drawing.Size(16, 16);

            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.CustomHeaderButtons.AddRange(new DevExpress.XtraTab.Buttons.CustomHeaderButton[] {
            new DevExpress.XtraTab.Buttons.CustomHeaderButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons"), resources.GetString("tabbedControlGroup1.CustomHeaderButtons1"), (int)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons2"), (bool)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons3"), (bool)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons4"), editorButtonImageOptions1, serializableAppearanceObject1, resources.GetString("tabbedControlGroup1.CustomHeaderButtons5"), resources.GetObject("tabbedControlGroup1.CustomHeaderButtons6"), (DevExpress.Utils.SuperToolTip)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons7")),
            new DevExpress.XtraTab.Buttons.CustomHeaderButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons8"), resources.GetString("tabbedControlGroup1.CustomHeaderButtons9"), (int)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons10"), (bool)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons11"), (bool)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons12"), editorButtonImageOptions2, serializableAppearanceObject2, resources.GetString("tabbedControlGroup1.CustomHeaderButtons13"), resources.GetObject("tabbedControlGroup1.CustomHeaderButtons14"), (DevExpress.Utils.SuperToolTip)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons15")),
            new DevExpress.XtraTab.Buttons.CustomHeaderButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons16")),
            new DevExpress.XtraTab.Buttons.CustomHeaderButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons17"), resources.GetString("tabbedControlGroup1.CustomHeaderButtons18"), (int)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons19"), (bool)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons20"), (bool)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons21"), editorButtonImageOptions3, serializableAppearanceObject3, resources.GetString("tabbedControlGroup1.CustomHeaderButtons22"), resources.GetObject("tabbedControlGroup1.CustomHeaderButtons23"), (DevExpress.Utils.SuperToolTip)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons24")),
            new DevExpress.XtraTab.Buttons.CustomHeaderButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons25"), resources.GetString("tabbedControlGroup1.CustomHeaderButtons26"), (int)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons27"), (bool)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons28"), (bool)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons29"), editorButtonImageOptions4, serializableAppearanceObject4, resources.GetString("tabbedControlGroup1.CustomHeaderButtons30"), resources.GetObject("tabbedControlGroup1.CustomHeaderButtons31"), (DevExpress.Utils.SuperToolTip)resources.GetObject("tabbedControlGroup1.CustomHeaderButtons32"))});
            this.tabbedControlGroup1.SelectedTabPage = this.operatorListGroup;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(780, 430);
            this.tabbedControlGroup1.TabPages.AddRange(new BaseLayoutItem[] {
            this.operatorListGroup});
            // 
            // hiddenItemsList1
            // 
            resources.ApplyResources(this.hiddenItemsList1, "hiddenItemsList1");
            // 
            // customizationPropertyGrid1
            // 
            resources.ApplyResources(this.customizationPropertyGrid1, "customizationPropertyGrid1");
            // 
            // templateListGroup
            // 
            this.templateListGroup.Size = new System.Drawing.Size(756, 384);
            // 
            // templateList
            // 
            resources.ApplyResources(this.templateList, "templateList");
            // 
            // templatesListLCI
            // 
            this.templatesListLCI.Size = new System.Drawing.Size(251, 360);
            // 
            // searchControlForHiddenItems
            // 
            resources.ApplyResources(this.searchControlForHiddenItems, "searchControlForHiddenItems");
            // 
            // searchControlForLayoutTreeView
            // 
            resources.ApplyResources(this.searchControlForLayoutTreeView, "searchControlForLayoutTreeView");
            // 
            // searchControlForTemplateList
            // 
            resources.ApplyResources(this.searchControlForTemplateList, "searchControlForTemplateList");
            // 
            // searchControlForTemplateListItem
            // 
            this.searchControlForTemplateListItem.Size = new System.Drawing.Size(251, 24);
            // 
            // hiddenItemsGroup
            // 
            resources.ApplyResources(this.hiddenItemsGroup, "hiddenItemsGroup");
            this.hiddenItemsGroup.Size = new System.Drawing.Size(756, 384);
            // 
            // hiddenItemsListItem
            // 
            this.hiddenItemsListItem.Size = new System.Drawing.Size(756, 360);
            // 
            // searchControlForHiddenItemsItem
            // 
            this.searchControlForHiddenItemsItem.Size = new System.Drawing.Size(756, 24);
            // 
            // panelTemplate
            // 
            resources.ApplyResources(this.panelTemplate, "panelTemplate");
            // 
            // panelTemplateItem
            // 
            this.panelTemplateItem.Location = new System.Drawing.Point(256, 0);
            this.panelTemplateItem.Size = new System.Drawing.Size(500, 384);
            // 
            // layoutTreeViewGroup
            // 
            this.layoutTreeViewGroup.Size = new System.Drawing.Size(756, 384);
            // 
            // layoutTreeViewItem
            // 
            this.layoutTreeViewItem.Size = new System.Drawing.Size(306, 360);
            // 
            // searchControlForLayoutTreeViewItem
            // 
            this.searchControlForLayoutTreeViewItem.Size = new System.Drawing.Size(306, 24);
            // 
            // propertyGridItem
            // 
            this.propertyGridItem.Location = new System.Drawing.Point(311, 0);
            this.propertyGridItem.Size = new System.Drawing.Size(445, 384);
            // 
            // splitterItem1
            // 
            this.splitterItem1.Location = new System.Drawing.Point(306, 0);
            this.splitterItem1.Size = new System.Drawing.Size(5, 384);
            // 
            // panelTemplateItemSplitterItem
            // 
            this.panelTemplateItemSplitterItem.Location = new System.Drawing.Point(251, 0);
            this.panelTemplateItemSplitterItem.Size = new System.Drawing.Size(5, 384);
            // 
            // operatorListGroup
            // 
            resources.ApplyResources(this.operatorListGroup, "operatorListGroup");
            this.operatorListGroup.Items.AddRange(new BaseLayoutItem[] {
            this.uxOperatorListGridLCI});
            this.operatorListGroup.Location = new System.Drawing.Point(0, 0);
            this.operatorListGroup.Name = "operatorListGroup";
            this.operatorListGroup.Size = new System.Drawing.Size(756, 384);

            // 
            // uxOperatorListGrid
            // 
            this.uxOperatorListGrid.ContainerControl = this;
            resources.ApplyResources(this.uxOperatorListGrid, "uxOperatorListGrid");
            this.uxOperatorListGrid.MainView = this.uxOperatorListGridView;
            this.uxOperatorListGrid.Name = "uxOperatorListGrid";
            this.uxOperatorListGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxOperatorListGridView});
            // 
            // uxOperatorListGridView
            // 
            this.uxOperatorListGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxOperatorKodColumn});
            this.uxOperatorListGridView.GridControl = this.uxOperatorListGrid;
            this.uxOperatorListGridView.Name = "uxOperatorListGridView";
            this.uxOperatorListGridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            // 
            // uxOperatorListGridLCI
            // 
            this.uxOperatorListGridLCI.Control = this.uxOperatorListGrid;
            this.uxOperatorListGridLCI.Location = new System.Drawing.Point(0, 0);
            this.uxOperatorListGridLCI.Name = "layoutControlItem1";
            this.uxOperatorListGridLCI.Size = new System.Drawing.Size(756, 384);
            this.uxOperatorListGridLCI.TextSize = new System.Drawing.Size(0, 0);
            this.uxOperatorListGridLCI.TextVisible = false;
            // 
            // uxOperatorKodColumn
            // 
            resources.ApplyResources(this.uxOperatorKodColumn, "uxOperatorKodColumn");
            this.uxOperatorKodColumn.FieldName = "Ope_Kod";
            this.uxOperatorKodColumn.Name = "uxOperatorKodColumn";
            // 
            // OpCustomDataLayoutControlCustomizationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OpCustomDataLayoutControlCustomizationForm";

            ((ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((ISupportInitialize)(this.hiddenItemsList1)).EndInit();
            ((ISupportInitialize)(this.templateListGroup)).EndInit();
            ((ISupportInitialize)(this.templateList)).EndInit();
            ((ISupportInitialize)(this.templatesListLCI)).EndInit();
            ((ISupportInitialize)(this.searchControlForHiddenItems.Properties)).EndInit();
            ((ISupportInitialize)(this.searchControlForLayoutTreeView.Properties)).EndInit();
            ((ISupportInitialize)(this.searchControlForTemplateList.Properties)).EndInit();
            ((ISupportInitialize)(this.searchControlForTemplateListItem)).EndInit();
            ((ISupportInitialize)(this.hiddenItemsGroup)).EndInit();
            ((ISupportInitialize)(this.hiddenItemsListItem)).EndInit();
            ((ISupportInitialize)(this.searchControlForHiddenItemsItem)).EndInit();
            ((ISupportInitialize)(this.panelTemplateItem)).EndInit();
            ((ISupportInitialize)(this.layoutTreeViewGroup)).EndInit();
            ((ISupportInitialize)(this.layoutTreeViewItem)).EndInit();
            ((ISupportInitialize)(this.searchControlForLayoutTreeViewItem)).EndInit();
            ((ISupportInitialize)(this.propertyGridItem)).EndInit();
            ((ISupportInitialize)(this.splitterItem1)).EndInit();
            ((ISupportInitialize)(this.panelTemplateItemSplitterItem)).EndInit();
            ((ISupportInitialize)(this.operatorListGroup)).EndInit();
            ((ISupportInitialize)(this.uxOperatorListGrid)).EndInit();
            ((ISupportInitialize)(this.uxOperatorListGridView)).EndInit();
            ((ISupportInitialize)(this.uxOperatorListGridLCI)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
