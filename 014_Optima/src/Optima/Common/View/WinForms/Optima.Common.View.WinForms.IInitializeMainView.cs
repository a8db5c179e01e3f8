/*
 * Contract with a single parameterless Initialize method.
 */
namespace Optima.Common.View.WinForms
{
    public interface IInitializeMainView
    {
        void Initialize();
    }
}
