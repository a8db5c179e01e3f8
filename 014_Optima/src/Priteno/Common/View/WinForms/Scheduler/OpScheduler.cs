/*
 * Extends the DevExpress scheduler control with holiday names in day headers, a link to an
 * external date control that sets the first visible date, default-settings persistence, a
 * read-only flag and copy/paste of appointment data driven by events. Options objects, the view
 * repository and the inner control come from factory methods, and the explicit interface members
 * route to those factories. Initialize swaps in the print options by reflection. Copy/paste keeps
 * one piece of state, _copyPasteAppointmentData: Ctrl+C or the copy menu item stores whatever the
 * CopyAppointmentsData handler returns, and paste stays disabled until that value exists.
 * Appointment navigation searches storage within a time range, optionally filtered by the
 * ResourcesIds list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Schedule;
using DevExpress.Utils;
using DevExpress.Utils.Commands;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Localization;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Commands;
using DevExpress.XtraScheduler.DragDrop;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.Localization;
using DevExpress.XtraScheduler.Native;
using DevExpress.XtraScheduler.Printing;
using Localization=DevExpress.XtraScheduler.Localization;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Scheduler.Options;
using Priteno.Common.View.WinForms.Settings.Common;
using Priteno.Common.View.WinForms.ViewResources;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;

using AllowCopyAppointmentsDataEventArgs = Optima.Common.View.WinForms.Scheduler.Events.AllowCopyAppointmentsDataEventArgs;
using AllowPasteAppointmentsDataEventArgs = Optima.Common.View.WinForms.Scheduler.Events.AllowPasteAppointmentsDataEventArgs;
using ControlSettingPersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode;
using CopyAppointmentsDataEventArgs = Optima.Common.View.WinForms.Scheduler.Events.CopyAppointmentsDataEventArgs;
using Directon = Optima.Common.View.WinForms.Scheduler.Directon;
using DrawingSuspender = Optima.Common.View.WinForms.Common.DrawingSuspender;
using IControlSettings = Optima.Common.View.WinForms.Settings.View.IControlSettings;
using IManagedByRollableControl = Optima.Common.View.WinForms.Controls.IManagedByRollableControl;
using IDateControl = Optima.Common.View.WinForms.Controls.IDateControl;
using IOpInnerSchedulerControlOwner = Optima.Common.View.WinForms.Scheduler.IOpInnerSchedulerControlOwner;
using IPersistDefaultSettings = Optima.Common.View.WinForms.Settings.View.IPersistDefaultSettings;
using IReadOnlySupport = Optima.Common.View.WinForms.Controls.IReadOnlySupport;
using ISettingVersionDependent = Optima.Common.View.WinForms.Settings.View.ISettingVersionDependent;
using LayoutHelper = Optima.Common.View.WinForms.Settings.Common.LayoutHelper;
using OpInnerScheduler = Optima.Common.View.WinForms.Scheduler.OpInnerScheduler;
using OpSchedulerViewRepository = Optima.Common.View.WinForms.Scheduler.Views.OpSchedulerViewRepository;
using PasteAppointmentsDataEventArgs = Optima.Common.View.WinForms.Scheduler.Events.PasteAppointmentsDataEventArgs;
namespace Priteno.Common.View.WinForms.Scheduler
{
  public class OpScheduler : SchedulerControl, IManagedByRollableControl, IOpInnerSchedulerControlOwner, ICommandAwareControl<SchedulerCommandId>, IPersistDefaultSettings, ISettingVersionDependent, IReadOnlySupport
  {
    #region private fields
    /// <summary>
    /// External date control whose DateTime sets Start; the DateControl setter keeps exactly one
    /// subscription to its DateTimeChanged event.
    /// </summary>
    private IDateControl _dateControl=null;
    private readonly LayoutHelper _layoutHelper;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ControlSettingPersistenceMode _persistenceMode;    
    private bool _readOnly;
    private DXMenuItem _copyAppointmentsDataMenuItem = null;
    private DXMenuItem _pasteAppointmentsDataMenuItem = null;
    /// <summary>
    /// Data returned by the last CopyAppointmentsData handler; null until a copy with a handler has
    /// run, and pasting does not clear it, so the same data can be pasted repeatedly.
    /// </summary>
    private object _copyPasteAppointmentData = null;
    #endregion

    #region constructors
    public OpScheduler()
    {
      _layoutHelper = new LayoutHelper();
      // SetDefaultValues is virtual, so an override runs here, before any derived constructor body
      // has executed.
      SetDefaultValues();
    }

    public OpScheduler(SchedulerStorage storage): base(storage)
    {
      _layoutHelper = new LayoutHelper();
      SetDefaultValues();
    }

    #endregion
    #region public 

    /// <summary>
    /// Both constructors call this: settings persistence is off unless a caller changes
    /// PersistenceMode, and holidays are loaded for the current culture.
    /// </summary>
    protected virtual void SetDefaultValues()
    {    
      PersistenceMode = ControlSettingPersistenceMode.Never;
      
      SetColorsToTheme();
    }
    #endregion

    #region Overides

    protected override void RaiseCustomDrawDayHeader(CustomDrawObjectEventArgs e)
    {
      // The caption is changed before the base raises the event, so CustomDrawDayHeader
      // subscribers already see the prefixed text.
      OnCustomDrawDayHeader(e);

      base.RaiseCustomDrawDayHeader(e);
    }

    private void OnCustomDrawDayHeader(CustomDrawObjectEventArgs a)
    {
      // Only Day and Timeline views get holiday names in their day headers.
      if (ActiveView.Type!=SchedulerViewType.Day&&ActiveView.Type!=SchedulerViewType.Timeline) return;

      DayHeader cell=a.ObjectInfo as DayHeader;
      if (cell==null) return;

      if (DateTimeFormatInfo.CurrentInfo==null) return;

      string caption=string.Empty;

      string workDayName=GetDayName(cell);
      if (!workDayName.IsNullOrEmpty()) caption=workDayName;

      // With no holiday the caption stays empty and Contains("") is true, so the header is left
      // unchanged; the same check stops a second prefix when a header is drawn again. Example:
      // holiday name "New Year" and caption "Monday" become "New Year, Monday".
      if (cell.Caption.Contains(caption)) return;

      cell.Caption=caption+", "+cell.Caption;
    }

    private string GetDayName(DayHeader cell)
    {
      // Returns the display name of the first Holiday in WorkDays whose date equals the header's
      // start date; other work day kinds are skipped, and no match gives an empty string.
      foreach (WorkDay wd in WorkDays)
      {
        if (!(wd is Holiday))
          continue;

        Holiday hh=wd as Holiday;
        if (hh.Date!=cell.Interval.Start.Date)
          continue;

        return hh.DisplayName;
      }

      return string.Empty;
    }

    protected override DevExpress.XtraScheduler.Native.WinFormsInnerSchedulerControl CreateInnerControl()
    {
     // The inner control is given this control as its owner.
     return new OpInnerScheduler(this);
    }

    protected virtual OpSchedulerViewRepository CreateViewRepository()
    {
      return new OpSchedulerViewRepository();
    }

    protected virtual SchedulerOptionsBehaviorBase CreateOptionsBehavior()
    {
      return new OpSchedulerOptionsBehavior();
    }

    protected virtual SchedulerOptionsViewBase CreateOptionsView()
    {
      return new OpSchedulerOptionsView();
    }

    protected override OptionsLayoutBase CreateOptionsLayout()
    {
      return new OpSchedulerOptionsLayout();
    }

    protected virtual SchedulerOptionsPrint CreateOptionsPrint()
    {
      return new OpSchedulerOptionsPrint();
    }

    protected virtual SchedulerOptionsCustomization CreateOptionsCustomization()
    {
      return new OpSchedulerOptionsCustomization();
    }
    /// <summary>
    /// The explicit interface members here and below forward to the protected virtual factories, so
    /// a subclass changes what the interface returns by overriding only the virtual method.
    /// </summary>
    SchedulerOptionsCustomization IOpInnerSchedulerControlOwner.CreateOptionsCustomization()
    {
      return CreateOptionsCustomization();
    }

    protected override void Initialize(ISchedulerStorage storage)
    {
      base.Initialize(storage);

      // After base initialization the base class's private optionsPrint field is overwritten by
      // reflection with the object from CreateOptionsPrint, so overriding that method supplies
      // different print options.
      ReflectionHelper.SetField(typeof(SchedulerControl),this,"optionsPrint",CreateOptionsPrint());
    }

    public OpSchedulerOptionsCustomization OptionsCustomization
    {
      // Returns null if the base options object is not an OpSchedulerOptionsCustomization;
      // OnKeyDown reads AllowCopyPasteAppointmentsData through this property.
      get { return base.OptionsCustomization as OpSchedulerOptionsCustomization; }
    }

    SchedulerOptionsBehaviorBase IInnerSchedulerControlOwner.CreateOptionsBehavior()
    {
      return CreateOptionsBehavior();
    }

    SchedulerOptionsViewBase IInnerSchedulerControlOwner.CreateOptionsView()
    {
      return CreateOptionsView();
    }

    SchedulerViewRepositoryBase IInnerSchedulerControlOwner.CreateViewRepository()
    {
      return CreateViewRepository();
    }

    private void SetColorsToTheme()
    {
      // Holidays from HolidaysInPoland are added only when the current culture name is "pl-PL";
      // other cultures get no holidays from here.
      if (CultureInfo.CurrentCulture.Name=="pl-PL")
      {
        WorkDaysCollection wdc=WorkDays;

        // BeginUpdate/EndUpdate batch the additions, and the finally block ends the update even if
        // adding a holiday throws.
        wdc.BeginUpdate();
        try
        {
          foreach (KeyValuePair<DateTime, string> item in HolidaysInPoland.HolidaysCollection)
          {
            wdc.AddHoliday(item.Key, item.Value);
          }
        }
        finally
        {
          wdc.EndUpdate();
        }
      }
    }

    #endregion

    #region InterfaceIManagedByRollableControl

    [DefaultValue(null)]
    [System.ComponentModel.Description("Kontrolka zarządzająca pierwszą datą widoczną w schedulerze")]
    [Category("Behavior")]
    public IDateControl DateControl
    {
      get => _dateControl;
      set
      {
        // Assigning the same control again does nothing, which avoids a second subscription.
        if(_dateControl==value)
          return;

        // The previous control is unsubscribed so its date changes no longer move this scheduler.
        if (_dateControl!=null)
        {
          _dateControl.DateTimeChanged -= DateControl_DateTimeChanged;
        }

        _dateControl=value;

        if (_dateControl != null)
        {
          _dateControl.DateTimeChanged += DateControl_DateTimeChanged;
          // Start is synced at once instead of waiting for the next date change.
          OnDateControlDateTimeChanged();
        }
      }
    }

    private void DateControl_DateTimeChanged(object sender, EventArgs e)
    {
      OnDateControlDateTimeChanged();
    }

    protected virtual void OnDateControlDateTimeChanged()
    {
      // Only reached with a non-null DateControl, since the setter subscribes and calls this only
      // in that case.
      Start = DateControl.DateTime.ToDayStart();
    }


    /// <summary>
    /// Redeclared to attach its own serialization and designer attributes; get and set pass
    /// straight to the base Start. Layout serialization still skips it because
    /// OnAllowSerializationProperty rejects "Start".
    /// </summary>
    [DevExpress.Utils.Serializing.XtraSerializableProperty(999)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [Category("Scheduler")]
    [Description("Gets or sets the start date of the scheduler.")]
    public new DateTime Start
    {
      get => base.Start;
      set => base.Start = value;
    }

    #endregion

    #region IPersistDefaultSettings Members

    [Description("Czy zapamiętywać ustawienia dla kontrolki")]
    [DefaultValue(ControlSettingPersistenceMode.Never)]
    [Category("Settings")]
    public ControlSettingPersistenceMode PersistenceMode
    {
      get => _persistenceMode;
      set => _persistenceMode = value;
    }
    
    public void SaveDefaultSettings(IControlSettings settings)
    {
      // The layout helper runs SaveLayoutToStream and the result becomes the settings' Default
      // value; LoadDefaultSettings restores from that same value through RestoreLayoutFromStream.
      settings.Default = _layoutHelper.SaveLayout(SaveLayoutToStream);
    }

    public void LoadDefaultSettings(IControlSettings settings)
    {
      _layoutHelper.RestoreLayout(RestoreLayoutFromStream, settings.Default);
    }

    #endregion

    #region IPersistDefaultSettings Members

    protected override bool OnAllowSerializationProperty(OptionsLayoutBase options, [System.ComponentModel.Localizable(false)] string propertyName, int id)
    {
      // These option groups, LimitInterval and Start are kept out of saved layouts; every other
      // property falls through to the base decision.
      if(propertyName == "OptionsCustomization" ||
         propertyName == "OptionsView" ||
         propertyName == "OptionsBehavior" || 
         propertyName == "LimitInterval" ||
         propertyName == "Start")
        return false;


      return base.OnAllowSerializationProperty(options, propertyName, id);
    }
    #endregion

    #region ISettingVersionNumberDependent Members

    public Version Version
    {
      set
      {
        // A null version clears the layout version to an empty string.
        OptionsLayout.LayoutVersion = value!=null?value.ToString():string.Empty;
      }
    }
    #endregion


    #region IReadOnlySupport

    [Description("Tryb tylko do odczytu został zmieniony.")]
    [Category("Behavior")]
    public event EventHandler ReadOnlyChanged
    {
      add { Events.AddHandler(EventReadOnlyChanged, value); }
      remove { Events.RemoveHandler(EventReadOnlyChanged, value); }
    }
    private static readonly object EventReadOnlyChanged = new object();
    protected virtual void OnReadOnlyChanged(EventArgs e)
    {
      EventHandler eh = (EventHandler)Events[EventReadOnlyChanged];
      if (eh != null)
        eh(this, e);
    }

    public bool ReadOnly
    {
      get
      {
        return _readOnly;
      }
      set
      {
        // The event fires only on an actual change, so setting the current value again raises
        // nothing.
        if (ReadOnly != value)
        {
          _readOnly = value;
          OnReadOnlyChanged(EventArgs.Empty);
        }
      }
    }
    #endregion

    #region copy and paste operations

    [Description("Określenie, czy można skopiować dane zdarzeń")]
    public event EventHandler<AllowCopyAppointmentsDataEventArgs> AllowCopyAppointmentsData
    {
      add => Events.AddHandler(EventAllowCopyAppointmentsData, value);
      remove => Events.RemoveHandler(EventAllowCopyAppointmentsData, value);
    }

    [Description("Określenie, czy można wkleić skopiowane dane innych zdarzeń do danych zdarzeń")]
    public event EventHandler<AllowPasteAppointmentsDataEventArgs> AllowPasteAppointmentsData
    {
      add => Events.AddHandler(EventAllowPasteAppointmentsData, value);
      remove => Events.RemoveHandler(EventAllowPasteAppointmentsData, value);
    }

    [Description("Skopiowanie danych zdarzeń")]
    public event EventHandler<CopyAppointmentsDataEventArgs> CopyAppointmentsData
    {
      add => Events.AddHandler(EventCopyAppointmentsData, value);
      remove => Events.RemoveHandler(EventCopyAppointmentsData, value);
    }

    [Description("Wklejenie skopiowanych danych innych zdarzeń do danych zdarzeń")]
    public event EventHandler<PasteAppointmentsDataEventArgs> PasteAppointmentsData
    {
      add => Events.AddHandler(EventPasteAppointmentsData, value);
      remove => Events.RemoveHandler(EventPasteAppointmentsData, value);
    }

    /// <summary>
    /// Static keys into the Events list, one per event, so each handler chain is stored separately.
    /// </summary>
    private static readonly object EventAllowCopyAppointmentsData = new object();
    private static readonly object EventAllowPasteAppointmentsData = new object();
    private static readonly object EventCopyAppointmentsData = new object();
    private static readonly object EventPasteAppointmentsData = new object();

    /// <summary>
    /// Copy needs at least one selected appointment; with no AllowCopyAppointmentsData handler it
    /// is allowed, otherwise the handler's Allow value decides.
    /// </summary>
    protected bool GetAllowCopyAppointmentsData()
    {
      if (SelectedAppointments.Count < 1)
      {
        return false;
      }

      EventHandler<AllowCopyAppointmentsDataEventArgs> eventHandler = (EventHandler<AllowCopyAppointmentsDataEventArgs>)Events[EventAllowCopyAppointmentsData];
      if(eventHandler != null)
      {
        AllowCopyAppointmentsDataEventArgs args = new AllowCopyAppointmentsDataEventArgs(SelectedAppointments.ToArray());
        eventHandler(this, args);
        return args.Allow;
      }

      return true;
    }

    /// <summary>
    /// Paste additionally needs data from an earlier copy, and the handler receives both the
    /// selection and that data.
    /// </summary>
    protected bool GetAllowPasteAppointmentsData()
    {
      if(SelectedAppointments.Count < 1 || _copyPasteAppointmentData == null)
      {
        return false;
      }

      EventHandler<AllowPasteAppointmentsDataEventArgs> eventHandler = (EventHandler<AllowPasteAppointmentsDataEventArgs>)Events[EventAllowPasteAppointmentsData];
      if(eventHandler != null)
      {
        AllowPasteAppointmentsDataEventArgs args = new AllowPasteAppointmentsDataEventArgs(SelectedAppointments.ToArray(), _copyPasteAppointmentData);
        eventHandler(this, args);
        return args.Allow;
      }

      return true;
    }

    /// <summary>
    /// The item is built once and reused; Enabled is recomputed on every call so the menu reflects
    /// the current selection.
    /// </summary>
    protected DXMenuItem GetCopyAppointmentsDataMenuItem()
    {
      if (_copyAppointmentsDataMenuItem == null)
      {
        _copyAppointmentsDataMenuItem = new DXMenuItem(OpSchedulerResources.Copy, (s1, e1) => OnCopyAppointmentsData())
        {
          BeginGroup = true,
          Image = DevExpress.Images.ImageResourceCache.Default.GetImageById("Copy", ImageSize.Size16x16, ImageType.Colored),
          Shortcut = Shortcut.CtrlC
        };
      }

      _copyAppointmentsDataMenuItem.Enabled = GetAllowCopyAppointmentsData();
      return _copyAppointmentsDataMenuItem;
    }
    
    protected DXMenuItem GetPasteAppointmentsDataMenuItem()
    {
      if (_pasteAppointmentsDataMenuItem == null)
      {
        _pasteAppointmentsDataMenuItem = new DXMenuItem(OpSchedulerResources.Paste, (s1, e1) => OnPasteAppointmentsData())
        {
          Image = DevExpress.Images.ImageResourceCache.Default.GetImageById("Paste", ImageSize.Size16x16, ImageType.Colored),
          Shortcut = Shortcut.CtrlV
        };
      }

      // Enabled is refreshed on every call, so it follows the current selection and whether copied
      // data exists.
      _pasteAppointmentsDataMenuItem.Enabled = GetAllowPasteAppointmentsData();

      return _pasteAppointmentsDataMenuItem;
    }

    protected void OnCopyAppointmentsData()
    {
      if(SelectedAppointments.Count < 1)
      {
        return;
      }

      EventHandler<CopyAppointmentsDataEventArgs> eventHandler = (EventHandler<CopyAppointmentsDataEventArgs>)Events[EventCopyAppointmentsData];
      if(eventHandler != null)
      {
        CopyAppointmentsDataEventArgs args = new CopyAppointmentsDataEventArgs(SelectedAppointments.ToArray());
        eventHandler(this, args);
        // Whatever the handler leaves in AppointmentsData, null included, replaces the stored
        // data, so a copy that yields null disables paste again; with no handler the previous data
        // is kept.
        _copyPasteAppointmentData = args.AppointmentsData;
      }
    }

    protected void OnPasteAppointmentsData()
    {
      if(SelectedAppointments.Count < 1 || _copyPasteAppointmentData == null)
      {
        return;
      }

      EventHandler<PasteAppointmentsDataEventArgs> eventHandler = (EventHandler<PasteAppointmentsDataEventArgs>)Events[EventPasteAppointmentsData];
      if(eventHandler != null)
      {
        // The stored data is handed to the handler and left in place afterwards.
        eventHandler(this, new PasteAppointmentsDataEventArgs(SelectedAppointments.ToArray(), _copyPasteAppointmentData));
      }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      if(IsDisposed)
      {
        return;
      }

      // When a derived control opts in, drawing is suspended across the base navigation and the
      // selection update so only the final state is painted.
      if(CanUpdateSelectionOnKeyDown && e.KeyData.IsNavigation())
      {
        using(DrawingSuspender suspender = new DrawingSuspender())
        {
          suspender.Suspend(this);
          base.OnKeyDown(e);
          UpdateSelectionOnKeyDown();
          suspender.Resume(this);
        }
      }
      else
      {
        base.OnKeyDown(e);
      }

      // Shortcuts are checked after base key handling and only when the customization option
      // allows copy/paste; only e.Control is tested among modifiers, so Ctrl+Shift+C also copies.
      if(OptionsCustomization.AllowCopyPasteAppointmentsData)
      {
        if((e.Control && (e.KeyCode == Keys.C)))
        {
          if(GetAllowCopyAppointmentsData())
          {
            OnCopyAppointmentsData();
          }
        }
        else if((e.Control && (e.KeyCode == Keys.V)))
        {
          if(GetAllowPasteAppointmentsData())
          {
            OnPasteAppointmentsData();
          }
        }
      }
    }

    /// <summary>
    /// False by default, so navigation keys go straight to the base handler and
    /// UpdateSelectionOnKeyDown, empty unless overridden, is not called.
    /// </summary>
    protected virtual bool CanUpdateSelectionOnKeyDown
    {
      get { return false; }
    }

    protected virtual void UpdateSelectionOnKeyDown()
    {
    }
    #endregion

    #region Appointments navigation

    /// <summary>
    /// Resource ids that filter FindNextAppointments; null or an empty list means no resource
    /// filter.
    /// </summary>
    public IList<string> ResourcesIds { get; set; }
    public virtual void SelectNextAppointment()
    {
      // Any exception from the base selection is caught and discarded, so callers never see a
      // failure from this call; SelectPrevAppointment does the same.
      try
      {
        base.SelectNextAppointment();
      }
      catch (Exception)
      { 
      }
    }

    public virtual void SelectPrevAppointment()
    {
      try
      {
        base.SelectPrevAppointment();
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Selects the first matching appointment between start and end; when none matches, the
    /// scheduler goes to its current Start date.
    /// </summary>
    public void NavigateToNextAppointment(DateTime start, DateTime end)
    {
      Appointment nextAppointment = FindNextAppointments(start, end);

      if (nextAppointment == null)
      {
        GoToDate(Start);
      }
      else
      {
        ActiveView.SelectAppointment(nextAppointment);
      }
    }

    private Appointment FindNextAppointments(DateTime start, DateTime end)
    {
      AppointmentBaseCollection gerFilteredResult = Storage.GetAppointments(new TimeInterval(start, end), false);


      // Without a resource filter, the first appointment in AppointmentComparer order is chosen.
      if (ResourcesIds == null || ResourcesIds.Count == 0)
      {
        return FindFirstOrLast(gerFilteredResult, Directon.Forward);
      }

      // In this branch the collection is not sorted, so the first match in storage order wins.
      foreach (Appointment apt in gerFilteredResult)
      {
        if (apt.ResourceId.ToString().IsNullOrEmpty())
        {
          continue;
        }

        // The resource id text is split on commas and each part is compared exactly, without
        // trimming. Example: ResourcesIds {"3"} and ResourceId text "1,3" give parts "1" and "3",
        // so the appointment matches; "1, 3" gives " 3", which does not.
        List<string> appointmentsResources = apt.ResourceId.ToString().Split(',').ToList();

        foreach (string apptId in appointmentsResources)
        {
          if (ResourcesIds.Any(resId => !resId.IsNullOrEmpty() && resId.Equals(apptId)))
          {
            return apt;
          }
        }
      }

      return null;
    }
    private Appointment FindFirstOrLast(AppointmentBaseCollection appointments, Directon directon)
    {
      Appointment nextAppointment = null;

      // Sorts the passed collection in place; Forward takes index 0, any other direction the last
      // item, and an empty collection gives null.
      appointments.Sort(new AppointmentComparer());

      if (appointments.Count > 0)
        nextAppointment = directon == Directon.Forward ? appointments[0] : appointments[appointments.Count - 1];


      return nextAppointment;
    }
    #endregion
  }
}
