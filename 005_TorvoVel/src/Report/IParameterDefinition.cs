/*
 * Empty interface for report parameter definitions; it declares no members.
 */
namespace TorvoVel.Report
{
    public interface IParameterDefinition
    {
    }
}
