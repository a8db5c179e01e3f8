// Stands in for more DevExpress.XtraGrid members the screens use: the grid look-up's popup (the look-up grid docked in the
// popup form, the typed text filtering its rows), the row navigator's mouse-down with the hit point, and the painters' draw args.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The popup of a GridLookUpEdit: the look-up grid docked in the form; a double click or Enter takes the focused row.</summary>
    public class PopupGridLookUpEditForm : PopupBaseSizeableForm
    {
        public PopupGridLookUpEditForm(GridLookUpEdit ownerEdit) : base(ownerEdit)
        {
            Size = new Size(Math.Max(ownerEdit?.Width ?? 0, 400), 250);
        }
        public new GridLookUpEdit OwnerEdit => (GridLookUpEdit)base.OwnerEdit;
        public new RepositoryItemGridLookUpEdit Properties => OwnerEdit.Properties;
        public GridControl Grid => Properties.Grid;
        public GridView View => Properties.PopupView as GridView;
        public override bool AllowAccept => View != null && View.IsDataRow(View.FocusedRowHandle);

        public override void ShowPopupForm()
        {
            var grid = Grid;
            if (grid.Parent != this)
            {
                grid.Dock = DockStyle.Fill;
                Controls.Add(grid);
                grid.DoubleClick += (s, e) => { if (AllowAccept) OwnerEdit.ClosePopup(); };
            }
            var view = View;
            if (view != null)
            {
                UpdateDisplayFilter(Properties.SearchMode == SearchMode.AutoFilter ? OwnerEdit.AutoSearchText : string.Empty);
                int handle = view.LocateByValue(Properties.ValueMember, OwnerEdit.EditValue);
                if (handle >= 0) view.FocusedRowHandle = handle;
            }
            base.ShowPopupForm();
        }

        /// <summary>Shows only the rows whose text contains the typed text (all rows for an empty text).</summary>
        protected virtual void UpdateDisplayFilter(string displayFilter) => View?.ApplyFindFilter(displayFilter ?? string.Empty);
        internal void ApplyDisplayFilter(string displayFilter) => UpdateDisplayFilter(displayFilter);

        public override object ResultValue
        {
            get
            {
                var view = View;
                if (view == null || !view.IsDataRow(view.FocusedRowHandle)) return OwnerEdit.EditValue;
                return Properties.KeyOfRow(view.GetRow(view.FocusedRowHandle));
            }
        }

        /// <summary>Up/Down move the focused row of the list while the typing stays in the editor.</summary>
        public override void ProcessKeyDown(KeyEventArgs e)
        {
            var view = View;
            if (view != null && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up))
            {
                if (e.KeyCode == Keys.Down) view.MoveNext(); else view.MovePrev();
                e.Handled = true;
                return;
            }
            base.ProcessKeyDown(e);
        }

        /// <summary>Focuses a row of the list (found by the editor's search).</summary>
        internal void FocusRow(int index)
        {
            var view = View;
            if (view == null) return;
            var rows = Properties.Rows;
            var row = index >= 0 && index < rows.Count ? rows[index] : null;
            int handle = row == null ? GridControl.InvalidRowHandle : view.LocateByValue(Properties.ValueMember, Properties.KeyOfRow(row));
            if (handle >= 0) view.FocusedRowHandle = handle;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemGridLookUpEditBase
    {
        internal System.Collections.IList Rows => GetRows();
        internal object KeyOfRow(object row) => GetMemberValue(row, ValueMember);
    }
}

namespace DevExpress.XtraEditors
{
    public partial class GridLookUpEdit
    {
        protected override PopupBaseForm CreatePopupForm() => new PopupGridLookUpEditForm(this);
        /// <summary>In AutoFilter mode the open list shows only the rows holding the typed text.</summary>
        protected override void ProcessFindItem(KeyPressHelper helper, char pressedKey)
        {
            base.ProcessFindItem(helper, pressedKey);
            if (IsPopupOpen && Properties.SearchMode == SearchMode.AutoFilter) (PopupForm as PopupGridLookUpEditForm)?.ApplyDisplayFilter(AutoSearchText);
        }
        protected override void FindUpdatePopupSelectedItem(int itemIndex)
        {
            base.FindUpdatePopupSelectedItem(itemIndex);
            if (IsPopupOpen) (PopupForm as PopupGridLookUpEditForm)?.FocusRow(itemIndex);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public partial class GridHandler
    {
        /// <summary>A mouse-down in the view goes to the row navigator with the hit point.</summary>
        protected internal override bool OnMouseDown(MouseEventArgs ev)
        {
            bool handled = base.OnMouseDown(ev);
            var hit = View.CalcHitInfo(ev.Location);
            RowNavigator.DownPointHitInfo = hit;
            return RowNavigator.OnMouseDown(hit, DXMouseEventArgs.GetMouseArgs(ev)) || handled;
        }
    }

    public partial class GridRowNavigator
    {
        /// <summary>What was under the mouse when it went down.</summary>
        public GridHitInfo DownPointHitInfo { get; internal set; }
        /// <summary>A mouse-down on a cell focuses its row and column; true when it was on a row.</summary>
        public virtual bool OnMouseDown(GridHitInfo hitInfo, DXMouseEventArgs e)
        {
            if (hitInfo == null || !hitInfo.InRow) return false;
            if (e.Button == MouseButtons.Left)
            {
                View.FocusedRowHandle = hitInfo.RowHandle;
                if (hitInfo.Column != null) View.FocusedColumn = hitInfo.Column;
            }
            return true;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>What a view painter draws with.</summary>
    public class ViewDrawArgs
    {
        public ViewDrawArgs(DevExpress.Utils.Drawing.GraphicsCache cache, BaseView view) { Cache = cache; BaseView = view; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics => Cache?.Graphics;
        public BaseView BaseView { get; }
        public DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo BaseViewInfo => BaseView?.ViewInfo;
    }
}
