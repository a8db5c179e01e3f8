/*
 * Attribute value kinds, with Unset as the zero and default value.
 */
namespace TorvoVel.Enums
{
    public enum AttributeClassTypes
    {
        Unset,
        text,
        number,
        integer,
        boolean,
        dateTime,
        list,
        SQL
    }
}
