using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Inner;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace Optima.Common.View.WinForms.RejestrOperacji
{
	partial class RejestrOperacjiDokumentListaView
	{
		private System.ComponentModel.IContainer components = null;
		private OpButton uxDelete;
		private OpButton uxInsert;
		private OpButton uxChange;
		private OpListGrid uxRejestrOperacjiDokument;
		private OpGridListView uxRejestrOperacjiDokument_GridView;
		private OpChangeTrackingProvider uxTrackingProvider;
		private OpGridColumn uxDataOperacji;
		private OpDropDownRepositoryItem uxStatusDropDownRepositoryItem;
		private OpDateEditRepositoryItem uxDataWyslaniaPuescRepositoryItem;
		private OpImageListFromGlobalResource uxImageList;
		private OpGridColumn uxNazwaDokumentu;
		private OpGridColumn uxRodzajOperacji;
		private OpGridColumn uxOperator;
		private OpInnerToDateEdit ToDate;
		private OpInnerDateEdit FromDate;

		private OpGridColumn uxOpis;
		private void InitializeComponent()
		{
			var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(RejestrOperacjiDokumentListaView));
			this.uxRejestrOperacjiDokument = new global::Optima.Common.View.WinForms.Controls.OpListGrid();
			this.uxRejestrOperacjiDokument_GridView = new global::Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
			this.uxDataOperacji = new global::Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxNazwaDokumentu = new global::Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxRodzajOperacji = new global::Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxOperator = new global::Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxOpis = new global::Optima.Common.View.WinForms.Controls.OpGridColumn();
			this.uxStatusDropDownRepositoryItem = new global::Optima.Common.View.WinForms.Controls.Infrastructure.OpDropDownRepositoryItem();
			this.uxDataWyslaniaPuescRepositoryItem = new global::Optima.Common.View.WinForms.Controls.Infrastructure.OpDateEditRepositoryItem();
			this.uxInsert = new global::Optima.Common.View.WinForms.Controls.OpButton();
			this.uxChange = new global::Optima.Common.View.WinForms.Controls.OpButton();
			this.uxDelete = new global::Optima.Common.View.WinForms.Controls.OpButton();
			this.uxTrackingProvider = new global::Optima.Common.View.WinForms.Components.OpChangeTrackingProvider();
			this.ToDate = new global::Optima.Common.View.WinForms.Controls.Inner.OpInnerToDateEdit();
			this.FromDate = new global::Optima.Common.View.WinForms.Controls.Inner.OpInnerDateEdit();
			this.uxImageList = new global::Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource();
			((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacjiDokument)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacjiDokument_GridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusDropDownRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDataWyslaniaPuescRepositoryItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDataWyslaniaPuescRepositoryItem.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ToDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ToDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FromDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.FromDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).BeginInit();
			this.SuspendLayout();
			// 
			// uxSelectButton
			// 
			this.uxSelectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
			this.uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
			resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
			// 
			// uxCloseButton
			// 
			this.uxCloseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
			this.uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
			resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
			// 
			// uxRibbonToolsPage
			// 
			resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxInsert, resources.GetString("uxInsert.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxChange, resources.GetString("uxChange.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxDelete, resources.GetString("uxDelete.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			this.uxRibbon.GroupAnimationLength = 0;
			this.uxRibbon.MaxItemId = 28;
			this.uxRibbon.PageAnimationLength = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxRejestrOperacjiDokument
			// 
			resources.ApplyResources(this.uxRejestrOperacjiDokument, "uxRejestrOperacjiDokument");
			this.uxRejestrOperacjiDokument.ContainerControl = this;
			this.uxRejestrOperacjiDokument.MainView = this.uxRejestrOperacjiDokument_GridView;
			this.uxRejestrOperacjiDokument.Name = "uxRejestrOperacjiDokument";
			this.uxRejestrOperacjiDokument.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.uxStatusDropDownRepositoryItem,
            this.uxDataWyslaniaPuescRepositoryItem});
			this.uxRejestrOperacjiDokument.UseServerMode = true;
			this.uxRejestrOperacjiDokument.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxRejestrOperacjiDokument_GridView});
			// 
			// uxRejestrOperacjiDokument_GridView
			// 
			this.uxRejestrOperacjiDokument_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxDataOperacji,
            this.uxNazwaDokumentu,
            this.uxRodzajOperacji,
            this.uxOperator,
            this.uxOpis});
			this.uxRejestrOperacjiDokument_GridView.GridControl = this.uxRejestrOperacjiDokument;
			this.uxRejestrOperacjiDokument_GridView.Name = "uxRejestrOperacjiDokument_GridView";
			this.uxRejestrOperacjiDokument_GridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.uxRejestrOperacjiDokument_GridView.OptionsBehavior.AllowAddSerial = false;
			this.uxRejestrOperacjiDokument_GridView.OptionsBehavior.AllowCloneRows = false;
			this.uxRejestrOperacjiDokument_GridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.uxRejestrOperacjiDokument_GridView.OptionsBehavior.AllowEditRows = false;
			this.uxRejestrOperacjiDokument_GridView.OptionsBehavior.AllowRowPreview = false;
			this.uxRejestrOperacjiDokument_GridView.OptionsBehavior.Editable = false;
			this.uxRejestrOperacjiDokument_GridView.OptionsBehavior.ReadOnly = true;
			this.uxRejestrOperacjiDokument_GridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
			this.uxRejestrOperacjiDokument_GridView.OptionsSelection.CheckBoxMultiSelect = false;
			// 
			// uxDataOperacji
			// 
			resources.ApplyResources(this.uxDataOperacji, "uxDataOperacji");
			this.uxDataOperacji.DisplayFormat.FormatString = "G";
			this.uxDataOperacji.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.uxDataOperacji.FieldName = "ROP_Data";
			this.uxDataOperacji.Name = "uxDataOperacji";
			// 
			// uxNazwaDokumentu
			// 
			resources.ApplyResources(this.uxNazwaDokumentu, "uxNazwaDokumentu");
			this.uxNazwaDokumentu.FieldName = "ROP_ObiektNazwa";
			this.uxNazwaDokumentu.Name = "uxNazwaDokumentu";
			// 
			// uxRodzajOperacji
			// 
			resources.ApplyResources(this.uxRodzajOperacji, "uxRodzajOperacji");
			this.uxRodzajOperacji.FieldName = "OperacjaNazwa";
			this.uxRodzajOperacji.Name = "uxRodzajOperacji";
			// 
			// uxOperator
			// 
			resources.ApplyResources(this.uxOperator, "uxOperator");
			this.uxOperator.FieldName = "ROP_Operator";
			this.uxOperator.Name = "uxOperator";
			// 
			// uxOpis
			// 
			resources.ApplyResources(this.uxOpis, "uxOpis");
			this.uxOpis.FieldName = "ROP_Opis";
			this.uxOpis.Name = "uxOpis";
			// 
			// uxStatusDropDownRepositoryItem
			// 
			resources.ApplyResources(this.uxStatusDropDownRepositoryItem, "uxStatusDropDownRepositoryItem");
			this.uxStatusDropDownRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxStatusDropDownRepositoryItem.Buttons"))))});
			this.uxStatusDropDownRepositoryItem.Name = "uxStatusDropDownRepositoryItem";
			this.uxStatusDropDownRepositoryItem.ShowEmptyItem = true;
			// 
			// uxDataWyslaniaPuescRepositoryItem
			// 
			resources.ApplyResources(this.uxDataWyslaniaPuescRepositoryItem, "uxDataWyslaniaPuescRepositoryItem");
			this.uxDataWyslaniaPuescRepositoryItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDataWyslaniaPuescRepositoryItem.Buttons"))))});
			this.uxDataWyslaniaPuescRepositoryItem.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDataWyslaniaPuescRepositoryItem.CalendarTimeProperties.Buttons"))))});
			this.uxDataWyslaniaPuescRepositoryItem.Name = "uxDataWyslaniaPuescRepositoryItem";

			// 
			// uxInsert
			// 
			resources.ApplyResources(this.uxInsert, "uxInsert");
			this.uxInsert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsert.ImageOptions.Image")));
			this.uxInsert.Name = "uxInsert";
			this.uxInsert.ReadOnly = true;
			// 
			// uxChange
			// 
			resources.ApplyResources(this.uxChange, "uxChange");
			this.uxChange.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxChange.ImageOptions.Image")));
			this.uxChange.Name = "uxChange";
			this.uxChange.ReadOnly = true;
			// 
			// uxDelete
			// 
			resources.ApplyResources(this.uxDelete, "uxDelete");
			this.uxDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDelete.ImageOptions.Image")));
			this.uxDelete.Name = "uxDelete";
			this.uxDelete.ReadOnly = true;
			// 
			// ToDate
			// 
			this.ToDate.MenuManager = this.uxRibbon;
			this.ToDate.Properties.Appearance.Options.UseTextOptions = true;
			this.ToDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.ToDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ToDate.Properties.Buttons")))),
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ToDate.Properties.Buttons1"))))});
			this.ToDate.Properties.ReadOnly = true;
			this.ToDate.Properties.ValidateOnEnterKey = true;
			resources.ApplyResources(this.ToDate, "ToDate");
			// 
			// FromDate
			// 
			this.FromDate.MenuManager = this.uxRibbon;
			this.FromDate.Properties.Appearance.Options.UseTextOptions = true;
			this.FromDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.FromDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("FromDate.Properties.Buttons")))),
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("FromDate.Properties.Buttons1"))))});
			this.FromDate.Properties.ReadOnly = true;
			this.FromDate.Properties.ValidateOnEnterKey = true;
			resources.ApplyResources(this.FromDate, "FromDate");
			// 
			// uxImageList
			// 
			resources.ApplyResources(this.uxImageList, "uxImageList");
			// 
			// RejestrOperacjiDokumentListaView
			// 
			this.AcceptButton = null;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.uxCloseButton;
			this.Controls.Add(this.uxRejestrOperacjiDokument);
			this.Controls.Add(this.uxInsert);
			this.Controls.Add(this.uxChange);
			this.Controls.Add(this.uxDelete);
			this.DeletingEnabledInLookupMode = true;
			this.EditButton = this.uxChange;
			this.ListControl = this.uxRejestrOperacjiDokument;
			this.MinimumSize = this.Size;
			this.Name = "RejestrOperacjiDokumentListaView";
			this.Controls.SetChildIndex(this.uxDelete, 0);
			this.Controls.SetChildIndex(this.uxChange, 0);
			this.Controls.SetChildIndex(this.uxInsert, 0);
			this.Controls.SetChildIndex(this.uxSelectButton, 0);
			this.Controls.SetChildIndex(this.uxCloseButton, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxRejestrOperacjiDokument, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacjiDokument)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRejestrOperacjiDokument_GridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusDropDownRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDataWyslaniaPuescRepositoryItem.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDataWyslaniaPuescRepositoryItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ToDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ToDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FromDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.FromDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxImageList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
