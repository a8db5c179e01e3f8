/*
 * Single-method contract for re-applying menu visibility conditions on request.
 */
namespace Optima.Common.View.MainViewInterfaces
{
    public interface IApplyMenuVisibilityConditions
    {
        void ApplyMenuVisibilityConditions();
    }
}
