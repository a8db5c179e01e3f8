// Stands in for DevExpress.XtraEditors.GridLookUpEdit (shipped with the grid): a lookup editor whose rows are shown by a grid view.
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors.Repository
{
    public enum GridLookUpViewType { Default, GridView, BandedView, AdvBandedView, CardView, LayoutView }

    /// <summary>Settings of a lookup editor whose rows are shown by a view of its own grid (the view gets the data source).</summary>
    public partial class RepositoryItemGridLookUpEditBase : RepositoryItemLookUpEditBase
    {
        private GridControl grid;
        private ColumnView view;
        private BaseGridController controller;

        public override string EditorTypeName => "GridLookUpEdit";
        /// <summary>The grid the lookup rows are shown in.</summary>
        [Browsable(false)] public GridControl Grid => grid ?? (grid = CreateGrid());
        protected virtual GridControl CreateGrid() => new GridControl();
        [DefaultValue(GridLookUpViewType.Default)] public virtual GridLookUpViewType ViewType { get; set; }
        /// <summary>The view that shows the lookup rows.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ColumnView PopupView
        {
            get
            {
                if (view == null) { var v = CreateViewInstance(); if (v != null) PopupView = v; }
                return view;
            }
            set
            {
                if (view == value) return;
                view = value;
                if (view != null) Setup(view);
            }
        }
        /// <summary>Creates the view (a grid view of the lookup grid).</summary>
        protected virtual ColumnView CreateViewInstance() => new GridView(Grid);
        /// <summary>Puts a view into the lookup grid and gives it the data source.</summary>
        protected virtual void Setup(BaseView view)
        {
            if (view == null) return;
            if (view.GridControl != Grid) view.GridControl = Grid;
            Grid.MainView = view;
            ActivateGridDataSource();
        }
        /// <summary>The data controller the lookup reads its rows through.</summary>
        [Browsable(false)] protected BaseGridController Controller => controller ?? (controller = CreateDataControllerInstance());
        protected virtual BaseGridController CreateDataControllerInstance() => new CurrencyDataController();
        protected virtual void DestroyDataController()
        {
            controller?.Dispose();
            controller = null;
        }
        /// <summary>The data source row of a key value.</summary>
        public object GetRowByKeyValue(object keyValue) => GetDataSourceRowByKeyValue(keyValue);
        /// <summary>The key value of the row that shows a display value.</summary>
        public object GetKeyValueByDisplayValue(object displayValue) => GetMemberValue(GetDataSourceRowByDisplayValue(displayValue), ValueMember);
        protected override void ActivateDataSource()
        {
            base.ActivateDataSource();
            Controller.DataSource = DataSource;
            ActivateGridDataSource();
        }
        /// <summary>Hands the data source to the lookup grid.</summary>
        protected virtual void ActivateGridDataSource()
        {
            if (grid != null) grid.DataSource = DataSource;
        }
        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                base.Assign(item);
                if (item is RepositoryItemGridLookUpEditBase source)
                {
                    ViewType = source.ViewType;
                    if (source.view != null && PopupView != null) PopupView.Assign(source.view, false);
                }
            }
            finally { EndUpdate(); }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing) { DestroyDataController(); grid?.Dispose(); }
            base.Dispose(disposing);
        }
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItemGridLookUpEditBase
    {
        /// <summary>Registers the grid lookup editor with the editors' registry.</summary>
        public static void Register() =>
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("GridLookUpEdit", typeof(GridLookUpEdit), typeof(RepositoryItemGridLookUpEdit), typeof(DevExpress.XtraEditors.ViewInfo.PopupBaseAutoSearchEditViewInfo), null, true, EditImageIndexes.GridLookUpEdit));
        /// <summary>The grid view that shows the lookup rows.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridView View { get => PopupView as GridView; set => PopupView = value; }
        [Browsable(false)] public new GridLookUpEdit OwnerEdit => base.OwnerEdit as GridLookUpEdit;
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Repository;

    /// <summary>A lookup editor whose drop-down lists the data source's rows.</summary>
    public partial class GridLookUpEdit : LookUpEditBase
    {
        static GridLookUpEdit() { RepositoryItemGridLookUpEdit.Register(); }
        public override string EditorTypeName => "GridLookUpEdit";
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGridLookUpEdit Properties => base.Properties as RepositoryItemGridLookUpEdit;
    }
}
