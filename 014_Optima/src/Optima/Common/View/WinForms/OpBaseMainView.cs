/*
 * Acts as the ribbon-based MDI main window: it hosts child forms, restores and saves skin and
 * window position, applies the wallpaper, and switches the UI language. A derived window must
 * attach a presenter and then call AfterInitializeComponent, which builds the helpers that most
 * members rely on (MDI panel, registration, settings persistence, help). Skin and position are
 * read in OnLoad and written back in SaveViewSettings, either to the configuration object or under
 * the current user's registry key, depending on the CIV flag. Language changes may close all
 * children first, then refresh resources on this window and on every open OpForm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using App.ControlTips;
using DevExpress.LookAndFeel;
using DevExpress.UserSkins;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars.Ribbon;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.View.MainViewInterfaces;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Common.MainViewHelpers;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.GCHelpers;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Settings;
using Optima.Common.View.WinForms.Settings.Common;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.WinApi;
using DevExpress.XtraBars;
using CDNKONFIGLib;
using Microsoft.Win32;

using OpRibbonEditItem = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonEditItem;
using OpRibbonStaticItem = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonStaticItem;
namespace Optima.Common.View.WinForms
{
	/// <inheritdoc/>
	public partial class OpBaseMainView : RibbonForm, ISettingsChangeable, IMdiContainer, IRibbonView, IRegisterViews, IPersistableView, IIdentifiedView, IView, IMaximizableView, IMinimizableView, IAlertShower, IMdiParentView, IRootView, IViewExtended
	{
		#region events

		/// <summary>
		/// Key into the inherited Events handler list. Being static and private, it gives one slot
		/// per instance without declaring a backing delegate field.
		/// </summary>
		private static readonly object SettingsChangedEventKey = new object();
		private IPresenter presenter;
		private static readonly RegistryHelper registryHelper = new RegistryHelper();
		private static readonly ILog Log = LogManager.GetLogger(typeof(OpBaseMainView));

		[Description("Zdarzenie zmiany ustawień.")]
		public event EventHandler SettingsChanged
		{
			add { Events.AddHandler(SettingsChangedEventKey, value); }
			remove { Events.RemoveHandler(SettingsChangedEventKey, value); }
		}

		/// <inheritdoc />
		public virtual void OnSettingsChanged()
		{
			// Reads whatever delegate chain SettingsChanged registered under the key. A null
			// result means no subscribers, so nothing is raised.
			var handler = Events[SettingsChangedEventKey] as EventHandler;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <inheritdoc />
		public event EventHandler MdiPanelSizeChanged
		{
			// Forwards to mdiContainerHelper, which exists only after AfterInitializeComponent.
			// Subscribing earlier throws a NullReferenceException.
			add { mdiContainerHelper.MdiPanelSizeChanged += value; }
			remove { mdiContainerHelper.MdiPanelSizeChanged -= value; }
		}

		#endregion

		private GCCollectHelper gCCollectHelper;

		private MdiContainerHelper mdiContainerHelper;

		/// <summary>
		/// Last window state other than Minimized. OnSizeChanged keeps it current and Restore reads
		/// it, so un-minimizing returns to Normal or Maximized as before.
		/// </summary>
		private FormWindowState restoreWindowState;

		protected RootViewHelper rootViewHelper;

		protected HelpQueryingHelper helpQueryingHelper;

		private readonly string defaultLanguage;

		/// <summary>
		/// Guards LoadBackgroundFromXml so the wallpaper is read only on the first call, whether or
		/// not one was found.
		/// </summary>
		private bool loadBackgroundFromXmlRun;

		protected string currSkin;

		private string lastSkin;

		protected RibbonQuickAccessToolbarLocation lastToolbarLocation;

		protected ViewSettingsCollection initSettings;

		protected IViewSettings viewSettings;

		private PersistableViewHelper persistableViewHelper;

		/// <summary>
		/// Caches filled lazily by PersistableViewHelper through ref parameters. PersistedControls
		/// and GlobalPersistedControls share both fields.
		/// </summary>
		private ICollection<IPersistDefaultSettings> persistedControls;

		private ICollection<IApplyGlobalSettings> viewGlobalSettingsControls;

		protected readonly LayoutHelper layoutHelper;

		private readonly MenuManagerInitializer menuManagerInitializer;

		/// <summary>
		/// Bounds of the screen holding the window, captured once in AfterInitializeComponent.
		/// LoadSkinAndPosition clamps the saved position against it.
		/// </summary>
		private Rectangle workingAreaAtStartup;

		protected FontController fontController;

		protected const string skinParamName = "lfSkin";

		protected RibbonPage currentRibbonPage;

		protected RibbonPage lastRibbonPage;

		/// <summary>
		/// While true, SetBoundsCore ignores every move and resize request. OnCurrentFontChanged
		/// sets it only around the appearance update.
		/// </summary>
		private bool suspendBoundsChange;

		/// <inheritdoc />
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Control MdiPanel { get { return mdiContainerHelper.MdiPanel; } }

		/// <inheritdoc />
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size MdiPanelSize { get { return mdiContainerHelper.MdiPanelSize; } }

		/// <inheritdoc />
		public bool CanAddToToolbar(BarItem item)
		{
			// Every bar item is accepted for the quick access toolbar.
			return true;
		}

		OpRibbon IRibbonView.Ribbon
		{
			// The interface exposes the ribbon as OpRibbon, so the designer-created ribbon must be
			// an OpRibbon or this cast throws.
			get { return (OpRibbon)Ribbon; }
		}

		/// <inheritdoc />
		public void Restore(bool onlyWhenMinimized)
		{
			// Un-minimizing always happens. Leaving Maximized for Normal happens only when
			// onlyWhenMinimized is false; a Normal window is left as is.
			if (WindowState == FormWindowState.Minimized)
			{
				WindowState = restoreWindowState;
			}
			else if (!onlyWhenMinimized && WindowState == FormWindowState.Maximized)
			{
				WindowState = FormWindowState.Normal;
			}
		}

		void IMinimizableView.Restore()
		{
			Restore(true);
		}

		#region Constructors
		 
		/// <summary>
		/// Konstruktor
		/// </summary>
		public OpBaseMainView()
		{
			// Designer path: it loads no language, leaves Context null and leaves both
			// auto-persist flags false.
			defaultLanguage = null;
			lastToolbarLocation = default(RibbonQuickAccessToolbarLocation);
			layoutHelper = new LayoutHelper();
			menuManagerInitializer = new MenuManagerInitializer();
currentRibbonPage = null;
			suspendBoundsChange = false;
			components = null;

			InitializeComponent();

		}


		/// <summary>
		/// Konstruktor
		/// </summary>
		public OpBaseMainView(ViewContext context)
		{
			defaultLanguage = null;
			lastToolbarLocation = default(RibbonQuickAccessToolbarLocation);
			layoutHelper = new LayoutHelper();
			menuManagerInitializer = new MenuManagerInitializer();
currentRibbonPage = null;
			suspendBoundsChange = false;
			components = null;

			// Runs before InitializeComponent so the designer resources load in the stored
			// culture. At this point presenter and Context are still null, so ChangeLanguage skips
			// its application and global-settings steps.
			LoadLanguageFromSettings();
			InitializeComponent();
			Context = context;
			AutoPersistSettings = true;
			AutoPersistSettingsForChildren = true;
		}

		#endregion

		#region Properties

		/// <inheritdoc/>
		public ViewContext Context { get; private set; }

		/// <summary>
		/// Zamyka wszystkie okna potomne MDI
		/// </summary>
		/// <returns>False jeżeli wystąpił problem z zamknięciem okna.</returns>
		public bool CloseChildren()
		{
			// Children are closed newest first, in reverse of the MdiChildren order.
			var children = System.Linq.Enumerable.Reverse(MdiChildren);

			OnBeforeCloseChildren();
			try
			{
				foreach (var form in children)
				{
					form.Close();
					// A form still visible after Close had its closing cancelled, for example by
					// its own handler. The loop stops there, and the remaining children stay open.
					if (form.Visible)
					{
						return false;
					}
				}
			}
			finally
			{
				// In finally, so the GC helper is resumed even when a child's Close throws or the
				// method returns false early.
				OnAfterCloseChildren();
			}

			return true;
		}

		/// <summary>
		/// Jest wywoływane przed zamknięciem podrzędnych okien MDI
		/// </summary>
		protected virtual void OnBeforeCloseChildren()
		{
			// The null-conditional allows CloseChildren before InitHelpers has created the helper.
			gCCollectHelper?.Suspend();
		}

		/// <summary>
		/// Jest wywoływane po zamknięciu podrzędnych okien MDI
		/// </summary>
		protected virtual void OnAfterCloseChildren()
		{
			gCCollectHelper?.Resume();
		}
		#endregion

		/// <summary>
		/// Must run after InitializeComponent, AttachPresenter and Context are set, because it
		/// reads presenter.Context, Context.ActiveSkinName and Ribbon. The order inside matters:
		/// InitHelpers creates the GC helper, then the MDI helper, then the help helper, which
		/// RootViewHelper receives together with the optional status, progress and font items from
		/// the virtual getters. It also wires the ribbon merge and page events and records the
		/// starting page, location, size and screen bounds later used by LoadSkinAndPosition.
		/// </summary>
		protected void AfterInitializeComponent()
		{
			InitHelpers();

			ClientSize = Screen.PrimaryScreen.WorkingArea.Size;

			mdiContainerHelper = new MdiContainerHelper(this);

			helpQueryingHelper = new HelpQueryingHelper(this, presenter.Context, GetHelpItem());
			rootViewHelper = new RootViewHelper(this, Context, helpQueryingHelper, GetStatusMessage(), GetProgressItem(), GetFontController());
			currSkin = Context.ActiveSkinName;
			persistableViewHelper = new PersistableViewHelper(this, delegate (Control c)
			{
				menuManagerInitializer.Init(this);
			});

			menuManagerInitializer.SetRibbonView(this);
			Ribbon.Merge += RibbonMergeEventHandler;
			Ribbon.UnMerge += RibbonUnMergeEventHandler;
			Ribbon.SelectedPageChanged += Ribbon_SelectedPageChanged;
			lastRibbonPage = Ribbon.SelectedPage;
			OldLocation = Location;
			OldSize = Size;
			workingAreaAtStartup = Screen.FromControl(this).Bounds;
		}

		/// <inheritdoc />
		protected void ClearFormerlyActiveMdiChild(Form ifItsThisForm)
		{
			try
			{
				// A null argument clears the property unconditionally; otherwise it is cleared
				// only when it still points at the given form. Reflection failures are logged and
				// swallowed.
				if (ifItsThisForm == null || ifItsThisForm == ReflectionHelper.GetProperty(this, "FormerlyActiveMdiChild"))
				{
					ReflectionHelper.SetProperty(this, "FormerlyActiveMdiChild", null);
				}
			}
			catch (Exception e)
			{
				Log.Error(e.Message);
			}
		}

		#region Methods

		/// <summary>
		/// Domyślny język interfejsu.
		/// </summary>
		protected virtual string DefaultLanguage { get { return defaultLanguage; } }

		/// <summary>
		/// Pobiera kontek zawierający informacje o wiadomości systemowej z zaplecza
		/// </summary>
		protected virtual OpRibbonStaticItem GetStatusMessage()
		{
			// Derived windows override these four getters to provide ribbon items. A null return
			// tells RootViewHelper or HelpQueryingHelper there is no such element.
			return null; //domyśla implementacja: brakb paska stanu
		}

		protected virtual OpRibbonEditItem GetProgressItem()
		{
			return null; //domyśla implementacja: brak paska postepu
		}

		protected virtual IStatusMessageElement GetFontController()
		{
			return null; //domyśla implementacja: brak
		}

		protected virtual BarItem GetHelpItem()
		{
			return null; //domyślna implementacja: brak pomocy kontekstowej
		}

		/// <summary>
		/// Must be called before AfterInitializeComponent and before OnLoad, since both dereference
		/// presenter.
		/// </summary>
		protected void AttachPresenter(IPresenter presenter)
		{
			this.presenter = presenter;
		}

		/// <summary>
		/// Metoda jest wywoływana po wylogowaniu się. Jej zadaniem jest przywrócenie systemowych domyślnych wartości skóry i zasobów językowych.
		/// </summary>
		public virtual void OnLogoutSuccesful(bool openLoginWindow)
		{
			// Clears both cached settings repositories so the next operator's settings are loaded
			// fresh.
			Context.ViewManager.ViewSettingsRepository.Clear();
			Context.ViewManager.AdditionalSettingsRepository.Clear();
			// Remembers the skin in use at logout so it can be compared with the next one.
			lastSkin = currSkin;
		}

		protected virtual void InitHelpers()
		{
			// ErrorHelper and QuickAccessToolbarHelper are created without keeping a reference;
			// whatever they do is set up in their constructors.
			new ErrorHelper(this);
			new QuickAccessToolbarHelper(Ribbon);
			//kolekcjoner śmieci
			gCCollectHelper = new GCCollectHelper(this, Context.ViewManager);
			// Warnings about forms still alive after collection are shown to the user as warning
			// messages with their details.
			gCCollectHelper.SurvivingFormsWarning += GCCollectHelper_SurvivingFormsWarning;
		}

		private void GCCollectHelper_SurvivingFormsWarning(object sender, SurvivingFormsWarningEventArgs e)
		{
			Context.ViewManager.ShowMessage(MessageType.Warning, e.Warning, details: e.Details);
		}

		#endregion

		#region IRegisterViews Members
		/// <inheritdoc />
		public virtual void RegisterChild(OpForm child)
		{
			// Sets this window as MDI parent before registering, so RootViewHelper sees the child
			// already attached.
			child.SetMdiParent(this);
			rootViewHelper.RegisterChild(child);
		}

		/// <inheritdoc />
		public virtual void RegisterTool(OpForm child)
		{
			rootViewHelper.RegisterTool(child);
		}

		/// <inheritdoc />
		public virtual void RegisterDialog(OpForm dialog)
		{
			rootViewHelper.RegisterDialog(dialog);
		}

		/// <inheritdoc />
		public virtual void Register(IRegisterable registerable)
		{
			rootViewHelper.Register(registerable);
		}

		/// <inheritdoc />
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual IEnumerable<IRegisterable> RegisteredViews
		{
			get { return rootViewHelper.RegisteredViews; }
		}
		#endregion

		#region IRootView Members

		/// <inheritdoc />
		void IMdiParentView.ClearFormerlyActiveMdiChild(IView view)
		{
			ClearFormerlyActiveMdiChild(view as Form);
		}

		/// <inheritdoc/>
		IView IMdiParentView.ActiveMdiChild
		{
			get { return ActiveMdiChild as IView; }
		}

		#endregion

		#region Overrides

		///<inheritdoc/>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Drops the request entirely rather than deferring it, so bounds requested during an
			// appearance change are never applied.
			if (suspendBoundsChange)
			{
				return;
			}

			base.SetBoundsCore(x, y, width, height, specified);
		}

		/// <inheritdoc/>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Only non-minimized states are recorded, so restoreWindowState never holds Minimized.
			if (WindowState != FormWindowState.Minimized)
			{
				restoreWindowState = WindowState;
			}
		}

		/// <inheritdoc/>
		protected override void WndProc(ref Message m)
		{
			WindowsMessages msg = (WindowsMessages)m.Msg;

			if (msg == WindowsMessages.WM_ENDSESSION)
			{
				// For WM_ENDSESSION, a nonzero WParam means the Windows session really ends. A
				// zero WParam means the end was cancelled, so SessionEnding is raised only in the
				// first case.
				if (m.WParam != IntPtr.Zero)
				{
					OnSessionEnding();
				}
			}
			base.WndProc(ref m);
		}
		#endregion

		#region Events dispatchers
		/// <inheritdoc/>
		protected override void OnLoad(EventArgs e)
		{
			// Skin and position are applied before base.OnLoad raises Load, so handlers and the
			// first paint already see them.
			if (!DesignModeCheck.DesignMode)
			{
				LoadSkinAndPosition();
			}
			base.OnLoad(e);
						if (!DesignModeCheck.DesignMode)
			{
				InitRibbonTooltips();


				// In BR mode the page-change handler is detached, so lastRibbonPage stops
				// following the selection and a page saved during a merge is not restored.
				if(presenter.Context.OptimaAccess.BRMode) Ribbon.SelectedPageChanged -= Ribbon_SelectedPageChanged;
			}
			// Runs even in design mode. When ToolTipSettings.Enabled is true, tooltips show at
			// once and stay 100,000 ms while hovered.
			SetUpTooltipsForDebugging();
			LanguageChangeHelper?.SetLanguageButtons();
		}

		private void SetUpTooltipsForDebugging()
		{
			if (ToolTipSettings.Enabled)
			{
				ToolTipController.DefaultController.AutoPopDelay = 100_000;
				ToolTipController.DefaultController.InitialDelay = 0;
				ToolTipController.DefaultController.KeepWhileHovered = true;
			}
		}

		/// <inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Both fields may be null, hence DisposeIfNotNull.
				fontController.DisposeIfNotNull();
				components.DisposeIfNotNull();
			}
			base.Dispose(disposing);
		}

		#endregion

		/// <inheritdoc />
		public virtual void OnDisplayModeChanged(DisplayMode mode)
		{

		}

		/// <summary>
		/// Zdarzenie następuje przed zamknięciem okna. Jeżeli jako Cancel ustawimy true,
		/// zamknięcie zostanie anulowane.
		/// </summary>
		public event CancelEventHandler ViewClosing;

		/// <summary>
		/// Zdarzenie jest wyzwalane po zamknięciu okna
		/// </summary>
		public event EventHandler ViewClosed;

		/// <summary>
		/// Zdarzenie jest wyzwalane po zakończeniu inicjalizacji okna.
		/// </summary>
		public event EventHandler Initialized;

		/// <inheritdoc/>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Subscribers can only add a cancellation. The OR keeps an existing e.Cancel of true
			// even if every ViewClosing handler leaves Cancel false.
			if (null != ViewClosing)
			{
				var args = new CancelEventArgs(false);
				ViewClosing(this, args);
				e.Cancel |= args.Cancel;
			}

			base.OnFormClosing(e);
		}

		/// <inheritdoc/>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (ViewClosed != null)
			{
				ViewClosed(this, EventArgs.Empty);
			}

			base.OnFormClosed(e);
		}

		/// <inheritdoc/>
		public virtual void Initialize()
		{
			// Initialize only raises the event; derived windows override it to do their own setup.
			if (Initialized != null)
			{
				Initialized(this, EventArgs.Empty);
			}
		}

		/// <inheritdoc/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ViewId ViewId
		{
			// The id comes from the class attribute through ViewAttributeHelper. It is the key
			// used to find stored view settings in InitViewSettingsOnLoginSuccessfull.
			get { return ViewAttributeHelper.GetViewId(this, true); }
		}

		/// <inheritdoc/>
		public virtual void SaveViewSettings(IViewSettings viewSettings)
		{
			// Default form settings are always saved. Operator-specific parts are saved only while
			// an operator is logged in.
			new DefaultFormSettingsManager(presenter.Context.Version).SaveSettings(this, viewSettings);

			if (presenter.Context.GetLoggedOperatorId() != null)
			{
				ViewSettingsCollection operatorViewSettings = viewSettings.Operator;
				SaveSettingsForViewSettingsCollection(operatorViewSettings);
			}

			// Skin, position and language are written on every save, whether or not an operator is
			// logged in.
			SaveSkinToRegistry();
			SaveLanguageToSettings();
		}

		/// <summary>
		/// Saves the operator's own settings of the main window into the collection (also used to keep the state before the
		/// first operator load in initSettings). The base window keeps nothing beyond what DefaultFormSettingsManager saves;
		/// a product's main window stores its own parts here.
		/// </summary>
		protected virtual void SaveSettingsForViewSettingsCollection(ViewSettingsCollection settings)
		{
		}

		/// <summary>
		/// Applies the operator's own settings of the main window saved by SaveSettingsForViewSettingsCollection.
		/// </summary>
		protected virtual void LoadSettingsFromViewSettingsCollection(ViewSettingsCollection settings)
		{
		}

		/// <inheritdoc/>
		public virtual void LoadViewSettings(IViewSettings viewSettings)
		{
			if (presenter.Context.GetLoggedOperatorId() != null)
			{
				// On the first load with an operator, the state before any operator settings is
				// captured into initSettings, so it reflects the window before
				// LoadSettingsFromViewSettingsCollection changes it.
				if (initSettings == null)
				{
					initSettings = new ViewSettingsCollection();
					SaveSettingsForViewSettingsCollection(initSettings);
				}

				var operatorViewSettings = viewSettings.Operator;

				LoadSettingsFromViewSettingsCollection(operatorViewSettings);

				// Global settings such as font and language are applied after the operator's view
				// settings.
				LoadGlobalViewSettings();
			}
		}

		/// <inheritdoc/>
		public void SaveSuitableViewSettings()
		{
			// The helper returns the settings object to keep, and it replaces the cached
			// viewSettings field.
			viewSettings = persistableViewHelper.SaveSuitableViewSettings(viewSettings, Context);
		}

		/// <inheritdoc/>
		public virtual void LoadSuitableViewSettings()
		{
			persistableViewHelper.LoadSuitableViewSettings(Context);
		}

		/// <inheritdoc/>
		[Category("Settings")]
		[Description("Czy okno ma zapamiętywać ustawienia automatyczne")]
		[DefaultValue(true)]
		public bool AutoPersistSettings { get; set; }

		/// <inheritdoc/>
		[Description("Jak ma być domyślnie ustawiona opcja zapamiętywania ustawień automatycznych dla kontrolek na formie")]
		[Category("Settings")]
		[DefaultValue(true)]
		public bool AutoPersistSettingsForChildren { get; set; }

		/// <inheritdoc/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Control AsControl
		{
			get { return this; }
		}

		/// <inheritdoc/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IViewSettings ViewSettings
		{
			get { return viewSettings; }
		}

		/// <inheritdoc/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICollection<IPersistDefaultSettings> PersistedControls
		{
			// Passes both caches by reference so the helper can fill them on first use and reuse
			// them later.
			get { return persistableViewHelper.PersistedControls(ref persistedControls, ref viewGlobalSettingsControls); }
		}

		/// <summary>
		/// Lokalne ustawienia nakładane na view po zmianie ustawień globalnych
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ICollection<IApplyGlobalSettings> GlobalPersistedControls
		{
			get { return persistableViewHelper.GlobalPersistedControls(ref persistedControls, ref viewGlobalSettingsControls); }
		}
		#region Layout & skin settings

		/// <inheritdoc/>
		public void LoadSkinAndPosition()
		{			
			// Returns silently in design mode, leaving skin, position and wallpaper untouched.
			if (DesignMode) return;

			var skinAndPositionLoader = new SkinAndPositionLoader(presenter.Context.OptimaAccess);

			string skinName, posEncoded;
			// Both values come out of the loader; either may be null or empty when nothing was
			// saved.
			skinAndPositionLoader.Load(out skinName, out posEncoded);

			if (!string.IsNullOrEmpty(skinName))
			{
				currSkin = SkinTransform(skinName);
			}
			else
			{
				// With no saved skin, the context picks a default according to the CIV flag, and
				// that skin becomes currSkin.
				Context.SetDefaultSkinConsideringCIV(presenter.Context.OptimaAccess.CIV);
				currSkin = Context.ActiveSkinName;
			}

			if (!string.IsNullOrEmpty(posEncoded))
			{
				// The expected format is the one GetQuotesPosition writes: "x y w h flag". For
				// example, "100 50 1200 800 0" gives x=100, y=50, w=1200, h=800 and flag 0. Fewer
				// than five tokens or a non-number throws here.
				string[] pos = posEncoded.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// The fifth field, the slot GetQuotesPosition fills with the maximized flag, goes
				// through Condition. When that is true, the saved size and location are ignored.
				if (int.Parse(pos[4]).Condition())
				{
					WindowState = FormWindowState.Maximized;
				}
				else
				{
					WindowState = FormWindowState.Normal;
					int x = int.Parse(pos[0]);
					int y = int.Parse(pos[1]);
					int w = int.Parse(pos[2]);
					int h = int.Parse(pos[3]);

					// A window starting off the left edge or running past the right edge keeps the
					// current X if it lies inside the screen, otherwise 0. With a 1920-wide
					// screen, saved x=1500 and w=800 gives 2300 > 1920, so x becomes Location.X or
					// 0.
					if (x < 0 || x + w > workingAreaAtStartup.Width)
					{
						x = Location.X <= 0 || Location.X >= workingAreaAtStartup.Width ? 0 : Location.X;
					}

					if (y < 0 || y + h > workingAreaAtStartup.Height)
					{
						y = Location.Y <= 0 || Location.Y >= workingAreaAtStartup.Height ? 0 : Location.Y;
					}

					// Size is clamped separately from position. A saved width of 2500 on a
					// 1920-wide screen becomes 1920.
					if (w > workingAreaAtStartup.Width)
					{
						w = workingAreaAtStartup.Width;
					}

					if (h > workingAreaAtStartup.Height)
					{
						h = workingAreaAtStartup.Height;
					}

					// Location is set before Size, and both use the clamped values.
					Location = new Point(x, y);
					Size = new Size(w, h);
				}
			}

			LoadBackgroundFromXml();
		}

		/// <summary>
		/// Obsługa tapety. Jeżeli nie znaleziono wartości dla wallpaper - wyjście.
		/// </summary>
		public void LoadBackgroundFromXml()
		{				
			// Only the first call reads the configuration; later calls return immediately.
			if (loadBackgroundFromXmlRun) return;

			SimpleKonfigClass skonfig = new SimpleKonfigClass();
			string name = string.Empty;
			// COM failures are handled by ComHelper.Try, leaving name empty, which skips the
			// wallpaper.
			ComHelper.Try(() => name = skonfig.get_Value("Wallpaper"));

			// The file must exist. Image.FromFile throws OutOfMemoryException for files GDI+
			// cannot decode, which is caught below, and the window then has no background image.
			if (name != null && !String.IsNullOrEmpty(name) && File.Exists(name))
			{
				try
				{
					BackgroundImage = Image.FromFile(name);
				}
				catch (OutOfMemoryException)
				{
					;
				}

				//wczytaj tryb wyświetlania tapety
				string mode = string.Empty;
				ComHelper.Try(() => mode = skonfig.get_Value("WallpaperMode"));
				if (mode != null && !string.IsNullOrEmpty(mode))
				{
					// The mode must be an integer string, or int.Parse throws.
					int modeInt = int.Parse(mode);

					// 1 is Tile, 2 is Center, 3 is Stretch, and any other number, 0 included, is
					// Zoom. An empty mode leaves the form's current layout.
					switch (modeInt)
					{
						case 1:
							BackgroundImageLayout = ImageLayout.Tile;
							break;
						case 2:
							BackgroundImageLayout = ImageLayout.Center;
							break;
						case 3:
							BackgroundImageLayout = ImageLayout.Stretch;
							break;
						default:
							BackgroundImageLayout = ImageLayout.Zoom;
							break;
					}
				}
			}
			
			// Set even when no wallpaper was found, so a missing wallpaper is not searched for
			// again.
			loadBackgroundFromXmlRun = true;
		}

		/// <summary>
		/// Ustawia pozycję ikony toolbaru na podstawie podanego parametru
		/// </summary>
		/// <param name="toolbarLocation">Pozycja toolbaru</param>
		protected void SetToolbarLocation(RibbonQuickAccessToolbarLocation toolbarLocation)
		{
			// Hidden is never applied; it falls back to Default, so the quick access toolbar stays
			// visible.
			if (toolbarLocation == RibbonQuickAccessToolbarLocation.Hidden)
			{
				Ribbon.ToolbarLocation = RibbonQuickAccessToolbarLocation.Default;
			}
			else
			{
				Ribbon.ToolbarLocation = toolbarLocation;
			}
		}

		/// <summary>
		/// Ustawia nazwę aktywnej skóry
		/// </summary>
		/// <param name="skinName">Nazwa skóry</param>
		/// <param name="setFromSettings">Ustawianie skóry z ustawień</param>
		protected string SkinTransform(string skinName, bool setFromSettings = false)
		{
			// Applies the skin through the context and returns the same name unchanged for storing
			// in currSkin.
			Context.SetActiveSkin(skinName, setFromSettings);
			return skinName;
		}

		#region "Zastosowanie globalnych ustawień"

		/// <summary>
		/// Nakłada globalne ustawienia na wszystkie aktywne widoki
		/// </summary>
		protected void ApplyGlobalSettingsOnAllActiveViews()
		{
			// Applies the global settings to this window's own controls first, then to every MDI
			// child's controls.
			foreach (var control in GlobalPersistedControls)
			{
				control.ApplyGlobalSettings(Context.GlobalSettings);
			}

			// The foreach casts each child to IPersistableView, so a child not implementing it
			// throws InvalidCastException.
			foreach (IPersistableView activeView in MdiChildren)
			{
				var controls = activeView.GlobalPersistedControls;

				foreach (var control in controls)
				{
					control.ApplyGlobalSettings(Context.GlobalSettings);
				}
			}
		}

		/// <summary>
		/// Wczytywanie i aplikowanie globalnych zmian wyglądu widoków.
		/// </summary>
		protected virtual void LoadGlobalViewSettings()
		{
			// Fonts are loaded before the language, and both come from the operator's global
			// settings.
			fontController.LoadSettings();

			// A stored language switches the UI with a full refresh. With none stored, the current
			// UiLanguage is written back so later loads find a value.
			string language = Context.GlobalSettings.Operator.GetString(GlobalSettingId.UiLanguage, string.Empty);
			if (!string.IsNullOrEmpty(language))
			{
				ChangeLanguage(language, true);
			}
			else
			{
				Context.GlobalSettings.Operator[GlobalSettingId.UiLanguage] = ViewContext.UiLanguage;
			}
		}
		#endregion

		/// <summary>
		/// Wczytywanie niezbędnych ustawień do prawidłowego dzialania aplikacji po logowaniu.
		/// </summary>
		protected virtual void InitViewSettingsOnLoginSuccessfull()
		{
			// Global settings must be loaded before the view settings that LoadGlobalViewSettings
			// reads from.
			Context.ViewManager.LoadGlobalSettigs();

			// The lookup is keyed by this window's ViewId and the logged operator. A null result
			// means nothing is stored yet for this pair.
			viewSettings = Context.ViewManager.ViewSettingsRepository.Find(ViewId, presenter.Context.GetLoggedOperatorId());
			LoadSuitableViewSettings();
			// Without stored view settings, global font and language settings are still applied
			// here.
			if (viewSettings == null)
			{
				LoadGlobalViewSettings();
			}
		}

		/// <summary>
		/// Builds the position string stored by SaveSkinToRegistry: location clamped to at least 0,
		/// size to at least MinimumSize, plus the maximized flag as the fifth field.
		/// </summary>
		private string GetQuotesPosition()
		{
			var screen = Screen.FromControl(this).Bounds;
			int x = Math.Max(Location.X, 0);
			int y = Math.Max(Location.Y, 0);
			int w = Math.Max(Width, MinimumSize.Width);
			int h = Math.Max(Height, MinimumSize.Height);

			// ability to catch the window back if we can't see it
			if (x + w > screen.Width)
			{
				// Pulls the window back so its right edge fits the screen. With screen width 1920,
				// x=1500 and w=800, x becomes 1120; when w exceeds the screen, x stays 0.
				x = Math.Max(screen.Width - w, 0); // can't be negative
			}

			if (y + h > screen.Height)
			{
				y = Math.Max(screen.Height - h, 0); // can't be negative
			}

			// LoadSkinAndPosition splits this string on spaces, so the field order must stay the
			// same.
			return string.Format("{0} {1} {2} {3} {4}", x, y, w, h, (WindowState == FormWindowState.Maximized).ToInt());
		}
		private void SaveSkinToRegistry()
		{
			// RegistryKey.SetValue rejects a null value, so a missing skin is stored as an empty
			// string.
			if (currSkin == null) currSkin = string.Empty;
			// The position is not written while minimized, so the last stored normal or maximized
			// bounds are kept.
			var isFormVisible = WindowState != FormWindowState.Minimized;
			var position = GetQuotesPosition();

			// With CIV the skin and position go to the configuration object; otherwise they go to
			// a "Main" subkey under the current user's registry hive, which CreateSubKey creates
			// when missing.
			if (presenter.Context.OptimaAccess.CIV)
			{
				var skonfig = new SimpleKonfigClass();
				skonfig.set_Value("Skin", currSkin);
				if (isFormVisible) skonfig.set_Value("PositionNI", position);
			}
			else
			{
				string keyName = Path.Combine(registryHelper.ApplicationRegistrySubPath, "Main");
				RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName);

				if (key != null)
				{
					key.SetValue("Skin", currSkin);
					if (isFormVisible) key.SetValue("PositionNI", position);
					key.Close();
				}
			}
		}

		/// <summary>
		/// Inicjalizacja skóry i zestawu kolorów
		/// </summary>
		protected virtual void InitSkins()
		{
			// Records the starting skin in lastSkin; derived windows extend this.
			lastSkin = currSkin;
		}
		#endregion

		#region Save & load ui settings (language & skin)

		/// <summary>
		/// Zapisuje język interfejsu do ustawień.
		/// </summary>
		private void SaveLanguageToSettings()
		{
			SimpleKonfigClass skonfig = new SimpleKonfigClass();
			// Stores the current UI language for LoadLanguageFromSettings to read at the next
			// construction.
			skonfig.set_Value("Language", ViewContext.UiLanguage);
		}

		/// <summary>
		/// Ponowne załadowanie języka na podstawie ustawień.
		/// </summary>
		private void LoadLanguageFromSettings()
		{
			SimpleKonfigClass skonfig = new SimpleKonfigClass();
			// The stored language wins, then DefaultLanguage. When both are empty, nothing changes
			// and the culture stays as it is.
			string unvalidatedLanguage = skonfig.get_Value("Language");
			string language = !string.IsNullOrEmpty(unvalidatedLanguage) 
                ? unvalidatedLanguage 
                : (!string.IsNullOrEmpty(DefaultLanguage) ? DefaultLanguage : null);
			if (!string.IsNullOrEmpty(language))
			{
				// refresh is false because the controls do not exist yet; InitializeComponent then
				// loads resources in the new culture.
				ChangeLanguage(language, false);
			}
		}
		#endregion

		#region Flickering & Screen Restrictions & Tooltips & Ribbon related

		/// <inheritdoc/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public FormWindowState RealWindowState
		{
			get { return WindowState; }
			set { WindowState = value; }
		}

		/// <inheritdoc/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point OldLocation { get; set; }

		/// <inheritdoc/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Size OldSize { get; set; }

		/// <inheritdoc/>
		public virtual Point GetNextAlertLocation(Size alertSize)
		{
			// Places the alert 275 px left of the MDI panel's right edge with its bottom on the
			// panel's bottom. For a 1200x800 panel and a 100 px high alert, that is (925, 700),
			// converted to screen coordinates.
			int x = MdiPanel.Width - 275;
			int y = MdiPanel.Height - alertSize.Height;
			return MdiPanel.PointToScreen(new Point(x, y));
		}

		protected virtual bool FlickeringControl(Control control)
		{
			// Derived windows override these predicates; the base treats the ribbon and its status
			// bar, and any OpForm hierarchy, as flicker-prone.
			return control == Ribbon || control == Ribbon.StatusBar;
		}

		protected virtual bool FlickeringHierarchyControl(Control control)
		{
			return control is OpForm;
		}

		/// <summary>
		/// Connects ribbon with opmain
		/// </summary>
		private void RibbonMergeEventHandler(object sender, RibbonMergeEventArgs e)
		{
			// Only OpRibbon children get a back reference; other merged ribbons skip this step.
			var mergedRibbon = e.MergedChild as OpRibbon;
			if (mergedRibbon != null)
			{
				mergedRibbon.MergedParent = (OpRibbon)Ribbon;
			}

			// The first merged category takes the title of the child's first page and is shown
			// only when it has visible links.
			if (e.MergedChild.PageCategories.Count > 0 && e.MergedChild.PageCategories[0].Pages.Count > 0)
			{
				Ribbon.MergedCategories[0].Text = e.MergedChild.PageCategories[0].Pages[0].Text;
				Ribbon.MergedCategories[0].Visible = Ribbon.MergedCategories[0].HasVisibleLinks();
				if (Ribbon.MergedCategories[0].Visible)
				{
					// The page selected before the merge is saved in currentRibbonPage, and the
					// merged page is selected. Ribbon_SelectedPageChanged restores the saved page
					// once no ribbon is merged.
					var tmp = Ribbon.SelectedPage;
					Ribbon.SelectedPage = Ribbon.MergedCategories[0].Pages[0];
					currentRibbonPage = tmp;
				}
			}
		}

		/// <summary>
		/// Disconnects ribbon with opmain
		/// </summary>
		private void RibbonUnMergeEventHandler(object sender, RibbonMergeEventArgs e)
		{
			var mergedRibbon = e.MergedChild as OpRibbon;
			if (mergedRibbon != null)
			{
				mergedRibbon.MergedParent = null;
			}
		}

		/// <summary>
		/// Obsługa tooltipów paska Ribbon
		/// </summary>
		private void InitRibbonTooltips()
		{
			if (DesignMode) return;

			// The tooltip is set now, and again after every ribbon size change, so its text
			// follows the minimized state.
			SetTooltipForExpandRibbonButton();
			((Control)Ribbon).SizeChanged += Ribbon_SizeChanged;
		}

		/// <summary>
		/// Ustawia tooltipa dla przycisku rozwijania paska Ribbon
		/// </summary>
		private void SetTooltipForExpandRibbonButton()
		{
			if (DesignMode) return;

			var expandCollapseTooltipEventArgs = new SuperToolTipSetupArgs();
			// The text describes the next action: Expand while the ribbon is minimized, Collapse
			// otherwise.
			expandCollapseTooltipEventArgs.Contents.Text = Ribbon.Minimized
			                                               	? BaseMainViewResources.ExpandRibbon
			                                               	: BaseMainViewResources.CollapseRibbon;

			var expandCollapseTooltip = new SuperToolTip();
			expandCollapseTooltip.Setup(expandCollapseTooltipEventArgs);
			Ribbon.ExpandCollapseItem.SuperTip = expandCollapseTooltip;
		}

		private void Ribbon_SizeChanged(object sender, EventArgs e)
		{
			SetTooltipForExpandRibbonButton();
		}

		/// <summary>
		/// Obsługa zdarzenia zmiany karty na Ribbon'ie.
		/// </summary>
		private void Ribbon_SelectedPageChanged(object sender, EventArgs e)
		{
			// Runs on every page change, including those triggered by merging and by the restore
			// below.
			var ribbon = Ribbon;
			var p = ribbon.SelectedPage;
			if (p != null)
			{
				OnRibbonSelectedPageChanged(p);

				// Restores the page saved at merge time only after unmerge, when MergedRibbon is
				// null.
				if(currentRibbonPage != null && Ribbon.MergedRibbon == null)
				{
					var tmp = currentRibbonPage;
					// Cleared before SelectedPage is assigned. The assignment raises this handler
					// again, and a null field stops it from restoring a second time.
					currentRibbonPage = null;
					ribbon.SelectedPage = tmp;
				}
			}
		}

		/// <summary>
		/// Ustawia ostatnio używaną kategorię w Ribbonie. Dzięli temu po wykryciu zamknięcia okna będzie wiadome
		/// na jakiej karcie ribbon z drzewka należy ustaswić fokus aplikacji.
		/// </summary>
		protected virtual void OnRibbonSelectedPageChanged(RibbonPage selectedPage)
		{
			// Records the page so derived windows can reselect it later.
			lastRibbonPage = selectedPage;
		}

		#endregion

		/// <summary>
		/// Occurs when MainView instance is strated terminating Windows session
		/// </summary>
		public event EventHandler SessionEnding
		{
			add { Events.AddHandler(SessionEndingEventKey, value); }
			remove { Events.RemoveHandler(SessionEndingEventKey, value); }
		}

		/// <summary>
		/// Static key into the Events list for SessionEnding, used the same way as
		/// SettingsChangedEventKey.
		/// </summary>
		private static readonly object SessionEndingEventKey = new object();

		private void OnSessionEnding()
		{
			var handler = (EventHandler)Events[SessionEndingEventKey];
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Method is called when DevExpress theme is globally changed.
		/// </summary>
		/// <remarks>
		/// Appearane changed updates HorzScollbar.Size which causes form resizing.
		/// For this reason we exclude SetBoundsCore invoking for time of Appearane change.
		/// </remarks>
		protected internal virtual void OnCurrentFontChanged()
		{
			// Bounds changes are blocked only while OnAppearance_Changed runs. The finally block
			// re-enables them even if that call throws.
			suspendBoundsChange = true;
			try
			{
				OnAppearance_Changed();
			}
			finally
			{
				suspendBoundsChange = false;
			}
		}

		/// <summary>
		/// Kontroler kontrolujący aktywność przycisków zmiany języka
		/// </summary>
		protected LanguageChangeHelper LanguageChangeHelper { get; set; }

		/// <summary>
		/// Czy trwa zmiania języka
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		protected bool IsLanguageChanging { get; private set; }

		/// <summary>
		/// Zmienia język UI formy
		/// </summary>
		/// <param name="language">Kod jezyka</param>
		/// <param name="refresh">Tylko ustawienie zmiennej</param>
		/// <returns>Czy zmiana języka się udała</returns>
		protected internal bool ChangeLanguage([Localizable(false)]string language, bool refresh = true)
		{
			// Returns false without any work when the language is already active, so callers
			// cannot tell this case from a refused change.
			if (language == ViewContext.UiLanguage) return false;
			IsLanguageChanging = true;

			// Children are closed only when a LanguageChangeHelper exists and at least one child
			// is open.
			if (LanguageChangeHelper != null && MdiChildren.Length != 0)
			{
				// When the helper requires confirmation, any answer other than Yes cancels the
				// change with nothing altered.
				if (LanguageChangeHelper.AskToCloseChildrenOnLanguageChange
					&& Context.ViewManager.ShowMessage(MessageType.Question, Properties.Resources.OpBaseMainView_Zmiana_jezyka) != DialogResult.Yes)
				{
					IsLanguageChanging = false;
					return false;
				}

				// Children are closed even without confirmation. If any of them refuses to close,
				// the change is abandoned, though children closed before it stay closed.
				var closed = CloseChildren();
				if (!closed)
				{
					IsLanguageChanging = false;
					return false;
				}
			}

			// The shared UiLanguage is set first, so SaveLanguageToSettings and
			// LoadGlobalViewSettings see the new value.
			ViewContext.UiLanguage = language;

			// Both the process default and the current thread get the new UI culture, and the
			// DevExpress localizer is rebuilt so its texts follow it. CreateSpecificCulture throws
			// for an unknown name, after UiLanguage has already been set.
			var cultureInfo = CultureInfo.CreateSpecificCulture(language);

			CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
			Thread.CurrentThread.CurrentUICulture = cultureInfo;
			Localizer.Active = Localizer.CreateDefaultLocalizer();

			// The application object also gets the language and its LCID, but only when the whole
			// presenter chain is non-null.
			if (presenter?.Context?.OptimaAccess?.Application != null)
			{
				var application = presenter.Context.OptimaAccess.Application;
				application.UILanguage = language;
				application.UILCID = Thread.CurrentThread.CurrentUICulture.LCID;
			}

			// When refresh is false, only the culture and settings change. Controls keep their
			// current texts until something calls RefreshLanguage.
			if (refresh)
			{
				RefreshLanguage();

				// Refreshes every open OpForm, not just the MDI children.
				foreach (var form in System.Windows.Forms.Application.OpenForms.OfType<OpForm>())
				{
					form.RefreshLanguage();
				}
			}

			// Saves the choice into the operator's global settings when they are available.
			if (Context?.GlobalSettings != null)
			{
				Context.GlobalSettings.Operator[GlobalSettingId.UiLanguage] = language;
			}

			OnLanguageChanged();
			IsLanguageChanging = false;
			return true;
		}

		/// <summary>
		/// Load resources from designer file
		/// </summary>
		protected void RefreshLanguage()
		{
			// Resources are looked up by the runtime type, so a derived window reloads its own
			// designer resources.
			var resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(GetType());
			// "$this" resources can carry size and location, so the bounds are saved and put back
			// to keep the window where it is.
			var oldBounds = Bounds;
			resources.ApplyResources(this, "$this");
			Bounds = oldBounds;

			ControlHelper.ApplyResourcesToChildren(resources, this);

			// Ribbon items, pages and groups are not child controls, so each one is reapplied by
			// name.
			foreach (BarItem item in Ribbon.Items)
			{
				resources.ApplyResources(item, item.Name);
			}

			foreach (RibbonPage page in Ribbon.Pages)
			{
				resources.ApplyResources(page, page.Name);

				foreach (RibbonPageGroup group in page.Groups)
				{
					resources.ApplyResources(group, group.Name);
				}
			}
		}

		/// <summary>
		/// Actions fired on UILanguage change
		/// </summary>
		protected virtual void OnLanguageChanged()
		{
			// Updates the language buttons and clears the message manager's cache.
			LanguageChangeHelper?.SetLanguageButtons();
			OptimaMessageManager.ClearCache();
		}
		private IContainer components;
		/// <summary>
		/// Designer-generated setup: it applies this class's own resources and font scaling inside
		/// a layout suspension.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpBaseMainView));
			this.SuspendLayout();
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "OpBaseMainView";
			this.ResumeLayout(false);
		}
	}
}
