/*
 * Designer half of DDfListaView that creates and lays out its controls. It sets up a grid bound to
 * the DDfListaDataProvider type name, with symbol, name and numbering columns, a filter panel
 * holding the class dropdown and an inactive checkbox, and insert, change and delete buttons.
 * Captions and images come from the form's resources.
 */
namespace Optima.Common.View.WinForms.Definicje
{
    using Optima.Common.Helpers;
using Optima.Common.View;
using Optima.Common.View.Definicje;
using Optima.Common.View.Enums;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
    using Optima.Common.View.WinForms.Definicje;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraGrid.Views.Base;
    using System.Data;
    using Optima.Common.View.WinForms.Controls.GridViews;
    public partial class DDfListaView
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container is disposed only on an explicit dispose, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and SuspendLayout come before any property is set, and their matching EndInit
        /// and ResumeLayout calls come last, so layout runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(DDfListaView));
            this.uxRibbonPageGroup = new Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup();
            this.uxList = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.uxList_GridView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxList_Symbol = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_Nazwa = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxList_SchematNumeracji = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.FilterPrompt = new Optima.Common.View.WinForms.Controls.OpLabel();
            this.uxSFltKlasa = new Optima.Common.View.WinForms.Controls.OpDropDown();
            this.uxInsert = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxChange = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxDelete = new Optima.Common.View.WinForms.Controls.OpButton();
            this.opFilterPanel1 = new OpFilterPanel();
            this.ux_Nieaktywny = new Optima.Common.View.WinForms.Controls.OpCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList_GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSFltKlasa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opFilterPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opFilterPanel1.FilterList.Properties)).BeginInit();
            this.opFilterPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ux_Nieaktywny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ux_Nieaktywny.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSelectButton
            // 
            this.uxSelectButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSelectButton.ImageOptions.Image")));
            this.uxSelectButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxSelectButton, "uxSelectButton");
            // 
            // uxCloseButton
            // 
            this.uxCloseButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCloseButton.ImageOptions.Image")));
            this.uxCloseButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.uxCloseButton, "uxCloseButton");
            // 
            // uxRibbonToolsPage
            // 
            this.uxRibbonToolsPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.uxRibbonPageGroup});
            resources.ApplyResources(this.uxRibbonToolsPage, "uxRibbonToolsPage");
            // 
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxList, resources.GetString("uxList.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSFltKlasa, resources.GetString("uxSFltKlasa.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxInsert, resources.GetString("uxInsert.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxChange, resources.GetString("uxChange.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxDelete, resources.GetString("uxDelete.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.ux_Nieaktywny, resources.GetString("ux_Nieaktywny.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxRibbonPageGroup
            // 
            this.uxRibbonPageGroup.Name = "uxRibbonPageGroup";
            // 
            // uxList
            // 
            resources.ApplyResources(this.uxList, "uxList");
            this.uxList.ContainerControl = this;
            this.uxList.DataProviderTypeName = "Common.DDfListaDataProvider";
            this.uxList.MainView = this.uxList_GridView;
            this.uxList.Name = "uxList";
            this.uxList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxList_GridView});
            // 
            // uxList_GridView
            // 
            this.uxList_GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxList_Symbol,
            this.uxList_Nazwa,
            this.uxList_SchematNumeracji});
            this.uxList_GridView.GridControl = this.uxList;
            this.uxList_GridView.Name = "uxList_GridView";
            this.uxList_GridView.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.uxList_GridView.OptionsSelection.CheckBoxMultiSelect = false;            
            this.uxList_GridView.RowStyle += this.uxList_GridView_RowStyle;
            // 
            // uxList_Symbol
            // 
            resources.ApplyResources(this.uxList_Symbol, "uxList_Symbol");
            this.uxList_Symbol.FieldName = "DDfV_Symbol";
            this.uxList_Symbol.Name = "uxList_Symbol";
            // 
            // uxList_Nazwa
            // 
            resources.ApplyResources(this.uxList_Nazwa, "uxList_Nazwa");
            this.uxList_Nazwa.FieldName = "DDfV_Nazwa";
            this.uxList_Nazwa.Name = "uxList_Nazwa";
            // 
            // uxList_SchematNumeracji
            // 
            resources.ApplyResources(this.uxList_SchematNumeracji, "uxList_SchematNumeracji");
            this.uxList_SchematNumeracji.FieldName = "DDfV_Numeracja";
            this.uxList_SchematNumeracji.Name = "uxList_SchematNumeracji";
            // 
            // FilterPrompt
            // 
            resources.ApplyResources(this.FilterPrompt, "uxSFltKlasa_Prompt");
            this.FilterPrompt.Name = "uxSFltKlasa_Prompt";
            // 
            // uxSFltKlasa
            // 
            resources.ApplyResources(this.uxSFltKlasa, "uxSFltKlasa");
            this.uxSFltKlasa.Name = "uxSFltKlasa";
            this.uxSFltKlasa.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSFltKlasa.Properties.Buttons"))))});
            this.uxSFltKlasa.Properties.DropDownRows = 10;
            // 
            // uxInsert
            // 
            resources.ApplyResources(this.uxInsert, "uxInsert");
            this.uxInsert.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxInsert.ImageOptions.Image")));
            this.uxInsert.Name = "uxInsert";
            // 
            // uxChange
            // 
            resources.ApplyResources(this.uxChange, "uxChange");
            this.uxChange.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxChange.ImageOptions.Image")));
            this.uxChange.Name = "uxChange";
            // 
            // uxDelete
            // 
            resources.ApplyResources(this.uxDelete, "uxDelete");
            this.uxDelete.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDelete.ImageOptions.Image")));
            this.uxDelete.Name = "uxDelete";
            // 
            // opFilterPanel1
            // 
            resources.ApplyResources(this.opFilterPanel1.ClearButton, "opFilterPanel1.ClearButton");
            this.opFilterPanel1.ClearButton.CausesValidation = false;
            this.opFilterPanel1.ClearButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("opFilterPanel1.ClearButton.ImageOptions.Image")));
            this.opFilterPanel1.ClearButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.opFilterPanel1.ClearButton.Name = "ClearButton";
            this.opFilterPanel1.CollapsingEnabled = false;
            this.opFilterPanel1.Controls.Add(this.ux_Nieaktywny);
            this.opFilterPanel1.Controls.Add(this.FilterPrompt);
            this.opFilterPanel1.Controls.Add(this.uxSFltKlasa);
            this.opFilterPanel1.FilterList.EnterProcess = true;
            this.opFilterPanel1.FilteredFields.Add("DDfV_Nazwa");
            this.opFilterPanel1.FilteredFields.Add("DDfV_Symbol");
            resources.ApplyResources(this.opFilterPanel1.FilterList, "opFilterPanel1.FilterList");
            this.opFilterPanel1.FilterList.Name = "FilterList";
            this.opFilterPanel1.FilterList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("opFilterPanel1.FilterList.Properties.Buttons"))))});
            this.opFilterPanel1.FilterList.Properties.DropDownRows = 10;
            this.opFilterPanel1.FilterList.Properties.MaxLength = 255;
            this.opFilterPanel1.FilterList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            resources.ApplyResources(this.opFilterPanel1.FilterPrompt, "opFilterPanel1.FilterPrompt");
            this.opFilterPanel1.FilterPrompt.Name = "FilterPrompt";
            resources.ApplyResources(this.opFilterPanel1.FunnelCheckButton, "opFilterPanel1.FunnelCheckBox");
            this.opFilterPanel1.FunnelCheckButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("opFilterPanel1.FunnelCheckButton.ImageOptions.Image")));
            this.opFilterPanel1.FunnelCheckButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.opFilterPanel1.FunnelCheckButton.Name = "FunnelCheckBox";
            this.opFilterPanel1.ListName = "DefinicjeDokumentow";
            resources.ApplyResources(this.opFilterPanel1, "opFilterPanel1");
            this.opFilterPanel1.Name = "opFilterPanel1";
            resources.ApplyResources(this.opFilterPanel1.PinCheckButton, "opFilterPanel1.PinCheckButton");
            this.opFilterPanel1.PinCheckButton.Checked = true;
            this.opFilterPanel1.PinCheckButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("opFilterPanel1.PinCheckButton.ImageOptions.Image")));
            this.opFilterPanel1.PinCheckButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.opFilterPanel1.PinCheckButton.Name = "PinCheckButton";
            this.opFilterPanel1.PinCheckButton.UseDarkCheckedImage = false;
            this.opFilterPanel1.TableNames = "DokDefinicjeView";
            this.opFilterPanel1.UncollapsibleAreaHeight = 34;
            resources.ApplyResources(this.opFilterPanel1.WizardButton, "opFilterPanel1.WizardButton");
            this.opFilterPanel1.WizardButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("opFilterPanel1.WizardButton.ImageOptions.Image")));
            this.opFilterPanel1.WizardButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.opFilterPanel1.WizardButton.Name = "WizardButton";
            // 
            // ux_Nieaktywny
            // 
            resources.ApplyResources(this.ux_Nieaktywny, "ux_Nieaktywny");
            this.ux_Nieaktywny.Name = "ux_Nieaktywny";
            this.ux_Nieaktywny.Properties.AutoWidth = true;
            this.ux_Nieaktywny.Properties.Caption = resources.GetString("ux_Nieaktywny.Properties.Caption");
            // 
            // DDfListaView
            // 
            this.AddButton = this.uxInsert;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxList);
            this.Controls.Add(this.uxInsert);
            this.Controls.Add(this.uxChange);
            this.Controls.Add(this.uxDelete);
            this.Controls.Add(this.opFilterPanel1);
            this.DeleteButton = this.uxDelete;
            this.EditButton = this.uxChange;
            this.EditViewId = ViewId.DDfView;
            this.ListControl = this.uxList;
            this.MinimumSize = this.Size;
            this.Name = "DDfListaView";
            this.Controls.SetChildIndex(this.opFilterPanel1, 0);
            this.Controls.SetChildIndex(this.uxDelete, 0);
            this.Controls.SetChildIndex(this.uxChange, 0);
            this.Controls.SetChildIndex(this.uxInsert, 0);
            this.Controls.SetChildIndex(this.uxList, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList_GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSFltKlasa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opFilterPanel1.FilterList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opFilterPanel1)).EndInit();
            this.opFilterPanel1.ResumeLayout(false);
            this.opFilterPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ux_Nieaktywny.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ux_Nieaktywny)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonPageGroup uxRibbonPageGroup;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxList;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView uxList_GridView;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Symbol;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_Nazwa;
        /// <summary>
        /// Its field DDfV_Numeracja supplies e.Value to the sample text built in
        /// UxList_GridView_CustomColumnDisplayText.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxList_SchematNumeracji;
        private Optima.Common.View.WinForms.Controls.OpLabel FilterPrompt;
        /// <summary>
        /// Its EditValueChanged handler is attached in Initialize, not here, unlike the grid's
        /// RowStyle handler.
        /// </summary>
        private Optima.Common.View.WinForms.Controls.OpDropDown uxSFltKlasa;
        private Optima.Common.View.WinForms.Controls.OpButton uxInsert;
        private Optima.Common.View.WinForms.Controls.OpButton uxChange;
        private Optima.Common.View.WinForms.Controls.OpButton uxDelete;
        private OpFilterPanel opFilterPanel1;
        private OpCheckBox ux_Nieaktywny;

    }
}
