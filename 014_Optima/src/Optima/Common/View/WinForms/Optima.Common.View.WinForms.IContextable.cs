/*
 * Contract for anything that exposes a ViewContext.
 */
namespace Optima.Common.View.WinForms
{
    public interface IContextable
    {
        ViewContext Context { get; }
    }
}
