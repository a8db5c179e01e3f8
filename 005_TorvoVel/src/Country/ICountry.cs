/*
 * ICountry has no members, so callers read country fields through a concrete type.
 */
namespace TorvoVel.Country
{
    public interface ICountry
    {
    }
}
