/*
 * Logic operators numbered from In at 1 to BitwiseNot at 4; 0 has no name.
 */
namespace TorvoVel.Enums
{
    public enum ParameterLogicType
    {
        In = 1,
        NotIn,
        BitwiseEqual,
        BitwiseNot
    }
}
