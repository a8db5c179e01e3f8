using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Components.Validation;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Sublists;

using OpConditionValidationRule = Optima.Common.View.WinForms.Components.Validation.Rule.OpConditionValidationRule;
namespace Optima.Common.View.WinForms
{
	partial class OpConfigGrupyBase3Col
	{
		/// <summary>
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Wyczyœæ wszystkie u¿ywane zasoby.
		/// </summary>
		/// <param name="disposing">prawda, je¿eli zarz¹dzane zasoby powinny zostaæ zlikwidowane; Fa³sz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
            base.Dispose(disposing);
        }

		#region Kod generowany przez Projektanta składników

		/// <summary>
		/// Metoda wymagana do obs³ugi projektanta — nie należy modyfikować
		/// jej zawartości w edytorze kodu.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpConfigGrupyBase3Col));
            this.uxSimpleGrid_Nazwa = new OpGridColumn();
            this.uxOGridEIP1 = new OpTextBoxRepositoryItem();
            this.uxSimpleGrid = new OpSublistGrid();
            this.uxSimpleGrid_GridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView();
            this.uxSimpleGrid_Opis = new OpGridColumn();
            this.uxOGridEIP2 = new OpTextBoxRepositoryItem();
            this.uxSimpleGrid_Flaga = new OpGridColumn();
            this.uxOGridEIP3 = new OpCheckBoxRepositoryItem();
            this.uxInsertControl = new OpButton();
            this.uxChangeControl = new OpButton();
            this.uxDeleteControl = new OpButton();
            this.uxOUpdateButtons = new OpSublistManager();
            this.opListValidationProvider1 = new Optima.Common.View.WinForms.Components.OpListValidationProvider();
            this.opListValidationProvider2 = new Optima.Common.View.WinForms.Components.OpListValidationProvider();
            this.opListValidationProvider3 = new Optima.Common.View.WinForms.Components.OpListValidationProvider();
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
            ((System.ComponentModel.ISupportInitialize)(this.opListValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opListValidationProvider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opListValidationProvider3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            // 
            // uxSimpleGrid_Nazwa
            // 
            resources.ApplyResources(this.uxSimpleGrid_Nazwa, "uxSimpleGrid_Nazwa");
            this.uxSimpleGrid_Nazwa.ColumnEdit = this.uxOGridEIP1;
            this.uxSimpleGrid_Nazwa.FieldName = "Nazwa";
            this.uxSimpleGrid_Nazwa.Name = "uxSimpleGrid_Nazwa";
            this.uxSimpleGrid_Nazwa.OptionsColumn.AllowEdit = true;
            this.opListValidationProvider1.SetRequired(this.uxSimpleGrid_Nazwa, true);
            OpUniqueListValidation opUniqueListValidation1 = new OpUniqueListValidation();
            opUniqueListValidation1.Column = this.uxSimpleGrid_Nazwa;
            this.opListValidationProvider1.SetValidationRule(this.uxSimpleGrid_Nazwa, opUniqueListValidation1);
            OpConditionValidationRule opConditionValidationRule1 = new OpConditionValidationRule();
            opConditionValidationRule1.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.NotContains;
            resources.ApplyResources(opConditionValidationRule1, "opConditionValidationRule1");
            opConditionValidationRule1.Value1 = "\'";
            this.opListValidationProvider2.SetValidationRule(this.uxSimpleGrid_Nazwa, opConditionValidationRule1);
            OpConditionValidationRule opConditionValidationRule2 = new OpConditionValidationRule();
            opConditionValidationRule2.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.NotContains;
            resources.ApplyResources(opConditionValidationRule2, "opConditionValidationRule2");
            opConditionValidationRule2.Value1 = "/";
            this.opListValidationProvider3.SetValidationRule(this.uxSimpleGrid_Nazwa, opConditionValidationRule2);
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
            this.uxOGridEIP3});
            this.uxSimpleGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxSimpleGrid_GridView});
            // 
            // uxSimpleGrid_GridView
            // 
            this.uxSimpleGrid_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxSimpleGrid_Nazwa,
            this.uxSimpleGrid_Opis,
            this.uxSimpleGrid_Flaga});
            this.uxSimpleGrid_GridView.GridControl = this.uxSimpleGrid;
            this.uxSimpleGrid_GridView.Name = "uxSimpleGrid_GridView";
            this.uxSimpleGrid_GridView.RowStyle += new System.EventHandler<Optima.Common.View.WinForms.Controls.GridViews.ListRowStyleEventArgs>(this.uxSimpleGrid_GridView_RowStyle);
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
            this.uxSimpleGrid_Flaga.OptionsColumn.AllowEdit = true;
            this.uxSimpleGrid_Flaga.OptionsColumn.AllowShowHide = false;
            this.uxSimpleGrid_Flaga.PrecedingColumn = this.uxSimpleGrid_Opis;
            // 
            // uxOGridEIP3
            // 
            resources.ApplyResources(this.uxOGridEIP3, "uxOGridEIP3");
            this.uxOGridEIP3.Name = "uxOGridEIP3";
            // 
            // uxInsertControl
            // 
            resources.ApplyResources(this.uxInsertControl, "uxInsertControl");
            this.uxInsertControl.Image = "Dodaj32";
            this.uxInsertControl.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsertControl.ImageOptions.Image")));
            this.uxInsertControl.Name = "uxInsertControl";
            this.uxStatusMessageProvider.SetStatusMessage(this.uxInsertControl, resources.GetString("uxInsertControl.StatusMessage"));
            // 
            // uxChangeControl
            // 
            resources.ApplyResources(this.uxChangeControl, "uxChangeControl");
            this.uxChangeControl.Image = "Lupa32";
            this.uxChangeControl.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxChangeControl.ImageOptions.Image")));
            this.uxChangeControl.Name = "uxChangeControl";
            this.uxStatusMessageProvider.SetStatusMessage(this.uxChangeControl, resources.GetString("uxChangeControl.StatusMessage"));
            // 
            // uxDeleteControl
            // 
            resources.ApplyResources(this.uxDeleteControl, "uxDeleteControl");
            this.uxDeleteControl.Image = "Usun32";
            this.uxDeleteControl.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDeleteControl.ImageOptions.Image")));
            this.uxDeleteControl.Name = "uxDeleteControl";
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDeleteControl, resources.GetString("uxDeleteControl.StatusMessage"));
            // 
            // uxOUpdateButtons
            // 
            this.uxOUpdateButtons.AddButton = this.uxInsertControl;
            this.uxOUpdateButtons.ContainerControl = this;
            this.uxOUpdateButtons.DefaultAddMode = ListAddMode.Individual;
            this.uxOUpdateButtons.DefaultEditMode = ListEditMode.Modal;
            this.uxOUpdateButtons.DeleteButton = this.uxDeleteControl;
            this.uxOUpdateButtons.EditButton = this.uxChangeControl;
            this.uxOUpdateButtons.Sublist = this.uxSimpleGrid;
            // 
            // opListValidationProvider1
            // 
            this.opListValidationProvider1.ContainerControl = this;
            
            // 
            // opListValidationProvider2
            // 
            this.opListValidationProvider2.ContainerControl = this;
            
            // 
            // opListValidationProvider3
            // 
            this.opListValidationProvider3.ContainerControl = this;

            // 
            // OpConfigGrupyBase3Col
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.uxSimpleGrid);
            this.Controls.Add(this.uxInsertControl);
            this.Controls.Add(this.uxChangeControl);
            this.Controls.Add(this.uxDeleteControl);
            this.MinimumSize = this.Size;
            this.Name = "OpConfigGrupyBase3Col";
            resources.ApplyResources(this, "$this");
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
            ((System.ComponentModel.ISupportInitialize)(this.opListValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opListValidationProvider2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opListValidationProvider3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

        protected Optima.Common.View.WinForms.Controls.OpSublistGrid uxSimpleGrid;
        protected Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView uxSimpleGrid_GridView;
        protected Optima.Common.View.WinForms.Controls.OpGridColumn uxSimpleGrid_Nazwa;
        protected Optima.Common.View.WinForms.Controls.Infrastructure.OpTextBoxRepositoryItem uxOGridEIP1;
        protected Optima.Common.View.WinForms.Controls.OpGridColumn uxSimpleGrid_Opis;
        protected Optima.Common.View.WinForms.Controls.Infrastructure.OpTextBoxRepositoryItem uxOGridEIP2;
        protected Optima.Common.View.WinForms.Controls.Infrastructure.OpCheckBoxRepositoryItem uxOGridEIP3;
        protected Optima.Common.View.WinForms.Components.OpListValidationProvider opListValidationProvider1;
        protected OpButton uxInsertControl;
        protected OpButton uxChangeControl;
        protected OpButton uxDeleteControl;
        protected OpSublistManager uxOUpdateButtons;
        protected OpGridColumn uxSimpleGrid_Flaga;
        private Optima.Common.View.WinForms.Components.OpListValidationProvider opListValidationProvider2;
        private Optima.Common.View.WinForms.Components.OpListValidationProvider opListValidationProvider3;
    }
}
