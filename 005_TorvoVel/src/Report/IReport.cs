/*
 * Empty interface for reports; implementing it requires no members at all.
 */
namespace TorvoVel.Report
{
    public interface IReport
    {
    }
}
