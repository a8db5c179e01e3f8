/*
 * Log contract with one parameterless Write2Log call that returns nothing.
 */
namespace Optima.Common.Logic.Services
{
    public interface ITryvialLog
    {
        void Write2Log();
    }
}
