/*
 * Three package origins numbered by position: Panel 0, WorkflowProcess 1, WorkflowProcessPanelEdit
 * 2.
 */
namespace TorvoVel.Shipment
{
    public enum PackageSource
    {
        Panel,
        WorkflowProcess,
        WorkflowProcessPanelEdit
    }
}
