/*
 * Lets the user pick a column from up to three database tables, each shown on its own tab as a
 * read-only grid of names and descriptions sorted by name. The context constructor attaches a
 * presenter and registers the three grids as list parts. `DatabaseEntities` must be assigned
 * before the form loads, because `OnLoad` fills the tabs from it. `SelectedItem` then reads the
 * current row of whichever list is active.
 */
using System;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Optima.Common.Logic.Filters;
using Optima.Common.View;
using DevExpress.XtraBars;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters.Filters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls.GridViews;
using System.ServiceModel;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Filters
{
    [Procedure(ProcedureId.Filters_WybierzKolumneDoFiltra)]
    [View(ViewId.Filters_WybierzKolumneDoFiltra)]
    public partial class WybierzKolumneDoFiltraView : OpMultiListForm, IWybierzKolumneDoFiltraView
    {
        #region Constructors
        /// <summary>
        /// Only builds the controls; no presenter is attached and no list parts are registered.
        /// </summary>
        public WybierzKolumneDoFiltraView()
        {
            InitializeComponent();
            Presenter = null;
        }

        public WybierzKolumneDoFiltraView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
            // The presenter receives this view and is then attached, so it is in place before the
            // lists are registered.
            Presenter = new WybierzKolumneDoFiltraPresenter(this);
            AttachPresenter(Presenter);
            //Konfiguracja formatki
            SupportAnalyses = false;
            SupportPrinting = PrintingModes.None;
            // Ids 1 to 3 pair each grid with its tab position.
            RegisterListPartWithoutLazyBind(1, uxList1);   //bez inicjowania listy w miejscu rejestracji - inicjowanie nastąpi wyłącznie później podczas używania kontrolki listy 
            RegisterListPartWithoutLazyBind(2, uxList2);   //bez inicjowania listy w miejscu rejestracji - inicjowanie nastąpi wyłącznie później podczas używania kontrolki listy 
            RegisterListPartWithoutLazyBind(3, uxList3);   //bez inicjowania listy w miejscu rejestracji - inicjowanie nastąpi wyłącznie później podczas używania kontrolki listy 
        }
        #endregion Constructors

        #region Properties
        private WybierzKolumneDoFiltraPresenter Presenter { get; set; }

        /// <summary>
        /// When this is null at load time, the tabs keep their designer state and no grid gets
        /// data.
        /// </summary>
        public DatabaseEntityInfoCollection DatabaseEntities { get; set; }

        public string SelectedColumn { get; set; }
        #endregion Properties

        public object SelectedItem
        {
            get
            {
                // With no active list the result is null rather than an exception.
                if (ActiveListControl != null)
                {
                    return ActiveListControl.CurrentItem;
                }
                else 
                    return null;
            }
        }

        #region View events
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DatabaseEntities != null)
            {
                int count = DatabaseEntities.Tables.Count;
                // All tabs are hidden first, then one is shown per table; for example, two tables
                // show tabs 1 and 2 while tab 3 stays hidden, and tables past the third get no
                // tab.
                uxTab1.PageVisible = false;
                uxTab2.PageVisible = false;
                uxTab3.PageVisible = false;
                if (count > 0)
                {
                    uxTab1.PageVisible = true;
                    FilterDatabaseEntityInfo mainEntityInfo = DatabaseEntities.Tables[0];
                    uxTab1.Text = mainEntityInfo.Name;
                    // The grid columns bind to `Name` and `Description` on each entry of this
                    // collection.
                    uxList1.DataSource = mainEntityInfo.Columns;
                }
                if (count > 1)
                {
                    uxTab2.PageVisible = true;
                    FilterDatabaseEntityInfo mainEntityInfo = DatabaseEntities.Tables[1];
                    uxTab2.Text = mainEntityInfo.Name;
                    uxList2.DataSource = mainEntityInfo.Columns;
                }
                if (count > 2)
                {
                    uxTab3.PageVisible = true;
                    FilterDatabaseEntityInfo mainEntityInfo = DatabaseEntities.Tables[2];
                    uxTab3.Text = mainEntityInfo.Name;
                    uxList3.DataSource = mainEntityInfo.Columns;
                }
            }
        }
        #endregion View events
    }
}
