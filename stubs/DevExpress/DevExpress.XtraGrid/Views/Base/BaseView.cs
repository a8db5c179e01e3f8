// Stands in for DevExpress.XtraGrid.Views.Base.BaseView: a component that presents the grid's data; keeps its options and raises its events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    [DesignTimeVisible(false), ToolboxItem(false)]
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;
        private int initCount, updateCount, dataUpdateCount;
        private string name = string.Empty;
        private OptionsLayoutBase optionsLayout;
        private readonly BaseViewAppearanceCollection appearance;
        private BaseViewInfo viewInfo;
        private DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler handler;
        private BaseViewPainter painter;
        private BaseView parentView;
        private BaseGridController dataController;
        private BaseViewAppearanceCollection appearancePrint;

        protected BaseView()
        {
            appearance = CreateAppearance();
            ViewCaption = string.Empty;
        }

        #region grid
        [Browsable(false)] public GridControl GridControl { get => gridControl; set => SetGridControl(value); }
        private DevExpress.LookAndFeel.UserLookAndFeel ownLookAndFeel;
        /// <summary>The view's look and feel: its grid's (the view's own one while it has no grid).</summary>
        [Browsable(false)]
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => gridControl?.LookAndFeel ?? (ownLookAndFeel ?? (ownLookAndFeel = new DevExpress.LookAndFeel.UserLookAndFeel(this)));

        protected internal virtual void SetGridControl(GridControl newControl)
        {
            if (gridControl == newControl) return;
            gridControl = newControl;
            viewInfo = null; handler = null; painter = null;
            newControl?.RegisterView(this);
            OnGridControlChanged();
        }
        protected virtual void OnGridControlChanged() { }

        [DefaultValue("")]
        public string Name
        {
            get => Site?.Name ?? name;
            set { name = value ?? string.Empty; if (Site != null && Site.Name != name) Site.Name = name; }
        }

        [Localizable(true), DefaultValue("")] public virtual string ViewCaption { get; set; }
        [DefaultValue(0)] public int ViewCaptionHeight { get; set; }
        protected virtual string ViewName => GetType().Name;
        internal string ViewNameInternal => ViewName;
        [DefaultValue(null)] public object Tag { get; set; }
        [DefaultValue("")] public string LevelName { get; set; } = string.Empty;
        [DefaultValue(0)] public int DetailHeight { get; set; } = 350;
        #endregion

        #region detail / master
        [Browsable(false)] public BaseView ParentView { get => parentView; protected internal set => parentView = value; }
        [Browsable(false)] public virtual bool IsDetailView => parentView != null;
        [Browsable(false)] public virtual bool IsDefaultView => gridControl != null && gridControl.DefaultView == this;
        [Browsable(false)] public virtual bool IsLevelDefault => gridControl == null || gridControl.MainView == this;
        [Browsable(false)] public bool IsFocusedView => gridControl != null && gridControl.FocusedView == this;
        [Browsable(false)] public object SourceRow { get; protected internal set; }
        [Browsable(false)] public int SourceRowHandle { get; protected internal set; } = GridControl.InvalidRowHandle;
        /// <summary>The grid's main view is always visible; another view while its grid is shown.</summary>
        [Browsable(false)] public virtual bool IsVisible => gridControl != null && (gridControl.MainView == this || gridControl.Visible);
        [Browsable(false)] public Rectangle ViewRect => gridControl?.ClientRectangle ?? Rectangle.Empty;
        #endregion

        #region data
        /// <summary>The rows the view shows: the grid's data source, or its own for a detail view.</summary>
        [Browsable(false)] public virtual object DataSource => gridControl?.DataSource;
        [Browsable(false)] public abstract int RowCount { get; }
        [Browsable(false)] public virtual int DataRowCount => RowCount;
        public virtual object GetRow(int rowHandle) => null;
        [Browsable(false)] public virtual bool IsEditing => false;
        public virtual void ShowEditor() { }
        public virtual void HideEditor() { }
        public virtual void CloseEditor() { }
        public virtual bool PostEditor() => true;
        public virtual bool ValidateEditor() => true;

        /// <summary>The data controller that holds the view's list source (created by CreateDataController).</summary>
        [Browsable(false)]
        public BaseGridController DataController
        {
            get
            {
                if (dataController == null)
                {
                    dataController = CreateDataController();
                    InitializeDataController();
                    SetupDataController();
                }
                return dataController;
            }
        }
        protected bool HasDataController => dataController != null;
        protected virtual BaseGridController CreateDataController() => new CurrencyDataController();
        protected virtual void InitializeDataController() { }
        protected virtual void SetupDataController() { }
        protected virtual void SynchronizeDataController() { }
        protected virtual void DestroyDataController()
        {
            dataController?.Dispose();
            dataController = null;
        }
        /// <summary>Replaces the data controller with a new one over the same data source.</summary>
        protected virtual void RecreateDataController()
        {
            var ds = dataController?.DataSource;
            DestroyDataController();
            DataController.DataSource = ds;
            RefreshData();
        }
        protected virtual void OnDataController_DataSourceChanged(object sender, EventArgs e) { }
        public virtual void RefreshData() => OnRowsChanged();
        protected internal virtual void OnRowsChanged() => gridControl?.OnViewRowsChanged(this);

        public virtual void BeginDataUpdate() { dataUpdateCount++; BeginUpdate(); }
        public virtual void EndDataUpdate()
        {
            if (dataUpdateCount > 0) dataUpdateCount--;
            EndDataUpdateCore(false);
            EndUpdate();
        }
        protected virtual void EndDataUpdateCore(bool sortOnly) { if (dataUpdateCount == 0) RefreshData(); }
        [Browsable(false)] public bool IsDataUpdateLocked => dataUpdateCount > 0;
        #endregion

        #region layout
        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0) LayoutChanged();
        }
        public virtual void CancelUpdate() { if (updateCount > 0) updateCount--; }
        [Browsable(false)] public bool IsLockUpdate => updateCount > 0;
        [Browsable(false)] public bool IsInitialized => initCount == 0;

        /// <summary>The view's columns, captions or options changed: the grid rebuilds what it shows.</summary>
        public virtual void LayoutChanged()
        {
            if (updateCount > 0 || initCount > 0) return;
            LayoutChangedSynchronized();
            gridControl?.OnViewChanged(this);
        }
        protected virtual void LayoutChangedSynchronized() { }
        public virtual void Invalidate() => gridControl?.Invalidate();
        public virtual void InvalidateRect(Rectangle r) => gridControl?.Invalidate(r);
        public virtual void Refresh() { LayoutChanged(); gridControl?.Refresh(); }
        public virtual void Focus() => gridControl?.Focus();

        public virtual void BeginInit() => initCount++;
        public virtual void EndInit()
        {
            if (initCount > 0 && --initCount == 0) { OnEndInit(); LayoutChanged(); }
        }
        protected virtual void OnEndInit() { }
        internal void OnGridLoadCompleteInternal() => OnGridLoadComplete();
        protected virtual void OnGridLoadComplete() { }
        /// <summary>Called by a view once its set-up has loaded (a view's EndInit).</summary>
        protected virtual void OnLoaded() { }
        [Browsable(false)] public bool IsLoading => initCount > 0 || (gridControl != null && gridControl.IsLoading);
        [Browsable(false)] public bool IsDesignMode => gridControl != null && gridControl.Site != null && gridControl.Site.DesignMode;
        #endregion

        #region appearance / options
        protected virtual BaseViewAppearanceCollection CreateAppearance() => new BaseViewAppearanceCollection(this);
        protected virtual BaseViewAppearanceCollection CreateAppearancesPrint() => new BaseViewAppearanceCollection(this);
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BaseViewAppearanceCollection Appearance => appearance;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BaseViewAppearanceCollection AppearancePrint => appearancePrint ?? (appearancePrint = CreateAppearancesPrint() ?? appearance);
        /// <summary>
        /// Returns the same collection as Appearance, unlike DevExpress, where PaintAppearance
        /// holds the settings actually used for painting, with skin and default values merged in.
        /// </summary>
        [Browsable(false)] public BaseViewAppearanceCollection PaintAppearance => appearance;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public OptionsLayoutBase OptionsLayout => optionsLayout ?? (optionsLayout = CreateOptionsLayout());
        protected virtual OptionsLayoutBase CreateOptionsLayout() => new OptionsLayoutGrid();

        /// <summary>The registered kind of this view (by view name) that makes its view info, handler and painter.</summary>
        internal DevExpress.XtraGrid.Registrator.BaseInfoRegistrator Registrator => gridControl?.AvailableViews[ViewName];
        [Browsable(false)] public virtual DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo ViewInfo => viewInfo ?? (viewInfo = Registrator?.CreateViewInfo(this) ?? CreateNullViewInfo());
        protected virtual BaseViewInfo CreateNullViewInfo() => new BaseViewInfo(this);
        [Browsable(false)] public DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler Handler => handler ?? (handler = Registrator?.CreateHandler(this) ?? CreateDefaultHandler());
        internal virtual DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler CreateDefaultHandler() => new DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler(this);
        [Browsable(false)] public BaseViewPainter Painter => painter ?? (painter = Registrator != null && Registrator.PaintStyles.Count > 0 ? Registrator.PaintStyles[0].CreatePainter(this) : null);
        [Browsable(false)] public bool CanShowPopupObjects => false;
        [DefaultValue(null)] public string PaintStyleName { get; set; }
        #endregion

        #region tool tips / printing
        /// <summary>The tool tip of the object at a point of the view (none by default).</summary>
        protected virtual ToolTipControlInfo GetToolTipObjectInfoCore(DevExpress.Utils.Drawing.GraphicsCache cache, Point p) => null;
        protected virtual DevExpress.XtraGrid.Views.Printing.BaseViewPrintInfo CreatePrintInfoInstance(DevExpress.XtraGrid.Views.Printing.PrintInfoArgs args) => new DevExpress.XtraGrid.Views.Printing.BaseViewPrintInfo(args);
        #endregion

        #region layout persistence
        public virtual void SaveLayoutToXml(string xmlFile) => ViewLayoutSerializer.Save(this, xmlFile);
        /// <summary>
        /// The overloads that take an OptionsLayoutBase ignore it and save or restore exactly as
        /// the overloads without it do, unlike DevExpress, where the options choose which
        /// properties the layout stores and restores.
        /// </summary>
        public virtual void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options) => ViewLayoutSerializer.Save(this, xmlFile);
        public virtual void SaveLayoutToStream(Stream stream) => ViewLayoutSerializer.Save(this, stream);
        public virtual void SaveLayoutToStream(Stream stream, OptionsLayoutBase options) => ViewLayoutSerializer.Save(this, stream);
        public virtual void RestoreLayoutFromXml(string xmlFile) => ViewLayoutSerializer.Restore(this, xmlFile);
        public virtual void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options) => ViewLayoutSerializer.Restore(this, xmlFile);
        public virtual void RestoreLayoutFromStream(Stream stream) => ViewLayoutSerializer.Restore(this, stream);
        public virtual void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options) => ViewLayoutSerializer.Restore(this, stream);
        /// <summary>
        /// Both registry methods do nothing, so nothing is written to or read from the registry,
        /// unlike DevExpress, which keeps the layout under the given registry path.
        /// </summary>
        public virtual void SaveLayoutToRegistry(string path) { }
        public virtual void RestoreLayoutFromRegistry(string path) { }
        protected virtual bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id) => true;
        protected virtual void OnResetSerializationProperties(OptionsLayoutBase options) { }
        protected virtual void RaiseBeforeLoadLayout(LayoutAllowEventArgs e) => (Events[beforeLoadLayout] as LayoutAllowEventHandler)?.Invoke(this, e);
        internal bool AllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id) => OnAllowSerializationProperty(options, propertyName, id);
        internal void ResetSerializationProperties(OptionsLayoutBase options) => OnResetSerializationProperties(options);
        internal void OnBeforeLoadLayout(LayoutAllowEventArgs e) => RaiseBeforeLoadLayout(e);
        protected virtual void RaiseLayoutUpgrade(LayoutUpgradeEventArgs e) => (Events[layoutUpgrade] as LayoutUpgradeEventHandler)?.Invoke(this, e);
        #endregion

        #region copying
        /// <summary>Copies the options (and, when asked, the event handlers) of another view.</summary>
        public virtual void Assign(BaseView v, bool copyEvents)
        {
            if (v == null) return;
            BeginUpdate();
            try
            {
                ViewCaption = v.ViewCaption;
                LevelName = v.LevelName;
                Tag = v.Tag;
                OptionsLayout.Assign(v.OptionsLayout);
                if (copyEvents) Events.AddHandlers(v.Events);
            }
            finally { EndUpdate(); }
        }
        public virtual BaseView CreateInstance() => (BaseView)Activator.CreateInstance(GetType());
        #endregion

        #region events
        private static readonly object beforeLoadLayout = new object(), layoutUpgrade = new object(), dataSourceChanged = new object(),
            click = new object(), doubleClick = new object(), gotFocus = new object(), lostFocus = new object(), keyDown = new object(),
            keyUp = new object(), keyPress = new object(), mouseDown = new object(), mouseUp = new object(), mouseMove = new object(),
            mouseEnter = new object(), mouseLeave = new object(), mouseWheel = new object(), layout = new object(), printInitialize = new object();

        public event LayoutAllowEventHandler BeforeLoadLayout { add => Events.AddHandler(beforeLoadLayout, value); remove => Events.RemoveHandler(beforeLoadLayout, value); }
        public event LayoutUpgradeEventHandler LayoutUpgrade { add => Events.AddHandler(layoutUpgrade, value); remove => Events.RemoveHandler(layoutUpgrade, value); }
        public event EventHandler DataSourceChanged { add => Events.AddHandler(dataSourceChanged, value); remove => Events.RemoveHandler(dataSourceChanged, value); }
        public event EventHandler Click { add => Events.AddHandler(click, value); remove => Events.RemoveHandler(click, value); }
        public event EventHandler DoubleClick { add => Events.AddHandler(doubleClick, value); remove => Events.RemoveHandler(doubleClick, value); }
        public event EventHandler GotFocus { add => Events.AddHandler(gotFocus, value); remove => Events.RemoveHandler(gotFocus, value); }
        public event EventHandler LostFocus { add => Events.AddHandler(lostFocus, value); remove => Events.RemoveHandler(lostFocus, value); }
        public event KeyEventHandler KeyDown { add => Events.AddHandler(keyDown, value); remove => Events.RemoveHandler(keyDown, value); }
        public event KeyEventHandler KeyUp { add => Events.AddHandler(keyUp, value); remove => Events.RemoveHandler(keyUp, value); }
        public event KeyPressEventHandler KeyPress { add => Events.AddHandler(keyPress, value); remove => Events.RemoveHandler(keyPress, value); }
        public event MouseEventHandler MouseDown { add => Events.AddHandler(mouseDown, value); remove => Events.RemoveHandler(mouseDown, value); }
        public event MouseEventHandler MouseUp { add => Events.AddHandler(mouseUp, value); remove => Events.RemoveHandler(mouseUp, value); }
        public event MouseEventHandler MouseMove { add => Events.AddHandler(mouseMove, value); remove => Events.RemoveHandler(mouseMove, value); }
        public event MouseEventHandler MouseWheel { add => Events.AddHandler(mouseWheel, value); remove => Events.RemoveHandler(mouseWheel, value); }
        public event EventHandler MouseEnter { add => Events.AddHandler(mouseEnter, value); remove => Events.RemoveHandler(mouseEnter, value); }
        public event EventHandler MouseLeave { add => Events.AddHandler(mouseLeave, value); remove => Events.RemoveHandler(mouseLeave, value); }
        public event EventHandler Layout { add => Events.AddHandler(layout, value); remove => Events.RemoveHandler(layout, value); }
        public event EventHandler PrintInitialize { add => Events.AddHandler(printInitialize, value); remove => Events.RemoveHandler(printInitialize, value); }

        protected internal new EventHandlerList Events => base.Events;
        protected void RaiseEvent(object key, EventArgs e) => (Events[key] as EventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseDataSourceChanged() => RaiseEvent(dataSourceChanged, EventArgs.Empty);
        protected internal virtual void RaiseClick(EventArgs e) => RaiseEvent(click, e);
        protected internal virtual void RaiseDoubleClick(EventArgs e) => RaiseEvent(doubleClick, e);
        protected internal virtual void RaiseGotFocus() => RaiseEvent(gotFocus, EventArgs.Empty);
        protected internal virtual void RaiseLostFocus() => RaiseEvent(lostFocus, EventArgs.Empty);
        protected internal virtual void RaiseKeyDown(KeyEventArgs e) => (Events[keyDown] as KeyEventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseKeyUp(KeyEventArgs e) => (Events[keyUp] as KeyEventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseKeyPress(KeyPressEventArgs e) => (Events[keyPress] as KeyPressEventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseMouseDown(MouseEventArgs e) => (Events[mouseDown] as MouseEventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseMouseUp(MouseEventArgs e) => (Events[mouseUp] as MouseEventHandler)?.Invoke(this, e);
        protected internal virtual void RaiseMouseMove(MouseEventArgs e) => (Events[mouseMove] as MouseEventHandler)?.Invoke(this, e);
        protected internal virtual void OnEnter() => RaiseGotFocus();
        protected internal virtual void OnLeave() => RaiseLostFocus();
        protected internal virtual void OnVisibleChanged() { }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && gridControl != null)
            {
                var g = gridControl;
                gridControl = null;
                g.RemoveView(this);
            }
            base.Dispose(disposing);
        }

        public override string ToString() => string.IsNullOrEmpty(Name) ? GetType().Name : Name;
    }
}
