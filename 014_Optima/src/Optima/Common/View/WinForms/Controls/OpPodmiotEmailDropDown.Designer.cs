namespace Optima.Common.View.WinForms.Controls
{
    partial class OpPodmiotEmailDropDown
    {
        private System.ComponentModel.IContainer components = null;

        private OpDropDownGrid uxDropDownGrid;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridLookupListView uxDropDownGridView;
        private OpGridColumn uxKodColumn;
        private OpGridColumn uxNazwaColumn;
        private OpGridColumn uxPrzedstawicielColumn;
        private OpGridColumn uxEmailColumn;
        private OpButtonEdit uxButtonEdit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpPodmiotEmailDropDown));
            this.uxDropDownGrid = new OpDropDownGrid();
            this.uxDropDownGridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridLookupListView();
            this.uxKodColumn = new OpGridColumn();
            this.uxNazwaColumn = new OpGridColumn();
            this.uxPrzedstawicielColumn = new OpGridColumn();
            this.uxEmailColumn = new OpGridColumn();
            this.uxButtonEdit = new OpButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDropDownGrid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDropDownGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxDropDownGrid
            // 
            resources.ApplyResources(this.uxDropDownGrid, "uxDropDownGrid");
            this.uxDropDownGrid.Name = "uxDropDownGrid";
            this.uxDropDownGrid.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDropDownGrid.Properties.Buttons"))))});
            this.uxDropDownGrid.Properties.DisplayMember = "Email";
            this.uxDropDownGrid.Properties.PopupFormSize = new System.Drawing.Size(500, 0);
            this.uxDropDownGrid.Properties.PopupView = this.uxDropDownGridView;
            this.uxDropDownGrid.Properties.UseServerMode = true;
            this.uxDropDownGrid.Properties.ValueMember = "PodmiotEmailId";
            this.uxDropDownGrid.Properties.View = this.uxDropDownGridView;
            this.uxDropDownGrid.TabStop = false;
            this.uxDropDownGrid.UseDelayedAutoSearchInServerMode = false;
            this.uxDropDownGrid.UseServerMode = true;
            this.uxDropDownGrid.AutoSearchCharProcessed += new System.EventHandler(this.uxDropDownGrid_AutoSearchCharProcessed);
            this.uxDropDownGrid.PopupFormKeyDown += new System.Windows.Forms.KeyEventHandler(this.uxDropDownGrid_PopupFormKeyDown);
            this.uxDropDownGrid.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.uxDropDownGrid_Closed);
            // 
            // uxDropDownGridView
            // 
            this.uxDropDownGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxKodColumn,
            this.uxNazwaColumn,
            this.uxPrzedstawicielColumn,
            this.uxEmailColumn});
            this.uxDropDownGridView.Name = "uxDropDownGridView";
            this.uxDropDownGridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxDropDownGridView.OptionsView.ShowColumnHeaders = true;
            // 
            // uxKodColumn
            // 
            resources.ApplyResources(this.uxKodColumn, "uxKodColumn");
            this.uxKodColumn.FieldName = "Pod_Kod";
            this.uxKodColumn.Name = "uxKodColumn";
            this.uxKodColumn.OptionsColumn.AllowShowHide = false;
            // 
            // uxNazwaColumn
            // 
            resources.ApplyResources(this.uxNazwaColumn, "uxNazwaColumn");
            this.uxNazwaColumn.FieldName = "Pod_Nazwa1";
            this.uxNazwaColumn.Name = "uxNazwaColumn";
            this.uxNazwaColumn.OptionsColumn.AllowShowHide = false;
            // 
            // uxPrzedstawicielColumn
            // 
            resources.ApplyResources(this.uxPrzedstawicielColumn, "uxPrzedstawicielColumn");
            this.uxPrzedstawicielColumn.FieldName = "KnO_Nazwisko";
            this.uxPrzedstawicielColumn.Name = "uxPrzedstawicielColumn";
            this.uxPrzedstawicielColumn.OptionsColumn.AllowShowHide = false;
            // 
            // uxEmailColumn
            // 
            resources.ApplyResources(this.uxEmailColumn, "uxEmailColumn");
            this.uxEmailColumn.FieldName = "Email";
            this.uxEmailColumn.Name = "uxEmailColumn";
            this.uxEmailColumn.OptionsColumn.AllowShowHide = false;
            // 
            // uxButtonEdit
            // 
            resources.ApplyResources(this.uxButtonEdit, "uxButtonEdit");
            this.uxButtonEdit.Name = "uxButtonEdit";
            this.uxButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxButtonEdit.Properties.Buttons"))))});
            this.uxButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.uxButtonEdit_ButtonClick);
            this.uxButtonEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxButtonEdit_KeyDown);
            this.uxButtonEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.uxButtonEdit_KeyPress);
            this.uxButtonEdit.Validating += new System.ComponentModel.CancelEventHandler(this.uxButtonEdit_Validating);
            // 
            // OpPodmiotEmailDropDown
            // 
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxButtonEdit);
            this.Controls.Add(this.uxDropDownGrid);
            this.Name = "OpPodmiotEmailDropDown";
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDropDownGrid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDropDownGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
