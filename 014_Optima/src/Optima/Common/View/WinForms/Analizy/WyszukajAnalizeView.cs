/*
 * Shows the analyses found by a text search in a read-only grid, plus a label with the number of
 * results. The context constructor builds the controls and then passes itself, the repository and
 * the search text to a WyszukajAnalizePresenter. Through IWyszukajAnalizeView, the grid table,
 * window title and result count are exposed as properties. Rows whose fifth column is false are
 * drawn in dark blue italics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;

using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.WinForms;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.Presenters;
using Optima.Common.Logic.Analizy;
using DevExpress.Data.Filtering;
using DevExpress.Office.Utils;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Components;

namespace Optima.Common.View.WinForms.Analizy
{
    [View(ViewId.WyszukajAnalizeView)]
	[Procedure(ProcedureId.WyszukajAnalize)]
    public class WyszukajAnalizeView : Optima.Common.View.WinForms.OpForm, IWyszukajAnalizeView
    {
        private WyszukajAnalizePresenter Presenter;
        private System.ComponentModel.IContainer components;
        private OpButton uxCancel;
        private OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private OpListGrid uxList;
        private OpGridListView opGridListView1;
        private OpGridColumn uxProcedura;
        private OpPopupMenu uxDrukuj_PopupMenu;
        private OpGridColumn uxKontekst;
        private OpGridColumn uxTypZrodla;
        private OpGridColumn uxAnaliza;
        private OpLabel opLabel1;

		public WyszukajAnalizeView()
		{
			this.Presenter = null;
			this.components = null;
            InitializeComponent();
		}

        public WyszukajAnalizeView(ViewContext context, RepozytoriumAnaliz repozytorium, String SzukanyTekst)
			:base(context)
		{
			this.Presenter = null;
			this.components = null;
            InitializeComponent();
			// The presenter is created only after InitializeComponent, so the controls behind the
			// view's properties already exist if it uses them.
			this.Presenter = new WyszukajAnalizePresenter(this, repozytorium, SzukanyTekst);
		}

        private void BtnWyjscie_ItemClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void opGridListView1_RowStyle(object sender, ListRowStyleEventArgs e)
        {
            DataRow r = (DataRow)DataRowHelper.ConvertToDataRow(e.Item);
            // The flag is read by position (index 4) and unboxed to bool, so a DBNull there throws
            // an InvalidCastException. Rows holding true keep the default style.
            if(! (bool)r[4])
            {
               AppearanceObject appearance = new AppearanceObject();
               appearance.ForeColor = Color.FromArgb(0,0,150);
               // Italic is OR-ed into the existing style, so any bold or underline already set is
               // kept.
               appearance.Font = new Font(appearance.Font, FontStyle.Italic | appearance.Font.Style);
               e.Style = new ListRowStyle(appearance);
            }
        }

        #region Properties
        
        public System.Data.DataTable WynikiTabela
        {
            // The `as` cast yields null when the grid's source is not a DataTable.
            get { return this.uxList.DataSource as DataTable; }
            set { this.uxList.DataSource = value; }
        }

        public String TytulOkna
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public Int32 IloscPozycji
        {
            // The count is only written to the label and never read back, so the getter returns
            // -100 regardless.
            get { return -100;}
            // For example, a value of 12 shows the resource text followed by ": 12".
            set { this.opLabel1.Text = Analizy_Resources.Liczba_znalezionych_pozycji + ": "+ value.ToString();}
        }
        
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns bind by FieldName to Procedura, Kontekst, TypZrodla and Analiza. Making uxCancel
        /// the CancelButton lets Esc close the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WyszukajAnalizeView));
            this.uxImageListFromGlobalResource1 = new OpImageListFromGlobalResource();
            this.uxCancel = new OpButton();
            this.uxList = new OpListGrid();
            this.opGridListView1 = new OpGridListView();
            this.uxProcedura = new OpGridColumn();
            this.uxKontekst = new OpGridColumn();
            this.uxTypZrodla = new OpGridColumn();
            this.uxAnaliza = new OpGridColumn();
            this.uxDrukuj_PopupMenu = new OpPopupMenu();
            this.opLabel1 = new OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridListView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukuj_PopupMenu)).BeginInit();
            this.SuspendLayout();
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancel, resources.GetString("uxCancel.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.MaxItemId = 8;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxImageListFromGlobalResource1
            // 
            resources.ApplyResources(this.uxImageListFromGlobalResource1, "uxImageListFromGlobalResource1");
            // 
            // uxCancel
            // 
            resources.ApplyResources(this.uxCancel, "uxCancel");
            this.uxCancel.CausesValidation = false;
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Click += new System.EventHandler(this.BtnWyjscie_ItemClick);
            // 
            // uxList
            // 
            resources.ApplyResources(this.uxList, "uxList");
            this.uxList.ContainerControl = this;
            this.uxList.MainView = this.opGridListView1;
            this.uxList.MenuManager = this.uxRibbon;
            this.uxList.Name = "uxList";
            this.uxList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.opGridListView1});
            // 
            // opGridListView1
            // 
            this.opGridListView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxProcedura,
            this.uxKontekst,
            this.uxTypZrodla,
            this.uxAnaliza});
            this.opGridListView1.GridControl = this.uxList;
            this.opGridListView1.Name = "opGridListView1";
            this.opGridListView1.OptionsBehavior.AllowAcceptRows = false;
            this.opGridListView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.opGridListView1.OptionsBehavior.AllowCloneRows = false;
            this.opGridListView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.opGridListView1.OptionsBehavior.AllowEditRows = false;
            this.opGridListView1.OptionsBehavior.Editable = false;
            this.opGridListView1.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.opGridListView1.OptionsSelection.CheckBoxMultiSelect = false;
            this.opGridListView1.OptionsView.ColumnAutoWidth = true;
            this.opGridListView1.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.opGridListView1.RowStyle += new System.EventHandler<ListRowStyleEventArgs>(this.opGridListView1_RowStyle);
            // 
            // uxProcedura
            // 
            resources.ApplyResources(this.uxProcedura, "uxProcedura");
            this.uxProcedura.FieldName = "Procedura";
            this.uxProcedura.Name = "uxProcedura";
            this.uxProcedura.OptionsColumn.ReadOnly = true;
            this.uxProcedura.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("uxProcedura.Summary"))))});
            this.uxProcedura.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            // 
            // uxKontekst
            // 
            resources.ApplyResources(this.uxKontekst, "uxKontekst");
            this.uxKontekst.FieldName = "Kontekst";
            this.uxKontekst.Name = "uxKontekst";
            // 
            // uxTypZrodla
            // 
            resources.ApplyResources(this.uxTypZrodla, "uxTypZrodla");
            this.uxTypZrodla.FieldName = "TypZrodla";
            this.uxTypZrodla.Name = "uxTypZrodla";
            // 
            // uxAnaliza
            // 
            resources.ApplyResources(this.uxAnaliza, "uxAnaliza");
            this.uxAnaliza.FieldName = "Analiza";
            this.uxAnaliza.Name = "uxAnaliza";
            // 
            // uxDrukuj_PopupMenu
            // 
            this.uxDrukuj_PopupMenu.Name = "uxDrukuj_PopupMenu";
            this.uxDrukuj_PopupMenu.Ribbon = this.uxRibbon;
            // 
            // opLabel1
            // 
            resources.ApplyResources(this.opLabel1, "opLabel1");
            this.opLabel1.Name = "opLabel1";
            // 
            // WyszukajAnalizeView
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxList);
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxCancel);
            this.MinimumSize = this.Size;
            this.Name = "WyszukajAnalizeView";
            this.Controls.SetChildIndex(this.uxCancel, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.opLabel1, 0);
            this.Controls.SetChildIndex(this.uxList, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridListView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukuj_PopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
