/*
 * BinaryDataTypes has a single member, Other, which is also its default.
 */
namespace TorvoVel.Enums
{
    public enum BinaryDataTypes
    {
        Other
    }
}
