/*
 * Shows a lookup grid whose value column cannot be sorted and can draw chosen values in bold, and
 * passes MRU entries to its own presenter. SetBoldItems stores a list that the RowCellStyle
 * handler reads on each cell paint, so a new list takes effect on the next paint. Initialize hooks
 * that handler before running the base setup, and Dispose unhooks it after the base has disposed.
 * The Presenter property casts the object that CreatePresenter builds. SetMruItems gives that
 * presenter the entries under the Currency context after the base has taken the whole dictionary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.Grid;
using System.Linq;

using Optima.Common;
using Optima.Common.View;
using Optima.Common.View.Presenters.Lookups;
using Optima.Common.View.Lookups;
using Optima.Common.View.MRU;
using LookupKolejkaSQLView = Optima.Common.View.WinForms.Lookups.LookupKolejkaSQLView;
using ViewAttribute = Optima.Common.View.WinForms.ViewAttribute;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms.Lookups
{
    [Procedure(ProcedureId.LookupKolejkaSQLWaluty)]
    [ViewAttribute(ViewId.LookupKolejkaSQLWaluty)]
    public class LookupKolejkaSQLWalutyView : LookupKolejkaSQLView, ILookupKolejkaSQLWalutyView
    {
        /// <summary>
        /// Values to draw in bold. Null, which every constructor sets, bolds nothing. The caller's
        /// list is kept by reference, so later changes the caller makes to it show on the next
        /// paint.
        /// </summary>
        IList<string> _bold;
        public LookupKolejkaSQLWalutyView()
            : base()
        {
            _bold = null;
        }

        public LookupKolejkaSQLWalutyView(ViewContext context)
            : base(context)
        {
            _bold = null;
        }

        public LookupKolejkaSQLWalutyView(ViewContext context, string sql, bool configDB, string title)
            : base(context, sql, configDB, title)
        {
            _bold = null;
        }

        public void SetBoldItems(IList<string> items)
        {
            _bold = items;
        }

        protected new Optima.Common.View.Presenters.Lookups.LookupKolejkaSQLWalutyPresenter Presenter
        {
            // The cast holds because CreatePresenter returns a LookupKolejkaSQLWalutyPresenter,
            // which is the type cast to here.
            get { return (LookupKolejkaSQLWalutyPresenter)base.Presenter; }
        }

        protected override Optima.Common.View.Presenters.Lookups.LookupKolejkaSQLPresenter CreatePresenter()
        {
            return new LookupKolejkaSQLWalutyPresenter(this);
        }

        public override void SetMruItems(MruDictionary items)
        {
            base.SetMruItems(items);
            Presenter.SetMruItems(items[MruContext.Currency]);
        }

        public override void Initialize()
        {
            uxList.PersistenceMode = global::Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Never;
            // With first-column sorting and column sorting turned off, rows keep the order in
            // which the source returns them.
            uxBrowseQueue_GridView.OptionsBehavior.SortByFirstColumnWhenNoSorting = false;
            uxBrowseQueue_GridView.OptionsView.ShowGroupPanel = false;
            uxViewValue.SortOrder = DevExpress.Data.ColumnSortOrder.None;
            uxViewValue.OptionsColumn.AllowSort = DefaultBoolean.False;

            uxBrowseQueue_GridView.RowCellStyle += ReservationGroupStyle;
            base.Initialize();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                uxBrowseQueue_GridView.RowCellStyle -= ReservationGroupStyle;
            }
        }

        void ReservationGroupStyle(object sender, RowCellStyleEventArgs e)
        {
            // Only cells in uxViewValue are restyled. Example: with bold items {"EUR","PLN"}, a
            // cell reading PLN gets a bold copy of its current font and a cell reading USD keeps
            // its font.
            if (e.Column == uxViewValue)
                if ((_bold != null) && (_bold.Contains((string)e.CellValue)))
                {
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
        }
    }
}
