/*
 * Windows product types 1 to 3, with 0 meaning an invalid value.
 */
namespace Optima.Common.Versioning
{
    public enum OSProductType
    {
        Invalid = 0,
        Workstation = 1,
        DomainController = 2,
        Server = 3
    }
}
