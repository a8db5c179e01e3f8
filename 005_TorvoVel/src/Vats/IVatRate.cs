/*
 * Empty interface for VAT rates; implementing it requires no members at all.
 */
namespace TorvoVel.Vats
{
    public interface IVatRate
    {
    }
}
