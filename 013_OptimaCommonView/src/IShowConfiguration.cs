/*
 * Opens a configuration view by ViewId; procedureId is ProcedureId.None when omitted.
 */
namespace Optima.Common.View
{
    public interface IShowConfiguration
    {
        void ShowConfiguration(ViewId configViewId, ProcedureId procedureId = ProcedureId.None);
    }
}
