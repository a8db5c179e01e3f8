/*
 * Implements a collapsible group box on top of the DevExpress GroupControl. A click on the caption
 * or on the collapse button calls CollapsingChange, which raises the cancelable Collapsing or
 * Expanding event, flips isCollapsed and moves the managed child controls into a hidden content
 * panel. It then either starts a timer that shrinks or grows the height with a decelerating curve,
 * or jumps straight to the final height; the Finish methods then move the children back and
 * restore their anchors. After a collapse, an invisible position panel is left in the parent with
 * the expanded height, and the next expand reads its height back. A collapse requested before the
 * parent form has loaded is stored in collapseNeeded and applied in the form's Load handler. The
 * class also supports a check box in the caption that locks or checks the child controls, saving
 * and loading of the collapsed and checked state, and growing to fill the free height of an
 * OpFlowLayoutPanel shared with sibling groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Optima.Common.Helpers;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Controls;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Properties;
using Optima.Common.View.WinForms.Settings.Customization;
using Optima.Common.View.WinForms.Settings.Global;
using Optima.Common.View.WinForms.Settings.View;

using ICheckBoxView = CheckBoxes.ICheckBoxView;
using OpFlatGroupObjectPainter = Priteno.Common.View.WinForms.Controls.Infrastructure.OpFlatGroupObjectPainter;
using OpFlowLayoutPanel = Priteno.Common.View.WinForms.Controls.OpFlowLayoutPanel;
using OpGroupObjectPainter = Priteno.Common.View.WinForms.Controls.Infrastructure.OpGroupObjectPainter;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using OpSkinGroupObjectPainter = Priteno.Common.View.WinForms.Controls.Infrastructure.OpSkinGroupObjectPainter;
using OpWindowsXPGroupObjectPainter = Priteno.Common.View.WinForms.Controls.Infrastructure.OpWindowsXPGroupObjectPainter;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Grupa, która potrafi się zwijać.
    /// </summary>
    [ToolboxItem(true), Designer(typeof(OpGroupWithSplitterDesigner))]
    public class OpGroup : GroupControl, IGlobalResourceBackgroundImage, IPersistDefaultSettings, Customization.ICustomizable, IShiftableOnDesignSurface, IApplyGlobalSettings, ICheckBoxView, IAdvancedLayoutContainer, Contracts2.ILockable, IFilterElementContainerControl, IFilterElementControl, IEditValueControl, IEditValueView, Optima.Common.INamedValue
    {
        #region Fields

        /// <summary>
        /// Element wewnętrzny - formularz skojarzony z kontrolką
        /// </summary>
        OpForm parentForm = null;

        /// <summary>
        /// Element wewnętrzny - przycisk zwijania
        /// </summary>
        private OpButton collapseButton;

        /// <summary>
        /// Element wewnętrzny - panel, do którego przenoszone są kontrolki na czas zwijania/rozwijania
        /// </summary>
        private OpPanel contentPanel;

        /// <summary>
        /// Element wewnętrzny - panel, o którego wielkość sprawdzany jest rozmiar kontrolki po zwinięciu/rozwinięciu
        /// </summary>
        private OpPanelForExpandedSizeDetection positionPanel;

        /// <summary>
        /// Element wewnętrzny - CheckBox w nagłówku grupy
        /// </summary>
        private OpCheckBox checkBox;

        /// <summary>
        /// Stan grupy
        /// </summary>
        protected bool isCollapsed = false;

        /// <summary>
        /// Czy zostanie wykorzystana animacja zwijania grupy
        /// </summary>
        protected bool showAnimation = true;

        /// <summary>
        /// Zawieszenie wywołania zdarzeń zakończenia zwijania i rozwijania
        /// </summary>
        protected bool suspendCallRolled = false;

        /// <summary>
        /// Czy zwijanie zostało zainicjowane przy wczytywaniu stanu grupy
        /// </summary>
        protected bool primaryCollapse = false;

        /// <summary>
        /// Element wewnętrzny - wysokość nagłówka grupy
        /// </summary>
        protected internal int captionHeight = 0;
        /// <summary>
        /// Element wewnętrzny - wysokość części niezwijalnej grupy
        /// </summary>
        protected int uncollapsibleAreaHeight = 0;
        /// <summary>
        /// Element wewnętrzny - rozmiar grupy w stanie rozwiniętym
        /// </summary>
        protected int expandedHeight = 0;

        /// <summary>
        /// Splitter znajduje się na dole?
        /// </summary>
        protected bool dockBottom = false;

        /// <summary>
        /// Element wewnętrzny - tryb kontrolki zależny od wartości CheckBoxa
        /// </summary>
        private CheckGroupMode checkGroupMode_ = CheckGroupMode.Editable;

        /// <summary>
        /// Czy kontrolki grupy zostały zablokowane przez grupę nadrzędną
        /// </summary>
        bool isAlreadyDisabledInCode = false;

        /// <summary>
        /// When false the group rolls upward: its Location.Y is moved by the height change so the
        /// bottom edge stays in place, and RemoveAnchorDock anchors children to Top instead of
        /// Bottom while a roll runs.
        /// </summary>
        private bool topDownCollapse = true;

        /// <summary>
        /// Backing field of CollapsingEnabled; while it is false CollapsingChange returns at once,
        /// and the collapse button is hidden if it exists.
        /// </summary>
        private bool enabled = true;

        /// <summary>
        /// Set to true in OnCollapsingStarted before handlers run and cleared in OnCollapsingEnded,
        /// but only when suspendCallRolled is false; it is read through IsCollapsing and
        /// IAdvancedLayoutContainer.Locked. Expanding does not set it.
        /// </summary>
        private bool isCollapsing = false;

        /// <summary>
        /// Together with TopDownCollapse == false this gives KeepUncollapsibleVisible, in which
        /// only the controls of the collapsible part move into the content panel and the rest stay
        /// pinned to the bottom edge.
        /// </summary>
        private bool uncollapsibleAreaAlwaysAtTheBottom = true;

        /// <summary>
        /// Czy trwa wewnętrzna modyfikacja nie wymagająca działania na Check?
        /// </summary>
        bool internalMode = false;

        /// <summary>
        /// Czy trwa inicjalizacja kontrolki
        /// </summary>
        bool inInit = true;

        /// <summary>
        /// Backing field of ILockable.Locked; its setter also turns the Selectable and UserMouse
        /// control styles off while locked.
        /// </summary>
        private bool locked = false;

        /// <summary>
        /// Czy grupa zakończyła zwijanie i pozostaje zwinięta
        /// </summary>
        private bool collapseCompleted = false;

        /// <summary>
        /// Backing field of CheckGroup; while it is true the caption text is held by checkBox.Text
        /// and base.Text is kept empty.
        /// </summary>
        private bool checkGroup = false;

        /// <summary>
        /// Czy przycisk zwijania został już zainicjowany po pokazaniu kontrolki
        /// </summary>
        bool AfterVisibleChangedSelected = false;

        /// <summary>
        /// Czy splitter został już zainicjowany
        /// </summary>
        bool splitterInitialized = false;

        /// <summary>
        /// Czy grupa ma zostać zwinięta po załadowaniu formularza
        /// </summary>
        protected bool collapseNeeded = false;

        /// <summary>
        /// Czy formularz został załadowany
        /// </summary>
        bool inited_ = false;

        /// <summary>
        /// Czy jest zaznaczony eventHandler dla Load
        /// </summary>
        bool LoadSelected = false;

        /// <summary>
        /// Czy zainicjowano powiększanie do maksymalnych możliwych rozmiarów
        /// </summary>
        bool enlargeInitialized = false;

        /// <summary>
        /// Element wewnętrzny - FlowLayoutPanel
        /// </summary>
        OpFlowLayoutPanel flowLayoutPanelParent = null;

        /// <summary>
        /// Czy trwa zwijanie/rozwijanie, podczas którego nie jest zapamiętywana wysokość
        /// </summary>
        bool boundsChangeSuspended = false;

        /// <summary>
        /// Rzeczywista wysokość grupy w trybie rozwinietym
        /// </summary>
        private int realHeight = 0;

        /// <summary>
        /// Blokada zapamiętywania wysokości podczas powiększania grupy
        /// </summary>
        bool blockExpandedHeightChange = false;

        /// <summary>
        /// Wysokość grupy w stanie rozwiniętym przed ostatnim rozwijaniem
        /// </summary>
        private int previousExpandedHeight;

        /// <summary>
        /// Wysokość grupy na początku zwijania/rozwijania
        /// </summary>
        private int realSelfHeight;

        /// <summary>
        /// Wysokość panelu wewnętrznego na początku zwijania/rozwijania
        /// </summary>
        private int saveOriginalControlHeight;

        /// <summary>
        /// Położenie grupy na początku zwijania/rozwijania
        /// </summary>
        private int oldLocationYWhenNotTopDownCollapsing;

        /// <summary>
        /// Ostatnio zapamiętana wysokość grupy
        /// </summary>
        private int lastHeight;

        /// <summary>
        /// Jaki skaling był zastosowany dla części niezwijalnej
        /// </summary>
        private SizeF actualScalingFactor = new SizeF(1, 1);

        /// <summary>
        /// Czy globalnie używać animacji
        /// </summary>
        protected bool globalAnimation = true;

        /// <summary>
        /// Element wewnętrzny - odpowiedzialny za wykonywania zwijania
        /// </summary>
        protected System.Windows.Forms.Timer timer = null;

        /// <summary>
        /// Time since rollingStart, recomputed on each timer tick from the wall clock, so a late
        /// tick makes the animation jump ahead rather than run longer.
        /// </summary>
        private TimeSpan rollingElapsed = default(TimeSpan);

        /// <summary>
        /// Taken from DateTime.Now when an animated roll starts; TimerTick measures progress
        /// against it.
        /// </summary>
        private DateTime rollingStart;

        /// <summary>
        /// Starting speed in pixels per millisecond, 2 * animationDistance / AnimationTime; with
        /// constant deceleration this makes the height change equal animationDistance exactly at
        /// AnimationTime.
        /// </summary>
        private double animationVelocity;

        /// <summary>
        /// Height to travel during a roll, expandedHeight - CollapsedHeight, always measured as a
        /// positive amount; TimerTick adds the sign.
        /// </summary>
        private double animationDistance;

        /// <summary>
        /// Constant deceleration, -animationVelocity / AnimationTime, so the speed reaches zero at
        /// the end of the animation.
        /// </summary>
        private double animationAcceleration;

        /// <summary>
        /// Shared helper behind the background image properties; every get and clear of those
        /// properties goes through this single instance.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager imageFromGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;

        /// <summary>
        /// Separator części niezwijalnej (tylko w trybie design)
        /// </summary>
        private readonly UncollapsibleAreaSplitter splitter;

        /// <summary>
        /// Lower bound of the uncollapsible area: the splitter's minimum height in the designer, 5
        /// at run time. IsCollapsingSplitter rejects smaller values, and
        /// ShouldSerializeUncollapsibleAreaHeight and SeparateExtraordinaryUncollapsibleArea
        /// compare against it.
        /// </summary>
        private readonly int defaultUncollapsibleAreaHeight;

        /// <summary>
        /// Original Anchor of each managed child, saved by RemoveAnchorDock before a roll and
        /// written back by AnchorDockClear.
        /// </summary>
        private readonly Dictionary<Control, AnchorStyles> dockControl = new Dictionary<Control, AnchorStyles>();

        /// <summary>
        /// Original Dock of each managed child, saved next to its anchor so AnchorDockClear can
        /// restore both.
        /// </summary>
        private readonly Dictionary<Control, DockStyle> dockMyControl = new Dictionary<Control, DockStyle>();

        /// <summary>
        /// For controls that stay visible while collapsed, their distance from the group's bottom
        /// edge (Height - Location.Y) at the start of the collapse; UpdateControlsPositions keeps
        /// them at that distance as Height changes.
        /// </summary>
        private readonly Dictionary<Control, int> uncollapsibleControlHeight = new Dictionary<Control, int>();

        /// <summary>
        /// Locations of the managed children before the last collapse; during an expand,
        /// UpdateControlsPositions restores them inside the position panel.
        /// </summary>
        private readonly Dictionary<Control, Point> oldControlLocation = new Dictionary<Control, Point>();

        /// <summary>
        /// Sizes of the managed children before the last collapse; only the heights are restored
        /// during an expand.
        /// </summary>
        private readonly Dictionary<Control, Size> oldControlSize = new Dictionary<Control, Size>();

        /// <summary>
        /// Children whose layout was suspended by SuspendLayoutForControls, so that
        /// ResumeLayoutForControls resumes exactly those even if Controls has changed meanwhile.
        /// </summary>
        private readonly List<Control> suspendedControls = new List<Control>();

        /// <summary>
        /// Sibling groups whose Expanding, Collapsed and AfterVisibleChanged events this group
        /// listens to in order to re-enlarge itself; Dispose unsubscribes from each one.
        /// </summary>
        private readonly List<OpGroup> otherOpGroups = new List<OpGroup>();

        /// <summary>
        /// Controls whose TabStop was true and was switched off when they were hidden by a
        /// collapse; RestoreTabStops turns them back on.
        /// </summary>
        private readonly List<Control> tabStopDisabledControls = new List<Control>();

        /// <summary>
        /// Managed children that IsControlHeightCrossingBoundary places in the collapsible part. On
        /// collapse they are moved above the client area and lose their tab stops; with
        /// KeepUncollapsibleVisible only they go into the content panel.
        /// </summary>
        private readonly List<Control> controlUncollapsibleHidden = new List<Control>();

        /// <summary>
        /// Child check box views synchronised with the header check box in the Checked modes;
        /// CheckedChanged2 is attached to each of them and detached again before the list is
        /// rebuilt.
        /// </summary>
        private readonly List<ICheckBoxView> otherControls = new List<ICheckBoxView>();

        /// <summary>
        /// Created for the "Checked" property with DataSourceUpdateMode.OnPropertyChanged, and
        /// disposed in Dispose.
        /// </summary>
        private readonly BindingEnforcer bindingEnforcer;

        /// <summary>
        /// Used by SetVisibleCore to stop the parent from drawing while a visibility change makes
        /// enlargeable sibling groups resize.
        /// </summary>
        private readonly DrawingSuspender drawingSuspender = new DrawingSuspender();

        /// <summary>
        /// Czy zawieszono układ panelu pomocniczego
        /// </summary>
        bool isPositionPanelAdded = false;

        /// <summary>
        /// Color.Empty means no custom caption painting; any other color makes GroupPaintCaption
        /// fill a rectangle behind the caption text.
        /// </summary>
        private Color captionTextBackColor = Color.Empty;

        /// <summary>
        /// True while SetResizeLocked(true) is in force; OnSizeChanged then puts Size back to
        /// holdedSize unless the roll timer is running.
        /// </summary>
        private bool lockSize = false;

        /// <summary>
        /// Remembers whether the size lock was on when a roll started, because CollapsingChange
        /// lifts the lock for the roll and SetRightSizeAtRollingEnd turns it back on.
        /// </summary>
        private bool restoreResizeLock = false;

        /// <summary>
        /// Set when the group gets a parent other than holderParent while the size is locked; the
        /// next LocationChanged moves the group back and clears it.
        /// </summary>
        private bool isLockedMoving = false;

        /// <summary>
        /// Size captured by SetResizeLocked(true) and reapplied by OnSizeChanged while locked.
        /// </summary>
        private Size holdedSize;

        /// <summary>
        /// Last accepted location while locked; it follows ordinary moves and is used to put the
        /// group back after a reparenting.
        /// </summary>
        private Point holderLocation;

        /// <summary>
        /// Parent at the time the size lock was set; OpGroupLocationChanged moves the group back
        /// into it.
        /// </summary>
        private Control holderParent;

        /// <summary>
        /// Keeps SuspendLayoutForControls from suspending the children a second time before
        /// ResumeLayoutForControls has run.
        /// </summary>
        private bool layoutSuspended = false;

        /// <summary>
        /// Name of the global resource last assigned through BackgroundImage; setting
        /// BackgroundImageFromLocalResource resets it to null.
        /// </summary>
        private string backgroundImage = null;

        /// <summary>
        /// Backing field of TabStopHandling; when false DisableTabStops does nothing, so hidden
        /// controls keep their tab stops.
        /// </summary>
        private bool tabStopHandling = true;
        #endregion

        #region Events

        /// <summary>
        /// Rozpoczynanie zwijania
        /// </summary>
        public event CancelEventHandler Collapsing
        {
            // Handlers are kept in the component's Events list under the static key objects
            // declared below the events, and each On... method reads them back with the same key.
            add { Events.AddHandler(eventCollapsing, value); }
            remove { Events.RemoveHandler(eventCollapsing, value); }
        }
        /// <summary>
        /// Zakończono zwijanie
        /// </summary>
        public event EventHandler Collapsed
        {
            add { Events.AddHandler(eventCollapsed, value); }
            remove { Events.RemoveHandler(eventCollapsed, value); }
        }
        /// <summary>
        /// Rozpoczynanie rozwijania
        /// </summary>
        public event CancelEventHandler Expanding
        {
            add { Events.AddHandler(eventExpanding, value); }
            remove { Events.RemoveHandler(eventExpanding, value); }
        }
        /// <summary>
        /// Zakończono rozwijanie
        /// </summary>
        public event EventHandler Expanded
        {
            add { Events.AddHandler(eventExpanded, value); }
            remove { Events.RemoveHandler(eventExpanded, value); }
        }

        /// <summary>
        /// Po zmianie Visible
        /// </summary>
        public event EventHandler AfterVisibleChanged
        {
            add { Events.AddHandler(eventAfterVisibleChanged, value); }
            remove { Events.RemoveHandler(eventAfterVisibleChanged, value); }
        }

        /// <summary>
        /// Po zmianie wielkości AfterFlowLayoutPanelParentClientSizeChanged
        /// </summary>
        public event EventHandler AfterFlowLayoutPanelParentClientSizeChanged
        {
            add { Events.AddHandler(eventAfterFlowLayoutPanelParentClientSizeChanged, value); }
            remove { Events.RemoveHandler(eventAfterFlowLayoutPanelParentClientSizeChanged, value); }
        }

        /// <summary>
        /// Each key is a distinct object compared by reference, so the six events can never share a
        /// handler list.
        /// </summary>
        private static readonly object eventCollapsing = new object();
        private static readonly object eventCollapsed = new object();
        private static readonly object eventExpanding = new object();
        private static readonly object eventExpanded = new object();
        private static readonly object eventAfterVisibleChanged = new object();
        private static readonly object eventAfterFlowLayoutPanelParentClientSizeChanged = new object();
        #endregion
        #region Constructors

        /// <summary>
        /// Runs once before the type is first used and registers two defaults for OpGroup with
        /// DefaultRegistrationInfo: the value 0 for object, and DynamicVariableValueType.Bool.
        /// </summary>
        static OpGroup()
        {
            DefaultRegistrationInfo<Control, object>.Register(typeof(OpGroup), 0);
            DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register(typeof(OpGroup), DynamicVariableValueType.Bool);
        }

        /// <summary>
        /// Tworzenie kontrolki
        /// </summary>
        public OpGroup()
        {
            // Only the designer gets an UncollapsibleAreaSplitter; at run time splitter stays
            // null, which is why every use of it below is guarded by DesignModeCheck.DesignMode.
            if (DesignModeCheck.DesignMode)
            {
                splitter = new UncollapsibleAreaSplitter();
                defaultUncollapsibleAreaHeight = splitter.MinimumSize.Height;
                splitter.DockChanged += SplitterDockChanged;
            }
            else
            {
                defaultUncollapsibleAreaHeight = 5;
            }
            PersistenceMode = ControlSettingPersistenceMode.SameAsParentView;
            InitTimer();
            // Runs before ViewInfo.CaptionBounds is read, as it does in ScaleControl, OnLoaded and
            // IsPointInCaption, so captionHeight is taken from current caption bounds.
            this.CheckInfo(true);
            captionHeight = ViewInfo.CaptionBounds.Height;
            uncollapsibleAreaHeight = defaultUncollapsibleAreaHeight;
            // Keeps the "Checked" property bound with OnPropertyChanged updates, so a check in the
            // header reaches the data source without waiting for validation.
            bindingEnforcer = new BindingEnforcer(this, DataSourceUpdateMode.OnPropertyChanged, new[] { "Checked" });
            // The starting height is the first natural expanded height; OnClientSizeChanged and
            // the layout Bounds setter update it later.
            realHeight = Height;
            // GroupPaintCaption only takes over drawing when CaptionTextBackColor has been set.
            CustomDrawCaption += GroupPaintCaption;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Czy grupa rozwija się na dół, jeśli nie, to rozwija się w górę
        /// </summary>
        [Category("Behavior"), Description("Czy grupa rozwija się na dół, jeśli nie, to rozwija się w górę"), DefaultValue(true)]
        public virtual bool TopDownCollapse
        {
            get { return topDownCollapse; }
            set
            {
                // The button image depends on both direction and state, so it is recomputed
                // whenever the direction changes.
                topDownCollapse = value;
                EnsureSplitterInitialized();
                // UpdateCollapseButtonImage(true) shows the collapse image. Example: expanded
                // (false) and rolling down (true) gives true, so the collapse image; collapsed and
                // rolling down gives false, so the expand image; a group rolling upward gets the
                // opposite image.
                UpdateCollapseButtonImage(IsCollapsed != topDownCollapse);
                // When the uncollapsible area is pinned to the bottom, dockBottom stays true;
                // otherwise it follows the roll direction.
                if (!UncollapsibleAreaAlwaysAtTheBottom) ChangeDockBottomValue(value);
            }
        }

        /// <summary>
        /// Czy zwijanie i rozwijanie ma być dostępne. Jeśli niedąstepne, to ukryty jest przycisk zwijania i grupa jest zawsze rozwinięta
        /// </summary>
        [Category("Behavior"), Description("Czy zwijanie i rozwijanie ma być dostępne. Jeśli niedąstepne, to ukryty jest przycisk zwijania i grupa jest zawsze rozwinięta"), DefaultValue(true)]
        public bool CollapsingEnabled
        {
            get { return enabled; }
            set
            {
                // Without this return, enabling twice would run InitButton again; InitButton
                // itself creates the button only once.
                if (enabled == value)
                {
                    return;
                }

                enabled = value;
                EnsureSplitterInitialized();
                if (enabled)
                {
                    // The button is created on demand, so a group that starts with collapsing
                    // disabled gets no button until it is enabled.
                    InitButton();
                    collapseButton.Visible = true;
                }
                if (!enabled && collapseButton != null)
                {
                    collapseButton.Visible = false;
                }
            }
        }

        /// <summary>
        /// Czy pokazywać animację zwijania grupy
        /// </summary>
        [Category("Behavior"), Description("Czy pokazywać animację zwijania grupy"), DefaultValue(true)]
        public bool ShowAnimation
        {
            get { return showAnimation; }
            set
            {
                // While global animation is off, assignments are dropped and the previous value
                // remains; CollapsingChange also checks globalAnimation itself.
                if (globalAnimation)
                {
                    showAnimation = value;
                }
            }
        }

        /// <summary>
        /// Obiekt opisujący kontrolkę w trybie dostosowywania
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object CustomizationInstance
        {
            // A new descriptor object is returned on every read.
            get { return new OpGroupInDesign(); }
        }

        /// <summary>
        /// Czy grupa ma być zwinięta
        /// </summary>
        [DefaultValue(false), Category("Behavior"), Description("Czy grupa ma być zwinięta")]
        public virtual bool IsCollapsed
        {
            // Until the parent form has loaded (inited_), the getter reports the requested state
            // in collapseNeeded rather than the current state.
            get { return inited_ ? isCollapsed : collapseNeeded; }
            set
            {
                // Before the form has loaded, the request is only stored in collapseNeeded;
                // ParentViewLoad applies it without animation.
                if (inited_)
                {
                    if (isCollapsed != value)
                    {
                        // At design time or during initialisation only the flag changes, with no
                        // roll; after that a change runs a roll without animation. With inited_
                        // true, IsCollapsed equals isCollapsed, so the last part of the condition
                        // is the same as isCollapsed != value.
                        if (!DesignModeCheck.DesignMode
                            && !inInit
                            && (!IsCollapsed && value || IsCollapsed && !value))
                        {
                            CollapsingChange(false);
                        }
                        // CollapsingChange flips isCollapsed itself, and only when the roll
                        // actually happens. Otherwise only the flag is stored.
                        else
                            isCollapsed = value;
                    }
                }
                else
                    collapseNeeded = value;
            }
        }

        /// <summary>
        /// Czy grupa ma zwiększać się do maksymalnych możliwych rozmiarów
        /// </summary>
        [Description("Czy grupa ma zwiększać się do maksymalnych możliwych rozmiarów"), DefaultValue(false), Category("Behavior")]
        public bool EnlargeToMaximumPossibleSizeEnabled { get; set; }

        /// <summary>
        /// Czy ukryte grupy mają być ignorowane podczas obliczania maksymalnej wolnej przestrzeni dla aktywnego EnlargeToMaximumPossibleSizeEnabled
        /// </summary>
        [Description("Czy ukryte grupy mają być ignorowane podczas obliczania maksymalnej wolnej przestrzeni dla aktywnego EnlargeToMaximumPossibleSizeEnabled"), Category("Behavior"), DefaultValue(false)]

        public bool GetMaximumPossibleHeight_IgnoreNotVisibleControls { get; set; } = false;

        /// <summary>
        /// Rzeczywista wielkość grupy w trybie rozwinięty
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int ExpandedHeight
        {
            get
            {
                // Filled lazily from the current height the first time it is read while expanded;
                // PrepareForCollapsing and PrepareForExpanding overwrite it on each roll.
                if (expandedHeight == 0 && !IsCollapsed)
                    expandedHeight = Height;
                return expandedHeight;
            }
        }

        /// <summary>
        /// Wysokość grupy w trybie zwiniętym
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int CollapsedHeight { get { return captionHeight + uncollapsibleAreaHeight; } }

        /// <summary>
        /// Czas animacji
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int AnimationTime { get { return 450; } }

        /// <summary>
        /// Interwał animacji
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int Interval { get { return 10; } }

        /// <summary>
        /// Czy grupa zwija się w danej chwili
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool IsCollapsing { get { return isCollapsing; } }

        /// <summary>
        /// Kolor w tle tekstu nagłówka
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color CaptionTextBackColor
        {
            get
            {
                return captionTextBackColor;
            }
            set
            {
                captionTextBackColor = value;
                // Repaints at once so GroupPaintCaption draws the new color.
                Refresh();
            }
        }

        #endregion

        #region Methods - events

        /// <summary>
        /// Uruchomienie zwijania, animacja zwijania, obsługa zdarzeń
        /// </summary>
        /// <param name="animate">Czy włączyć animację</param>
        /// <param name="userCalled">Czy zwijanie zostało wywołane przez użytkownika</param>
        protected virtual void CollapsingChange(bool animate, bool userCalled)
        {
            // Ignored while a roll animation is running, so repeated clicks cannot start a second
            // roll on top of the first.
            if (!CollapsingEnabled || timer.Enabled)
                return;
            // Cancelling a handler stops the roll here, before any state changes;
            // RaiseRollingStarting has already raised the matching end event.
            if (RaiseRollingStarting(userCalled))
                return;
            // The content panel must exist before PrepareForRollingStart moves children into it.
            InitPanel();
            SuspendLayoutForControls();
            restoreResizeLock = lockSize;
            // The size lock is lifted for the roll because OnSizeChanged would otherwise reset the
            // height on every step; SetRightSizeAtRollingEnd locks it again.
            if (restoreResizeLock) SetResizeLocked(false);

            // Flips isCollapsed and fixes expandedHeight; the animation values below depend on
            // that expandedHeight, so this call must come first.
            PrepareForRollingStart();
            // Example: expandedHeight 200 and CollapsedHeight 25 give a distance of 175, a
            // starting speed of 350/450 ≈ 0.778 px/ms, and a deceleration of about -0.00173
            // px/ms². At 225 ms the height has moved 175 - 43.75 = 131.25 pixels, three quarters
            // of the way in half the time.
            animationDistance = expandedHeight - CollapsedHeight;
            animationVelocity = 2d * animationDistance / AnimationTime;
            animationAcceleration = -animationVelocity / AnimationTime;
            // Starting height and content panel height; TimerTick adds its offset to these on
            // every tick.
            realSelfHeight = Height;
            saveOriginalControlHeight = contentPanel.Height;

            // Animation needs the group setting, the caller's request and the global setting all
            // to be true; otherwise the roll finishes at once.
            if (showAnimation && animate && globalAnimation)
            {
                rollingStart = DateTime.Now;

                timer.Enabled = true;
            }
            else
            {
                // isCollapsed already holds the new state, so true here means finish a collapse.
                SetRightSizeAtRollingEnd(isCollapsed);
            }
            // When animated this runs right after the timer starts, so the children's layout is
            // resumed while the timer steps the height.
            ResumeLayoutForControls();
        }

        /// <summary>
        /// Suspends the position panel and every current child once; the flag keeps a second call
        /// from nesting another suspend before the resume.
        /// </summary>
        protected void SuspendLayoutForControls()
        {
            if (!layoutSuspended)
            {
                layoutSuspended = true;
                ReloadPositionPanel();
                foreach (Control item in Controls)
                {
                    item.SuspendLayout();
                    suspendedControls.Add(item);
                }
            }
        }

        /// <summary>
        /// Resumes without forcing a layout pass. With nothing suspended it only resumes the
        /// position panel and clears the flag; UpdateControlsPositions also calls it on every
        /// expanding step.
        /// </summary>
        protected void ResumeLayoutForControls()
        {
            foreach (Control item in suspendedControls)
            {
                item.ResumeLayout(false);
            }
            suspendedControls.Clear();
            ResumePositionPanel();
            layoutSuspended = false;
        }

        /// <summary>
        /// Przeprowadzanie operacji zwijania w zależności od wartości globalnych
        /// </summary>
        /// <param name="animate">Czy włączyć animację</param>
        public virtual void CollapsingChange(bool animate)
        {
            // Rolls started from code count as not user called; mouse clicks pass true through the
            // two-argument overload.
            CollapsingChange(animate, false);
        }

        /// <summary>
        /// Wywołanie zdarzeń rozpoczęcia zwijania lub rozwijania
        /// </summary>
        /// <param name="userCalled">Czy zwijanie zostało wywołane przez użytkownika</param>
        /// <returns>Czy operacja została anulowana</returns>
        private bool RaiseRollingStarting(bool userCalled)
        {
            // isCollapsed still holds the old state here, so a collapsed group raises Expanding
            // and an expanded one raises Collapsing. A cancelled start also raises the matching
            // end event, so listeners always see the start paired with an end.
            RollingGroupCancelEventArgs e = new RollingGroupCancelEventArgs();
            e.UserCalled = userCalled;
            if (isCollapsed)
            {
                OnExpandingStarted(e);
                if (e.Cancel)
                    OnExpandingEnded(EventArgs.Empty);
            }
            else
            {
                OnCollapsingStarted(e);
                if (e.Cancel)
                    OnCollapsingEnded(EventArgs.Empty);
            }
            return e.Cancel;
        }

        /// <summary>
        /// Rozszerzenie zdarzenia OnCollapsingStarted
        /// </summary>
        /// <param name="e">Argumenty</param>
        protected void OnCollapsingStarted(CancelEventArgs e)
        {
            // Set before the handlers run, so they already see IsCollapsing as true; a cancelled
            // collapse clears it again through OnCollapsingEnded.
            isCollapsing = true;
            CancelEventHandler handler = (CancelEventHandler)Events[eventCollapsing];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// Rozszerzenie zdarzenia OnCollapsingEnded
        /// </summary>
        /// <param name="e">Argumenty</param>
        protected void OnCollapsingEnded(EventArgs e)
        {
            // While suspendCallRolled is true, Collapsed is not raised and isCollapsing stays true
            // after the collapse ends.
            if (!suspendCallRolled)
            {
                isCollapsing = false;
                EventHandler handler = (EventHandler)Events[eventCollapsed];
                if (handler != null)
                {
                    // Handlers receive EventArgs.Empty whatever argument was passed in.
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Rozwijanie zdarzenia OnExpandingStarted
        /// </summary>
        /// <param name="e">Argumenty</param>
        protected void OnExpandingStarted(CancelEventArgs e)
        {
            CancelEventHandler handler = (CancelEventHandler)Events[eventExpanding];
            if (handler != null)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// Rozwijanie zdarzenia OnExpandingEnded
        /// </summary>
        /// <param name="e">Argumenty</param>
        protected void OnExpandingEnded(EventArgs e)
        {
            if (!suspendCallRolled)
            {
                // Like OnCollapsingEnded, Expanded is not raised while suspendCallRolled is true.
                EventHandler handler = (EventHandler)Events[eventExpanded];
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rozszerzenie zdarzenia OnVisibleChanged
        /// </summary>
        /// <param name="e">Argumenty</param>
        protected void OnAfterVisibleChanged(EventArgs e)
        {
            // SetVisibleCore raises this after each call to base.SetVisibleCore, also when the
            // visibility did not change; enlargeable sibling groups re-enlarge in response.
            EventHandler handler = (EventHandler)Events[eventAfterVisibleChanged];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Rozszerzenie zdarzenia OnAfterFlowLayoutPanelParentClientSizeChanged
        /// </summary>
        /// <param name="e">Argumenty</param>
        public void OnAfterFlowLayoutPanelParentClientSizeChanged(EventArgs e)
        {
            // Public so the flow layout handler can raise it after the group has enlarged to fit a
            // resized parent.
            EventHandler handler = (EventHandler)Events[eventAfterFlowLayoutPanelParentClientSizeChanged];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Methods - global

        /// <summary>
        /// Zakończenie inicjalizacji kontrolki
        /// </summary>
        public override void EndInit()
        {
            // In the designer the splitter height set before base.EndInit is kept and written back
            // afterwards.
            if (DesignModeCheck.DesignMode)
            {
                int height = splitter.Height;
                base.EndInit();
                splitter.Height = height;
            }
            else
                base.EndInit();
            // From here on IsCollapsed assignments on a loaded form start a real roll.
            inInit = false;
            OpForm ve = GetParentForm();
            // Stops the roll timer when the view closes so no tick runs on a closed view.
            if (ve != null)
                ve.ViewClosed += Ve_ViewClosed;
            // The parent form may only be reachable now that initialisation has finished, so the
            // Load subscription is tried again.
            TrySelectLoad();
        }

        private void Ve_ViewClosed(object sender, EventArgs e)
        {
            // Stops the timer and then unsubscribes, so the handler runs at most once for each
            // form.
            timer.Stop();
            timer.Enabled = false;
            ((OpForm)sender).ViewClosed -= Ve_ViewClosed;
        }

        /// <summary>
        /// Scaling changes the caption font and bounds, so the caption height is measured again and
        /// the uncollapsible area is scaled by the vertical factor. Example: factor 1.5 turns 20
        /// into 30. The same factor is not applied twice, and a scaled value outside the allowed
        /// range is dropped by the setter.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            this.CheckInfo(true);
            captionHeight = ViewInfo.CaptionBounds.Height;
            TrySelectLoad();
            if (actualScalingFactor != factor)
            {
                UncollapsibleAreaHeight = Convert.ToInt32(UncollapsibleAreaHeight * factor.Height);
                actualScalingFactor = factor;
            }
        }

        /// <summary>
        /// Called from EndInit and ScaleControl because the form may not be found yet on the first
        /// call; once subscribed it does nothing.
        /// </summary>
        private void TrySelectLoad()
        {
            if (!LoadSelected)
            {
                var ve = GetParentForm();
                if (ve != null)
                {
                    ve.Load += ParentViewLoad;
                    LoadSelected = true;
                }
            }
        }

        /// <summary>
        /// Applies a collapse requested before load without animation, with primaryCollapse set
        /// during the call. The roll runs while inited_ is still false; after the handler has
        /// unsubscribed, the getter switches to the real state and enlarging is set up.
        /// </summary>
        private void ParentViewLoad(object sender, EventArgs e)
        {
            if (!DesignModeCheck.DesignMode && collapseNeeded)
            {
                primaryCollapse = true;
                CollapsingChange(false);
                primaryCollapse = false;
            }
            ((OpForm)sender).Load -= ParentViewLoad;
            inited_ = true;
            InitEnlarge();
        }

        /// <summary>
        /// Skopiuj ustawienia z innej kontrolki OpGroup
        /// </summary>
        /// <param name="nxt">Kontrolka OpGroup</param>
        internal void CopyStateFrom(OpGroup nxt)
        {
            // Copies the roll and check state of another group onto this one. Controls in the
            // copied lists are matched by Name among direct children, and names that are not found
            // are dropped. inInit is cleared first so the setters below act as they do after
            // initialisation.
            inInit = false;
            if (collapseButton != null)
            {
                collapseButton.ToolTip = String.Empty;
                collapseButton.StateFlag = true;
            }
            // CheckGroup is copied before CheckState because the CheckState setter does nothing
            // while CheckGroup is false.
            CheckGroup = nxt.CheckGroup;
            CheckState = nxt.CheckState;
            isCollapsed = nxt.isCollapsed;
            // Copied before TopDownCollapse because the TopDownCollapse setter reads it to decide
            // the dock side.
            UncollapsibleAreaAlwaysAtTheBottom = nxt.UncollapsibleAreaAlwaysAtTheBottom;
            TopDownCollapse = nxt.TopDownCollapse;
            // isCollapsed was set directly, without a roll, so the button image has to be brought
            // in line by hand.
            UpdateCollapseButtonImage(isCollapsed != topDownCollapse);
            CollapsingEnabled = nxt.CollapsingEnabled;
            // Assigned to the field directly, past the ShowAnimation setter's check of
            // globalAnimation, so the copy never animates.
            showAnimation = false;
            expandedHeight = nxt.expandedHeight;
            suspendCallRolled = nxt.suspendCallRolled;
            primaryCollapse = nxt.primaryCollapse;
            captionHeight = nxt.captionHeight;
            uncollapsibleAreaHeight = nxt.uncollapsibleAreaHeight;
            isCollapsing = nxt.isCollapsing;
            collapseCompleted = nxt.collapseCompleted;
            previousExpandedHeight = nxt.previousExpandedHeight;
            realSelfHeight = nxt.realSelfHeight;
            saveOriginalControlHeight = nxt.saveOriginalControlHeight;
            oldLocationYWhenNotTopDownCollapsing = nxt.oldLocationYWhenNotTopDownCollapsing;
            lastHeight = nxt.lastHeight;
            globalAnimation = nxt.globalAnimation;
            // A hidden caption in the source also hides the collapse button, inside one layout
            // pass.
            if (!nxt.ShowCaption)
            {
                SuspendLayout();
                ShowCaption = false;
                if (collapseButton != null)
                    collapseButton.Visible = false;
                ResumeLayout();
            }
            // The copy gets its own position panel with the bounds, dock and anchor of the source
            // panel, but it is not added to any parent here.
            if (nxt.positionPanel != null)
            {
                OpPanel np = nxt.positionPanel;
                InitPositionPanel();
                positionPanel.Bounds = np.Bounds;
                positionPanel.Dock = np.Dock;
                positionPanel.Anchor = np.Anchor;
            }
            controlUncollapsibleHidden.Clear();
            foreach (Control item in nxt.controlUncollapsibleHidden)
            {
                // Controls.Find with false searches direct children only, and the first match is
                // used.
                var items = Controls.Find(item.Name, false);
                if (items.Length > 0)
                    controlUncollapsibleHidden.Add(items[0]);
            }
            uncollapsibleControlHeight.Clear();
            foreach (var item in nxt.uncollapsibleControlHeight)
            {
                var items = Controls.Find(item.Key.Name, false);
                if (items.Length > 0)
                    uncollapsibleControlHeight[items[0]] = item.Value;
            }
            dockMyControl.Clear();
            foreach (var item in nxt.dockMyControl)
            {
                var items = Controls.Find(item.Key.Name, false);
                if (items.Length > 0)
                    dockMyControl[items[0]] = item.Value;
            }
            dockControl.Clear();
            foreach (var item in nxt.dockControl)
            {
                var items = Controls.Find(item.Key.Name, false);
                if (items.Length > 0)
                    dockControl[items[0]] = item.Value;
            }
            oldControlLocation.Clear();
            foreach (var item in nxt.oldControlLocation)
            {
                var items = Controls.Find(item.Key.Name, false);
                if (items.Length > 0)
                    oldControlLocation[items[0]] = item.Value;
            }
            oldControlSize.Clear();
            foreach (var item in nxt.oldControlSize)
            {
                var items = Controls.Find(item.Key.Name, false);
                if (items.Length > 0)
                    oldControlSize[items[0]] = item.Value;
            }
            // Goes through the virtual GetCustomizationText so subclasses can supply a different
            // caption.
            Text = nxt.GetCustomizationText();
        }

        /// <summary>
        /// Separator części niezwijalnej w trybie design
        /// </summary>
        [Browsable(false)]
        internal UncollapsibleAreaSplitter Splitter
        {
            // Null outside the designer.
            get
            {
                return splitter;
            }
        }
        #endregion

        #region Methods - settings

        /// <summary>
        /// Czy zapamiętywać ustawienia dla kontrolki
        /// </summary>
        [Category("Settings"), Description("Czy zapamiętywać ustawienia dla kontrolki"), DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
        public ControlSettingPersistenceMode PersistenceMode { get; set; }

        /// <summary>
        /// Element wewnętrzny - zapisz ustawienia dla tej kontrolki.
        /// </summary>
        /// <param name="settings">Obiekt ustawień</param>
        public virtual void SaveDefaultSettings(IControlSettings settings)
        {
            // bool.ToString gives "True" or "False", which LoadDefaultSettings compares against
            // bool.TrueString; the checked state is saved only for check groups.
            settings.Default = isCollapsed.ToString();
            if (CheckGroup)
            {
                settings["Checked"] = Checked.ToString();
            }
        }

        /// <summary>
        /// Element wewnętrzny - wczytaj ustawienia dla tej kontrolki.
        /// </summary>
        /// <param name="settings">Obiekt ustawień</param>
        public virtual void LoadDefaultSettings(IControlSettings settings)
        {
            // Any stored value other than "True", including a missing one, means expanded. A roll
            // without animation runs only when the stored state differs from the current one.
            if (isCollapsed != (settings.Default == bool.TrueString))
            {
                primaryCollapse = true;
                CollapsingChange(false);
                primaryCollapse = false;
            }
            if (CheckGroup)
            {
                // The current Checked value is the fallback when nothing was saved.
                Checked = settings.GetBoolean("Checked", Checked);
            }
            // Clearing collapseNeeded keeps the later form Load handler from collapsing again on
            // top of the loaded state.
            collapseNeeded = false;
            inited_ = true;
        }
        #endregion

        #region IGlobalResourceBackgroundImage

        /// <summary>
        /// Obraz w tle
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Image ContentImage
        {
            get
            {
                // Forwards to the base property; the new declaration only changes the designer
                // attributes.
                return base.ContentImage;
            }
            set
            {
                base.ContentImage = value;
            }
        }

        /// <summary>
        /// Element implementuje IGlobalResourceBackgroundImage
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), Localizable(true), Category("Appearance"), Description("Gets or sets the background image from local resources"), DefaultValue(null)]
        public Image BackgroundImageFromLocalResource
        {
            get
            {
                return imageFromGlobalResourceManager.GetBackgroundImageFromLocalResource(this);
            }
            set
            {
                // A local image replaces any global resource, so the stored resource name is
                // cleared.
                base.ContentImage = value;
                backgroundImage = null;
            }
        }

        /// <summary>
        /// Element implementuje IGlobalResourceBackgroundImage
        /// </summary>
        [DefaultValue(null), RefreshProperties(RefreshProperties.Repaint), Localizable(true), Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor)), Category("Appearance"), Description("Gets or sets the content image from remote resources")]
        public new string BackgroundImage
        {
            get
            {
                return backgroundImage;
            }
            set
            {
                backgroundImage = value;
                // Stores the resource name and shows the image that ResourceManager.GetImage
                // returns for it.
                base.ContentImage = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Tło jako obraz
        /// </summary>
        [Category("Appearance"), Description("Background image shown on control"), ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageBase
        {
            get
            {
                // Maps to Appearance.Image, which is separate from ContentImage used by the other
                // image properties.
                return Appearance.Image;
            }
            set
            {
                Appearance.Image = value;
            }
        }

        [RefreshProperties(RefreshProperties.Repaint), Localizable(true), Browsable(false), DefaultValue(null)]
        public Image BackgroundImageSerialized
        {
            get
            {
                // The getter goes through the shared manager; the setter writes ContentImage
                // straight through.
                return imageFromGlobalResourceManager.GetBackgroundImageSerialized(this);
            }
            set
            {
                base.ContentImage = value;
            }
        }

        /// <summary>
        /// Element implementuje IGlobalResourceBackgroundImage
        /// </summary>
        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // backgroundImage is passed by ref so the manager can clear the stored resource name.
            imageFromGlobalResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref backgroundImage);
        }

        #endregion

        #region ILockedDrag

        /// <summary>
        /// Blokada zmiany rozmiaru kontrolki
        /// </summary>
        /// <param name="lockedResize">czy zablokować</param>
        public void SetResizeLocked(bool lockedResize)
        {
            // Locking records the size, location and parent and hooks the move and parent handlers
            // that put the group back; unlocking only unhooks them and keeps the saved values.
            lockSize = lockedResize;
            if (lockSize)
            {
                holdedSize = Size;
                holderLocation = Location;
                holderParent = Parent;
                LocationChanged += OpGroupLocationChanged;
                ParentChanged += OpGroupParentChanged;
            }
            else
            {
                LocationChanged -= OpGroupLocationChanged;
                ParentChanged -= OpGroupParentChanged;
            }
        }
        #endregion

        #region IApplyGlobalSettings

        /// <summary>
        /// Implementacja IApplyGlobalSettings
        /// </summary>
        /// <param name="globalViewSettings">Ustawienia globalne</param>
        public void ApplyGlobalSettings(GlobalSettings globalViewSettings)
        {
            // Any stored value other than bool.FalseString keeps animation on, so only an explicit
            // "False" turns it off.
            globalAnimation = globalViewSettings.Operator[GlobalSettingId.ShowAnimation] != bool.FalseString;
        }
        #endregion

        #region Internal

        /// <summary>
        /// After the children are back, an invisible position panel takes the group's dock, anchor,
        /// location and expanded height in the parent. Layout can move or resize it while the group
        /// is collapsed, and PrepareForExpanding reads its height as the next expanded height.
        /// Collapsed is raised last.
        /// </summary>
        private void FinishCollapsing()
        {
            FinishRolling(true);
            InitPositionPanel();
            Parent.Controls.Add(positionPanel);
            positionPanel.Dock = Dock;
            positionPanel.Anchor = Anchor;
            positionPanel.Height = ExpandedHeight;
            positionPanel.Location = Location;
            OnCollapsingEnded(EventArgs.Empty);
        }

        private void FinishExpanding()
        {
            FinishRolling(false);
            OnExpandingEnded(EventArgs.Empty);
        }

        /// <summary>
        /// Restores anchors and docks, hides the content panel and moves the children back to the
        /// group. After a collapse, each hidden control that still crosses the boundary moves up by
        /// expandedHeight and loses its tab stops. Example: Y 120 with expandedHeight 200 becomes
        /// -80, above the client area. After an expand the tab stops come back.
        /// </summary>
        private void FinishRolling(bool collapsed)
        {
            boundsChangeSuspended = false;
            AnchorDockClear();
            contentPanel.Visible = false;
            MoveControlsBackFromPanel();
            if (collapsed)
            {
                tabStopDisabledControls.Clear();
                foreach (Control item in controlUncollapsibleHidden)
                {
                    if (IsControlHeightCrossingBoundary(item))
                    {
                        item.Location = new Point(item.Location.X, item.Location.Y - expandedHeight);
                        DisableTabStops(item);
                    }
                }
            }
            else
            {
                AnchorDockClear();
                RestoreTabStops();
            }
            // Matches the SuspendLayout in PrepareForRolling.
            ResumeLayout();
            // Tells the parent form the roll has finished; PrepareForRolling reported its start.
            RegisterCollapsing(false);
            // True only after a finished collapse; OnSizeChanged then holds the height at its
            // collapsed value.
            collapseCompleted = collapsed;
        }

        private void PrepareForCollapsing()
        {
            // Runs after isCollapsed has become true; the current height becomes expandedHeight
            // before any shrinking starts.
            PrepareForRolling();
            UpdateCollapseButtonImage(!topDownCollapse);
            SetToolTipInfo(true);
            expandedHeight = Height;
            controlUncollapsibleHidden.Clear();
            oldControlLocation.Clear();
            oldControlSize.Clear();
            // With KeepUncollapsibleVisible, controls outside the collapsible part record their
            // distance from the bottom. Example: Height 200 and Y 170 store 30, so at a height of
            // 100 during the animation that control sits at Y 70.
            if (KeepUncollapsibleVisible)
            {
                uncollapsibleControlHeight.Clear();
                foreach (Control item in Controls)
                {
                    if (IsManaged(item))
                    {
                        oldControlLocation[item] = item.Location;
                        oldControlSize[item] = item.Size;
                        if (IsControlHeightCrossingBoundary(item))
                            controlUncollapsibleHidden.Add(item);
                        else
                            uncollapsibleControlHeight[item] = Height - item.Location.Y;
                    }
                }
            }
            else
            {
                foreach (Control item in Controls)
                {
                    if (IsManaged(item))
                    {
                        oldControlLocation[item] = item.Location;
                        oldControlSize[item] = item.Size;
                        if (IsControlHeightCrossingBoundary(item))
                            controlUncollapsibleHidden.Add(item);
                    }
                }
            }
            // Moves the children only after their locations have been recorded above.
            MoveControlsToPanel();
        }

        /// <summary>
        /// Ustaw podpowiedź przycisku zwijania
        /// </summary>
        /// <param name="isCollapsedInfo">Czy grupa jest zwinięta</param>
        protected internal virtual void SetToolTipInfo(bool isCollapsedInfo)
        {
            if (collapseButton != null)
            {
                // true selects the OpGroup_Unroll resource text and false selects OpGroup_Roll;
                // the button must already exist.
                collapseButton.ToolTip = isCollapsedInfo ? Optima.Common.View.WinForms.Properties.Resources.OpGroup_Unroll : Optima.Common.View.WinForms.Properties.Resources.OpGroup_Roll;
            }
        }

        /// <summary>
        /// Tekst nagłówka używany przy kopiowaniu ustawień
        /// </summary>
        protected virtual string GetCustomizationText()
        {
            // Virtual hook that CopyStateFrom uses for the copied caption.
            return Text;
        }

        private void PrepareForExpanding()
        {
            // The old value is kept for the upward-rolling position maths in TimerTick and
            // SetRightSizeAtRollingEnd.
            previousExpandedHeight = expandedHeight;
            // The target height is either the fill height in the flow panel or the height of the
            // position panel left by FinishCollapsing, which layout may have changed while the
            // group was collapsed.
            expandedHeight = EnlargeToMaximumPossibleSizeEnabled ? CalculateMaximumPossibleHeight(null) : positionPanel.Height;
            // The placeholder leaves the parent because the group takes its space again.
            positionPanel.Parent = null;
            PrepareForRolling();
            UpdateCollapseButtonImage(topDownCollapse);
            SetToolTipInfo(false);
            MoveControlsToPanel();
        }

        /// <summary>
        /// Common start of both directions: suspends layout, shows the content panel sized to the
        /// rollable area, re-anchors children to the edge that stays fixed, and records Y for
        /// upward rolling.
        /// </summary>
        private void PrepareForRolling()
        {
            boundsChangeSuspended = true;
            collapseCompleted = false;
            RegisterCollapsing(true);
            SuspendLayout();
            contentPanel.Visible = true;
            RemoveAnchorDock();
            contentPanel.Height = CalculatePanelHeight();
            oldLocationYWhenNotTopDownCollapsing = Location.Y;
        }

        /// <summary>
        /// Managed children are collected first because changing a child's Parent alters Controls
        /// during enumeration. Each one is shifted by the panel's origin (2, captionHeight + 2) so
        /// it keeps its place on screen. Example: caption 20 and (10, 40) become (8, 18).
        /// </summary>
        private void MoveControlsToPanel()
        {
            List<Control> managedControls = new List<Control>();
            foreach (Control item in Controls)
            {
                if (IsManaged(item))
                {
                    managedControls.Add(item);
                }
            }
            foreach (Control item in KeepUncollapsibleVisible ? controlUncollapsibleHidden : managedControls)
            {
                item.Location = new Point(item.Location.X - 2, item.Location.Y - captionHeight - 2);
                item.Parent = contentPanel;
            }
        }

        /// <summary>
        /// Changing the parent removes the child from contentPanel.Controls, so the loop always
        /// takes index 0 until the panel is empty; the reverse offset puts each child back in group
        /// coordinates.
        /// </summary>
        private void MoveControlsBackFromPanel()
        {
            while (contentPanel.Controls.Count > 0)
            {
                Control item = contentPanel.Controls[0];
                item.Location = new Point(item.Location.X + 2, item.Location.Y + captionHeight + 2);
                item.Parent = this;
            }
        }

        /// <summary>
        /// Saves the anchor and dock of each managed child, then anchors it to the edge that stays
        /// fixed while keeping its Left and Right bits. Example: Top|Left|Right in a downward roll
        /// becomes Bottom|Left|Right. In WinForms, setting Anchor clears Dock, so Dock is saved as
        /// well.
        /// </summary>
        private void RemoveAnchorDock()
        {
            dockControl.Clear();
            dockMyControl.Clear();
            AnchorStyles anchor;
            if (!TopDownCollapse)
                anchor = AnchorStyles.Top;
            else
                anchor = AnchorStyles.Bottom;
            foreach (Control item in Controls)
            {
                if (IsManaged(item))
                {
                    dockControl[item] = item.Anchor;
                    dockMyControl[item] = item.Dock;
                    item.Anchor = anchor | (AnchorStyles.Left | AnchorStyles.Right) & item.Anchor;
                }
            }
        }

        /// <summary>
        /// Anchors are restored before docks because setting Anchor resets Dock; in the other order
        /// the saved docks would be lost.
        /// </summary>
        private void AnchorDockClear()
        {
            foreach (var item in dockControl)
            {
                item.Key.Anchor = item.Value;
            }
            foreach (var item in dockMyControl)
            {
                item.Key.Dock = item.Value;
            }
        }

        /// <summary>
        /// Czy kontrolka nie jest nowoutworzoną wewnętrzną kontrolką do implementacji pewnej funkcjonalności, a została dodana przez użytkownika?
        /// </summary>
        /// <param name="control">Sprawdzana kontrolka</param>
        /// <returns>Wynik sprawdzania</returns>
        protected internal virtual bool IsManaged(Control control)
        {
            // Excludes the internal button, content panel, check box and position panel, so roll
            // and lock logic touches only controls placed by users; subclasses can narrow it
            // further.
            return control != collapseButton && control != contentPanel && control != checkBox && control != positionPanel;
        }

        /// <summary>
        /// Only upward rolling with the uncollapsible area pinned to the bottom keeps part of the
        /// content visible at the bottom edge.
        /// </summary>
        private bool KeepUncollapsibleVisible => UncollapsibleAreaAlwaysAtTheBottom && !TopDownCollapse;

        /// <summary>
        /// Inicjalizuj ukryty panel po rozwinięciu
        /// </summary>
        private void InitPositionPanel()
        {
            // Created once and kept invisible; its VisibleChanged handler hides it again whenever
            // something shows it.
            if (positionPanel == null)
            {
                positionPanel = new OpPanelForExpandedSizeDetection();
                positionPanel.Visible = false;
                positionPanel.VisibleChanged += PositionPanelVisibleChanged;
                ReloadPositionPanel();
            }
        }

        /// <summary>
        /// A WinForms timer ticks on the UI thread, so TimerTick can change sizes and locations
        /// directly.
        /// </summary>
        private void InitTimer()
        {
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 10;
            timer.Tick += TimerTick;
            timer.Enabled = false;
        }

        private int CalculatePanelHeight()
        {
            // Example: Height 200 and caption 20 give 176; with KeepUncollapsibleVisible and an
            // uncollapsible area of 30 the panel gets 146.
            int height = Height - captionHeight - 4;
            return KeepUncollapsibleVisible ? height - uncollapsibleAreaHeight : height;
        }

        /// <summary>
        /// Inicjalizuj panele
        /// </summary>
        protected void InitPanel()
        {
            // Created once, hidden, and anchored on all four sides so it follows the group's size
            // during the roll.
            if (contentPanel == null)
            {
                contentPanel = new OpPanel();
                contentPanel.NotDisableInCustomization = true;
                contentPanel.Visible = false;
                contentPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                Controls.Add(contentPanel);
                DoPanelInit();
            }
        }

        /// <summary>
        /// Zainicjalizuj kontrolki wewnętrzne
        /// </summary>
        private void DoPanelInit()
        {
            // OnLoaded calls it again so the panel matches the final size and caption height.
            SuspendLayout();
            contentPanel.Width = Width - 4;
            contentPanel.Height = CalculatePanelHeight();
            contentPanel.Location = new Point(2, captionHeight + 2);
            ResumeLayout();
        }

        private void FlowLayoutPanelParentClientSizeChanged(object sender, EventArgs e)
        {
            // Only enlargeable groups react to parent resizes; the after-event is raised only when
            // an enlarge was attempted.
            if (EnlargeToMaximumPossibleSizeEnabled)
            {
                EnlargeToMaximumPossibleSize(this);
                OnAfterFlowLayoutPanelParentClientSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Suspends the position panel's layout. With EnlargeToMaximumPossibleSizeEnabled the flag
        /// allows one suspend until ResumePositionPanel clears it; without it every call suspends
        /// again.
        /// </summary>
        private void ReloadPositionPanel()
        {
            if (positionPanel != null)
            {
                if (!isPositionPanelAdded || !EnlargeToMaximumPossibleSizeEnabled)
                {
                    positionPanel.SuspendLayout();
                    isPositionPanelAdded = true;
                }
            }
            else
            {
                isPositionPanelAdded = false;
            }
        }

        private void ResumePositionPanel()
        {
            if (positionPanel != null)
            {
                // Resumes without an immediate layout pass and clears the flag even when no panel
                // exists.
                positionPanel.ResumeLayout(false);
            }
            isPositionPanelAdded = false;
        }

        private void GroupPaintCaption(object sender, DevExpress.XtraEditors.GroupCaptionCustomDrawEventArgs e)
        {
            // Draws the default caption, fills a rectangle 2 pixels larger on each side than the
            // text bounds, and draws the caption text again on top; Handled stops a second default
            // draw. Example: text bounds (10, 5, 60, 14) give a fill of (8, 3, 64, 18).
            if (captionTextBackColor != Color.Empty)
            {
                Brush brush = e.Cache.GetSolidBrush(CaptionTextBackColor);
                Rectangle rect = new Rectangle(e.Info.TextBounds.X - 2, e.Info.TextBounds.Y - 2, e.Info.TextBounds.Width + 4, e.Info.TextBounds.Height + 4);
                e.DefaultDraw();
                e.Graphics.FillRectangle(brush, rect);
                e.Painter.DrawCaption(e.Info, e.Info.Caption, e.Info.AppearanceCaption.Font, e.Cache.GetSolidBrush(e.Info.AppearanceCaption.ForeColor), e.Info.TextBounds, e.Info.AppearanceCaption.GetStringFormat());
                e.Handled = true;
            }
        }

        private void OpGroupParentChanged(object sender, EventArgs e)
        {
            // Only a move into a different, non-null parent is flagged; the next location change
            // reverses it.
            if (Parent != null && Parent != holderParent)
                isLockedMoving = true;
        }

        private void OpGroupLocationChanged(object sender, EventArgs e)
        {
            // After a reparenting the group goes back to its saved parent and location; any other
            // move becomes the new saved location.
            if (isLockedMoving)
            {
                Parent = holderParent;
                Location = holderLocation;
                isLockedMoving = false;
            }
            else
            {
                holderLocation = Location;
            }
        }
        #endregion

        #region Internal 2

        internal bool IsNotInMovingControls(Control control)
        {
            // Walks up from the control towards this group and returns false when the control or
            // any of its ancestors below the group is one of the controls hidden by a collapse.
            for (Control v = control; v != this && v != null; v = v.Parent)
            {
                if (controlUncollapsibleHidden.Contains(v))
                {
                    return false;
                }
            }
            return true;
        }

        private void StyleChange(object sender, EventArgs ex)
        {
            // A change of the check box skin can change both the backdrop color and the margin, so
            // both are refreshed.
            StyleUpdate(checkBox.LookAndFeel);
        }

        private void StyleUpdate(UserLookAndFeel luf)
        {
            ReloadOpaqueCheckBoxBackgroundColor(luf);
            AlignCheckBox();
        }

        private void AlignCheckBox()
        {
            // Skins get a 2-pixel inset from the caption corner and other styles 1 pixel.
            int checkMargin = checkBox.LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin ? 2 : 1;
            checkBox.Location = new Point(ViewInfo.CaptionBounds.Left + checkMargin, ViewInfo.CaptionBounds.Top + checkMargin);
        }

        private void ReloadOpaqueCheckBoxBackgroundColor(UserLookAndFeel luf)
        {
            // Flat styles get the system control color, or the disabled color while the group is
            // disabled; skins in the opaque list get their control color; all other styles get
            // Color.Empty.
            if (luf.ActiveStyle.In(new[] { ActiveLookAndFeelStyle.UltraFlat, ActiveLookAndFeelStyle.Flat }))
            {
                checkBox.BackColor = Enabled ? SystemColors.Control : Infrastructure.ColorExtensions.DisabledControl;
            }
            else if (luf.ActiveSkinName.In(SkinManagerExtensions.OpaqueGroupCheckboxSkins))
            {
                checkBox.BackColor = CommonSkins.GetSkin(luf).Colors[CommonColors.Control];
            }
            else
            {
                checkBox.BackColor = Color.Empty;
            }
        }

        private void CheckStateChange(object sender, EventArgs ev)
        {
            // A user click that cycles the focused header check box to Indeterminate is turned
            // into unchecked, which raises this handler again with the new state; Indeterminate
            // set from code or from the children's sync still raises CheckStateChanged unless
            // internalMode is on.
            Control a = FocusFinder.GetFocusedControl();
            if (a == checkBox && CheckState == CheckState.Indeterminate)
                checkBox.Checked = false;
            else
            {
                EventHandler handler = (EventHandler)Events[eventCheckStateChanged];
                if (handler != null && !internalMode)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        private void ItemLocked(Control item, bool value)
        {
            // Locks the control itself and then walks down. A nested editable check group locks
            // its own check box, and its children are locked if this call locks or if the nested
            // group is unchecked. Example: unlocking under a checked outer group leaves a nested
            // unchecked group's children locked. Controls with IReadOnlySupport are not walked.
            item.Lock(value);

            OpGroup g = item as OpGroup;
            if (g != null && g.CheckGroup && g.CheckGroupMode == CheckGroupMode.Editable)
            {
                ControlReadOnlyExtensions.Lock(g.checkBox, value);
                // Marks the nested group as locked from above, so its own AfterBindGroupControlsTo
                // does not unlock its children while the outer group keeps them locked.
                g.isAlreadyDisabledInCode = value;
                bool lockChildren = value || !g.Checked;
                foreach (Control view in g.Controls.OfType<Control>())
                {
                    if (g.IsManaged(view))
                    {
                        view.LockRecursive(lockChildren);
                    }
                }
            }
            else if (!(item is IReadOnlySupport))
            {
                foreach (Control view in item.Controls.OfType<Control>())
                {
                    ItemLocked(view, value);
                }
            }
        }

        private void AfterBindGroupControlsTo()
        {
            // Runs after the header check changes and from OnLoaded. It raises CheckedChanged and
            // EditValueChanged, applies the mode to the children, then raises RefreshFiltering and
            // AfterEditValueChanged; nothing happens in the designer or during an internal update.
            if (!DesignModeCheck.DesignMode)
            {
                if (CheckGroup && !internalMode)
                {
                    EventHandler handler = (EventHandler)Events[eventCheckedChanged];
                    if (handler != null && !internalMode)
                    {
                        handler(this, EventArgs.Empty);
                    }
                    handler = (EventHandler)Events[eventEditValueChanged];
                    if (handler != null && !internalMode)
                    {
                        handler(this, EventArgs.Empty);
                    }
                    if (this.CheckGroupMode == CheckGroupMode.Editable)
                    {
                        // In Editable mode an unchecked header locks every managed child and a
                        // checked one unlocks them, unless an outer group has already locked this
                        // one.
                        if (!isAlreadyDisabledInCode)
                        {
                            foreach (Control item in Controls)
                            {
                                if (IsManaged(item))
                                {
                                    ItemLocked(item, !checkBox.Checked);
                                }
                            }
                        }
                    }
                    if (this.CheckGroupMode == CheckGroupMode.Checked || this.CheckGroupMode == CheckGroupMode.CheckedButEnabledOnly)
                    {
                        // Detaching before clearing keeps repeated calls from attaching
                        // CheckedChanged2 twice to the same child.
                        foreach (var item in otherControls)
                        {
                            item.CheckedChanged -= CheckedChanged2;
                        }
                        otherControls.Clear();
                        foreach (Control item in Controls)
                        {
                            // Pushes the header value down to every check box view in the subtree.
                            UnlockEnbleRec(item, checkBox.Checked);
                        }
                    }
                    RaiseRefreshFiltering();
                    OnAfterEditValueChanged(EventArgs.Empty);
                }
            }
        }

        private void UnlockEnbleRec(Control item, bool value)
        {
            // The IsManaged test applies only to the control itself; recursion continues into all
            // of its children.
            if (IsManaged(item))
            {
                var otherControl = item as ICheckBoxView;
                if (otherControl != null)
                {
                    // In CheckedButEnabledOnly mode, disabled children are neither set nor
                    // tracked. Example: a disabled child check box keeps its value and does not
                    // affect the header's aggregate state.
                    bool allowsWriteWhenCheckIsOff = this.CheckGroupMode == CheckGroupMode.CheckedButEnabledOnly && !item.Enabled;

                    if (!allowsWriteWhenCheckIsOff)
                    {
                        otherControls.Add(otherControl);
                        otherControl.Checked = value;
                        otherControl.CheckedChanged += CheckedChanged2;
                    }
                }
            }
            foreach (Control item2 in item.Controls)
            {
                UnlockEnbleRec(item2, value);
            }
        }

        private void CheckedChanged2(object sender, EventArgs e)
        {
            // Derives the header state from the children: it is the sender's state if every
            // tracked child matches it, otherwise Indeterminate. Example: two checked children and
            // one unchecked give Indeterminate. internalMode stops this write from being pushed
            // back to the children or raising CheckStateChanged.
            var a = ((ICheckBoxView)sender).CheckState;
            internalMode = true;
            var every = checkBox.Properties.AllowGrayed;
            // Grayed is allowed for the assignment and afterwards stays allowed only if the result
            // is Indeterminate or it was allowed before.
            checkBox.Properties.AllowGrayed = true;
            CheckState = a != CheckState.Indeterminate && CheckAll(a) ? a : CheckState.Indeterminate;
            checkBox.Properties.AllowGrayed = CheckState == CheckState.Indeterminate || every;
            internalMode = false;
        }

        private bool CheckAll(CheckState state)
        {
            // All returns true for an empty list, so with no tracked children any definite state
            // is accepted.
            return otherControls.All(n => CheckControlStateCheck(n, state));
        }

        private static bool CheckControlStateCheck(ICheckBoxView view, CheckState state)
        {
            // Hidden controls count as matching, so they never make the header Indeterminate.
            if (view is Control control && !control.Visible)
            {
                return true;
            }
            return view.CheckState == state;
        }

        /// <summary>
        /// Przetwarzanie mnemonika - dla grupy z Checkiem obsługuje go CheckBox
        /// </summary>
        /// <param name="charCode">Znak</param>
        /// <returns></returns>
        protected override bool ProcessMnemonic(char charCode)
        {
            // In a check group the caption text belongs to the check box, so it handles the
            // mnemonic.
            if (CheckGroup)
            {
                return checkBox.ProcessMnemonicKey(charCode);
            }
            else

                return base.ProcessMnemonic(charCode);
        }

        /// <summary>
        /// Malowanie kontrolki
        /// </summary>
        protected override DevExpress.Utils.Drawing.ObjectPainter CreatePainter()
        {
            // Office 2003, skin and Windows XP styles get their own painters; every other style
            // gets the flat painter.
            switch (LookAndFeel.ActiveStyle)
            {
                case ActiveLookAndFeelStyle.Office2003: return new OpGroupObjectPainter(this);
                case ActiveLookAndFeelStyle.Skin: return new OpSkinGroupObjectPainter(this, LookAndFeel.ActiveLookAndFeel);
                case ActiveLookAndFeelStyle.WindowsXP: return new OpWindowsXPGroupObjectPainter(this);
                default: return new OpFlatGroupObjectPainter(this);
            }
        }

        private void InitEnlarge()
        {
            // Set even when enlarging is off; EnlargeToMaximumPossibleSize does nothing until this
            // flag is true, that is before the form has loaded.
            enlargeInitialized = true;
            if (EnlargeToMaximumPossibleSizeEnabled && !DesignModeCheck.DesignMode)
            {
                SearchForAllOpGroups();
                EnlargeToMaximumPossibleSize(null);
            }
        }

        private void SearchForAllOpGroups()
        {
            // Takes the sibling groups present at this moment; a group added to the parent later
            // is not tracked. The group must have a parent.
            foreach (Control item in Parent.Controls)
            {
                if (item is OpGroup && item != this)
                {
                    OpGroup item2 = (OpGroup)item;
                    item2.Expanding += ItemExpanding;
                    item2.Collapsed += ItemCollapsed;
                    item2.AfterVisibleChanged += ItemAfterVisibleChanged;
                    otherOpGroups.Add(item2);
                }
            }
        }

        private void ItemAfterVisibleChanged(object sender, EventArgs e)
        {
            // Any visibility change of a sibling group can free or take up space, so the height is
            // computed again.
            if (sender is OpGroup)
            {
                EnlargeToMaximumPossibleSize(null);
            }
        }

        private void ItemExpanding(object sender, CancelEventArgs e)
        {
            // The expanding sibling is passed in so its future expanded height is counted although
            // it is still collapsed.
            EnlargeToMaximumPossibleSize((OpGroup)sender);
        }

        private void ItemCollapsed(object sender, EventArgs e)
        {
            // Collapsed rather than Collapsing is used, so the freed height is counted only after
            // the sibling has shrunk.
            EnlargeToMaximumPossibleSize(null);
        }

        /// <summary>
        /// Zwiększ kontrolkę do maksymalnych możliwych ramach parent-a
        /// </summary>
        /// <param name="sender">Grupa wyzwalająca - liczona jest jej wysokość w stanie rozwiniętym</param>
        public void EnlargeToMaximumPossibleSize(OpGroup sender)
        {
            // Does nothing in the designer, before load, outside an OpFlowLayoutPanel or while
            // collapsed. The new bounds are set with blockExpandedHeightChange on, so realHeight
            // keeps the natural height and the result is not fed into the next calculation.
            if (DesignModeCheck.DesignMode || !enlargeInitialized)
                return;
            if (Parent is OpFlowLayoutPanel)
            {
                if (!IsCollapsed)
                {
                    Rectangle rectangle = new Rectangle(Location.X, Location.Y, Width, CalculateMaximumPossibleHeight(sender));

                    blockExpandedHeightChange = true;
                    Bounds = rectangle;
                    blockExpandedHeightChange = false;
                }
            }
        }

        /// <summary>
        /// Sprawdź, ile miejsca zostało na grupki na jednym wierszu
        /// </summary>
        /// <returns>Maksymalna wysokość</returns>
        private int CalculateMaximumPossibleHeight(OpGroup pOuter)
        {
            // Groups the parent's controls by their Y position (rows of the flow), takes the
            // tallest entry of each row and subtracts the sum from the parent height. Example with
            // zero margins: parent 600, this group's row 200, another row 150; 600 - 350 + 200 =
            // 450, and 450 + 150 fills the parent.
            Dictionary<int, int> dict = new Dictionary<int, int>();
            int height = Height;
            foreach (Control item in Parent.Controls)
            {
                // With the flag on, hidden controls do not take up space.
                if (GetMaximumPossibleHeight_IgnoreNotVisibleControls && !item.Visible)
                    continue;
                int pPadding = item.Location.Y;
                // Position panels never count, and other controls in this group's own row are
                // skipped, so that row is measured by this group alone.
                if (!(item is OpPanelForExpandedSizeDetection) && (item == this || pPadding != Location.Y))
                {
                    int effectiveControlHeight;
                    // Enlargeable groups count with their natural height plus margins, not their
                    // enlarged height; collapsed ones count only when they are the expanding
                    // sender. For this group the natural height also replaces the current one.
                    if (item is OpGroup pItem && pItem.EnlargeToMaximumPossibleSizeEnabled && (!pItem.IsCollapsed || pItem == pOuter))
                    {
                        effectiveControlHeight = pItem.realHeight + pItem.Margin.Vertical;
                        if (pItem == this)
                            height = realHeight;
                    }
                    else if (pOuter == item && pOuter.positionPanel != null)
                        effectiveControlHeight = pOuter.positionPanel.Height + pOuter.Margin.Bottom + pOuter.Margin.Top;
                    else
                        effectiveControlHeight = item.HeightIncludingMargin();

                    if (!dict.ContainsKey(pPadding))
                        dict[pPadding] = effectiveControlHeight;
                    else
                        dict[pPadding] = Math.Max(effectiveControlHeight, dict[pPadding]);

                }
            }
            int roomHeightToAdd = dict.Values.Sum();
            return Parent.Height - roomHeightToAdd + height - Margin.Top - Margin.Bottom;
        }

        /// <summary>
        /// Tells the parent form that this group starts (true) or ends (false) a roll; nothing is
        /// reported when no OpForm is found.
        /// </summary>
        private void RegisterCollapsing(bool collating)
        {
            OpForm p = GetParentForm();
            if (p != null)
            {
                p.RegisterCollapsing(this, collating);
            }
        }

        /// <summary>
        /// Zwraca formularz skojarzony z aktualnym formularzem
        /// </summary>
        protected OpForm GetParentForm()
        {
            // Cached after the first successful lookup. A form hosted inside another control whose
            // form is not its MDI parent resolves to that outer form; a form that is not an OpForm
            // gives null, and null is looked up again on the next call.
            if (parentForm == null)
            {
                var f = this.FindForm();
                if (f != null)
                {
                    if (f.Parent != null && f.Parent.FindForm() != f.MdiParent)
                        parentForm = f.Parent.FindForm() as OpForm;
                    else
                        parentForm = f as OpForm;
                }
            }
            return parentForm;
        }

        private void EnsureSplitterInitialized()
        {
            // Runs UpdateAnchoring once; several setters and OnLoaded call it because any of them
            // may come first.
            if (!splitterInitialized)
            {
                splitterInitialized = true;
                UpdateAnchoring();
            }
        }

        private bool IsControlHeightCrossingBoundary(Control control)
        {
            // With the dock at the bottom, a control counts as collapsible when its top lies above
            // the uncollapsible strip. Example: expandedHeight 200 and area 30 mean Y below 170.
            // Otherwise its bottom must reach captionHeight + uncollapsibleAreaHeight or lower.
            if (dockBottom)
            {
                return control.Location.Y < expandedHeight - uncollapsibleAreaHeight;
            }
            else
                return control.Location.Y + control.Height >= captionHeight + uncollapsibleAreaHeight;

        }

        protected virtual void SetRightSizeAtRollingEnd(bool collapsingStop)
        {
            // Collapsing upward moves the top down by the height lost. Example: Y 100, expanded
            // 200, collapsed 25 gives Y 275.
            if (collapsingStop)
            {
                Height = CollapsedHeight;
                if (!topDownCollapse)
                    Location = new Point(Location.X, oldLocationYWhenNotTopDownCollapsing + expandedHeight - CollapsedHeight);
                contentPanel.Height = CalculatePanelHeight();
                UpdateControlsPositions();
                FinishCollapsing();
            }
            else
            {
                // Expanding upward moves the top up from the collapsed position by the earlier
                // expanded height. Example: Y 275 - 200 + 25 = 100.
                Height = expandedHeight;
                if (!topDownCollapse)
                    Location = new Point(Location.X, oldLocationYWhenNotTopDownCollapsing - previousExpandedHeight + CollapsedHeight);
                contentPanel.Height = CalculatePanelHeight();
                UpdateControlsPositions();
                FinishExpanding();
            }
            // Puts back the size lock that CollapsingChange lifted.
            if (restoreResizeLock) SetResizeLocked(true);
        }

        protected virtual void TimerTick(object sender, EventArgs e)
        {
            // Position follows elapsed wall time. Example: with a distance of 175 at 225 ms the
            // offset is 131; it is negated while collapsing because isCollapsed already holds the
            // new state. From 440 ms on, the timer stops and the exact final size is set.
            rollingElapsed = DateTime.Now - rollingStart;
            int ms = (int)rollingElapsed.TotalMilliseconds;
            if (ms < AnimationTime - Interval)
            {
                int calculatingcurrentHeight = (int)(animationVelocity * ms + animationAcceleration * ms * ms / 2d);
                if (isCollapsed) calculatingcurrentHeight = -calculatingcurrentHeight;
                Height = realSelfHeight + calculatingcurrentHeight;
                if (!topDownCollapse)
                {
                    int correction = 0;
                    if (!isCollapsed)
                    {
                        // When the new expanded height differs from the previous one, part of the
                        // offset is added back so the bottom edge ends in the right place.
                        // Example: 250 versus 200 with distance 225 and offset 112 gives 112 * 50
                        // / 225 = 24.
                        correction = (int)(calculatingcurrentHeight * (expandedHeight - previousExpandedHeight) / animationDistance);
                    }
                    Location = new Point(Location.X, oldLocationYWhenNotTopDownCollapsing - calculatingcurrentHeight + correction);
                }

                // Expanding upward adds the uncollapsible area less the 4 pixels of panel padding,
                // because that area is not part of the saved content panel height.
                contentPanel.Height = (!topDownCollapse && !isCollapsed ? UncollapsibleAreaHeight - 4 : 0) + saveOriginalControlHeight + calculatingcurrentHeight;
                UpdateControlsPositions();
            }
            else
            {
                timer.Enabled = false;
                SetRightSizeAtRollingEnd(isCollapsed);
            }
        }

        private void UpdateControlsPositions()
        {
            // While collapsing, controls kept visible stay at their stored distance from the
            // bottom edge.
            if (isCollapsed)
            {
                foreach (var item in uncollapsibleControlHeight)
                {
                    item.Key.Location = new Point(item.Key.Location.X, Height - item.Value);
                }
            }
            else
            {
                // Each expanding step lays the saved controls out in the position panel at their
                // old positions and heights, then resizes the panel to the new expanded height so
                // anchored controls stretch. They then go into the content panel, shifted so the
                // layout's bottom lines up with the group's current bottom.
                List<Control> secondColumnUpperControlsList = new List<Control>();
                positionPanel.Height = previousExpandedHeight;

                foreach (var item in oldControlLocation)
                {
                    // Controls still parented to the group have X in group coordinates, so only
                    // they get the panel's 2-pixel shift later.
                    if (item.Key.Parent == this)
                        secondColumnUpperControlsList.Add(item.Key);
                    item.Key.Parent = positionPanel;
                    item.Key.Location = new Point(item.Key.Location.X, item.Value.Y);
                }
                foreach (var item in oldControlSize)
                {
                    item.Key.Height = item.Value.Height;
                }
                AnchorDockClear();
                ResumeLayoutForControls();

                positionPanel.Height = expandedHeight;
                RemoveAnchorDock();

                foreach (Control item in oldControlLocation.Keys)
                {
                    item.Parent = contentPanel;
                    var isPartOfSecondUpperColumn = secondColumnUpperControlsList.Contains(item) ? 2 : 0;
                    // Example: expanded 200, current Height 100, saved Y 150, caption 20 give 100
                    // - 200 + 150 - 22 = 28 inside the content panel.
                    item.Location = new Point(item.Location.X - isPartOfSecondUpperColumn, Height - expandedHeight + item.Location.Y - captionHeight - 2);
                }
            }
        }

        /// <summary>
        /// Przygotuj się na zwijanie
        /// </summary>
        public void PrepareForRollingStart()
        {
            // isCollapsed is flipped first, so every later step reads the target state.
            isCollapsed = !isCollapsed;
            if (isCollapsed)
                PrepareForCollapsing();
            else
                PrepareForExpanding();
        }

        /// <summary>
        /// Akcje dla dokowania i przycięcia content-u
        /// </summary>
        public void PrepareForRollingEnd()
        {
            // Completes the roll for the state already held in isCollapsed, without changing
            // sizes.
            if (isCollapsed)
                FinishCollapsing();
            else
                FinishExpanding();
        }

        /// <summary>
        /// Dodaj przycisk zwijania
        /// </summary>
        private void InitButton()
        {
            // Created once, anchored top right, not reachable by Tab and always enabled. The size
            // and location handlers keep it in place; ReloadButtonSize and ReloadButtonLocation
            // assign only when the value changes, so their own change events do not recurse.
            if (collapseButton == null)
            {
                collapseButton = new OpButton();
                collapseButton.Click += OpGroupButtonClick;
                collapseButton.MouseMove += (o, e) => { Cursor.Current = Cursors.Hand; };
                collapseButton.MouseDown += (o, e) => { Cursor.Current = Cursors.Hand; };
                collapseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                collapseButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
                collapseButton.ToolTipController = new DevExpress.Utils.ToolTipController();
                collapseButton.ToolTipController.ToolTipLocation = ToolTipLocation.RightTop;
                collapseButton.IsAlwaysEnabled = true;
                collapseButton.TabStop = false;
                UpdateCollapseButtonImage(IsCollapsed != topDownCollapse);
                SetToolTipInfo(IsCollapsed);
                ReloadButtonLocation();
                ReloadButtonSize();
                collapseButton.SizeChanged += ButtonSizeChanged;
                collapseButton.LocationChanged += ButtonLocationChanged;
                Controls.Add(collapseButton);
            }
        }

        private void TryGettingDevExpressButtonHint(System.Drawing.Point point)
        {
            this.CheckInfo(true);
            // Shows the hand cursor over the caption only when a click there would start a roll.
            if (ViewInfo.CaptionBounds.Contains(point) && CollapsingEnabled && !timer.Enabled && !DesignModeCheck.DesignMode)
            {
                Cursor.Current = Cursors.Hand;
            }
        }

        /// <summary>
        /// Podpowiedź przycisku zwijania
        /// </summary>
        /// <param name="str">Tekst podpowiedzi</param>
        /// <returns>Tekst podpowiedzi</returns>
        protected virtual string GetButtonToolTip(string str) => str;

        /// <summary>
        /// Ustaw obraz przycisku zwijania
        /// </summary>
        internal void UpdateCollapseButtonImage(bool a)
        {
            if (collapseButton != null)
            {
                // true shows the nbCollapse image and false the nbExpand image; nothing happens
                // before the button exists.
                if (a)
                    collapseButton.ImageFromLocalResources = Optima.Common.View.WinForms.Properties.Resources.nbCollapse;
                else
                    collapseButton.ImageFromLocalResources = Optima.Common.View.WinForms.Properties.Resources.nbExpand;
            }
        }

        /// <summary>
        /// Czy punkt znajduje się w nagłówku grupy
        /// </summary>
        /// <param name="point"></param>
        internal bool IsPointInCaption(System.Drawing.Point point)
        {
            // Hit test used by OnMouseClick; the caption bounds are refreshed first.
            this.CheckInfo(true);
            return ViewInfo.CaptionBounds.Contains(point);
        }

        /// <summary>
        /// Przycisk do zmiany rozmiaru grupy
        /// </summary>
        protected internal OpButton Button { get { return collapseButton; } }

        /// <summary>
        /// Nagłówek kontrolki
        /// </summary>
        public override string Text
        {
            get
            {
                // In a check group, reads and writes go to the check box so the header shows the
                // text beside the check.
                return CheckGroup ? checkBox.Text : base.Text;
            }
            set
            {
                if (CheckGroup)
                {
                    checkBox.Text = value;
                }
                else
                {
                    base.Text = value;
                }
            }
        }
        #endregion

        #region Methods 2

        /// <summary>
        /// Sprawdzanie zmiany wielkości
        /// </summary>
        protected override void OnClientSizeChanged(EventArgs e)
        {
            // Records the natural expanded height, skipping changes made while collapsed, while
            // enlarging or during a roll, so realHeight stays the height the layout gave the
            // group.
            if (!IsCollapsed && !blockExpandedHeightChange && !boundsChangeSuspended)
            {
                realHeight = Height;
            }
            base.OnClientSizeChanged(e);
        }

        /// <summary>
        /// Działania w zależności od EnabledChanged
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            EnsureSplitterInitialized();
            // The check box backdrop for flat styles depends on Enabled.
            if (CheckGroup) ReloadOpaqueCheckBoxBackgroundColor(checkBox.LookAndFeel);
        }

        /// <summary>
        /// Sprawdzanie kliknięcia
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // A left click on the caption starts an animated roll marked as user called; clicks on
            // the header check box go to that control instead.
            if (e.Button == MouseButtons.Left && IsPointInCaption(e.Location) && CollapsingEnabled && !timer.Enabled && !timer.Enabled)
            {
                CollapsingChange(true, true);
            }
        }

        /// <summary>
        /// Sprawdzanie myszy
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Mouse move and mouse down both refresh the hand cursor over the caption.
            TryGettingDevExpressButtonHint(e.Location);
        }

        /// <summary>
        /// Sprawdzanie myszy
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TryGettingDevExpressButtonHint(e.Location);
        }

        /// <summary>
        /// Akcja załadowania kontrolki
        /// </summary>
        protected override void OnLoaded()
        {
            // The caption is measured first; in the designer the button exists at load, while at
            // run time it waits for the first time the group is shown.
            this.CheckInfo(true);
            EnsureSplitterInitialized();
            if (DesignModeCheck.DesignMode)
                InitButton();
            if (CheckGroup)
                AlignCheckBox();
            base.OnLoaded();
            // The panel is sized again now that the final size and caption are known.
            if (contentPanel != null)
                DoPanelInit();
            // Baseline for OnSizeChanged, which compares each new height with it.
            lastHeight = Height;
            if (CheckGroup)
            {
                // Applies the loaded checked state to the children once.
                AfterBindGroupControlsTo();
            }
        }

        /// <summary>
        /// Inicjalizacja przycisku zwijania po pokazaniu kontrolki
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The button is set up only once, the first time the group becomes visible; a group
            // with collapsing disabled gets none here.
            if (Visible && !AfterVisibleChangedSelected)
            {
                if (CollapsingEnabled)
                    InitButton();
                AfterVisibleChangedSelected = true;
            }
        }

        protected override void SetVisibleCore(bool value)
        {
            // Applies only to real visibility changes in a parent that holds an enlargeable group.
            // Drawing of the parent is suspended while siblings re-enlarge in response to
            // AfterVisibleChanged, and resumed afterwards.
            var isFlowLayoutPanelParent = value != Visible
                && Parent != null
                && Optima.Common.Helpers.SequenceExtensions.Find<Control>(Parent.Controls, c => c is OpGroup group && group.EnlargeToMaximumPossibleSizeEnabled) != null;
            if (isFlowLayoutPanelParent && Parent != null && !drawingSuspender.IsSuspended(Parent))
            {
                drawingSuspender.Suspend(Parent, false);
            }
            base.SetVisibleCore(value);
            OnAfterVisibleChanged(new EventArgs());
            if (isFlowLayoutPanelParent && Parent != null && drawingSuspender.IsSuspended(Parent))
            {
                drawingSuspender.Resume(Parent, true);
            }
        }

        /// <summary>
        /// Wyrównaj przycisk do odpowiedniej wielkości
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Keeps the button at the caption's right end after every layout pass.
            if (collapseButton != null)
                ReloadButtonLocation();
        }

        private void ReloadButtonLocation()
        {
            // Example: caption right edge 300 and button width 16 give X 282, 2 pixels from the
            // edge.
            System.Drawing.Point newPos = new System.Drawing.Point(ViewInfo.CaptionBounds.Right - collapseButton.Size.Width - 2, ViewInfo.CaptionBounds.Top + 2);
            if (newPos.X != collapseButton.Location.X || newPos.Y != collapseButton.Location.Y)
            {
                collapseButton.Location = newPos;
            }
        }

        private void ReloadButtonSize()
        {
            // A square that is 4 pixels smaller than the caption height. Example: caption 20 gives
            // a 16 by 16 button.
            int newSize = ViewInfo.CaptionBounds.Height - 4;
            if (newSize != collapseButton.Width || newSize != collapseButton.Height)
            {
                collapseButton.Size = new Size(newSize, newSize);
            }
        }

        /// <summary>
        /// Obsługa zmiany rodzica będącego FlowLayoutPanel-em
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Moves the ClientSizeChanged subscription from the old flow panel parent to the new
            // one; a parent of another type leaves no subscription.
            if (Parent != flowLayoutPanelParent)
            {
                if (flowLayoutPanelParent != null)
                {
                    flowLayoutPanelParent.ClientSizeChanged -= FlowLayoutPanelParentClientSizeChanged;
                }

                flowLayoutPanelParent = Parent as OpFlowLayoutPanel;

                if (flowLayoutPanelParent != null)
                {
                    flowLayoutPanelParent.ClientSizeChanged += FlowLayoutPanelParentClientSizeChanged;
                }
            }
        }

        /// <summary>
        /// Pilnowanie wysokości grupy zwiniętej i zablokowanego rozmiaru
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // After a finished collapse any new height is undone. Example: layout sets 200 while
            // collapsed at 25, and the height goes back to 25; that nested change sees equal
            // heights and stops.
            if (collapseCompleted && Height != lastHeight)
            {
                Height = lastHeight;
            }

            if (DesignModeCheck.DesignMode)
            {
                // In the designer the splitter grows and shrinks along with the group.
                splitter.Height = UncollapsibleAreaHeight + Height - lastHeight;
            }
            lastHeight = Height;
            // The size lock is not enforced while the timer animates the height.
            if (lockSize && !timer.Enabled)
            {
                Size = holdedSize;
            }
        }

        /// <summary>
        /// Raised by ChangeDockBottomValue when the designer splitter switches sides; it does
        /// nothing here.
        /// </summary>
        protected virtual void OnSplitterDockChanged() { }
        #endregion
        #region Methods - design mode

        private bool ShouldSerializeUncollapsibleAreaHeight()
        {
            // Follows the ShouldSerialize naming the WinForms designer uses, so the value is
            // written only when it differs from the default.
            return UncollapsibleAreaHeight != defaultUncollapsibleAreaHeight;
        }

        private void UpdateAnchoring()
        {
            // The first initialisation always sets the dock to the bottom, whatever the direction.
            ChangeDockBottomValue(true);
            if (DesignModeCheck.DesignMode)
            {
                splitter.SizeChanged += SplitterSizeChanged;
            }
        }

        private void SplitterSizeChanged(object sender, EventArgs e)
        {
            UpdateSplitterInternal();
        }

        private void UpdateSplitterInternal()
        {
            // A splitter height inside the valid range becomes the uncollapsible height; an
            // invalid one is put back to the current height.
            if (ShowUncollapsibleAreaSeparatorInDesign)
            {
                if (IsCollapsingSplitter(splitter.Height))
                {
                    uncollapsibleAreaHeight = splitter.Height;
                }
                else
                {
                    splitter.Height = uncollapsibleAreaHeight;
                }
            }
        }

        /// <summary>
        /// Czy wysokość części niezwijalnej jest prawidłowa
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private bool IsCollapsingSplitter(int a)
        {
            // Example: Height 200, caption 20 and a default of 5 accept values from 5 to 180.
            return a >= defaultUncollapsibleAreaHeight && a <= Height - captionHeight;
        }

        private void ChangeDockBottomValue(bool a)
        {
            // Outside the designer only the flag changes. In the designer the splitter moves to
            // the chosen side, and the hook runs when that side differs from before.
            dockBottom = a;
            if (DesignModeCheck.DesignMode)
            {
                bool everythingOk = splitter.Dock == DockStyle.Bottom;
                splitter.Dock = a ? DockStyle.Bottom : DockStyle.Top;
                if (everythingOk != a)
                    OnSplitterDockChanged();
            }
        }

        private void SplitterDockChanged(object sender, EventArgs e)
        {
            // Keeps dockBottom in line when the splitter's dock is changed directly in the
            // designer.
            dockBottom = splitter.Dock == DockStyle.Bottom;
        }
        #endregion

        #region Check
        /// <summary>
        /// Obsługa grupy typu check
        /// </summary>
        private void InitializeCheckControl()
        {
            // Created once; the CheckGroup setter adds it to or removes it from Controls.
            if (checkBox == null)
            {
                checkBox = new OpCheckBox();
                checkBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                checkBox.Properties.AutoWidth = true;
                checkBox.CheckedChanged += CheckedChange;
                checkBox.CheckStateChanged += CheckStateChange;
                checkBox.LookAndFeel.StyleChanged += StyleChange;
                StyleUpdate(checkBox.LookAndFeel);
            }
        }

        private void CheckedChange(object sender, EventArgs e)
        {
            // Every change of the header check runs the full lock and sync pass.
            AfterBindGroupControlsTo();
        }

        /// <summary>
        /// Czy w nagłówku grupy znajduje się Check
        /// </summary>
        [DefaultValue(false), Category("Behavior"), Description("Czy w nagłówku grupy znajduje się Check, który modyfikuje tryb kontrolek w środku"), RefreshProperties(RefreshProperties.All)]
        public bool CheckGroup
        {
            get { return checkGroup; }
            set
            {
                // Moves the caption text between the group and the check box. Turning the check
                // group off removes the check box but keeps the instance for reuse.
                if (value == checkGroup)
                    return;
                checkGroup = value;

                if (value)
                {
                    InitializeCheckControl();
                    checkBox.Text = base.Text;
                    base.Text = String.Empty;
                    if (!Controls.Contains(checkBox))
                    {
                        Controls.Add(checkBox);
                    }
                }
                else
                {
                    base.Text = checkBox.Text;
                    checkBox.Text = String.Empty;
                    if (Controls.Contains(checkBox))
                    {
                        Controls.Remove(checkBox);
                    }
                }
            }
        }

        /// <summary>
        /// Tryb działania Checka w nagłówku grupy
        /// </summary>
        [DefaultValue(CheckGroupMode.Editable), Category("Behavior"), Description("Czy w nagłówku grupy znajduje się Check, który modyfikuje tryb kontrolek w środku")]
        public CheckGroupMode CheckGroupMode
        {
            get { return checkGroupMode_; }
            set { checkGroupMode_ = value; }
        }

        /// <summary>
        /// Gets or sets the string stored in the control which is displayed on tooltip.
        /// </summary>
        [DefaultValue(""), Category("ToolTip"), Description("ToolTip dla CheckBoxa w nagłówku grupy"), Localizable(true)]
        public string ToolTipForCheckBox
        {
            // Without a check group the tooltip reads as empty and writes are dropped.
            get { return CheckGroup ? checkBox.ToolTip : String.Empty; }
            set { if (CheckGroup) checkBox.ToolTip = value; }
        }

        /// <summary>
        /// Zwraca status zaznaczenia checkboxa
        /// </summary>
        [Description("Zaznaczenie CheckBoxa"), DefaultValue(false), Category("Behavior"), Bindable(true)]
        public bool Checked
        {
            get
            {
                // Always false without a check group, and assignments are then ignored.
                return CheckGroup && checkBox.Checked;
            }
            set
            {
                if (CheckGroup) checkBox.Checked = value;
            }
        }

        /// <summary>
        /// Zwraca status zaznczenia checkboxa
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CheckState CheckState
        {
            get
            {
                // Reads as Unchecked without a check group.
                return CheckGroup ? checkBox.CheckState : CheckState.Unchecked;
            }
            set
            {
                if (CheckGroup) checkBox.CheckState = value;
            }
        }

        private static readonly object eventCheckedChanged = new object();
        /// <summary>
        /// Status zaznaczenia CheckBoxa uległ zmianie
        /// </summary>
        public event EventHandler CheckedChanged
        {
            add { Events.AddHandler(eventCheckedChanged, value); }
            remove { Events.RemoveHandler(eventCheckedChanged, value); }
        }
        private static readonly object eventCheckStateChanged = new object();

        /// <summary>
        /// Status zaznaczenia checkboxa uległ zmianie
        /// </summary>
        public event EventHandler CheckStateChanged
        {
            add { Events.AddHandler(eventCheckStateChanged, value); }
            remove { Events.RemoveHandler(eventCheckStateChanged, value); }
        }
        #endregion

        #region Part 1


        /// <summary>
        /// W trybie design widoczny jest separator odzielający część zwijalną od niezwijalnej
        /// </summary>
        [DefaultValue(false), Category("Mode"), Description("W trybie design widoczny jest separator odzielający część zwijalną od niezwijalnej")]
        public bool ShowUncollapsibleAreaSeparatorInDesign
        {
            get
            {
                // Reflects whether the splitter is a child of this group; at run time it is false
                // and the setter does nothing.
                return DesignModeCheck.DesignMode && splitter.Parent == this;
            }
            set
            {
                if (DesignModeCheck.DesignMode)
                {
                    splitter.Parent = value ? this : (Control)null;
                }
            }
        }

        /// <summary>
        /// Jaka część wysokości grupy liczona bez nagłówka ma się nie zwijać
        /// </summary>
        [Category("Mode"), Description("Jaka część wysokości grupy liczona bez nagłówka ma się nie zwijać)")]
        public virtual int UncollapsibleAreaHeight
        {
            get
            {
                return uncollapsibleAreaHeight;
            }
            set
            {
                // Values outside the range accepted by IsCollapsingSplitter are dropped, leaving
                // the old height.
                if (IsCollapsingSplitter(value))
                {
                    uncollapsibleAreaHeight = value;

                    if (DesignModeCheck.DesignMode)
                    {
                        splitter.Height = uncollapsibleAreaHeight;
                    }
                }
            }
        }

        /// <summary>
        /// Czy wydzielać niestandardową część niezwijalną grupy
        /// </summary>
        [DesignOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Category("Mode"), Description("Czy wydzielać niestandardową część niezwijalną grupy")]
        public bool SeparateExtraordinaryUncollapsibleArea
        {
            get
            {
                // True whenever the area differs from the default. Setting true shows the
                // separator and asks for half the height. Example: Height 200 gives 100, which the
                // range check keeps when the caption is at most 100.
                return uncollapsibleAreaHeight != defaultUncollapsibleAreaHeight;
            }
            set
            {
                if (value)
                {
                    ShowUncollapsibleAreaSeparatorInDesign = true;
                    UncollapsibleAreaHeight = Height / 2;
                }
                else
                {
                    UncollapsibleAreaHeight = defaultUncollapsibleAreaHeight;
                }
            }
        }

        /// <summary>
        /// Czy część niezwijalna zawsze ma się znajdować na dole
        /// </summary>
        [DefaultValue(true), Category("Mode"), Description("Czy część niezwijalna zawsze ma się znajdować na dole")]
        public bool UncollapsibleAreaAlwaysAtTheBottom
        {
            get { return uncollapsibleAreaAlwaysAtTheBottom; }
            set
            {
                uncollapsibleAreaAlwaysAtTheBottom = value;
                // The dock stays at the bottom unless the area is not pinned and the group rolls
                // upward.
                ChangeDockBottomValue(value || TopDownCollapse);
            }
        }
        #endregion
        #region Locked

        /// <summary>
        /// Wartość CheckBoxa w nagłówku grupy
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public object EditValue
        {
            get
            {
                // Returns the boxed int 0 without a check group.
                return CheckGroup ? checkBox.EditValue : 0;
            }
            set
            {
                if (CheckGroup) checkBox.EditValue = value;
            }
        }

        private static readonly object eventEditValueChanged = new object();

        /// <summary>
        /// Zmiana wartości CheckBoxa w nagłówku grupy
        /// </summary>
        public event EventHandler EditValueChanged
        {
            add { Events.AddHandler(eventEditValueChanged, value); }
            remove { Events.RemoveHandler(eventEditValueChanged, value); }
        }

        protected internal new int GetTextTopLine()
        {
            // These four methods expose the base text-line helpers to this assembly and to
            // subclasses.
            return base.GetTextTopLine();
        }

        protected internal new int GetTextLeftLine()
        {
            return base.GetTextLeftLine();
        }

        protected internal new int GetTextRightLine()
        {
            return base.GetTextRightLine();
        }

        protected internal new int GetTextBottomLine()
        {
            return base.GetTextBottomLine();
        }

        bool IAdvancedLayoutContainer.Locked
        {
            get
            {
                // A layout container treats the group as locked while a collapse is in progress.
                return IsCollapsing;
            }
        }

        event EventHandler IAdvancedLayoutContainer.RefreshBounds
        {
            add
            {
                // Containers refresh after each finished roll in either direction.
                Collapsed += value;
                Expanded += value;
            }
            remove
            {
                Collapsed -= value;
                Expanded -= value;
            }
        }

        Rectangle IAdvancedLayoutContainer.Bounds
        {
            set
            {
                // A container's new bounds update the natural height unless a roll or an enlarge
                // is running. After a finished collapse the position panel moves along, but keeps
                // its stored expanded height while collapsed, and OnSizeChanged puts the group
                // back to its collapsed height.
                if (!blockExpandedHeightChange && !boundsChangeSuspended)
                {
                    realHeight = value.Height;
                }
                Bounds = value;
                if (collapseCompleted)
                {
                    int height = value.Height;
                    if (isCollapsed)
                    {
                        height = positionPanel.Height;
                    }
                    positionPanel.Bounds = value;
                    positionPanel.Height = height;
                }
            }
        }

        /// <summary>
        /// Element implementuje ILockable
        /// </summary>
        bool Contracts2.ILockable.Locked
        {
            get
            {
                return locked;
            }
            set
            {
                // A locked group cannot be selected or receive user mouse handling.
                locked = value;
                SetStyle(ControlStyles.Selectable, !locked);
                SetStyle(ControlStyles.UserMouse, !locked);
            }
        }

        private static readonly object eventAfterEditValueChanged = new object();

        /// <summary>
        /// Po zmianie wartości CheckBoxa w nagłówku grupy
        /// </summary>
        public event EventHandler AfterEditValueChanged
        {
            add { Events.AddHandler(eventAfterEditValueChanged, value); }
            remove { Events.RemoveHandler(eventAfterEditValueChanged, value); }
        }

        /// <summary>
        /// Public so callers outside the class can raise it; AfterBindGroupControlsTo raises it
        /// last.
        /// </summary>
        public void OnAfterEditValueChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[eventAfterEditValueChanged];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Czy wyłączać TabStop kontrolek ukrytych po zwinięciu grupy
        /// </summary>
        [Browsable(false), DefaultValue(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool TabStopHandling
        {
            get { return tabStopHandling; }
            set { tabStopHandling = value; }
        }

        private void DisableTabStops(Control control)
        {
            // Records only controls whose TabStop was on, and attaches the change handler to the
            // whole subtree so a tab stop turned on again while hidden is switched off and
            // recorded.
            if (!TabStopHandling)
                return;
            if (control.GetTabStop())
            {
                tabStopDisabledControls.Add(control);
                control.SetTabStop(false);
            }
            control.TabStopChanged += HiddenControlTabStopChanged;
            foreach (Control child in control.Controls)
            {
                DisableTabStops(child);
            }
        }

        private void HiddenControlTabStopChanged(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            // A tab stop turned on while hidden is switched off and remembered; one turned off is
            // forgotten, so it is not restored later.
            if (control.GetTabStop())
            {
                tabStopDisabledControls.AddIfNotContains(control);
                control.SetTabStop(false);
            }
            else
            {
                tabStopDisabledControls.RemoveIfContains(control);
            }
        }

        private void RestoreTabStops()
        {
            // Detaches from the hidden subtree and re-enables each recorded tab stop; the list is
            // cleared at the start of the next finished collapse.
            foreach (Control item in controlUncollapsibleHidden)
            {
                DetachTabStopChanged(item);
            }
            foreach (Control item in tabStopDisabledControls)
            {
                item.SetTabStop(true);
            }
        }

        private void DetachTabStopChanged(Control control)
        {
            control.TabStopChanged -= HiddenControlTabStopChanged;
            foreach (Control child in control.Controls)
            {
                DetachTabStopChanged(child);
            }
        }

        private static readonly object eventRefreshFiltering = new object();

        event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
        {
            add { Events.AddHandler(eventRefreshFiltering, value); }
            remove { Events.RemoveHandler(eventRefreshFiltering, value); }
        }

        internal void RaiseRefreshFiltering()
        {
            // Raised from AfterBindGroupControlsTo after the header check changes.
            EventHandler<RefreshFilteringEventArgs> handler = (EventHandler<RefreshFilteringEventArgs>)Events[eventRefreshFiltering];
            if (handler != null)
            {
                handler(this, RefreshFilteringEventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes from sibling groups and the flow panel parent, so their events no
            // longer reach this group, and disposes the internal controls, the button's tooltip
            // controller and the timer.
            if (disposing)
            {
                if (positionPanel != null && positionPanel.Parent == null)
                {
                    positionPanel.DisposeIfNotNull();
                }
                bindingEnforcer.Dispose();
                foreach (OpGroup item in otherOpGroups)
                {
                    item.Collapsed -= ItemCollapsed;
                    item.Expanding -= ItemExpanding;
                    item.AfterVisibleChanged -= ItemAfterVisibleChanged;
                }
                otherOpGroups.Clear();
                if (collapseButton != null)
                {
                    collapseButton.ToolTipController.DisposeIfNotNull();
                    collapseButton.Dispose();
                }
                contentPanel.DisposeIfNotNull();
                positionPanel.DisposeIfNotNull();
                checkBox.DisposeIfNotNull();
                parentForm = null;
                if (timer != null)
                {
                    timer.Dispose();
                }
                if (flowLayoutPanelParent != null)
                {
                    flowLayoutPanelParent.ClientSizeChanged -= FlowLayoutPanelParentClientSizeChanged;
                }
            }
            base.Dispose(disposing);
        }

        public bool ChildIsFilterElementControl(Control control)
        {
            // Every child except the header check box takes part in filtering.
            return control != checkBox;
        }

        private void InitializeComponent()
        {
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        bool IEditValueView.Visible
        {
            // The explicit interface members map straight to the control's own Visible and Name.
            get => Visible;
        }

        string Optima.Common.INamedValue.Name
        {
            get => Name;
        }

        /// <summary>
        /// Keeps the placeholder invisible whenever anything shows it.
        /// </summary>
        private void PositionPanelVisibleChanged(object sender, EventArgs e) => positionPanel.Visible = false;

        private void OpGroupButtonClick(object sender, EventArgs e)
        {
            // Ignored while an animation runs; otherwise starts a user-called animated roll.
            if (!timer.Enabled)
                CollapsingChange(true, true);
        }

        /// <summary>
        /// The button's own size and location changes bring it back to its caption-based size and
        /// place.
        /// </summary>
        private void ButtonSizeChanged(object sender, EventArgs e) => ReloadButtonSize();

        private void ButtonLocationChanged(object sender, EventArgs e) => ReloadButtonLocation();

        #endregion
    }
}
