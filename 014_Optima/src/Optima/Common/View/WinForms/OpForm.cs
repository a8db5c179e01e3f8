// OpForm: the base form of the program's windows (OpRibbonForm, OpGenericListForm and the dialogs
// derive from it). It was missing from the first commit; written from its callers and from its
// sibling OpBaseUserControl: the view context, the cancellable close events of IView, AfterLoad,
// status messages, Esc closing and the hooks the derived forms override.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Optima.Common;
using Optima.Common.Logic.Messages;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Settings;

namespace Optima.Common.View.WinForms {
	public partial class OpForm : RibbonForm, IView, IPresentableView, IAfterLoadView, IInitializableViewWinForms, IWinFormsInitializer, IStatusMessageProviderView, IStatusMessageElement, IOpForm, Optima.Common.View.MRU.IMruPersistView {
		private const int WM_SYSCOMMAND = 0x112;
		private const int SC_MAXIMIZE = 0xF030;
		private const int SC_RESTORE = 0xF120;

		private static readonly object InitializedEventKey = new object();
		private static readonly object ViewClosingEventKey = new object();
		private static readonly object ViewClosedEventKey = new object();
		private static readonly object AfterLoadEventKey = new object();
		private static readonly object AfterResizeEndEventKey = new object();

		private Optima.Common.ProcedureId? procedureId;

		public OpForm() {
			this.AutoPersistSettingsForChildren = true;
			InitializeComponent();
			// FontFactory.CurrentScaleFactor creates an OpForm to learn the screen's scale (Graphics' dpi against 96).
			using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
				FontFactory.CurrentScaleFactor = new SizeF(g.DpiX / 96f, g.DpiY / 96f);
		}

		/// <param name="context">Kontekst dla okna</param>
		public OpForm(ViewContext context)
			: this() {
			this.Context = context;
		}

		#region Properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewContext Context { get; set; }

		/// <summary>Makes the form an MDI child of the parent when that is an MDI container (the main window registering it).</summary>
		public void SetMdiParent(Form parent) {
			if (parent != null && parent.IsMdiContainer)
				MdiParent = parent;
		}

		/// <summary>Re-applies the form's designer resources after a UI language change; size and position are kept.</summary>
		public virtual void RefreshLanguage() {
			var resources = new Properties.PlaceholderComponentResourceManager(GetType());
			var oldBounds = Bounds;
			resources.ApplyResources(this, "$this");
			Bounds = oldBounds;
			ControlHelper.ApplyResourcesToChildren(resources, this);
		}

		/// <summary>The view manager of the form's context; null while the form has no context.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewManager ViewManager {
			get { return this.Context != null ? this.Context.ViewManager : null; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Optima.Common.ProcedureId ProcedureId {
			get {
				// Read once from the form type's ProcedureAttribute (inherited ones included) and
				// cached; a form without one maps to procedure 0, as in ViewTypeRegistry.
				if (this.procedureId == null) {
					var attribute = (ProcedureAttribute)System.Attribute.GetCustomAttribute(this.GetType(), typeof(ProcedureAttribute), true);
					this.procedureId = attribute != null ? attribute.ProcedureId : (Optima.Common.ProcedureId)0;
				}
				return this.procedureId.Value;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewMode ViewMode { get; protected set; }

		/// <summary>A value the opener hands to the form before showing it (a lookup's OpFormParameter, the accounting-office
		/// view shower's packed parameters), as OpConfigUserControl.Parameter.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Parameter { get; set; }

		[DefaultValue(true)]
		public bool AutoPersistSettingsForChildren { get; set; }

		/// <summary>Whether the form's own settings (layout, size) are saved and restored.</summary>
		[DefaultValue(true)]
		public bool AutoPersistSettings { get; set; } = true;

		[DefaultValue(true)]
		public bool EnableUserCustomizationByDefault { get; set; } = true;

		[DefaultValue(0)]
		public int HelpContextId { get; set; }

		/// <summary>Cancelled when the form closes, so that its pending asynchronous work stops.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CancellationTokenSource FormCancellationTokenSource { get; } = new CancellationTokenSource();

		[Browsable(false)]
		public bool AfterLoadFired { get; private set; }

		[Browsable(false)]
		public bool IsClosed { get; private set; }

		[Browsable(false)]
		public bool IsMaximizing { get; private set; }

		[Browsable(false)]
		public bool IsRestoring { get; private set; }

		[Browsable(false)]
		public OpStatusMessageProvider StatusMessageProvider {
			get { return this.uxStatusMessageProvider; }
		}

		/// <summary>The scale the form has been scaled by so far (1 x 1 until it is scaled); its user controls follow it.</summary>
		[Browsable(false)]
		public SizeF ScaleFactor { get; private set; } = new SizeF(1f, 1f);

		/// <summary>While set, the user controls on the form postpone their own rescaling.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ScalingSuspended { get; set; }

		/// <summary>The form's own id, written to the logs of its saves and serial edits.</summary>
		[Browsable(false)]
		public Guid Guid { get; } = Guid.NewGuid();

		/// <summary>Whether the window that opened the form is activated again when it closes (serial edits turn it off between forms).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AllowReactivateParent { get; set; } = true;

		/// <summary>Only Ctrl is held (Ctrl with Shift or Alt reads false), as in OpBaseUserControl.</summary>
		protected bool IsControlPressed {
			get { return Control.ModifierKeys == Keys.Control; }
		}

		/// <summary>Only Shift is held.</summary>
		protected bool IsShiftPressed {
			get { return Control.ModifierKeys == Keys.Shift; }
		}

		/// <summary>While set, moving the focus through the form's controls does not expand or switch their containers.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsFocusMoveLocked { get; set; }

		/// <summary>Whether the window's size and position are saved in single window mode too.</summary>
		[DefaultValue(false)]
		public bool SaveSettingsInSingleWindowMode { get; set; }

		/// <summary>Set for a form maximized without a border: no saved size or position is applied to it.</summary>
		internal bool maximizedBorderless;

		/// <summary>Shows the form without a border, filling a panel of the given size from its corner (the accounting-office
		/// view shower fits its views to the main window's MDI panel this way); saved bounds are no longer applied to it.</summary>
		public void SetMaximizedBorderlessMode(Size size) {
			this.maximizedBorderless = true;
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.Location = Point.Empty;
			this.Size = size;
		}

		/// <summary>The window state (as OpBaseMainView.RealWindowState).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FormWindowState RealWindowState {
			get { return this.WindowState; }
			set { this.WindowState = value; }
		}

		/// <summary>The view's parameters the usage log (MlLogger) writes beside each action and message of the form.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string MlLogParameters { get; set; }

		/// <summary>The status text of the focused control (IStatusMessageElement, for the main window's status bar).</summary>
		[Browsable(false)]
		public string StatusMessage {
			get { return this.uxStatusMessageProvider.CurrentStatusMessage; }
		}

		public event EventHandler StatusMessageChanged {
			add { this.uxStatusMessageProvider.StatusMessageChanged += value; }
			remove { this.uxStatusMessageProvider.StatusMessageChanged -= value; }
		}

		/// <summary>Maximizes the form (an MDI child fills the main window's panel).</summary>
		public void Maximize() {
			this.WindowState = FormWindowState.Maximized;
		}

		/// <summary>The view the form was opened from (set by the view manager when it shows the form over a parent).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewId CallerViewId { get; set; }

		/// <summary>The form this one was opened over (set with CallerViewId).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OpForm CallerView { get; set; }

		/// <summary>The form's own ribbon (an OpRibbon, IRibbonView.Ribbon), which the main window merges.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new OpRibbon Ribbon {
			get { return (OpRibbon)base.Ribbon; }
			set { base.Ribbon = value; }
		}

		/// <summary>Whether Esc closes the form.</summary>
		protected virtual bool CloseOnEscape {
			get { return true; }
		}

		#endregion

		#region Events

		public event EventHandler Initialized {
			add { this.Events.AddHandler(InitializedEventKey, value); }
			remove { this.Events.RemoveHandler(InitializedEventKey, value); }
		}

		public event CancelEventHandler ViewClosing {
			add { this.Events.AddHandler(ViewClosingEventKey, value); }
			remove { this.Events.RemoveHandler(ViewClosingEventKey, value); }
		}

		public event EventHandler ViewClosed {
			add { this.Events.AddHandler(ViewClosedEventKey, value); }
			remove { this.Events.RemoveHandler(ViewClosedEventKey, value); }
		}

		public event EventHandler AfterLoad {
			add { this.Events.AddHandler(AfterLoadEventKey, value); }
			remove { this.Events.RemoveHandler(AfterLoadEventKey, value); }
		}

		public event EventHandler AfterResizeEnd {
			add { this.Events.AddHandler(AfterResizeEndEventKey, value); }
			remove { this.Events.RemoveHandler(AfterResizeEndEventKey, value); }
		}

		#endregion

		#region Methods

		private bool initialized;

		/// <summary>Raises Initialized once (the presenters hook their Load handler on it). A form raises it itself
		/// before its first Load when nobody called it earlier (ApplicationInitializer does, on the main view).</summary>
		public virtual void Initialize() {
			if (this.initialized)
				return;
			this.initialized = true;
			((EventHandler)this.Events[InitializedEventKey])?.Invoke(this, EventArgs.Empty);
		}

		protected override void OnLoad(EventArgs e) {
			if (!this.initialized)
				Initialize();
			base.OnLoad(e);
			MruManager?.LoadItems(this);
		}

		private static Optima.Common.View.MRU.MruManager mruManager;

		/// <summary>The operator's MRU lists (013 MruManager over CDN.Statystyki): loaded into each form's IMruControls
		/// when it opens, what they hold counted as used when it closes. None while no OptimaContext exists.</summary>
		protected static Optima.Common.View.MRU.MruManager MruManager {
			get {
				if (mruManager == null && Optima.Common.Logic.OptimaContext.Instance != null)
					mruManager = new Optima.Common.View.MRU.MruManager(Optima.Common.Logic.OptimaContext.Instance);
				return mruManager;
			}
		}

		/// <summary>Each IMruControl on the form gets its context's list.</summary>
		public virtual void SetMruItems(Optima.Common.View.MRU.MruDictionary items) {
			foreach (Optima.Common.View.MRU.IMruControl control in MruControls(this))
				if (items.TryGetValue(control.MruContext, out IList<string> list))
					control.SetMruItems(list);
		}

		/// <summary>What the form's IMruControls hold, by context.</summary>
		public virtual Optima.Common.View.MRU.MruDictionary GetMruItems() {
			var items = new Optima.Common.View.MRU.MruDictionary();
			foreach (Optima.Common.View.MRU.IMruControl control in MruControls(this)) {
				if (!items.TryGetValue(control.MruContext, out IList<string> list))
					items[control.MruContext] = list = new List<string>();
				foreach (string item in control.GetMruItems() ?? new string[0])
					list.Add(item);
			}
			return items;
		}

		private static IEnumerable<Optima.Common.View.MRU.IMruControl> MruControls(Control parent) {
			foreach (Control control in parent.Controls) {
				if (control is Optima.Common.View.MRU.IMruControl mruControl)
					yield return mruControl;
				else
					foreach (var inner in MruControls(control))
						yield return inner;
			}
		}

		/// <summary>Runs once, after the form was first shown.</summary>
		protected internal virtual void OnAfterLoad() {
			((EventHandler)this.Events[AfterLoadEventKey])?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void RaiseViewClosed() {
			((EventHandler)this.Events[ViewClosedEventKey])?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The settings last loaded into the form (null while none were stored for it).</summary>
		protected IViewSettings viewSettings;

		/// <summary>The settings last loaded into the form (as OpBaseMainView.ViewSettings).</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IViewSettings ViewSettings {
			get { return this.viewSettings; }
		}

		public virtual void LoadViewSettings(IViewSettings viewSettings) {
			this.viewSettings = viewSettings;
		}

		public virtual void SaveViewSettings(IViewSettings viewSettings) {
		}

		protected virtual bool ShouldProcessKey(Keys keyData) {
			return true;
		}

		/// <summary>Runs at the start of Dispose(true), before the components are disposed.</summary>
		protected virtual void OnBeforeDispose() {
		}

		protected virtual void ApplyResources(ComponentResourceManager resources) {
			resources.ApplyResources(this, "$this");
		}

		public virtual bool CanAddToToolbar(BarItem item) {
			return true;
		}

		protected virtual void OnApplyRibbonItemAvailabilitySettings(List<string> readOnlyItems) {
		}

		protected virtual void OnApplyRibbonItemVisibilitySettings(List<string> hiddenItems) {
		}

		protected virtual List<string> GetHiddenByCustomizationRibbonItems() {
			return new List<string>();
		}

		protected virtual string GetImageCollectionString() {
			return string.Empty;
		}

		[DllImport("user32.dll")]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
			if (!this.AfterLoadFired) {
				this.AfterLoadFired = true;
				OnAfterLoad();
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			base.OnFormClosing(e);
			if (e.Cancel)
				return;
			var args = new CancelEventArgs(false);
			((CancelEventHandler)this.Events[ViewClosingEventKey])?.Invoke(this, args);
			e.Cancel = args.Cancel;
			if (!e.Cancel)
				this.FormCancellationTokenSource.Cancel();
		}

		protected override void OnFormClosed(FormClosedEventArgs e) {
			base.OnFormClosed(e);
			mruManager?.SaveItems(this);
			this.IsClosed = true;
			RaiseViewClosed();
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified) {
			base.ScaleControl(factor, specified);
			this.ScaleFactor = new SizeF(this.ScaleFactor.Width * factor.Width, this.ScaleFactor.Height * factor.Height);
		}

		protected override void OnResizeEnd(EventArgs e) {
			base.OnResizeEnd(e);
			((EventHandler)this.Events[AfterResizeEndEventKey])?.Invoke(this, EventArgs.Empty);
		}

		protected override bool ProcessDialogKey(Keys keyData) {
			if (keyData == Keys.Escape && this.CloseOnEscape && ShouldProcessKey(keyData)) {
				Close();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		protected override void WndProc(ref Message m) {
			if (m.Msg == WM_SYSCOMMAND) {
				int command = m.WParam.ToInt32() & 0xFFF0;
				this.IsMaximizing = command == SC_MAXIMIZE;
				this.IsRestoring = command == SC_RESTORE;
				try {
					base.WndProc(ref m);
				}
				finally {
					this.IsMaximizing = this.IsRestoring = false;
				}
				return;
			}
			base.WndProc(ref m);
		}

		public void Init(IWinFormsInitializer initializer) {
			initializer.Init((IStatusMessageProviderView)this);
		}

		void IWinFormsInitializer.Init(IStatusMessageProviderView view) {
			this.uxStatusMessageProvider.AddProvider(view.StatusMessageProvider);
		}

		void IWinFormsInitializer.Init(OpControlDisablingOptionsProvider disablingOptionsProvider) {
		}

		void IWinFormsInitializer.Init(OpFilterPanel filterPanel) {
			((IWinFormsInitializer)this).Init((IStatusMessageProviderView)filterPanel);
		}

		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		protected OpRibbon uxRibbon;
		protected OpStatusMessageProvider uxStatusMessageProvider;
		protected OpHotKeyProvider uxHotKeyProvider;

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.uxRibbon = new OpRibbon();
			this.uxStatusMessageProvider = new OpStatusMessageProvider();
			this.uxHotKeyProvider = new OpHotKeyProvider();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			this.SuspendLayout();
			this.uxRibbon.Name = "uxRibbon";
			this.Controls.Add(this.uxRibbon);
			this.Ribbon = this.uxRibbon;
			this.KeyPreview = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "OpForm";
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing) {
				OnBeforeDispose();
				this.FormCancellationTokenSource.Dispose();
				if (this.components != null)
					this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region IView Members

		event EventHandler IView.Load {
			add { this.Load += value; }
			remove { this.Load -= value; }
		}

		bool IView.Visible {
			get { return Visible; }
		}

		#endregion

		#region IPresentableView Members

		/// <summary>The result of the form's last modal showing.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewResult ViewResult {
			get { return DialogResult.ToViewResult(); }
		}

		IViewFactory ICreationalView.ViewFactory {
			get { return this.ViewManager; }
		}

		/// <summary>Shown beside the parent: as an MDI child where the parent (or the root view) holds them.</summary>
		void IPresentableView.Show(IView parent) {
			if (this.ViewManager != null)
				this.ViewManager.ShowMdiChild(parent as Form, this);
			else
				Show(parent as IWin32Window);
		}

		void IPresentableView.ShowModal(IView parent) {
			ShowModalOver(parent as Form);
		}

		void IPresentableView.ForceShowMdiChild() {
			if (this.ViewManager != null)
				this.ViewManager.ShowMdiChild(this);
			else
				Show();
		}

		ViewResult IPresentableView.ShowDialog() {
			return ShowModalOver(null).ToViewResult();
		}

		ViewResult IPresentableView.ShowModalDialog(IView parent) {
			return ShowModalOver(parent as Form).ToViewResult();
		}

		/// <summary>Shows the message of the id (with the text as its parameter); true when answered OK or Yes.</summary>
		public bool ShowOptimaMessage(OptimaMessageId optimaMessageId, string messageTxt = "") {
			DialogResult result = string.IsNullOrEmpty(messageTxt)
				? this.ViewManager.ShowMessage(optimaMessageId)
				: this.ViewManager.ShowMessage(optimaMessageId, messageTxt);
			return result == DialogResult.OK || result == DialogResult.Yes;
		}

		/// <summary>Shows the message of the id with its parameters (MessageParameter items by name); true when answered OK or Yes.</summary>
		public bool ShowOptimaMessage(OptimaMessageId optimaMessageId, params object[] parameters) {
			DialogResult result = parameters != null && parameters.Length > 0 && Array.TrueForAll(parameters, p => p is MessageParameter)
				? this.ViewManager.ShowMessage(optimaMessageId, Array.ConvertAll(parameters, p => (MessageParameter)p))
				: this.ViewManager.ShowMessage(optimaMessageId, parameters);
			return result == DialogResult.OK || result == DialogResult.Yes;
		}

		/// <summary>Shows the form modally over the parent form (through the view manager when the form has a context).</summary>
		public DialogResult ShowModal(Form parent) {
			return ShowModalOver(parent);
		}

		private DialogResult ShowModalOver(Form parent) {
			return this.ViewManager != null ? this.ViewManager.ShowModal(parent, this) : ShowDialog(parent);
		}

		/// <summary>The form is the active window: the active MDI child of its MDI parent, else the application's active form.</summary>
		[Browsable(false)]
		public bool IsActive {
			get { return this.IsMdiChild ? this.MdiParent != null && this.MdiParent.ActiveMdiChild == this : Form.ActiveForm == this; }
		}

		/// <summary>Set once the focused control carried over from an earlier form (OpEditForm.ActivateControls) is restored:
		/// the form's controls then leave the focus where it is (OpTabControl does not focus its first control).</summary>
		[Browsable(false)]
		public bool HasActiveControlState { get; protected set; }

		/// <summary>Whether the form may be put back to its default size; the wizards and dialogs of fixed layout turn it off
		/// (their designers, ParametryDynamiczneWydrukow). Nothing in the first commit reads it besides them.</summary>
		[DefaultValue(true)]
		public bool AllowResizeToDefaultFormSize { get; set; } = true;

		/// <summary>The form's main tab control, set by the designers (MlLogger follows its page changes).</summary>
		[DefaultValue(null)]
		public virtual OpTabControl TabControl { get; set; }

		/// <summary>The user customization mode (InheritanceMode) the designers give single controls of the form.</summary>
		protected readonly OpUserCustomizationModeProvider uxUserCustomizationModeProvider = new OpUserCustomizationModeProvider();

		/// <summary>Tells the user that the form is larger than the main window's MDI panel (RootViewHelper shows it once per
		/// operator): a hint at the right end of the caption for 10 seconds.</summary>
		public void ShowSizeInfo() {
			var args = new DevExpress.Utils.SuperToolTipSetupArgs();
			args.Contents.Text = ViewResources.OpFormResources.SizeInfo;
			args.Contents.Icon = SystemIcons.Information;
			var tip = new DevExpress.Utils.SuperToolTip();
			tip.Setup(args);
			int border = (this.Width - this.ClientSize.Width) / 2;
			var info = new DevExpress.Utils.ToolTipControlInfo {
				Object = new object(), SuperTip = tip, ImmediateToolTip = true,
				ToolTipType = DevExpress.Utils.ToolTipType.SuperTip, ToolTipLocation = DevExpress.Utils.ToolTipLocation.RightTop,
				ToolTipPosition = PointToScreen(new Point(this.Width - border, -(this.Height - this.ClientSize.Height - border)))
			};
			new DevExpress.Utils.ToolTipController { AutoPopDelay = 10000 }.ShowHint(info);
		}

		private readonly HashSet<Control> collapsingGroups = new HashSet<Control>();

		/// <summary>An OpGroup registers itself while it rolls up or down (true) and again when the rolling is over (false); the form keeps the set of rolling groups.</summary>
		public void RegisterCollapsing(Control group, bool collapsing) {
			if (collapsing)
				this.collapsingGroups.Add(group);
			else
				this.collapsingGroups.Remove(group);
		}

		#endregion
	}
}
