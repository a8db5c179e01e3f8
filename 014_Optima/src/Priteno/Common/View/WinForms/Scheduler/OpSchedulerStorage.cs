/*
 * Extends the DevExpress scheduler storage so appointments carry two extra custom fields,
 * EntityUID and EntityID, each mapped to a data-source member of the same name. Both constructors
 * register the mappings, so storages built in code or by the designer with a container behave
 * alike.
 */
using System.ComponentModel;

using DevExpress.Utils;
using DevExpress.XtraScheduler;

namespace Priteno.Common.View.WinForms.Scheduler
{
    /// <summary>
    /// SchedulerStorage dla kontrolki Scheduler
    /// </summary>
    public class OpSchedulerStorage : SchedulerStorage
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public OpSchedulerStorage()
        {
            // The custom field name and the data member are the same string, so code reading the
            // field by name uses the column's own name.
            this.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("EntityUID", "EntityUID", string.Empty));
            this.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("EntityID", "EntityID", string.Empty));
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public OpSchedulerStorage(IContainer components)
            : base(components)
        {
            // These calls are repeated because this constructor does not chain to the
            // parameterless one; without them, storages created with a container would lack both
            // mappings.
            this.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("EntityUID", "EntityUID", string.Empty));
            this.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("EntityID", "EntityID", string.Empty));
        }
    }
}
