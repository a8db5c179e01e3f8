/*
 * Extends the DevExpress inner scheduler owner and command-aware control contracts with a factory
 * for the scheduler's options customization object.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler
{
    public interface IOpInnerSchedulerControlOwner : IInnerSchedulerControlOwner, DevExpress.Utils.Commands.ICommandAwareControl<DevExpress.XtraScheduler.Commands.SchedulerCommandId>
    {
        SchedulerOptionsCustomization CreateOptionsCustomization();
    }
}
