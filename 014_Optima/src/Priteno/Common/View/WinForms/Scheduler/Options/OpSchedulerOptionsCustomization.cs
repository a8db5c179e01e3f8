/*
 * Adds a copy/paste switch to the scheduler's customization options; it is off unless set, and
 * OpScheduler handles Ctrl+C and Ctrl+V for appointment data only when it is true.
 */
using System.ComponentModel;
using DevExpress.Schedule;
using DevExpress.Utils.Serializing;
using DevExpress.XtraScheduler;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

namespace Priteno.Common.View.WinForms.Scheduler.Options
{
  public class OpSchedulerOptionsCustomization: DevExpress.XtraScheduler.SchedulerOptionsCustomization
  {
    
    /// <summary>
    /// Plain backing field; changing it raises no notification.
    /// </summary>
    private bool _allowCopyPasteAppointmentsData;

    [DefaultValue(false)]
    [Description("Określa dostępność kopiowania i wklejania danych dla zdarzeń schedulera")]
    public virtual bool AllowCopyPasteAppointmentsData
    {
      get { return _allowCopyPasteAppointmentsData; }
      set { _allowCopyPasteAppointmentsData = value; }
    }

    public OpSchedulerOptionsCustomization()
    {
      _allowCopyPasteAppointmentsData = false;
    }
  }
}
