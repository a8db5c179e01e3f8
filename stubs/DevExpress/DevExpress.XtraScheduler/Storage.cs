// Stands in for the DevExpress.XtraScheduler data side (appointments, their storage and field mappings, time intervals) and
// DevExpress.Schedule work days and holidays: appointments are read from the storage's data source through the mappings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace DevExpress.Schedule
{
    /// <summary>A day kind of the scheduler's calendar (work days, holidays).</summary>
    public abstract class WorkDay
    {
        public abstract bool IsWorkDay(DateTime date);
        public abstract string DisplayName { get; }
    }

    public class Holiday : WorkDay
    {
        public Holiday(DateTime date, string displayName) { Date = date.Date; this.displayName = displayName; }
        private readonly string displayName;
        public DateTime Date { get; }
        public override string DisplayName => displayName;
        public override bool IsWorkDay(DateTime date) => false;
        public string Location { get; set; }
    }

    public class WeekDaysWorkDay : WorkDay
    {
        public WeekDaysWorkDay(params DayOfWeek[] days) { Days = days; }
        public DayOfWeek[] Days { get; }
        public override string DisplayName => string.Join(", ", Days);
        public override bool IsWorkDay(DateTime date) => Days.Contains(date.DayOfWeek);
    }

    public class WorkDaysCollection : System.Collections.ObjectModel.Collection<WorkDay>
    {
        private int updateCount;
        public WorkDaysCollection() { Add(new WeekDaysWorkDay(DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday)); }
        public event EventHandler Changed;
        public Holiday AddHoliday(DateTime date, string displayName) { var h = new Holiday(date, displayName); Add(h); return h; }
        public bool IsHoliday(DateTime date) => this.OfType<Holiday>().Any(h => h.Date == date.Date);
        public bool IsWorkDay(DateTime date) => !IsHoliday(date) && this.Any(d => !(d is Holiday) && d.IsWorkDay(date));
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) Changed?.Invoke(this, EventArgs.Empty); }
        protected override void InsertItem(int index, WorkDay item) { base.InsertItem(index, item); if (updateCount == 0) Changed?.Invoke(this, EventArgs.Empty); }
    }

}

namespace DevExpress.XtraScheduler
{
    public enum AppointmentType { Normal, Pattern, Occurrence, ChangedOccurrence, DeletedOccurrence }
    public enum AppointmentStatusType { Free, Tentative, Busy, OutOfOffice, WorkingElsewhere, Custom }

    public struct TimeInterval
    {
        public TimeInterval(DateTime start, DateTime end) { Start = start; End = end < start ? start : end; }
        public TimeInterval(DateTime start, TimeSpan duration) : this(start, start + duration) { }
        public DateTime Start { get; }
        public DateTime End { get; }
        public TimeSpan Duration => End - Start;
        public bool IntersectsWith(TimeInterval other) => Start < other.End && other.Start < End || Start == other.Start;
        public bool Contains(DateTime date) => date >= Start && date < End;
        public override string ToString() => Start + " - " + End;
    }

    /// <summary>One appointment: its times, texts, resource and custom fields, and the data row it came from.</summary>
    public class Appointment
    {
        private readonly Dictionary<string, object> customFields = new Dictionary<string, object>();
        public Appointment() { }
        public Appointment(DateTime start, DateTime end) { Start = start; End = end; }
        public Appointment(DateTime start, DateTime end, string subject) : this(start, end) { Subject = subject; }
        public AppointmentType Type { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public TimeSpan Duration { get => End - Start; set => End = Start + value; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public bool AllDay { get; set; }
        public object ResourceId { get; set; } = string.Empty;
        public object LabelId { get; set; }
        public object StatusId { get; set; }
        public object Id { get; set; }
        public bool HasReminder { get; set; }
        public object RowHandle { get; set; }
        public object SourceObject { get; set; }
        public CustomFieldCollection CustomFields => new CustomFieldCollection(customFields);
        public object GetSourceObject(SchedulerStorage storage) => SourceObject;
        public object GetValue(SchedulerStorage storage, string field) => customFields.TryGetValue(field, out var v) ? v : null;
        public void SetValue(SchedulerStorage storage, string field, object value) => customFields[field] = value;
        public override string ToString() => Subject;
    }

    public class CustomFieldCollection
    {
        private readonly Dictionary<string, object> values;
        internal CustomFieldCollection(Dictionary<string, object> values) { this.values = values; }
        public object this[string name] { get => values.TryGetValue(name, out var v) ? v : null; set => values[name] = value; }
        public int Count => values.Count;
    }

    /// <summary>Orders appointments by start, then end.</summary>
    public class AppointmentComparer : IComparer<Appointment>, IComparer
    {
        public int Compare(Appointment x, Appointment y)
        {
            int c = (x?.Start ?? DateTime.MinValue).CompareTo(y?.Start ?? DateTime.MinValue);
            return c != 0 ? c : (x?.End ?? DateTime.MinValue).CompareTo(y?.End ?? DateTime.MinValue);
        }
        int IComparer.Compare(object x, object y) => Compare(x as Appointment, y as Appointment);
    }

    public class AppointmentBaseCollection : List<Appointment>
    {
        public AppointmentBaseCollection() { }
        public AppointmentBaseCollection(IEnumerable<Appointment> items) : base(items) { }
    }
    public class AppointmentCollection : AppointmentBaseCollection { }

    public class AppointmentMappingInfo
    {
        public string Start { get; set; }
        public string End { get; set; }
        public string Subject { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public string AllDay { get; set; }
        public string ResourceId { get; set; }
        public string Label { get; set; }
        public string Status { get; set; }
        public string AppointmentId { get; set; }
        public string Type { get; set; }
        public string ReminderInfo { get; set; }
        public string RecurrenceInfo { get; set; }
    }

    public class AppointmentCustomFieldMapping
    {
        public AppointmentCustomFieldMapping() { }
        public AppointmentCustomFieldMapping(string name, string member) { Name = name; Member = member; }
        public AppointmentCustomFieldMapping(string name, string member, string valueType) : this(name, member) { ValueTypeName = valueType; }
        public string Name { get; set; }
        public string Member { get; set; }
        public string ValueTypeName { get; set; }
    }
    public class AppointmentCustomFieldMappingCollection : List<AppointmentCustomFieldMapping>
    {
        public void AddRange(AppointmentCustomFieldMapping[] mappings) => base.AddRange(mappings);
    }

    /// <summary>The appointments of a storage: read from DataSource through Mappings, or added directly.</summary>
    public class AppointmentStorage
    {
        private object dataSource;
        private readonly AppointmentCollection items = new AppointmentCollection();
        public AppointmentStorage(SchedulerStorage storage) { Storage = storage; }
        public SchedulerStorage Storage { get; }
        public AppointmentMappingInfo Mappings { get; } = new AppointmentMappingInfo();
        public AppointmentCustomFieldMappingCollection CustomFieldMappings { get; } = new AppointmentCustomFieldMappingCollection();
        public string DataMember { get; set; }
        /// <summary>
        /// Filter is only stored and Reload never applies it, whereas DevExpress uses it to filter
        /// which appointments the storage holds; AutoReload below is likewise only stored and never
        /// triggers a reload here.
        /// </summary>
        public string Filter { get; set; }
        public bool AutoReload { get; set; } = true;
        public bool CommitIdToDataSource { get; set; } = true;
        public object DataSource { get => dataSource; set { dataSource = value; Reload(); } }
        public AppointmentCollection Items => items;
        public int Count => items.Count;
        public Appointment this[int index] => items[index];
        public Appointment CreateAppointment(AppointmentType type) => new Appointment { Type = type };
        public int Add(Appointment apt) { items.Add(apt); Storage.OnChanged(); return items.Count - 1; }
        public void Remove(Appointment apt) { items.Remove(apt); Storage.OnChanged(); }
        public void Clear() { items.Clear(); Storage.OnChanged(); }

        /// <summary>Rebuilds the appointments from the data source's rows.</summary>
        public void Reload()
        {
            items.Clear();
            foreach (object row in Rows())
            {
                // Reload never reads the Type, ReminderInfo or RecurrenceInfo mappings, so every
                // loaded appointment has Type Normal, HasReminder false and no recurrence;
                // DevExpress reads these fields from the mapped columns.
                var apt = new Appointment { SourceObject = row };
                apt.Start = ToDate(Field(row, Mappings.Start));
                apt.End = ToDate(Field(row, Mappings.End));
                apt.Subject = Convert.ToString(Field(row, Mappings.Subject));
                apt.Description = Convert.ToString(Field(row, Mappings.Description));
                apt.Location = Convert.ToString(Field(row, Mappings.Location));
                apt.AllDay = Field(row, Mappings.AllDay) is bool b && b;
                apt.ResourceId = Field(row, Mappings.ResourceId) ?? string.Empty;
                apt.LabelId = Field(row, Mappings.Label);
                apt.StatusId = Field(row, Mappings.Status);
                apt.Id = Field(row, Mappings.AppointmentId);
                foreach (AppointmentCustomFieldMapping m in CustomFieldMappings) apt.CustomFields[m.Name] = Field(row, m.Member);
                items.Add(apt);
            }
            Storage.OnChanged();
        }

        private IEnumerable Rows()
        {
            object source = dataSource;
            if (source is DataSet ds) source = string.IsNullOrEmpty(DataMember) ? (ds.Tables.Count > 0 ? ds.Tables[0] : null) : ds.Tables[DataMember];
            if (source is DataTable dt) return dt.DefaultView;
            if (source is IListSource ls) return ls.GetList();
            return source as IEnumerable ?? new object[0];
        }

        private static object Field(object row, string member)
        {
            if (string.IsNullOrEmpty(member) || row == null) return null;
            if (row is DataRowView drv) return drv.Row.Table.Columns.Contains(member) && drv[member] != DBNull.Value ? drv[member] : null;
            if (row is DataRow dr) return dr.Table.Columns.Contains(member) && dr[member] != DBNull.Value ? dr[member] : null;
            return TypeDescriptor.GetProperties(row)[member]?.GetValue(row);
        }
        private static DateTime ToDate(object value) => value is DateTime d ? d : value == null ? DateTime.MinValue : Convert.ToDateTime(value);
    }

    public class Resource
    {
        public Resource() { }
        public Resource(object id, string caption) { Id = id; Caption = caption; }
        public object Id { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public override string ToString() => Caption;
    }
    public class ResourceStorage
    {
        public ResourceStorage(SchedulerStorage storage) { Storage = storage; }
        public SchedulerStorage Storage { get; }
        public List<Resource> Items { get; } = new List<Resource>();
        /// <summary>
        /// Setting DataSource here loads nothing into Items, unlike DevExpress, which fills the
        /// resource storage from its data source through resource mappings.
        /// </summary>
        public object DataSource { get; set; }
        public int Count => Items.Count;
        public Resource this[int index] => Items[index];
        public int Add(Resource r) { Items.Add(r); Storage.OnChanged(); return Items.Count - 1; }
    }

    public interface ISchedulerStorage
    {
        AppointmentStorage Appointments { get; }
        ResourceStorage Resources { get; }
        AppointmentBaseCollection GetAppointments(TimeInterval interval, bool useRecurrences);
    }

    /// <summary>The scheduler's data: appointments and resources.</summary>
    public class SchedulerStorage : Component, ISchedulerStorage, ISupportInitialize
    {
        private int updateCount;
        public SchedulerStorage() { Appointments = new AppointmentStorage(this); Resources = new ResourceStorage(this); }
        public SchedulerStorage(IContainer components) : this() { components?.Add(this); }
        public AppointmentStorage Appointments { get; }
        public ResourceStorage Resources { get; }
        public bool EnableReminders { get; set; }
        public event EventHandler AppointmentsChanged;
        internal void OnChanged() { if (updateCount == 0) AppointmentsChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>The appointments that meet the interval, by start.</summary>
        public AppointmentBaseCollection GetAppointments(TimeInterval interval, bool useRecurrences) =>
            new AppointmentBaseCollection(Appointments.Items.Where(a => new TimeInterval(a.Start, a.End).IntersectsWith(interval)).OrderBy(a => a, new AppointmentComparer()));
        /// <summary>
        /// The interval overload it calls ignores useRecurrences and returns only the stored
        /// appointments that meet the interval, whereas DevExpress expands recurring patterns into
        /// their occurrences for that interval when the flag is true.
        /// </summary>
        public AppointmentBaseCollection GetAppointments(DateTime start, DateTime end) => GetAppointments(new TimeInterval(start, end), true);
        public void RefreshData() => Appointments.Reload();
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) OnChanged(); }
        public void BeginInit() => updateCount++;
        public void EndInit() => EndUpdate();
    }
}
