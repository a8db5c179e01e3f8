/*
 * Direction flag used in the scheduler namespace. Forward is the zero default.
 */
namespace Optima.Common.View.WinForms.Scheduler
{
    public enum Directon
    {
        Forward,
        Backward
    }
}
