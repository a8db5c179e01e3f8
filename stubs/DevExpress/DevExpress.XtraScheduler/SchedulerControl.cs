// Stands in for DevExpress.XtraScheduler.SchedulerControl, its views, options, inner control and DateNavigator: the control
// lists the appointments of the active view's days (a ListView); the views and options keep what the code sets.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Schedule;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.Native;

namespace DevExpress.XtraScheduler
{
    public enum SchedulerViewType { Day, Week, Month, Timeline, WorkWeek, Gantt, FullWeek, Year, Agenda }

    public class CustomDrawObjectEventArgs : EventArgs
    {
        public CustomDrawObjectEventArgs(object objectInfo, Rectangle bounds) { ObjectInfo = objectInfo; Bounds = bounds; }
        public object ObjectInfo { get; }
        public Rectangle Bounds { get; }
        public bool Handled { get; set; }
        public Graphics Graphics { get; set; }
    }
    public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);

    #region options
    public class SchedulerNotificationOptions : BaseOptions { }
    public class SchedulerOptionsCustomization : BaseOptions
    {
        public UsedAppointmentType AllowAppointmentCreate { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowAppointmentEdit { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowAppointmentDelete { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowAppointmentDrag { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowAppointmentResize { get; set; } = UsedAppointmentType.All;
        public UsedAppointmentType AllowAppointmentCopy { get; set; } = UsedAppointmentType.All;
        public bool AllowAppointmentMultiSelect { get; set; } = true;
        public bool AllowInplaceEditor { get; set; } = true;
        public AllowDisplayAppointmentForm AllowDisplayAppointmentForm { get; set; }
    }
    public enum UsedAppointmentType { None, Recurring, NonRecurring, All, Custom }
    public enum AllowDisplayAppointmentForm { Auto, Never, Always }
    public class SchedulerOptionsBehaviorBase : BaseOptions
    {
        public bool ShowRemindersForm { get; set; } = true;
        public bool SelectOnRightClick { get; set; }
    }
    public class SchedulerOptionsBehavior : SchedulerOptionsBehaviorBase { }
    public class SchedulerNavigationButtonOptions : BaseOptions { public NavigationButtonVisibility Visibility { get; set; } }
    public enum NavigationButtonVisibility { Auto, Always, Never }
    public class SchedulerResourceHeaderOptions : BaseOptions { public int Height { get; set; } public bool RotateCaption { get; set; } = true; }
    public class SchedulerOptionsViewBase : BaseOptions
    {
        private SchedulerNavigationButtonOptions navigationButtonOptions = new SchedulerNavigationButtonOptions();
        private SchedulerResourceHeaderOptions resourceHeaderOptions = new SchedulerResourceHeaderOptions();
        public SchedulerNavigationButtonOptions NavigationButtons => navigationButtonOptions;
        public SchedulerResourceHeaderOptions ResourceHeaders => resourceHeaderOptions;
        public bool ShowOnlyResourceAppointments { get; set; }
        public FirstDayOfWeek FirstDayOfWeek { get; set; }
        protected void SubscribeNavigationButtonOptionsEvents() { if (navigationButtonOptions != null) navigationButtonOptions.Changed += OnSubOptionsChanged; }
        protected void UnsubscribeNavigationButtonOptionsEvents() { if (navigationButtonOptions != null) navigationButtonOptions.Changed -= OnSubOptionsChanged; }
        protected void SubscribeResourceHeaderOptionsEvents() { if (resourceHeaderOptions != null) resourceHeaderOptions.Changed += OnSubOptionsChanged; }
        protected void UnsubscribeResourceHeaderOptionsEvents() { if (resourceHeaderOptions != null) resourceHeaderOptions.Changed -= OnSubOptionsChanged; }
        private void OnSubOptionsChanged(object sender, BaseOptionChangedEventArgs e) => OnChanged(e);
    }
    public enum FirstDayOfWeek { System, Sunday, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }
    public class SchedulerOptionsView : SchedulerOptionsViewBase { }
    public class SchedulerOptionsPrint : BaseOptions { public bool PrintAllAppointments { get; set; } }
    public class SchedulerOptionsLayout : OptionsLayoutBase { }
    #endregion

    #region views
    public class BaseViewAppearance
    {
        public AppearanceObject Appointment { get; } = new AppearanceObject();
        public AppearanceObject HeaderCaption { get; } = new AppearanceObject();
        public AppearanceObject Selection { get; } = new AppearanceObject();
    }
    public class MonthViewAppearance : BaseViewAppearance
    {
        public AppearanceObject CellHeaderCaption { get; } = new AppearanceObject();
        public AppearanceObject TodayCellHeaderCaption { get; } = new AppearanceObject();
    }

    /// <summary>A way of showing the scheduler's days (day, week, month...): which days the list shows.</summary>
    public abstract class SchedulerViewBase : IInnerSchedulerViewOwner
    {
        private InnerSchedulerViewBase innerView;
        private BaseViewAppearance appearance;
        protected SchedulerViewBase(SchedulerControl control) { Control = control; }
        public SchedulerControl Control { get; }
        public abstract SchedulerViewType Type { get; }
        public bool Enabled { get; set; } = true;
        public string DisplayName { get; set; }
        public string MenuCaption { get; set; }
        public BaseViewAppearance Appearance => appearance ?? (appearance = CreateAppearance());
        public InnerSchedulerViewBase InnerView => innerView ?? (innerView = CreateInnerView());
        protected virtual InnerSchedulerViewBase CreateInnerView() => null;
        protected virtual BaseViewAppearance CreateAppearance() => new BaseViewAppearance();
        /// <summary>How many days the view shows from the scheduler's start.</summary>
        protected internal virtual int DayCount => 1;
        public TimeInterval GetVisibleIntervals() => new TimeInterval(Control.Start.Date, Control.Start.Date.AddDays(DayCount));
        public void SelectAppointment(Appointment apt) => Control.SelectAppointmentCore(apt);
        public void AddAppointmentSelection(Appointment apt) => Control.SelectAppointmentCore(apt, true);
        /// <summary>
        /// This does nothing here, so no time interval becomes selected. In DevExpress this call
        /// selects the given interval and resource.
        /// </summary>
        public void SetSelection(TimeInterval interval, Resource resource) { }
        public void LayoutChanged() => Control.RefreshList();
    }

    public class DayView : SchedulerViewBase
    {
        public DayView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type => SchedulerViewType.Day;
        public int DayCountValue { get; set; } = 1;
        protected internal override int DayCount => Math.Max(1, DayCountValue);
        public bool ShowWorkTimeOnly { get; set; }
        public TimeSpan TopRowTime { get; set; }
    }
    public class WorkWeekView : DayView
    {
        public WorkWeekView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type => SchedulerViewType.WorkWeek;
        /// <summary>
        /// Always the five days counted from Start. WorkDays and the day of the week are ignored,
        /// whereas the DevExpress WorkWeekView shows the work days of the week that contains Start.
        /// </summary>
        protected internal override int DayCount => 5;
    }
    public class FullWeekView : DayView
    {
        public FullWeekView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type => SchedulerViewType.FullWeek;
        protected internal override int DayCount => 7;
    }
    public class WeekView : SchedulerViewBase
    {
        public WeekView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type => SchedulerViewType.Week;
        /// <summary>
        /// Seven days counted from Start, not aligned to the start of the week or to
        /// OptionsView.FirstDayOfWeek, unlike the DevExpress WeekView.
        /// </summary>
        protected internal override int DayCount => 7;
    }
    public class MonthView : WeekView
    {
        public MonthView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type => SchedulerViewType.Month;
        /// <summary>
        /// Always 35 days, so WeekCount has no effect. The DevExpress MonthView shows WeekCount
        /// weeks.
        /// </summary>
        protected internal override int DayCount => 35;
        protected override BaseViewAppearance CreateAppearance() => new MonthViewAppearance();
        public int WeekCount { get; set; } = 5;
    }
    public class TimelineView : SchedulerViewBase
    {
        public TimelineView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type => SchedulerViewType.Timeline;
        protected internal override int DayCount => 10;
    }
    public class GanttView : TimelineView
    {
        public GanttView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type => SchedulerViewType.Gantt;
    }
    public class AgendaView : SchedulerViewBase
    {
        public AgendaView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type => SchedulerViewType.Agenda;
        protected internal override int DayCount => 7;
    }
    public class YearView : SchedulerViewBase
    {
        public YearView(SchedulerControl control) : base(control) { }
        public override SchedulerViewType Type => SchedulerViewType.Year;
        protected internal override int DayCount => 365;
    }

    public class DayViewProperties : IDayViewProperties { }
    public class WorkWeekViewProperties : DayViewProperties, IWorkWeekViewProperties { }
    public class FullWeekViewProperties : WorkWeekViewProperties, IFullWeekViewProperties { }
    public class WeekViewProperties : IWeekViewProperties { }
    public class MonthViewProperties : WeekViewProperties, IMonthViewProperties { }
    public class TimelineViewProperties : ITimelineViewProperties { }

    /// <summary>The views a scheduler offers; CreateViews registers them.</summary>
    public class SchedulerViewRepositoryBase
    {
        private readonly List<SchedulerViewBase> views = new List<SchedulerViewBase>();
        public IList<SchedulerViewBase> Views => views;
        protected void RegisterView(SchedulerViewBase view) { views.RemoveAll(v => v.Type == view.Type); views.Add(view); }
        protected virtual void CreateViews(InnerSchedulerControl control) { }
        internal void Create(InnerSchedulerControl control) => CreateViews(control);
        public SchedulerViewBase GetView(SchedulerViewType type) => views.FirstOrDefault(v => v.Type == type);
    }
    public class SchedulerViewRepository : SchedulerViewRepositoryBase
    {
        protected override void CreateViews(InnerSchedulerControl control)
        {
            var sc = (SchedulerControl)control.Owner;
            RegisterView(new DayView(sc)); RegisterView(new WorkWeekView(sc)); RegisterView(new FullWeekView(sc)); RegisterView(new WeekView(sc));
            RegisterView(new MonthView(sc)); RegisterView(new TimelineView(sc)); RegisterView(new GanttView(sc)); RegisterView(new AgendaView(sc));
        }
    }
    #endregion

    /// <summary>The scheduler: lists the appointments of the active view's days; the selection follows the list.</summary>
    public class SchedulerControl : Panel, IInnerSchedulerControlOwner, ISupportInitialize
    {
        private static readonly object customDrawDayHeader = new object(), selectionChanged = new object(), activeViewChanged = new object(), visibleIntervalChanged = new object(), appointmentDoubleClick = new object();
        private readonly ListView list;
        private readonly WinFormsInnerSchedulerControl innerControl;
        private SchedulerOptionsPrint optionsPrint;
        private OptionsLayoutBase optionsLayout;
        private SchedulerStorage storage;
        private DateTime start = DateTime.Today;
        private SchedulerViewType activeViewType = SchedulerViewType.Day;
        private bool updatingSelection;

        public SchedulerControl() : this(null) { }
        public SchedulerControl(SchedulerStorage storage)
        {
            // Instead of the DevExpress time grid, the stub shows the scheduler as a ListView.
            // Each visible day gets a bold header row, followed by one row per appointment with
            // its start, end and subject.
            list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, HideSelection = false };
            list.Columns.Add("Start", 130); list.Columns.Add("End", 130); list.Columns.Add("Subject", 300);
            list.SelectedIndexChanged += (s, e) => { if (!updatingSelection) OnSelectionChanged(); };
            // A double-click only raises AppointmentDoubleClick. No appointment edit form ever
            // opens, and OptionsCustomization.AllowDisplayAppointmentForm and the other Allow
            // settings are stored but never read, unlike DevExpress, which opens the edit form
            // when a user double-clicks an appointment.
            list.DoubleClick += (s, e) => (Events[appointmentDoubleClick] as EventHandler)?.Invoke(this, EventArgs.Empty);
            list.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(list);
            WorkDays = new WorkDaysCollection();
            WorkDays.Changed += (s, e) => RefreshList();
            innerControl = CreateInnerControl();
            innerControl.Initialize();
            optionsPrint = new SchedulerOptionsPrint();
            Initialize(storage);
        }

        protected virtual WinFormsInnerSchedulerControl CreateInnerControl() => new WinFormsInnerSchedulerControl(this);
        protected virtual OptionsLayoutBase CreateOptionsLayout() => new SchedulerOptionsLayout();

        /// <summary>Attaches the storage (the list follows its appointments).</summary>
        protected virtual void Initialize(ISchedulerStorage storage) => Storage = storage as SchedulerStorage;

        [Browsable(false)] public InnerSchedulerControl InnerControl => innerControl;
        public SchedulerOptionsCustomization OptionsCustomization => innerControl.OptionsCustomization;
        public SchedulerOptionsBehaviorBase OptionsBehavior => innerControl.OptionsBehavior;
        public SchedulerOptionsViewBase OptionsView => innerControl.OptionsView;
        public SchedulerOptionsPrint OptionsPrint => optionsPrint;
        public OptionsLayoutBase OptionsLayout => optionsLayout ?? (optionsLayout = CreateOptionsLayout());
        public WorkDaysCollection WorkDays { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public TimeInterval LimitInterval { get; set; } = new TimeInterval(DateTime.MinValue, DateTime.MaxValue);
        public SchedulerGroupType GroupType { get; set; }

        public SchedulerStorage Storage
        {
            get => storage;
            set
            {
                if (storage != null) storage.AppointmentsChanged -= OnStorageChanged;
                storage = value;
                if (storage != null) storage.AppointmentsChanged += OnStorageChanged;
                RefreshList();
            }
        }
        private void OnStorageChanged(object sender, EventArgs e) => RefreshList();

        public DateTime Start
        {
            get => start;
            set { if (start == value) return; start = value; RefreshList(); (Events[visibleIntervalChanged] as EventHandler)?.Invoke(this, EventArgs.Empty); }
        }

        public SchedulerViewRepositoryBase Views => innerControl.ViewRepository;
        public DayView DayView => (DayView)Views.GetView(SchedulerViewType.Day);
        public WorkWeekView WorkWeekView => (WorkWeekView)Views.GetView(SchedulerViewType.WorkWeek);
        public WeekView WeekView => (WeekView)Views.GetView(SchedulerViewType.Week);
        public MonthView MonthView => (MonthView)Views.GetView(SchedulerViewType.Month);
        public TimelineView TimelineView => (TimelineView)Views.GetView(SchedulerViewType.Timeline);
        public SchedulerViewType ActiveViewType
        {
            get => activeViewType;
            set { activeViewType = value; RefreshList(); (Events[activeViewChanged] as EventHandler)?.Invoke(this, EventArgs.Empty); }
        }
        public SchedulerViewBase ActiveView => Views.GetView(activeViewType) ?? Views.Views.FirstOrDefault();

        /// <summary>The appointments selected in the list.</summary>
        public AppointmentBaseCollection SelectedAppointments => new AppointmentBaseCollection(list.SelectedItems.Cast<ListViewItem>().Select(i => (Appointment)i.Tag));

        public event CustomDrawObjectEventHandler CustomDrawDayHeader { add => Events.AddHandler(customDrawDayHeader, value); remove => Events.RemoveHandler(customDrawDayHeader, value); }
        public event EventHandler SelectionChanged { add => Events.AddHandler(selectionChanged, value); remove => Events.RemoveHandler(selectionChanged, value); }
        public event EventHandler ActiveViewChanged { add => Events.AddHandler(activeViewChanged, value); remove => Events.RemoveHandler(activeViewChanged, value); }
        public event EventHandler VisibleIntervalChanged { add => Events.AddHandler(visibleIntervalChanged, value); remove => Events.RemoveHandler(visibleIntervalChanged, value); }
        public event EventHandler AppointmentDoubleClick { add => Events.AddHandler(appointmentDoubleClick, value); remove => Events.RemoveHandler(appointmentDoubleClick, value); }
        protected virtual void RaiseCustomDrawDayHeader(CustomDrawObjectEventArgs e) => (Events[customDrawDayHeader] as CustomDrawObjectEventHandler)?.Invoke(this, e);
        protected virtual void OnSelectionChanged() => (Events[selectionChanged] as EventHandler)?.Invoke(this, EventArgs.Empty);

        /// <summary>Fills the list: a header line per day (as CustomDrawDayHeader sets its caption), then the day's appointments.</summary>
        internal void RefreshList()
        {
            if (list == null || IsDisposed) return;
            SchedulerViewBase view = ActiveView;
            int days = view?.DayCount ?? 1;
            list.BeginUpdate();
            list.Items.Clear();
            for (int d = 0; d < days; d++)
            {
                DateTime day = start.Date.AddDays(d);
                var header = new DayHeader(new TimeInterval(day, day.AddDays(1))) { Caption = day.ToLongDateString() };
                // Handlers get Rectangle.Empty and a null Graphics, and Handled is ignored. Only a
                // Caption the handler changes on the DayHeader has any effect, since it becomes
                // the text of the header row. In DevExpress this event lets handlers draw the
                // header themselves.
                RaiseCustomDrawDayHeader(new CustomDrawObjectEventArgs(header, Rectangle.Empty));
                var hi = new ListViewItem(header.Caption) { Font = new Font(list.Font, FontStyle.Bold), BackColor = WorkDays.IsWorkDay(day) ? list.BackColor : SystemColors.Control };
                hi.SubItems.Add(string.Empty); hi.SubItems.Add(string.Empty);
                list.Items.Add(hi);
                if (storage == null) continue;
                foreach (Appointment apt in storage.GetAppointments(header.Interval, true))
                {
                    // An appointment that starts before the first visible day is listed only under
                    // that first day. Every other appointment appears only under the day it starts
                    // on, even when it spans several days.
                    if (apt.Start.Date != day && !(d == 0 && apt.Start < day)) continue;
                    var item = new ListViewItem(apt.Start.ToString("g")) { Tag = apt };
                    item.SubItems.Add(apt.End.ToString("g"));
                    item.SubItems.Add(apt.Subject ?? string.Empty);
                    list.Items.Add(item);
                }
            }
            list.EndUpdate();
        }

        internal void SelectAppointmentCore(Appointment apt, bool add = false)
        {
            updatingSelection = true;
            try
            {
                if (!add) list.SelectedItems.Clear();
                ListViewItem item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Tag == apt);
                if (item == null && apt != null) { Start = apt.Start.Date; item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Tag == apt); }
                if (item != null) { item.Selected = true; item.EnsureVisible(); }
            }
            finally { updatingSelection = false; }
            OnSelectionChanged();
        }

        private void MoveSelection(int step)
        {
            var appts = list.Items.Cast<ListViewItem>().Where(i => i.Tag is Appointment).ToList();
            if (appts.Count == 0) return;
            int current = list.SelectedItems.Count > 0 ? appts.IndexOf(list.SelectedItems[0]) : -1;
            int next = current + step;
            if (next < 0 || next >= appts.Count) throw new InvalidOperationException("No appointment in that direction.");
            SelectAppointmentCore((Appointment)appts[next].Tag);
        }
        public void SelectNextAppointment() => MoveSelection(1);
        public void SelectPrevAppointment() => MoveSelection(-1);
        public void GoToDate(DateTime date) => Start = date;
        public void GoToToday() => Start = DateTime.Today;
        public void RefreshData() => storage?.RefreshData();

        #region layout
        /// <summary>
        /// The layout is one line of text, the view type and Start in round-trip form joined by
        /// ';', not the XML that the DevExpress layout methods write. SaveLayoutToXml and
        /// RestoreLayoutFromXml use this same text format, so layouts saved by DevExpress cannot be
        /// restored here.
        /// </summary>
        public void SaveLayoutToStream(Stream stream) { var w = new StreamWriter(stream); w.Write(activeViewType + ";" + start.ToString("o")); w.Flush(); }
        public void RestoreLayoutFromStream(Stream stream)
        {
            string[] parts = new StreamReader(stream).ReadToEnd().Split(';');
            if (parts.Length > 0 && Enum.TryParse(parts[0], out SchedulerViewType t) && OnAllowSerializationProperty(OptionsLayout, "ActiveViewType", 0)) ActiveViewType = t;
            if (parts.Length > 1 && DateTime.TryParse(parts[1], null, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime s) && OnAllowSerializationProperty(OptionsLayout, "Start", 0)) Start = s;
        }
        public void SaveLayoutToXml(string path) { using (var f = File.Create(path)) SaveLayoutToStream(f); }
        public void RestoreLayoutFromXml(string path) { using (var f = File.OpenRead(path)) RestoreLayoutFromStream(f); }
        /// <summary>Whether a property is saved and restored with the layout.</summary>
        protected virtual bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id) => true;
        #endregion

        SchedulerOptionsBehaviorBase IInnerSchedulerControlOwner.CreateOptionsBehavior() => new SchedulerOptionsBehavior();
        SchedulerOptionsViewBase IInnerSchedulerControlOwner.CreateOptionsView() => new SchedulerOptionsView();
        SchedulerViewRepositoryBase IInnerSchedulerControlOwner.CreateViewRepository() => new SchedulerViewRepository();

        public void BeginInit() { }
        public void EndInit() => RefreshList();
        public void BeginUpdate() => list.BeginUpdate();
        public void EndUpdate() => list.EndUpdate();
    }

    public enum SchedulerGroupType { None, Date, Resource }

    /// <summary>A month calendar the scheduler's dates are picked in.</summary>
    public class DateNavigator : MonthCalendar
    {
        public DateNavigator() { LookAndFeel = new UserLookAndFeel(this); Init(); }
        protected virtual void Init() { }
        public UserLookAndFeel LookAndFeel { get; }
        /// <summary>
        /// The setting is only stored. Since the calendar is a plain MonthCalendar, no dates are
        /// bolded, unlike the DevExpress DateNavigator, which bolds dates that have appointments
        /// when this is true.
        /// </summary>
        public bool BoldAppointmentDates { get; set; } = true;
        public SchedulerControl SchedulerControl { get; set; }
        public DateTime DateTime { get => SelectionStart; set => SetDate(value); }
        protected DateTime GetStartDate() => GetDisplayRange(false).Start;
        protected DateTime GetEndDate() => GetDisplayRange(false).End;
        public DateTime StartDate => GetStartDate();
        public DateTime EndDate => GetEndDate();
        protected override void OnDateChanged(DateRangeEventArgs drevent)
        {
            base.OnDateChanged(drevent);
            if (SchedulerControl != null) SchedulerControl.Start = drevent.Start;
        }
    }
}

namespace DevExpress.XtraScheduler.Native
{
    public interface IInnerSchedulerControlOwner
    {
        SchedulerOptionsBehaviorBase CreateOptionsBehavior();
        SchedulerOptionsViewBase CreateOptionsView();
        SchedulerViewRepositoryBase CreateViewRepository();
    }
    public interface IInnerSchedulerViewOwner { }
    public interface IDayViewProperties { }
    public interface IWorkWeekViewProperties : IDayViewProperties { }
    public interface IFullWeekViewProperties : IWorkWeekViewProperties { }
    public interface IWeekViewProperties { }
    public interface IMonthViewProperties : IWeekViewProperties { }
    public interface ITimelineViewProperties { }

    /// <summary>The scheduler's options and views, created through its owner.</summary>
    public class InnerSchedulerControl
    {
        private SchedulerOptionsCustomization optionsCustomization;
        public InnerSchedulerControl(IInnerSchedulerControlOwner owner) { Owner = owner; }
        public IInnerSchedulerControlOwner Owner { get; }
        public SchedulerOptionsCustomization OptionsCustomization => optionsCustomization;
        public SchedulerOptionsBehaviorBase OptionsBehavior { get; private set; }
        public SchedulerOptionsViewBase OptionsView { get; private set; }
        public SchedulerViewRepositoryBase ViewRepository { get; private set; }
        public virtual void Initialize()
        {
            optionsCustomization = new SchedulerOptionsCustomization();
            SubscribeOptionsCustomizationEvents();
            OptionsBehavior = Owner.CreateOptionsBehavior();
            OptionsView = Owner.CreateOptionsView();
            ViewRepository = Owner.CreateViewRepository();
            ViewRepository.Create(this);
        }
        public event EventHandler OptionsChanged;
        protected void SubscribeOptionsCustomizationEvents() { if (optionsCustomization != null) optionsCustomization.Changed += OnOptionsChanged; }
        protected void UnsubscribeOptionsCustomizationEvents() { if (optionsCustomization != null) optionsCustomization.Changed -= OnOptionsChanged; }
        private void OnOptionsChanged(object sender, BaseOptionChangedEventArgs e) => OptionsChanged?.Invoke(this, EventArgs.Empty);
    }
    public class WinFormsInnerSchedulerControl : InnerSchedulerControl
    {
        public WinFormsInnerSchedulerControl(IInnerSchedulerControlOwner owner) : base(owner) { }
    }

    /// <summary>The layout part of a view.</summary>
    public class InnerSchedulerViewBase
    {
        public InnerSchedulerViewBase(IInnerSchedulerViewOwner owner) { Owner = owner; }
        public IInnerSchedulerViewOwner Owner { get; }
    }
    public class InnerDayView : InnerSchedulerViewBase { public InnerDayView(IInnerSchedulerViewOwner owner, IDayViewProperties properties) : base(owner) { Properties = properties; } public IDayViewProperties Properties { get; } }
    public class InnerWorkWeekView : InnerDayView { public InnerWorkWeekView(IInnerSchedulerViewOwner owner, IWorkWeekViewProperties properties) : base(owner, properties) { } }
    public class InnerFullWeekView : InnerWorkWeekView { public InnerFullWeekView(IInnerSchedulerViewOwner owner, IFullWeekViewProperties properties) : base(owner, properties) { } }
    public class InnerWeekView : InnerSchedulerViewBase { public InnerWeekView(IInnerSchedulerViewOwner owner, IWeekViewProperties properties) : base(owner) { } }
    public class InnerMonthView : InnerWeekView { public InnerMonthView(IInnerSchedulerViewOwner owner, IMonthViewProperties properties) : base(owner, properties) { } }
    public class InnerTimelineView : InnerSchedulerViewBase { public InnerTimelineView(IInnerSchedulerViewOwner owner, ITimelineViewProperties properties) : base(owner) { } }
    public class WinInnerTimelineView : InnerTimelineView { public WinInnerTimelineView(IInnerSchedulerViewOwner owner, ITimelineViewProperties properties) : base(owner, properties) { } }
}

namespace DevExpress.XtraScheduler.Drawing
{
    /// <summary>The header of one day (its caption may be changed by CustomDrawDayHeader handlers).</summary>
    public class DayHeader
    {
        public DayHeader(TimeInterval interval) { Interval = interval; }
        public TimeInterval Interval { get; }
        public string Caption { get; set; }
        public Rectangle Bounds { get; set; }
    }
}

namespace DevExpress.XtraScheduler.Commands
{
    public enum SchedulerCommandId { None, NavigateViewBackward, NavigateViewForward, GotoToday, SwitchToDayView, SwitchToWeekView, SwitchToMonthView, NewAppointment, EditAppointment, DeleteAppointment }
}

namespace DevExpress.XtraScheduler.UI
{
    /// <summary>A checked list of the scheduler's resources.</summary>
    public class ResourcesCheckedListBoxControl : DevExpress.XtraEditors.CheckedListBoxControl
    {
        /// <summary>Set while the code checks items itself.</summary>
        protected bool IsInAutoCheckMode { get; set; }
        /// <summary>
        /// Linking a scheduler fills nothing here; the list starts empty. The DevExpress control
        /// lists the scheduler's resources as checkable items.
        /// </summary>
        public SchedulerControl SchedulerControl { get; set; }
    }
}

namespace DevExpress.XtraScheduler.Printing { internal static class PrintingNamespace { } }
namespace DevExpress.XtraScheduler.Localization { internal static class LocalizationNamespace { } }
namespace DevExpress.XtraScheduler.DragDrop { internal static class DragDropNamespace { } }
