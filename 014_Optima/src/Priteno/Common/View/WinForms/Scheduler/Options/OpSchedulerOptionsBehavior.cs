/*
 * Starts the scheduler's behavior options with the reminders form turned off, and redeclares that
 * property so designers and serialization treat false as its default.
 */
using System.ComponentModel;
using DevExpress.Schedule;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraScheduler;
namespace Priteno.Common.View.WinForms.Scheduler.Options
{
  public class OpSchedulerOptionsBehavior : DevExpress.XtraScheduler.SchedulerOptionsBehavior
  {
    public OpSchedulerOptionsBehavior()
    {
      ShowRemindersForm = false;
    }

    [DefaultValue(false)]
    [XtraSerializableProperty]
    [NotifyParentProperty(true)]
    [Description("Gets or sets whether a Reminders Form is shown.")]
    public new bool ShowRemindersForm
    {
      get { return base.ShowRemindersForm; }
      set { base.ShowRemindersForm = value; }
    }

  }
}
