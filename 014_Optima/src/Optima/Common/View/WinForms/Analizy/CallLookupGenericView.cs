/*
 * Shows a caller-supplied DataTable in a read-only grid so the user can pick a row. Init only
 * stores the table, the ID column index, the title, the hide flag and the start number. OnLoad
 * applies the first four: it sets the caption, binds the grid, optionally hides the ID column and
 * sizes the columns. Init must therefore be called before the form loads, or the grid binds null
 * and the caption stays empty. Only the ViewContext constructor creates and attaches a presenter;
 * the parameterless one leaves it null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;

using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.Presenters;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.DataAccess;

namespace Optima.Common.View.WinForms.Analizy
{
    /// <summary>
    /// Widok
    /// </summary>
    [View(ViewId.CallLookupGenericView)]
    [Procedure(ProcedureId.SalesAnalysisView)]
    public class CallLookupGenericView : OpListForm, ICallLookupGenericView
    {
        #region Private receivers

        /// <summary>
        /// Created only by the ViewContext constructor; it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private CallLookupGenericPresenter presenter;
        private DataTable dataTable;
        /// <summary>
        /// Zero-based index into the grid's auto-populated columns, which follow the table's column
        /// order; it is exposed read-only through IDCol.
        /// </summary>
        private int idCol;
        private string title;
        private bool doNotDisplayIDCol;
        /// <summary>
        /// Stored by Init; it defaults to 1.
        /// </summary>
        private int startID;
        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private IContainer components = null;

        #endregion Private receivers
        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public CallLookupGenericView()
        {
            // Both constructors set the same defaults before IntializeComponent builds the grid,
            // so Init values seen later always replace known starting values.
            this.presenter = null;
            this.dataTable = null;
            this.idCol = 0;
            this.title = string.Empty;
            this.doNotDisplayIDCol = false;
            this.startID = 1;
            this.components = null;
            // Must run before anything touches opGridListView1, which the context constructor uses
            // right after.
            this.IntializeComponent();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CallLookupGenericView(ViewContext context)
            : base(context)
        {
            this.presenter = null;
            this.dataTable = null;
            this.idCol = 0;
            this.title = string.Empty;
            this.doNotDisplayIDCol = false;
            this.startID = 1;
            this.components = null;
            this.IntializeComponent();

            // The presenter gets this view, and AttachPresenter registers it with the base form.
            presenter = new CallLookupGenericPresenter(this);
            this.AttachPresenter(presenter);
            // Hiding the edit item matches the grid settings, which forbid editing, adding and
            // deleting rows.
            this.opGridListView1.EditItemMenuItem.Visible = false;
        }
        #endregion
        #region Public Methods

        public override void Initialize()
        {
            base.Initialize();
        }
        #endregion
        #region Private metody

        /// <summary>
        /// Obsługa zdarzenia: <see cref="OpForm.OnLoad"/>
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Calling the base first raises Load, so handlers added through IView.Load run before
            // the grid is bound below.
            base.OnLoad(e);

            this.Text = this.title;

            // Because AutoPopulateColumns is on, binding creates one grid column per DataTable
            // column, so idCol indexes them in table order.
            this.opListGrid.DataSource = dataTable;
            // Both conditions are needed to hide the column. For example, Init(table, 0, "X",
            // true, 1) hides the first column, while an idCol of -1 keeps every column visible.
            if (doNotDisplayIDCol && idCol >= 0)
                this.opGridListView1.Columns[idCol].Visible = false;
            // Runs after hiding, so widths are fitted to the columns that stay visible.
            opGridListView1.BestFitColumns();


        }


        #endregion Public properties

        #region Public properties

        /// <summary>
        /// Numer kolumny identyfikatora
        /// </summary>
        public int IDCol { get { return idCol; } }
        #endregion Public properties

        #region ICallLookupGenericView Members

        /// <summary>
        /// Inicjalizacja widoku
        /// </summary>
        /// <param name="dataTable">Tabela danych</param>
        /// <param name="idCol">Numer kolmny identyfikatora lookupu</param>
        /// <param name="title">Tytuł widoku</param>
        /// <param name="doNotDisplayIDCol">Flaga ukrycia kolumny id</param>
        /// <param name="startID">Numer startowy ewidencji</param>
        public void Init(DataTable dataTable, int idCol, string title, bool doNotDisplayIDCol, int startID)
        {


            // Nothing is applied here; the values take effect only in the next OnLoad, so a call
            // after the form is shown changes neither the grid nor the caption.
            this.dataTable = dataTable;
            this.idCol = idCol;
            this.title = title;
            this.doNotDisplayIDCol = doNotDisplayIDCol;
            this.startID = startID;
        }

        #endregion

        /// <summary>
        /// Zasoby widoku 
        /// </summary>
        /// <param name="disposing">Stan Dispose()</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs in both cases so the inherited controls are also released.
            base.Dispose(disposing);
        }

        #region Private Methods

        /// <summary>
        /// Inicjalizacja kontrolek widoku
        /// </summary>
        private void IntializeComponent()
        {
            // Provides the button images, status texts and layout values applied below.
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(CallLookupGenericView));
            this.opListGrid = new OpListGrid();
            this.opGridListView1 = new Optima.Common.View.WinForms.Controls.GridViews.OpGridListView();
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opListGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridListView1)).BeginInit();
            // Layout stays suspended until every control is configured; ResumeLayout and
            // PerformLayout at the end apply it once.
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
            // uxStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSelectButton, resources.GetString("uxSelectButton.StatusMessage"));
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCloseButton, resources.GetString("uxCloseButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            // Zero animation lengths make ribbon groups and pages switch instantly.
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // opListGrid
            // 
            resources.ApplyResources(this.opListGrid, "uxList");
            this.opListGrid.ContainerControl = this;
            // The grid shows only opGridListView1, which is also added to its view collection
            // below.
            this.opListGrid.MainView = this.opGridListView1;
            this.opListGrid.MenuManager = this.uxRibbon;
            this.opListGrid.Name = "uxList";
            this.opListGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.opGridListView1});

            // 
            // opGridListView1
            // 
            this.opGridListView1.ActiveFilterEnabled = false;
            this.opGridListView1.GridControl = this.opListGrid;
            this.opGridListView1.Name = "opGridListView1";
            // These options together make the grid read-only: no adding, cloning, deleting or
            // editing rows.
            this.opGridListView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.opGridListView1.OptionsBehavior.AllowAddSerial = false;
            this.opGridListView1.OptionsBehavior.AllowCloneRows = false;
            this.opGridListView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.opGridListView1.OptionsBehavior.AllowEditRows = false;
            // Without auto-population, binding the DataTable in OnLoad would create no columns,
            // and hiding column idCol would have nothing to index.
            this.opGridListView1.OptionsBehavior.AutoPopulateColumns = true;
            this.opGridListView1.OptionsMenu.SelectMenuItemCaption = "Zaznacz";
            this.opGridListView1.OptionsSelection.CheckBoxMultiSelect = false;
            this.opGridListView1.OptionsView.ColumnAutoWidth = true;
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.opListGrid);
            // Registers the grid as the base list form's list control.
            this.ListControl = this.opListGrid;
            this.Name = "CallLookupGenericView";
            // Each call moves a control to index 0, so the final order from the front is uxRibbon,
            // opListGrid, uxSelectButton, uxCloseButton.
            this.Controls.SetChildIndex(this.uxCloseButton, 0);
            this.Controls.SetChildIndex(this.uxSelectButton, 0);
            this.Controls.SetChildIndex(this.opListGrid, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxBarItemDisabler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opListGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opGridListView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Private metody


        #region Private Componets

        /// <summary>
        /// Bound to the stored DataTable in OnLoad.
        /// </summary>
        private OpListGrid opListGrid;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridListView opGridListView1;


        #endregion Private Componets

        /// <summary>
        /// Forwards IView subscribers to Form.Load, so they fire during base.OnLoad.
        /// </summary>
        event EventHandler IView.Load
        {
            add { this.Load += value; }
            remove { this.Load -= value; }
        }

        /// <summary>
        /// Reports the form's own visibility through IView.
        /// </summary>
        bool IView.Visible
        {
            get { return base.Visible; }
        }

        /// <summary>
        /// Closes the form itself through IView.
        /// </summary>
        void IView.Close()
        {
            base.Close();
        }
    }
}
