/*
 * Replaces the navigation button options inside the scheduler view options with an
 * OpSchedulerNavigationButtonOptions instance and exposes resource header options for content
 * serialization. The constructor detaches the base event handlers, swaps the private
 * navigationButtonOptions field by reflection and then reattaches them, so the handlers end up on
 * the new object.
 */
using System.ComponentModel;
using DevExpress.Utils.Serializing;
using DevExpress.XtraScheduler;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

using ReflectionHelper = Optima.Common.Helpers.ReflectionHelper;
namespace Priteno.Common.View.WinForms.Scheduler.Options
{
  public class OpSchedulerOptionsView : DevExpress.XtraScheduler.SchedulerOptionsView
  {
    public OpSchedulerOptionsView()
    {
      UnsubscribeNavigationButtonOptionsEvents();
      UnsubscribeResourceHeaderOptionsEvents();
      // CreateSchedulerNavigationButtonOptions is virtual, so an override in a derived class runs
      // before that class's own constructor body and cannot rely on its fields.
      ReflectionHelper.SetField(typeof(SchedulerOptionsViewBase), this, "navigationButtonOptions", CreateSchedulerNavigationButtonOptions());
      SubscribeNavigationButtonOptionsEvents();
      SubscribeResourceHeaderOptionsEvents();
    }

    [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [NotifyParentProperty(true)]
    public new SchedulerResourceHeaderOptions ResourceHeaders
    {
      // Returns the instance held by the base options view.
      get { return base.ResourceHeaders; }
    }

    /// <summary>
    /// Not called by this class's constructor; the resource header options keep the object already
    /// held by the base.
    /// </summary>
    protected virtual SchedulerResourceHeaderOptions CreateSchedulerResourceHeaderOptions()
    {
      return new OpSchedulerResourceHeaderOptions();
    }

    protected virtual SchedulerNavigationButtonOptions CreateSchedulerNavigationButtonOptions()
    {
      return new OpSchedulerNavigationButtonOptions();
    }

    
  }
}
