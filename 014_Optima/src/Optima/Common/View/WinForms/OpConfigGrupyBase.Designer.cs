using Optima.Common.View.WinForms.Components.Validation;
namespace Optima.Common.View.WinForms
{
	partial class OpConfigGrupyBase
	{
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpConfigGrupyBase));
			Optima.Common.View.WinForms.Components.Validation.Rule.OpConditionValidationRule opConditionValidationRule1 = new Optima.Common.View.WinForms.Components.Validation.Rule.OpConditionValidationRule();
			Optima.Common.View.WinForms.Components.Validation.OpUniqueListValidation opUniqueListValidationRule1 = new Optima.Common.View.WinForms.Components.Validation.OpUniqueListValidation();
			this.uxSimpleGrid_Nazwa = new Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxOGridEIP1 = new Optima.Common.View.WinForms.Controls.Infrastructure.OpTextBoxRepositoryItem();
			this.uxSimpleGrid = new Optima.Common.View.WinForms.Controls.OpSublistGrid();
			this.uxSimpleGrid_GridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView();
			this.uxSimpleGrid_Opis = new Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxOGridEIP2 = new Optima.Common.View.WinForms.Controls.Infrastructure.OpTextBoxRepositoryItem();
			this.uxSimpleGrid_Flaga = new Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxOGridEIP3 = new Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem();
			this.uxPEFJMGridColumn = new Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxPefJMComboBox = new Optima.Common.View.WinForms.Controls.Infrastructure.OpDropDownRepositoryItem();
			this.uxJMOCRCheckBox = new Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem();
			this.uxInsertControl = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxChangeControl = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxDeleteControl = new Optima.Common.View.WinForms.Controls.OpButton();
			this.uxOUpdateButtons = new Optima.Common.View.WinForms.Sublists.OpSublistManager();
			this.opListValidationProvider1 = new Optima.Common.View.WinForms.Components.OpListValidationProvider();
			this.uxGVListValidationProvider = new Optima.Common.View.WinForms.Components.OpListValidationProvider();
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxConfigValueBinder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxConfigItemProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxOGridEIP1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSimpleGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSimpleGrid_GridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxOGridEIP2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxOGridEIP3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPefJMComboBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxJMOCRCheckBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opListValidationProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxGVListValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// uxSaveButton
			// 
			this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
			this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
			// 
			// uxCancelButton
			// 
			this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
			this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxInsertControl, resources.GetString("uxInsertControl.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxChangeControl, resources.GetString("uxChangeControl.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxDeleteControl, resources.GetString("uxDeleteControl.StatusMessage"));
			// 
			// uxSimpleGrid_Nazwa
			// 
			resources.ApplyResources(this.uxSimpleGrid_Nazwa, "uxSimpleGrid_Nazwa");
			this.uxSimpleGrid_Nazwa.ColumnEdit = this.uxOGridEIP1;
			this.uxSimpleGrid_Nazwa.FieldName = "Nazwa";
			this.uxSimpleGrid_Nazwa.Name = "uxSimpleGrid_Nazwa";
			this.uxSimpleGrid_Nazwa.OptionsColumn.AllowEdit = true;
			this.opListValidationProvider1.SetRequired(this.uxSimpleGrid_Nazwa, true);
			opConditionValidationRule1.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.NotContains;
			resources.ApplyResources(opConditionValidationRule1, "opConditionValidationRule1");
			opConditionValidationRule1.Value1 = "'";
			this.uxGVListValidationProvider.SetValidationRule(this.uxSimpleGrid_Nazwa, opConditionValidationRule1);
			opUniqueListValidationRule1.Column = this.uxSimpleGrid_Nazwa;
			this.opListValidationProvider1.SetValidationRule(this.uxSimpleGrid_Nazwa, opUniqueListValidationRule1);
			// 
			// uxOGridEIP1
			// 
			resources.ApplyResources(this.uxOGridEIP1, "uxOGridEIP1");
			this.uxOGridEIP1.MaxLength = 20;
			this.uxOGridEIP1.Name = "uxOGridEIP1";
			// 
			// uxSimpleGrid
			// 
			resources.ApplyResources(this.uxSimpleGrid, "uxSimpleGrid");
			this.uxSimpleGrid.ContainerControl = this;
			this.uxSimpleGrid.MainView = this.uxSimpleGrid_GridView;
			this.uxSimpleGrid.Name = "uxSimpleGrid";
			this.uxSimpleGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.uxOGridEIP1,
            this.uxOGridEIP2,
            this.uxOGridEIP3,
            this.uxPefJMComboBox,
            this.uxJMOCRCheckBox});
			this.uxSimpleGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxSimpleGrid_GridView});
			this.uxSimpleGrid_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxSimpleGrid_Nazwa,
            this.uxSimpleGrid_Opis,
            this.uxSimpleGrid_Flaga,
            this.uxPEFJMGridColumn});
			this.uxSimpleGrid_GridView.GridControl = this.uxSimpleGrid;
			this.uxSimpleGrid_GridView.Name = "uxSimpleGrid_GridView";
			// 
			// uxSimpleGrid_Opis
			// 
			resources.ApplyResources(this.uxSimpleGrid_Opis, "uxSimpleGrid_Opis");
			this.uxSimpleGrid_Opis.ColumnEdit = this.uxOGridEIP2;
			this.uxSimpleGrid_Opis.FieldName = "Opis";
			this.uxSimpleGrid_Opis.Name = "uxSimpleGrid_Opis";
			this.uxSimpleGrid_Opis.OptionsColumn.AllowEdit = true;
			// 
			// uxOGridEIP2
			// 
			resources.ApplyResources(this.uxOGridEIP2, "uxOGridEIP2");
			this.uxOGridEIP2.MaxLength = 50;
			this.uxOGridEIP2.Name = "uxOGridEIP2";
			// 
			// uxSimpleGrid_Flaga
			// 
			this.uxSimpleGrid_Flaga.AppearanceHeader.Options.UseTextOptions = true;
			this.uxSimpleGrid_Flaga.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.uxSimpleGrid_Flaga, "uxSimpleGrid_Flaga");
			this.uxSimpleGrid_Flaga.ColumnEdit = this.uxOGridEIP3;
			this.uxSimpleGrid_Flaga.FieldName = "Flaga";
			this.uxSimpleGrid_Flaga.Name = "uxSimpleGrid_Flaga";
			this.uxSimpleGrid_Flaga.OptionsColumn.AllowShowHide = false;
			this.uxSimpleGrid_Flaga.PrecedingColumn = this.uxSimpleGrid_Opis;
			// 
			// uxOGridEIP3
			// 
			resources.ApplyResources(this.uxOGridEIP3, "uxOGridEIP3");
			this.uxOGridEIP3.Name = "uxOGridEIP3";
			// 
			// uxPEFJMGridColumn
			// 
			resources.ApplyResources(this.uxPEFJMGridColumn, "uxPEFJMGridColumn");
			this.uxPEFJMGridColumn.ColumnEdit = this.uxPefJMComboBox;
			this.uxPEFJMGridColumn.FieldName = "NazwaPEF";
			this.uxPEFJMGridColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.uxPEFJMGridColumn.Name = "uxPEFJMGridColumn";
			this.uxPEFJMGridColumn.OptionsColumn.AllowEdit = true;
			// 
			// uxPefJMComboBox
			// 
			resources.ApplyResources(this.uxPefJMComboBox, "uxPefJMComboBox");
			this.uxPefJMComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxPefJMComboBox.Buttons"))))});
			this.uxPefJMComboBox.Name = "uxPefJMComboBox";
			this.uxPefJMComboBox.ShowEmptyItem = true;
			// 
			// uxJMOCRCheckBox
			// 
			resources.ApplyResources(this.uxJMOCRCheckBox, "uxJMOCRCheckBox");
			this.uxJMOCRCheckBox.Name = "uxJMOCRCheckBox";
			// 
			// uxInsertControl
			// 
			resources.ApplyResources(this.uxInsertControl, "uxInsertControl");
			this.uxInsertControl.Image = "Dodaj32";
			this.uxInsertControl.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsertControl.ImageOptions.Image")));
			this.uxInsertControl.Name = "uxInsertControl";
			// 
			// uxChangeControl
			// 
			resources.ApplyResources(this.uxChangeControl, "uxChangeControl");
			this.uxChangeControl.Image = "Lupa32";
			this.uxChangeControl.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxChangeControl.ImageOptions.Image")));
			this.uxChangeControl.Name = "uxChangeControl";
			// 
			// uxDeleteControl
			// 
			resources.ApplyResources(this.uxDeleteControl, "uxDeleteControl");
			this.uxDeleteControl.Image = "Usun32";
			this.uxDeleteControl.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDeleteControl.ImageOptions.Image")));
			this.uxDeleteControl.Name = "uxDeleteControl";
			// 
			// uxOUpdateButtons
			// 
			this.uxOUpdateButtons.AddButton = this.uxInsertControl;
			this.uxOUpdateButtons.ContainerControl = this;
			this.uxOUpdateButtons.DefaultAddMode = Optima.Common.View.WinForms.Sublists.ListAddMode.Browse;
			this.uxOUpdateButtons.DefaultEditMode = Optima.Common.View.WinForms.Sublists.ListEditMode.Browse;
			this.uxOUpdateButtons.DeleteButton = this.uxDeleteControl;
			this.uxOUpdateButtons.EditButton = this.uxChangeControl;
			this.uxOUpdateButtons.Sublist = this.uxSimpleGrid;
			// 
			// opListValidationProvider1
			// 
			this.opListValidationProvider1.ContainerControl = this;
			// 
			// uxGVListValidationProvider
			// 
			this.uxGVListValidationProvider.ContainerControl = this;
			// 
			// OpConfigGrupyBase
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.uxSimpleGrid);
			this.Controls.Add(this.uxInsertControl);
			this.Controls.Add(this.uxChangeControl);
			this.Controls.Add(this.uxDeleteControl);
			this.Name = "OpConfigGrupyBase";
			this.Controls.SetChildIndex(this.uxDeleteControl, 0);
			this.Controls.SetChildIndex(this.uxChangeControl, 0);
			this.Controls.SetChildIndex(this.uxInsertControl, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxSimpleGrid, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxConfigValueBinder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxConfigItemProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxOGridEIP1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSimpleGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSimpleGrid_GridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxOGridEIP2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxOGridEIP3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPefJMComboBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxJMOCRCheckBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opListValidationProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxGVListValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

        #endregion

        protected Controls.OpSublistGrid uxSimpleGrid;
        protected Controls.GridViews.OpGridSublistView uxSimpleGrid_GridView;
        protected Controls.OpGridColumn uxSimpleGrid_Nazwa;
        protected Controls.Infrastructure.OpTextBoxRepositoryItem uxOGridEIP1;
		protected Controls.OpGridColumn uxSimpleGrid_Opis;
		protected Controls.Infrastructure.OpTextBoxRepositoryItem uxOGridEIP2;
		protected Controls.Infrastructure.OpCheckBoxRepositoryItem uxOGridEIP3;
		protected Optima.Common.View.WinForms.Components.OpListValidationProvider opListValidationProvider1;
        protected Controls.OpButton uxInsertControl;
        protected Controls.OpButton uxChangeControl;
        protected Controls.OpButton uxDeleteControl;
        protected Sublists.OpSublistManager uxOUpdateButtons;
        protected Controls.OpGridColumn uxSimpleGrid_Flaga;
        private Components.OpListValidationProvider uxGVListValidationProvider;
        protected Controls.OpGridColumn uxPEFJMGridColumn;
        protected Controls.Infrastructure.OpDropDownRepositoryItem uxPefJMComboBox;
        private Controls.Infrastructure.OpCheckBoxRepositoryItem uxJMOCRCheckBox;
    }
}
