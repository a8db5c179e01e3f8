/*
 * Contract pairing an optional integer Id with a string Code.
 */
namespace TorvoVel.Main
{
    public interface IIdAndValue
    {
        int? Id { get; set; }
        string Code { get; set; }
    }
}
