/*
 * Firm-level module codes; OpisAnalityczny, with value 1, is the only member.
 */
namespace Optima.Common.Licensing
{
    public enum FirmModule
    {
        OpisAnalityczny = 1

    }
}
