/*
 * Attribute with a code and string, nullable integer and object values, plus a display string that
 * has a getter but no setter.
 */
namespace TorvoVel.Attribute
{
    public interface IAttribute
    {
        string Code { get; set; }
        string Value { get; set; }
        string ValueDisplay { get; }
        int? ValueInt { get; set; }
        object ValueObject { get; set; }
    }
}
