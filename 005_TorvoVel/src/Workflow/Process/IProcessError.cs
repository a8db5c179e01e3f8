/*
 * Empty interface for workflow process errors; it requires no members.
 */
namespace TorvoVel.Workflow.Process
{
    public interface IProcessError
    {
    }
}
