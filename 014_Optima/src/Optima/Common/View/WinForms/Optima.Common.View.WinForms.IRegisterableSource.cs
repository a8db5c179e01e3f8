/*
 * Contract that exposes the current IRegisterable.
 */
namespace Optima.Common.View.WinForms
{
    public interface IRegisterableSource
    {
        IRegisterable CurrentRegisterable { get; }
    }
}
