// Stands in for DevExpress.XtraGrid.GridControl: a control that shows its main view's rows in a DataGridView (virtual mode).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>The grid: holds a data source, the views that present it and the repository of in-place editors.</summary>
    [ToolboxItem(true)]
    public class GridControl : DevExpress.XtraEditors.Container.EditorContainer, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        /// <summary>Printed as a table in the detail area: the main view's visible column captions, then one line per row
        /// with the cells' display texts; the column widths are scaled to the page width.</summary>
        void DevExpress.XtraPrinting.IBasePrintable.CreateArea(string areaName, DevExpress.XtraPrinting.IBrickGraphics graph)
        {
            // Only the Detail area is drawn in this stub, with the column captions as its first
            // line, and any other area name draws nothing; grouping, summaries and appearances are
            // not printed, unlike the DevExpress grid, whose printout follows the view's print
            // options.
            if (areaName != "Detail" || !(mainView is ColumnView view) || graph == null) return;
            var cols = view.VisibleColumns.Cast<GridColumn>().ToList();
            if (cols.Count == 0) return;
            float total = cols.Sum(c => (float)Math.Max(c.Width, 5));
            float pageWidth = graph is DevExpress.XtraPrinting.BrickGraphics g && g.ClientPageSize.Width > 0 ? g.ClientPageSize.Width : total;
            float scale = pageWidth / total, rowHeight = Font.Height + 6, y = 0;
            void Line(Func<GridColumn, string> text, bool header)
            {
                float x = 0;
                foreach (var c in cols)
                {
                    float w = Math.Max(c.Width, 5) * scale;
                    var brick = new DevExpress.XtraPrinting.TextBrick(DevExpress.XtraPrinting.BorderSide.All, 1, Color.Gray, header ? Color.LightGray : Color.Transparent, Color.Black) { Text = text(c) ?? string.Empty };
                    graph.DrawBrick(brick, new RectangleF(x, y, w, rowHeight));
                    x += w;
                }
                y += rowHeight;
            }
            Line(c => c.GetCaption(), true);
            for (int row = 0; row < view.RowCount; row++) Line(c => view.GetRowCellDisplayText(row, c), false);
        }
        public const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = int.MinValue + 1;
        public const int AutoFilterRowHandle = int.MinValue + 2;

        private object dataSource;
        private string dataMember = string.Empty;
        private BaseView mainView, focusedView;
        private int initCount, updateCount;
        private readonly ViewRepositoryCollection viewCollection;
        private readonly BaseViewCollection views = new BaseViewCollection();
        private readonly GridLevelTree levelTree;
        private readonly InfoCollection availableViews = new InfoCollection();
        private readonly GridHost host;

        public GridControl()
        {
            viewCollection = new ViewRepositoryCollection(this);
            levelTree = new GridLevelTree(this);
            RegisterAvailableViewsCore(availableViews);
            host = new GridHost(this) { Dock = DockStyle.Fill };
            Controls.Add(host);
            CreateMainView();
        }

        /// <summary>The DataGridView that shows the main view.</summary>
        protected internal DataGridView ViewHost => host;

        #region data
        [DefaultValue(null), AttributeProvider(typeof(IListSource))]
        public virtual object DataSource
        {
            get => dataSource;
            set
            {
                if (ReferenceEquals(dataSource, value)) return;
                dataSource = value;
                OnDataSourceChanged();
            }
        }

        [DefaultValue("")]
        public virtual string DataMember
        {
            get => dataMember;
            set { value = value ?? string.Empty; if (dataMember == value) return; dataMember = value; OnDataSourceChanged(); }
        }

        protected virtual void OnDataSourceChanged()
        {
            foreach (BaseView view in views.ToArray())
                if (view is ColumnView cv && !cv.IsDetailView) cv.SetDataSourceFromGrid();
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
            host.Rebuild();
        }

        public event EventHandler DataSourceChanged;

        /// <summary>Reloads the data source's rows into the views.</summary>
        public virtual void RefreshDataSource()
        {
            foreach (BaseView view in views.ToArray()) view.RefreshData();
            host.Rebuild();
        }
        #endregion

        #region views
        [DefaultValue(null)]
        public virtual BaseView MainView
        {
            get => mainView;
            set
            {
                if (mainView == value) return;
                var old = mainView;
                if (value != null && value.GridControl != this) value.SetGridControl(this);
                mainView = value;
                if (value != null && !views.Contains(value)) views.Add(value);
                if (value != null && !viewCollection.Contains(value)) viewCollection.Add(value);
                focusedView = value;
                (value as ColumnView)?.SetDataSourceFromGrid();
                host.Rebuild();
                OnMainViewChanged(old, value);
            }
        }

        protected virtual void OnMainViewChanged(BaseView oldView, BaseView newView) => ViewRegistered?.Invoke(this, new ViewOperationEventArgs(newView));

        [Browsable(false)] public BaseView DefaultView => mainView;
        [Browsable(false)]
        public virtual BaseView FocusedView
        {
            get => focusedView ?? mainView;
            set
            {
                if (focusedView == value) return;
                var prev = focusedView;
                focusedView = value;
                FocusedViewChanged?.Invoke(this, new ViewFocusEventArgs(prev, value));
            }
        }
        [Browsable(false)] public BaseViewCollection Views => views;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public ViewRepositoryCollection ViewCollection => viewCollection;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public GridLevelTree LevelTree => levelTree;
        [Browsable(false)] public InfoCollection AvailableViews => availableViews;

        public event ViewFocusEventHandler FocusedViewChanged;
        public event ViewOperationEventHandler ViewRegistered;
        public event ViewOperationEventHandler ViewRemoved;

        /// <summary>Creates the grid's default view (a GridView) unless one was set already.</summary>
        protected virtual void CreateMainView()
        {
            if (mainView == null) MainView = CreateDefaultView();
        }

        protected virtual BaseView CreateDefaultView() => CreateView("GridView");

        /// <summary>Creates a view of a registered kind (GridView, BandedGridView, CardView...).</summary>
        public virtual BaseView CreateView(string name)
        {
            var info = availableViews[name];
            return info != null ? info.CreateView(this) : new GridView(this);
        }

        protected virtual void RegisterAvailableViewsCore(InfoCollection collection)
        {
            collection.Add(new GridInfoRegistrator());
            collection.Add(new BandedGridInfoRegistrator());
            collection.Add(new AdvBandedGridInfoRegistrator());
            collection.Add(new CardInfoRegistrator());
            collection.Add(new WinExplorerViewInfoRegistrator());
        }

        protected internal void RegisterView(BaseView view)
        {
            if (view != null && !views.Contains(view)) views.Add(view);
        }

        protected internal void RemoveView(BaseView view)
        {
            if (view == null || !views.Contains(view)) return;
            views.Remove(view);
            if (view == mainView) mainView = null;
            ViewRemoved?.Invoke(this, new ViewOperationEventArgs(view));
        }

        internal void OnViewChanged(BaseView view)
        {
            if (view == mainView && updateCount == 0) host.Rebuild();
        }

        internal void OnViewRowsChanged(BaseView view)
        {
            if (view == mainView && updateCount == 0) host.RefreshRows();
        }

        internal void OnViewFocusedRowChanged(BaseView view)
        {
            if (view == mainView) host.SyncFocus();
        }

        internal void OnViewSelectionChanged(BaseView view)
        {
            if (view == mainView) host.SyncSelection();
        }

        /// <summary>The view whose rows are at a point of the grid (the main view).</summary>
        public BaseView GetViewAt(Point pt) => mainView;
        #endregion

        #region editors and look
        /// <summary>The helper that hosts the views' in-place editors.</summary>
        public new GridEditorContainerHelper EditorHelper => (GridEditorContainerHelper)base.EditorHelper;
        protected override DevExpress.XtraEditors.Container.EditorContainerHelper CreateHelper() => new GridEditorContainerHelper(this);
        /// <summary>The view that captured the mouse (a drag or a resize in progress).</summary>
        protected internal BaseView MouseCaptureOwner { get; set; }
        protected virtual bool AllowScaleOnLoad => false;
        protected virtual void RaiseEditorKeyUp(KeyEventArgs e) => (FocusedView as ColumnView)?.Handler.OnKeyUp(e);
        protected virtual void RemoveFromDefaultTooltipController() => ToolTipController?.SetToolTip(this, null);
        protected virtual DevExpress.XtraGrid.Printing.ViewPrintWrapper CreateViewPrintWrapper() => new DevExpress.XtraGrid.Printing.ViewPrintWrapper(DefaultView, true);
        [DefaultValue(false)] public bool UseEmbeddedNavigator { get; set; }
        /// <summary>The record navigator under the grid (its settings are kept; it is not shown).</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public DevExpress.XtraEditors.ControlNavigator EmbeddedNavigator { get; } = new DevExpress.XtraEditors.ControlNavigator();
        [DefaultValue(true)] public bool ShowOnlyPredefinedDetails { get; set; } = true;
        [DefaultValue(false)] public bool UseDisabledStatePainter { get; set; }
        [DefaultValue(null)] public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        [Browsable(false)] public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        /// <summary>
        /// This is always false in this stub, whereas DevExpress reports true when its printing
        /// library can be loaded.
        /// </summary>
        [Browsable(false)] public bool IsPrintingAvailable => false;
        [Browsable(false)] public virtual bool IsLoading => initCount > 0;
        [Browsable(false)] public bool IsUpdateLocked => updateCount > 0;
        #endregion

        #region update / init
        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0) host.Rebuild();
        }
        public void BeginInit() => initCount++;
        public virtual void EndInit()
        {
            if (initCount > 0 && --initCount == 0)
            {
                foreach (BaseView view in views.ToArray()) view.OnGridLoadCompleteInternal();
                OnLoaded();
                host.Rebuild();
            }
        }
        protected virtual void OnLoaded() { }

        /// <summary>Completes the grid's set-up so that its views hold the data source's rows.</summary>
        public void ForceInitialize()
        {
            (mainView as ColumnView)?.SetDataSourceFromGrid();
            host.Rebuild();
        }
        #endregion

        #region printing / export
        /// <summary>
        /// Print preview, ribbon print preview and Print do nothing in this stub, while the
        /// DevExpress grid opens a preview window or sends the grid to a printer; only CreateArea
        /// above produces printed output here.
        /// </summary>
        public virtual void ShowPrintPreview() { }
        public virtual void ShowRibbonPrintPreview() { }
        public virtual void Print() { }
        public void ExportToXlsx(string filePath) => (mainView as ColumnView)?.ExportToXlsx(filePath);
        public void ExportToXls(string filePath) => (mainView as ColumnView)?.ExportToXls(filePath);
        public void ExportToCsv(string filePath) => (mainView as ColumnView)?.ExportToCsv(filePath);
        public void ExportToText(string filePath) => (mainView as ColumnView)?.ExportToText(filePath);
        public void ExportToHtml(string filePath) => (mainView as ColumnView)?.ExportToHtml(filePath);
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                foreach (BaseView view in views.ToArray()) view.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>Hosts the grid views' in-place editors.</summary>
    public class GridEditorContainerHelper : DevExpress.XtraEditors.Container.EditorContainerHelper
    {
        public GridEditorContainerHelper(GridControl owner) : base(owner) { }
        public GridControl Grid => (GridControl)Owner;
        protected virtual DevExpress.XtraEditors.Repository.DefaultEditorsRepository CreateDefaultEditorsRepository() => new DevExpress.XtraEditors.Repository.DefaultEditorsRepository();
        /// <summary>An editor for a repository item.</summary>
        public DevExpress.XtraEditors.BaseEdit GetEditor(DevExpress.XtraEditors.Repository.RepositoryItem item) => item?.CreateEditor();
    }

    /// <summary>The grid's views created so far.</summary>
    public class BaseViewCollection : CollectionBase, IEnumerable<BaseView>
    {
        public BaseView this[int index] => (BaseView)List[index];
        public int Add(BaseView view) => List.Add(view);
        public void Remove(BaseView view) => List.Remove(view);
        public bool Contains(BaseView view) => List.Contains(view);
        public int IndexOf(BaseView view) => List.IndexOf(view);
        public BaseView[] ToArray() => InnerList.Cast<BaseView>().ToArray();
        IEnumerator<BaseView> IEnumerable<BaseView>.GetEnumerator() => InnerList.Cast<BaseView>().GetEnumerator();
    }

    /// <summary>The views the grid owns (designer-created views included).</summary>
    public class ViewRepositoryCollection : CollectionBase, IEnumerable<BaseView>
    {
        private readonly GridControl grid;
        public ViewRepositoryCollection(GridControl grid) { this.grid = grid; }
        public BaseView this[int index] => (BaseView)List[index];
        public BaseView this[string name] => InnerList.Cast<BaseView>().FirstOrDefault(v => v.Name == name);
        public int Add(BaseView view) => Contains(view) ? IndexOf(view) : List.Add(view);
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
        public void Remove(BaseView view) => List.Remove(view);
        public bool Contains(BaseView view) => List.Contains(view);
        public int IndexOf(BaseView view) => List.IndexOf(view);
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            var view = (BaseView)value;
            if (view.GridControl != grid) view.SetGridControl(grid);
            grid.RegisterView(view);
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            grid.RemoveView((BaseView)value);
        }
        IEnumerator<BaseView> IEnumerable<BaseView>.GetEnumerator() => InnerList.Cast<BaseView>().GetEnumerator();
    }

    /// <summary>The master-detail level tree: relation name to the view that shows the detail rows.</summary>
    public class GridLevelNode
    {
        private readonly List<GridLevelNode> nodes = new List<GridLevelNode>();
        public GridLevelNode() { }
        public GridLevelNode(GridLevelNode parent, string relationName, BaseView levelTemplate) { Parent = parent; RelationName = relationName; LevelTemplate = levelTemplate; }
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNode Parent { get; }
        public GridLevelNodeCollection Nodes => new GridLevelNodeCollection(this, nodes);
        public bool HasChildren => nodes.Count > 0;
        public bool IsRootLevel => Parent == null;
        public GridLevelNode Add(string relationName, BaseView template)
        {
            var n = new GridLevelNode(this, relationName, template);
            nodes.Add(n);
            return n;
        }
    }

    public class GridLevelNodeCollection : IEnumerable<GridLevelNode>
    {
        private readonly GridLevelNode owner;
        private readonly List<GridLevelNode> list;
        internal GridLevelNodeCollection(GridLevelNode owner, List<GridLevelNode> list) { this.owner = owner; this.list = list; }
        public int Count => list.Count;
        public GridLevelNode this[int index] => list[index];
        public GridLevelNode this[string relationName] => list.FirstOrDefault(n => n.RelationName == relationName);
        public GridLevelNode Add(string relationName, BaseView template) => owner.Add(relationName, template);
        public void AddRange(GridLevelNode[] levels) => list.AddRange(levels);
        public void Clear() => list.Clear();
        public IEnumerator<GridLevelNode> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public class GridLevelTree : GridLevelNode
    {
        public GridLevelTree(GridControl grid) { Grid = grid; }
        public GridControl Grid { get; }
    }

    public class ViewOperationEventArgs : EventArgs
    {
        public ViewOperationEventArgs(BaseView view) { View = view; }
        public BaseView View { get; }
    }
    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);

    public class ViewFocusEventArgs : EventArgs
    {
        public ViewFocusEventArgs(BaseView previousView, BaseView view) { PreviousView = previousView; View = view; }
        public BaseView PreviousView { get; }
        public BaseView View { get; }
    }
    public delegate void ViewFocusEventHandler(object sender, ViewFocusEventArgs e);
}
