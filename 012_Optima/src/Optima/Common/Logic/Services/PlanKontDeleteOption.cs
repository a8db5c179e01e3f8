/*
 * Delete choices numbered 0 to 4; WithNullBalanceAndDisabled (3) equals WithNullBalance |
 * Disabled.
 */
namespace Optima.Common.Logic.Services
{
    public enum PlanKontDeleteOption
    {
        Undefined = 0,
        WithNullBalance = 1,
        Disabled = 2,
        WithNullBalanceAndDisabled = 3,
        All = 4
    }
}
