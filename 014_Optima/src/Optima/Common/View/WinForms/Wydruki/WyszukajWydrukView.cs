/*
 * Dialog that lists the results of a print search in a read-only grid. The context constructor
 * builds the layout, then hands this view to a presenter with the repository, print kind and
 * search text. The view exposes the grid's table, the window title and a found-count label through
 * its interface properties. A row-style handler shows rows whose flag column is false in dark blue
 * italics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls.GridViews;
using DevExpress.Data;
using DevExpress.Utils;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using DevExpress.XtraGrid.Columns;
using Optima.Common.View.WinForms.Wydruki;
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.WinForms.Wydruki
{
    [Procedure(ProcedureId.WyszukajWydrukView)]
    [View(ViewId.WyszukajWydrukView)]
    public class WyszukajWydrukView : OpForm, IWyszukajWydrukView
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, so that instance has layout only
        /// and no presenter.
        /// </summary>
        private WyszukajWydrukPresenter _pres;
        private System.ComponentModel.IContainer components = null;
        private Optima.Common.View.WinForms.Controls.OpButton uxCancel;
        private Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private Optima.Common.View.WinForms.Controls.OpListGrid uxList;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView opGridListView1;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxProcedura;
        private Optima.Common.View.WinForms.Components.OpPopupMenu uxDrukuj_PopupMenu;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxKontekst;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxTypZrodla;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxZestaw;
        private Optima.Common.View.WinForms.Controls.OpGridColumn uxWydruk;
        private Optima.Common.View.WinForms.Controls.OpLabel opLabel1;

        public System.Data.DataTable WynikiTabela
        {
            get
            {
                // The `as` cast yields null when the grid is bound to anything other than a
                // DataTable.
                return uxList.DataSource as System.Data.DataTable;
            }
            set
            {
                uxList.DataSource = value;
            }
        }

        public string TytulOkna
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public int IloscPozycji
        {
            get
            {
                return -100;
            }
            set
            {
                // For example, 12 gives the resource caption followed by ": 12".
                opLabel1.Text = Wydruki_Resources.Liczba_znalezionych_pozycji + ": " + value.ToString();
            }
        }

        public WyszukajWydrukView()
        {
            InitializeComponent();
            _pres = null;
        }

        public WyszukajWydrukView(ViewContext context, RepozytoriumWydrukow repozytorium, RodzajWydruku rodzaj, string SzukanyTekst)
            : base(context)
        {
            InitializeComponent();
            // InitializeComponent must run first, because the presenter receives this view and its
            // controls must already exist.
            _pres = new WyszukajWydrukPresenter(this, rodzaj, repozytorium, SzukanyTekst);
        }

        void uxCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void uxGrid_RowStyle(object sender, Controls.GridViews.ListRowStyleEventArgs e)
        {
            // Reads the sixth column by position, not by name, so the table must keep a bool
            // there. DBNull or any other type makes the cast throw.
            DataRow dr = (DataRow)DataRowHelper.ConvertToDataRow(e.Item);
            bool znaleziono = (bool)dr[5];
            if (!znaleziono)
            {
                AppearanceObject app = new AppearanceObject();
                app.ForeColor = Color.FromArgb(0, 0, 150);
                // Adds italic to whatever style the default font already has, rather than
                // replacing it.
                app.Font = new System.Drawing.Font(app.Font, FontStyle.Italic | app.Font.Style);
                e.Style = new ListRowStyle(app);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid view is fully read-only. Escape closes the form through CancelButton.
        /// MinimumSize is taken from the size the resources just applied, so the form cannot shrink
        /// below its designed size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(WyszukajWydrukView));
            this.uxImageListFromGlobalResource1 = new Optima.Common.View.WinForms.Components.OpImageListFromGlobalResource(this.components);
            this.uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
            this.uxList = new Optima.Common.View.WinForms.Controls.OpListGrid();
            this.opGridListView1 = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            this.uxProcedura = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxKontekst = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxTypZrodla = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxZestaw = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxWydruk = new Optima.Common.View.WinForms.Controls.OpGridColumn();
            this.uxDrukuj_PopupMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu(this.components);
            this.opLabel1 = new Optima.Common.View.WinForms.Controls.OpLabel();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridListView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukuj_PopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // uxStatusMessageProvider
            // 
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
            this.uxCancel.Click += new System.EventHandler(this.uxCancel_Click);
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
            this.uxZestaw,
            this.uxWydruk});
            this.opGridListView1.GridControl = this.uxList;
            this.opGridListView1.Name = "opGridListView1";
            this.opGridListView1.OptionsBehavior.AllowAcceptRows = false;
            this.opGridListView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.opGridListView1.OptionsBehavior.AllowAddSerial = false;
            this.opGridListView1.OptionsBehavior.AllowCloneRows = false;
            this.opGridListView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.opGridListView1.OptionsBehavior.AllowEditRows = false;
            this.opGridListView1.OptionsBehavior.AllowSummaries = false;
            this.opGridListView1.OptionsBehavior.Editable = false;
            this.opGridListView1.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.opGridListView1.OptionsSelection.CheckBoxMultiSelect = false;
            this.opGridListView1.OptionsView.ColumnAutoWidth = true;
            this.opGridListView1.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.opGridListView1.RowStyle += new System.EventHandler<Optima.Common.View.WinForms.Controls.GridViews.ListRowStyleEventArgs>(this.uxGrid_RowStyle);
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
            // uxZestaw
            // 
            resources.ApplyResources(this.uxZestaw, "uxZestaw");
            this.uxZestaw.FieldName = "ZestawWydrukow";
            this.uxZestaw.Name = "uxZestaw";
            // 
            // uxWydruk
            // 
            resources.ApplyResources(this.uxWydruk, "uxWydruk");
            this.uxWydruk.FieldName = "Wydruk";
            this.uxWydruk.Name = "uxWydruk";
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
            // WyszukajWydrukView
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.uxCancel;
            this.Controls.Add(this.uxList);
            this.Controls.Add(this.opLabel1);
            this.Controls.Add(this.uxCancel);
            this.MinimumSize = this.Size;
            this.Name = "WyszukajWydrukView";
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
