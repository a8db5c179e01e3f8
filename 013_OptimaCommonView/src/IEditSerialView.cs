/*
 * Edit view contract adding serial-editing and parent-reactivation flags plus read-only active
 * control information.
 */
using Optima.Common.Logic;
using Optima.Common.View.Presenters;

namespace Optima.Common.View
{
    public interface IEditSerialView : IEditView
    {
        bool AllowEditSerial { get; set; }

        bool AllowReactivateParent { get; set; }

        ActiveControlInfo ActiveControlInfo { get; }
    }
}
