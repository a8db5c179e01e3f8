// Stands in for DevExpress.XtraBars.Docking: dock panels are Panels docked to a side of the form, with a caption header
// and a control container; an auto-hidden panel shows only its header until clicked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking.Helpers;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>The dock manager's placeholder control that keeps the docked panels' z-order among the form's controls.</summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class ZIndexControl : System.Windows.Forms.Control
    {
        public ZIndexControl() { Size = System.Drawing.Size.Empty; }
    }

    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class DockPanelOptions
    {
        public DockPanelOptions(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; }
        public virtual bool AllowDockBottom { get; set; } = true;
        public virtual bool AllowDockFill { get; set; } = true;
        public virtual bool AllowDockLeft { get; set; } = true;
        public virtual bool AllowDockRight { get; set; } = true;
        public virtual bool AllowDockTop { get; set; } = true;
        public virtual bool AllowDockAsTabbedDocument { get; set; }
        public virtual bool AllowFloating { get; set; } = true;
        public virtual bool FloatOnDblClick { get; set; } = true;
        public virtual bool ShowCloseButton { get; set; } = true;
        public virtual bool ShowMaximizeButton { get; set; } = true;
        public virtual bool ShowAutoHideButton { get; set; } = true;
        public virtual bool ResizeDirection { get; set; }
        public virtual void Assign(DockPanelOptions options)
        {
            if (options == null) return;
            AllowDockBottom = options.AllowDockBottom; AllowDockFill = options.AllowDockFill; AllowDockLeft = options.AllowDockLeft;
            AllowDockRight = options.AllowDockRight; AllowDockTop = options.AllowDockTop; AllowDockAsTabbedDocument = options.AllowDockAsTabbedDocument;
            AllowFloating = options.AllowFloating; FloatOnDblClick = options.FloatOnDblClick; ShowCloseButton = options.ShowCloseButton;
            ShowMaximizeButton = options.ShowMaximizeButton; ShowAutoHideButton = options.ShowAutoHideButton;
            Panel?.UpdateHeader();
        }
    }

    /// <summary>The area of a dock panel that hosts its controls.</summary>
    [ToolboxItem(false)]
    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }
        public DockPanel Panel => Parent as DockPanel;
    }

    /// <summary>A panel docked at one side of the form, with a caption header.</summary>
    [ToolboxItem(false)]
    public class DockPanel : Panel
    {
        private static readonly object closingPanel = new object(), closedPanel = new object(), visibilityChanged = new object();
        private readonly Panel header;
        private readonly Label caption;
        private readonly Button autoHideButton, closeButton;
        private DockManager dockManager;
        private DockingStyle dock = DockingStyle.Left;
        private DockVisibility visibility = DockVisibility.Visible;
        private ControlContainer container;
        private DockPanelMouseHandler mouseHandler;
        private Size originalSize = new Size(200, 200);

        public DockPanel() : this(true, DockingStyle.Left, null) { }
        public DockPanel(bool createControlContainer, DockingStyle dock, DockManager dockManager)
        {
            Options = new DockPanelOptions(this);
            header = new Panel { Dock = DockStyle.Top, Height = 22 };
            caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
            autoHideButton = new Button { Dock = DockStyle.Right, Width = 22, Text = "\u25A1", FlatStyle = FlatStyle.Flat, TabStop = false };
            closeButton = new Button { Dock = DockStyle.Right, Width = 22, Text = "\u00D7", FlatStyle = FlatStyle.Flat, TabStop = false };
            autoHideButton.Click += (s, e) => Visibility = visibility == DockVisibility.AutoHide ? DockVisibility.Visible : DockVisibility.AutoHide;
            closeButton.Click += (s, e) => Close();
            caption.Click += (s, e) => { if (visibility == DockVisibility.AutoHide) ShowSliding(); };
            header.Controls.Add(caption);
            header.Controls.Add(autoHideButton);
            header.Controls.Add(closeButton);
            Controls.Add(header);
            if (createControlContainer) { container = new ControlContainer(); Controls.Add(container); container.BringToFront(); }
            this.dockManager = dockManager;
            SetDock(dock);
            mouseHandler = CreateMouseHandler();
        }

        public DockPanelOptions Options { get; }
        public DockManager DockManager => dockManager;
        public ControlContainer ControlContainer => container ?? Controls.OfType<ControlContainer>().FirstOrDefault();
        public Guid ID { get; set; } = Guid.NewGuid();
        public string TabText { get; set; }
        public string Hint { get; set; }
        public object Tag2 { get; set; }
        public int Index { get; set; }
        public Size FloatSize { get; set; }
        public Point FloatLocation { get; set; }
        public Size OriginalSize { get => originalSize; set => originalSize = value; }
        public DockingStyle SavedDock { get; set; }
        public bool DockedAsTabbedDocument { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DockPanelMouseHandler MouseHandler => mouseHandler;
        protected virtual DockPanelMouseHandler CreateMouseHandler() => new DockPanelMouseHandler(this);

        public override string Text { get => base.Text; set { base.Text = value; if (caption != null) caption.Text = value; } }

        public new DockingStyle Dock
        {
            get => dock;
            set => SetDock(value);
        }

        private void SetDock(DockingStyle value)
        {
            dock = value;
            switch (value)
            {
                case DockingStyle.Top: base.Dock = DockStyle.Top; break;
                case DockingStyle.Bottom: base.Dock = DockStyle.Bottom; break;
                case DockingStyle.Left: base.Dock = DockStyle.Left; break;
                case DockingStyle.Right: base.Dock = DockStyle.Right; break;
                case DockingStyle.Fill: base.Dock = DockStyle.Fill; break;
                // Float maps to no docking here, and no floating window is created; in DevExpress
                // a Float panel lives in its own floating form.
                default: base.Dock = DockStyle.None; break;
            }
            ApplySize();
        }

        /// <summary>Visible shows the panel, Hidden removes it, AutoHide keeps only its header along the side.</summary>
        public DockVisibility Visibility
        {
            get => visibility;
            set
            {
                if (visibility == value) return;
                if (visibility == DockVisibility.Visible) SaveSize();
                visibility = value;
                Visible = value != DockVisibility.Hidden;
                if (ControlContainer != null) ControlContainer.Visible = value == DockVisibility.Visible;
                ApplySize();
                UpdateHeader();
                (Events[visibilityChanged] as EventHandler)?.Invoke(this, EventArgs.Empty);
            }
        }

        private void SaveSize() { if (Width > 30 && Height > 30) originalSize = Size; }

        private void ApplySize()
        {
            bool collapsed = visibility == DockVisibility.AutoHide;
            if (dock == DockingStyle.Left || dock == DockingStyle.Right) Width = collapsed ? header.Height + 4 : originalSize.Width;
            else if (dock == DockingStyle.Top || dock == DockingStyle.Bottom) Height = collapsed ? header.Height : originalSize.Height;
        }

        /// <summary>Opens an auto-hidden panel until the mouse goes elsewhere (here: until its header is clicked again).</summary>
        public void ShowSliding()
        {
            if (visibility != DockVisibility.AutoHide) return;
            bool open = ControlContainer != null && ControlContainer.Visible;
            if (ControlContainer != null) ControlContainer.Visible = !open;
            if (open) ApplySize();
            else if (dock == DockingStyle.Left || dock == DockingStyle.Right) Width = originalSize.Width;
            else Height = originalSize.Height;
        }
        public void HideSliding() { if (visibility == DockVisibility.AutoHide) { if (ControlContainer != null) ControlContainer.Visible = false; ApplySize(); } }
        public void HideImmediately() => HideSliding();

        internal void UpdateHeader()
        {
            closeButton.Visible = Options.ShowCloseButton;
            autoHideButton.Visible = Options.ShowAutoHideButton;
        }

        public event DockPanelCancelEventHandler ClosingPanel { add => Events.AddHandler(closingPanel, value); remove => Events.RemoveHandler(closingPanel, value); }
        public event DockPanelEventHandler ClosedPanel { add => Events.AddHandler(closedPanel, value); remove => Events.RemoveHandler(closedPanel, value); }
        public event EventHandler VisibilityChanged { add => Events.AddHandler(visibilityChanged, value); remove => Events.RemoveHandler(visibilityChanged, value); }

        public void Close()
        {
            var e = new DockPanelCancelEventArgs(this);
            (Events[closingPanel] as DockPanelCancelEventHandler)?.Invoke(this, e);
            dockManager?.RaiseClosingPanel(e);
            if (e.Cancel) return;
            Visibility = DockVisibility.Hidden;
            (Events[closedPanel] as DockPanelEventHandler)?.Invoke(this, new DockPanelEventArgs(this));
            dockManager?.RaiseClosedPanel(new DockPanelEventArgs(this));
        }
        public void Show() => Visibility = DockVisibility.Visible;
        public new void Hide() => Visibility = DockVisibility.Hidden;
        public void DockTo(DockingStyle style) => Dock = style;
        public void DockTo(DockManager manager, DockingStyle style) { dockManager = manager; Dock = style; }
        /// <summary>
        /// Empty in this stub, so the panel stays docked where it is, unlike DevExpress, where
        /// MakeFloat moves the panel into a floating form.
        /// </summary>
        public void MakeFloat() { }
        public void Restore() => Visibility = DockVisibility.Visible;

        protected override void Dispose(bool disposing)
        {
            if (disposing) dockManager?.RemovePanel(this);
            base.Dispose(disposing);
        }
    }

    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);
    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; }
    }
    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);
    public class DockPanelCancelEventArgs : DockPanelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel) : base(panel) { }
        public bool Cancel { get; set; }
    }

    public class DockPanelCollection : CollectionBase, IEnumerable<DockPanel>
    {
        public DockPanel this[int index] => (DockPanel)List[index];
        public DockPanel this[string name] => InnerList.Cast<DockPanel>().FirstOrDefault(p => p.Name == name);
        public DockPanel this[Guid id] => InnerList.Cast<DockPanel>().FirstOrDefault(p => p.ID == id);
        internal void Add(DockPanel panel) { if (!List.Contains(panel)) List.Add(panel); }
        internal void Remove(DockPanel panel) { if (List.Contains(panel)) List.Remove(panel); }
        public bool Contains(DockPanel panel) => List.Contains(panel);
        public int IndexOf(DockPanel panel) => List.IndexOf(panel);
        public DockPanel[] ToArray() => InnerList.Cast<DockPanel>().ToArray();
        IEnumerator<DockPanel> IEnumerable<DockPanel>.GetEnumerator() => InnerList.Cast<DockPanel>().ToList().GetEnumerator();
    }

    /// <summary>What a dock manager's layout saving keeps.</summary>
    public class LayoutSerializationOptions
    {
        public bool RestoreDockPanelsText { get; set; } = true;
        public bool RestoreFloatFormsSize { get; set; } = true;
        public virtual void Assign(LayoutSerializationOptions options) { if (options == null) return; RestoreDockPanelsText = options.RestoreDockPanelsText; RestoreFloatFormsSize = options.RestoreFloatFormsSize; }
    }

    public class DockingOptions
    {
        /// <summary>
        /// These manager-wide options are only stored in this stub, because UpdateHeader reads only
        /// the panel's own Options. In DevExpress, DockingOptions.ShowCloseButton and
        /// ShowAutoHideButton also hide those buttons on every panel.
        /// </summary>
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; } = true;
        public bool HideImmediatelyOnAutoHide { get; set; }
        public bool FloatOnDblClick { get; set; } = true;
        public DefaultBoolean CursorFloatCanceled { get; set; }
    }

    /// <summary>Owns the dock panels of a form: adds them docked to its sides and keeps their layout settings.</summary>
    public class DockManager : Component, ISupportInitialize
    {
        private static readonly object closingPanel = new object(), closedPanel = new object(), activePanelChanged = new object();
        private ContainerControl form;
        private LayoutSerializationOptions serializationOptions;
        private int initCount;
        private bool loaded;

        public DockManager() { TopZIndexControls = new StringCollection(); }
        public DockManager(IContainer container) : this() { container?.Add(this); }
        public DockManager(ContainerControl containerControl) : this() { Form = containerControl; }

        public DockPanelCollection Panels { get; } = new DockPanelCollection();
        public DockPanelCollection RootPanels { get; } = new DockPanelCollection();
        public DockPanelCollection HiddenPanels => ToCollection(Panels.Cast<DockPanel>().Where(p => p.Visibility == DockVisibility.Hidden));
        public StringCollection TopZIndexControls { get; }
        public DockingOptions DockingOptions { get; } = new DockingOptions();
        public LayoutSerializationOptions SerializationOptions => serializationOptions ?? (serializationOptions = CreateSerializationOptions());
        protected virtual LayoutSerializationOptions CreateSerializationOptions() => new LayoutSerializationOptions();
        public string LayoutVersion { get; set; }
        public int DockModeVS2005FadeFramesCount { get; set; } = 1;
        public int AutoHideSpeed { get; set; } = 1;
        public object Images { get; set; }
        public BarAndDockingController Controller { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public BarManager MenuManager { get; set; }
        /// <summary>
        /// Setting this never raises ActivePanelChanged in this stub, unlike DevExpress, which
        /// raises that event when the active panel changes.
        /// </summary>
        public DockPanel ActivePanel { get; set; }
        public bool IsInitializing => initCount > 0;

        public ContainerControl Form
        {
            get => form;
            set
            {
                if (form is Form oldForm) oldForm.Load -= OnFormLoad;
                form = value;
                if (form is Form f) f.Load += OnFormLoad;
            }
        }

        private static DockPanelCollection ToCollection(IEnumerable<DockPanel> panels)
        {
            var c = new DockPanelCollection();
            foreach (DockPanel p in panels) c.Add(p);
            return c;
        }

        public event DockPanelCancelEventHandler ClosingPanel { add => Events.AddHandler(closingPanel, value); remove => Events.RemoveHandler(closingPanel, value); }
        public event DockPanelEventHandler ClosedPanel { add => Events.AddHandler(closedPanel, value); remove => Events.RemoveHandler(closedPanel, value); }
        public event DockPanelEventHandler ActivePanelChanged { add => Events.AddHandler(activePanelChanged, value); remove => Events.RemoveHandler(activePanelChanged, value); }
        internal void RaiseClosingPanel(DockPanelCancelEventArgs e) => (Events[closingPanel] as DockPanelCancelEventHandler)?.Invoke(this, e);
        internal void RaiseClosedPanel(DockPanelEventArgs e) => (Events[closedPanel] as DockPanelEventHandler)?.Invoke(this, e);

        protected virtual DockPanel CreateDockPanel(DockingStyle dock, bool createControlContainer) => new DockPanel(createControlContainer, dock, this);

        /// <summary>Creates a panel docked to a side of the form (in front of the controls not listed in TopZIndexControls).</summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            DockPanel panel = CreateDockPanel(dock, true);
            Panels.Add(panel);
            RootPanels.Add(panel);
            if (form != null)
            {
                form.Controls.Add(panel);
                panel.BringToFront();
                foreach (Control c in form.Controls.Cast<Control>().Where(c => c.Dock == DockStyle.Fill).ToList()) c.BringToFront();
            }
            return panel;
        }
        public DockPanel AddPanel(DockingStyle dock, DockPanel panel) { Panels.Add(panel); RootPanels.Add(panel); form?.Controls.Add(panel); panel.Dock = dock; return panel; }
        public void RemovePanel(DockPanel panel) { Panels.Remove(panel); RootPanels.Remove(panel); }
        public void Clear() { foreach (DockPanel p in Panels.ToArray()) p.Dispose(); }

        /// <summary>
        /// Writes plain text, one line per panel as name;dock;visibility;width;height (for example
        /// "panel1;Left;Visible;200;480"). This is not the XML layout that DevExpress saves.
        /// </summary>
        public void SaveLayoutToXml(string path) => File.WriteAllText(path, LayoutText());
        public void SaveLayoutToStream(Stream stream) { var w = new StreamWriter(stream); w.Write(LayoutText()); w.Flush(); }
        /// <summary>
        /// Both restore methods do nothing in this stub, so panels keep their current dock,
        /// visibility and size. DevExpress reapplies the saved layout.
        /// </summary>
        public void RestoreLayoutFromXml(string path) { }
        public void RestoreLayoutFromStream(Stream stream) { }
        private string LayoutText() => string.Join(Environment.NewLine, Panels.Cast<DockPanel>().Select(p => p.Name + ";" + p.Dock + ";" + p.Visibility + ";" + p.Width + ";" + p.Height));

        public virtual void BeginInit() => initCount++;
        public virtual void EndInit()
        {
            if (initCount > 0) initCount--;
            foreach (DockPanel p in (form?.Controls.OfType<DockPanel>() ?? Enumerable.Empty<DockPanel>()).ToList()) { Panels.Add(p); RootPanels.Add(p); }
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            if (loaded) return;
            loaded = true;
            UnsafeOnLoaded();
        }
        /// <summary>Runs once, when the manager's form has loaded.</summary>
        protected virtual void UnsafeOnLoaded() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Form = null;
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraBars.Docking.Helpers
{
    using DevExpress.XtraBars.Docking;

    public enum DockPanelState { Regular, Docking, Sizing, AutoHiding }

    /// <summary>A step of the panel's mouse handling (dragging, sizing); the panel keeps the current one.</summary>
    public class BaseHandlerState
    {
        public BaseHandlerState(DockPanelMouseHandler handler, DockPanelState state) { Handler = handler; State = state; }
        public DockPanelMouseHandler Handler { get; }
        public DockPanelState State { get; }
    }
    public class DockingHandlerStateVS2005 : BaseHandlerState
    {
        public DockingHandlerStateVS2005(DockPanelMouseHandler handler) : base(handler, DockPanelState.Docking) { }
    }

    public class DockPanelMouseHandler
    {
        private BaseHandlerState state;
        public DockPanelMouseHandler(DockPanel owner) { Owner = owner; }
        public DockPanel Owner { get; }
        public BaseHandlerState MouseHandlerState => state ?? (state = CreateHandlerState(DockPanelState.Regular));
        public DockPanelState CurrentState => MouseHandlerState.State;
        public void SetState(DockPanelState value) => state = CreateHandlerState(value);
        protected virtual BaseHandlerState CreateHandlerState(DockPanelState state) =>
            state == DockPanelState.Docking ? new DockingHandlerStateVS2005(this) : new BaseHandlerState(this, state);
    }
}

namespace DevExpress.XtraBars.Docking.VisualEffects
{
    internal static class VisualEffectsNamespace { }
}
