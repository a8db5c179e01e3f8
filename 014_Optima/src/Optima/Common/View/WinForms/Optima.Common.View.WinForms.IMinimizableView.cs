/*
 * Contract with a single Restore method.
 */
namespace Optima.Common.View.WinForms
{
    public interface IMinimizableView
    {
        void Restore();
    }
}
